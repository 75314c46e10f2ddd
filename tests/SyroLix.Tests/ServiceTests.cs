using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class ServiceTests
    {
        /// <summary>Taps the element printed the given number of lines after the first one showing the text.</summary>
        private static async Task TapAfter(string text, int offset)
        {
            Show();
            // NumberOf gives the printed number of the first element showing the text, so adding
            // the offset taps an element listed that many lines further down.
            await Screen.Tap(Screen.NumberOf(text) + offset);
            // Waits for the app to finish reacting, so the caller's next Show prints the updated
            // page.
            await SyroLix.Host.Program.Settle();
        }

        [Fact]
        public void ARecommendationIsMarkedDoneAndTheWorkOrdersSurveyIsFilledThenReadOnly() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("Service history");
            await Tap("ЗН-1042");
            await Tap("[button] Mark as done");
            await Tap("[button] Mark an official dealer");
            Assert.DoesNotContain("[button] Mark as done", Show());

            await Tap("[button] Customer Satisfection Index");
            // This taps the element ten lines below the question heading, so it is reached by its
            // position rather than by any text of its own.
            await TapAfter("1. Оцените качество выполненных работ", 10);
            await Tap("[radio  ] Нет");
            Assert.Contains("Почему?", Show());
            await Tap("Комментарий");
            // The value holds a comma and a pipe on purpose, because the read-only check further
            // on expects them shown as a semicolon and a slash.
            await Type("[entry ]", "Долго, дорого|шумно");
            await Tap("[button] Submit");
            // Submitting prints an alert as the last line, and Answer("") dismisses it as pressing
            // enter would.
            Assert.Equal("[alert] : Спасибо за ваши ответы (Ок: press enter)", Printed.Last());
            await Answer("");
            Assert.Contains("Customer Satisfaction questionare is completed", Show());

            await Tap("[button] Complete your Customer Satisfaction questionare");
            // Reopening the finished questionnaire shows the saved choice and comment but no
            // Submit button, so it can no longer be changed.
            var survey = Show();
            Assert.Contains("[radio x] Нет", survey);
            Assert.Contains("[entry ] Долго; дорого/шумно", survey);
            Assert.DoesNotContain("[button] Submit", survey);
        });

        [Fact]
        public void AServiceBookingIsMadeAndCancelled() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("Service Appointment");
            Show();
            // The mileage entry is the element printed right after its label, so the test types
            // there directly instead of looking it up by the entry's own text.
            Screen.Type(Screen.NumberOf("Mileage:") + 1, "31000");
            await Tap("Седан S 1.6 AT");
            // The car picker is answered with choice 2, and the booking later shows Кроссовер X
            // 2.0 AWD.
            await Answer("2");
            // The date field shows tomorrow's date in dd.MM.yyyy form, and tapping it opens a
            // prompt that takes the date typed next.
            await Tap(DateTime.Now.Date.AddDays(1).ToString("dd.MM.yyyy"));
            await Answer("20.01.2027");
            await Tap("[button] Send Request");
            Assert.Contains("Вы записаны в Автоцентр Север на 20.01.2027 12:00", Printed.Last());
            await Answer("");
            var booked = Show();
            Assert.Contains("Кроссовер X 2.0 AWD", booked);
            Assert.Contains("М456ОР777", booked);

            await Tap("[button] Cancel Request");
            await Answer("y");
            Assert.Contains("Запись отменена", Printed.Last());
            await Answer("");
            Assert.Contains("[button] Send Request", Show());
        });

        [Fact]
        public void AnIndicatorsDetailIsShown() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("Indicators");
            await Tap("Температура двигателя");
            Assert.Contains("Двигатель перегрет, заглушите его.", Show());
        });

        [Fact]
        public void ADocumentIsDownloadedAndHandedToTheLauncher() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("Documentation");
            await Tap("Гарантийная политика");
            await Answer("y");
            var request = Printed.Last();
            Assert.StartsWith("[request] open ", request);
            // The text after the prefix is a file path, and the file must already exist on disk
            // when the launcher is asked to open it.
            Assert.True(File.Exists(request.Substring("[request] open ".Length)));
            // Downloaded once, it opens from the cache without a second download and its confirm.
            await Tap("Гарантийная политика");
            Assert.Equal(request, Printed.Last());
        });

        [Fact]
        public void AMaintenanceCostIsCalculatedForACarFamily() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("Maintenance calc");
            await TapAfter("Maintenance number", 1);
            await Answer("2");
            // For maintenance number 2, the preselected car family totals 8,000 ₽, while choosing
            // the second family gives 10,400 ₽.
            Assert.Contains("Total 8,000 ₽", Show());
            await Tap("Седан S");
            await Answer("2");
            var cost = Show();
            Assert.Contains("Кроссовер X", cost);
            Assert.Contains("Total 10,400 ₽", cost);
        });

        [Fact]
        public void TheSSISurveyOfACarIsFilledFromMyCar() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("My Car");
            await Tap("[button] Next car");
            await Tap("[button] SSI");
            await TapAfter("Оцените работу менеджера", 10);
            await Tap("Да");
            await Tap("Другое");
            await Type("[entry Дополнительная", "Цена, сроки|подарок");
            await Tap("[button] Submit");
            Assert.Contains("Спасибо за ваши ответы", Printed.Last());
            await Answer("");
            await Tap("[button] Next car");
            var car = Show();
            Assert.Contains("Кроссовер X 2.0 AWD", car);
            Assert.DoesNotContain("[button] SSI", car);
            // The SSI button no longer shows for this car, so the survey is opened by its route
            // with DocumentId 502 to read back the saved answer.
            await Go("SSISurveyPage?DocumentId=502");
            Assert.Contains("] Цена; сроки/подарок", Show());
        });

        [Fact]
        public void AWorkOrdersSurveyLinkOpensTheWebPageOnItsAddress() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("Service history");
            await Tap("ЗН-1001");
            await Tap("[button] Complete your Customer Satisfaction questionare");
            // A survey with a link opens a web view on that address instead of the in-app
            // questionnaire.
            Assert.Contains("[web] https://survey.example/csi/7001", Show());
        });
    }
}

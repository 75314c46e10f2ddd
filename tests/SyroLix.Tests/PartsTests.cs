/*
 * Drives the spare-parts flows on the Service tab: search, choosing a dealer for a part, the
 * basket with its quantities and checkout, plus the community links. The helpers start from a
 * signed-in Service tab and empty the basket through its page, so totals and rows depend only on
 * what each test adds.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class PartsTests
    {
        /// <summary>Empties the basket through its page, so what the test adds is all it holds.</summary>
        private static async Task EmptyTheBasket()
        {
            await StartOnTheServiceTab("Spare parts", "[image button] basket_icon");
            // Returns early when the basket page shows no Clear Basket button. Otherwise it clears
            // the basket and confirms.
            if (!Show().Contains("Clear Basket")) return;
            await Tap("Clear Basket");
            await Answer("y");
        }

        /// <summary>Leaves the Service tab at its root for the tests that start there.</summary>
        private static Task BackToTheServiceTab() => Xamarin.Forms.Shell.Current.Navigation.PopToRootAsync();

        /// <summary>Finds the oil filter for the sedan and opens its dealers.</summary>
        private static async Task OpenOilFilterDealers()
        {
            await StartOnTheServiceTab("Spare parts");
            // The search field is the entry with an empty label.
            await Type("[entry ]", "Фильтр");
            await Tap("Фильтр масляный (Седан S)");
        }

        [Fact]
        public void TheServiceTabShowsTheUsersSaraCards() => Run(async () =>
        {
            await StartOnTheServiceTab();
            await Tap("SARA-Service Appointment");
            var page = Show();
            Assert.Contains("SARA-0000-0501", page);
            Assert.Contains("Помощь на дорогах (премиум)", page);
        });

        [Fact]
        public void OpeningACommunityHandsItsLinkToTheLauncher() => Run(async () =>
        {
            await Go("//CommunityPage");
            await Tap("Клуб владельцев седана S");
            // Printed.Last must be the request itself, so the tap printed nothing after handing
            // the link on.
            Assert.Equal("[request] open https://club-s.example", Printed.Last());
            await Tap("[button] Telegram");
            Assert.Equal("[request] open https://t.me/examplebrand", Printed.Last());
        });

        [Fact]
        public void APartFoundIsAddedToTheBasketFromADealerAndOrdered() => Run(async () =>
        {
            await EmptyTheBasket();
            await StartOnTheServiceTab("Spare parts");
            await Tap("[button] Accessories");
            await Type("[entry ]", "Фаркоп");
            Assert.Contains("AC1026", Show());
            await OpenOilFilterDealers();
            Assert.Contains("Нева Моторс", Show());
            await Tap("Автоцентр Север (Юг)");
            await Tap("[button] Add to basket");
            await Tap("[button] Go to basket");
            // One filter at 540 ₽, raised to a quantity of two, gives the 1,080 ₽ total.
            await Tap("[image button] part_count_plus");
            Assert.Contains("Total 2 Items 1,080 ₽", Show());
            await Tap("[button] Checkout");
            await Type("[editor Comments]", "Позвоните утром");
            await Tap("[button] Create order");
            // Confirming the order brings an alert with its number. Dismissing it shows the
            // completion page with an address, and its finish button returns to the Service tab.
            await Answer("y");
            Assert.Contains("[alert] : Заказ №", Printed.Last());
            await Answer("");
            var page = Show();
            Assert.StartsWith("== OrderCompletedPage", page);
            Assert.Contains("Москва, Варшавское ш., 40", page);
            await Tap("[button] ЗАВЕРШИТЬ");
            Assert.StartsWith("== HomePageService", Show());
        });

        [Fact]
        public void NoPartIsAddedToTheBasketBeforeADealerIsChosen() => Run(async () =>
        {
            await OpenOilFilterDealers();
            await Tap("[button] Add to basket");
            // Without a chosen dealer the tap only raises an alert, and the page still offers Add
            // to basket once the alert is dismissed.
            Assert.StartsWith("[alert]", Printed.Last());
            await Answer("");
            Assert.Contains("[button] Add to basket", Show());
            await BackToTheServiceTab();
        });

        [Fact]
        public void LoweringAQuantityOfOneRemovesTheRowOnceConfirmed() => Run(async () =>
        {
            await EmptyTheBasket();
            await OpenOilFilterDealers();
            await Tap("Нева Моторс");
            await Tap("[button] Add to basket");
            await Tap("[button] Go to basket");
            // At a quantity of one the minus button asks to confirm. Accepting removes the row, so
            // the dealer's name is gone from the basket.
            await Tap("[image button] part_count_minus");
            Assert.StartsWith("[confirm]", Printed.Last());
            await Answer("y");
            Assert.DoesNotContain("Нева Моторс", Show());
            await BackToTheServiceTab();
        });
    }
}

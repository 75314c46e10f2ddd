/*
 * Runs the settings screens end to end: the theme choice and its preferences file, and the push
 * switch against the test server's token store. It also covers personal-data consent with account
 * deletion, the About text pages and the bug-report mail. Every test reaches the settings through
 * OpenSettings, which closes any open popups before navigating. Alerts are read from the last
 * printed line and dismissed with Answer.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.FirebasePushNotification;
using SyroLix.Host;
using Xamarin.Forms;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class SettingsTests
    {
        /// <summary>Closes what popups are open and goes to the settings.</summary>
        static async Task OpenSettings()
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
            await Go("//SettingsPage");
        }

        /// <summary>Waits past the push switch's input delay, then for the app's requests.</summary>
        static async Task AfterInputDelay()
        {
            // Waiting InputReactionDelay plus 300 ms lets the switch's delayed reaction fire
            // before Settle waits for the requests it sends.
            await Task.Delay(Constants.InputReactionDelay + TimeSpan.FromMilliseconds(300));
            await Program.Settle();
        }

        [Fact]
        public void TheDarkThemeIsChosenAndKeptInThePreferencesFile() => Run(async () =>
        {
            await OpenSettings();
            await Tap("Theme select");
            Show();
            // Taps the item numbered one past the Dark label, which the last assertion shows to be
            // its switch.
            await AppHost.Screen.Tap(AppHost.Screen.NumberOf("Dark") + 1);
            Assert.Equal(OSAppTheme.Dark, Application.Current.UserAppTheme);
            // The choice must also be written to preferences.json in the app data folder, with the
            // value as the string True.
            Assert.Contains("\"isDarkTheme\":\"True\"", File.ReadAllText(Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "preferences.json")));
            await Back();
            await Tap("Theme select");
            // Reopening the picker must show the Dark switch, item 5, still on; carriage returns
            // are dropped so the match holds with either line ending.
            Assert.EndsWith("Dark\n5. [switch] on", Show().Replace("\r", ""));
        });

        [Fact]
        public void PushSwitchedOffDeletesTheTokenOnTheServerAndOnSendsItAgain() => Run(async () =>
        {
            await SignIn();
            ((FirebasePushNotificationManager)CrossFirebasePushNotification.Current).RaiseTokenRefresh("settings-push-token");
            await Program.Settle();
            Assert.True(Server.HasPushToken("settings-push-token"));
            await OpenSettings();
            await Tap("Push notifications");
            Assert.Contains("[switch] on", Show());
            // The first tap turns push off, and the server must drop the token; the second tap
            // turns it back on, and the token must return.
            await Tap("[switch]");
            await AfterInputDelay();
            Assert.False(Server.HasPushToken("settings-push-token"));
            await Tap("[switch]");
            await AfterInputDelay();
            Assert.True(Server.HasPushToken("settings-push-token"));
        });

        [Fact]
        public void AgreeingToPersonalDataIsSavedAndDeletingTheAccountEndsTheSession() => Run(async () =>
        {
            await SignIn();
            await OpenSettings();
            await Tap("Personal data");
            Assert.Contains("Согласие на обработку персональных данных", Show());
            await Tap("[image button] tick_icon");
            Assert.Contains("[alert] : Согласие сохранено", Printed.Last());
            await Answer("");
            await Tap("Personal data");
            await Tap("[button] Delete my profile");
            await Answer("y");
            Assert.Contains("Учётная запись удалена", Printed.Last());
            await Answer("");
            // Deleting the profile removes the seeded account on the server, so the finally block
            // restores it even when an assertion fails.
            try
            {
                AppHost.Screen.ShowMenu();
                await AppHost.Screen.Tap(AppHost.Screen.NumberOf("Login"));
                await Program.Settle();
                await Type("[entry Email address]", "demo@example.com");
                await Type("[entry Password]", "demo123");
                await Tap("[button] Login");
                // Signing in again as the deleted account must end in an alert and leave the Login
                // button on screen.
                Assert.StartsWith("[alert]", Printed.Last());
                await Answer("");
                Assert.Contains("[button] Login", Show());
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
            }
            finally
            {
                Server.RestoreSeededAccount();
            }
        });

        [Fact]
        public void AboutShowsTheVersionAndOpensEachTextPageFromThePackage() => Run(async () =>
        {
            await OpenSettings();
            await Tap("About");
            Assert.Matches(@"v\. \d+\.\d+", Show());
            // Each About item is paired with the heading its page must show; Back returns to the
            // list before the next item is tapped.
            foreach (var (item, text) in new[] { ("Description", "Описание"), ("License agreement", "Лицензионный договор"), ("Legal information", "Правовая информация"),
                ("Open source software", "ПО с открытым кодом"), ("Third party contacts", "Контакты третьих лиц"), ("Data protection", "Защита данных") })
            {
                await Tap(item);
                Assert.Contains($"<h3>{text}</h3>", Show());
                await Back();
            }
        });

        [Fact]
        public void ABugReportIsMailedWithItsTextAndAnInvalidEmailIsRefused() => Run(async () =>
        {
            await OpenSettings();
            await Tap("About");
            await Tap("Report a bug");
            await Type("[editor Текст сообщения]", "Экран новостей не обновляется");
            // The entry is found by this label prefix alone.
            await Type("[entry ", "not-an-email");
            await Tap("[button] Submit");
            // An invalid address is refused with an alert before any mail is sent.
            Assert.Contains("Введите корректный E-mail", Printed.Last());
            await Answer("");
            var before = Program.Mail.Messages.Count;
            var printed = Printed.Count;
            await Type("[entry ", "owner@example.com");
            await Tap("[button] Submit");
            // Settle is called up to 50 times until a line printed after the recorded count
            // reports the message as sent.
            for (var i = 0; i < 50 && !Printed.Skip(printed).Any(l => l.Contains("Сообщение отправлено")); i++) await Program.Settle();
            await Answer("");
            // Exactly one mail must be added after the count taken before submitting, and it must
            // go to the configured receiver with the user's address and text on two lines.
            var mail = Program.Mail.Messages.Skip(before).Single();
            Assert.Equal("app-receiver@mail.example", mail.To.ToString());
            Assert.Equal("User email: owner@example.com\nMessage: Экран новостей не обновляется", mail.TextBody.Replace("\r", ""));
        });
    }
}

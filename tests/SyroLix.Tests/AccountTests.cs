/*
 * Drives account flows on the running app through AppHost: taps and typing on the text screen,
 * then checks against the page Show prints or the last printed line. All tests share one app, one
 * test server and one session. So most of them begin by signing in or out, and the car test puts
 * the server's cars back when it is done.
 */
using System.Linq;
using System.Threading.Tasks;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Services;
using Splat;
using SyroLix.Commons.Helpers;
using SyroLix.Rest.Api;

using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Closes any popup first, then taps the flyout's first element showing Login.
        /// </summary>
        static async Task OpenLogin()
        {
            await PopupNavigation.Instance.PopAllAsync();
            Screen.ShowMenu();
            await Screen.Tap(Screen.NumberOf("Login"));
            // The login popup signs the old session out as it opens, after a short delay.
            await Task.Delay(500);
            await SyroLix.Host.Program.Settle();
        }

        /// <summary>
        /// The line printed most recently, such as the menu ShowMenu just printed or the text of a
        /// dialog that waits.
        /// </summary>
        static string Last => Printed[Printed.Count - 1];

        [Fact]
        public void LoginFromTheFlyoutRefusesAWrongPasswordAndLogoutReturnsToNews() => Run(async () =>
        {
            await SignOut();
            await Go("//HomePageContacts");
            await OpenLogin();
            await Type("[entry Email address]", "demo@example.com");
            await Type("[entry Password]", "wrong");
            await Tap("[button] Login");
            Assert.Contains("Your account is incorrect", Last);
            // Answer("") dismisses the wrong-password alert, and the login popup stays in front
            // for the second try.
            await Answer("");
            Assert.StartsWith("== LoginPopup", Show());
            await Type("[entry Password]", "demo123");
            await Tap("[button] Login");
            // Closes what opened after the login, so the menu printed next shows the signed-in
            // name in place of Login.
            await PopupNavigation.Instance.PopAllAsync();
            Screen.ShowMenu();
            Assert.Contains("Иван Петров", Last);
            await Screen.Tap(Screen.NumberOf("[image button] exit_menu_icon"));
            await SyroLix.Host.Program.Settle();
            Assert.Contains("log out", Last);
            // Confirming the exit clears the stored token and returns to the news tab.
            await Answer("y");
            Assert.StartsWith("== HomePageNews", Show());
            Assert.Equal("", Settings.AccessToken);
            Screen.ShowMenu();
            Assert.Contains("Login", Last);
        });

        [Fact]
        public void TheClientSurveyAfterLoginIsAnsweredAndGone() => Run(async () =>
        {
            await SignOut();
            await OpenLogin();
            await Type("[entry Email address]", "demo@example.com");
            await Type("[entry Password]", "demo123");
            await Tap("[button] Login");
            // Signing in brings up the client survey. Answering closes it, and after that the
            // server returns the text "null" for the survey.
            Assert.StartsWith("== ClientSurveyPopup", Show());
            await Tap("Да, удобно");
            Assert.DoesNotContain(PopupNavigation.Instance.PopupStack, p => p is SyroLix.Views.Popups.ClientSurveyPopup);
            Assert.Equal("null", await Locator.Current.GetService<IClientApi>().GetClientSurvay());
        });

        [Fact]
        public void APushTokenReachesTheServerAndAnOpenedNotificationShowsItsWorkOrder() => Run(async () =>
        {
            await PopupNavigation.Instance.PopAllAsync();
            await SignIn();
            // The concrete manager is needed so the test itself can raise the token-refresh and
            // notification-opened events.
            var push = (FirebasePushNotificationManager)CrossFirebasePushNotification.Current;
            push.RaiseTokenRefresh("token-account-test");
            await SyroLix.Host.Program.Settle();
            Assert.True(Server.HasPushToken("token-account-test"));
            // The notification's data carries work order 7002, and opening it should land on that
            // order's info page.
            push.RaiseNotificationOpened(new System.Collections.Generic.Dictionary<string, object> { ["gls_csi"] = "7002" });
            await SyroLix.Host.Program.Settle();
            var page = Show();
            Assert.StartsWith("== WorkOrderInfoPage", page);
            Assert.Contains("ЗН-1042", page);
        });

        [Fact]
        public void MyCarChangesALicencePlateAndDeletesACar() => Run(async () =>
        {
            await PopupNavigation.Instance.PopAllAsync();
            await SignIn();
            // The finally restores the server's cars even when an assertion fails, because the
            // edit and the delete change data that later tests read.
            try
            {
                await Go("MyCarPage");
                Assert.Contains("Седан S 1.6 AT", Show());
                await Tap("[image button] pencil_icon");
                await Type("[entry License plate:]", "Х999ХХ99");
                await Tap("[button] Save");
                await Answer("");
                Assert.Contains("Х999ХХ99", Show());
                await Tap("[image button] trash");
                // Deleting asks for the VIN to be typed as confirmation.
                await Type("[entry Please confirm VIN]", "000501");
                await Tap("[button] Yes");
                Assert.Contains("Седан S 1.6 AT удалён", Last);
                await Answer("");
                var page = Show();
                Assert.DoesNotContain("Седан S 1.6 AT", page);
                Assert.Contains("Кроссовер X 2.0 AWD", page);
            }
            finally
            {
                Server.RestoreCars();
            }
        });

        [Fact]
        public void VideoAndPhotoZoomPopupsOpenAndBackClosesThemFirst() => Run(async () =>
        {
            await PopupNavigation.Instance.PopAllAsync();
            await Go("//HomePageNews");
            await Tap("Distributor news");
            Show();
            // NumberOf plus one taps the element numbered right after the news title, which opens
            // its video. The photo later is the element two after its title.
            await Screen.Tap(Screen.NumberOf("Седан S: итоги года") + 1);
            await SyroLix.Host.Program.Settle();
            Assert.StartsWith("== FullScreenVideoPopup", Show());
            // SendBackButtonPressed returns true when the press is handled. The first back closes
            // the popup and leaves the news page in front.
            Assert.True(Xamarin.Forms.Application.Current.MainPage.SendBackButtonPressed());
            await SyroLix.Host.Program.Settle();
            Assert.StartsWith("== LastNewsDistributorPage", Show());
            await Screen.Tap(Screen.NumberOf("Новый кроссовер X") + 2);
            await SyroLix.Host.Program.Settle();
            Assert.StartsWith("== PhotoZoomPopup", Show());
            Assert.True(Xamarin.Forms.Application.Current.MainPage.SendBackButtonPressed());
            await SyroLix.Host.Program.Settle();
            // Back closed the photo popup before the page, leaving the popup stack empty.
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.StartsWith("== LastNewsDistributorPage", Show());
        });
    }
}

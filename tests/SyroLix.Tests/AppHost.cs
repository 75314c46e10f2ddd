using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SyroLix.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyroLix.Tests
{
    /// <summary>
    /// Starts the app once for the test run as the host starts it (platform, server stand-in, app),
    /// and runs each test's steps on the host's main loop, through its text screen.
    /// </summary>
    static class AppHost
    {
        public static Screen Screen { get; } = new Screen();
        public static ApiServer.Server Server { get; private set; }
        public static List<string> Printed { get; } = new List<string>();

        public static void Run(Func<Task> steps) => MainLoop.Current.Run(async () =>
        {
            if (Server == null)
            {
                Screen.Output = Printed.Add;
                Server = await Program.StartAsync(Screen);
            }
            await Program.Settle();
            await steps();
        });

        /// <summary>Prints the page in front and returns what was printed.</summary>
        public static string Show()
        {
            Screen.Show();
            return Printed[Printed.Count - 1];
        }

        /// <summary>Taps the first element showing the text, as a user would, and waits for the app.</summary>
        public static async Task Tap(string text)
        {
            Show();
            var n = Screen.NumberOf(text);
            Assert.True(n > 0, $"nothing shows \"{text}\"");
            await Screen.Tap(n);
            await Program.Settle();
        }

        public static async Task Type(string field, string value)
        {
            Show();
            Screen.Type(Screen.NumberOf(field), value);
            await Program.Settle();
        }

        public static async Task Go(string route)
        {
            await Xamarin.Forms.Shell.Current.GoToAsync(route);
            // A tab left with pages pushed on it shows them again when switched to; a user taps the tab once more.
            if (route.StartsWith("//")) await Xamarin.Forms.Shell.Current.Navigation.PopToRootAsync();
            await Program.Settle();
        }

        /// <summary>Signs in with the server's seeded account through the flyout's login popup, then closes what it opened.</summary>
        public static async Task SignIn()
        {
            Screen.ShowMenu();
            var login = Screen.NumberOf("Login");
            if (login == 0) return;
            await Screen.Tap(login);
            await Program.Settle();
            await Type("[entry Email address]", "demo@example.com");
            await Type("[entry Password]", "demo123");
            await Tap("[button] Login");
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
            await Program.Settle();
        }

        /// <summary>Signs in, goes to the Service tab's root, closes what popped up after the login and taps what is given.</summary>
        public static async Task StartOnTheServiceTab(params string[] taps)
        {
            await SignIn();
            await Go("//HomePageService");
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
            foreach (var text in taps) await Tap(text);
        }

        /// <summary>Signs out through the flyout's exit button and its confirm.</summary>
        public static async Task SignOut()
        {
            Screen.ShowMenu();
            var exit = Screen.NumberOf("[image button] exit_menu_icon");
            if (exit == 0) return;
            await Screen.Tap(exit);
            await Program.Settle();
            await Answer("y");
        }

        /// <summary>The hardware back button.</summary>
        public static async Task Back()
        {
            Xamarin.Forms.Application.Current.MainPage.SendBackButtonPressed();
            await Program.Settle();
        }

        /// <summary>Answers the dialog that waits, as the next input line would.</summary>
        public static async Task Answer(string line)
        {
            Assert.True(Screen.Answer(line), "no dialog waits for an answer");
            await Program.Settle();
        }
    }
}

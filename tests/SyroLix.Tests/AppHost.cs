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

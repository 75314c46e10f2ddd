// The host stand-in's entry point: on a phone the platform runs LoadApplication(new App()). Here
// it sets up the platform part, starts the server stand-in on this machine and points the app at
// it, creates and starts the app, then reads one command a line and prints the page in front.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;

namespace SyroLix.Host
{
    public static class Program
    {
        private static int _requestsInFlight;

        /// <summary>The mail server stand-in the app's mail goes to.</summary>
        public static MailServer.Server Mail { get; private set; }

        public static int Main(string[] args)
        {
            var screen = new Screen();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) screen.Feed(line);
                screen.EndInput();
            }) { IsBackground = true }.Start();
            MainLoop.Current.Run(() => RunAsync(screen));
            return 0;
        }

        /// <summary>Sets up the platform, starts the server stand-in and the app, as a phone would start it.</summary>
        public static async Task<ApiServer.Server> StartAsync(Screen screen)
        {
            HostPlatform.Init();
            CountHttpRequests();
            var server = await ApiServer.Server.StartAsync();
            Environment.SetEnvironmentVariable("SYROLIX_BASE_HOST", server.BaseUrl);
            Environment.SetEnvironmentVariable("SYROLIX_GUEST_BASE_HOST", server.BaseUrl);
            Mail = await MailServer.Server.StartAsync();
            Mail.Received += m => MainLoop.Current.Post(() => screen.Output($"[mail] to {m.To}: {m.Subject}\n{m.TextBody}"));
            Environment.SetEnvironmentVariable("SYROLIX_SMTP_HOST", "127.0.0.1");
            Environment.SetEnvironmentVariable("SYROLIX_SMTP_PORT", Mail.Port.ToString());
            // The phone trusts the real mail server's certificate; here the mail goes to the local one.
            ServicePointManager.ServerCertificateValidationCallback = (s, c, chain, errors) => errors == SslPolicyErrors.None || c.GetCertHashString() == Mail.Certificate.GetCertHashString();
            HostDialogs.Attach(screen);
            var app = new App();
            Application.Current = app;
            if (app.MainPage is Shell shell) HostPlatform.AttachShell(shell);
            app.SendStart();
            return server;
        }

        public static Task Settle() => MainLoop.Current.Settle(() => Volatile.Read(ref _requestsInFlight) > 0, 600);

        private static async Task RunAsync(Screen screen)
        {
            var server = await StartAsync(screen);
            await Settle();
            screen.Show();
            string line;
            while ((line = await screen.NextLine()) != null)
            {
                if (screen.Answer(line)) { await Settle(); continue; }
                var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 0) continue;
                Console.WriteLine($"> {line.Trim()}");
                if (parts[0] == "quit") break;
                var front = Screen.FrontPage();
                try
                {
                    await Execute(screen, parts);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"! {e.Message}");
                }
                await Settle();
                // A new page in front is shown at once, so the numbers always name what was printed last.
                if (Screen.FrontPage() != front && parts[0] != "show" && parts[0] != "menu") screen.Show();
            }
            await server.StopAsync();
            await Mail.StopAsync();
        }

        private static async Task Execute(Screen screen, string[] parts)
        {
            var push = (FirebasePushNotificationManager)CrossFirebasePushNotification.Current;
            switch (parts[0])
            {
                case "show": screen.Show(); break;
                case "menu": Shell.Current.FlyoutIsPresented = true; screen.ShowMenu(); break;
                case "tap": await screen.Tap(int.Parse(parts[1])); break;
                case "type": screen.Type(int.Parse(parts[1]), parts.Length > 2 ? parts[2] : ""); break;
                case "pick": screen.Pick(int.Parse(parts[1]), int.Parse(parts[2])); break;
                case "go":
                    var route = parts[1];
                    var root = Shell.Current.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).Any(c => c.Route == route);
                    await Shell.Current.GoToAsync(root ? $"//{route}" : route);
                    break;
                case "back":
                    if (!Application.Current.MainPage.SendBackButtonPressed()) Console.WriteLine("(back: nothing to close)");
                    break;
                case "push":
                    var data = parts.Skip(1).SelectMany(p => p.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                        .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => (object)(p.Length > 1 ? p[1] : ""));
                    push.RaiseNotificationOpened(data);
                    break;
                case "token": push.RaiseTokenRefresh(parts[1]); break;
                default: Console.WriteLine("commands: show, menu, tap N, type N TEXT, pick N I, go ROUTE, back, push KEY=VALUE ..., token T, quit"); break;
            }
        }

        /// <summary>Counts the app's HTTP requests in flight, so the screen waits for their answers.</summary>
        private static void CountHttpRequests()
        {
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name != "HttpHandlerDiagnosticListener") return;
                listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                {
                    if (e.Key.EndsWith("HttpRequestOut.Start")) Interlocked.Increment(ref _requestsInFlight);
                    else if (e.Key.EndsWith("HttpRequestOut.Stop")) Interlocked.Decrement(ref _requestsInFlight);
                }), name => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }));
        }

        private class Observer<T> : IObserver<T>
        {
            private readonly Action<T> _next;
            public Observer(Action<T> next) => _next = next;
            public void OnNext(T value) => _next(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}

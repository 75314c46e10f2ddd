// Part of the host stand-in: the Xamarin.Forms platform's part on this machine, where no
// Xamarin.Forms platform runs. Device services, a ticker that ends animations at once, system
// resources, and the Shell renderer's one job of creating the current page.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Internals;


namespace SyroLix.Host
{
    public static class HostPlatform
    {
        private static bool _initialized;

        public static void Init()
        {
            if (_initialized) return;
            _initialized = true;
            Device.Info = new HostDeviceInfo();
            Device.PlatformServices = new HostPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();
            DependencyService.Register<IDeserializer, HostDeserializer>();
            RxApp.MainThreadScheduler = new System.Reactive.Concurrency.SynchronizationContextScheduler(MainLoop.Current, false);
        }

        /// <summary>Creates the page of the Shell's current item and readies the page in front, as the Shell renderer does.</summary>
        public static void AttachShell(Shell shell)
        {
            Realize(shell);
            ((IPageController)shell).SendAppearing();
            shell.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Shell.CurrentState)) Realize(shell);
            };
        }

        private static void Realize(Shell shell)
        {
            var content = shell.CurrentItem?.CurrentItem?.CurrentItem;
            if (content != null) ((IShellContentController)content).GetOrCreateContent();
            // A page shown by a renderer takes the Display* calls (alerts, action sheets, prompts) at once.
            if (shell.CurrentPage != null) shell.CurrentPage.IsPlatformEnabled = true;
        }
    }

    internal class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    internal class HostTicker : Ticker
    {
        protected override void DisableTimer() { }
        protected override void EnableTimer() { }
        public override bool SystemEnabled => false;
    }

    internal class HostPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !MainLoop.Current.IsMainThread;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => MainLoop.Current.Post(action);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            var bytes = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(bytes).ToLowerInvariant();
        }

        /// <summary>
        /// Every NamedSize gives 14 here, whatever the element type, where a platform looks up a
        /// size for each.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri);
        /// <summary>
        /// Any use of isolated storage throws here, where the Android platform returns the app's
        /// store.
        /// </summary>
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[open] {uri}");
        public void QuitApplication() { }
        /// <summary>
        /// Every view measures 100 by 20 here, whatever the constraints, where a renderer measures
        /// the native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainLoop.Current.Post(() =>
            {
                if (!callback()) timer.Dispose();
            }), null, interval, interval);
        }
    }

    public class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    public class HostDeserializer : IDeserializer
    {
        /// <summary>
        /// Application.Properties start empty on each run, and saving them keeps nothing. A
        /// platform's deserializer writes them to storage and reads them back.
        /// </summary>
        public Task<IDictionary<string, object>> DeserializePropertiesAsync() => Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
        public Task SerializePropertiesAsync(IDictionary<string, object> properties) => Task.CompletedTask;
    }
}

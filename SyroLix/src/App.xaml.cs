/*
 * Sets up the app when it starts and reacts to push notifications. The constructor loads the XAML
 * resources, turns platform-specific font entries into plain strings, builds the shared JSON
 * options, wires up localization, starts version tracking, bootstraps services and shows the
 * shell. OnStart subscribes the user manager and attaches the Firebase push handlers. Token
 * refreshes go to the user manager, and notifications carrying a "gls_csi" entry open the
 * renovation history page.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using SyroLix.Common.Managers;
using SyroLix.Views;
using Splat;
using Plugin.FirebasePushNotification;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;
namespace SyroLix
{
    public partial class App : Application, Splat.IEnableLogger
    {
        public static int ScreenHeight { get; set; }
        public static int ScreenWidth { get; set; }
        /// <summary>
        /// Shared static options that stay null until the first App constructor runs. Lookups
        /// ignore property-name case, null values are skipped when writing, and enums are written
        /// as their names.
        /// </summary>
        public static JsonSerializerOptions? JsonSettings;
        
        private UserManager _userManager;

        public App()
        {
            InitializeComponent();
            // The view pieces read the font keys as plain strings, so each one is resolved for
            // this platform once here.
            foreach (var key in System.Linq.Enumerable.ToList(Resources.Keys))
                if (Resources[key] is OnPlatform<string> font) Resources[key] = (string)font;

            JsonSettings = new JsonSerializerOptions()
            {
                IgnoreNullValues = true,
                PropertyNameCaseInsensitive = true
            };
            JsonSettings.Converters.Add(new System.Text.Json.Serialization.JsonStringEnumConverter());

            // The handler is attached before Init, so any later culture change is copied into
            // AppResources.Culture.
            LocalizationResourceManager.Current.PropertyChanged += (sender, e) =>
            {
                SyroLix.Resources.AppResources.Culture = LocalizationResourceManager.Current.CurrentCulture;
            };
            LocalizationResourceManager.Current.Init(SyroLix.Resources.AppResources.ResourceManager);
            LocalizationResourceManager.Current.CurrentCulture = LocalizationResourceManager.Current.CurrentCulture;
            
            Xamarin.Essentials.VersionTracking.Track();

            // Bootstrap has to run before the locator lookup, or GetService may have nothing
            // registered. The "!" only silences the compiler's null warning.
            Bootstrapper.Bootstrap();
            _userManager = Splat.Locator.Current.GetService<UserManager>()!;
            MainPage = new AppShell();
        }

        protected override void OnStart()
        {
            _userManager.Subscribe();
            
            CrossFirebasePushNotification.Current.OnTokenRefresh += async (s, p) =>
            {
                await _userManager.UpdatePushToken(p.Token); 
            };

            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                try
                {
                    // Every data entry is checked. For example, a "gls_csi" entry of 42 leads to
                    // "FullInfoRenovationHistoryPage?CurrentRenovationHistoryId=42". Navigation is
                    // posted to the main thread and is not awaited.
                    foreach (KeyValuePair<string, object> dt in p.Data)
                    {
                        if(dt.Key == "gls_csi")
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Shell.Current.GoToAsync(
                                    $"FullInfoRenovationHistoryPage?CurrentRenovationHistoryId={dt.Value}");
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                }
            };
            CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
            {
                try
                {
                    // Uses the same "gls_csi" routing as the received handler, so a notification
                    // the user opens reaches the same page.
                    foreach (KeyValuePair<string, object> dt in p.Data)
                    {
                        if(dt.Key == "gls_csi")
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                Shell.Current.GoToAsync(
                                    $"FullInfoRenovationHistoryPage?CurrentRenovationHistoryId={dt.Value}");
                            });
                        }
                    }
                }
                catch (Exception e)
                {
                }
                
            };
            
            CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
            {
            };
           
            CrossFirebasePushNotification.Current.OnNotificationAction += (s, p) =>
            {
            };
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}

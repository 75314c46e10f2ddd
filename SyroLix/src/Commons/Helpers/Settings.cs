/*
 * Stores the app's session tokens, theme choices and push-notification state as typed static
 * properties backed by Xamarin.Essentials Preferences. Every read and write goes straight to the
 * platform key-value store, with no in-memory cache. Each property pairs a private key constant
 * with a public default, which Preferences.Get returns when nothing has yet been stored under that
 * key. Values persist across app restarts, and a write is visible to the next read anywhere in the
 * app.
 */
using Xamarin.Essentials;

namespace SyroLix.Commons.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// Has an empty body: the properties need no setup before use because each one reads the
        /// store on demand.
        /// </summary>
        public static void Init()
        {

        }

        /// <summary>
        /// The key strings are the stored identifiers. Renaming one makes previously saved values
        /// unreachable, and reads then fall back to the default.
        /// </summary>
        const string AccessTokenKey = "accessToken";
        public static readonly string AccessTokenDefault = "";

        public static string AccessToken
        {
            get => Preferences.Get(AccessTokenKey, AccessTokenDefault);
            set => Preferences.Set(AccessTokenKey, value);
        }

        const string RefreshTokenKey = "refreshToken";
        public static readonly string RefreshTokenDefault = "";

        public static string RefreshToken
        {
            get => Preferences.Get(RefreshTokenKey, RefreshTokenDefault);
            set => Preferences.Set(RefreshTokenKey, value);
        }


        const string IsAutoThemeKey = "isAutoTheme";
        public static readonly bool IsAutoThemeDefault = false;

        public static bool IsAutoTheme
        {
            get => Preferences.Get(IsAutoThemeKey, IsAutoThemeDefault);
            set => Preferences.Set(IsAutoThemeKey, value);
        }

        const string IsDarkThemeKey = "isDarkTheme";
        public static readonly bool IsDarkThemeDefault = false;

        public static bool IsDarkTheme
        {
            get => Preferences.Get(IsDarkThemeKey, IsDarkThemeDefault);
            set => Preferences.Set(IsDarkThemeKey, value);
        }


        const string IsPushEnabledKey = "is_Push_Enabled";
        /// <summary>
        /// Push counts as enabled until a value is written. Of the other flags, only NeedPushUpdate
        /// also starts true.
        /// </summary>
        public static readonly bool IsPushEnabledDefault = true;

        public static bool IsPushEnabled
        {
            get => Preferences.Get(IsPushEnabledKey, IsPushEnabledDefault);
            set => Preferences.Set(IsPushEnabledKey, value);
        }

        const string PushTokenKey = "pushtoken";
        public static readonly string PushTokenDefault = "";

        public static string PushToken
        {
            get => Preferences.Get(PushTokenKey, PushTokenDefault);
            set => Preferences.Set(PushTokenKey, value);
        }

        const string NewPushTokenAvailableKey = "newPushtokenavailable";
        public static readonly bool NewPushTokenAvailableDefault = false;

        public static bool NewPushTokenAvailable
        {
            get => Preferences.Get(NewPushTokenAvailableKey, NewPushTokenAvailableDefault);
            set => Preferences.Set(NewPushTokenAvailableKey, value);
        }

        /// <summary>
        /// The stored key's spelling and casing differ from the property name; keep it unchanged so
        /// values already saved can still be read.
        /// </summary>
        const string NeedPushUdpateKey = "need_PushUpdate";
        public static readonly bool NeedPushUdpateDefault = true;

        public static bool NeedPushUpdate
        {
            get => Preferences.Get(NeedPushUdpateKey, NeedPushUdpateDefault);
            set => Preferences.Set(NeedPushUdpateKey, value);
        }

        const string NeedPushDeleteKey = "needPushDelete";
        public static readonly bool NeedPushDeleteDefault = false;

        public static bool NeedPushDelete
        {
            get => Preferences.Get(NeedPushDeleteKey, NeedPushDeleteDefault);
            set => Preferences.Set(NeedPushDeleteKey, value);
        }


    }
}

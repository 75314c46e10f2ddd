// Stand-in for Xamarin.Essentials' VersionTracking: the running version is the entry assembly's,
// and Track records it in Preferences.
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

        public static void Track() => Preferences.Set("VersionTracking.CurrentVersion", CurrentVersion);
    }
}

// Stand-in for the device side of Xamarin.Essentials: there is no phone here to open a number, a
// page or a map, so Launcher, Browser and Map hand each request as a short text to the host,
// which listens on Requested.
using System;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static event Action<string> Requested;

        internal static bool Request(string text)
        {
            var requested = Requested;
            requested?.Invoke(text);
            return requested != null;
        }
    }
}

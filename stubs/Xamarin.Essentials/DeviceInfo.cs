// Stand-in for Xamarin.Essentials' DeviceInfo and DevicePlatform: the platform is the operating
// system this runs on.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => new DevicePlatform(Environment.OSVersion.Platform.ToString());
    }

    public readonly record struct DevicePlatform(string Name)
    {
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
    }
}

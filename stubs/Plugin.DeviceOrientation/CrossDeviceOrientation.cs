// Stand-in for Plugin.DeviceOrientation's CrossDeviceOrientation and DeviceOrientations: the
// video popup locks the screen's orientation; off-device there is no screen to turn, so the
// lock does nothing.
using Plugin.DeviceOrientation.Abstractions;

namespace Plugin.DeviceOrientation
{
    public static class CrossDeviceOrientation
    {
        public static DeviceOrientationImplementation Current { get; } = new DeviceOrientationImplementation();
    }

    public class DeviceOrientationImplementation
    {
        public void LockOrientation(DeviceOrientations orientation)
        {
        }
    }
}

namespace Plugin.DeviceOrientation.Abstractions
{
    public enum DeviceOrientations
    {
        Portrait,
        Landscape
    }
}

// Stand-in for Mono.Android's Android.Runtime.ResourceIdManager: the one member the Android
// head's Resource class calls. Off-device there are no library resource ids to renumber.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

// Stand-in for FFImageLoading.Forms' CachedImageEvents: the arguments of CachedImage's Finish event.
using System;

namespace FFImageLoading.Forms
{
    public static class CachedImageEvents
    {
        public class FinishEventArgs : EventArgs
        {
        }
    }
}

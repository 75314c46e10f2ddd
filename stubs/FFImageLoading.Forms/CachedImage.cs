// Stand-in for FFImageLoading.Forms' CachedImage: an image view whose Finish event tells that a
// newly set source has been loaded. With no platform to draw it, a source is loaded once taken.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public event EventHandler<CachedImageEvents.FinishEventArgs> Finish;

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == SourceProperty.PropertyName && Source != null)
                Finish?.Invoke(this, new CachedImageEvents.FinishEventArgs());
        }
    }
}

// Stand-in for Xamarin.CommunityToolkit's IconTintColorEffect: the attached TintColor an image
// carries. Nothing is drawn off-device, so the colour is only kept.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Effects
{
    public static class IconTintColorEffect
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(IconTintColorEffect), default(Color));

        public static Color GetTintColor(BindableObject view) => (Color)view.GetValue(TintColorProperty);
    }
}

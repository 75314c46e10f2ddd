// Stand-in for Xam.Shell.Badge's Badge: attached properties giving a Shell tab a badge text and colour.
using Xamarin.Forms;

namespace Xam.Shell.Badge
{
    /// <summary>
    /// Only stores the values; the library's renderers draw them on the tab.
    /// </summary>
    public static class Badge
    {
        public static readonly BindableProperty TextProperty = BindableProperty.CreateAttached("Text", typeof(string), typeof(Badge), null);

        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.CreateAttached("BackgroundColor", typeof(Color), typeof(Badge), Color.Default);

        public static string GetText(BindableObject view) => (string)view.GetValue(TextProperty);

        public static void SetText(BindableObject view, string value) => view.SetValue(TextProperty, value);

        public static Color GetBackgroundColor(BindableObject view) => (Color)view.GetValue(BackgroundColorProperty);

        public static void SetBackgroundColor(BindableObject view, Color value) => view.SetValue(BackgroundColorProperty, value);
    }
}

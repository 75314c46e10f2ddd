/*
 * Color, Width and Radius are attached values, read and written through the Get/Set pairs. Each
 * change runs OnChanged, which makes sure the element carries a single BorderRoutingEffect.
 */
using System.Linq;
using Xamarin.Forms;

namespace SyroLix.Views.Effects
{
    /// <summary>
    /// Attached border settings; setting any of them adds the "SyroLix.BorderEffect" routing effect,
    /// which a platform effect of that name draws.
    /// </summary>
    public static class BorderEffect
    {
        /// <summary>
        /// The defaults are Color.Default, a width of 0 and a radius of 0. propertyChanged runs
        /// only when a value really changes, so setting Width to 0.0 on a fresh view adds no
        /// effect.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.CreateAttached("Color", typeof(Color), typeof(BorderEffect), Color.Default, propertyChanged: OnChanged);
        public static readonly BindableProperty WidthProperty = BindableProperty.CreateAttached("Width", typeof(double), typeof(BorderEffect), 0.0, propertyChanged: OnChanged);
        public static readonly BindableProperty RadiusProperty = BindableProperty.CreateAttached("Radius", typeof(double), typeof(BorderEffect), 0.0, propertyChanged: OnChanged);

        public static Color GetColor(BindableObject view) => (Color)view.GetValue(ColorProperty);
        public static void SetColor(BindableObject view, Color value) => view.SetValue(ColorProperty, value);
        public static double GetWidth(BindableObject view) => (double)view.GetValue(WidthProperty);
        public static void SetWidth(BindableObject view, double value) => view.SetValue(WidthProperty, value);
        public static double GetRadius(BindableObject view) => (double)view.GetValue(RadiusProperty);
        public static void SetRadius(BindableObject view, double value) => view.SetValue(RadiusProperty, value);

        static void OnChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The check for an existing instance stops repeated changes from adding more effects.
            // Non-Element bindables are skipped, and the effect stays even if every value goes
            // back to its default.
            if (bindable is Element element && !element.Effects.OfType<BorderRoutingEffect>().Any())
                element.Effects.Add(new BorderRoutingEffect());
        }

        class BorderRoutingEffect : RoutingEffect
        {
            public BorderRoutingEffect() : base("SyroLix.BorderEffect") { }
        }
    }
}

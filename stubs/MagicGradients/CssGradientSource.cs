// Stand-in for MagicGradients' CssGradientSource: gradients given as a CSS stylesheet string.
using Xamarin.Forms;

namespace MagicGradients
{
    public class CssGradientSource : BindableObject
    {
        public static readonly BindableProperty StylesheetProperty = BindableProperty.Create(nameof(Stylesheet), typeof(string), typeof(CssGradientSource));

        public string Stylesheet
        {
            get => (string)GetValue(StylesheetProperty);
            set => SetValue(StylesheetProperty, value);
        }
    }
}

// Stand-in for MagicGradients' GradientView: a view painted with the gradients of its GradientSource.
using Xamarin.Forms;

namespace MagicGradients
{
    public class GradientView : View
    {
        public static readonly BindableProperty GradientSourceProperty = BindableProperty.Create(nameof(GradientSource), typeof(CssGradientSource), typeof(GradientView));

        public CssGradientSource GradientSource
        {
            get => (CssGradientSource)GetValue(GradientSourceProperty);
            set => SetValue(GradientSourceProperty, value);
        }
    }
}

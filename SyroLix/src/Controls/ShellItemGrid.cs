/*
 * A Grid subclass with two bindable properties, SelectedColor and ImageSource, so XAML can bind a
 * highlight color and an icon onto the grid. Each CLR property only wraps GetValue and SetValue on
 * its static BindableProperty field, so bindings and direct assignment share one stored value.
 */
using Xamarin.Forms;

namespace SyroLix.Controls
{
    public class ShellItemGrid : Grid
    {
        /// <summary>
        /// Defaults to Color.Transparent and binds TwoWay by default, so a color set on the control
        /// is written back to a bound source.
        /// </summary>
        public static readonly BindableProperty SelectedColorProperty = BindableProperty.Create(
                                                                                    nameof(SelectedColor),
                                                                                    typeof(Color),
                                                                                    typeof(ShellItemGrid),
                                                                                    Color.Transparent,
                                                                                    BindingMode.TwoWay);

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        /// <summary>
        /// OneWay: the binding pulls the source value in to this control, so bindings can set the
        /// icon.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty = BindableProperty.Create(
                                                                            nameof(ImageSource),
                                                                            typeof(ImageSource),
                                                                            typeof(ShellItemGrid),
                                                                            null,
                                                                            BindingMode.OneWay,
                                                                            propertyChanged: (bindable, oldValue, newValue) => { });
        
        /// <summary>
        /// Reads null until a binding or caller sets a source, since null is the registered
        /// default; the registered change callback does nothing.
        /// </summary>
        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
    }
}

/*
 * Boolean converters for one-way XAML bindings. Each subclass fills in only Convert. Because the
 * base returns itself from ProvideValue, XAML can name a converter inline instead of declaring it
 * as a resource. A two-way binding through any of them throws on its way back.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Converters
{
    /// <summary>
    /// A one-way converter that XAML can also use as a markup extension, which returns the
    /// converter itself.
    /// </summary>
    public abstract class BaseConverter : IValueConverter, IMarkupExtension
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider) => this;
    }

    public class InverseBoolConverter : BaseConverter
    {
        /// <summary>
        /// Only a boxed true gives false; false, null and any non-bool value give true.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    public class ValueMoreZeroConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null && System.Convert.ToDouble(value) > 0;
    }

    public class ValueMoreOneConverter : BaseConverter
    {
        /// <summary>
        /// The test is strictly above one, so a count of 1 gives false and 2 gives true.
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null && System.Convert.ToDouble(value) > 1;
    }

    public class ObjectNotNullConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value != null;
    }

    public class StringIsNotNullOrEmptyConverter : BaseConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);
    }
}

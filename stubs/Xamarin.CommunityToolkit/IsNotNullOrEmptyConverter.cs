// Stand-in for Xamarin.CommunityToolkit's IsNotNullOrEmptyConverter: true for a non-empty text or
// any other non-null value; usable as a markup extension in XAML.
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Xamarin.CommunityToolkit.Converters
{
    public class IsNotNullOrEmptyConverter : IValueConverter, IMarkupExtension<IValueConverter>
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is string text ? text.Length > 0 : value != null;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();

        public IValueConverter ProvideValue(IServiceProvider serviceProvider) => this;

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => this;
    }
}

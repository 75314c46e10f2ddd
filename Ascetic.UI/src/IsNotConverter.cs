/*
 * Negates a boolean in both directions, so two-way bindings invert consistently; a null or
 * non-boolean value throws at the cast.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Ascetic.UI
{
    public class IsNotConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }
}

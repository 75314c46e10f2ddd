/*
 * Picks the colour of a line shared by two inputs from their two current colours. Error colour
 * wins if either input shows it, then brand colour, otherwise border colour. ConvertBack isn't
 * supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SyroLix.Views
{
    public class MiddleLineColorConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing array or either null colour falls back to the border colour.
            if (values == null || values[0] == null || values[1] == null)
            {
                return (Color)Application.Current.Resources["BorderColor"];
            }
            
            // Unboxing throws if a value isn't a Color.
            var entryColor = (Color)values[0];
            var secondColor = (Color)values[1];

            var errorColor = (Color)Application.Current.Resources["ErrorColor"];

            // Error wins when both apply: inputs in brand and error colour yield error.
            if (entryColor == errorColor || secondColor == errorColor)
            {
                return errorColor;
            }
            
            var activeColor = (Color)Application.Current.Resources["BrandColor"];

            if (entryColor == activeColor || secondColor == activeColor)
            {
                return activeColor;
            }

            return (Color)Application.Current.Resources["BorderColor"];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

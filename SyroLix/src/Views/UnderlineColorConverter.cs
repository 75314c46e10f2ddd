/*
 * Maps validity, text presence and focus of an input to its underline colour. Focus, or
 * unvalidated text, shows brand colour; failed validation shows error colour; everything else
 * shows border colour.
 */
using Xamarin.Forms;
using System;
using System.Globalization;

namespace SyroLix.Views
{
    public class UnderlineColorConverter: IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
           // Only values[1] is null-checked; values[0] is read as a nullable bool.
           if (values == null || values[1] == null)
           {
               return (Color)Application.Current.Resources["BorderColor"];
           }

           var isValid = (bool?)values[0];
           var hasText = (bool)values[1];
           var isFocused = (bool)values[2];

           
           // Focus beats validity: a focused input with isValid false still gets brand colour.
           // With isValid null, text true and focus false, it is also brand.
           if (isFocused || (!isValid.HasValue && hasText)) return (Color)Application.Current.Resources["BrandColor"];

           if (isValid ?? false) return (Color)Application.Current.Resources["BorderColor"];

           // Reached only when unfocused and validation failed.
           if (isValid == false) return (Color)Application.Current.Resources["ErrorColor"];

           return (Color)Application.Current.Resources["BorderColor"];
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

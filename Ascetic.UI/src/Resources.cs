/*
 * Registers one-way converters and per-platform font names under fixed string keys at
 * construction; each converter is a lambda wrapped in the private FuncConverter, which returns the
 * lambda's bool as the converted value.
 */
using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace Ascetic.UI
{
    /// <summary>
    /// The library's shared resources, merged into the application's: the value converters its
    /// controls' bindings use and the icon fonts AwesomeIconLabel looks up by key.
    /// </summary>
    public class Resources : ResourceDictionary
    {
        public Resources()
        {
            // True when every flag of the parameter is set in the value.
            Add("FlagToBool", new FuncConverter((value, parameter) => (System.Convert.ToInt64(value) & System.Convert.ToInt64(parameter)) == System.Convert.ToInt64(parameter)));
            // A value that is not a string counts as empty too, since the as cast yields null.
            Add("IsNullOrEmptyString", new FuncConverter((value, parameter) => string.IsNullOrEmpty(value as string)));
            Add("IsNotNullOrEmptyString", new FuncConverter((value, parameter) => !string.IsNullOrEmpty(value as string)));
            Add("IsNotNull", new FuncConverter((value, parameter) => value != null));
            Add("IsNotZero", new FuncConverter((value, parameter) => System.Convert.ToDouble(value) != 0));
            // Only the first element is probed; a string is IEnumerable too, so any non-empty
            // string gives true.
            Add("IsNotEmptyCollection", new FuncConverter((value, parameter) => value is IEnumerable items && items.GetEnumerator().MoveNext()));

            Add("Fontello", Font("fontello", "fontello.ttf#fontello"));
            Add("AwesomeSolidFamily", Font("FontAwesome5Free-Solid", "fa-solid-900.ttf#Font Awesome 5 Free Solid"));
            Add("AwesomeRegularFamily", Font("FontAwesome5Free-Regular", "fa-regular-400.ttf#Font Awesome 5 Free Regular"));
            Add("AwesomeBrandsFamily", Font("FontAwesome5Brands-Regular", "fa-brands-400.ttf#Font Awesome 5 Brands Regular"));
        }

        /// <summary>
        /// iOS gets the first argument, Android the second in file#family form; any other platform
        /// falls back to Default, the iOS value.
        /// </summary>
        private static OnPlatform<string> Font(string iOS, string android) => new OnPlatform<string>
        {
            Default = iOS,
            Platforms =
            {
                new On { Platform = new[] { Device.iOS }, Value = iOS },
                new On { Platform = new[] { Device.Android }, Value = android }
            }
        };

        private class FuncConverter : IValueConverter
        {
            private readonly Func<object, object, bool> convert;

            public FuncConverter(Func<object, object, bool> convert) => this.convert = convert;

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => convert(value, parameter);

            /// <summary>
            /// Converting back always throws, so bindings that use these keys must stay one-way.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }
    }
}

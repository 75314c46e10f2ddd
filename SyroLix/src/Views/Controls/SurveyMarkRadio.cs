/*
 * Extends the Xamarin.Forms radio button with two bindable values, a cell colour and a cell text,
 * that other code can read from the control.
 */
using Xamarin.Forms;

namespace SyroLix.Views.Controls
{
    public class SurveyMarkRadio : RadioButton
    {
        public SurveyMarkRadio()
        {

        }

        public static readonly BindableProperty CellColorProperty = BindableProperty.Create(
            nameof(CellColor),
            typeof(Color),
            typeof(SurveyMarkRadio),
            Color.White,
            BindingMode.OneWay);

        /// <summary>
        /// There is no setter, so a value arrives only through SetValue or a binding on
        /// CellColorProperty; unset, it reads white.
        /// </summary>
        public Color CellColor { get => (Color)GetValue(CellColorProperty); }
        public static readonly BindableProperty CellValueProperty = BindableProperty.Create(
            nameof(CellValue),
            typeof(string),
            typeof(SurveyMarkRadio),
            "-",
            BindingMode.OneWay);
        /// <summary>
        /// Reads "-" until SetValue or a binding on CellValueProperty supplies text.
        /// </summary>
        public string CellValue { get => (string)GetValue(CellValueProperty); }

    }
}

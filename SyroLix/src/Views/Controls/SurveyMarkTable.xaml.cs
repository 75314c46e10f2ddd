/*
 * Keeps a string score and a set of ten radio buttons in step, in both directions. Setting
 * RadioSelectedValue checks the matching button in RadioSelectedChanged. Checking a button raises
 * SurveyMarkRadio_CheckedChanged, which writes that button's Value back into the property. The
 * property binds two-way by default, so a chosen score reaches the bound source.
 */
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveyMarkTable : ContentView
    {
        #region Prioperty

        #region 評分數值

        /// <summary>
        /// The empty-string default matches no case in RadioSelectedChanged, so at first no button
        /// is checked by this code.
        /// </summary>
        public static readonly BindableProperty RadioSelectedValueProperty = BindableProperty.Create(nameof(RadioSelectedValue), typeof(string), typeof(SurveyMarkTable), string.Empty, BindingMode.TwoWay, propertyChanged: RadioSelectedChanged);
        public string RadioSelectedValue
        {
            get { return (string)GetValue(RadioSelectedValueProperty); }
            set { SetValue(RadioSelectedValueProperty, value); }
        }
        static void RadioSelectedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SurveyMarkTable control)
            {
                // Matching is on exact strings "1" to "10", so "3" checks rb3. Any other value,
                // such as "0", "03" or "", changes nothing and the current check stays.
                switch (newValue)
                {
                    case "1":
                        control.rb1.IsChecked = true;
                        break;
                    case "2":
                        control.rb2.IsChecked = true;
                        break;
                    case "3":
                        control.rb3.IsChecked = true;
                        break;
                    case "4":
                        control.rb4.IsChecked = true;
                        break;
                    case "5":
                        control.rb5.IsChecked = true;
                        break;
                    case "6":
                        control.rb6.IsChecked = true;
                        break;
                    case "7":
                        control.rb7.IsChecked = true;
                        break;
                    case "8":
                        control.rb8.IsChecked = true;
                        break;
                    case "9":
                        control.rb9.IsChecked = true;
                        break;
                    case "10":
                        control.rb10.IsChecked = true;
                        break;
                }
            }
        }
        #endregion


        #endregion

        #region 建構子

        public SurveyMarkTable()
        {
            InitializeComponent();
        }

        #endregion
        private void SurveyMarkRadio_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            var radio = sender as RadioButton;
            // Switching buttons also raises this event for the button being unchecked, with
            // e.Value false. Only the newly checked button writes, so the score is not cleared
            // along the way.
            if(e.Value)
            {
                this.RadioSelectedValue = radio.Value.ToString();
            }
            } 
    }
}

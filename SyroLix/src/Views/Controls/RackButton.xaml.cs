/*
 * Button control with three string bindable properties for label, placeholder and image path. A
 * change to the image path shows or hides RightImage and loads it. A tap runs the inherited
 * Command with CommandParameter when it allows execution.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ascetic.UI;

namespace SyroLix.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RackButton : CustomButton
    {
        public static readonly BindableProperty PlaceholderTextProperty =
            BindableProperty.Create(
                "PlaceholderText",
                typeof(string),
                typeof(RackButton),
                defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// There is no setter, so the value arrives only through PlaceholderTextProperty, for
        /// example from a binding or a XAML attribute.
        /// </summary>
        public string PlaceholderText
        {
            get { return (string)GetValue(PlaceholderTextProperty); }
        }

        public static readonly BindableProperty LabelTextProperty =
            BindableProperty.Create(
                "LabelText",
                typeof(string),
                typeof(RackButton),
                defaultBindingMode: BindingMode.OneWay);

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
        }

        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(
                "ImageSource",
                typeof(string),
                typeof(RackButton),
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged:ImageSourceChanged);

        public string ImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
        }

        /// <summary>
        /// Runs on every ImageSource change. A null or empty string hides RightImage and leaves its
        /// old Source in place. Any other string makes RightImage visible and becomes its Source.
        /// </summary>
        private static void ImageSourceChanged(
            BindableObject bindable,
            object oldValue,
            object newValue)
        {
            RackButton ctrl = bindable as RackButton;
            if (ctrl != null)
            {
                ctrl.RightImage.IsVisible = !String.IsNullOrEmpty((string)newValue);
                if (ctrl.RightImage.IsVisible)
                {
                    ctrl.RightImage.Source = (string)newValue;
                }
            }
        }

        public RackButton()
        {
            InitializeComponent();
        }

        void Button_Tapped(object sender, EventArgs e)
        {
            // A tap with no Command bound does nothing, and so does a tap whose Command reports it
            // cannot run.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }
        }
    }
}

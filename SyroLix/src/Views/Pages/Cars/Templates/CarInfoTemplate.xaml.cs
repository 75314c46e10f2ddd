/*
 * Shows one car's info as a Xamarin.Forms view that takes a CarInfoItemViewModel through a
 * bindable property and raises a ViewModel change notification whenever a non-null model is
 * assigned.
 */
using SyroLix.ViewModels.ItemsViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarInfoTemplate : ContentView
    {
        /// <summary>
        /// Registering ViewModelPropertyChanged here makes every change to the value, from XAML or
        /// code, run that handler.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel),
                                                                                            typeof(CarInfoItemViewModel),
                                                                                            typeof(CarInfoTemplate), 
                                                                                            propertyChanged: ViewModelPropertyChanged);


        public CarInfoItemViewModel ViewModel
        {
            get => (CarInfoItemViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        private static void ViewModelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as CarInfoTemplate;

            // The as-cast yields null for any other bindable type, and setting the property to
            // null sends no notification.
            if (control is not null && newValue is not null)
            {
                control.OnPropertyChanged(nameof(ViewModel));
            }
        }

        public CarInfoTemplate()
		{
			InitializeComponent();
		}
    }
}

/*
 * Declares a reusable car info view that loads its XAML at construction and takes a
 * CarInfoItemViewModel through a bindable ViewModel property.
 */
using SyroLix.ViewModels.ItemsViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarInfoTemplate : ContentView
    {
        public CarInfoTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults to null and flows one-way from source to view; each change is handed to
        /// ViewModelPropertyChanged.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
           BindableProperty.Create(nameof(ViewModel),
                                   typeof(CarInfoItemViewModel),
                                   typeof(CarInfoTemplate),
                                   null,
                                   BindingMode.OneWay, null,
                                   ViewModelPropertyChanged);
    }
}

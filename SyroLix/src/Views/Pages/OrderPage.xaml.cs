/*
 * Takes a dealer id from the navigation query into the view model, sends back-button presses to
 * the view model's GoBack, and passes width changes to the title view.
 */
using SyroLix.ViewModels.PagesViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(DealerId), nameof(DealerId))]
    public partial class OrderPage : BaseContentPage<OrderPageViewModel>
    {
        public OrderPage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        public string DealerId
        {
            set
            {
                // The query value arrives URL-escaped, so it is unescaped first; int.Parse then
                // throws on non-numeric text, while "42" sets DealerId to 42.
                var dealerId = Uri.UnescapeDataString(value);
                ViewModel.DealerId = int.Parse(dealerId);
            }
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.GoBack();
            // Returning true stops the default back navigation.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

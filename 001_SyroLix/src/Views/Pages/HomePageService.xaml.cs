using System;
using SyroLix.Constants;
using fBleProtocol;
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using SyroLix.Services;
using SyroLix.Handler;
using SyroLix.Views.Popups;
using SyroLix;
using Xamarin.Forms;
using SyroLix.Models;

namespace SyroLix.Views.Pages
{
    public partial class HomePageService : BaseContentPage<HomePageServiceViewModel>
    {
        /// <summary>
        /// Code-behind for the service home screen: each button handler navigates by Shell route
        /// name, and the my-car, booking and calculator handlers first require UserModel.Owner to
        /// be true.
        /// </summary>
        public HomePageService()
        {
            InitializeComponent();          
        }

        private async void ButtonIndicators_Clicked(object sender, EventArgs e)
        {
            // Routes are registered under the page type names, so renaming a page class changes
            // its route.
            await Shell.Current.GoToAsync(nameof(TripPage));
        }

        private async void ButtonDocuments_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync(nameof(DocumentsPage));
        }

        private async void ButtonMyCar_Clicked(object sender, EventArgs e)
        {
            // Only an explicit false blocks navigation; the return after the alert keeps
            // non-owners off the page.
            if (UserModel.Owner == false)
            {
                await App.Current.MainPage.DisplayAlert(AppResources.DefaultTitle, AppResources.NoOwnerMsg, AppResources.ButtonOk);
                return;
            }
            await Shell.Current.GoToAsync(nameof(MyCarPage));
        }

        private async void ButtonSpareParts_Clicked(object sender, EventArgs e)
        {
            // Unlike the other buttons, navigation here is left to the view model, so any owner
            // check or routing lives there.
            ViewModel.OnButtonSpareParts();
        }

        private async void ButtonServiceAppointment_Clicked(object sender, EventArgs e) 
        {
            if (UserModel.Owner == false)
            {
                await App.Current.MainPage.DisplayAlert(AppResources.DefaultTitle, AppResources.NoOwnerMsg, AppResources.ButtonOk);
                return;
            }
            await Shell.Current.GoToAsync(nameof(ServicePage));
        }

        private async void ButtonMaintenanceCalc_Clicked(object sender, EventArgs e)
        {
            if (UserModel.Owner == false)
            {
                await App.Current.MainPage.DisplayAlert(AppResources.DefaultTitle, AppResources.NoOwnerMsg, AppResources.ButtonOk);
                return;
            }
            await Shell.Current.GoToAsync(nameof(MaintenancePage));
        }

        private async void ButtonHistory_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync(nameof(ServiceHistoryPage));
        }

        private async void ButtonSARA_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync(nameof(SaraDashboardPage));
        }
    }
}

using System;
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using SyroLix.Views.Popups;
using SyroLix;
using Xamarin.Forms;
using SyroLix.Models;

namespace SyroLix.Views.Pages
{
    public partial class HomePageService : BaseContentPage<HomePageServiceViewModel>
    {
        /// <summary>
        /// Code-behind for the service home screen: each tile handler hands over to its Navigate
        /// twin, which opens the registered route; the spare parts tile leaves navigation to the
        /// view model.
        /// </summary>
        public HomePageService()
        {
            InitializeComponent();          
        }

        private void ButtonIndicators_Clicked(object sender, EventArgs e)
        {
            OnClicked_Indicators(sender, e);
        }

        private void ButtonDocuments_Clicked(object sender, EventArgs e)
        {
            OnTapped_Documents(sender, e);
        }

        private void ButtonMyCar_Clicked(object sender, EventArgs e)
        {
            OnClicked_MyCar(sender, e);
        }

        private void ButtonSpareParts_Clicked(object sender, EventArgs e)
        {
            // Unlike the other tiles, navigation here is left to the view model, which opens the
            // spare parts and accessories page.
            ViewModel.OnButtonSpareParts();
        }

        private void ButtonServiceAppointment_Clicked(object sender, EventArgs e) 
        {
            OnClicked_ServiceRecord(sender, e);
        }

        private void ButtonMaintenanceCalc_Clicked(object sender, EventArgs e)
        {
            OnTapped_MaintenanceCalculate(sender, e);
        }

        private void ButtonHistory_Clicked(object sender, EventArgs e)
        {
            OnClicked_RenovationHistory(sender, e);
        }

        private void ButtonSARA_Clicked(object sender, EventArgs e)
        {
            OnClicked_SARA(sender, e);
        }
    }
}

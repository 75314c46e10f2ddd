/*
 * Home page tap and click handlers, each passing a page name string to the statically imported
 * Navigate interaction and awaiting it. Only the parts handler uses the awaited result, filling in
 * the returned web page view model.
 */
using System;
using System.Reactive.Linq;
using static SyroLix.Models.Interactions;
using SyroLix.ViewModels;
using SyroLix.ViewModels.PagesViewModels;

using SyroLix.Helpers;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
    public partial class HomePageService : BaseContentPage<HomePageServiceViewModel>
	{
        /// <summary>
        /// Handlers are async void to match the void event handler signature, so each handler
        /// returns to its caller at its first await.
        /// </summary>
        private async void OnTapped_Documents(object sender, EventArgs e)
        {
            await Navigate.Handle("DocumentsPage");
        }


        private async void OnClicked_RenovationHistory(object sender, EventArgs e)
        {
            await Navigate.Handle("RenovationHistoryPage");
        }

        private async void OnClicked_Indicators(object sender, EventArgs e)
        {
            await Navigate.Handle("IndicatorsPage");
        }

        private async void OnTapped_MaintenanceCalculate(object sender, EventArgs e)
        {
            await Navigate.Handle("MaintenanceCalculatePage");
        }

        private async void OnClicked_MyCar(object sender, EventArgs e)
        {
            await Navigate.Handle("MyCarPage");
        }

        private async void OnClicked_SARA(object sender, EventArgs e)
        {
            await Navigate.Handle("SARACardPage");
        }

        private async void OnClicked_ServiceRecord(object sender, EventArgs e)
        {
            await Navigate.Handle("ServiceRecordPage");
        }

        private async void OnClicked_ScanQR(object sender, EventArgs e)
        {
            await Navigate.Handle("ScanQrPage");
        }

        private async void OnClicked_Parts(object sender, EventArgs e)
        {
            // The as cast yields null if the result is not a WebPageViewModel, and the check below
            // then skips setting Title and Url.
            var viewModel = await Navigate.Handle("WebPage") as WebPageViewModel;
            if (viewModel != null)
            {
                // The title is the translated value of the parts header key.
                viewModel.Title = "PageHeader_Parts".TryTranslate();
                viewModel.Url = "https://parts-shop.example";
            }
        }
    }
}

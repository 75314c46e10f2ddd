/*
 * Shell passes the news mode in the route's query; the page unescapes it, parses it and gives it
 * to AllNewsPageViewModel.
 */
using System;
using SyroLix.Models.RestResponse;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.News
{
    [QueryProperty(nameof(CurrentNewsMode), nameof(CurrentNewsMode))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsHistoryPage : BaseContentPage<AllNewsPageViewModel>
    {
        public NewsHistoryPage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        /// <summary>
        /// The mode comes as its number ("1" distributor, "2" dealer); setting it starts the load.
        /// </summary>
        public string CurrentNewsMode
        {
            // Unescaping runs before parsing, so "%32" becomes "2". A non-numeric value makes
            // int.Parse throw, and the cast accepts numbers outside NewsMode's members.
            set => ViewModel.CurrentNewsMode = (NewsMode)int.Parse(Uri.UnescapeDataString(value));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

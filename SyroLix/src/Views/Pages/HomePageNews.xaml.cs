using System;
using System.Reactive.Linq;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static SyroLix.Models.Interactions;

namespace SyroLix.Views.Pages
{
    /// <summary>
    /// The News tab's root: three tiles with the notification badges of the view model. The view
    /// model has no commands, so the tiles navigate from here, as the service tab does.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageNews : BaseContentPage<HomePageNewsViewModel>
    {
        public HomePageNews()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        private async void OnTapped_DistributorNews(object sender, EventArgs e)
        {
            await Navigate.Handle("LastNewsDistributorPage");
        }

        private async void OnTapped_DealerNews(object sender, EventArgs e)
        {
            await Navigate.Handle("LastNewsDealerPage");
        }

        private async void OnTapped_DealerActions(object sender, EventArgs e)
        {
            await Navigate.Handle("DealerActions");
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

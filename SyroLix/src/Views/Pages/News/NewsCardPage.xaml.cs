/*
 * Shell fills the two query properties from the route. Each value is URL-unescaped, parsed as an
 * integer and handed to NewsCardViewModel.
 */
using System;
using SyroLix.Models.RestResponse;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.News
{
    [QueryProperty(nameof(CurrentNewsMode), nameof(CurrentNewsMode))]
    [QueryProperty(nameof(CurrentNewsId), nameof(CurrentNewsId))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsCardPage : BaseContentPage<NewsCardViewModel>
    {
        public NewsCardPage()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        /// <summary>
        /// The mode comes as its number ("1" distributor, "2" dealer).
        /// </summary>
        public string CurrentNewsMode
        {
            // The cast does not check the number, so "3" yields a NewsMode with no named member,
            // and a non-number such as "x" makes int.Parse throw.
            set => ViewModel.CurrentNewsMode = (NewsMode)int.Parse(Uri.UnescapeDataString(value));
        }

        /// <summary>
        /// Setting the id starts the load in the view model.
        /// </summary>
        public string CurrentNewsId
        {
            // For example, "%31%32" unescapes to "12", so the id is 12.
            set => ViewModel.CurrentNewsId = int.Parse(Uri.UnescapeDataString(value));
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

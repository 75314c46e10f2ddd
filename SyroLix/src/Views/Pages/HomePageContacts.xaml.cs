using System;
using System.Reactive.Linq;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static SyroLix.Models.Interactions;

namespace SyroLix.Views.Pages
{
    /// <summary>
    /// The Contacts tab's root: the distributor's and the dealer's contacts, the dealer messages
    /// (with the new-messages badge of the view model) and the dealer choice. The view model has
    /// no commands, so the tiles navigate from here, as the news tab does.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageContacts : BaseContentPage<HomePageContactsViewModel>
    {
        public HomePageContacts()
        {
            InitializeComponent();
            PageTitle.BindingContext = BindingContext;
        }

        private async void OnTapped_DistributorContacts(object sender, EventArgs e)
        {
            await Navigate.Handle("ContactsDistributorPage");
        }

        private async void OnTapped_DealerContacts(object sender, EventArgs e)
        {
            await Navigate.Handle("ContactsDealerPage");
        }

        private async void OnTapped_DealerMessages(object sender, EventArgs e)
        {
            await Navigate.Handle("DealerMasterMessageListPage");
        }

        private async void OnTapped_SelectDealer(object sender, EventArgs e)
        {
            await Navigate.Handle("SearchDealerPage");
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

/*
 * Code-behind for the dealer contacts page that builds its XAML view, gives the PageTitle element
 * the page's binding context, and passes each new page width to it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.CommunityToolkit.Extensions;

namespace SyroLix.Views.Pages.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsDealerPage : BaseContentPage<ContactsDealerPageViewModel>
    {
        public ContactsDealerPage()
        {
            InitializeComponent();
            // Must run after InitializeComponent, which creates PageTitle; the title gets whatever
            // binding context the page holds at this point.
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only the width is passed on, after the base layout handling runs.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

/*
 * Code-behind for the distributor contacts page that builds its XAML view, shares the page's
 * binding context with PageTitle, and passes PageTitle the width from every size change.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SyroLix.ViewModels.PagesViewModels;

namespace SyroLix.Views.Pages.Contacts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactsDistributorPage : BaseContentPage<ContactsDistributorPageViewModel>
    {
        public ContactsDistributorPage()
        {
            InitializeComponent();
            // PageTitle exists only after InitializeComponent, so this assignment cannot move
            // above it.
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            
            // The title receives only the new width; the height is not passed on.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

/*
 * Code-behind for a view-model-typed page that gives the PageTitle control the page's binding
 * context and passes it each new page width.
 */
using SyroLix.Resources;
using SyroLix.ViewModels;
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.UI.Views;

namespace SyroLix.Views.Pages
{
    public partial class SparesAndAccessoriesPage : BaseContentPage<SparesAndAccessoriesPageViewModel>
    {
        public SparesAndAccessoriesPage()
        {
            InitializeComponent();

            // Runs after InitializeComponent, which creates PageTitle, and assigns the context the
            // page holds at this moment.
            PageTitle.BindingContext = this.BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only the width reaches PageTitle; height is not passed on.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

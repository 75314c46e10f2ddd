/*
 * Code-behind that loads this page's compiled XAML layout and overrides the back button so users
 * cannot navigate back from it.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OrderCompletedPage : BaseContentPage<OrderCompletedPageViewModel>
    {
        public OrderCompletedPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so the Android hardware back button
            // does not pop this page from the navigation stack.
            return true;
        }
    }
}

/*
 * Code-behind for a Xamarin.Forms page whose generic base names CommunityPageViewModel.
 */
namespace SyroLix.Views.Pages.Community
{
	using Xamarin.Forms.Xaml;

    public partial class CommunityPage : BaseContentPage<SyroLix.ViewModels.PagesViewModels.CommunityPageViewModel>
    {
        public CommunityPage()
        {
            // Builds the page's controls from its XAML markup.
            InitializeComponent();
        }
    }
}

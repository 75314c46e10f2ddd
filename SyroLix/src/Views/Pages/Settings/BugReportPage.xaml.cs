/*
 * Page code-behind that sends hardware back presses to the view model's GoBack and forwards each
 * allocated width to PageTitle.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BugReportPage : BaseContentPage<BugReportPageViewModel>
    {
        public BugReportPage()
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel.GoBack();
            // Returning true marks the press handled, so the platform does not also pop the page.
            return true;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            PageTitle.OnSizeAllocated(width);
        }
    }
}

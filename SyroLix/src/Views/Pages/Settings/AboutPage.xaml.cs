/*
 * A settings page tied to AboutPageViewModel that, on each size change, passes the new width to
 * its PageTitle element.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : BaseContentPage<AboutPageViewModel>
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // PageTitle is defined in the XAML loaded by InitializeComponent; only the width is
            // passed on, and the height is ignored.
            PageTitle.OnSizeAllocated(width);
        }

    }
}

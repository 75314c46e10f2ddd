/*
 * Code-behind for a settings page: it copies the page's binding context onto its PageTitle element
 * and passes every width the page is given on to PageTitle.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSelectPage : BaseContentPage<LanguageSelectPageViewModel>
    {
        public LanguageSelectPage()
        {
            InitializeComponent();
            // This has to come after InitializeComponent, which creates PageTitle from the XAML.
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

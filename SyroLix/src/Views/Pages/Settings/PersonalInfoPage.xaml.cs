/*
 * Settings page that shares its binding context with the PageTitle element and passes each new
 * width to it whenever the page is resized.
 */
using SyroLix.ViewModels;
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalInfoPage : BaseContentPage<PersonalInfoPageViewModel>
    {
        public PersonalInfoPage()
        {
            InitializeComponent();
            // Comes after InitializeComponent, because PageTitle is only created once the XAML has
            // loaded.
            PageTitle.BindingContext = BindingContext;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            PageTitle.OnSizeAllocated(width);
        }
    }
}

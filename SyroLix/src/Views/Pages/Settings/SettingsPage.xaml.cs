/*
 * Builds the settings page from its compiled XAML and passes each new page width to the PageTitle
 * element once the base layout pass has run.
 */
using SyroLix.ViewModels.PagesViewModels;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage : BaseContentPage<SettingsPageViewModel>
    {
        public SettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // The call comes after the base call so PageTitle gets the width just allocated;
            // height is not passed on.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

/*
 * Code-behind for a page typed to PushSettingsPageViewModel that loads its compiled XAML and
 * passes each newly allocated page width to PageTitle.
 */
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushSettingsPage : BaseContentPage<PushSettingsPageViewModel>
    {
        public PushSettingsPage()
        {
            InitializeComponent();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only the width is forwarded, after the base sizing has run.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

/*
 * Settings page for choosing a color theme, typed to its view model through the base page;
 * whenever the page is resized, it passes the new width to PageTitle.
 */
using SyroLix.ViewModels.PagesViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Settings
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ColorThemeSelectPage : BaseContentPage<ColorThemeSelectPageViewModel>
    {
        public ColorThemeSelectPage()
        {
            InitializeComponent();
        }


        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Runs after the base handler, and only the width is forwarded.
            PageTitle.OnSizeAllocated(width);
        }
    }
}

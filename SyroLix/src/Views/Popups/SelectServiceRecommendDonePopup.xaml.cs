/*
 * A popup page typed to its view model through the generic BasePopupPage, with layout from
 * compiled XAML.
 */
using SyroLix.ViewModels.PopupsViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;

namespace SyroLix.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectServiceRecommendDonePopup : BasePopupPage<SelectServiceRecommendDonePopupViewModel>
    {
        public SelectServiceRecommendDonePopup()
        {
            // Builds the controls declared in the XAML; without this call the page stays empty.
            InitializeComponent();
        }
    }
}

/*
 * Code-behind for a popup page typed on MyCarDeletePopupViewModel through BasePopupPage; its only
 * own logic loads the XAML layout.
 */
using SyroLix.ViewModels.PopupsViewModels;
using Rg.Plugins.Popup.Animations.Base;
using Rg.Plugins.Popup.Enums;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCarDeletePopup : BasePopupPage<MyCarDeletePopupViewModel>
    {
        public MyCarDeletePopup()
        {
            // Builds the controls declared in XAML, so it must run before code reads any named
            // element.
            InitializeComponent();
        }
    }
}

/*
 * Popup page typed on LoginPopupViewModel that moves input focus to its XAML element named login
 * each time it appears.
 */
using SyroLix.ViewModels.PopupsViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPopup : BasePopupPage<LoginPopupViewModel>
    {
        public LoginPopup()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Called after the base handler, so focus is requested on every appearance, not only
            // the first.
            login.Focus();
        }
    }
}

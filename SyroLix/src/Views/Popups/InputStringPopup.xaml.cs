/*
 * Popup page typed by its generic base to InputStringPopupViewModel; its constructor only builds
 * the XAML-declared layout.
 */
using SyroLix.ViewModels.PopupsViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Popups
{
    public partial class InputStringPopup : BasePopupPage<InputStringPopupViewModel>
    {
        public InputStringPopup()
        {
            InitializeComponent();
        }
    }
}

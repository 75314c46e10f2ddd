// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown above the current page by
// PopupNavigation, carrying the animation its XAML sets.
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; }
    }
}

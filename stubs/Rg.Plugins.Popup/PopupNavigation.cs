// Stand-in for Rg.Plugins.Popup's PopupNavigation: the stack of open popups. The host shows the
// top one; push sends it Appearing, every removal sends Disappearing.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        private readonly List<PopupPage> _stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _stack;

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            // Parented to the application so its resources and styles resolve in the popup.
            page.Parent = Application.Current;
            _stack.Add(page);
            ((IPageController)page).SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true) => RemovePageAsync(_stack[_stack.Count - 1], animate);

        public async Task PopAllAsync(bool animate = true)
        {
            while (_stack.Count > 0)
                await PopAsync(animate);
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (_stack.Remove(page))
                ((IPageController)page).SendDisappearing();
            return Task.CompletedTask;
        }
    }
}

/*
 * Holds a bindable title and URL for a page that shows web content, and sets up the base error
 * handling.
 */
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class WebPageViewModel : BasePageViewModel
    {
        [Reactive] public string Title { get; set; }

        [Reactive] public string Url { get; set; }

        public WebPageViewModel()
        {
            SetupErrors();
        }
    }
}

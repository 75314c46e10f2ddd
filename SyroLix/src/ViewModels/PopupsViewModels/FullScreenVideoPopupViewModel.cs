/*
 * Popup state with a reactive video URL that starts empty and an optional float callback; the
 * constructor runs the error setup.
 */
using System;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class FullScreenVideoPopupViewModel : BasePopupViewModel
    {
        [Reactive]
        public string VideoUrl { get; set; }

        public Action<float> OnBackCollapse { get; set; }
        
        public FullScreenVideoPopupViewModel()
        {
            VideoUrl = "";

            SetupErrors();
        }
    }
}

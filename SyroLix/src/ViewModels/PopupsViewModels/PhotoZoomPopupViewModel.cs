/*
 * Forwards images to the view: whenever ImageUrl becomes non-empty or ImageSrc non-null, the
 * matching callback set by the view is invoked with the new value.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;

namespace SyroLix.ViewModels.PopupsViewModels
{
    public class PhotoZoomPopupViewModel : BasePopupViewModel, Splat.IEnableLogger
    {
        public Action<string> LoadImage;

        public Action<ImageSource> LoadImageSource;

        [Reactive] public string ImageUrl { get; set; }

        [Reactive] public ImageSource ImageSrc { get; set; }

        public PhotoZoomPopupViewModel()
        {
            // WhenAnyValue emits the current value on subscribe, and the filter drops this empty
            // string; a value arriving before its callback is assigned is skipped, not replayed.
            ImageUrl = "";

            this.WhenAnyValue(vm => vm.ImageUrl)
                .Where(x => !string.IsNullOrEmpty(x))
                .Subscribe(x => LoadImage?.Invoke(x))
                .DisposeWith(SubscriptionDisposables);

            this.WhenAnyValue(vm => vm.ImageSrc)
                .Where(x => x != null)
                .Subscribe(x => LoadImageSource?.Invoke(x))
                .DisposeWith(SubscriptionDisposables);
        }
    }
}

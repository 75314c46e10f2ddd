/*
 * Shows one image in a popup, with a progress indicator visible while it loads. The constructor
 * gives the view model two callbacks, one for a string source and one for an ImageSource, and each
 * shows the indicator and sets the preview image. The finish-loading handler then hides the
 * indicator.
 */
using SyroLix.ViewModels.PopupsViewModels;
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoZoomPopup : BasePopupPage<PhotoZoomPopupViewModel>
    {
        public PhotoZoomPopup()
        {
            InitializeComponent();

            ViewModel.LoadImage = (arg) =>
            {
                // A null or empty string is ignored, so the current image and indicator stay as
                // they are.
                if (string.IsNullOrEmpty(arg))
                    return;

                Progress.IsVisible = true;
                PreviewImage.Source = arg;
            };
            ViewModel.LoadImageSource = (arg) =>
            {
                if (arg is null)
                    return;

                Progress.IsVisible = true;
                PreviewImage.Source = arg;
            };
        }

        private void Handle_Finish_Loading(object sender, CachedImageEvents.FinishEventArgs e)
        {
            // Hiding the indicator is posted to the main thread, since the finish event may not
            // arrive on it.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    Progress.IsVisible = false;
                }
                catch (Exception)
                {
                }
            });
        }
    }
}

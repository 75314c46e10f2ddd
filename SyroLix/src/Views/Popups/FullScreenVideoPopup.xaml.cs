/*
 * Plays a video URL full-screen in landscape with LibVLC, then hands the playback position back
 * through a callback when it closes. The first OnAppearing reads the URL and callback from the
 * view model and builds the player. Closing goes through Back, from either the expand/collapse
 * event or the hardware back button. Back stops and disposes the player and the LibVLC instance,
 * reports the position and restores portrait.
 */
using SyroLix.ViewModels.PopupsViewModels;
using LibVLCSharp.Shared;
using Rg.Plugins.Popup.Animations;
using System;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;
using static Plugin.DeviceOrientation.CrossDeviceOrientation;
using static Plugin.DeviceOrientation.Abstractions.DeviceOrientations;

namespace SyroLix.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FullScreenVideoPopup : BasePopupPage<FullScreenVideoPopupViewModel>
    {
        LibVLC _libVLC;
        string _url;
        float _position;
        Action<float> _onBack;
        /// <summary>
        /// Set while a close is in progress so that repeated expand/collapse events cannot run Back
        /// and PopAsync twice.
        /// </summary>
        bool _expandCollapseDisable = false;
        /// <summary>
        /// OnAppearing can fire more than once, so the player is built only on the first call.
        /// </summary>
        bool _firstStart = true;

        private MediaPlayer _mediaPlayerFull;
        public MediaPlayer MediaPlayerFull
        {
            get => _mediaPlayerFull;
            private set
            {
                if (value == _mediaPlayerFull)
                    return;

                _mediaPlayerFull = value;
                OnPropertyChanged(nameof(MediaPlayerFull));
            }
        }
        public FullScreenVideoPopup()
        {
            // The page is its own binding context, so the XAML can bind to MediaPlayerFull.
            BindingContext = this;

            InitializeComponent();
            LibVLCSharp.Shared.Core.Initialize();

            _libVLC = new LibVLC();

            Current.LockOrientation(Landscape);
        }
        async void VideoMediaFull_ExpandCollapseEvent(object sender, EventArgs e)
        {
            if (_expandCollapseDisable)
                return;
            _expandCollapseDisable = true;
            await Back();
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
            _expandCollapseDisable = false;
        }
        protected override bool OnBackButtonPressed()
        {
            Back().ConfigureAwait(true);
            return base.OnBackButtonPressed();
        }

        private async Task Back()
        {
            // The position is read before Stop. If no player exists yet, it falls back to
            // _position, which is 0.
            var pos = MediaPlayerFull?.Position ?? _position;
            if (MediaPlayerFull is not null)
            {
                // After Stop, the code waits a total of one second before disposing the player and
                // then the shared LibVLC instance.
                MediaPlayerFull.Stop();
                await Task.Delay(500);
                await Task.Delay(500);
                MediaPlayerFull.Dispose();
                _libVLC.Dispose();
            }
            _onBack?.Invoke(pos);

            Current.LockOrientation(Portrait);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            if (_firstStart)
            {
                _firstStart = false;

                Current.LockOrientation(Landscape);

                _url = ViewModel.VideoUrl;
                _position = 0.0f;
                _onBack = ViewModel.OnBackCollapse;

                var media = new Media(_libVLC, _url, FromType.FromLocation);
                // The media is parsed first, then disposed once the player has been constructed
                // from it.
                await media.Parse(MediaParseOptions.ParseNetwork);

                MediaPlayerFull = new MediaPlayer(media)
                {
                    EnableHardwareDecoding = true
                };
                media.Dispose();

                // LibVLC positions are fractions from 0 to 1, so 0.0 starts playback from the
                // beginning.
                MediaPlayerFull.Position = _position;
            }
        }
    }
}

/*
 * Hosts a LibVLC MediaPlayer in a Xamarin.Forms view, with an overlay of play/pause, step,
 * seek-slider and expand controls. Assigning the MediaPlayer bindable property passes the player
 * to MediaElement, sizes the layout, subscribes this view's handlers to the player's events and
 * starts playback. LibVLC events update labels and images through the main thread. While the cache
 * is below 100%, buffering pauses playback and shows a percentage, except in the last 2.5 seconds.
 * The flags _timeSliderDrag, _manualPause, _freeBuffering and _videoOpening coordinate the
 * handlers. A one-second timer driven by _controlsAutoHideCount hides the controls after
 * inactivity.
 */
using LibVLCSharp.Shared;
using System;
using Xamarin.Forms;

namespace SyroLix.Views.Controls.VideoPlayerView
{
    public partial class VideoPlayerView : ContentView
    {
        #region Properties
        /// <summary>
        /// Setting this runs MediaPlayerPropertyChanged, which is where the player gets wired to
        /// the view; the binding is two-way.
        /// </summary>
        public static readonly BindableProperty MediaPlayerProperty = BindableProperty.Create("MediaPlayer", typeof(MediaPlayer), typeof(VideoPlayerView), null, BindingMode.TwoWay, null, MediaPlayerPropertyChanged);
        public MediaPlayer MediaPlayer
        {
            get { return (MediaPlayer)GetValue(MediaPlayerProperty); }
            set { SetValue(MediaPlayerProperty, value); }
        }

        /// <summary>
        /// Width divided by height, used to size ParentLayout when a player is assigned: a width of
        /// 640 with a ratio of 1.6 gives a height request of 400.
        /// </summary>
        public static readonly BindableProperty VideoAspectRatioProperty = BindableProperty.Create("VideoAspectRatio", typeof(double), typeof(VideoPlayerView), 1.0, BindingMode.TwoWay);
        public double VideoAspectRatio
        {
            get { return (double)GetValue(VideoAspectRatioProperty); }
            set { SetValue(VideoAspectRatioProperty, value); }
        }

        /// <summary>
        /// When true, assigning a player leaves ParentLayout's height untouched.
        /// </summary>
        public static readonly BindableProperty InverseAspectProperty = BindableProperty.Create("InverseAspect", typeof(bool), typeof(VideoPlayerView), false, BindingMode.TwoWay);
        public bool InverseAspect
        {
            get { return (bool)GetValue(InverseAspectProperty); }
            set { SetValue(InverseAspectProperty, value); }
        }
        #endregion

        #region Fields
        /// <summary>
        /// True between DragStarted and DragCompleted; TimeChanged stops moving the slider
        /// meanwhile so playback updates do not overwrite the user's drag.
        /// </summary>
        bool _timeSliderDrag;
        /// <summary>
        /// Set by a user pause; it stops the buffering handler from resuming playback and makes
        /// OnTimerTick keep the controls shown.
        /// </summary>
        bool _manualPause;
        /// <summary>
        /// True when the position is within 2.5 seconds of the end; buffering then never pauses
        /// playback.
        /// </summary>
        bool _freeBuffering;
        /// <summary>
        /// Set on Opening and cleared by the first Playing event, so the total-duration label is
        /// written once per opened media.
        /// </summary>
        bool _videoOpening;

        /// <summary>
        /// Seconds counted by OnTimerTick; each user interaction resets it to 0 to postpone hiding.
        /// </summary>
        int _controlsAutoHideCount;
        #endregion

        static void MediaPlayerPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            VideoPlayerView control = bindable as VideoPlayerView;

            if (control != null)
            {
                var newMediaPlayer = (newValue as MediaPlayer);

                control.MediaElement.MediaPlayer = newMediaPlayer;

                if (!control.InverseAspect)
                {
                    control.ParentLayout.HeightRequest = control.ParentLayout.Width / control.VideoAspectRatio;
                }

                // Removing before adding keeps a handler from being attached twice when the same
                // player is assigned again.
                newMediaPlayer.Buffering -= control.MediaPlayer_Buffering;
                newMediaPlayer.Buffering += control.MediaPlayer_Buffering;

                newMediaPlayer.Paused -= control.MediaPlayer_Paused;
                newMediaPlayer.Paused += control.MediaPlayer_Paused;

                newMediaPlayer.Playing -= control.MediaPlayer_Playing;
                newMediaPlayer.Playing += control.MediaPlayer_Playing;

                newMediaPlayer.EndReached -= control.MediaPlayer_EndReached;
                newMediaPlayer.EndReached += control.MediaPlayer_EndReached;

                newMediaPlayer.TimeChanged -= control.MediaPlayer_TimeChanged;
                newMediaPlayer.TimeChanged += control.MediaPlayer_TimeChanged;

                newMediaPlayer.Opening -= control.MediaPlayer_Opening;
                newMediaPlayer.Opening += control.MediaPlayer_Opening;

                // A null AspectRatio and a Scale of 0 tell LibVLC to use the media's own ratio and
                // fit the video to the view.
                newMediaPlayer.Play();
                newMediaPlayer.AspectRatio = null;
                newMediaPlayer.Scale = 0;
            }
        }

        public VideoPlayerView()
        {
            InitializeComponent();
        }

        public event EventHandler ExpandCollapseEvent;

        /// <summary>
        /// Toggles the overlay; showing it restarts the count and starts a hide timer.
        /// </summary>
        void MediaPLayer_Tapped(System.Object sender, System.EventArgs e)
        {
            ControlsLayout.IsVisible = !ControlsLayout.IsVisible;

            if (ControlsLayout.IsVisible)
            {
                _controlsAutoHideCount = 0;
                // 5 Seconds
                Device.StartTimer(TimeSpan.FromSeconds(1), OnTimerTick);
            }
        }

        /// <summary>
        /// LibVLC raises this off the UI thread, so label and button changes, and the Pause and Play
        /// calls, are marshalled to the main thread. An unknown length (0 or less) skips buffering
        /// handling entirely.
        /// </summary>
        void MediaPlayer_Buffering(System.Object sender, LibVLCSharp.Shared.MediaPlayerBufferingEventArgs e)
        {
            if (MediaElement.MediaPlayer.Length <= 0)
            {
                return;
            }

            // The near-end flag is recomputed from the current time before the cache level decides
            // what happens.
            FreeBufferingSet(MediaElement.MediaPlayer.Time);

            // A cache below 100 while playing shows the percentage, disables the buttons and
            // pauses. Below 100 while already paused, only the percentage updates. A full cache
            // while not playing, or any cache near the end, hides the label and resumes unless the
            // user paused. Example: 40 while playing pauses, and a later 100 with state Paused
            // resumes.
            if (e.Cache < 100 && MediaElement.MediaPlayer.State == VLCState.Playing && !_freeBuffering)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    CachingPercentLabel.Text = string.Format("Загрузка... {0:F0}%", e.Cache);
                    ControlsSet(true);
                    // Pause runs on the main thread rather than inside the LibVLC event callback.
                    MediaElement.MediaPlayer.Pause();
                });
            }
            else if (e.Cache < 100 && MediaElement.MediaPlayer.State == VLCState.Paused && !_freeBuffering)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    CachingPercentLabel.Text = string.Format("Загрузка... {0:F0}%", e.Cache);
                    ControlsSet(true);
                });
            }
            else if ((e.Cache >= 100 && MediaElement.MediaPlayer.State != VLCState.Playing) || _freeBuffering)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    CachingPercentLabel.Text = string.Format("Загрузка... {0:F0}%", e.Cache);
                    ControlsSet(false);

                    if (!_manualPause)
                    {
                        MediaElement.MediaPlayer.Play();
                    }
                });
            }
        }

        void FreeBufferingSet(long time)
        {
            // Example: a Length of 60000 ms gives a threshold of 57500, so a time of 58000 sets
            // free buffering; a Length under 2500 clamps the threshold to 0, so every time counts
            // as near the end.
            var len = MediaElement.MediaPlayer.Length - 2500;

            if (len < 0)
            {
                len = 0;
            }

            if (time >= len)
            {
                // Не будем буферизировать при нажатом паузе и отмотке конца времени видео
                _freeBuffering = true;
            }
            else
            {
                // Будем буферизировать
                _freeBuffering = false;
            }
        }

        /// <summary>
        /// True while loading: shows the caching label and disables play/pause and expand so the
        /// user cannot act against the automatic pause.
        /// </summary>
        void ControlsSet(bool IsActive)
        {
            CachingPercentLabel.IsVisible = IsActive;
            PlayPauseImage.IsEnabled = !IsActive;
            ExpandImage.IsEnabled = !IsActive;
        }

        /// <summary>
        /// Stops the player and forces the controls visible; OnTimerTick also keeps them shown
        /// while the state is Ended.
        /// </summary>
        void MediaPlayer_EndReached(System.Object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                MediaElement.MediaPlayer.Stop();
                PlayPauseImage.Source = "play.png";
                ControlsLayout.IsVisible = true;
            });
        }

        /// <summary>
        /// Switches the icon to pause on every Playing event, but fills the total-duration label
        /// only right after Opening.
        /// </summary>
        void MediaPlayer_Playing(System.Object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                PlayPauseImage.Source = "pause.png";

                if (_videoOpening)
                {
                    if (MediaElement.MediaPlayer.Length > 0)
                    {
                        var totalDuration = TimeSpan.FromMilliseconds(MediaElement.MediaPlayer.Length);

                        TimeLabel.Text = totalDuration.ToString(@"mm\:ss");
                    }
                    else
                    {
                        TimeLabel.Text = "00:00";
                    }

                    _videoOpening = false;
                }
            });
        }

        void MediaPlayer_Paused(System.Object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                
            });
        }


        /// <summary>
        /// Pausing sets _manualPause, which blocks buffering from resuming and makes the next timer
        /// tick stop with the controls shown; playing clears it and starts a fresh hide timer.
        /// </summary>
        void Play_Tapped(object sender, EventArgs e)
        {
            if (MediaElement.MediaPlayer.State == VLCState.Playing)
            {
                MediaElement.MediaPlayer.Pause();

                PlayPauseImage.Source = "play.png";

                _manualPause = true;
            }
            else
            {
                MediaElement.MediaPlayer.Play();

                PlayPauseImage.Source = "pause.png";

                _manualPause = false;

                _controlsAutoHideCount = 0;
                // 5 Seconds
                Device.StartTimer(TimeSpan.FromSeconds(1), OnTimerTick);
            }
        }

        /// <summary>
        /// Raises the event for the host to resize, then re-enables the buttons and hides the
        /// caching label.
        /// </summary>
        void ExpandCollapse_Tapped(object sender, EventArgs e)
        {
            ExpandCollapseEvent?.Invoke(sender, e);

            ControlsSet(false);
        }

        /// <summary>
        /// Moves the current-time label and the slider, using Position as a fraction of the length,
        /// except while the user is dragging.
        /// </summary>
        void MediaPlayer_TimeChanged(System.Object sender, System.EventArgs e)
        {
            if (!_timeSliderDrag)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var totalDuration = TimeSpan.FromMilliseconds(MediaElement.MediaPlayer.Time);

                    CurrentTimeLabel.Text = totalDuration.ToString(@"mm\:ss");

                    TimeSlider.Value = MediaElement.MediaPlayer.Position;
                });
            }
        }

        /// <summary>
        /// During a drag the label previews the target: a value of 0.5 on a Length of 120000 ms
        /// gives 60000 ms, shown as "01:00".
        /// </summary>
        void TimeSlider_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (_timeSliderDrag)
            {
                _controlsAutoHideCount = 0;

                if (MediaElement.MediaPlayer.Length > 0)
                {
                    var totalDuration = TimeSpan.FromMilliseconds(TimeSlider.Value * MediaElement.MediaPlayer.Length);

                    CurrentTimeLabel.Text = totalDuration.ToString(@"mm\:ss");
                }
                else
                {
                    CurrentTimeLabel.Text = "00:00";
                }
            }
        }

        void TimeSlider_DragStarted(object sender, EventArgs e)
        {
            var len = MediaElement.MediaPlayer.Length;

            // Marks the drag so TimeChanged stops updating the slider.
            _timeSliderDrag = true;
        }

        /// <summary>
        /// Converts the slider fraction to milliseconds and clamps it to Length. It sets the
        /// near-end flag before seeking, so a jump into the final 2.5 seconds is not paused for
        /// buffering. The drag flag clears even when no seek happens.
        /// </summary>
        void TimeSlider_DragCompleted(object sender, EventArgs e)
        {
            if (MediaElement.MediaPlayer.Length > 0 && _timeSliderDrag)
            {
                long moveDuration = (long)(TimeSlider.Value * MediaElement.MediaPlayer.Length);

                if (moveDuration >= MediaElement.MediaPlayer.Length)
                {
                    moveDuration = MediaElement.MediaPlayer.Length;
                }

                FreeBufferingSet(moveDuration);

                MediaElement.MediaPlayer.Time = moveDuration;
            }

            _timeSliderDrag = false;
        }

        /// <summary>
        /// Jumps back 5 seconds, clamped at 0: a time of 3000 ms moves to 0. The label and slider
        /// update at once instead of waiting for TimeChanged.
        /// </summary>
        void StepBack_Tapped(object sender, EventArgs e)
        {
            _controlsAutoHideCount = 0;

            if (MediaElement.MediaPlayer.Length > 0)
            {
                long stepDuration = 5000;

                long moveDuration = MediaElement.MediaPlayer.Time - stepDuration;

                if (moveDuration < 0)
                {
                    moveDuration = 0;
                }

                var totalDuration = TimeSpan.FromMilliseconds(moveDuration);

                CurrentTimeLabel.Text = totalDuration.ToString(@"mm\:ss");

                MediaElement.MediaPlayer.Time = moveDuration;
                TimeSlider.Value = (double)moveDuration / MediaElement.MediaPlayer.Length;
            }
        }

        /// <summary>
        /// Jumps forward 15 seconds, clamped at Length: a Length of 100000 at time 90000 moves to
        /// 100000, putting the slider at 1.0.
        /// </summary>
        void StepForward_Tapped(object sender, EventArgs e)
        {
            _controlsAutoHideCount = 0;

            if (MediaElement.MediaPlayer.Length > 0)
            {
                long stepDuration = 15000;

                long moveDuration = MediaElement.MediaPlayer.Time + stepDuration;

                if (moveDuration >= MediaElement.MediaPlayer.Length)
                {
                    moveDuration = MediaElement.MediaPlayer.Length;
                }

                var totalDuration = TimeSpan.FromMilliseconds(moveDuration);

                CurrentTimeLabel.Text = totalDuration.ToString(@"mm\:ss");

                FreeBufferingSet(moveDuration);

                MediaElement.MediaPlayer.Time = moveDuration;
                TimeSlider.Value = (double)moveDuration / MediaElement.MediaPlayer.Length;
            }
        }

        /// <summary>
        /// Resets the per-media flags so a pause or near-end state from the previous media does not
        /// carry over, then shows the controls and starts a hide timer.
        /// </summary>
        void MediaPlayer_Opening(System.Object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _manualPause = false;
                _freeBuffering = false;
                _videoOpening = true;

                _controlsAutoHideCount = 0;

                ControlsLayout.IsVisible = true;

                // 5 seconds
                Device.StartTimer(TimeSpan.FromSeconds(1), OnTimerTick);
            });
        }

        /// <summary>
        /// Returning false stops the Device timer and true keeps it ticking. Ended or a manual
        /// pause forces the controls visible and stops first, and hidden controls just stop.
        /// Otherwise the count rises from 0 to 6 over six ticks, and the following tick, where the
        /// count exceeds 5, hides the controls.
        /// </summary>
        bool OnTimerTick()
        {
            if (MediaElement.MediaPlayer.State == VLCState.Ended || _manualPause)
            {
                _controlsAutoHideCount = 0;

                ControlsLayout.IsVisible = true;

                return false;
            }

            if (!ControlsLayout.IsVisible)
            {
                _controlsAutoHideCount = 0;

                return false;
            }

            if (_controlsAutoHideCount > 5)
            {
                _controlsAutoHideCount = 0;

                ControlsLayout.IsVisible = false;

                return false;
            }

            _controlsAutoHideCount++;

            return true;
        }
    }
}

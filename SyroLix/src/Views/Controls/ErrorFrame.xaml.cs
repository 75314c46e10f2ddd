/*
 * Shows a list of error messages that clear themselves after a quiet period; the user can also
 * swipe single messages away or drag the whole control down. When the bound ErrorsCollection
 * changes, its items are copied into VisibleErrors and a counter subject is bumped. The Rx
 * pipeline built in the constructor waits for that counter to go quiet, then fades the control out
 * and empties the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using ReactiveUI;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorsFrame : StackLayout, IEnableLogger
    {
        public static readonly BindableProperty ErrorsCollectionProperty = BindableProperty.Create("ErrorsCollection",
            typeof(ICollection<string>),
            typeof(ErrorsFrame),
            default(ICollection<string>));

        public ICollection<string> ErrorsCollection => (ICollection<string>) GetValue(ErrorsCollectionProperty);

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // A null or empty collection leaves the messages already shown in place; they then go
            // only by swipe or by the timed clear.
            if (ErrorsCollection == null || ErrorsCollection.Count == 0)
                return;

            if (propertyName == nameof(ErrorsCollection))
            {
                // Each new value restarts the quiet-period wait below, so the clear is timed from
                // the latest refresh.
                counter.OnNext(counter.Value + 1);
                VisibleErrors.Clear();
                if (ErrorsCollection.Count > 0)
                {
                    this.Log().Debug($"errors refreshed: {ErrorsCollection.Count}");
                    foreach (var item in ErrorsCollection)
                        VisibleErrors.Add(item);
                }
            }
        }

        public ObservableCollection<string> VisibleErrors { get; } = new ObservableCollection<string>();
#pragma warning disable S3587 // False-positive от SonarQube в силу неправильного построения интерфейса
        double InitialY;
        BehaviorSubject<int> counter = new BehaviorSubject<int>(0);
        public ErrorsFrame()
#pragma warning restore S3587
        {
            InitializeComponent();

            // Rx Throttle only passes a value after a gap with no newer ones: first 100 ms, then 5
            // s, so messages clear about five seconds after the last refresh. The
            // BehaviorSubject's initial 0 also passes, but finds VisibleErrors empty.
            counter
                .Throttle(TimeSpan.FromMilliseconds(100))
                .Do(count => this.Log().Debug($"assign counter: {count}"))
                .Throttle(TimeSpan.FromSeconds(5))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe((async _ =>
                {
                    if (VisibleErrors.Count > 0)
                    {
                        await this.FadeTo(0, 250);
                        VisibleErrors.Clear();
                        // Opacity is restored after clearing so that the next errors are visible.
                        Opacity = 1;
                    }
                }));

        }

        async void SwipeGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            var view = sender as View;
            // Each row's BindingContext is its message string, and Remove drops the first equal
            // string.
            var errorItem = view.BindingContext as string;
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    view.TranslationX = e.TotalX;
                    break;

                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    // A drag that ends past 30 units either way slides the row off by its width
                    // and removes it. For example, -45 slides it off to the left, while 20 snaps
                    // it back.
                    if (view.TranslationX < -30)
                    {
                        await view.TranslateTo(-view.Width, 0, 100);
                        VisibleErrors.Remove(errorItem);
                    }
                    else if (view.TranslationX > 30)
                    {
                        await view.TranslateTo(view.Width, 0, 100);
                        VisibleErrors.Remove(errorItem);
                    }
                    else
                    {
                        await view.TranslateTo(0, 0, 250);
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves the whole control vertically between its rest position (0) and a collapsed
        /// position that leaves a 30-unit strip showing.
        /// </summary>
        void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    InitialY = TranslationY;
                    break;

                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    // With Height 200, dragging from 0 to 40 collapses the control to 170.
                    // Dragging from 170 up to 130 (below 140) returns it to 0. Any other drag
                    // returns it to where it started.
                    if (InitialY == 0 && TranslationY > 30)
                        this.TranslateTo(0, Height - 30, 250);

                    else if (InitialY > 0 && TranslationY < Height - 60)
                        this.TranslateTo(0, 0, 250);

                    else
                        this.TranslateTo(0, InitialY, 250);
                    break;

                case GestureStatus.Running:
                    // The clamp keeps the control from moving above its rest position.
                    TranslationY = Math.Max(0, InitialY + e.TotalY);
                    break;
            }
        }
    }
}

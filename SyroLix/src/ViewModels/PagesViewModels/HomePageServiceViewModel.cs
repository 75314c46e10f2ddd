/*
 * Feeds the service tile's badges from the shared client-notification stream and navigates to the
 * spare-parts page on request. Each notification, observed on the main thread, sets the flags and
 * counts for car-service events, surveys and service appointments. When NewSurveySSIExists is set,
 * it then folds that survey into the car-service-event badge.
 */
using System;

using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using SyroLix.Common.RxHelpers;
using SyroLix.Common.Helpers;
using SyroLix.Models.RestResponse;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using static SyroLix.Models.Interactions;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class HomePageServiceViewModel : BasePageViewModel
    {
        [Reactive]
        public bool CarServiceEventsNotifyExists { get; set; }

        [Reactive]
        public bool NewSurveyNotifyExists { get; set; }

        [Reactive]
        public bool ServiceAppointmentExists { get; set; }

        [Reactive]
        public string CarServiceEventsNotificationsCount { get; set; }

        [Reactive]
        public string NewSurveyNotificationCount { get; set; }

        public HomePageServiceViewModel()
        {
            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            UserManager.ClientNotificationsObservable.ObserveOn(RxApp.MainThreadScheduler).Subscribe(notify =>
            {
                CarServiceEventsNotifyExists = notify?.CarServiceEventsExists ?? false;
                NewSurveyNotifyExists = notify?.NewSurveyExists ?? false;
                CarServiceEventsNotificationsCount = notify?.CarServiceEventsQnt.ToString();
                NewSurveyNotificationCount = notify?.NewSurveyQnt.ToString();
                ServiceAppointmentExists = notify?.ServiceAppointmentExists ?? false;

                // The NewSurveySSIExists survey is shown as one extra car-service event. With
                // CarServiceEventsQnt of 2 the badge reads "3", and the flag is forced on even
                // when CarServiceEventsExists was false.
                if (notify?.NewSurveySSIExists ?? false)
                {
                    CarServiceEventsNotificationsCount = (notify?.CarServiceEventsQnt + 1).ToString();
                    if (!CarServiceEventsNotifyExists) CarServiceEventsNotifyExists = true;
                }
            }).DisposeWith(SubscriptionDisposables);

            SetupErrors();
        }

        /// <summary>
        /// async void: called from the tile's click handler, so a failure from Navigate.Handle is
        /// not returned to it.
        /// </summary>
        public async void OnButtonSpareParts()
        {
            await Navigate.Handle(Routes.SPARES_AND_ACCESSORIES_PAGE);
        }
    }
}

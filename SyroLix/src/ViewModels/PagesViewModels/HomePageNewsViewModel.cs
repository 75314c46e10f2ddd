/*
 * Drives the news tile's badges from the shared client-notification stream. Content is marked
 * loaded immediately. Every notification received on the main thread sets the flags and counts for
 * distributor news and dealer news, and the dealer-actions flag. The subscription is owned by
 * SubscriptionDisposables.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using SyroLix.Common.RxHelpers;
using SyroLix.Models.RestResponse;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class HomePageNewsViewModel : BasePageViewModel
    {
        [Reactive]
        public bool DistributorNewsMessagesNotifyExist { get; set; }

        [Reactive]
        public bool DealerNewsMessagesNotifyExist { get; set; }

        [Reactive]
        public string DistributorNewsMessagesNotificationCount { get; set; }

        [Reactive]
        public string DealerNewsMessagesNotificationCount { get; set; }

        [Reactive]
        public bool DealerActionsExists { get; set; }

        public HomePageNewsViewModel()
        {
            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            UserManager.ClientNotificationsObservable.ObserveOn(RxApp.MainThreadScheduler).Subscribe(notify =>
            {
                // With a null notification each flag falls back to false and each count string to
                // null, so the badges carry no number instead of "0".
                DistributorNewsMessagesNotifyExist = notify?.NewNewsExists ?? false;
                DistributorNewsMessagesNotificationCount = notify?.NewNewsQnt.ToString();

                DealerNewsMessagesNotifyExist = notify?.NewDealerNewsExists ?? false;
                DealerNewsMessagesNotificationCount = notify?.NewDealerNewsQnt.ToString();

                DealerActionsExists = notify?.DealerActionsExists ?? false;
            }).DisposeWith(SubscriptionDisposables);

            SetupErrors();
        }
    }
}

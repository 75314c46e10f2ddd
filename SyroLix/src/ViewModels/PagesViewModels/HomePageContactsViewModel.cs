/*
 * Keeps the contacts tile's badge and dealer text in step with the shared user state. It marks the
 * content as loaded at once, then copies each client-notification value and each client-info value
 * into reactive properties on the main thread. Both subscriptions are added to
 * SubscriptionDisposables, so their lifetime follows that collection.
 */
using System;

using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using SyroLix.Common.RxHelpers;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class HomePageContactsViewModel : BasePageViewModel
    {
        [Reactive]
        public bool DistributorContactsNotifyExist { get; set; }

        [Reactive]
        public string DistributorContactsNotificationsCount { get; set; }

        [Reactive]
        public string PersonalDealerDescr { get; set; }

        public HomePageContactsViewModel()
        {
            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            UserManager.ClientNotificationsObservable.ObserveOn(RxApp.MainThreadScheduler).Subscribe(notify =>
            {
                // A null notification clears the flag, and the null-conditional chain on the next
                // line makes the count null rather than "0".
                DistributorContactsNotifyExist = notify?.NewMessagesExists ?? false;
                DistributorContactsNotificationsCount = notify?.NewMessagesQnt.ToString();
            }).DisposeWith(SubscriptionDisposables);

            UserManager.ClientInfoObservable.ObserveOn(RxApp.MainThreadScheduler).Subscribe(client =>
            {
                PersonalDealerDescr = client.PersonalDealerDescr;
            }).DisposeWith(SubscriptionDisposables);

            SetupErrors();
        }
    }
}

/*
 * Loads the dealer's master messages from the client API and shows them as a bindable list,
 * opening a sub-message chat for a chosen item. A task-backed command fetches the array, and its
 * busy flag feeds IsRefreshingHistoryList. ReloadContent turns each result into item view models
 * and loads them into a cache keyed by Id, which feeds the read-only collection on the main
 * thread. Screen mode is derived from page appearance, authorisation, the busy flag and the
 * content state, and each true value from IsAuthedObservable triggers a reload that is not forced.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Common;
using SyroLix.Common.Helpers;
using static SyroLix.Common.RxHelpers.ContentState;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class DealerMasterMessageListPageViewModel : BasePageViewModel
    {
        readonly ReadOnlyObservableCollection<DealerMasterMessageItemViewModel> _dealerMasterMessageList;

        readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();
        
        [Reactive]
        public bool IsRefreshingHistoryList { get; set; }

        public ReadOnlyObservableCollection<DealerMasterMessageItemViewModel> DealerMasterMessageList =>
            _dealerMasterMessageList;

        SourceCache<DealerMasterMessageItemViewModel, int> DealerMasterMessageSource { get; set; }

        /// <summary>
        /// Takes the forceUpdate flag and yields the fetched array, or null when the request did
        /// not succeed.
        /// </summary>
        ReactiveCommand<bool, DealerMasterMessageModel[]> GetDealerMasterMessageListCommand { get; }

        public DealerMasterMessageListPageViewModel()
        {
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);

            GetDealerMasterMessageListCommand = ReactiveCommand.CreateFromTask<bool, DealerMasterMessageModel[]>(
                GetDealerMasterMessageListRequest);

            GetDealerMasterMessageListCommand.IsExecuting
                .DistinctUntilChanged()
                .Subscribe(x => IsRefreshingHistoryList = x)
                .DisposeWith(SubscriptionDisposables);

            // Items are keyed by Id, so entries that share an Id end up as a single cache entry.
            DealerMasterMessageSource = new SourceCache<DealerMasterMessageItemViewModel, int>(x => x.Id);

            // DisposeMany disposes item view models as they leave the cache, for example when a
            // reload replaces them.
            DealerMasterMessageSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _dealerMasterMessageList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            IsAppearingObservable
                .CombineLatest
                (
                    UserManager.IsAuthorisedObservable,
                    this.WhenAnyValue(vm => vm.IsRefreshingHistoryList),
                    MainContentState.StateObservable,
                    (appearing, auth, busy, state) => (appearing, auth, busy, state)
                )
                .Where(x => x.appearing)
                .Select(e =>
                {
                    // Because && binds tighter than ||, a running fetch alone yields Loaded, even
                    // when not authorised. Traces: auth, not busy, Error gives Error; not auth,
                    // not busy gives NotAuth; auth, not busy, any other state gives Default. While
                    // the page is not appearing, no new mode is emitted.
                    if (e.busy || e.auth && e.state == ContentStateEnum.Loaded)
                        return ScreenModeEnum.Loaded;
                    if (e.auth && !e.busy && e.state == ContentStateEnum.Error)
                        return ScreenModeEnum.Error;

                    return e.auth
                        ? ScreenModeEnum.Default
                        : ScreenModeEnum.NotAuth;
                })
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // The false argument asks for a reload that is not forced.
            IsAuthedObservable
                .Where(x => x)
                .Select(_ => false)
                .InvokeCommand(ReloadContentCommand);

            // Exceptions thrown by the fetch go to the shared error handling, not to the
            // subscriber.
            SetupErrorHandling(
                Observable.Merge(
                    GetDealerMasterMessageListCommand.ThrownExceptions
                )
            );

            SetupErrors();
        }

        void ReloadContent(bool forceUpdate)
        {
            // A null result sets the content state to Error and stops the chain, so the list keeps
            // its previous items. Each call adds another subscription to SubscriptionDisposables.
            GetDealerMasterMessageListCommand.Execute(forceUpdate)
                .Do(x => { MainContentState.SetLoadedOrError(x != null); })
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(lst => lst
                    .Select(x => new DealerMasterMessageItemViewModel(x, ShowSubMessages))
                    .ToArray()
                )
                .Subscribe(src =>
                {
                    // Load replaces the whole cache contents with the new array in one edit.
                    DealerMasterMessageSource
                        .Edit(lst => { lst.Load(src); });
                })
                .DisposeWith(SubscriptionDisposables);
        }

        async Task<DealerMasterMessageModel[]> GetDealerMasterMessageListRequest(bool forceUpdate)
        {
            ApiResponse<DealerMasterMessageModel[]> response = await RequestApi<DealerMasterMessageModel[]>
            (
                () => ClientApi.GetMasterMessageList(),
                nameof(ClientApi.GetMasterMessageList),
                forceUpdate
            );

            // On failure this returns null, which ReloadContent treats as an error.
            return response.IsSuccess ? response.Result : default;
        }

        public async void AddMessage()
        {
            await Navigate.Handle("DealerNewMasterMessage");
        }

        public async void ShowSubMessages(DealerMasterMessageItemViewModel model)
        {
            // For an item with Id 7 the route becomes
            // "DealerSubMessageChatPage?MasterMessageId=7".
            await Navigate.Handle($"{"DealerSubMessageChatPage"}?{"MasterMessageId"}={model.Id}");
        }
    }
}

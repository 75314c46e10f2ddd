/*
 * Lists a dealer's marketing actions for an authorised user, keeping them in a keyed cache bound
 * to a read-only collection for the view. Commands are created lazily on first access. The
 * constructor wires the busy flag, the cache binding and ScreenMode, and reloads whenever
 * authorisation becomes true. Each reload goes through LoadDealerContent, which runs
 * GetDealerActionsCommand, reports Loaded or Error to MainContentState, and replaces the cache
 * contents with freshly built item view models.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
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
    public class DealerActionsPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Assigned only by Bind in the constructor, which keeps it in step with
        /// DealerActionsSource on the main thread.
        /// </summary>
        private readonly ReadOnlyObservableCollection<DealerActionViewModel> _dealerActions;

        private ReactiveCommand<bool, MarketingActionModel[]> _getDealerActionsCommand;

        private ReactiveCommand<bool, Unit> _reloadDealerContentCommand;

        public ReadOnlyObservableCollection<DealerActionViewModel> DealerActions => _dealerActions;

        /// <summary>
        /// Keyed by ActionId, so two models with the same id leave one entry, the later one loaded.
        /// </summary>
        private SourceCache<DealerActionViewModel, int> DealerActionsSource { get; set; }

        /// <summary>
        /// Created on first access; the constructor touches it first when subscribing to
        /// IsExecuting.
        /// </summary>
        private ReactiveCommand<bool, MarketingActionModel[]> GetDealerActionsCommand => _getDealerActionsCommand ?? (_getDealerActionsCommand = ReactiveCommand.CreateFromTask<bool, MarketingActionModel[]>(delegate (bool force)
        {
            return GetDealerActionsRequest(force);
        }, null, null));

        public ReactiveCommand<bool, Unit> ReloadDealerContentCommand => _reloadDealerContentCommand ?? (_reloadDealerContentCommand = ReactiveCommand.Create(new Action<bool>(LoadDealerContent), null, null));

        private void LoadDealerContent(bool forceUpdate)
        {
            // Without authorisation nothing is requested, and ScreenMode shows NotAuth instead.
            if (IsAuthed)
            {
                GetDealerActionsCommand.Execute(forceUpdate).Do(delegate (MarketingActionModel[] x)
                {
                    // Null from the request means failure, giving Error; the Where below then
                    // drops it so the list keeps its previous items.
                    MainContentState.SetLoadedOrError(x != null);
                }).Where(models => models != null)
                    .Throttle(TimeSpan.FromMilliseconds(250.0))
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Select(delegate (MarketingActionModel[] models)
                {
                    // Each model becomes a new DealerActionViewModel, so every reload replaces
                    // item instances instead of updating them.
                    return (from model in models
                            select new DealerActionViewModel(model)).ToArray();
                }).Subscribe(delegate (DealerActionViewModel[] src)
                {
                    DealerActionsSource.Edit(delegate (ISourceUpdater<DealerActionViewModel, int> lst)
                    {
                        // Load clears the cache and adds the whole array, so items missing from
                        // the new response disappear.
                        lst.Load(src);
                    });
                }).DisposeWith(SubscriptionDisposables);
            }
        }

        /// <summary>
        /// A field initializer, so it is set before the constructor body runs the first request.
        /// </summary>
        private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        private async Task<MarketingActionModel[]> GetDealerActionsRequest(bool forceUpdate)
        {
            // The request name and forceUpdate are passed to the base RequestApi.
            ApiResponse<MarketingActionModel[]> apiResponse = await RequestApi<MarketingActionModel[]>(() => _clientApi.GetDealerActions(), string.Format("GetDealerActions"), forceUpdate).ConfigureAwait(true);
            if (!apiResponse.IsSuccess)
            {
                return null;
            }

            return apiResponse.Result;
        }

        public DealerActionsPageViewModel()
        {
            GetDealerActionsCommand.IsExecuting.Subscribe(delegate (bool x)
            {
                MainContentState.IsBusy = x;
            }).DisposeWith(SubscriptionDisposables);
            // ActionId is the cache key used to tell items apart.
            DealerActionsSource = new SourceCache<DealerActionViewModel, int>((DealerActionViewModel x) => x.ActionId);
            // With more than 25 changes in one change set the bound collection is reset rather
            // than edited item by item; DisposeMany disposes items removed from the cache.
            DealerActionsSource.Connect().ObserveOn(RxApp.MainThreadScheduler).Bind(out _dealerActions, 25).DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable, MainContentState.StateObservable, (appearing, auth, state) => (Appearing: appearing, AuthState: auth, State: state)).Where(x => x.Appearing).Select(delegate((bool Appearing, bool AuthState, ContentStateEnum State) e)
            {
                // An unauthorised user gets NotAuth whatever the content state is.
                if (!e.AuthState)
                {
                    return ScreenModeEnum.NotAuth;
                }
                switch (e.State)
                {
                    case ContentStateEnum.Busy:
                        return ScreenModeEnum.Busy;
                    case ContentStateEnum.Loaded:
                        return ScreenModeEnum.Loaded;
                    case ContentStateEnum.Error:
                        return ScreenModeEnum.Error;
                    default:
                        return ScreenModeEnum.Default;
                }
            }).ToPropertyEx(this, vm => vm.ScreenMode);
            // Each change of authorisation to true triggers a reload with forceUpdate false; a
            // change to false is filtered out.
            IsAuthedObservable.Where(delegate (bool x)
            {
                return x;
            }).Select(_ => false).InvokeCommand(ReloadDealerContentCommand);
            // Failures of either command go to the base class error handling instead of ending the
            // pipelines.
            SetupErrorHandling(LoginCommand.ThrownExceptions.Merge(GetDealerActionsCommand.ThrownExceptions));
            SetupErrors();
        }
    }
}

/*
 * Loads the user's service history from the client API and exposes it as a bindable list. The
 * screen mode comes from whether the page is appearing, whether the user is authorised, and the
 * content state. Each time the page appears while the user is authorised, a reload fetches the
 * data. The result replaces the contents of a source list, which DynamicData mirrors into the
 * read-only collection on the main thread. Failed requests yield null, which sets the error state
 * instead of touching the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels
{
    /// <summary>
    /// ViewModel для страницы ServiceHistory.
    /// </summary>
    public class ServiceHistoryPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Resolved from the Splat locator once, when the view model is constructed.
        /// </summary>
        private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        private ReadOnlyObservableCollection<ServiceHistoryItemViewModel> _serviceHistoryList;
        /// <summary>
        /// Filled only through the Bind in the constructor, so its contents always follow
        /// RenovationHistorySource.
        /// </summary>
        public ReadOnlyObservableCollection<ServiceHistoryItemViewModel> RenovationHistoryList => _serviceHistoryList;
        
        private SourceList<ServiceHistoryItemViewModel> RenovationHistorySource { get; set; }
        private ReactiveCommand<bool, ServiceHistoryModel[]> GetRenovationHistoryCommand { get; }

        public ServiceHistoryPageViewModel()
        {
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);
            GetRenovationHistoryCommand = ReactiveCommand.CreateFromTask<bool, ServiceHistoryModel[]>(GetRenovationHistoryRequest);

            // The busy flag tracks the fetch itself, so the Busy screen mode lasts exactly as long
            // as the request runs.
            GetRenovationHistoryCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);
            
            RenovationHistorySource = new SourceList<ServiceHistoryItemViewModel>();
            // DisposeMany disposes items as they leave the source, so the Clear in ReloadContent
            // disposes the previous item view models.
            RenovationHistorySource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _serviceHistoryList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);
            
            // Nothing is emitted while the page is hidden, so ScreenMode keeps its last value
            // until the page appears again.
            IsAppearingObservable.CombineLatest(
                    UserManager.IsAuthorisedObservable, 
                    MainContentState.StateObservable, 
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.auth 
                    ? e.state switch
                    {
                        ContentStateEnum.Busy => ScreenModeEnum.Busy,
                        ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                        ContentStateEnum.Error => ScreenModeEnum.Error,
                        _ => ScreenModeEnum.Default
                    } : ScreenModeEnum.NotAuth)
                .ToPropertyEx(this, vm => vm.ScreenMode);
            
            // CombineLatest re-emits when either input changes, so every fresh appearance while
            // authorised forces a reload with forceUpdate true.
            IsAppearingObservable.CombineLatest(IsAuthedObservable, (appearing, auth) => (appearing, auth))
                .Where(x => x.auth && x.appearing)
                .Select(_ => true).InvokeCommand(ReloadContentCommand);
            
            // Exceptions from the fetch command go to the base error handling rather than ending
            // the pipelines.
            SetupErrorHandling(
                new[]
                {
                    Observable.Merge(GetRenovationHistoryCommand.ThrownExceptions),
                });
            
            SetupErrors();
        }
        
        private void ReloadContent(bool forceUpdate)
        {
            // Each call adds another subscription to SubscriptionDisposables, and that
            // subscription lives until the page's disposables are released.
            GetRenovationHistoryCommand
                .Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x is not null))
                .Where(x => x is not null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(lst => lst.Select(it => new ServiceHistoryItemViewModel(it)).ToArray())
                .Subscribe(src =>
                {
                    // Clear and AddRange inside one Edit reach the bound collection as a single
                    // change set.
                    RenovationHistorySource.Edit(lst =>
                    {
                        lst.Clear();
                        lst.AddRange(src);
                    });
                })
                .DisposeWith(SubscriptionDisposables);
        }
        
        private async Task<ServiceHistoryModel[]> GetRenovationHistoryRequest(bool forceUpdate)
        {
            // The key and forceUpdate are passed to RequestApi, which decides whether a fresh call
            // is made.
            var apiResult = await RequestApi<ServiceHistoryModel[]>(() => ClientApi.ServiceHistory(), "GetRenovationHistory", forceUpdate);

            if (apiResult.IsSuccess) 
                return apiResult.Result;
            
            // A null return is what ReloadContent reads as failure, and it sets the error state.
            return null;
        }
    }
}

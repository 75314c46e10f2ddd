/*
 * Loads the service-indicator groups for the indicators page and exposes them as a bound read-only
 * list. Each reload runs GetIndicatorsCommand, which stores the server response on disk when it is
 * newer and returns the disk copy. A non-null result replaces the contents of a SourceCache keyed
 * by GroupId, which feeds both the list and the group count. Screen mode follows the content state
 * while the page is appearing.
 */
using SyroLix.Common.RxHelpers;
using SyroLix.Common.Managers;
using SyroLix.Models.RestResponse.ServiceIndicatorModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using System.Collections.ObjectModel;
using SyroLix.ViewModels.ItemsViewModels;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class IndicatorsPageViewModel : BasePageViewModel
    {
        private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        private readonly ReadOnlyObservableCollection<IndicatorsGroupItemViewModel> _indicatorGroupsList;
        public ReadOnlyObservableCollection<IndicatorsGroupItemViewModel> IndicatorGroupsList => _indicatorGroupsList;
        private SourceCache<IndicatorsGroupItemViewModel, int> IndicatorGroupsSource { get; set; }
        private ReactiveCommand<bool, ServiceIndicatorsResponse> GetIndicatorsCommand { get; }

        #region Properties

        [ObservableAsProperty] public int IndicatorGroupsCount { get; }

        #endregion

        #region Ctor

        public IndicatorsPageViewModel()
        {
            ReloadContentCommand = ReactiveCommand.Create<bool>(LoadIndicatorsContent);
            GetIndicatorsCommand = ReactiveCommand.CreateFromTask<bool, ServiceIndicatorsResponse>(GetIndicatorsRequest);

            GetIndicatorsCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);
            IndicatorGroupsSource = new SourceCache<IndicatorsGroupItemViewModel, int>(x => x.GroupId);
            // DisposeMany disposes group item view models as they are removed, or replaced by a
            // later Load.
            IndicatorGroupsSource.Connect().ObserveOn(RxApp.MainThreadScheduler).Bind(out _indicatorGroupsList).DisposeMany().Subscribe().DisposeWith(SubscriptionDisposables);
            IndicatorGroupsSource.Connect().AsObservableCache().CountChanged.ToPropertyEx(this, vm => vm.IndicatorGroupsCount);

            // Emissions while the page is not appearing are dropped, so ScreenMode keeps its last
            // value until the page appears again. The authorisation value joins the combination
            // but does not affect the mode.
            IsAppearingObservable.CombineLatest(UserManager.IsAuthorisedObservable, MainContentState.StateObservable, 
                (appearing, auth, state) => (appearing, auth, state)).Where(x => x.appearing)
                .Select(e => e.state switch
                {
                    ContentState.ContentStateEnum.Busy => ScreenModeEnum.Busy,
                    ContentState.ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                    ContentState.ContentStateEnum.Error => ScreenModeEnum.Error,
                    _ => ScreenModeEnum.Default
                }).ToPropertyEx(this, vm => vm.ScreenMode);

            // A zero count, whether at start or after an empty load, triggers a non-forced reload
            // each time authorisation or the count emits. A non-zero count never reloads here.
            IsAuthedObservable.CombineLatest(this.WhenAnyValue(vm => vm.IndicatorGroupsCount), (auth, count) => count)
                .Where(x => x == 0).Select(_ => false).InvokeCommand(ReloadContentCommand);

            SetupErrorHandling(Observable.Merge(GetIndicatorsCommand.ThrownExceptions));
            SetupErrors();
        }

        #endregion

        #region Data

        private void LoadIndicatorsContent(bool forceUpdate)
        {
            // A null response sets the error state and ends the chain. Otherwise Load clears the
            // cache before adding, so groups missing from the new response are removed.
            GetIndicatorsCommand.Execute(forceUpdate).Do(x => MainContentState.SetLoadedOrError(x != null)).Where(model => model != null)
                .ObserveOn(RxApp.MainThreadScheduler).Select(x => 
                    x.ServiceIndicatorGroupList.Select(m => new IndicatorsGroupItemViewModel(m)).ToArray())
                .Subscribe(src => IndicatorGroupsSource.Edit(lst => lst.Load(src))).DisposeWith(SubscriptionDisposables);
        }

        private async Task<ServiceIndicatorsResponse> GetIndicatorsRequest(bool forceUpdate)
        {
            var cache = DiskCacheManager.GetServiceIndicators();
            var result = await RequestApi<ServiceIndicatorsResponse>(() => _clientApi.GetServiceIndicators());
            // The server copy is written only when nothing is cached or its LastUpdateDateObj is
            // later than the cached one. An equal or older date keeps the cache.
            if (result.IsSuccess && result.Result != null && !(cache != null && result.Result.CommonInfo.LastUpdateDateObj <= cache.CommonInfo.LastUpdateDateObj))
                DiskCacheManager.SetServiceIndicators(result.Result);
            return DiskCacheManager.GetServiceIndicators();
        }

        #endregion
    }
}

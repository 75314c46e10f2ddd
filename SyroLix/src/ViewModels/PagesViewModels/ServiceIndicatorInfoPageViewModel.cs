/*
 * Shows one service indicator, looked up by id in service-indicator data read from the disk cache.
 * Both ids start at -1. ReloadContent runs only once both ids are non-negative, and again whenever
 * either changes while both stay valid. The lookup searches every group and matches on the
 * indicator id alone. The group id serves only to gate the reload.
 */
using System.Linq;
using SyroLix.Common.Managers;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive;
using System.Reactive.Linq;

namespace SyroLix.ViewModels.PagesViewModels
{
    /// <summary>
    /// ViewModel для страницы ServiceIndicatorInfo.
    /// </summary>
    public class ServiceIndicatorInfoPageViewModel : BasePageViewModel
    {
        private int _currentIndicatorId;
        private int _currentIndicatorGroupId;
        private IndicatorItemViewModel _currentIndicator;
        
        public int CurrentIndicatorId
        {
            get => _currentIndicatorId;
            set => this.RaiseAndSetIfChanged(ref _currentIndicatorId, value);
        }
        
        public int CurrentIndicatorGroupId
        {
            get => _currentIndicatorGroupId;
            set => this.RaiseAndSetIfChanged(ref _currentIndicatorGroupId, value);
        }
        
        public IndicatorItemViewModel CurrentIndicator
        {
            get => _currentIndicator;
            set => this.RaiseAndSetIfChanged(ref _currentIndicator, value);
        }

        public ServiceIndicatorInfoPageViewModel()
        {
            // With the -1 start, the trigger in the constructor cannot fire until a caller assigns
            // real values to both ids.
            CurrentIndicatorId = -1;
            CurrentIndicatorGroupId = -1;
            
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);

            // Unlike the history page, the authorisation value is combined but ignored, so this
            // page never shows NotAuth.
            IsAppearingObservable.CombineLatest(
                    UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable, 
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state switch
                {
                    ContentStateEnum.Busy => ScreenModeEnum.Busy,
                    ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                    ContentStateEnum.Error => ScreenModeEnum.Error,
                    _ => ScreenModeEnum.Default
                } )
                .ToPropertyEx(this, vm => vm.ScreenMode);
            
            
            // For example, setting group 2 while the id is still -1 yields false and nothing runs.
            // Then setting id 5 yields true and triggers a reload.
            this.WhenAnyValue(vm => vm.CurrentIndicatorGroupId, vm => vm.CurrentIndicatorId,
                    (group, id) => group >= 0 && id >= 0)
                .Where(x => x)
                .Select(_ => true).InvokeCommand(ReloadContentCommand);

            
            // ReloadContent runs synchronously inside the command, so a cache read that throws is
            // reported through the base error handling.
            SetupErrorHandling(
                new[]
                {
                    Observable.Merge(ReloadContentCommand.ThrownExceptions),
                });
            
            SetupErrors();
        }
        
        private void ReloadContent(bool forceUpdate)
        {
            var response = DiskCacheManager.GetServiceIndicators();
            
            // A missing cache entry marks the content as an error and leaves CurrentIndicator
            // unchanged.
            MainContentState.SetLoadedOrError(response is not null);
            
            if (response is null) return;
            
            // Groups are flattened, so an id present in several groups gives several matches, and
            // only the first is used.
            var lst = response
                .ServiceIndicatorGroupList
                .SelectMany(x => x
                    .ServiceIndicatorList
                    .Where(ind => ind.IndicatorId == CurrentIndicatorId)).ToList();

            // When nothing matches, CurrentIndicator keeps whatever value it held before.
            if (lst.Count > 0)
                CurrentIndicator = new IndicatorItemViewModel(lst.First());

        }
    }



}

/*
 * Loads the latest news in distributor mode from the client API and shows it as a bound list of
 * item view models. The constructor links the fetch command's busy flag to the content state and
 * binds a keyed cache to a read-only collection on the main thread. It also turns the content
 * state into a screen mode while the page is appearing, then starts a first load. Each reload
 * fetches, records success or error, and replaces the cache contents. Fetch and login exceptions
 * go to shared error handling.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Models;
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
    public class LastNewsDistributorPageViewModel : BasePageViewModel
    {
        readonly ReadOnlyObservableCollection<NewsFullInfoItemViewModel> _distributorNews;
        public ReadOnlyObservableCollection<NewsFullInfoItemViewModel> DistributorNews => _distributorNews;
        readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        /// <summary>
        /// The cache is keyed by NewsId, so two items with the same id keep only the later one.
        /// </summary>
        private SourceCache<NewsFullInfoItemViewModel, int> DistributorNewsSource { get; set; }

        private ReactiveCommand<bool, NewsFullInfoModel[]> _getDistributorNewsCommand;

        private ReactiveCommand<bool, NewsFullInfoModel[]> GetDistributorNewsCommand =>
            _getDistributorNewsCommand ??=
                ReactiveCommand.CreateFromTask<bool, NewsFullInfoModel []>(
                    forceUpdate => GetLastNewsRequest(forceUpdate, NewsMode.Distributor));

        private ReactiveCommand<bool, Unit> _reloadDistributorContentCommand;

        public ReactiveCommand<bool, Unit> ReloadDistributorContentCommand =>
            _reloadDistributorContentCommand ??=
                ReactiveCommand.Create<bool>(LoadDistributorContent);

        /// <summary>
        /// A null result marks the content as an error and ends the chain there. Any non-null
        /// array, even an empty one, marks it loaded. Load then replaces the whole cache with new
        /// item view models built on the main thread.
        /// </summary>
        void LoadDistributorContent(bool forceUpdate)
            => GetDistributorNewsCommand.Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(models => models != null)
                .Throttle(TimeSpan.FromMilliseconds(250))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(models => models.Select(model => new NewsFullInfoItemViewModel(model, NewsMode.Distributor,IsAuthed, this)).ToArray())
                .Subscribe(src => DistributorNewsSource.Edit(lst => lst.Load(src)))
                .DisposeWith(SubscriptionDisposables);
        public LastNewsDistributorPageViewModel()
        {
            GetDistributorNewsCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);
            DistributorNewsSource = new SourceCache<NewsFullInfoItemViewModel, int>(x => x.NewsId);
            // Batches of more than 25 changes reset the bound collection. Updates are applied as
            // remove plus add rather than replace. DisposeMany disposes items as they leave the
            // cache.
            DistributorNewsSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _distributorNews, 25, false)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // Values pass only while the page is appearing. Any state other than busy, loaded or
            // error maps to the default screen mode.
            IsAppearingObservable.CombineLatest(UserManager.IsAuthorisedObservable,
                                                MainContentState.StateObservable,
                                                (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e =>
                {
                    switch (e.state)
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
                })
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // Calling Execute without an argument passes false, so the first load does not force
            // an update.
            ReloadDistributorContentCommand.Execute()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            SetupErrorHandling(LoginCommand.ThrownExceptions
                                   .Merge(GetDistributorNewsCommand.ThrownExceptions));
            SetupErrors();
        }

        private async Task<NewsFullInfoModel[]> GetLastNewsRequest(bool forceUpdate, NewsMode newsMode)
        {
            // A failed response returns null, which LoadDistributorContent treats as an error.
            var response = await RequestApi<NewsFullInfoModel[]>(() => _clientApi.NewsGetLastNews((int)newsMode), $"GetLatestNews&mode={(int)newsMode}", forceUpdate, 3);
            if (response.IsSuccess)
            {
                return response.Result;
            }

            return null;
        }

        private ReactiveCommand<Unit, Unit> _showAllNewsCommand;

        public ReactiveCommand<Unit, Unit> ShowAllNewsCommand => _showAllNewsCommand ??=
                                                                     ReactiveCommand.CreateFromTask(ShowAllNews);

        /// <summary>
        /// The route's query string carries the numeric distributor mode, so the all-news page
        /// opens in that mode.
        /// </summary>
        private async Task ShowAllNews() =>
            await Interactions.Navigate.Handle($"AllNewsPage?{nameof(AllNewsPageViewModel.CurrentNewsMode)}={(int)NewsMode.Distributor}");
    }
}

/*
 * A mode set from the query, or a later sign-in change, fires ReloadContentCommand; that runs
 * GetAllNewsCommand, whose request goes through RequestApi under a per-mode cache key, and a
 * non-null result is mapped to item view models and loaded into AllNewsSource, a cache keyed by
 * NewsId whose changes are bound to AllNews on the main thread. MainContentState.IsBusy follows
 * the request, and ScreenMode joins appearance, sign-in and content state. Each item's toggle
 * callback runs ToggleReadCommand, which marks or unmarks on the server and clears the cached
 * lists; ShowNewsCardCommand navigates to the full card.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Models.RestResponse;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using static SyroLix.Common.RxHelpers.ContentState;
using static SyroLix.Models.Interactions;

namespace SyroLix.ViewModels.PagesViewModels
{
    /// <summary>
    /// Every news item of one mode, in short form; the mode comes from the route's query.
    /// </summary>
    public class AllNewsPageViewModel : BasePageViewModel
    {
        readonly ReadOnlyObservableCollection<NewsShotInfoItemViewModel> _allNews;
        public ReadOnlyObservableCollection<NewsShotInfoItemViewModel> AllNews => _allNews;
        /// <summary>
        /// Resolved from Splat's locator once, when the view model is created.
        /// </summary>
        readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        /// <summary>
        /// Keyed by NewsId: Load replaces the whole set, and items sharing an id keep only the
        /// last.
        /// </summary>
        private SourceCache<NewsShotInfoItemViewModel, int> AllNewsSource { get; set; }

        /// <summary>
        /// [Reactive] makes the setter raise the change notifications that WhenAnyValue below
        /// relies on; the default, 0, is no NewsMode member, so nothing loads until the mode is
        /// set.
        /// </summary>
        [Reactive]
        public NewsMode CurrentNewsMode { get; set; }

        private ReactiveCommand<bool, NewsShortInfoModel[]> _getAllNewsCommand;

        /// <summary>
        /// Created lazily on first use; the argument is forceUpdate, passed on to RequestApi.
        /// </summary>
        private ReactiveCommand<bool, NewsShortInfoModel[]> GetAllNewsCommand =>
            _getAllNewsCommand ??= ReactiveCommand.CreateFromTask<bool, NewsShortInfoModel[]>(GetAllNewsRequest);

        private ReactiveCommand<NewsShotInfoItemViewModel, Unit> _toggleReadCommand;

        /// <summary>
        /// Each item's toggle callback runs this command and subscribes to start it.
        /// </summary>
        private ReactiveCommand<NewsShotInfoItemViewModel, Unit> ToggleReadCommand =>
            _toggleReadCommand ??= ReactiveCommand.CreateFromTask<NewsShotInfoItemViewModel>(ToggleRead);

        private ReactiveCommand<NewsShotInfoItemViewModel, Unit> _showNewsCardCommand;

        public ReactiveCommand<NewsShotInfoItemViewModel, Unit> ShowNewsCardCommand =>
            _showNewsCardCommand ??= ReactiveCommand.CreateFromTask<NewsShotInfoItemViewModel>(ShowNewsCard);

        /// <summary>
        /// A null result marks the content state as error and leaves the current list as it is.
        /// </summary>
        void LoadAllContent(bool forceUpdate)
            => GetAllNewsCommand.Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(models => models != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(models => models.Select(model => new NewsShotInfoItemViewModel(model, CurrentNewsMode,
                    item => ToggleReadCommand.Execute(item).Subscribe())).ToArray())
                .Subscribe(src => AllNewsSource.Edit(lst => lst.Load(src)))
                .DisposeWith(SubscriptionDisposables);

        public AllNewsPageViewModel()
        {
            // The argument is forceUpdate; the mode and sign-in pipeline below always passes
            // false.
            ReloadContentCommand = ReactiveCommand.Create<bool>(LoadAllContent);
            // Busy follows the request: true while GetAllNewsRequest runs, false after.
            GetAllNewsCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);
            AllNewsSource = new SourceCache<NewsShotInfoItemViewModel, int>(x => x.NewsId);
            // Bound on the main thread because AllNews drives the UI; DisposeMany disposes removed
            // item view models that are disposable, as each Load replaces them.
            AllNewsSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _allNews)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // Dealer news need a signed-in user; distributor news show to anyone.
            IsAppearingObservable.CombineLatest(UserManager.IsAuthorisedObservable,
                                                MainContentState.StateObservable,
                                                (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => !e.auth && CurrentNewsMode == NewsMode.Dealer ? ScreenModeEnum.NotAuth : e.state switch
                {
                    ContentStateEnum.Busy => ScreenModeEnum.Busy,
                    ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                    ContentStateEnum.Error => ScreenModeEnum.Error,
                    _ => ScreenModeEnum.Default
                })
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // Loads once the query has set the mode, and again on each sign-in change.
            IsAuthedObservable.CombineLatest(this.WhenAnyValue(vm => vm.CurrentNewsMode),
                                             (auth, mode) => mode != default && (auth || mode == NewsMode.Distributor))
                .Where(x => x)
                .Select(_ => false)
                .InvokeCommand(ReloadContentCommand)
                .DisposeWith(SubscriptionDisposables);

            // Feeds the thrown exceptions of these three commands to the inherited error handling.
            SetupErrorHandling(LoginCommand.ThrownExceptions,
                               GetAllNewsCommand.ThrownExceptions,
                               ToggleReadCommand.ThrownExceptions);
            SetupErrors();
        }

        private async Task<NewsShortInfoModel[]> GetAllNewsRequest(bool forceUpdate)
        {
            // The cache key is TEMPLATE_GET_ALL_NEWS formatted with the mode number, so each mode
            // caches separately; ToggleRead clears the same key.
            var response = await RequestApi<NewsShortInfoModel[]>(() => _clientApi.NewsGetAllNews((int)CurrentNewsMode),
                string.Format(Constants.TEMPLATE_GET_ALL_NEWS, (int)CurrentNewsMode), forceUpdate);
            // A failed request becomes null, which LoadAllContent turns into the error state.
            return response.IsSuccess ? response.Result : null;
        }

        /// <summary>
        /// The item's read flag flips only after the server confirms the change.
        /// </summary>
        private async Task ToggleRead(NewsShotInfoItemViewModel item)
        {
            // A read item is unmarked, an unread one marked.
            var result = item.IsReaded
                ? await RequestApi<NewsMarkResponse>(() => _clientApi.UnmarkNews((int)CurrentNewsMode, item.NewsId))
                : await RequestApi<NewsMarkResponse>(() => _clientApi.MarkNews((int)CurrentNewsMode, item.NewsId));
            if (result.IsSuccess)
            {
                item.IsReaded = !item.IsReaded;
                UserManager.UpdateClientNotifications(null);
                // Both cached news lists of this mode are dropped so the next load fetches the new
                // read state.
                ApiService.ClearCache(string.Format(Constants.TEMPLATE_GET_LATEST_NEWS, (int)CurrentNewsMode));
                ApiService.ClearCache(string.Format(Constants.TEMPLATE_GET_ALL_NEWS, (int)CurrentNewsMode));
            }
        }

        /// <summary>
        /// For NewsId 42 in Dealer mode the route is
        /// FullInfoNewsPage?CurrentNewsId=42&amp;CurrentNewsMode=2.
        /// </summary>
        private async Task ShowNewsCard(NewsShotInfoItemViewModel item) =>
            await Navigate.Handle($"FullInfoNewsPage?{nameof(NewsCardViewModel.CurrentNewsId)}={item.NewsId}&{nameof(NewsCardViewModel.CurrentNewsMode)}={(int)CurrentNewsMode}");
    }
}

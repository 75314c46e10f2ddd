/*
 * Shows one full news item and lets the user step to the next or previous item. Setting
 * CurrentNewsId starts a reload: ReloadContent runs GetNewsCommand, which fetches the item through
 * RequestApi, marks the shared MainContentState as loaded or failed, and wraps a non-null result
 * in an item view model bound to CurrentNews. ScreenMode is derived from page visibility,
 * authorisation, the news mode and that content state. ChangeNews moves the id only once
 * ScreenMode is Loaded and no request is running.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Models.RestResponse;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class NewsCardViewModel : BasePageViewModel
    {
        private readonly IClientApi ClientApi;

        #region Conctructor

        public NewsCardViewModel()
        {
            ClientApi = Splat.Locator.Current.GetService<IClientApi>();
            CurrentNewsMode = NewsMode.Distributor;

            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);
            GetNewsCommand = ReactiveCommand.CreateFromTask(GetNewsRequest);
            ChangeNewsCommand = ReactiveCommand.CreateFromTask<string>(ChangeNews);

            // Mirrors the request's running flag into MainContentState. The screen-mode pipeline
            // ignores Busy states, and ChangeNews refuses to navigate while this flag is set.
            GetNewsCommand.IsExecuting.Subscribe(x =>
            {
                MainContentState.IsBusy = x;
            })
                .DisposeWith(SubscriptionDisposables);

            Observable.CombineLatest(
                    IsAppearingObservable,
                    UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing && x.state != ContentStateEnum.Busy)
                .Select(e =>
                {
                    // Distributor news is visible to anyone, but Dealer news needs authorisation.
                    // For example, an unauthorised user in Dealer mode gets NotAuth whatever the
                    // content state is. An authorised user whose content is neither loaded nor
                    // failed gets Default.
                    var canShow = e.auth || CurrentNewsMode == NewsMode.Distributor;

                    if (canShow && e.state == ContentStateEnum.Loaded)
                        return ScreenModeEnum.Loaded;

                    if (canShow && e.state == ContentStateEnum.Error)
                        return ScreenModeEnum.Error;

                    if (!e.auth && CurrentNewsMode == NewsMode.Dealer)
                        return ScreenModeEnum.NotAuth;

                    return ScreenModeEnum.Default;
                })
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // Reloads whenever the id changes to a non-zero value, or the auth stream emits while
            // such an id is set. The auth value itself is ignored, and an id of 0 never loads.
            // Nothing fires until both sources have emitted at least once.
            Observable.CombineLatest(
                    IsAuthedObservable,
                    this.WhenAnyValue(vm => vm.CurrentNewsId),
                    (auth, id) => id != default(int))
                .Where(x => x)
                .Select(_ => true)
                .InvokeCommand(ReloadContentCommand);

            SetupErrorHandling(
                Observable.Merge(GetNewsCommand.ThrownExceptions));

            SetupErrors();
        }

        #endregion Conctructor

        #region Properties

        [Reactive]
        public int CurrentNewsId { get; set; }

        [Reactive]
        public NewsMode CurrentNewsMode { get; set; }

        [ObservableAsProperty]
        public NewsFullInfoItemViewModel CurrentNews { get; }

        #endregion Properties

        #region Commands

        private ReactiveCommand<Unit, NewsFullInfoModel> GetNewsCommand
        {
            get;
        }

        public ReactiveCommand<Unit, Unit> MarkAllNewsCommand
        {
            get;
        }

        public ReactiveCommand<string, Unit> ChangeNewsCommand
        {
            get;
        }

        #endregion Commands

        #region Execute

        private void ReloadContent(bool forceUpdate)
        {
            // A null response sets Error, while a non-null response sets Loaded. Only non-null
            // responses become an item view model for CurrentNews, built with the mode and auth
            // state current at that moment.
            GetNewsCommand.Execute()
                        .Do(x => MainContentState.SetLoadedOrError(x != null))
                        .Where(x => x != default)
                        .Select(x => new NewsFullInfoItemViewModel(x, CurrentNewsMode, IsAuthed, this))
                        .ToPropertyEx(this, _ => _.CurrentNews);
        }

        private async Task<NewsFullInfoModel> GetNewsRequest()
        {
            // A failed request returns null instead of throwing, so ReloadContent can report it
            // through the content state.
            var result = await RequestApi<NewsFullInfoModel>(
                () => ClientApi.NewsGetNewsFullInfo(CurrentNewsId));

            if (result.IsSuccess)
                return result.Result;

            return null;
        }

        private Task ChangeNews(string direction)
        {
            // Navigation is a no-op while loading or when no item is shown, so CurrentNews is not
            // read before it exists.
            if (MainContentState.IsBusy)
                return Task.CompletedTask;

            if (ScreenMode != ScreenModeEnum.Loaded)
                return Task.CompletedTask;

            // "1" moves forward to NextNewsId, and any other string moves back. A missing
            // neighbour id leaves the current item in place. Changing CurrentNewsId triggers the
            // reload pipeline set up in the constructor.
            if (direction == "1")
            {
                if (!CurrentNews.NextNewsId.HasValue)
                    return Task.CompletedTask;

                CurrentNewsId = CurrentNews.NextNewsId.Value;
            }
            else
            {
                if (!CurrentNews.PreviousNewsId.HasValue)
                    return Task.CompletedTask;

                CurrentNewsId = CurrentNews.PreviousNewsId.Value;
            }

            return Task.CompletedTask;
        }

        #endregion Execute
    }
}

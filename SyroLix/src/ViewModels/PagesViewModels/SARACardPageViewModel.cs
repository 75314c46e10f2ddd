/*
 * Loads the user's SARA card list from the client API, exposes it as a bindable collection, and
 * offers a command that dials a given number. A reload command runs the fetch command, records
 * success or failure in MainContentState, and replaces the source list's contents. Those changes
 * flow to the bound collection on the main thread. Screen mode is derived from page visibility,
 * authorisation and content state. Each time authorisation turns on, a non-forced reload runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using SyroLix.Common.RxHelpers;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class SARACardPageViewModel : BaseViewModels.BasePageViewModel
    {
        private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

        public SARACardPageViewModel()
        {
            // Executing with a null or empty string does nothing; any other value is dialled as a
            // phone number.
            LaunchCommand = ReactiveCommand.CreateFromTask<string>(LaunchTask);

            // While a fetch runs, the shared content state reports busy, which the screen-mode
            // pipeline below turns into ScreenModeEnum.Busy.
            GetSARACardListCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);

            SARACardSource = new SourceList<SARACardViewModel>();

            // Changes to the source list reach SARACardList on the main thread, and DisposeMany
            // disposes card view models when they are removed, for example by the Clear in each
            // reload.
            SARACardSource
                .Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _SARACardList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // Emits only while the page is appearing. For example, authorised with state Error
            // gives Error, while not authorised gives NotAuth whatever the state. While the page
            // is hidden, ScreenMode keeps its last value.
            Observable
                .CombineLatest(IsAppearingObservable,
                    UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable,
                    ((appearing, auth, state) => (appearing, auth, state)))
                .Where(x => x.Item1)
                .Select(e =>
                    e.Item2
                        ? e.Item3 switch
                        {
                            ContentState.ContentStateEnum.Busy => ScreenModeEnum.Busy,
                            ContentState.ContentStateEnum.Error => ScreenModeEnum.Error,
                            ContentState.ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                            _ => ScreenModeEnum.Default
                        }
                        : ScreenModeEnum.NotAuth)
                .ToPropertyEx(this, vm => vm.ScreenMode);
       
            // Each time authorisation becomes true, the list is reloaded with forceUpdate set to
            // false.
            IsAuthedObservable
                .Where(x => x)
                .Select(_ => false)
                .InvokeCommand(ReloadSARACardListCommand);
            
            SetupErrorHandling(GetSARACardListCommand.ThrownExceptions);

            SetupErrors();
        }

        private readonly ReadOnlyObservableCollection<SARACardViewModel> _SARACardList;
        private ReactiveCommand<bool, SARACardModel[]> _getSARACardListCommand;
        private ReactiveCommand<bool, Unit> _reloadSARACardListCommand;

        public ReactiveCommand<string, Unit> LaunchCommand { get; }

        public ReadOnlyObservableCollection<SARACardViewModel> SARACardList => _SARACardList;

        private SourceList<SARACardViewModel> SARACardSource { get; set; }

        /// <summary>
        /// Created lazily on first use, so the constructor's subscriptions and later reloads share
        /// one command instance.
        /// </summary>
        private ReactiveCommand<bool, SARACardModel[]> GetSARACardListCommand =>
            _getSARACardListCommand ??= ReactiveCommand.CreateFromTask<bool, SARACardModel[]>(
                force => GetSARACardListRequest(force));

        private async Task<SARACardModel[]> GetSARACardListRequest(bool forceUpdate)
        {
            var response = await RequestApi<SARACardModel[]>(
                () => _clientApi.GetSARACardsList(), "GetSaraCardInfo",
                forceUpdate, 3);
            if (response.IsSuccess)
            {
                return response.Result;
            }

            // A failed response yields null, which LoadSARACardContent records as an error and
            // then filters out.
            return null;
        }

        public ReactiveCommand<bool, Unit> ReloadSARACardListCommand => _reloadSARACardListCommand ??=
            ReactiveCommand.Create((bool forceUpdate) => LoadSARACardContent(forceUpdate));

        private void LoadSARACardContent(bool forceUpdate)
        {
            // Every call adds a new subscription to SubscriptionDisposables, so all reload
            // pipelines are disposed together with the page's other subscriptions.
            GetSARACardListCommand.Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(models => models != null)
                .Throttle(TimeSpan.FromMilliseconds(250))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(models => models
                    .Where(model => !string.IsNullOrEmpty(model.CardNumber))
                    .Select(model => new SARACardViewModel(model))
                    .ToArray())
                .Subscribe(src => SARACardSource.Edit(lst =>
                {
                    // Clear and AddRange inside one Edit replace the whole list as a single change
                    // set.
                    lst.Clear();
                    lst.AddRange(src);
                })).DisposeWith(SubscriptionDisposables);
        }

        private async Task LaunchTask(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            
            // Hands the value to the platform as a tel: URI; the boolean returned by TryOpenAsync
            // is not checked.
            await Launcher.TryOpenAsync($"tel:{path}");
        }
    }
}

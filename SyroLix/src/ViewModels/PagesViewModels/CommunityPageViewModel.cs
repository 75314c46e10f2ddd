/*
 * Loads the community list from the client API and shows it in a bound read-only collection, and
 * opens outside pages chosen by a string key. The constructor first ties the busy flag to the
 * fetch command, then binds a cache keyed by CommunityId to the public list, and derives
 * ScreenMode from the content state. Only after that does it start the first load. Each load runs
 * the fetch, marks the content as loaded or failed, wraps each model in a CommunityViewModel and
 * replaces the cache contents. Exceptions from the open and fetch commands go to the shared error
 * handling.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using SyroLix.Common.RxHelpers;
using SyroLix.Models.RestResponse;
using SyroLix.Models.RestResponse.ContactModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels;

public class CommunityPageViewModel : BasePageViewModel
{
    /// <summary>
    /// The API client is resolved once from the Splat locator when the view model is created.
    /// </summary>
    private readonly IClientApi _clientApi = Locator.Current.GetService<IClientApi>();

    public CommunityPageViewModel()
    {
        //Загрузка
        this.GetCommunityListCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x)
            .DisposeWith(SubscriptionDisposables);

        // The cache key is CommunityId, so entries with the same id end up as a single item.
        CommunitySource = new SourceCache<CommunityViewModel, int>(x => x.CommunityId);
        // This binding has to run in the constructor because it assigns the readonly
        // _communityList. 25 is the DynamicData reset threshold: a larger change set is applied as
        // one collection reset. DisposeMany disposes items as they leave the cache.
        CommunitySource
            .Connect()
            .ObserveOn(RxApp.MainThreadScheduler)
            .Bind(out _communityList, 25)
            .DisposeMany()
            .Subscribe()
            .DisposeWith(SubscriptionDisposables);

        // Emits only while the page is appearing. It maps the content state to ScreenMode, and any
        // state not listed gives Default.
        Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable,
                MainContentState.StateObservable, (appearing, auth, state) => (appearing, auth, state))
            .Where(x => x.appearing)
            .Select(e => e.state switch
            {
                ContentState.ContentStateEnum.Busy => ScreenModeEnum.Busy,
                ContentState.ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                ContentState.ContentStateEnum.Error => ScreenModeEnum.Error,
                _ => ScreenModeEnum.Default
            })
            .ToPropertyEx(this, vm => vm.ScreenMode);

        // Execute() with no argument passes false, so the first load does not force an update. It
        // runs after the cache binding, so the results already have a list to fill.
        ReloadCommunityListCommand.Execute().Subscribe().DisposeWith(SubscriptionDisposables);

        OpenTGCommand = ReactiveCommand.CreateFromTask<string>(OpenTGTask);

        //Обработка ошибок
        SetupErrorHandling(
            Observable.Merge(OpenTGCommand.ThrownExceptions,
                GetCommunityListCommand.ThrownExceptions)
        );

        SetupErrors();
    }

    /// <summary>
    /// Each known key first tries its URI through Launcher and opens it in the browser only if that
    /// fails. Every branch returns, so only one target is opened.
    /// </summary>
    private async Task OpenTGTask(string par)
    {
        if (par == "Instagram")
        {
            if (!await Launcher.TryOpenAsync(
                "instagram://user?username=examplebrand"))
                await Browser.OpenAsync("https://www.instagram.com/examplebrand");
            return;
        }

        if (par == "Youtube")
        {
            if (!await Launcher.TryOpenAsync("vnd.youtube://user/examplebrand"))
                await Browser.OpenAsync("https://www.youtube.com/user/examplebrand");
            return;
        }

        if (par == "Facebook")
        {
            if (!await Launcher.TryOpenAsync("fb://group/examplebrand"))
                await Browser.OpenAsync("https://www.facebook.com/examplebrand");
            return;
        }

        if (par == "VK")
        {
            if (!await Launcher.TryOpenAsync("https://vk.com/examplebrand"))
                await Browser.OpenAsync("https://vk.com/examplebrand");
            return;
        }

        if (par == "TG")
        {
            if (!await Launcher.TryOpenAsync("https://t.me/examplebrand"))
                await Browser.OpenAsync("https://t.me/examplebrand");
            return;
        }

        if (par == "OK")
        {
            if (!await Launcher.TryOpenAsync("https://ok.ru/examplebrand"))
                await Browser.OpenAsync("https://ok.ru/examplebrand");
            return;
        }

        // Any other key is used directly as the URI, with the same launcher-then-browser fallback.
        if (!await Launcher.TryOpenAsync(par))
            await Browser.OpenAsync(par);
    }

    private readonly ReadOnlyObservableCollection<CommunityViewModel> _communityList;

    public ReadOnlyObservableCollection<CommunityViewModel> CommunityList => _communityList;

    private SourceCache<CommunityViewModel, int> CommunitySource { get; set; }

    private ReactiveCommand<bool, CommunityModel[]> _getCommunityListCommand;

    private ReactiveCommand<bool, CommunityModel[]> GetCommunityListCommand => _getCommunityListCommand ?? (
        _getCommunityListCommand = ReactiveCommand.CreateFromTask<bool, CommunityModel[]>(GetCommunityListRequest));

    /// <summary>
    /// forceUpdate is passed straight to RequestApi. A failed request returns null, which
    /// LoadCommunityContent uses to tell failure from success.
    /// </summary>
    private async Task<CommunityModel[]> GetCommunityListRequest(bool forceUpdate)
    {
        var result = await RequestApi<CommunityModel[]>(() => _clientApi.GetCommunityList(), "GetCommunityInfo",
            forceUpdate, 3);
        if (result.IsSuccess) return result.Result;
        return null;
    }

    private ReactiveCommand<bool, Unit> _reloadCommunityListCommand;
    /// <summary>
    /// Created lazily on first access, which the constructor's initial load triggers.
    /// </summary>
    public ReactiveCommand<bool, Unit> ReloadCommunityListCommand => _reloadCommunityListCommand ??
        (_reloadCommunityListCommand = ReactiveCommand.Create<bool>(LoadCommunityContent));

    public ReactiveCommand<string, Unit> OpenTGCommand { get; }

    private void LoadCommunityContent(bool forceUpdate)
    {
        // Do runs before the null filter, so a failed fetch still sets the Error state. Successful
        // results are wrapped on the main thread, and Load replaces the whole cache, dropping ids
        // missing from the new list. Each call adds one more subscription to
        // SubscriptionDisposables.
        GetCommunityListCommand.Execute(forceUpdate)
            .Do(x => MainContentState.SetLoadedOrError(x != null))
            .Where(models => models != null)
            .Throttle(TimeSpan.FromMilliseconds(250))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(models => models.Select(model => new CommunityViewModel(model)).ToArray())
            .Subscribe(src => CommunitySource.Edit(lst => { lst.Load(src); }))
            .DisposeWith(SubscriptionDisposables);
    }
}

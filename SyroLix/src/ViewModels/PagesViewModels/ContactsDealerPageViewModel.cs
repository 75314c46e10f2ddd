/*
 * Fetches the dealer's contact details and exposes them as DealerContacts, reloading each time the
 * user becomes authorised. The constructor creates both commands and ties the busy flag to the
 * fetch. It then derives ScreenMode from appearance, authorisation and content state. A successful
 * fetch becomes a DealerContactsViewModel; a failed one only sets the Error state. Exceptions from
 * the base login command and the fetch go to the shared error handling.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using SyroLix.Common.RxHelpers;
using SyroLix.Models.RestResponse.ContactModels;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using SyroLix.Rest;
using SyroLix.Rest.Api;

namespace SyroLix.ViewModels.PagesViewModels;

public class ContactsDealerPageViewModel : BasePageViewModel
{
    private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

    public ContactsDealerPageViewModel()
    {
        // The commands are created first because the IsExecuting subscription below reads
        // GetDealerCommand, and the property would still be null otherwise.
        ReloadContentCommand = ReactiveCommand.Create<bool>(LoadDealerContent);
        GetDealerCommand =
            ReactiveCommand.CreateFromTask<bool, ContactsInfoModel>(GetDealerRequest);

        this.GetDealerCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x)
            .DisposeWith(SubscriptionDisposables);

        // Busy takes priority. Otherwise an unauthorised user sees NotAuth whatever the content
        // state, so only authorised users reach Loaded or Error.
        Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable,
                MainContentState.StateObservable, (appearing, auth, state) => (appearing, auth, state))
            .Where(x => x.appearing)
            .Select(e => e.state switch
            {
                ContentState.ContentStateEnum.Busy => ScreenModeEnum.Busy,
                _ when !e.auth => ScreenModeEnum.NotAuth,
                ContentState.ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                ContentState.ContentStateEnum.Error => ScreenModeEnum.Error,
                _ => ScreenModeEnum.Default
            })
            .ToPropertyEx(this, vm => vm.ScreenMode);


        // Each time the authorised flag becomes true, the contacts are reloaded with forceUpdate
        // false.
        IsAuthedObservable
            .Where(x => x)
            .Select(_ => false)
            .InvokeCommand(ReloadContentCommand);

        SetupErrorHandling(
            Observable.Merge(LoginCommand.ThrownExceptions,
                GetDealerCommand.ThrownExceptions));

        SetupErrors();
    }

    [ObservableAsProperty]
    public DealerContactsViewModel DealerContacts { get; }

    /// <summary>
    /// A failed fetch sets Error and is then filtered out, so DealerContacts gets no new value. On
    /// success the model is wrapped on the main thread and bound to DealerContacts.
    /// </summary>
    private void LoadDealerContent(bool forceUpdate)
    {
        GetDealerCommand.Execute(forceUpdate)
            .Do(x => MainContentState.SetLoadedOrError(x != null))
            .Where(model => model != null)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(x => new DealerContactsViewModel(x))
            .ToPropertyEx(this, x => x.DealerContacts);
    }

    private ReactiveCommand<bool, ContactsInfoModel> GetDealerCommand { get; }

    /// <summary>
    /// Returns null on failure, which LoadDealerContent uses to choose between the Loaded and Error
    /// states.
    /// </summary>
    private async Task<ContactsInfoModel> GetDealerRequest(bool forceUpdate)
    {
        var result =
            await RequestApi<ContactsInfoModel>(
                () => ClientApi.GetDealerContacts(),
                "GetDealerContacts",
                forceUpdate, 3);
        if (result.IsSuccess) return result.Result;
        return null;
    }
}

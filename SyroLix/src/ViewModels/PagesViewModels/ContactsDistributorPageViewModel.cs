/*
 * Shows a distributor's contact details by fetching them through the client API and wrapping the
 * result in a DistributorContactsViewModel. The constructor wires the fetch command's running
 * state into MainContentState, derives ScreenMode from appearing state and content state, and
 * starts one load with no forced refresh. LoadDistributorContent runs GetDistributorCommand, which
 * calls GetDistributorRequest, and reports success or failure to MainContentState. Exceptions from
 * the fetch and login commands go to the shared error handling set up by the base class.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Models.RestResponse.ContactModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class ContactsDistributorPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Resolved from the Splat locator when the instance is built, before the constructor body
        /// runs.
        /// </summary>
        private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        public ReactiveCommand<bool, Unit> ReloadDistributorContentCommand { get; set; }

        private ReactiveCommand<bool, ContactsInfoModel> GetDistributorCommand { get; }

        [ObservableAsProperty]
        public DistributorContactsViewModel DistributorContacts { get; }

        public ContactsDistributorPageViewModel()
        {
            ReloadDistributorContentCommand = ReactiveCommand.Create<bool>(new Action<bool>(LoadDistributorContent));
            GetDistributorCommand = ReactiveCommand.CreateFromTask<bool, ContactsInfoModel>(GetDistributorRequest);
            // While a request is in flight MainContentState is busy, which the ScreenMode pipeline
            // below turns into ScreenModeEnum.Busy.
            GetDistributorCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);

            // Emits only while the page is appearing. Each change of appearing, authorisation or
            // content state recomputes the mode; unknown states map to Default.
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable, MainContentState.StateObservable, (appearing, auth, state) => (Appearing: appearing, AuthState: auth, State: state)).Where(x => x.Appearing).Select(delegate((bool Appearing, bool AuthState, ContentStateEnum State) e)
            {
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
            // Execute() with no argument passes default(bool), so the first load runs with
            // forceUpdate false.
            ReloadDistributorContentCommand.Execute().Subscribe().DisposeWith(SubscriptionDisposables);
            SetupErrorHandling(Observable.Merge(LoginCommand.ThrownExceptions, GetDistributorCommand.ThrownExceptions));
            SetupErrors();
        }

        private void LoadDistributorContent(bool forceUpdate)
        {
            // A null model means the request failed, so the state becomes Error and the null is
            // dropped; otherwise Loaded. Throttle holds a model until 250 ms pass with no newer
            // one, then it is wrapped on the main thread.
            GetDistributorCommand.Execute(forceUpdate).Do(delegate (ContactsInfoModel x)
            {
                MainContentState.SetLoadedOrError(x != null);
            })
                .Where(model => model != null)
                .Throttle(TimeSpan.FromMilliseconds(250.0))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(x => new DistributorContactsViewModel(x))
                .ToPropertyEx(this, vm => vm.DistributorContacts);
        }

        private async Task<ContactsInfoModel> GetDistributorRequest(bool forceUpdate)
        {
            // The name and forceUpdate are handed to the base RequestApi together with the API
            // call.
            ApiResponse<ContactsInfoModel> apiResponse = await RequestApi<ContactsInfoModel>(() => ClientApi.GetDistributorContacts(),
                "GetDistributorContacts", forceUpdate).ConfigureAwait(continueOnCapturedContext: true);

            if (!apiResponse.IsSuccess)
            {
                // Null is the failure signal LoadDistributorContent turns into the Error state.
                return null;
            }

            return apiResponse.Result;
        }
    }
}

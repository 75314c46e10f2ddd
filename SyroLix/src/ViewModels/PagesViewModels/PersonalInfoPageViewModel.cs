/*
 * Drives the personal data consent page: it shows a bundled HTML text, sends the consent request,
 * and can delete the account after the user confirms. Each button command runs a private request
 * command and subscribes to its single result. A null result marks the content state as Error. A
 * non-null result shows its UserInfo or ErrorInfo as an alert and then navigates back. ScreenMode
 * is derived from the shared content state while the page is appearing, and the HTML is read from
 * the app package the first time the page appears.
 */
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Common;
using SyroLix.Common.Rx;
using SyroLix.Common.RxHelpers;
using static SyroLix.Models.Interactions;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class PersonalInfoPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Accept button pressing reaction
        /// </summary>
        public ReactiveCommand<Unit, Unit> AgreeCommand { get; }

        /// <summary>
        /// Command for requesting agreement 
        /// </summary>
        private ReactiveCommand<Unit, BaseResponse> SendAgreeRequestCommand { get; }


        /// <summary>
        /// Account deletion button press reaction
        /// </summary>
        public ReactiveCommand<Unit, Unit> RemoveAccountCommand { get; }

        /// <summary>
        /// Account deletion command
        /// </summary>
        private ReactiveCommand<Unit, BaseResponse> RemoveAccountRequestCommand { get; }

        [Reactive]
        public string PersonalDataText { get; set;}

        /// <summary>
        /// Client api
        /// </summary>
        private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        public PersonalInfoPageViewModel()
        {
            SendAgreeRequestCommand = ReactiveCommand.CreateFromTask(() => SendAgreeRequest());

            AgreeCommand = ReactiveCommand.Create(() =>
            {
                // Each press starts one request and adds one subscription to
                // SubscriptionDisposables. A null response, meaning the call failed, sets the
                // state to Error and is filtered out, so no alert or navigation follows.
                SendAgreeRequestCommand.Execute().Do(x => MainContentState.SetLoadedOrError(x != null)).Where(x => x != null).Subscribe(async x =>
                {
                    string error = "";

                                // UserInfo takes priority over ErrorInfo for the alert text. For
                                // example, UserInfo "ok" with an empty ErrorInfo shows "ok" and
                                // still navigates back.
                                if (!string.IsNullOrEmpty(x.UserInfo))
                                {
                                    error = x.UserInfo;

                                }
                                else if (!string.IsNullOrEmpty(x.ErrorInfo))
                                {
                                    error = x.ErrorInfo;
                                }

                                if (!string.IsNullOrEmpty(error))
                                    await Alerts.Handle(new AlertArgs("", error));


                                // Navigation depends only on ErrorInfo being empty, not on whether
                                // an alert was shown.
                                if (string.IsNullOrEmpty(x.ErrorInfo))
                                {
                                    await Navigate.Handle("..");

                                }
                            }).DisposeWith(SubscriptionDisposables);
            });


            RemoveAccountRequestCommand = ReactiveCommand.CreateFromTask(() => RemoveAccountRequest());


            RemoveAccountCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                // Nothing is sent unless the user confirms the dialog.
                var confirmed = await Confirms.Handle(new ConfirmArgs("", "Удалить личный кабинет?\nПоследующий доступ будет невозможен!"));
                if (confirmed)
                {
                    RemoveAccountRequestCommand.Execute().Do(x => MainContentState.SetLoadedOrError(x != null))
                        .Where(x => x != null).Subscribe(async x =>
                        {
                            string error = "";

                            if (!string.IsNullOrEmpty(x.UserInfo))
                            {
                                error = x.UserInfo;

                            }
                            else if (!string.IsNullOrEmpty(x.ErrorInfo))
                            {
                                error = x.ErrorInfo;
                            }

                            if (!string.IsNullOrEmpty(error))
                                await Alerts.Handle(new AlertArgs("", error));


                            // On success the cached API data is reset and the user is logged out
                            // before navigating two levels up, so the next screen does not see the
                            // deleted account's session.
                            if (string.IsNullOrEmpty(x.ErrorInfo))
                            {
                                //ClearCache
                                ApiService.ResetCache();

                                UserManager.Logout();
                                await Navigate.Handle("../..");

                            }
                        }).DisposeWith(SubscriptionDisposables);
                }
            });


            // IsBusy follows the agree request's execution, so the busy indicator shows while that
            // call is in flight.
            SendAgreeRequestCommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);

            // Starting in Loaded makes ScreenMode Loaded as soon as the page appears, because
            // nothing has to be fetched before the text is shown.
            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);


            // Emits only while the page is appearing. The auth flag is combined but not used: any
            // state other than Loaded gives Default.
            Observable.CombineLatest(IsAppearingObservable,
                                         UserManager.IsAuthorisedObservable,
                                         MainContentState.StateObservable,
                                         (appearing, auth, state) => (appearing, auth, state))
                      .Where(x => x.appearing)
                      .Select(e =>
                      {
                          if (e.state != ContentState.ContentStateEnum.Loaded)
                          {
                              return ScreenModeEnum.Default;
                          }
                          else
                              return ScreenModeEnum.Loaded;
                      })
                      .ToPropertyEx(this, vm => vm.ScreenMode, skipInitial: false);


            //Обработка только первый раз открытия окна
            IsAppearingObservable.Where(x => x).DistinctUntilChanged().Subscribe(async x =>
            {
               

                //Загрузка данных сообщения
                using var stream = await FileSystem.OpenAppPackageFileAsync("personal_data.html");
                // Where(x) passes only true values, and DistinctUntilChanged then lets only the
                // first one through, so the file is read once per view model instance.
                using var reader = new System.IO.StreamReader(stream);
                PersonalDataText = await reader.ReadToEndAsync();

            }).DisposeWith(SubscriptionDisposables);



            //Обработка исключений

            SetupErrorHandling(Observable.Merge(
                                               LoginCommand
                                               .ThrownExceptions));




            SetupErrors();
        }


        /// <summary>
        /// Returns the server response on success and null otherwise. The command pipelines treat
        /// that null as the error signal.
        /// </summary>
        private async Task<BaseResponse> SendAgreeRequest()
        {
            var response =
                await RequestApi<BaseResponse>(() =>
                    ClientApi.AgreePersonalData());

            if (response.IsSuccess)
            {
                return response.Result;
            }
            else return null;
        }




        /// <summary>
        /// Follows the same success-or-null contract as SendAgreeRequest, using the delete-account
        /// call.
        /// </summary>
        private async Task<BaseResponse> RemoveAccountRequest()
        {
            var response =
                await RequestApi<BaseResponse>(() =>
                    ClientApi.DeleteAccount());

            if (response.IsSuccess)
            {
                return response.Result;
            }
            else return null;
        }
    }
}

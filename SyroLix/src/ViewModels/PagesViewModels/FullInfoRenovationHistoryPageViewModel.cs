/*
 * Loads one work-order record from the client API by CurrentRenovationHistoryId and exposes it as
 * a ServiceHistoryItemViewModel, with commands to open its survey, start a service record from its
 * recommendations, and mark those recommendations done. The constructor wires everything: when the
 * user is authorised, ReloadContentCommand runs GetWorkOrderInfoCommand, and the result sets
 * MainContentState and CurrentRenovationHistory. ScreenMode is derived from page appearance,
 * authorisation and MainContentState. The id is read only when the request runs, so it must be set
 * before a reload. Marking as completed goes through a popup, sends the chosen status, and reloads
 * on success.
 */
using SyroLix.Common.RxHelpers;
using SyroLix.Helpers;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using SyroLix.ViewModels.PopupsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SyroLix.ViewModels.PagesViewModels
{
    /// <summary>
    /// Full information one ServiceHistoryItemViewModel for clients
    /// </summary>
    public class FullInfoRenovationHistoryPageViewModel : BasePageViewModel
    {
        #region -- Private Helpers --

        /// <summary>
        /// Resolved once from the Splat locator when the view model is constructed and used for
        /// both the info request and the status change.
        /// </summary>
        private readonly IClientApi ClientApi = Splat.Locator.Current.GetService<IClientApi>();

        #endregion

        #region -- Public Propertyes --

        /// <summary>
        /// Busy state for the mark-as-completed action only, kept separate from MainContentState so
        /// that action does not switch the whole screen to busy.
        /// </summary>
        [Reactive] public ContentState RecommendMarkContentState { get; set; } = new ContentState(ContentState.ContentStateEnum.Default);

        /// <summary>
        /// Inserted into the request at execution time, so a change takes effect only on the next
        /// reload.
        /// </summary>
        [Reactive] public int CurrentRenovationHistoryId { get; set; }
        /// <summary>
        /// Keeping State ViewModel
        /// </summary>
        [ObservableAsProperty] public ServiceHistoryItemViewModel CurrentRenovationHistory { get; }

        public ReactiveCommand<Unit, Unit> GotoSurveyCommand { get; }

        #endregion

        #region -- Accepting --

        /// <summary>
        /// Private; reached only through ReloadContent, which turns its result into the item view
        /// model.
        /// </summary>
        private ReactiveCommand<bool, ServiceHistoryModel> GetWorkOrderInfoCommand { get; }
        public ReactiveCommand<Unit, Unit> GotoServiceOrderCommand { get; }
        public ReactiveCommand<Unit, Unit> MarkAsCompletedCommand { get; }

        #endregion

        #region -- Constructor --

        /// <summary>
        /// In the screen mode mapping, Busy wins over everything, so Busy with auth false still
        /// gives Busy; otherwise auth false gives NotAuth, and auth true maps Loaded and Error to
        /// themselves and any other state to Default. Values are produced only while the page is
        /// appearing.
        /// </summary>
        public FullInfoRenovationHistoryPageViewModel()
        {
            //Performing Reload Content Command
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);
            //Getting WorkOrderInfoCommand
            GetWorkOrderInfoCommand = ReactiveCommand.CreateFromTask<bool, ServiceHistoryModel>(GetWokrOrderInfoRequest);
            //Performing Goto Survey Command
            GotoSurveyCommand = ReactiveCommand.CreateFromTask(GotoSurveyTask);
            //Performing Goto Order Command
            GotoServiceOrderCommand = ReactiveCommand.CreateFromTask(GotoServiceOrderTask);
            //Performing Mark as completed Command
            MarkAsCompletedCommand = ReactiveCommand.CreateFromTask(MarkAsCompletedTask);
            //Setup ContentState for WorkOrderInfoCommand -> treat as general state
            GetWorkOrderInfoCommand.IsExecuting
                .Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);
            //Setup ContentState for MarkAsCompletedCommand
            MarkAsCompletedCommand.IsExecuting
                .Subscribe(x => RecommendMarkContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);
            //Setup Screen Mode
            IsAppearingObservable
                .CombineLatest(UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e =>
                    e.state == ContentState.ContentStateEnum.Busy
                        ? ScreenModeEnum.Busy
                        : e.auth
                            ? e.state == ContentState.ContentStateEnum.Loaded
                                ? ScreenModeEnum.Loaded
                                : e.state == ContentState.ContentStateEnum.Error
                                    ? ScreenModeEnum.Error
                                    : ScreenModeEnum.Default
                            : ScreenModeEnum.NotAuth)
                .ToPropertyEx(this, vm => vm.ScreenMode);
            //Reload service history if auth
            IsAuthedObservable
                .Where(x => x)
                .Select(_ => true)
                .InvokeCommand(ReloadContentCommand);
            //Setup Error Handling
            SetupErrorHandling(
                Observable.Merge(GetWorkOrderInfoCommand.ThrownExceptions));
            SetupErrors();
        }
        #endregion

        #region -- Private Helpers --

        /// <summary>
        /// Performing Reload Command
        /// <param name="forceUpdate">is need update forcelly</param>
        /// </summary>
        void ReloadContent(bool forceUpdate)
        {
            //Perform get data command
            GetWorkOrderInfoCommand.Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(m => new ServiceHistoryItemViewModel(m))
                .ToPropertyEx(this, vm => vm.CurrentRenovationHistory);
        }

        //Performing GetWorkOrderInfoCommand
        private async Task<ServiceHistoryModel> GetWokrOrderInfoRequest(bool forceUpdate)
        {
            // RequestApi wraps the call and reports success through IsSuccess; the forceUpdate
            // flag is not passed on to the API call.
            var result = await RequestApi<ServiceHistoryModel>(() => ClientApi.WorkOrderInfo(CurrentRenovationHistoryId));
            if (result.IsSuccess)
                return result.Result;

            // A null result makes ReloadContent mark the content as an error and skip building the
            // item view model.
            return null;
        }

        //Performing GotoSurveyCommand
        private async Task GotoSurveyTask()
        {
            //Goto to service order history page
            if (CurrentRenovationHistory is not null)
            {
                // With no external survey URL, the in-app SurveyPage is opened with the record id,
                // a readable description of the work order and the read-only flag passed as query
                // parameters.
                if (string.IsNullOrEmpty(CurrentRenovationHistory.SurveyUrl))
                {
                    await Navigate.Handle($"" +
                        $"SurveyPage" +
                        $"?{nameof(SurveyPageViewModel.ServiceRecordId)}={CurrentRenovationHistoryId}" +
                        $"&{nameof(SurveyPageViewModel.ServiceRecordInfo)}={$"по заказ-наряду {CurrentRenovationHistory.WorkorderNumber} от {CurrentRenovationHistory.DateOpen}"}" +
                        $"&{nameof(SurveyPageViewModel.IsReadOnlySurvey)}={CurrentRenovationHistory.IsReadOnlyQuality}");
                } 
                else
                {
                    // The handler returns the view model of the opened page, so the title and URL
                    // are assigned after navigation has started.
                    var result = await Navigate.Handle("WebPage");
                    // If the handler returns a different type or nothing, the web page is left
                    // without a title and URL.
                    if (result is WebPageViewModel vm)
                    {
                        vm.Title = "FormJobOrder_Label_CSI_Complete".TryTranslate();
                        vm.Url = CurrentRenovationHistory.SurveyUrl;
                    }
                }
            }
        }
        //Performing GotoServiceOrderCommand
        private async Task GotoServiceOrderTask()
        {
            //Goto Add Service Record Page with content issue description
            await Navigate.Handle($"" +
                $"ServiceRecordPage" +
                $"?{nameof(ServiceRecordPageViewModel.RemoteSetCategory)}={Constants.ServiceRecommendationCategoryId}" +
                $"&{nameof(ServiceRecordPageViewModel.RemoteSetNotes)}={System.Web.HttpUtility.UrlEncode($"Рекомендации по заказ-наряду {CurrentRenovationHistory.WorkorderNumber} от {CurrentRenovationHistory.DateOpen} : {CurrentRenovationHistory.RecommendationText}")}");
        }
        //Performing MarkAsCompletedCommand
        private async Task MarkAsCompletedTask()
        {
            //Goto Popup page with select value
            await Popup<SelectServiceRecommendDonePopupViewModel>.Interaction.Handle(
                vm =>
                {
                    //Handle selected value (if any)
                    vm.CloseCommand
                        .Take(1)
                        .Where(x => x != null)
                        .Select(x => (bool)x)
                        .Subscribe(async x =>
                        {
                            // Only a true close with a non-empty ReturnValue sends a request; "1"
                            // maps to status 1 and any other non-empty value, such as "0", maps to
                            // status 2.
                            if (x && !string.IsNullOrEmpty(vm.ReturnValue))
                            {
                                var result = await RequestApi<BaseResponse>(() => ClientApi.ChangeWorkOrderRecommendationStatus(CurrentRenovationHistoryId, vm.ReturnValue == "1" ? 1 : 2));
                                if (result.IsSuccess)
                                {
                                    // Forces a fresh fetch so CurrentRenovationHistory reflects
                                    // the new recommendation status.
                                    await ReloadContentCommand.Execute(true);
                                }
                            }
                            // Runs for every non-null close, whether it was confirmed, cancelled
                            // or the request failed. A null close is filtered out above, and
                            // because of Take(1) only the first close of this popup is handled.
                            RecommendMarkContentState.SetLoadedOrError(true);
                        })
                        .DisposeWith(SubscriptionDisposables);
                }
            );
        }

        #endregion
    }
}

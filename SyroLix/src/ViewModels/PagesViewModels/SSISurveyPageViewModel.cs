/*
 * Loads a survey for DocumentId from the client API, turns it into one item view model per primary
 * question, and sends the user's answers back. The constructor wires two commands: the fetch
 * command runs through LoadSurveySSIContent and fills QuestionSSIItems, and the send command
 * serialises those items into three record strings and posts them. The busy flags of the fetch and
 * send commands feed MainContentState and SendSurveyContentState, and ScreenMode is derived from
 * page visibility, authorisation and MainContentState. A reload fires by itself once DocumentId is
 * set and no items are loaded, so DocumentId must be assigned before the page can show content.
 */
using SyroLix.Common.RxHelpers;
using SyroLix.Helpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Models.RestResponse.SurveyModelsSSI;
using SyroLix.Rest;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class SSISurveyPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Resolved once from the Splat locator in the constructor; both the fetch and the send
        /// request go through it.
        /// </summary>
        private readonly SyroLix.Rest.Api.IClientApi ClientApi;

        [ObservableAsProperty]
        public SurveyItemSSIViewModel[] QuestionSSIItems { get; }

        [Reactive]
        public ContentState SendSurveyContentState { get; private set; } = new ContentState(ContentState.ContentStateEnum.Default);

        /// <summary>
        /// The value -1 means no document; the automatic reload below waits until this holds any
        /// other value.
        /// </summary>
        [Reactive]
        public int DocumentId { get; set; } = -1;

        /// <summary>
        /// A fixed scale of ten rows numbered 1 to 10, each with its own background colour, shown
        /// as a reference table next to the questions.
        /// </summary>
        [Reactive]
        public ExampleSurveyTableItem[] ExampleSurveyTableItems { get; set; } = new[]
        {
            new ExampleSurveyTableItem() { Number = 1, BackgroundColor = Color.FromHex("fc0402") },
            new ExampleSurveyTableItem() { Number = 2, BackgroundColor = Color.FromHex("fd4001") },
            new ExampleSurveyTableItem() { Number = 3, BackgroundColor = Color.FromHex("f77c01") },
            new ExampleSurveyTableItem() { Number = 4, BackgroundColor = Color.FromHex("feb303") },
            new ExampleSurveyTableItem() { Number = 5, BackgroundColor = Color.FromHex("fde104") },
            new ExampleSurveyTableItem() { Number = 6, BackgroundColor = Color.FromHex("eeee04") },
            new ExampleSurveyTableItem() { Number = 7, BackgroundColor = Color.FromHex("bbe404") },
            new ExampleSurveyTableItem() { Number = 8, BackgroundColor = Color.FromHex("83ca02") },
            new ExampleSurveyTableItem() { Number = 9, BackgroundColor = Color.FromHex("47aa01") },
            new ExampleSurveyTableItem() { Number = 10, BackgroundColor = Color.FromHex("0a8901") },
        };
        
        private ReactiveCommand<bool, SurveyModelSSI> GetSurveySSICommand { get; }
        public ReactiveCommand<Unit, Unit> SendSurveySSICommand { get; }

        [Reactive]
        public string HeaderText { get; set; }

        [Reactive]
        public string CarDescr { get; set; }

        [Reactive]
        public bool IsReadOnlySurvey { get; set; }

        public SSISurveyPageViewModel()
        {
            ClientApi = Locator.Current.GetService<SyroLix.Rest.Api.IClientApi>();
            
            ReloadContentCommand = ReactiveCommand.Create<bool>(eventArgs => LoadSurveySSIContent(eventArgs));
            
            GetSurveySSICommand = ReactiveCommand.CreateFromTask<bool, SurveyModelSSI>(async forceUpdate => await GetSurveySSIRequest(forceUpdate));
            SendSurveySSICommand = ReactiveCommand.CreateFromTask(async () => await SendSurveySSIRequest());
            
            // While a command runs, its busy flag is set on the matching content state, so a
            // running fetch turns MainContentState Busy and ScreenMode follows it.
            GetSurveySSICommand.IsExecuting.Subscribe(x => MainContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);
            SendSurveySSICommand.IsExecuting.Subscribe(x => SendSurveyContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);

            // The checks run in order, so Busy wins over everything: appearing with auth false and
            // state Loaded gives NotAuth, but with state Busy it gives Busy. Nothing is emitted
            // while the page is hidden, so ScreenMode keeps its last value.
            IsAppearingObservable.CombineLatest(UserManager.IsAuthorisedObservable, MainContentState.StateObservable, (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => 
                    e.state == ContentState.ContentStateEnum.Busy ? ScreenModeEnum.Busy : 
                    !e.auth ? ScreenModeEnum.NotAuth : 
                    e.state == ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Loaded : 
                    e.state == ContentState.ContentStateEnum.Error ? ScreenModeEnum.Error : ScreenModeEnum.Default)
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // This emits whenever the combined values change and passes false to the reload; once
            // items are loaded, content is no longer null and the trigger goes quiet until items
            // are cleared or DocumentId changes.
            IsAuthedObservable.CombineLatest(this.WhenAnyValue(v => v.QuestionSSIItems), this.WhenAnyValue(v => v.DocumentId), (auth, content, documentId) => content == null && documentId != -1)
                .Where(x => x)
                .Select(_ => false)
                .InvokeCommand(ReloadContentCommand);
            
            // Failures from login, fetch and send all go to one shared handler.
            SetupErrorHandling(LoginCommand.ThrownExceptions.Merge(GetSurveySSICommand.ThrownExceptions).Merge(SendSurveySSICommand.ThrownExceptions));
            SetupErrors();
        }

        #region Request
        private void LoadSurveySSIContent(bool forceUpdate)
        {
            // The Do step runs before the null filter, so a failed fetch marks MainContentState as
            // Error and leaves QuestionSSIItems as it was.
            GetSurveySSICommand.Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(m => 
                {
                    HeaderText = m.HeaderText;
                    CarDescr = m.CarDescr;
                    IsReadOnlySurvey = m.IsReadOnlySurvey;

                    List<SurveyItemSSIViewModel> itemSsiViewModels = new List<SurveyItemSSIViewModel>();
                    // For each primary question, this collects its own answers, the first
                    // secondary question whose MasterQuestionId points at it, and that secondary
                    // question's possible answers. Without a secondary question, both the
                    // secondary question and its possible answers stay null.
                    foreach (var primary in m.PrimaryQuestionModelList)
                    {
                        PrimaryAnswerModelSSI[] primaryAnswerModelSsiArray = null;
                        PossibleAnswerModelSSI[] possibleAnswerModelSsiArray = null;

                        primaryAnswerModelSsiArray = m.PrimaryAnswerModelList.Where(x => x.QuestionId == primary.QuestionId).ToArray<PrimaryAnswerModelSSI>();
                        SecondaryQuestionModelSSI secondaryQuestionModelSsi = m.SecondaryQuestionModelList.Where<SecondaryQuestionModelSSI>(x => x.MasterQuestionId == primary.QuestionId).FirstOrDefault<SecondaryQuestionModelSSI>();
                        if (secondaryQuestionModelSsi != null)
                            possibleAnswerModelSsiArray = m.PossibleAnswerModelList.Where(x => x.QuestionId == secondaryQuestionModelSsi.QuestionId).ToArray<PossibleAnswerModelSSI>();

                        // The last argument is the 1-based position, taken before the add: the
                        // third primary question gets 3.
                        itemSsiViewModels.Add(new SurveyItemSSIViewModel(primary, primaryAnswerModelSsiArray, secondaryQuestionModelSsi, possibleAnswerModelSsiArray, itemSsiViewModels.Count + 1));
                    }

                    return itemSsiViewModels.ToArray();
                })
                .ToPropertyEx(this, vm => vm.QuestionSSIItems, QuestionSSIItems);
        }
        
        private async Task<SurveyModelSSI> GetSurveySSIRequest(bool forceUpdate)
        {
            var getSurveySsiList = await RequestApi<SurveyModelSSI>(() => ClientApi.GetSurvayInfoSSIList(DocumentId), null, false, 3);
            // A call that is not successful yields null, which the loader above turns into the
            // Error state.
            return getSurveySsiList.IsSuccess ? getSurveySsiList?.Result : null;
        }

        private async Task SendSurveySSIRequest()
        {
            // Each list is sent as records ending in "|" with comma-separated fields, e.g. two
            // questions rated 7 and 9 give "id1,7|id2,9|"; an empty string means no records.
            // TextValue goes through ToSurveyRecordText, so a typed comma or "|" can't split the
            // record.
            string happyIndexData = "";
            string primaryAnswersData = "";
            string answersData = "";
            
            // QuestionSSIItems must already be loaded; the loop walks every item in display order,
            // so records go out in the same order as the questions.
            foreach (SurveyItemSSIViewModel surveyItemSsiViewModel in QuestionSSIItems)
            {
                // Each item adds one happy-index record made of its PrimaryId and RadioSelected
                // value.
                happyIndexData = happyIndexData + surveyItemSsiViewModel.PrimaryId + "," + surveyItemSsiViewModel.RadioSelected + "|";
                if (surveyItemSsiViewModel.PrimaryAnswers != null)
                {
                    foreach (var primaryAnswer in surveyItemSsiViewModel.PrimaryAnswers)
                        primaryAnswersData = primaryAnswersData + primaryAnswer.AnswerId + "," + (primaryAnswer.IsChecked ? "1" : "0") + "," + primaryAnswer.TextValue.ToSurveyRecordText() + "|";
                }
                if (surveyItemSsiViewModel.Answers != null)
                {
                    foreach (var answer in surveyItemSsiViewModel.Answers)
                        answersData = answersData + answer.AnswerId + "," + (answer.IsChecked ? "1" : "0") + "," + answer.TextValue.ToSurveyRecordText() + "|";
                }
            }
            var sendSurveySsiList = await RequestApi<BaseResponse>(() => ClientApi.SendSurvayInfoSSIList(DocumentId, happyIndexData, primaryAnswersData, answersData, 4), null, false, 3);
            
            // Success needs both a successful call and a non-null result body; either missing sets
            // SendSurveyContentState to Error and skips the rest.
            var isSuccess = sendSurveySsiList.IsSuccess && sendSurveySsiList.Result != null;
            
            SendSurveyContentState.SetLoadedOrError(isSuccess);

            if (isSuccess)
            {
                // UserInfo takes priority over ErrorInfo for the alert: if both are set, only
                // UserInfo is shown, yet the navigation check below still looks at ErrorInfo.
                var error = "";
                if (!string.IsNullOrEmpty(sendSurveySsiList.Result.UserInfo))
                {
                    error = sendSurveySsiList.Result.UserInfo;
                }
                else if (!string.IsNullOrEmpty(sendSurveySsiList.Result.ErrorInfo))
                {
                    error = sendSurveySsiList.Result.ErrorInfo;
                }

                if (!string.IsNullOrEmpty(error))
                    await Interactions.Alerts.Handle(new AlertArgs("", error));
                
                // Only a response without ErrorInfo clears notifications, drops the cached
                // "GetCars" data and navigates back; otherwise the page stays open with the user's
                // answers so they can be sent again.
                if (string.IsNullOrEmpty(sendSurveySsiList.Result.ErrorInfo))
                {
                    UserManager.UpdateClientNotifications(null);
                    ApiService.ClearCache("GetCars");
                    await Interactions.Navigate.Handle("..");
                }
            }
        }
        #endregion
    }
}

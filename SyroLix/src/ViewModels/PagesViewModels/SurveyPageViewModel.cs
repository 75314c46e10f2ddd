/*
 * Loads a survey for one service record, shows it as one item per primary question, and posts the
 * user's answers back. A load starts when a record id other than -1 is set and no questions are
 * held yet. The fetched model's flat lists of primary questions, secondary questions and possible
 * answers are joined by question id into SurveyItemViewModel items. Sending turns those items into
 * two bar-separated strings and posts them. The reply's message is shown, and if it has no error
 * info the page navigates away. Busy flags follow each command's IsExecuting stream, and
 * exceptions from login, load and send go to the shared error handling.
 */
using SyroLix.Common.RxHelpers;
using SyroLix.Helpers;
using SyroLix.Models;
using SyroLix.Rest;
using SyroLix.Rest.Api;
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
    public class SurveyPageViewModel : BasePageViewModel
    {
        #region Properties

        readonly IClientApi ClientApi;
        [ObservableAsProperty] public SurveyItemViewModel[] QuestionItems { get; }
        [Reactive] public ContentState SendSurveyContentState { get; private set; }
        /// <summary>
        /// -1 means no record is chosen; the automatic load stays idle until another value is
        /// assigned.
        /// </summary>
        [Reactive] public int ServiceRecordId { get; set; }
        [Reactive] public string ServiceRecordInfo { get; set; }
        [Reactive] public bool IsReadOnlySurvey { get; set; }
        [Reactive] public ExampleSurveyTableItem[] ExampleSurveyTableItems { get; set; }

        #endregion Properties

        #region Commands

        /// <summary>
        /// Private, and only run through LoadSurveyContent; it yields null instead of throwing when
        /// the API call fails, which LoadSurveyContent maps to the Error state.
        /// </summary>
        ReactiveCommand<bool, Models.RestResponse.SurveyModels.SurveyModel> GetSurveyCommand { get; }
        public ReactiveCommand<Unit, Unit> SendSurveyCommand { get; }

        #endregion Commands

        #region Constructor

        public SurveyPageViewModel()
        {
            ClientApi = Locator.Current.GetService<IClientApi>();

            SendSurveyContentState = new ContentState(ContentState.ContentStateEnum.Default);
            
            ServiceRecordId = -1;

            // Ten rows numbered 1 to 10, each with its own fixed background colour; nothing else
            // in this class reads them.
            ExampleSurveyTableItems = new ExampleSurveyTableItem[]
            {
                new ExampleSurveyTableItem { Number = 1, BackgroundColor = Color.FromHex("fc0402") },
                new ExampleSurveyTableItem { Number = 2, BackgroundColor = Color.FromHex("fd4001") },
                new ExampleSurveyTableItem { Number = 3, BackgroundColor = Color.FromHex("f77c01") },
                new ExampleSurveyTableItem { Number = 4, BackgroundColor = Color.FromHex("feb303") },
                new ExampleSurveyTableItem { Number = 5, BackgroundColor = Color.FromHex("fde104") },
                new ExampleSurveyTableItem { Number = 6, BackgroundColor = Color.FromHex("eeee04") },
                new ExampleSurveyTableItem { Number = 7, BackgroundColor = Color.FromHex("bbe404") },
                new ExampleSurveyTableItem { Number = 8, BackgroundColor = Color.FromHex("83ca02") },
                new ExampleSurveyTableItem { Number = 9, BackgroundColor = Color.FromHex("47aa01") },
                new ExampleSurveyTableItem { Number = 10, BackgroundColor = Color.FromHex("0a8901") }
            };

            #region Create Command
            // forceUpdate is handed straight on to GetSurveyCommand.
            ReloadContentCommand = ReactiveCommand.Create<bool>(LoadSurveyContent);
            GetSurveyCommand = ReactiveCommand.CreateFromTask<bool, Models.RestResponse.SurveyModels.SurveyModel>(GetSurveyRequest);
            SendSurveyCommand = ReactiveCommand.CreateFromTask(SendSurveyRequest);

            GetSurveyCommand.IsExecuting.Subscribe(x => { MainContentState.IsBusy = x; })
                .DisposeWith(SubscriptionDisposables);
            SendSurveyCommand.IsExecuting.Subscribe(x => { SendSurveyContentState.IsBusy = x; })
                .DisposeWith(SubscriptionDisposables);
            #endregion

            #region When Any

            // Nothing is emitted while the page is not appearing. Busy wins over everything, then
            // a missing authorisation gives NotAuth, then Loaded or Error pass through, and any
            // other state is Default. For example, appearing, unauthorised and Loaded gives
            // NotAuth.
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state != ContentState.ContentStateEnum.Busy
                             ? e.auth
                               ? e.state != ContentState.ContentStateEnum.Loaded
                                 ? e.state != ContentState.ContentStateEnum.Error
                                   ? ScreenModeEnum.Default
                                   : ScreenModeEnum.Error
                                 : ScreenModeEnum.Loaded
                               : ScreenModeEnum.NotAuth
                             : ScreenModeEnum.Busy)
                .ToPropertyEx(this, vm => vm.ScreenMode);
            #endregion

            #region Can Execute Request
            // The auth value is ignored, but all three sources must emit once before anything
            // fires. A load then starts with forceUpdate false whenever the questions are still
            // null and the record id is not -1. Once QuestionItems is non-null, this path stops
            // loading.
            Observable.CombineLatest(IsAuthedObservable, this.WhenAnyValue(vm => vm.QuestionItems), this.WhenAnyValue(vm => vm.ServiceRecordId), (auth, content, recordId) => content == null && recordId != -1)
                .Where(x => x)
                .Select(_ => false)
                .InvokeCommand(ReloadContentCommand);
            #endregion

            #region Error Handling
            // Exceptions from all three commands share one handler stream.
            SetupErrorHandling(new[]
            {
                Observable.Merge(LoginCommand.ThrownExceptions,
                    GetSurveyCommand.ThrownExceptions,
                    SendSurveyCommand.ThrownExceptions)
            });
            #endregion

            SetupErrors();
        }
        #endregion

        #region Methods

        void LoadSurveyContent(bool forceUpdate)
        {
            // Do sits before Where so a null result still sets the Error state, while only a real
            // model reaches the mapping.
            GetSurveyCommand
                .Execute(forceUpdate)
                .Do(x => { MainContentState.SetLoadedOrError(x != null); })
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(m =>
                {
                    List<SurveyItemViewModel> result = new List<SurveyItemViewModel>();

                    // One item per primary question, kept in the model's order.
                    foreach (Models.RestResponse.SurveyModels.PrimaryQuestionSurveyModel primary in m.PrimaryQuestionModelList)
                    {
                        var primaryAnswers = m.PossibleAnswerModelList.Where(x => x.QuestionId == primary.QuestionId).ToArray();

                        Models.RestResponse.SurveyModels.PossibleAnswerSurveyModel[] secondaryAnswers = null;
                        // Only the first matching follow-up is used; if none matches, both
                        // secondary and secondaryAnswers stay null.
                        Models.RestResponse.SurveyModels.SecondaryQuestionSurveyModel secondary = m.SecondaryQuestionModelList.Where(x => x.MasterQuestionId == primary.QuestionId).FirstOrDefault();
                        if (secondary != null)
                            secondaryAnswers = m.PossibleAnswerModelList.Where(x => x.QuestionId == secondary.QuestionId).ToArray();

                        // result.Count + 1 gives a 1-based position, so the third primary question
                        // is numbered 3.
                        result.Add(new SurveyItemViewModel(primary, secondary, primaryAnswers, secondaryAnswers, result.Count + 1));
                    }
                    return result.ToArray();
                })
                .ToPropertyEx(this, vm => vm.QuestionItems);
        }

        async Task<Models.RestResponse.SurveyModels.SurveyModel> GetSurveyRequest(bool forceUpdate)
        {
            ApiResponse<Models.RestResponse.SurveyModels.SurveyModel> result
                = await RequestApi<Models.RestResponse.SurveyModels.SurveyModel>(() => ClientApi.GetSurvayInfoList(ServiceRecordId), null, false, 3);

            // Failure becomes null so the caller needs no exception path.
            if (result.IsSuccess)
            {
                return result.Result;
            }
            else
                return null;
        }
        async Task SendSurveyRequest()
        {
            ApiResponse<Models.RestResponse.BaseResponse> response;

            string happyIndexData = "";
            string answersData = "";
            // QuestionItems must already be loaded when the send runs.
            foreach (var q in QuestionItems)
            {
                // Each question adds "primaryId,selection|", so primary 12 with choice 7 gives
                // "12,7|". A bar also follows the last entry.
                happyIndexData += $"{q.PrimaryId},{q.RadioSelected}|";

                // Questions without follow-up answers add nothing to answersData.
                if (q.Answers != null)
                {
                    foreach (var a in q.Answers)
                    {
                        // Each follow-up answer becomes "answerId,1 or 0,text|". The text goes
                        // through ToSurveyRecordText, so a typed comma or bar can't split it.
                        answersData += $"{a.AnswerId},{(a.IsChecked ? "1" : "0")},{a.TextValue.ToSurveyRecordText()}|";
                    }
                }
            }

            response = await RequestApi<Models.RestResponse.BaseResponse>(() => ClientApi.SendSurvayInfoList(ServiceRecordId, happyIndexData, answersData, 4), null, false, 3);

            // A successful call with a null body still counts as a failure.
            bool isRequestSuccessful = response.IsSuccess && response.Result != null;

            // The send state is set before any alert, so the busy or error view is updated first.
            SendSurveyContentState.SetLoadedOrError(isRequestSuccessful);

            if (isRequestSuccessful)
            {
                // UserInfo wins over ErrorInfo, so only one of them is shown.
                string data = string.Empty;
                if (!string.IsNullOrEmpty(response.Result.UserInfo))
                {
                    data = response.Result.UserInfo;
                }
                else if (!string.IsNullOrEmpty(response.Result.ErrorInfo))
                {
                    data = response.Result.ErrorInfo;
                }

                // The await holds the flow until the alert interaction finishes.
                if (!string.IsNullOrEmpty(data))
                    await Models.Interactions.Alerts.Handle(new AlertArgs("", data));

                // Any ErrorInfo keeps the user on the page even though the send counted as
                // successful.
                if (string.IsNullOrEmpty(response.Result.ErrorInfo))
                {
                    UserManager.UpdateClientNotifications(null);
                    // Drops the "GetRenovationHistory" cache entry before leaving the page.
                    ApiService.ClearCache("GetRenovationHistory");
                    await Models.Interactions.Navigate.Handle("..");
                }
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// Plain data row for ExampleSurveyTableItems, pairing a number with its colour.
    /// </summary>
    public class ExampleSurveyTableItem
    {
        public int Number { get; set; }
        public Color BackgroundColor { get; set; }
    }
}

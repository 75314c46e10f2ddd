/*
 * Shows one dealer master message and its sub-messages, and sends replies to it. When
 * authorisation turns true, ReloadContent fetches the master message into DealerMasterMessage, and
 * each non-null value triggers LoadSubMessages, which fills a RowId-keyed SourceCache bound to
 * DealerSubMessageList. SendMessageMainCommand validates the text, runs SendMessageCommand, shows
 * any returned info, and reloads the list when no error came back. Command busy flags feed
 * MainContentState and SubMessageContentState, and these, with appearing and authorisation, decide
 * ScreenMode. Requests read CurrentMasterMessageId when they run, so it must hold the wanted id
 * before a reload.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ascetic.Validations;
using SyroLix.Common;
using SyroLix.Common.RxHelpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Forms;

namespace SyroLix.ViewModels.PagesViewModels {
    public class DealerSubMessageChatPageViewModel : BasePageViewModel {
        readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        readonly DealerMasterMessageModel _masterMessage = null;
        ReadOnlyObservableCollection<DealerSubMessageModel> _dealerSubMessageList;

        [Reactive] public int CurrentMasterMessageId { get; set; } = 0;

        [ObservableAsProperty] public DealerMasterMessageModel DealerMasterMessage { get; }
        public ReadOnlyObservableCollection<DealerSubMessageModel> DealerSubMessageList => _dealerSubMessageList;

        /// <summary>
        /// Keyed by RowId, so a later item with the same RowId replaces an earlier one instead of
        /// being added twice.
        /// </summary>
        SourceCache<DealerSubMessageModel, int> DealerSubMessageSource { get; set; }

        [Reactive] public ContentState SubMessageContentState { get; set; }

        ReactiveCommand<Unit, DealerMasterMessageModel> GetDealerMasterMessageCommand { get; }
        ReactiveCommand<Unit, DealerSubMessageModel[]> GetDealerSubMessagesCommand { get; }
        public ReactiveCommand<Unit, Unit> RefreshSubMessagesCommand { get; }
        public ReactiveCommand<Unit, BaseResponse> SendMessageCommand { get; }
        public ReactiveCommand<Unit, Unit> SendMessageMainCommand { get; }

        public ValidatableObject<string> MessageText { get; }

        public DealerSubMessageChatPageViewModel() : base() {
            SubMessageContentState = new ContentState(ContentState.ContentStateEnum.Default);

            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);

            GetDealerMasterMessageCommand = ReactiveCommand.CreateFromTask(GetDealerMasterMessageRequest);
            GetDealerSubMessagesCommand = ReactiveCommand.CreateFromTask(GetDealerSubMessagesRequest);
            RefreshSubMessagesCommand = ReactiveCommand.Create(LoadSubMessages);

            SendMessageCommand = ReactiveCommand.CreateFromTask(SendMessageRequest);
            SendMessageMainCommand = ReactiveCommand.CreateFromTask(SendMessageTask);

            MessageText = new ValidatableObject<string>(this);
            // Rejects null or empty text, so SendMessageTask stops before sending a blank reply.
            MessageText.Validations.Add(new IsNotNullOrEmptyRule<string>() { ValidationMessage = "Введите текст сообщения" });
            MessageText.Value = "";

            GetDealerMasterMessageCommand.IsExecuting
                .Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);

            // The sub-message area shows busy while the list is being fetched or while a reply is
            // being sent.
            GetDealerSubMessagesCommand
                .IsExecuting
                .CombineLatest(SendMessageCommand.IsExecuting, (e1, e2) => e1 || e2)
                .Subscribe(x => SubMessageContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);

            DealerSubMessageSource = new SourceCache<DealerSubMessageModel, int>(x => x.RowId);

            // Changes are marshalled to the main thread because the bound collection feeds the UI;
            // with a threshold of 25, larger batches are applied as a reset.
            DealerSubMessageSource
                .Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _dealerSubMessageList, 25)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // Emits only while the page is appearing, so ScreenMode keeps its last value after the
            // page goes away. Busy wins over not-authorised, which wins over the content state:
            // appearing, not authorised and Loaded gives NotAuth.
            var isActive = IsAppearingObservable
                .CombineLatest(UserManager.IsAuthorisedObservable, MainContentState.StateObservable, (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => {
                    if (e.state == ContentState.ContentStateEnum.Busy)
                        return ScreenModeEnum.Busy;

                    if (!e.auth)
                        return ScreenModeEnum.NotAuth;

                    return e.state switch
                    {
                        ContentState.ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                        ContentState.ContentStateEnum.Error => ScreenModeEnum.Error,
                        _ => ScreenModeEnum.Default,
                    };
                });

            _ = isActive.ToPropertyEx(this, vm => vm.ScreenMode);

            // A master message flagged with new messages refreshes client notifications and drops
            // the cached "GetMasterMessageList" response. Sub-messages are loaded for every
            // non-null master message either way.
            this
                .WhenAnyValue(vm => vm.DealerMasterMessage)
                .Where(x => x != null)
                .Subscribe(x => {
                    if (x.HasNewMessages) {
                        UserManager.UpdateClientNotifications(null);
                        ApiService.ClearCache("GetMasterMessageList");
                    }

                    LoadSubMessages();
                })
                .DisposeWith(SubscriptionDisposables);

            IsAuthedObservable
                .Where(x => x)
                .Select(_ => true)
                .InvokeCommand(ReloadContentCommand);

            SetupErrorHandling(
                Observable.Merge(
                    GetDealerMasterMessageCommand.ThrownExceptions,
                    GetDealerSubMessagesCommand.ThrownExceptions,
                    SendMessageCommand.ThrownExceptions
                )
            );

            SetupErrors();
        }

        /// <summary>
        /// Each reload runs a new master request and rebinds DealerMasterMessage to its result,
        /// setting MainContentState to Loaded for a non-null message and to Error for null.
        /// </summary>
        void ReloadContent(bool forceUpdate) {
            _ = GetDealerMasterMessageCommand.Execute()
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .ToPropertyEx(this, vm => vm.DealerMasterMessage);
        }

        //Request
        void LoadSubMessages() {
            // A null result marks the sub-message area as Error and leaves the cache as it was.
            // Otherwise Load replaces the whole cache with the fetched array. Each call adds its
            // subscription to SubscriptionDisposables.
            GetDealerSubMessagesCommand.Execute()
                .Do(x => SubMessageContentState.SetLoadedOrError(x != null))
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(src => DealerSubMessageSource.Edit(lst => lst.Load(src)))
                .DisposeWith(SubscriptionDisposables);
        }

        /// <summary>
        /// A failed request yields null, which ReloadContent turns into the Error state.
        /// </summary>
        async Task<DealerMasterMessageModel> GetDealerMasterMessageRequest() {
            var result = await RequestApi<DealerMasterMessageModel>(() => ClientApi.GetMasterMessage(CurrentMasterMessageId));

            if (result.IsSuccess) {
                return result.Result;
            }

            return null;
        }

        async Task<DealerSubMessageModel[]> GetDealerSubMessagesRequest() {
            var result = await RequestApi<DealerSubMessageModel[]>(() => ClientApi.GetSubMessageList(CurrentMasterMessageId));

            if (result.IsSuccess) {
                return result.Result;
            }

            return null;
        }

        /// <summary>
        /// Unlike the two fetch requests, this returns result.Result without checking IsSuccess.
        /// </summary>
        async Task<BaseResponse> SendMessageRequest() {
            var result = await RequestApi<BaseResponse>(() => ClientApi.SendSubMessage(CurrentMasterMessageId, MessageText.Value));

            return result.Result;
        }

        async Task SendMessageTask() {
            MessageText.Validate();

            // IsValid is nullable, and null counts as invalid.
            if (!MessageText.IsValid.GetValueOrDefault())
                return;

            var result = await SendMessageCommand.Execute();

            // A null response shows no alert and leaves the list and text as they are.
            if (result != null) {
                var alertText = "";

                // UserInfo takes priority over ErrorInfo, so if both are set only UserInfo is
                // shown.
                if (!string.IsNullOrEmpty(result.UserInfo)) {
                    alertText = result.UserInfo;
                } else if (!string.IsNullOrEmpty(result.ErrorInfo)) {
                    alertText = result.ErrorInfo;
                }

                if (!string.IsNullOrEmpty(alertText)) {
                    await Models.Interactions.Alerts.Handle(new AlertArgs("", alertText));
                }

                // Only a response without ErrorInfo counts as sent. In that case the list is
                // refetched and the input cleared. If both fields are set, UserInfo is shown but
                // the text is kept and the list is not reloaded.
                if (string.IsNullOrEmpty(result.ErrorInfo)) {
                    LoadSubMessages();
                    MessageText.Value = "";
                }
            }
        }
    }
}

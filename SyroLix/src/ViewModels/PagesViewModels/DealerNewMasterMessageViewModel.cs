/*
 * Drives a form for sending a message with a chosen car and a feedback direction, type and reason,
 * each picked in turn. Once the user is authorised it loads the client's cars and the feedback
 * catalogue from IClientApi into reactive properties, each with its own ContentState for busy,
 * loaded and error display. Picking a direction narrows the types, and picking a type narrows the
 * reasons. SendMessageMainCommand checks the text and every selection, sends through
 * SendMessageCommand, shows the server's reply, and on success clears the cached message list and
 * navigates back.
 */
using Ascetic.Validations;
using SyroLix.Common.RxHelpers;
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using Plugin.FirebasePushNotification;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class DealerNewMasterMessageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Resolved from the Splat locator in the constructor; every request method goes through
        /// it.
        /// </summary>
        private readonly IClientApi ClientApi;

        [Reactive]
        public ContentState CarListContentState { get; set; }
        [Reactive]
        public ContentState FeedbackSetDataModelContentState { get; set; }
        [Reactive]
        public ContentState SendMessageContentState { get; set; }

        #region Вариант 1
        private ReactiveCommand<Unit, CarInfoModel[]> GetClientCarsCommand { get; }
        [ObservableAsProperty]
        public CarInfoModel[] CarList { get; }

        [Reactive]
        public CarInfoModel CarSelected { get; set; }
        #endregion Вариант 1

        #region Вариант 2
        public Interaction<Unit, Unit> ShowCarPickerInteraction { get; } = new Interaction<Unit, Unit>();
        #endregion Вариант 2

        #region Вариант 7
        public Interaction<Unit, Unit> ShowFeedbackDirectionPickerInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowFeedbackTypePickerInteraction { get; } = new Interaction<Unit, Unit>();
        public Interaction<Unit, Unit> ShowFeedbackReasonPickerInteraction { get; } = new Interaction<Unit, Unit>();
        #endregion

        #region FeedbackSetData
        private ReactiveCommand<Unit, FeedbackSetDataModel> GetFeedbackSetDataCommand { get; }
        [ObservableAsProperty]
        public FeedbackSetDataModel FeedbackSetData { get; }

        [Reactive]
        public FeedbackDirection[] FeedbackDirectionList { get; set; }
        [Reactive]
        public FeedbackDirection FeedbackDirectionSelected { get; set; }

        [Reactive]
        public FeedbackType[] FeedbackTypeList { get; set; }
        [Reactive]
        public FeedbackType FeedbackTypeSelected { get; set; }

        [Reactive]
        public FeedbackReason[] FeedbackReasonList { get; set; }
        [Reactive]
        public FeedbackReason FeedbackReasonSelected { get; set; }
        #endregion

        /// <summary>
        /// Loads cars, then the feedback catalogue. forceUpdate is accepted but not read. Each
        /// awaited load command only wires its fetch into a property, so this does not wait for the
        /// network results.
        /// </summary>
        private async void ReloadContent(bool forceUpdate)
        {
            await LoadClientCarsCommand.Execute();
            await LoadFeedbackSetDataCommand.Execute();
        }

        /// <summary>
        /// RequestApi wraps the call under the key "GetCars". A failed response becomes null, which
        /// the load pipeline reports as an error state.
        /// </summary>
        async Task<CarInfoModel[]> GetClientCarsRequest()
        {
            var result = await RequestApi<CarInfoModel[]>(() => ClientApi.ClientCars(), "GetCars");
            if (result.IsSuccess)
                return result.Result;

            return null;
        }
        /// <summary>
        /// Same pattern as GetClientCarsRequest: null on failure, so
        /// FeedbackSetDataModelContentState switches to error.
        /// </summary>
        async Task<FeedbackSetDataModel> GetFeedbackSetDataRequest()
        {
            var result = await RequestApi<FeedbackSetDataModel>(() => ClientApi.GetFeedbackSetData(), "GetFeedbackSetData");
            if (result.IsSuccess)
                return result.Result;

            return null;
        }
        /// <summary>
        /// Dereferences all four selections without checks. SendMessageTask guarantees they are
        /// non-null before it executes this command. The result is returned whatever the success
        /// flag says.
        /// </summary>
        async Task<BaseResponse> SendMessageRequest()
        {
            var data = await RequestApi<BaseResponse>(() => ClientApi.SendMasterMessage(CarSelected.CarId, FeedbackDirectionSelected.DirectionId, FeedbackTypeSelected.TypeId, FeedbackReasonSelected.ReasonId, 4, MessageText.Value));
            return data.Result;
        }

        public ReactiveCommand<Unit, BaseResponse> SendMessageCommand { get; }
        public ReactiveCommand<Unit, Unit> SendMessageMainCommand { get; }
        public ReactiveCommand<Unit, Unit> LoadClientCarsCommand { get; }
        public ReactiveCommand<Unit, Unit> LoadFeedbackSetDataCommand { get; }

        public ReactiveCommand<Unit, Unit> ShowDilerPickerCommand { get; }
        public ReactiveCommand<Unit, Unit> ShowCarPickerCommand { get; }
        public ReactiveCommand<Unit, Unit> ShowFeedbackDirectionPickerCommand { get; }
        public ReactiveCommand<Unit, Unit> ShowFeedbackTypePickerCommand { get; }
        public ReactiveCommand<Unit, Unit> ShowFeedbackReasonPickerCommand { get; }

        public ValidatableObject<string> Diler { get; }
        public ValidatableObject<string> MessageText { get; }

        /// <summary>
        /// Validates in a fixed order: text, car, direction, type, reason. Only the first missing
        /// item sets Error, then it returns without sending.
        /// </summary>
        private async Task SendMessageTask()
        {
            MessageText.Validate();
            if (MessageText.IsValid == true)
            {
                if (CarSelected == null)
                {
                    Error = "Выберите автомобиль";
                    return;
                }
                if (FeedbackDirectionSelected == null)
                {
                    Error = "Выберите направление обращения";
                    return;
                }
                if (FeedbackTypeSelected == null)
                {
                    Error = "Выберите тип обращения";
                    return;
                }
                if (FeedbackReasonSelected == null)
                {
                    Error = "Выберите причину обращения";
                    return;
                }

                // SendMessageContentState becomes loaded for a non-null response and error for
                // null.
                var updating = SendMessageCommand.Execute().Do(x => SendMessageContentState.SetLoadedOrError(x != null));
                var result = await updating;

                if (result != null)
                {
                    // UserInfo is shown in preference to ErrorInfo. For example, with UserInfo
                    // "ok" and ErrorInfo "bad" the alert shows "ok", yet the page stays open
                    // because ErrorInfo is not empty.
                    var userInfo = "";
                    if (!string.IsNullOrEmpty(result.UserInfo))
                        userInfo = result.UserInfo;
                    else if (!string.IsNullOrEmpty(result.ErrorInfo))
                        userInfo = result.ErrorInfo;
                    if (!string.IsNullOrEmpty(userInfo))
                        await Alerts.Handle(new AlertArgs("", userInfo));
                    // Only an empty ErrorInfo counts as success. The message-list cache is cleared
                    // before leaving, so the list page fetches fresh data.
                    if (string.IsNullOrEmpty(result.ErrorInfo))
                    {
                        this.ApiService.ClearCache("GetMasterMessageList");
                        await Navigate.Handle("..");
                    }
                }
            }
        }

        public DealerNewMasterMessageViewModel()
        {
            ClientApi = Locator.Current.GetService<IClientApi>();

            CarListContentState = new ContentState(ContentState.ContentStateEnum.Default);
            FeedbackSetDataModelContentState = new ContentState(ContentState.ContentStateEnum.Default);
            SendMessageContentState = new ContentState(ContentState.ContentStateEnum.Default);

            // ReloadContentCommand is inherited; it is assigned here and is triggered by
            // IsAuthedObservable near the end of the constructor.
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);
            GetClientCarsCommand = ReactiveCommand.CreateFromTask(GetClientCarsRequest);
            GetFeedbackSetDataCommand = ReactiveCommand.CreateFromTask(GetFeedbackSetDataRequest);
            SendMessageCommand = ReactiveCommand.CreateFromTask(SendMessageRequest);
            SendMessageMainCommand = ReactiveCommand.CreateFromTask(SendMessageTask);
            // ToPropertyEx subscribes to the command's result and binds CarList to it. Each reload
            // rebinds CarList to the new execution.
            LoadClientCarsCommand = ReactiveCommand.Create(() =>
            {
                var updating = GetClientCarsCommand.Execute().Do(x => CarListContentState.SetLoadedOrError(x != null));
                updating.ToPropertyEx(this, vm => vm.CarList);
            });
            LoadFeedbackSetDataCommand = ReactiveCommand.Create(() =>
            {
                var updating = GetFeedbackSetDataCommand.Execute().Do(x => FeedbackSetDataModelContentState.SetLoadedOrError(x != null));
                updating.ToPropertyEx(this, vm => vm.FeedbackSetData);
            });
            // Marks the main content as loaded at once, so the screen mode depends only on
            // appearing and authorisation. The partial loads report through their own states.
            MainContentState.SetLoadedOrError(true);

            Diler = new ValidatableObject<string>(this);
            MessageText = new ValidatableObject<string>(this);
            MessageText.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Введите текст сообщения" });
            // Starts as empty text, so the not-empty rule fails until the user types something.
            MessageText.Value = "";

            // Mirrors each API command's executing flag into its section's IsBusy.
            GetClientCarsCommand.IsExecuting.Subscribe(x => CarListContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);
            GetFeedbackSetDataCommand.IsExecuting.Subscribe(x => FeedbackSetDataModelContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);
            SendMessageCommand.IsExecuting.Subscribe(x => SendMessageContentState.IsBusy = x).DisposeWith(SubscriptionDisposables);

            // Emits only while the page is appearing, so ScreenMode keeps its last value while
            // hidden. A busy main state takes precedence over not being authorised. Otherwise it
            // checks authorisation, then loaded, then error, and falls back to Default.
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable, MainContentState.StateObservable,
                                        (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state == ContentState.ContentStateEnum.Busy ? ScreenModeEnum.Busy :
                             !e.auth ? ScreenModeEnum.NotAuth :
                             e.state == ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Loaded :
                             e.state == ContentState.ContentStateEnum.Error ? ScreenModeEnum.Error :
                             ScreenModeEnum.Default)
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // Dealer selection happens on a separate page reached by route name. Diler itself is
            // filled from client info further down.
            ShowDilerPickerCommand = ReactiveCommand.CreateFromTask((async () =>
            {
                await Navigate.Handle("SearchDealerPage");
            }));

            // Each picker command just raises a Unit interaction. The view's handler shows the
            // picker and writes the choice back into the matching Selected property.
            ShowCarPickerCommand = ReactiveCommand.CreateFromObservable(() => ShowCarPickerInteraction.Handle(Unit.Default));
            ShowFeedbackDirectionPickerCommand = ReactiveCommand.CreateFromObservable(() => ShowFeedbackDirectionPickerInteraction.Handle(Unit.Default));
            ShowFeedbackReasonPickerCommand = ReactiveCommand.CreateFromObservable(() => ShowFeedbackReasonPickerInteraction.Handle(Unit.Default));
            ShowFeedbackTypePickerCommand = ReactiveCommand.CreateFromObservable(() => ShowFeedbackTypePickerInteraction.Handle(Unit.Default));

            // Auto-selects the first car whenever a list arrives. An empty array leaves
            // CarSelected as it was.
            this.WhenAnyValue(vm => vm.CarList)
                .Where(x => x != null)
                .Subscribe(x =>
                {
                    if (x.Length > 0)
                        CarSelected = x[0];
                })
                .DisposeWith(SubscriptionDisposables);

            // Only the direction list is taken from the catalogue here. A null or empty direction
            // list leaves the previous one in place. Type and reason lists are derived later from
            // the selections.
            this.WhenAnyValue(vm => vm.FeedbackSetData)
                .Where(x => x != null)
                .Subscribe(x =>
                {
                    if (x.FeedbackDirectionList != null && x.FeedbackDirectionList.Count() > 0)
                        FeedbackDirectionList = x.FeedbackDirectionList.ToArray();
                })
                .DisposeWith(SubscriptionDisposables);

            this.WhenAnyValue(vm => vm.FeedbackDirectionSelected)
                .Where(x => x != null)
                .Subscribe(x =>
                {
                    // Types are filtered by the chosen direction; the reason list is cleared so a
                    // reason from the previous direction can't stay offered. FeedbackTypeSelected
                    // and FeedbackReasonSelected are reset as well.
                    FeedbackTypeList = FeedbackSetData.FeedbackTypeList.Where(z => z.DirectionId == x.DirectionId).ToArray();
                    FeedbackReasonList = null;
                    FeedbackTypeSelected = null;
                    FeedbackReasonSelected = null;
                })
                .DisposeWith(SubscriptionDisposables);

            this.WhenAnyValue(vm => vm.FeedbackTypeSelected)
                .Where(x => x != null)
                .Subscribe(x =>
                {
                    // Reasons must match both the type's direction and its type id. For example,
                    // type {DirectionId 2, TypeId 5} keeps only reasons with DirectionId 2 and
                    // TypeId 5. The null reset made by a direction change is filtered out above,
                    // so it never reaches this filter.
                    FeedbackReasonList = FeedbackSetData.FeedbackReasonList.Where(z => z.DirectionId == x.DirectionId && z.TypeId == x.TypeId).ToArray();
                })
                .DisposeWith(SubscriptionDisposables);

            // A null client info clears the dealer text instead of leaving the previous dealer
            // shown.
            UserManager.ClientInfoObservable.Subscribe(x => Diler.Value = x != null ? x.PersonalDealerDescr : "").DisposeWith(SubscriptionDisposables);

            // Every true emission reloads all content, so a fresh login refetches cars and the
            // catalogue.
            IsAuthedObservable.Where(x => x).Select(_ => true).InvokeCommand(ReloadContentCommand);
            // Only the three API commands' exceptions are merged into the shared error handling.
            SetupErrorHandling(GetClientCarsCommand.ThrownExceptions
                      .Merge(GetFeedbackSetDataCommand.ThrownExceptions)
                      .Merge(SendMessageCommand.ThrownExceptions));
            SetupErrors();
        }
    }
}

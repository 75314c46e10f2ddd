/*
 * Loads the client's basket from the API and shows the part of it that belongs to the dealer in
 * DealerId. It fills a keyed cache of part item view models bound to the UI, and keeps the total
 * quantity and total price. Loading starts once the user is authorised and DealerId has been set
 * above -1, and the screen mode follows appearance, authorisation and content state. Placing an
 * order asks for confirmation, sends the comment, shows any returned message, and on success opens
 * the completion page with the basket. Exceptions from both commands go to the shared error
 * handling.
 */
using Ascetic.Validations;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.Resources;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Essentials;
using static SyroLix.Models.Interactions;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class OrderPageViewModel : BasePageViewModel
    {
        private readonly IClientApi ClientApi;

        private ReadOnlyObservableCollection<BasketPartItemViewModel> _partItemsList;

        [Reactive]
        public int DealerId { get; set; }

        public ReactiveCommand<Unit, Unit> CreateOrderCommand { get; }

        ReactiveCommand<Unit, BasketItemModel[]> GetBasketCommand { get; }

        public ReadOnlyObservableCollection<BasketPartItemViewModel> PartItemsList => _partItemsList;

        SourceCache<BasketPartItemViewModel, int> PartItemsSource { get; set; }

        [Reactive]
        public double PartsCount { get; set; }

        [Reactive]
        public double PartsPrice { get; set; }

        [Reactive]
        public BasketItemModel Basket { get; set; }

        public OrderPageViewModel()
        {
            ClientApi = Locator.Current.GetService<IClientApi>();

            // -1 means no dealer chosen yet; the reload trigger below only passes once DealerId is
            // greater than -1.
            DealerId = -1;

            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);

            GetBasketCommand = ReactiveCommand.CreateFromTask(GetBasketRequest);

            CreateOrderCommand = ReactiveCommand.CreateFromTask(CreateOrderTask);

            // While the basket request runs, the content state is busy, which the screen mode
            // pipeline turns into ScreenModeEnum.Busy.
            GetBasketCommand.IsExecuting
                .Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);

            Comment = new ValidatableObject<string>(this)
            {
                Value = ""
            };

            // Items are keyed by RowId, so items sharing a RowId collapse to one entry in the
            // list.
            PartItemsSource = new SourceCache<BasketPartItemViewModel, int>(x => x.RowId);
            // The changes are moved to the main thread before Bind because the bound collection is
            // read by the UI. DisposeMany disposes item view models when they are removed or
            // replaced.
            PartItemsSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _partItemsList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            Observable.CombineLatest(
                    IsAppearingObservable,
                    UserManager.IsAuthorisedObservable,
                    MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing: appearing, auth: auth, state: state)
                )
                .Where(x => x.appearing)
                .Select(e =>
                {
                    // Checks run in order: Busy wins over everything, then an unauthorised user
                    // gets NotAuth, then Loaded, then Error, and any other state gives Default.
                    // For example, state Error with auth false gives NotAuth.
                    return e.state != ContentStateEnum.Busy
                               ? e.auth
                                   ? e.state != ContentStateEnum.Loaded
                                         ? e.state != ContentStateEnum.Error
                                               ? ScreenModeEnum.Default
                                               : ScreenModeEnum.Error
                                         : ScreenModeEnum.Loaded
                                   : ScreenModeEnum.NotAuth
                               : ScreenModeEnum.Busy;
                })
                .ToPropertyEx(this, vm => vm.ScreenMode);

            // Fires again each time authorisation or DealerId changes while both conditions hold.
            // For example, setting DealerId from -1 to 5 while authorised reloads once, and a
            // later change to 7 reloads again.
            IsAuthedObservable
                .CombineLatest(
                    this.WhenAnyValue(vm => vm.DealerId),
                    (auth, id) => auth && id > -1
                )
                .Where(x => x)
                .Select(_ => true)
                .InvokeCommand(ReloadContentCommand);

            SetupErrorHandling(
                    GetBasketCommand.ThrownExceptions.Merge(CreateOrderCommand.ThrownExceptions)
            );

            SetupErrors();
        }

        private void ReloadContent(bool forceUpdate)
        {
            // The loaded or error state is set before filtering. A null result, meaning the
            // request failed, marks an error. A basket array with no entry for DealerId counts as
            // loaded but leaves the list and totals unchanged.
            GetBasketCommand.Execute()
                .Do(x => MainContentState.SetLoadedOrError(x != null)) 
                .Where(x => x != null)
                .Select(
                    x => x
                         .Where(it => it.DealerId == DealerId)
                         .FirstOrDefault()
                ).Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(
                    src =>
                    {
                        // Load replaces the whole cache contents rather than merging with the
                        // previous items.
                        PartItemsSource.Edit(
                            lst => lst.Load(
                                src.ItemList
                                    .Select(
                                        x => new BasketPartItemViewModel(x)))
                        );

                        // For items of 2 at price 10 and 1 at price 5, PartsCount is 3 and
                        // PartsPrice is 2*10 + 1*5 = 25.
                        this.PartsCount = src.ItemList
                                             .Sum(e => e.Qnt);

                        this.PartsPrice = src.ItemList
                                             .Select(e => e.Qnt * e.Price)
                                             .Sum();

                        this.Basket = src;
                    }
                ).DisposeWith(SubscriptionDisposables);

        }

        /// <summary>
        /// A failed response gives null instead of an exception, which ReloadContent reads as the
        /// error case.
        /// </summary>
        private async Task<BasketItemModel[]> GetBasketRequest()
        {
            ApiResponse<BasketItemModel[]> resp = await RequestApi<BasketItemModel[]>(() => ClientApi.GetBasket());

            if (resp.IsSuccess)
            {
                return resp.Result;
            }

            return null;
        }

        public ValidatableObject<string> Comment { get; }

        [Reactive]
        public bool IsSaving { get; set; }

        async Task CreateOrderTask()
        {
            // Waits for the user's answer; if it is false, nothing is sent and no state changes.
            bool resp = await Confirms.Handle(
                new ConfirmArgs(
                    "",
                    new LocalizedString(() => AppResources.FormPartsOrder_Popup_CreateNewOrder).Localized
                )
            );

            if (resp)
            {
                IsSaving = true;

                var orderResponse = await RequestApi<BaseResponse>(
                    () => ClientApi.CreateItemOrder(DealerId, Comment.Value)
                );

                IsSaving = false;

                if (orderResponse.IsSuccess && orderResponse.Result != null)
                {
                    string msg = "";
                    // ErrorInfo takes precedence over UserInfo, so at most one message is shown.
                    if (!string.IsNullOrEmpty(orderResponse.Result.ErrorInfo))
                    {
                        msg = orderResponse.Result.ErrorInfo;
                    }
                    else if (!string.IsNullOrEmpty(orderResponse.Result.UserInfo))
                    {
                        msg = orderResponse.Result.UserInfo;
                    }

                    if (!string.IsNullOrEmpty(msg))
                    {
                        await Alerts.Handle(new AlertArgs("", msg));
                    }

                    // Navigation depends only on ErrorInfo being empty, so a UserInfo message is
                    // shown and then the completion page opens.
                    if (string.IsNullOrEmpty(orderResponse.Result.ErrorInfo))
                    {
                        var resOrder = await Navigate.Handle("OrderCompletedPage");
                        // The navigation interaction returns the new page's view model, and the
                        // current basket is handed to it.
                        if (resOrder is OrderCompletedPageViewModel vm)
                        {
                            vm.Basket = this.Basket;
                        }
                    }
                }
            }
        }
    }
}

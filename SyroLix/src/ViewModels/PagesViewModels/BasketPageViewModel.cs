/*
 * View model for a basket page that loads basket items from the client API, shows them as
 * BasketItemViewModel entries with nested part rows, and lets the user select one entry, change
 * part quantities, remove parts, clear the basket and go to ordering for the selected entry's
 * DealerId. All list changes go through a SourceList that is bound on the main thread into
 * BasketItemsList. Other subscriptions on the same source auto-select a lone entry, recompute the
 * selected totals and drop entries whose Count reaches zero. Screen mode is derived from page
 * appearance, authorisation and content state, and a reload runs once the user is authorised while
 * the list is empty.
 */
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class BasketPageViewModel : BasePageViewModel
    {
        #region -- Commands --

        public ReactiveCommand<Unit, Unit> GotoOrderCommand { get; }

        /// <summary>
        /// Private because it is only run from ReloadContent. It yields null when the request
        /// fails, and its IsExecuting stream drives the busy flag.
        /// </summary>
        ReactiveCommand<Unit, BasketItemModel[]> GetBasketCommand { get; }

        public ReactiveCommand<BasketPartItemViewModel, Unit> RemovePartItemCommand { get; }

        public ReactiveCommand<Unit, Unit> ClearBasketCommand { get; }

        public ReactiveCommand<BasketItemViewModel, Unit> SelectItemCommand { get; }

        public ReactiveCommand<BasketPartItemViewModel, Unit> AddPartCountCommand { get; }

        public ReactiveCommand<BasketPartItemViewModel, Unit> SubPartCountCommand { get; }

        #endregion

        #region -- Public properties --

        /// <summary>
        /// Filled by Bind(out ...) in the constructor, which needs a field rather than a property.
        /// </summary>
        readonly ReadOnlyObservableCollection<BasketItemViewModel> _basketItemsList;
        public ReadOnlyObservableCollection<BasketItemViewModel> BasketItemsList => _basketItemsList;

        /// <summary>
        /// The single place the entries are added or removed. BasketItemsList only mirrors it.
        /// </summary>
        SourceList<BasketItemViewModel> BasketItemsSource { get; set; }

        [Reactive]
        public int SelectedItemsCount { get; set; }

        [Reactive]
        public double SumPrice { get; set; }

        #endregion

        #region -- Private helpers --

        readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        #endregion

        #region -- Overrides --

        public BasketPageViewModel()
        {

            // The flag is passed on to ReloadContent.
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);

            #region -- Setup Commands --

            GetBasketCommand = ReactiveCommand.CreateFromTask(GetBasketRequest);
            SelectItemCommand = ReactiveCommand.Create<BasketItemViewModel>(SelectItem);
            RemovePartItemCommand = ReactiveCommand.CreateFromTask<BasketPartItemViewModel>(RemovePartItemTask);
            ClearBasketCommand = ReactiveCommand.CreateFromTask(ClearBasketTask);
            GotoOrderCommand = ReactiveCommand.CreateFromTask(GotoOrder);

            AddPartCountCommand = ReactiveCommand.CreateFromTask<BasketPartItemViewModel>(async arg => await ChangePartCountTask(arg, true));
            SubPartCountCommand = ReactiveCommand.CreateFromTask<BasketPartItemViewModel>(async arg => await ChangePartCountTask(arg, false));

            // Sets busy to true while the basket request runs and back to false when it ends.
            GetBasketCommand.IsExecuting
                .Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);

            #endregion

            #region -- Bind items --

            BasketItemsSource = new SourceList<BasketItemViewModel>();

            // DisposeMany disposes each entry view model when it leaves the source and when the
            // subscription is torn down.
            BasketItemsSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _basketItemsList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // Fires whenever the count becomes exactly one, after a first load or after a removal
            // leaves one entry, and selects that lone entry so ordering needs no tap.
            BasketItemsSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .AsObservableList()
                .CountChanged
                .Where(x => x == 1)
                .Subscribe(x => BasketItemsList[0].IsSelected = true)
                .DisposeWith(SubscriptionDisposables);

            // AutoRefresh re-emits the whole collection when any entry's WasChanged changes, so
            // totals follow edits inside an entry and not only adds and removes.
            BasketItemsSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .AutoRefresh(l => l.WasChanged)
                .ToCollection()
                .Subscribe(lst =>
                    {
                        // Sum total selected
                        var selectedList = lst.Where(e => e.IsSelected).ToList();
                        // The summed Count is floored, so a total of 5.5 shows as 5. SumPrice
                        // covers selected entries only.
                        SelectedItemsCount = (int)Math.Floor(selectedList.Sum(it => it.Count));
                        SumPrice = selectedList.Sum(e => e.Price);

                        // Removing zero-count entries changes the source, which runs this handler
                        // again. On that pass nothing is left to remove, so it stops.
                        var forRemoveList = lst.Where(e => e.Count == 0).ToList();
                        if (forRemoveList.Count > 0)
                        {
                            BasketItemsSource.Edit(l => l.RemoveMany(forRemoveList));
                        }
                    })
                .DisposeWith(SubscriptionDisposables);

            #endregion 

            #region -- Bind screen state --

            // CombineLatest emits only after all three sources have produced a value, and results
            // are dropped while the page is not appearing. Busy wins over everything, then an
            // unauthorised user gets NotAuth, and other states map to Default. For example,
            // appearing, not authorised and Loaded gives NotAuth.
            Observable.CombineLatest(IsAppearingObservable,
                                UserManager.IsAuthorisedObservable,
                                MainContentState.StateObservable,
                                (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e =>
                        e.state == ContentStateEnum.Busy ? ScreenModeEnum.Busy :
                        e.auth ? e.state switch
                        {
                            ContentStateEnum.Loaded => ScreenModeEnum.Loaded,
                            ContentStateEnum.Error => ScreenModeEnum.Error,
                            _ => ScreenModeEnum.Default
                        } : ScreenModeEnum.NotAuth)
                .ToPropertyEx(this, vm => vm.ScreenMode);

            #endregion

            #region -- Update content when authorized --

            // Loads the basket when authorisation turns true and nothing is shown yet.
            IsAuthedObservable
                .Where(x => x && BasketItemsList.Count == 0)
                .Select(_ => true)
                .InvokeCommand(ReloadContentCommand);

            // Failures of the load and clear commands go to the shared error handling of the base
            // class.
            SetupErrorHandling(Observable.Merge(
                GetBasketCommand.ThrownExceptions,
                ClearBasketCommand.ThrownExceptions
                ));

            #endregion

            SetupErrors();

        }

        #endregion

        #region -- Private helpers --

        void ReloadContent(bool forceUpdate)
        {
            // The command runs when this chain is subscribed. Do marks content Loaded for a result
            // and Error for null, and the Where filter then drops the null.
            GetBasketCommand.Execute()
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(x => x != null)
                .Select(x => x.Select(it => new BasketItemViewModel(it)))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(src =>
                {
                    // Clear and AddRange inside one Edit reach subscribers as a single changeset,
                    // replacing the old entries in one step.
                    BasketItemsSource.Edit(lst =>
                    {
                        lst.Clear();
                        lst.AddRange(src);
                    });
                })
                .DisposeWith(SubscriptionDisposables);
        }

        async Task<BasketItemModel[]> GetBasketRequest()
        {
            // Any unsuccessful response becomes null, which ReloadContent turns into the Error
            // state.
            var response = await RequestApi<BasketItemModel[]>(() => ClientApi.GetBasket());
            if (response.IsSuccess)
            {
                return response.Result;
            }
            return null;
        }

        /// <summary>
        /// Keeps a single selection: every selected entry is cleared before the given one is
        /// selected.
        /// </summary>
        void SelectItem(BasketItemViewModel item)
        {
            foreach (var itemViewModel in BasketItemsList.Where(x => x.IsSelected))
            {
                itemViewModel.IsSelected = false;
            }

            item.IsSelected = true;
        }

        async Task ClearBasketTask()
        {
            // The confirm has an empty title, and nothing happens unless the user agrees.
            bool result = await Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => SyroLix.Resources.AppResources.FormPartsBasket_Popup_ClearBasket).Localized)); ;
            if (result)
            {
                MainContentState.SetBusy();
                // Passes null instead of a row id to clear the whole basket.
                var response = await RequestApi<BaseResponse>(() => ClientApi.DeleteItemFromBasket(null));

                // The state returns to loaded whatever the response was.
                MainContentState.SetLoadedOrError(true);

                // A non-empty ErrorInfo is shown and the local entries are kept. They are cleared
                // only when the server reports no error.
                if (response.IsSuccess && response.Result is not null)
                {
                    if (!string.IsNullOrEmpty(response.Result.ErrorInfo))
                    {
                        await Alerts.Handle(new AlertArgs("", response.Result.ErrorInfo));
                        return;
                    }

                    BasketItemsSource.Clear();
                }
            }
        }

        async Task RemovePartItemTask(BasketPartItemViewModel item)
        {
            // A null part is ignored.
            if (item == null || item is null)
            {
                return;
            }

            var result = await Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => SyroLix.Resources.AppResources.FormPartsBasket_Popup_DeleteItem).Localized)); ;
            if (result)
            {
                // Deletes the single part row by its RowId after the user confirms.
                var response = await RequestApi<BaseResponse>(() => ClientApi.DeleteItemFromBasket(item.RowId));

                if (response.IsSuccess && response.Result is not null)
                {
                    if (!string.IsNullOrEmpty(response.Result.ErrorInfo))
                    {
                        await Alerts.Handle(new AlertArgs("", response.Result.ErrorInfo));
                        return;
                    }

                    // Remove only
                    var root = BasketItemsList.Where(x => x.PartItemsList.Contains(item)).FirstOrDefault();
                    // The owning entry is found by searching each entry's PartItemsList. If none
                    // holds the part, nothing local changes.
                    if (root == null)
                    {
                        return;
                    }

                    root.RemoveFromList(item);

                    // Check same basket item to remove
                    await Task.Delay(300);
                    // After a 300 ms wait, if no entry still has parts, the whole source is
                    // emptied.
                    if (!BasketItemsList.Where(x => x.PartItemsList.Count > 0).Any())
                    {
                        BasketItemsSource.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// A true direction adds one and false subtracts one. IsSaving is raised for the whole
        /// operation and lowered at the end on every path that returns normally.
        /// </summary>
        async Task ChangePartCountTask(BasketPartItemViewModel item, bool direction)
        {
            item.IsSaving = true;
            // Going down from 1 routes to removal, with its confirmation, instead of sending a
            // quantity of 0.
            if (!direction && item.Qnt == 1)
            {
                await RemovePartItemTask(item);
            }
            else
            {
                var newQnt = item.Qnt;
                // The count only rises below 100, so Qnt 5 down gives 4 and Qnt 100 up stays 100.
                // That unchanged value is still sent to the server.
                if (!direction && item.Qnt >= 1)
                {
                    newQnt -= 1;
                }
                else if (direction && item.Qnt < 100)
                {
                    newQnt += 1;
                }

                var response = await RequestApi<BaseResponse>(() => ClientApi.ChangeBasket(item.RowId, newQnt));
                if (response.IsSuccess && response.Result is not null)
                {
                    if (!string.IsNullOrEmpty(response.Result.ErrorInfo))
                    {
                        await Alerts.Handle(new AlertArgs("", response.Result.ErrorInfo));
                    }
                    else
                    {
                        // The local quantity changes only after the server accepts it, and a zero
                        // is never written back.
                        if (newQnt != 0)
                        {
                            item.Qnt = newQnt;
                        }
                    }
                }
            }

            item.IsSaving = false;
        }

        async Task GotoOrder()
        {
            // Ordering uses the first selected entry. With none selected, the user is asked to
            // choose a dealer.
            var item = BasketItemsList.Where(x => x.IsSelected).FirstOrDefault();

            if (item is null)
            {
                await Alerts.Handle(new AlertArgs("", new LocalizedString(() => SyroLix.Resources.AppResources.FormPartsBasket_Popup_ChooseDealer).Localized));
                return;
            }

            // Builds a route with the dealer as a query value, for example OrderPage?DealerId=42.
            await Navigate.Handle($"OrderPage?{nameof(OrderPageViewModel.DealerId)}={item.DealerId}");
        }

        #endregion
    }
}

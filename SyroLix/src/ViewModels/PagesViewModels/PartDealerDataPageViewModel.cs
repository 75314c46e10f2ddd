/*
 * View model for a page that lists the dealers offering one part and lets the user pick a dealer,
 * add the part to the basket, open the basket or zoom an image. Once the user is authorised,
 * `PartItem` is set and the dealer cache is empty, `ReloadContentCommand` runs. It calls
 * `GetPartDataRequest` through `GetPartDataCommand` and loads the result into
 * `DealerPartDataSource`, which feeds both `DealerPartDataList` and `DealersCount`. `ScreenMode`
 * is recomputed while the page is appearing: Busy wins first, then NotAuth, then the loaded or
 * error state of `MainContentState`. `AddToBusket` needs a dealer chosen earlier through
 * `SelectItem`.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using SyroLix.Common;
using SyroLix.Common.RxHelpers;
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.Resources;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels.SparesAndAccessories;
using SyroLix.ViewModels.PopupsViewModels;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.Forms;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class PartDealerDataPageViewModel : BasePageViewModel
    {
        private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        /// <summary>
        /// Filled by `Bind(out ...)` in the constructor, so the exposed list always mirrors
        /// `DealerPartDataSource` on the main thread.
        /// </summary>
        private ReadOnlyObservableCollection<DealerPartDataModel> _dealerPartDataLst;

        [Reactive] public PartShortInfoItemViewModel PartItem { get; set; }

        /// <summary>
        /// Holds the single row whose `IsSelected` is true. It stays null until the user selects a
        /// row, and `AddToBusket` refuses to run while it is null.
        /// </summary>
        private DealerPartDataModel _selectedDealer { get; set; }

        /// <summary>
        /// Yields null instead of an array when the API reports failure, and `ReloadContent` turns
        /// that null into the error state.
        /// </summary>
        private ReactiveCommand<Unit, DealerPartDataModel[]> GetPartDataCommand { get; }

        public ReactiveCommand<Unit, Unit> AddToBusketCommand { get; }

        public ReactiveCommand<Unit, Unit> GotoToBusketCommand { get; }

        public ReactiveCommand<DealerPartDataModel, Unit> SelectItemCommand { get; }

        public ReactiveCommand<ImageSource, Unit> ZoomImageCommand { get; }

        [Reactive] public ContentState AddToBasketContentState { get; private set; }

        [Reactive] public bool IsAddedToBasket { get; set; }

        /// <summary>
        /// When this is zero, together with authorisation and a non-null `PartItem`, the
        /// constructor triggers a reload.
        /// </summary>
        [ObservableAsProperty] public int DealersCount { get; }

        public ReadOnlyObservableCollection<DealerPartDataModel> DealerPartDataList => _dealerPartDataLst;

        /// <summary>
        /// Keyed by `RowNumber`, so rows in one response that share a `RowNumber` collapse into the
        /// last one added.
        /// </summary>
        private SourceCache<DealerPartDataModel, int> DealerPartDataSource { get; set; }

        public PartDealerDataPageViewModel ()
        {
            // Kept separate from `MainContentState` so a basket request shows busy only on its own
            // control, not on the whole page.
            AddToBasketContentState = new ContentState(ContentState.ContentStateEnum.Default);

            ReloadContentCommand = ReactiveCommand.Create< bool > (ReloadContent);

            GetPartDataCommand =
                ReactiveCommand.CreateFromTask< DealerPartDataModel[] > (GetPartDataRequest);

            SelectItemCommand = ReactiveCommand.Create< DealerPartDataModel > (SelectItem);

            AddToBusketCommand = ReactiveCommand.CreateFromTask (AddToBusket);

            GotoToBusketCommand = ReactiveCommand.CreateFromTask (GotoToBasket);

            ZoomImageCommand = ReactiveCommand.CreateFromTask<ImageSource>(ZoomImage);

            // Contents State Observables
            GetPartDataCommand.IsExecuting.Subscribe (x => MainContentState.IsBusy = x)
                              .DisposeWith (SubscriptionDisposables);

            // `IsExecuting` is true for the whole span of `AddToBusket`, including the alert
            // awaits.
            AddToBusketCommand.IsExecuting.Subscribe (x => AddToBasketContentState.IsBusy = x)
                              .DisposeWith (SubscriptionDisposables);

            // Dealer part data observables
            DealerPartDataSource = new SourceCache<DealerPartDataModel, int> (x => x.RowNumber);

            // Changes are moved to the main thread before binding because the bound list is read
            // by the UI. `DisposeMany` disposes rows as they leave the cache.
            DealerPartDataSource.Connect ()
                                .ObserveOn (RxApp.MainThreadScheduler)
                                .Bind (out _dealerPartDataLst)
                                .DisposeMany ()
                                .Subscribe ()
                                .DisposeWith (SubscriptionDisposables);

            // The count drives the reload condition set up below, so an empty result keeps the
            // condition true while the other inputs hold.
            DealerPartDataSource.Connect ()
                                .ObserveOn (RxApp.MainThreadScheduler).AsObservableCache ().CountChanged
                                .ToPropertyEx (this, vm => vm.DealersCount);

            // Page screen mode
            IsAppearingObservable.CombineLatest (UserManager.IsAuthorisedObservable,
                                                 MainContentState.StateObservable,
                                                 (appearing, auth, state) => (appearing, auth, state))
                                 .Where (x => x.appearing)
                                 .Select (e => e.state == ContentState.ContentStateEnum.Busy
                                               ? ScreenModeEnum.Busy
                                               : !e.auth
                                                   ? ScreenModeEnum.NotAuth
                                                   : e.state == ContentState.ContentStateEnum.Loaded
                                                       ? ScreenModeEnum.Loaded
                                                       : e.state == ContentState.ContentStateEnum.Error
                                                           ? ScreenModeEnum.Error
                                                           : ScreenModeEnum.Default)
                                 .ToPropertyEx (this, vm => vm.ScreenMode);

            // Request condition observables
            IsAuthedObservable.CombineLatest (this.WhenAnyValue (vm => vm.PartItem),
                                              this.WhenAnyValue (vm => vm.DealersCount),
                                              (auth, part, count) => auth
                                                                  && part != null
                                                                  && count == 0)
                              .Where (x => x)
                              .Select (_ => true)
                              .InvokeCommand (ReloadContentCommand);

            // Exceptions handling
            SetupErrorHandling (GetPartDataCommand.ThrownExceptions
                                                  .Merge (AddToBusketCommand.ThrownExceptions));

            SetupErrors ();
        }

        /// <summary>
        /// Executes the fetch and records loaded or error in `MainContentState` by whether the
        /// array is non-null. A null array stops there and leaves the current rows untouched. A
        /// non-null array replaces the cache contents via `Load` on the main thread. Each call adds
        /// another subscription to `SubscriptionDisposables`.
        /// </summary>
        private void ReloadContent (bool forceUpdate)
        {
            GetPartDataCommand.Execute ()
                              .Do (x => MainContentState.SetLoadedOrError (x != null))
                              .Where (x => x != null)
                              .ObserveOn (RxApp.MainThreadScheduler)
                              .Subscribe (src => DealerPartDataSource.Edit (lst => lst.Load (src)))
                              .DisposeWith (SubscriptionDisposables);
        }

        /// <summary>
        /// Relies on `PartItem` being non-null, which the reload condition checks before this runs.
        /// </summary>
        private async Task<DealerPartDataModel[]> GetPartDataRequest ()
        {
            var apiResponse = await RequestApi<DealerPartDataModel[]> (() =>  ClientApi.GetPartDealerData(PartItem.Item));

            return apiResponse.IsSuccess
                       ? apiResponse.Result
                       : null;
        }
        
        /// <summary>
        /// Clears the flag on the previous choice before setting it on the new one. For example,
        /// selecting A and then B leaves A false and B true. Selecting A twice leaves A selected.
        /// </summary>
        private void SelectItem (DealerPartDataModel model)
        {
            if (_selectedDealer != null) 
                _selectedDealer.IsSelected = false;

            _selectedDealer = model;

            _selectedDealer.IsSelected = true;

        }
        
        private async Task AddToBusket ()
        {
            // With no dealer chosen, the user gets a localized prompt with an empty title and no
            // request is sent.
            if (_selectedDealer == null)
            {
                await Alerts.Handle (
                                     new AlertArgs (
                                                    "",
                                                    new LocalizedString (() => AppResources.Common_Popup_SelectDealer).Localized));

                return;
            }

            var response = await RequestApi<BaseResponse> (() => ClientApi.AddItemToBasket(_selectedDealer.DealerId, PartItem.Item));
            // The button state is marked loaded whatever the response turns out to be.
            AddToBasketContentState.SetLoadedOrError(true);

            // Only a successful, non-null result is considered. A non-empty `ErrorInfo` from the
            // server is shown as an alert and leaves `IsAddedToBasket` unchanged.
            if (response.IsSuccess && response.Result != null)
            {
                if (!string.IsNullOrEmpty(response.Result.ErrorInfo))
                {
                    await Alerts.Handle(new AlertArgs("",response.Result.ErrorInfo));
                    return;
                }

                // Reset to false by `GotoToBasket`.
                IsAddedToBasket = true;
            }
        }

        private async Task GotoToBasket ()
        {
            // The flag is cleared only after the navigation handler completes.
            await Navigate.Handle ("BasketPage");
            IsAddedToBasket = false;
        }
        
        /// <summary>
        /// Opens the zoom popup, and the handler's setup delegate hands the tapped image to the
        /// popup's `ImageSrc`.
        /// </summary>
        private async Task ZoomImage (ImageSource image) =>
            await Popup<PhotoZoomPopupViewModel>.Interaction
                                                .Handle (vm => vm.ImageSrc = image);
    }
}

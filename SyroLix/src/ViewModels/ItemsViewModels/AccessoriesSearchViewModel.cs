/*
 * Runs a paged accessory search. FindCommand decides whether a request is worth making, then runs
 * GetAccessoriesCommand, whose task works out the page number from the last header and calls the
 * client API with the vendor and name filters and the "for my car" flag. A non-null result either
 * replaces the cached rows (new search) or merges them by row number (next page). The cache is
 * bound on the main thread to PartNumberList for the view. While a request runs, the content state
 * is busy and FindCommand is disabled, and ChangeLayoutCommand switches between a one-column list
 * and a two-column grid with matching cell templates.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ascetic.Validations;
using SyroLix.Common.RxHelpers;
using SyroLix.Helpers;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.ItemsViewModels.SparesAndAccessories;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Refit;
using Splat;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class AccessoriesSearchViewModel : BaseViewModel
    {
        #region -- private variables --

        private readonly IClientApi ClientApi;

        // View Models:
        private ReadOnlyObservableCollection<PartShortInfoItemViewModel> _partNumberList;

        // Caches:
        private SourceCache<PartShortInfoItemViewModel, int> PartNumbersSource { get; set; }

        #endregion

        #region -- public properties --

        //View Models:
        public ReadOnlyObservableCollection<PartShortInfoItemViewModel> PartNumberList => _partNumberList;

        // Properties:
        [Reactive] public ContentState AccessoriesContentState { get; set; }

        // Commands:
        public ReactiveCommand<Unit, Unit> CheckForMyCarCommand { get; }
        public ReactiveCommand<bool, Unit> FindCommand { get; set; }
        private ReactiveCommand<bool, PartInfoListModel> GetAccessoriesCommand { get; }
        public ReactiveCommand<string, Unit> ChangeLayoutCommand { get; }

        //Validations:
        public ValidatableObject<string> SearchByName { get; }
        public ValidatableObject<string> SearchByVendor { get; }

        // Fields:
        [Reactive] public bool IsForMyCar { get; set; }
        [Reactive] public bool IsFilterExpand { get; set; }
        [Reactive] public PartNumberHeaderModel PartNumberHeader { get; set; }
        [Reactive] public bool IsLastPage { get; set; }
        [Reactive] public ItemsLayout LayoutType { get; set; }
        [Reactive] public DataTemplate LayoutTemplate { get; set; }

        #endregion

        #region -- Constructor --

        public AccessoriesSearchViewModel()
        {
            ClientApi = Locator.Current.GetService<IClientApi>();
            AccessoriesContentState = new ContentState(ContentState.ContentStateEnum.Default);
            IsForMyCar = true;
            IsFilterExpand = true;
            PartNumberHeader = new PartNumberHeaderModel();
            // Starting as true makes a paging call (isNewSearch false) before any search return
            // early in LoadAccessoriesContent, so only a new search can fetch the first page.
            IsLastPage = true;
            LayoutType = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 20 };
            LayoutTemplate = new DataTemplate(typeof(Views.Cells.AccessoriesSearchListItemView));

            CheckForMyCarCommand = ReactiveCommand.Create(() => { IsForMyCar = !IsForMyCar; });

            // Requests:
            GetAccessoriesCommand = ReactiveCommand.CreateFromTask<bool, PartInfoListModel>(GetAccessoriesRequest);

            // Layout:
            ChangeLayoutCommand = ReactiveCommand.Create<string>(arg =>
            {
                // "1" selects the vertical list and "2" the two-column grid; any other string
                // leaves both the layout and the template unchanged.
                if (arg == "1")
                {
                    LayoutType = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 20 };
                    LayoutTemplate = new DataTemplate(typeof(Views.Cells.AccessoriesSearchListItemView));
                }
                else if (arg == "2")
                {
                    LayoutType = new GridItemsLayout(2, ItemsLayoutOrientation.Vertical) { VerticalItemSpacing = 20, HorizontalItemSpacing = 10 };
                    LayoutTemplate = new DataTemplate(typeof(Views.Cells.AccessoriesSearchGridItemView));
                }
            });

            // Handles:
            GetAccessoriesCommand.IsExecuting.Subscribe(x => AccessoriesContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);
            // Negating IsExecuting disables FindCommand while a request is in flight, so a new
            // search and a page load cannot overlap; the result is observed on the main thread
            // because it drives the button state.
            var canExec = GetAccessoriesCommand.IsExecuting.Select(x => !x).ObserveOn(RxApp.MainThreadScheduler);
            FindCommand = ReactiveCommand.Create<bool>(LoadAccessoriesContent, canExec);

            // Validations:
            SearchByName = new ValidatableObject<string>(this);
            SearchByVendor = new ValidatableObject<string>(this);

            // Cashes:
            PartNumbersSource = new SourceCache<PartShortInfoItemViewModel, int>(x => x.RowNumber);

            // Keyed by RowNumber, so when a later page is merged, a row whose RowNumber is already
            // present is updated in place rather than added twice.
            PartNumbersSource
                 .Connect()
                 .ObserveOn(RxApp.MainThreadScheduler)
                 .Bind(out _partNumberList)
                 .DisposeMany()
                 .Subscribe()
                 .DisposeWith(SubscriptionDisposables);

            // Error handling:
            SetupErrorHandling(GetAccessoriesCommand.ThrownExceptions);
            SetupErrors();
        }

        #endregion

        #region -- Private helpers --

        private void LoadAccessoriesContent(bool isNewSearch)
        {
            if (isNewSearch == false)
            {
                // Paging is skipped when there is no header to continue from or the last page has
                // already been reached; a new search always proceeds.
                if (PartNumberHeader == null || IsLastPage) { return; }
            }
            // Subscribing here is what starts the command. The content state is set from whether a
            // model came back. Null results, such as a failed request, are filtered out before the
            // list is touched.
            GetAccessoriesCommand.Execute(isNewSearch)
                .Do(x => AccessoriesContentState.SetLoadedOrError(x != null))
                .Where(model => model is {})
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x => _updateList(x, isNewSearch))
                .DisposeWith(SubscriptionDisposables);
        }

        private void _updateList(PartInfoListModel list, bool isNewSearch)
        {
            IsFilterExpand = false;
            PartNumberHeader = list.PartNumberHeader;
            PartNumbersSource.Edit(
                lst =>
                {
                    var newPartNumbers = list.PartNumberShortInfo.Select(x => new PartShortInfoItemViewModel(x));
                    if (isNewSearch)
                        lst.Load(newPartNumbers);
                    else
                        lst.AddOrUpdate(newPartNumbers);
                }
            );
            // The header is replaced on every result, so this compares the page just received with
            // the total: PageNumber 3 of PagesCount 3 gives true and stops further paging.
            IsLastPage = PartNumberHeader.PageNumber >= PartNumberHeader.PagesCount;
        }

        private async Task<PartInfoListModel> GetAccessoriesRequest(bool isNewSearch)
        {
            // A new search always asks for page 1. Paging asks for the header's page plus one, so
            // a header at page 2 gives 3. With no header it falls back to 1.
            var page = isNewSearch == true ? 1
                : PartNumberHeader != null ? PartNumberHeader.PageNumber + 1 : 1;

            var requestRes = await RequestApi<PartInfoListModel>(
                () => ClientApi.GetPartInfoList(
                    SearchByVendor.Value, SearchByName.Value, 2,
                    IsForMyCar, page, 1),
                null, false, 3);
            // On failure this returns null, which LoadAccessoriesContent reports as an error state
            // and then drops.
            return (requestRes.IsSuccess) ? requestRes.Result : default;
        }

        #endregion
    }
}

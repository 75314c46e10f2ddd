/*
 * Runs a paged spare-parts search and keeps the results in a list the view can bind to.
 * FindCommand takes a flag that says whether this is a new search or the next page.
 * LoadSparesContent checks that flag, runs GetSparesCommand, which builds the page number and
 * calls ClientApi, and then _updateList merges the reply into PartNumbersSource, which feeds
 * PartNumberList. While a request is running, the busy state is set and FindCommand is disabled.
 * Exceptions from the request go to the shared error handling.
 */
using Acr.UserDialogs;
using Ascetic.Validations;
using SyroLix.Common.RxHelpers;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.ItemsViewModels.SparesAndAccessories;
using SyroLix.ViewModels.PagesViewModels;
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

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class SparesSearchViewModel : BaseViewModel
    {
        private readonly IClientApi ClientApi;

        private ReadOnlyObservableCollection<PartShortInfoItemViewModel> _partNumberList;
        public ReadOnlyObservableCollection<PartShortInfoItemViewModel> PartNumberList => _partNumberList;

        [Reactive]
        public ContentState SparesContentState { get; set; }

        public ReactiveCommand<Unit, Unit> CheckForMyCarCommand { get; }

        public ReactiveCommand<bool, Unit> FindCommand { get; set; }
        private ReactiveCommand<bool, PartInfoListModel> GetSparesCommand { get; }
        public ReactiveCommand<PartShortInfoItemViewModel, Unit> ShowDealerPartInfoCommand { get; set; }

        public ValidatableObject<string> SearchByName { get; }
        public ValidatableObject<string> SearchByVendor { get; }

        [Reactive]
        public bool IsForMyCar { get; set; }

        [Reactive]
        public bool IsFilterExpand { get; set; }

        [Reactive]
        public PartNumberHeaderModel PartNumberHeader { get; set; }

        [Reactive]
        public bool IsLastPage { get; set; }

        /// <summary>
        /// Entries are keyed by RowNumber, so an item from a later page that has an existing
        /// RowNumber replaces that entry instead of being added twice.
        /// </summary>
        private SourceCache<PartShortInfoItemViewModel, int> PartNumbersSource { get; set; }

        public SparesSearchViewModel()
        {
            ClientApi = Locator.Current.GetService<IClientApi>();

            SparesContentState = new ContentState(ContentState.ContentStateEnum.Default);

            IsForMyCar = true;
            IsFilterExpand = true;
            IsLastPage = true;

            // Only flips the flag; the new value is read by the next request.
            CheckForMyCarCommand = ReactiveCommand.Create(() => { IsForMyCar = !IsForMyCar; });

            GetSparesCommand = ReactiveCommand.CreateFromTask<bool, PartInfoListModel>(GetSparesRequest);

            ShowDealerPartInfoCommand = ReactiveCommand.CreateFromTask<PartShortInfoItemViewModel>(ShowDealerPartInfo);

            // Shows the busy state for the whole time a request is running.
            GetSparesCommand.IsExecuting.Subscribe(x => SparesContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);

            // Disables FindCommand while a request runs, so a scroll can't start a second page
            // load at the same time.
            var canFindExecute = GetSparesCommand.IsExecuting.Select(x => !x)
                .ObserveOn(RxApp.MainThreadScheduler);

            FindCommand = ReactiveCommand.Create<bool>(LoadSparesContent, canFindExecute);

            SearchByName = new ValidatableObject<string>(this);
            SearchByVendor = new ValidatableObject<string>(this);

            PartNumbersSource = new SourceCache<PartShortInfoItemViewModel, int>(x => x.RowNumber);

            // Cache changes are moved to the UI thread and mirrored into _partNumberList;
            // DisposeMany disposes items when they leave the cache.
            PartNumbersSource.Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _partNumberList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            SetupErrorHandling(Observable.Merge(GetSparesCommand.ThrownExceptions));
            SetupErrors();
        }

        private void LoadSparesContent(bool isNewSearch)
        {
            if (!isNewSearch)
            {
                // Paging is skipped until a search has returned a header, and after the last page.
                // IsLastPage starts as true, so paging before the first search does nothing.
                if (PartNumberHeader == null || IsLastPage)
                    return;
            }

            // A null result means the request failed: it sets the error state and skips the list
            // update.
            GetSparesCommand
                .Execute(isNewSearch)
                .Do(x => SparesContentState.SetLoadedOrError(x != null))
                .Where(model => model != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x => _updateList(x, isNewSearch))
                .DisposeWith(SubscriptionDisposables);
        }

        private void _updateList(PartInfoListModel list, bool isNewSearch)
        {

            IsFilterExpand = false;
            PartNumberHeader = list.PartNumberHeader;
            PartNumbersSource.Edit(lst =>
            {
                var listItems = list
                    .PartNumberShortInfo
                    .Select(x => new PartShortInfoItemViewModel(x));

                // A new search replaces the whole cache through Load; a next page merges into what
                // is already there.
                if (isNewSearch)
                    lst.Load(listItems);
                else lst.AddOrUpdate(listItems);
            });

            // Example: PageNumber 2 of PagesCount 3 gives false, so one more page can be loaded;
            // page 3 of 3 gives true.
            IsLastPage = PartNumberHeader.PageNumber >= PartNumberHeader.PagesCount;
        }

        private async Task<PartInfoListModel> GetSparesRequest(bool isNewSearch)
        {
            // Example: next page with header PageNumber 2 asks for page 3; a new search, or no
            // header yet, asks for page 1.
            var page = isNewSearch ? 1 : PartNumberHeader != null ? PartNumberHeader.PageNumber + 1 : 1;

            var response = await RequestApi<PartInfoListModel>(
                    () => ClientApi.GetPartInfoList(SearchByVendor.Value, SearchByName.Value, 3, IsForMyCar, page)
                    );

            // A failed response becomes null, which LoadSparesContent reads as an error.
            return response.IsSuccess ? response.Result : null;
        }

        public async Task ShowDealerPartInfo(PartShortInfoItemViewModel model)
        {
            // The Navigate interaction returns the opened page's view model; PartItem is set only
            // if it is a PartDealerDataPageViewModel.
            var page = await Navigate.Handle("PartDealerDataPage");

            if (page is PartDealerDataPageViewModel vm)
                vm.PartItem = model;
        }
    }
}

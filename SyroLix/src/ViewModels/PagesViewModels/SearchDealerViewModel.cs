/*
 * Loads a dealer list from the client API and shows it filtered by free text and sorted by city,
 * with the first dealer of each city flagged as a header. It also lets the user switch to another
 * dealer after confirming. A reload runs GetDealersCommand, whose result marks the content loaded
 * or errored and replaces the keyed cache. The cache pipeline then applies the throttled filter
 * and the sort, binds to DealersList and recomputes the header flags. ScreenMode is derived from
 * page appearance, authorisation and content state, and the busy flag follows both commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Rest.Api;
using SyroLix.Resources;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class SearchDealerViewModel : BasePageViewModel
    {
        /// <summary>
        /// Resolved once from the Splat locator when the view model is built and used by both the
        /// list request and the dealer change request.
        /// </summary>
        private readonly IClientApi ClientApi = Locator.Current.GetService<IClientApi>();

        /// <summary>
        /// The argument is the forceUpdate flag handed on to RequestApi, and the result is null
        /// when the request fails.
        /// </summary>
        ReactiveCommand<bool, DealerShortInfoModel[]> GetDealersCommand { get; }

        public ReactiveCommand<int, Unit> SelectDealerCommand { get; }

        private ReadOnlyObservableCollection<DealerShortInfoItemViewModel> _dealersList;
        public ReadOnlyObservableCollection<DealerShortInfoItemViewModel> DealersList => _dealersList;

        /// <summary>
        /// Keyed by DealerPointId, so models that share an id end up as a single entry.
        /// </summary>
        private SourceCache<DealerShortInfoItemViewModel, int> _dealersSource { get; set; }

        [Reactive]
        public string FilterString { get; set; }
        /// <summary>
        /// Distinct city names from the last load, in first-seen order; the subscriber below uses
        /// them to choose header rows.
        /// </summary>
        private List<string> _cities = new List<string>();

        public SearchDealerViewModel()
        {
            ReloadContentCommand = ReactiveCommand.Create<bool>(LoadDealersContent);
            GetDealersCommand = ReactiveCommand.CreateFromTask<bool,DealerShortInfoModel[]>(GetDealersRequest);

            SelectDealerCommand = ReactiveCommand.CreateFromTask<int>(SelectDealerTask);

            // IsBusy stays true while either command runs, and DistinctUntilChanged drops repeated
            // values so the state is only written on a real change.
            Observable.CombineLatest(GetDealersCommand.IsExecuting, SelectDealerCommand.IsExecuting, (e1, e2) => e1 || e2)
                      .DistinctUntilChanged()
                      .Subscribe(x =>
                      {
                          MainContentState.IsBusy = x;
                      })
                      .DisposeWith(SubscriptionDisposables);

            _dealersSource = new SourceCache<DealerShortInfoItemViewModel, int>(x => x.DealerPointId);

            // A new predicate is produced only after FilterString has been quiet for 500 ms, and
            // the Filter operator then re-evaluates every cached item against it.
            var filter = this.WhenValueChanged(vm => vm.FilterString)
                                .Throttle(TimeSpan.FromMilliseconds(500), RxApp.MainThreadScheduler)
                                .Select(FilterPredicate);

            _dealersSource.Connect()
                          .Filter(filter)
                          .Sort(SortExpressionComparer<DealerShortInfoItemViewModel>.Ascending(a=>a.City))
                          .ObserveOn(RxApp.MainThreadScheduler)
                          .Bind(out _dealersList)
                          .DisposeMany()
                          .Subscribe(changes =>
                          {
                              // Clears every header flag first, because a new filter may have
                              // hidden the row that was previously first in its city; ToList is
                              // what forces the side-effecting Select to run.
                              _dealersList.Where(x => x.IsHeader).Select(x => x.IsHeader = false).ToList();

                              // The list is sorted by city, so each city's rows are contiguous:
                              // for [A1, A2, B1] the loop flags A1 and B1 as headers. Cities with
                              // no visible rows are skipped.
                              _cities.ForEach(city =>
                              {
                                  var found = _dealersList.Where(x => x.City == city).FirstOrDefault();
                                  if (found != null)
                                  {
                                      found.IsHeader = true;
                                  }
                              });
                          })
                          .DisposeWith(SubscriptionDisposables);


            // CombineLatest waits for all three sources to emit, and emissions while the page is
            // not appearing are dropped, so ScreenMode keeps its last value while the page is
            // hidden.
            IsAppearingObservable.CombineLatest(
                                                             UserManager.IsAuthorisedObservable,
                                                             MainContentState.StateObservable,
                                                             (appearing, auth, state) => (appearing, auth, state))
                                              .Where(x => x.appearing)
                                              .Select(e =>
                                              {
                                                  // Busy is checked before authorisation, so a running
                                                  // request shows as busy even for a signed-out user.
                                                  if (e.state == ContentStateEnum.Busy)
                                                  {
                                                      return ScreenModeEnum.Busy;
                                                  }
                                                  if (!e.auth)
                                                  {
                                                      return ScreenModeEnum.NotAuth;
                                                  }
                                                  if (e.state == ContentStateEnum.Loaded)
                                                  {
                                                      return ScreenModeEnum.Loaded;
                                                  }
                                                  if (e.state == ContentStateEnum.Error)
                                                  {
                                                      return ScreenModeEnum.Error;
                                                  }
                                                  return ScreenModeEnum.Default;
                                              })
                                              .ToPropertyEx(this, vm => vm.ScreenMode);

            // Each time the authorised stream emits true, the list reloads with forceUpdate false.
            IsAuthedObservable.Where(x => x).Select(_ => false).InvokeCommand(ReloadContentCommand);

            SetupErrorHandling(LoginCommand.ThrownExceptions.Merge(GetDealersCommand.ThrownExceptions));
            SetupErrors();
        }


        void LoadDealersContent(bool forceUpdate)
        {
            // Subscribing here is what runs the command. A null result sets the error state and is
            // filtered out, so the previous list stays in place.
            GetDealersCommand.Execute(forceUpdate)
                .Do(x => MainContentState.SetLoadedOrError(x != null))
                .Where(x => x != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Select(models => models.Select(m => new DealerShortInfoItemViewModel(m)))
                .Subscribe(src =>
                {
                    // The cities are set before the cache is edited, so the header pass triggered
                    // by the load sees the new city set.
                    _cities = src.GroupBy(x => x.City).Select(x => x.Key).ToList();

                    _dealersSource.Edit(lst => lst.Load(src));
                })
                .DisposeWith(SubscriptionDisposables);
        }

        private async Task<DealerShortInfoModel[]> GetDealersRequest(bool forceUpdate)
        {
            // The request is identified by the name "GetDealersList" and the forceUpdate flag is
            // passed through; any unsuccessful result becomes null.
            var requestResult = await RequestApi<DealerShortInfoModel[]>(() => ClientApi.GetDealerList(), "GetDealersList", forceUpdate);
            if (requestResult.IsSuccess)
            {
                return requestResult.Result;
            }
            return null;
        }


        Func<DealerShortInfoItemViewModel, bool> FilterPredicate(string text)
        {
            // A null or empty filter text matches every dealer.
            if (string.IsNullOrEmpty(text))
            {
                return (obj) => true;
            }
            var ftext = text.ToUpper();
            // Matching is case-insensitive because both sides are upper-cased, and a hit in any of
            // the four fields is enough: "mos" becomes "MOS" and matches a city "Moscow".
            return (obj) => (obj.City.ToUpper().Contains(ftext) || obj.Address.ToUpper().Contains(ftext) || obj.Descr.ToUpper().Contains(ftext) || obj.DealerCode.ToUpper().Contains(ftext));
        }



        async Task SelectDealerTask(int dealerPointId)
        {
            // Waits for the user's answer, and a false answer skips the request entirely.
            var confirmed = await Interactions.Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => AppResources.FormContacts_Popup_ChangeDealer).Localized));

            if (confirmed)
            {
                var requestResult = await RequestApi<BaseResponse>(() => ClientApi.ChangeDealer(dealerPointId));

                if (requestResult.IsSuccess)
                {
                    string errorText = "";
                    // UserInfo takes priority over ErrorInfo, so at most one alert is shown, and
                    // the change still proceeds after it even though text is present.
                    if (!string.IsNullOrEmpty(requestResult.Result.UserInfo))
                    {
                        errorText = requestResult.Result.UserInfo;
                    }
                    else if (!string.IsNullOrEmpty(requestResult.Result.ErrorInfo))
                    {
                        errorText = requestResult.Result.ErrorInfo;
                    }

                    if (!string.IsNullOrEmpty(errorText))
                    {
                        await Interactions.Alerts.Handle(new AlertArgs("", errorText));
                    }

                    
                    // Cached responses that depend on the current dealer are dropped, so later
                    // screens fetch them again for the new dealer.
                    ApiService.ClearCache("GetDealerContacts");
                    ApiService.ClearCache("GetLatestNews&mode=2");
                    ApiService.ClearCache(string.Format(Constants.TEMPLATE_GET_ALL_NEWS, (int)NewsMode.Dealer));
                    ApiService.ClearCache("GetDealerActions");
                    //Клиент изменил дилерский центр
                    UserManager.UpdateClientInfo(null);

                    // Goes back one level after a successful change, and the return skips the
                    // Loaded reset below.
                    await Interactions.Navigate.Handle("..");
                    return;
                }
            }
            // Declining or a failed change stays here. The busy state set while the command ran
            // is not cleared when it ends, so Loaded shows the list again.
            MainContentState.SetState(ContentStateEnum.Loaded);
        }
    }
}

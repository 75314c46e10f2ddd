/*
 * Shows the signed-in client's cars one at a time and lets the user step through them, change a
 * licence plate, delete a car or open its survey. ReloadContent runs the fetch command and wraps
 * each returned model in an item view model that carries the delete, survey and plate commands. It
 * loads those items into a keyed cache, which is bound to CarList on the main thread. The plate
 * and delete actions open a popup, act when the popup closes, and show the server's message
 * through Alerts. FirstCar and CurrentCarPosition track the displayed car and are reset on every
 * load.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DynamicData;
using SyroLix.Common.RxHelpers;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using static SyroLix.Models.Interactions;
using SyroLix.Helpers;
using SyroLix.ViewModels.ItemsViewModels;
using SyroLix.ViewModels.PopupsViewModels;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class MyCarPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Assigned only by the Bind call in the constructor, so it follows CarsSource's contents
        /// on the main thread; the popup and navigation handlers look cars up here by CarId.
        /// </summary>
        private readonly ReadOnlyObservableCollection<CarInfoItemViewModel> _carList;
        public ReadOnlyObservableCollection<CarInfoItemViewModel> CarList => _carList;
        private IClientApi ClientApi { get; } = Locator.Current.GetService<IClientApi>();
        /// <summary>
        /// Keyed by CarId, so if a response holds two cars with the same id, the later one replaces
        /// the earlier.
        /// </summary>
        private SourceCache<CarInfoItemViewModel, int> CarsSource { get; set; }

        /// <summary>
        /// Holds the car currently on screen, which is not always the first; ReloadContent and
        /// ChangeNextCarTask set it.
        /// </summary>
        [Reactive]
        public CarInfoItemViewModel FirstCar { get; set; }

        /// <summary>
        /// Index of FirstCar within CarList; ReloadContent resets it to 0.
        /// </summary>
        [Reactive]
        public int CurrentCarPosition { get; set; }

        /// <summary>
        /// The bool is the forceUpdate flag passed on to RequestApi; the result is null when the
        /// request does not succeed.
        /// </summary>
        readonly ReactiveCommand<bool, CarInfoModel[]> GetClientCarsCommand;
        public ReactiveCommand<Unit, Unit> ChangeNextCarCommand { get; }

        ReactiveCommand<int, Unit> DeleteCarCommand;
        ReactiveCommand<int, string> ChangeLicensePlateCarCommand;
        ReactiveCommand<int, BaseResponse> DeleteCarRequestCommand;
        ReactiveCommand<CarInfoItemViewModel, BaseResponse> UpdateCarRequestCommand;
        public ReactiveCommand<int, Unit> GotoSurveyCommand { get; }

        public MyCarPageViewModel()
        {
            ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);
            GetClientCarsCommand = ReactiveCommand.CreateFromTask<bool, CarInfoModel[]>(GetClientCarsRequest);
            ChangeNextCarCommand = ReactiveCommand.Create(ChangeNextCarTask);
            DeleteCarCommand = ReactiveCommand.CreateFromTask<int>(DeleteCarTask);
            ChangeLicensePlateCarCommand = ReactiveCommand.CreateFromTask<int, string>(ChangeLicensePlateCar);
            DeleteCarRequestCommand = ReactiveCommand.CreateFromTask<int, BaseResponse>(DeleteCarRequest);
            UpdateCarRequestCommand = ReactiveCommand.CreateFromTask<CarInfoItemViewModel, BaseResponse>(UpdateCarRequest);
            GotoSurveyCommand = ReactiveCommand.CreateFromTask<int>(GotoSurveyTask);
                    
            // Mirrors the fetch's running state into MainContentState, which feeds the Busy branch
            // of ScreenMode below.
            GetClientCarsCommand.IsExecuting
                .Subscribe(x => MainContentState.IsBusy = x)
                .DisposeWith(SubscriptionDisposables);

            CarsSource = new SourceCache<CarInfoItemViewModel, int>(x => x.CarId);
            // DisposeMany disposes item view models when they leave the cache, for example when a
            // reload replaces the list.
            CarsSource
                .Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _carList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // ScreenMode is recomputed only while the page is appearing, and authorisation is
            // checked first: appearing true, auth false and state Busy gives NotAuth, not Busy.
            Observable.CombineLatest(
                IsAppearingObservable,
                UserManager.IsAuthorisedObservable,
                MainContentState.StateObservable,
                (appearing, auth, state) => (appearing, auth, state))
            .Where(x => x.appearing)
            .Select(e=> {
                if (!e.auth)
                    return ScreenModeEnum.NotAuth;
                if (e.state == SyroLix.Common.RxHelpers.ContentState.ContentStateEnum.Busy)
                    return ScreenModeEnum.Busy;
                if (e.state == SyroLix.Common.RxHelpers.ContentState.ContentStateEnum.Error)
                    return ScreenModeEnum.Error;
                if (e.state == SyroLix.Common.RxHelpers.ContentState.ContentStateEnum.Loaded)
                    return ScreenModeEnum.Loaded;

                // Any content state not matched above maps to Default.
                return ScreenModeEnum.Default;
            })
            .ToPropertyEx(this, vm => vm.ScreenMode);

            // Each true value from IsAuthedObservable triggers a reload with forceUpdate set to
            // true.
            IsAuthedObservable
            .Where(x => x)
            .Select(_ => true)
            .InvokeCommand(ReloadContentCommand);

            // Routes exceptions thrown by the fetch command into the base class's error handling.
            SetupErrorHandling(
                Observable.Merge(GetClientCarsCommand.ThrownExceptions)
            );

            SetupErrors();
        }

        /// <summary>
        /// A null result marks the content as errored and stops there; otherwise each model becomes
        /// an item view model holding this page's commands, so an item can start delete, survey or
        /// plate change for its own id.
        /// </summary>
        private void ReloadContent(bool forceUpdate)
        {
            GetClientCarsCommand.Execute(forceUpdate)
            .Do(x => MainContentState.SetLoadedOrError(x != null))
            .Where(x => x != null)
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(models => models.Select(model => new CarInfoItemViewModel(model, DeleteCarCommand, GotoSurveyCommand, ChangeLicensePlateCarCommand)).ToArray())
            .Subscribe(src => {
                // Load replaces the whole cache, so cars missing from the new response are removed
                // (and disposed via DisposeMany).
                CarsSource.Edit(lst => lst.Load(src));
                // With an empty response, FirstCar becomes null.
                FirstCar = src.FirstOrDefault ();
                CurrentCarPosition = 0;
            })            
            .DisposeWith(SubscriptionDisposables);
        }


        /// <summary>
        /// Failure comes back as null rather than an exception, and ReloadContent turns that null
        /// into the error state.
        /// </summary>
        private async Task<CarInfoModel[]> GetClientCarsRequest(bool forceUpdate)
        {
            var respond = await RequestApi<CarInfoModel[]>(() => ClientApi.ClientCars(), "GetCars", forceUpdate);
            if (respond.IsSuccess)
            {
                return respond.Result;
            }
            return null;
        }

        private async Task<BaseResponse> DeleteCarRequest(int carId)
        {
            // The raw Result is handed back; the delete popup reads its UserInfo and ErrorInfo.
            var respond = await RequestApi<BaseResponse>(() => ClientApi.DeleteClientCar(carId));
            return respond.Result;
        }

        private async Task<BaseResponse> UpdateCarRequest(CarInfoItemViewModel car)
        {
            // Sends NewLicencePlate, which the plate popup writes onto the item just before
            // executing this command.
            var respond = await RequestApi<BaseResponse>(() => ClientApi.UpdateClientCar(car.CarId, car.NewLicencePlate));
            return respond.Result;
        }


        /// <summary>
        /// The real work happens in the CloseCommand subscription set up while configuring the
        /// popup, so the returned empty string carries no result.
        /// </summary>
        private async Task<string> ChangeLicensePlateCar(int carId)
        {
            await Popup<InputStringPopupViewModel>.Interaction.Handle(vm =>
            {
                vm.HeaderValue = new Xamarin.CommunityToolkit.Helpers.LocalizedString(() => SyroLix.Resources.AppResources.FormMyCar_Label_EnterNewLicPlate).Localized;
                vm.PlaceHolderValue = new Xamarin.CommunityToolkit.Helpers.LocalizedString(() => SyroLix.Resources.AppResources.FormMyCar_Label_LicensePlate).Localized;
                vm.InputValue = "";
                // Limits the new plate to 10 characters.
                vm.MaxCharsCount = 10;
                // Only the first close is handled; null close values are dropped, and true with
                // non-empty input counts as confirmation.
                vm.CloseCommand
                    .Take(1)
                    .Where(x => x != null)
                    .Select(x => (bool) x)
                    .Subscribe (async x=>{
                        if (x && !String.IsNullOrEmpty(vm.InputValue)){
                            var car = _carList.FirstOrDefault(c => c.CarId == carId);
                            if (car != null) {
                                // Must be set before UpdateCarRequestCommand runs, because
                                // UpdateCarRequest reads it from the item.
                                car.NewLicencePlate = vm.InputValue;
                                var respond = await UpdateCarRequestCommand.Execute (car);
                                if (respond != null) {
                                    // UserInfo takes precedence: if both UserInfo and ErrorInfo
                                    // are set, only UserInfo is shown.
                                    var msg = "";
                                    if (!string.IsNullOrEmpty(respond.UserInfo)){
                                        msg = respond.UserInfo;
                                    }else if(!string.IsNullOrEmpty(respond.ErrorInfo)){
                                        msg = respond.ErrorInfo;
                                    }

                                    if (!string.IsNullOrEmpty(msg)) {
                                        await Alerts.Handle(new AlertArgs("", msg));
                                    }
                                    // The shown plate is updated whenever any response came back,
                                    // including one that carried ErrorInfo.
                                    car.LicencePlate = vm.InputValue;
                                }
                            }
                        }
                    })
                    .DisposeWith(SubscriptionDisposables);
            });
            return "";
        }


        /// <summary>
        /// Opens a confirmation popup showing the car's VIN, with Yes/No captions and a 6-character
        /// input limit; nothing happens if the id is not in CarList.
        /// </summary>
        private async Task DeleteCarTask(int carId)
        {
            var car = _carList.FirstOrDefault(c => c.CarId == carId);
            if (car != null){
                await Popup<MyCarDeletePopupViewModel>.Interaction.Handle(vm => 
                {
                    vm.VinNumber = car.VinNumber;
                    vm.MaxCharsCount= 6;
                    vm.CancelCaption = new Xamarin.CommunityToolkit.Helpers.LocalizedString(() => SyroLix.Resources.AppResources.Common_Label_No).Localized;
                    vm.OkCaption = new Xamarin.CommunityToolkit.Helpers.LocalizedString(() => SyroLix.Resources.AppResources.Common_Label_Yes).Localized;
                    vm.CloseCommand
                        .Take(1)
                        .Where(x => x != null)
                        .Select(x => (bool) x)
                        .Subscribe (async x=>{
                            // Proceeds only on a true close with non-empty input; the shown code
                            // does not compare the input to anything.
                            if (x && !String.IsNullOrEmpty(vm.InputValue)){
                                var respond = await DeleteCarRequestCommand.Execute (carId);
                                if (respond != null) {
                                    var msg = "";
                                    if (!string.IsNullOrEmpty(respond.UserInfo)){
                                        msg = respond.UserInfo;
                                    }else if(!string.IsNullOrEmpty(respond.ErrorInfo)){
                                        msg = respond.ErrorInfo;
                                    }

                                    if (!string.IsNullOrEmpty(msg)) {
                                        await Alerts.Handle(new AlertArgs("", msg));
                                    }
                                    // Reloads with forceUpdate true only when no ErrorInfo came
                                    // back, so the list drops the deleted car.
                                    if (string.IsNullOrEmpty(respond.ErrorInfo))
                                    {
                                        await ReloadContentCommand.Execute (true);
                                    }
                                }
                            }
                        })
                    .DisposeWith(SubscriptionDisposables);
                });
            }
        }

        /// <summary>
        /// Does nothing for an id not found in CarList.
        /// </summary>
        private async Task GotoSurveyTask(int carId){
            var car = _carList.FirstOrDefault(c => c.CarId == carId);
            if (car != null){
                if (!String.IsNullOrEmpty(car.SurveyUrl))
                {
                    // If navigation does not yield a WebPageViewModel, the title and URL are left
                    // unset.
                    var vm = await Navigate.Handle("WebPage") as WebPageViewModel;
                    if (vm != null)
                    {
                        vm.Title = "FormMyCar_Label_SSI".TryTranslate();
                        vm.Url = car.SurveyUrl;
                    }
                }
                else
                {
                    // Without a survey URL, the in-app survey page is opened with the car id as
                    // DocumentId.
                    await Navigate.Handle($"SSISurveyPage?{nameof(SSISurveyPageViewModel.DocumentId)}={carId}");
                }
            }
        }

        /// <summary>
        /// Cycles with wrap-around: with 3 cars, position 0 goes to 1, and position 2 goes back to
        /// 0. With zero or one car, nothing changes.
        /// </summary>
        private void ChangeNextCarTask()
        {
            if (CarList.Count > 1)
            {
                if (CurrentCarPosition >= (CarList.Count - 1))
                {
                    CurrentCarPosition = 0;
                    FirstCar = CarList.FirstOrDefault();
                }
                else
                {
                    CurrentCarPosition++;
                    FirstCar = CarList[CurrentCarPosition];
                }
            }
        }
    }
}

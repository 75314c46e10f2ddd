/*
 * Drives a page for booking, viewing and cancelling a client's service appointment. The
 * constructor wires reactive commands that fetch the current record, the client's cars and the
 * repair categories, and each result is exposed through a property helper that is rebuilt on every
 * load. Content states track busy, loaded and error status for the record, cars and categories,
 * and their combination with authorisation and page visibility yields the screen mode. Save
 * validates the form, sends it, shows the server message and reloads the record. Delete does the
 * same after the user confirms.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ascetic.Validations;
using SyroLix.Common.RxHelpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Resources;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.CommunityToolkit.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
	/// <summary>
	/// ServiceRecordPageViewModel.
	/// </summary>
	public class ServiceRecordPageViewModel : BasePageViewModel
	{
		#region Fields

		/// <summary>
		/// ClientApi.
		/// </summary>
		private readonly Rest.Api.IClientApi ClientApi;

		#endregion

		#region properties

		/// <summary>
		/// Replaced with a new helper on every reload, save or delete; the getter yields null until
		/// the first one exists.
		/// </summary>
		private ObservableAsPropertyHelper<ServiceRecordItemViewModel> _ServiceRecordItem;
		public ServiceRecordItemViewModel ServiceRecordItem => _ServiceRecordItem?.Value;

		[Reactive]
		public ContentState ClientsCarContentState { get; set; }

		[Reactive]
		public ContentState CategoriesContentState { get; set; }

		/// <summary>
		/// Rebuilt each time LoadClientCarsCommand runs, so CarList stays null until then.
		/// </summary>
		private ObservableAsPropertyHelper<CarInfoModel[]> _carList;
		public CarInfoModel[] CarList => _carList?.Value;

		[Reactive]
		public CarInfoModel CarSelected { get; set; }

		private ObservableAsPropertyHelper<ServiceRecordCategoryModel[]> _categoryList;
		public ServiceRecordCategoryModel[] CategoryList => _categoryList?.Value;
		[Reactive]
		public ServiceRecordCategoryModel CategorySelected { get; set; }

		#endregion

		#region Command

		/// <summary>
		/// Команда на загрузку.
		/// </summary>
		private ReactiveCommand<Unit, ServiceRecordModel> GetServiceRecordCommand { get; }

		private ReactiveCommand<bool, CarInfoModel[]> GetClientCarsCommand { get; }

		private ReactiveCommand<bool, ServiceRecordCategoryModel[]> GetCategoriesCommand { get; }

		public ReactiveCommand<Unit, BaseResponse> SaveServiceRecordCommand { get; }

		public ReactiveCommand<Unit, BaseResponse> DeleteServiceRecordCommand { get; }

		public ReactiveCommand<Unit, Unit> LoadClientCarsCommand { get; }

		public ReactiveCommand<Unit, Unit> LoadCategoriesCommand { get; }

		public ReactiveCommand<Unit, Unit> SaveRecordMainCommand { get; }

		public ReactiveCommand<Unit, Unit> DeleteRecordMainCommand { get; }

		public ReactiveCommand<Unit, Unit> ShowDilerPickerCommand { get; }

		public ReactiveCommand<Unit, Unit> ShowWishDatePickerCommand { get; }

		public ReactiveCommand<Unit, Unit> ShowWishTimePickerCommand { get; }

		public ReactiveCommand<Unit, Unit> ShowCarPickerCommand { get; }

		public ReactiveCommand<Unit, Unit> ShowCategoriesPickerCommand { get; }

		#endregion

		#region Interactions

		public Interaction<Unit, Unit> ShowWishDatePickerInteraction { get; }
		public Interaction<Unit, Unit> ShowWishTimePickerInteraction { get; }
		public Interaction<Unit, Unit> ShowCarPickerInteraction { get; }
		public Interaction<Unit, Unit> ShowCategoriesPickerInteraction { get; }
		#endregion

		#region Validatable

		public ValidatableObject<string> Diler { get; }
		public ValidatableObject<string> Millage { get; }
		public ValidatableObject<string> LicencePlate { get; }
		public ValidatableObject<string> Notes { get; }

		#endregion

		#region Popup

		private DateTime _WishDate;
		public DateTime WishDate
		{
			get => _WishDate;
			set => this.RaiseAndSetIfChanged(ref _WishDate, value);
		}

		private TimeSpan _WishTime;
		public TimeSpan WishTime
		{
			get => _WishTime;
			set => this.RaiseAndSetIfChanged(ref _WishTime, value);
		}

		private string _RemoteSetCategory;
		public string RemoteSetCategory
		{
			get => _RemoteSetCategory;
			set => this.RaiseAndSetIfChanged(ref _RemoteSetCategory, value);
		}

		[Reactive]
		public bool IsCategoryChangeAvailable { get; set; }

		[Reactive]
		public string RemoteSetNotes { get; set; }
		#endregion

		#region Constructors

		public ServiceRecordPageViewModel()
		{
			ClientApi = Splat.Locator.Current.GetService<Rest.Api.IClientApi>();

			ClientsCarContentState = new ContentState(ContentState.ContentStateEnum.Default);
			CategoriesContentState = new ContentState(ContentState.ContentStateEnum.Default);

			// Defaults the wish to the start of tomorrow at 12:00; the same values are restored
			// after a successful save.
			WishDate = DateTime.Now.Date.AddDays(1);
			WishTime = TimeSpan.Parse("12:00");

			IsCategoryChangeAvailable = true;

			#region Interactions

			ShowWishDatePickerInteraction = new Interaction<Unit, Unit>();
			ShowWishTimePickerInteraction = new Interaction<Unit, Unit>();
			ShowCarPickerInteraction = new Interaction<Unit, Unit>();
			ShowCategoriesPickerInteraction = new Interaction<Unit, Unit>();

			#endregion


			// Wraps ReloadContent, which is async void, so the command completes before the loads
			// it starts have finished.
			ReloadContentCommand = ReactiveCommand.Create((bool forceUpdate) => ReloadContent(forceUpdate));

			GetServiceRecordCommand = ReactiveCommand.CreateFromTask(GetServiceRecordRequest);
			GetClientCarsCommand = ReactiveCommand.CreateFromTask<bool, CarInfoModel[]>(GetClientCarsRequest);
			GetCategoriesCommand = ReactiveCommand.CreateFromTask<bool, ServiceRecordCategoryModel[]>(GetCategoriesRequest);
			SaveServiceRecordCommand = ReactiveCommand.CreateFromTask(SaveServiceRecordRequest);
			DeleteServiceRecordCommand = ReactiveCommand.CreateFromTask(DeleteServiceRecordRequest);
			SaveRecordMainCommand = ReactiveCommand.CreateFromTask(SaveServiceTask);
			DeleteRecordMainCommand = ReactiveCommand.CreateFromTask(DeleteServiceTask);

			LoadClientCarsCommand = ReactiveCommand.Create(() => 
			{ 
				// ToProperty subscribes to the execution right away, which starts the request; a
				// null result (failed request) sets the error state, while an empty array still
				// counts as loaded.
				_carList = GetClientCarsCommand
				.Execute()
				.Do(x =>
				{
					ClientsCarContentState.SetLoadedOrError(x != null);
				})
				.ToProperty(this, vm => vm.CarList);
			});

			LoadCategoriesCommand = ReactiveCommand.Create(() =>
			{
				// Same pattern as the car list: null marks the categories as failed, and any
				// array, even empty, marks them loaded.
				_categoryList = GetCategoriesCommand
				.Execute()
				.Do(x =>
				{
					CategoriesContentState.SetLoadedOrError(x != null);
				})
				.ToProperty(this, vm => vm.CategoryList);
			});

			Diler = new ValidatableObject<string>(this);
			Millage = new ValidatableObject<string>(this);
			LicencePlate = new ValidatableObject<string>(this);
			Notes = new ValidatableObject<string>(this);

			// Only Millage and LicencePlate get rules; Diler and Notes are never validated, and
			// Notes starts empty rather than null.
			Millage.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Введите пробег" });
			// Adds a numeric range check of 0 to int.MaxValue on top of the non-empty check.
			Millage.Validations.Add(new NumberRule<string>(0, int.MaxValue, true) { ValidationMessage = "Пробег должен быть целым числом" });
			LicencePlate.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Введите гос номер" });
			Notes.Value = "";

			// The main content is busy while any of fetch, save or delete runs; CombineLatest
			// needs each IsExecuting to have emitted, which ReactiveCommand does on creation.
			GetServiceRecordCommand.IsExecuting
				.CombineLatest(SaveServiceRecordCommand.IsExecuting, DeleteServiceRecordCommand.IsExecuting,
				(e1, e2, e3) => e1 || e2 || e3)
				.Subscribe(x => MainContentState.IsBusy = x)
				.DisposeWith(SubscriptionDisposables);

			GetClientCarsCommand.IsExecuting.Subscribe(x => ClientsCarContentState.IsBusy = x).DisposeWith(
				SubscriptionDisposables);

			GetCategoriesCommand.IsExecuting.Subscribe(x => CategoriesContentState.IsBusy = x).DisposeWith(
				SubscriptionDisposables);

			// Computes ScreenMode only while the page is appearing. Busy wins over authorisation;
			// otherwise an unauthorised user gets NotAuth. For example, appearing, authorised and
			// Loaded gives Loaded, and appearing, unauthorised and Error gives NotAuth.
			IsAppearingObservable
				.CombineLatest(UserManager.IsAuthorisedObservable, MainContentState.StateObservable,
					(appearing, auth, state) => (appearing, auth, state))
				.Where(x => x.appearing)
				.Select(e => e.state == ContentState.ContentStateEnum.Busy
					? ScreenModeEnum.Busy
					: e.auth
						? e.state == ContentState.ContentStateEnum.Loaded
							? ScreenModeEnum.Loaded
							: e.state == ContentState.ContentStateEnum.Error ? ScreenModeEnum.Error : ScreenModeEnum.Default
						: ScreenModeEnum.NotAuth)
				.ToPropertyEx(this, vm => vm.ScreenMode);

			// Navigates to the dealer search page; the navigation result is not used here.
			ShowDilerPickerCommand = ReactiveCommand.CreateFromTask(async () =>
			{
				var res = await Interactions.Navigate.Handle("SearchDealerPage");
			});

			ShowWishDatePickerCommand = ReactiveCommand.CreateFromObservable(() =>
			{
				return ShowWishDatePickerInteraction.Handle(Unit.Default);
			});

			ShowWishTimePickerCommand = ReactiveCommand.CreateFromObservable(() =>
			{
				return ShowWishTimePickerInteraction.Handle(Unit.Default);
			});

			ShowCarPickerCommand = ReactiveCommand.CreateFromObservable(() =>
			{
				return ShowCarPickerInteraction.Handle(Unit.Default);
			});

			ShowCategoriesPickerCommand = ReactiveCommand.CreateFromObservable(() =>
			{
				return ShowCategoriesPickerInteraction.Handle(Unit.Default);
			});

			// Once both the record and the car list are present, a record that does not exist yet
			// and at least one car preselect the first car. The 250 ms throttle lets the two loads
			// settle so the check runs once on the latest pair.
			this.WhenAnyValue(vm => vm.ServiceRecordItem, vm => vm.CarList)
				.Throttle(TimeSpan.FromMilliseconds(250))
				.Subscribe(x => 
				{ 
					if(x.Item1 is not null && x.Item2 is not null && x.Item1.IsExist == false && x.Item2.Count() > 0)
                    {
						CarSelected = CarList[0];
					}
				}
				)
				.DisposeWith(SubscriptionDisposables);

			// Chooses the initial category. A numeric RemoteSetCategory that matches a CategoryId
			// (for example "7" with a category whose id is 7) selects it and locks category
			// changes. An empty or non-numeric value selects the first item. A numeric value with
			// no match leaves the selection unchanged.
			this.WhenAnyValue(vm => vm.CategoryList).Where(x => x != null)
				.Subscribe(x =>
				{
					if (x.Length > 0)
					{
						if(!string.IsNullOrEmpty(RemoteSetCategory) && int.TryParse(RemoteSetCategory, out int remoteCat))
						{
							var catRes = x.Where(m => m.CategoryId == remoteCat).FirstOrDefault();
							if(catRes != null)
                            {
								IsCategoryChangeAvailable = false;
								CategorySelected = catRes;
							}
						}
						else
                        {
							CategorySelected = x[0];
						}
					}
				}
				).DisposeWith(SubscriptionDisposables);

			// Keeps the licence plate field in step with the chosen car and clears it when no car
			// is selected.
			this.WhenAnyValue(vm => vm.CarSelected).Subscribe(x =>
			{
				LicencePlate.Value = x != null ? x.LicencePlate : "";
			}).DisposeWith(SubscriptionDisposables);

			// Only a non-empty remote note overwrites Notes, so clearing RemoteSetNotes keeps what
			// the user typed.
			this.WhenAnyValue(vm => vm.RemoteSetNotes).Where(x => !string.IsNullOrEmpty(x)).Subscribe(x =>
			{
				Notes.Value = x;
			}).DisposeWith(SubscriptionDisposables);

			UserManager.ClientInfoObservable.Subscribe(x => 
			{ 
				Diler.Value = x != null ? x.PersonalDealerDescr : ""; 
			}).DisposeWith(SubscriptionDisposables);

			// Every transition to authorised triggers a reload with forceUpdate false.
			IsAuthedObservable
				.Where(x => x)
				.Select(_ => false)
				.InvokeCommand(ReloadContentCommand);

			// Routes failures of the five request commands to shared error handling; the two load
			// commands are not in this set.
			SetupErrorHandling(new[]
			{
				Observable.Merge(
					GetServiceRecordCommand.ThrownExceptions,
					GetClientCarsCommand.ThrownExceptions,
					GetCategoriesCommand.ThrownExceptions,
					SaveServiceRecordCommand.ThrownExceptions,
					DeleteServiceRecordCommand.ThrownExceptions)
			});

			SetupErrors();

		}

        #endregion

        #region Методы


        /// <summary>
        /// Starts the record fetch through a fresh property helper, then runs the two load commands
        /// in order. Each awaited load finishes once its helper is built, so the car and category
        /// requests can still be in flight when this method returns.
        /// </summary>
        private async void ReloadContent(bool forceUpdate)
		{
			_ServiceRecordItem = GetServiceRecordCommand
				.Execute()
				.Do(x =>
				{
					MainContentState.SetLoadedOrError(x != null);
				})
				.Select(obj => new ServiceRecordItemViewModel(obj))
				.ToProperty(this, vm => vm.ServiceRecordItem);


			await LoadClientCarsCommand.Execute();
			await LoadCategoriesCommand.Execute();
		}

		/// <summary>
		/// Maps the response. A failure or null result gives null, which marks the main content as
		/// error. An empty array gives a blank ServiceRecordModel, so the page shows as loaded with
		/// no booking. Otherwise only the first record is used.
		/// </summary>
		private async Task<ServiceRecordModel> GetServiceRecordRequest()
		{
			var res = await RequestApi<ServiceRecordModel[]>(() => ClientApi.GetServiceRecord());

			if (res.IsSuccess && res.Result != null)
			{
				return res.Result.Length > 0 ? res.Result[0] : new ServiceRecordModel();
			}

			return null;
		}

		/// <summary>
		/// A successful call with a null result also returns null, which the load command treats as
		/// an error.
		/// </summary>
		private async Task<CarInfoModel[]> GetClientCarsRequest(bool forceUpdate)
		{
			var res = await RequestApi<CarInfoModel[]>(() => ClientApi.ClientCars(), "GetCars");

			if (res.IsSuccess)
			{
				return res.Result;
			}

			return null;
		}

		private async Task<ServiceRecordCategoryModel[]> GetCategoriesRequest(bool forceUpdate)
		{
			var res = await RequestApi<ServiceRecordCategoryModel[]>(() => ClientApi.GetServiceRecordCategoryList(), "GetServiceRecordCategoryList");

			if (res.IsSuccess)
			{
				return res.Result;
			}

			return null;
		}

		private async Task<BaseResponse> SaveServiceRecordRequest()
		{
			// Needs CarSelected and CategorySelected to be non-null, which SaveServiceTask checks
			// first. The date is sent as dd.MM.yyyy, and the time is sent from the TimeSpan's
			// hours and minutes, so 14:30 becomes "14:30". A failed call returns whatever Result
			// holds, and the caller treats null as an error.
			var res = await RequestApi<BaseResponse>(() => ClientApi.SaveServiceRecord(CarSelected.CarId, LicencePlate.Value, Millage.Value,
				string.Format("{0:dd.MM.yyyy}", WishDate.Date), string.Format("{0:hh}:{0:mm}", WishTime), CategorySelected.CategoryId, 4,
				Notes.Value));

			return res.Result;
		}

		private async Task<BaseResponse> DeleteServiceRecordRequest()
		{
			var res = await RequestApi<BaseResponse>(() => ClientApi.DeleteServiceRecord());

			return res.Result;
		}

		/// <summary>
		/// Validates both fields before returning, so every field with a failing rule shows its
		/// message. A missing car is reported before a missing category.
		/// </summary>
		private async Task SaveServiceTask()
		{
			Millage.Validate();
			LicencePlate.Validate();

			if (Millage.IsValid == true && LicencePlate.IsValid == true)
            {
				if (CarSelected == null)
                {
					Error = "Выберите автомобиль";
					return;
				}

				if (CategorySelected == null)
                {
					Error = "Выберите тип ремонта";
					return;
				}

				// The response decides the main state, and a null response skips both the alert
				// and the reload.
				var res = await SaveServiceRecordCommand.Execute();

				MainContentState.SetLoadedOrError(res != null);

				if (res != null)
				{
					string text = "";
					// A user-facing message takes precedence over error text; only one of them is
					// shown.
					if (!string.IsNullOrEmpty(res.UserInfo))
                    {
						text = res.UserInfo;
					}
                    else if (!string.IsNullOrEmpty(res.ErrorInfo))
                    {
						text = res.ErrorInfo;
					}

					if (!string.IsNullOrEmpty(text))
					{
						await Interactions.Alerts.Handle(new AlertArgs("", text));
					}

					// Success means no ErrorInfo. The record is re-fetched and the mileage, wish
					// date, time and notes are reset, while the car, plate and category stay as
					// they were.
					if (string.IsNullOrEmpty(res.ErrorInfo))
					{
						_ServiceRecordItem = GetServiceRecordCommand
							.Execute()
							.Do(x =>
							{
								MainContentState.SetLoadedOrError(x != null);
							})
							.Select(obj => new ServiceRecordItemViewModel(obj))
							.ToProperty(this, vm => vm.ServiceRecordItem);

						Millage.Value = "";
						WishDate = DateTime.Now.Date.AddDays(1);
						WishTime = TimeSpan.Parse("12:00");
						Notes.Value = "";
					}

					// Notifications are refreshed for any non-null response, including one that
					// carries ErrorInfo.
					UserManager.UpdateClientNotifications();
				}
			}
		}

		/// <summary>
		/// Sends the delete only after the user confirms the localized cancel prompt. A response
		/// then gets the same message and reload handling as save, without resetting any form
		/// fields.
		/// </summary>
		private async Task DeleteServiceTask()
		{
			if (await Interactions.Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => AppResources.FromServiceAppointment_Popup_Cancel).Localized)))
            {
				var res = await DeleteServiceRecordCommand.Execute();
				MainContentState.SetLoadedOrError(res != null);

				if(res != null)
                {
					string text = "";
					if (!string.IsNullOrEmpty(res.UserInfo))
					{
						text = res.UserInfo;
					}
					else if (!string.IsNullOrEmpty(res.ErrorInfo))
					{
						text = res.ErrorInfo;
					}

					if (!string.IsNullOrEmpty(text))
					{
						await Interactions.Alerts.Handle(new AlertArgs("", text));
					}

					if (string.IsNullOrEmpty(res.ErrorInfo))
					{
						_ServiceRecordItem = GetServiceRecordCommand
							.Execute()
							.Do(x =>
							{
								MainContentState.SetLoadedOrError(x != null);
							})
							.Select(obj => new ServiceRecordItemViewModel(obj))
							.ToProperty(this, vm => vm.ServiceRecordItem);
					}

					UserManager.UpdateClientNotifications();
				}
			}
		}
		#endregion
	}
}

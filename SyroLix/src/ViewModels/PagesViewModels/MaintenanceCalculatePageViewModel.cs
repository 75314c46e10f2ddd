/*
 * Drives a maintenance cost page: after authentication it loads the car family list, preselects
 * the family matching the client's first family id, and refetches maintenance info whenever a
 * maintenance number is chosen or the additional-service flag flips. Two content states track
 * loading, MainContentState for the family list and MaintainceInfoContentState for the info, each
 * busy while its command runs and then loaded or error depending on whether the result is null.
 * Pickers are shown through interactions the view handles, and their commands enable only once the
 * list or a selected family exists. Exceptions from the three data commands feed one error
 * handler.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Common.RxHelpers;
using SyroLix.Commons.Helpers;
using SyroLix.Models.RestResponse.MaintenanceModels;
using SyroLix.Rest.Api;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PagesViewModels
{
	public class MaintenanceCalculatePageViewModel : BasePageViewModel
	{
		/// <summary>
		/// Resolved from the Splat locator in the constructor; both request methods call through
		/// it.
		/// </summary>
		private readonly IClientApi ClientApi;

		[ObservableAsProperty]
		public CarFamilyModel[] CarFamilyModelList { get; }

		[Reactive]
		public CarFamilyModel CarFamilyModelSelected { get; set; }

		[Reactive]
		public MaintenanceNumberModel MaintenanceNumberModelSelected { get; set; }

		[ObservableAsProperty]
		public MaintenanceServiceInfoModel MaintenanceInfo { get; }

		[Reactive]
		public bool IsAdditionalService { get; set; }

		public Interaction<Unit, Unit> ShowCarFamilyPickerInteraction { get; }
		public Interaction<Unit, Unit> ShowMaintenancePickerInteraction { get; }

		private ReactiveCommand<bool, CarFamilyModel[]> GetCarFamilyListCommand { get; }
		private ReactiveCommand<Tuple<bool, MaintenanceNumberModel>, MaintenanceServiceInfoModel> GetMaintenanceInfoCommand { get; }

		/// <summary>
		/// Kept apart from MainContentState so the info panel can show busy or error while the
		/// family list stays loaded.
		/// </summary>
		[Reactive]
		public ContentState MaintainceInfoContentState { get; set; }

		public ReactiveCommand<Unit, Unit> ShowCarFamilyPickerCommand { get; }
		public ReactiveCommand<Unit, Unit> ShowMaintenancePickerCommand { get; }
		public ReactiveCommand<Unit, Unit> SetAdditionalServiceCommand { get; }
		public ReactiveCommand<Unit, Unit> CalcCostCommand { get; }

		public MaintenanceCalculatePageViewModel()
		{
			ClientApi = Locator.Current.GetService<IClientApi>();
			MaintainceInfoContentState = new ContentState(ContentState.ContentStateEnum.Default);

			ShowCarFamilyPickerInteraction = new Interaction<Unit, Unit>();
			ShowMaintenancePickerInteraction = new Interaction<Unit, Unit>();

			// The bool argument is the forceUpdate flag passed on to the family list request.
			ReloadContentCommand = ReactiveCommand.Create<bool>(ReloadContent);
			GetCarFamilyListCommand = ReactiveCommand.CreateFromTask<bool, CarFamilyModel[]>(GetCarFamilyListRequest);
			GetMaintenanceInfoCommand = ReactiveCommand.CreateFromTask<Tuple<bool, MaintenanceNumberModel>, MaintenanceServiceInfoModel>(GetMaintenanceInfoRequest);

			ShowCarFamilyPickerCommand = ReactiveCommand.CreateFromObservable(() => ShowCarFamilyPickerInteraction.Handle(Unit.Default),
				this
					.WhenAnyValue(vm => vm.CarFamilyModelList)
					.ObserveOn(RxApp.MainThreadScheduler)
					.Select(x => x != null));

			ShowMaintenancePickerCommand = ReactiveCommand.CreateFromObservable(() => ShowMaintenancePickerInteraction.Handle(Unit.Default),
				this
					.WhenAnyValue(vm => vm.CarFamilyModelSelected)
					.ObserveOn(RxApp.MainThreadScheduler)
					.Select(x => x != null));

			SetAdditionalServiceCommand = ReactiveCommand.Create(() =>
			{
				IsAdditionalService = !IsAdditionalService;
			});

			CalcCostCommand = ReactiveCommand.CreateFromTask(async () =>
			{
				await Browser.OpenAsync("https://portal.example/calc?token=" + Settings.AccessToken);
			});

			// IsExecuting emits true when a run starts and false when it ends, so IsBusy mirrors
			// the request.
			GetCarFamilyListCommand.IsExecuting.Subscribe(x =>
			{
				MainContentState.IsBusy = x;
			}).DisposeWith(SubscriptionDisposables);

			GetMaintenanceInfoCommand.IsExecuting.Subscribe(x =>
			{
				MaintainceInfoContentState.IsBusy = x;
			}).DisposeWith(SubscriptionDisposables);

			// CombineLatest emits nothing until both sources have emitted, and the Where keeps
			// ScreenMode frozen while the page is not appearing; any state other than Busy, Loaded
			// or Error maps to Default.
			IsAppearingObservable.CombineLatest(MainContentState.StateObservable,
				(appearing, state) => (appearing, state))
				.Where(x => x.appearing)
				.Select(e => e.state == ContentState.ContentStateEnum.Busy ? ScreenModeEnum.Busy
					: e.state == ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Loaded
					: e.state == ContentState.ContentStateEnum.Error ? ScreenModeEnum.Error
					: ScreenModeEnum.Default)
				.ToPropertyEx(this, vm => vm.ScreenMode);

			// Reruns whenever client info or the list changes; if no family has the client's
			// FirstFamilyId, the current selection is left as it was.
			UserManager.ClientInfoObservable.CombineLatest(this.WhenAnyValue(vm => vm.CarFamilyModelList),
				(client, content) => (client, content))
			.Where(x => x.client != null && x.content != null).Subscribe(x =>
			{
				var item = x.content.Where(f => f.FamilyId == x.client.FirstFamilyId).FirstOrDefault();
				if (item != null)
				{
					CarFamilyModelSelected = item;
				}
			}).DisposeWith(SubscriptionDisposables);

			// Nothing fires until a number is selected; after that, changing either value
			// refetches, so toggling IsAdditionalService with a number chosen requests again with
			// the new flag.
			this.WhenAnyValue(vm => vm.MaintenanceNumberModelSelected).CombineLatest(
					this.WhenAnyValue(vm => vm.IsAdditionalService),
				(data, addSrv) => (data, addSrv))
				.Where(x => x.data != null).Subscribe(x =>
				{
					// Each trigger starts a new execution and rebinds MaintenanceInfo to that
					// execution's result.
					this.GetMaintenanceInfoCommand
						.Execute(new Tuple<bool, MaintenanceNumberModel>(x.addSrv, x.data))
						.Do(res =>
						{
							MaintainceInfoContentState.SetLoadedOrError(res != null);
						})
						.ToPropertyEx(this, vm => vm.MaintenanceInfo);
				}).DisposeWith(SubscriptionDisposables);

			// Every authentication emission reloads with forceUpdate set to true.
			IsAuthedObservable.Select(_ => true).InvokeCommand(ReloadContentCommand);

			SetupErrorHandling(new[]{
				Observable.Merge(
					ReloadContentCommand.ThrownExceptions,
					GetCarFamilyListCommand.ThrownExceptions,
					GetMaintenanceInfoCommand.ThrownExceptions
				)
			});

			SetupErrors();
		}

		private void ReloadContent(bool forceUpdate)
		{
			// A null list, which the request returns on failure, puts the main content into the
			// error state.
			this.GetCarFamilyListCommand
				.Execute(forceUpdate)
				.Do(_ => MainContentState.SetLoadedOrError(_ != null))
				.ToPropertyEx(this, vm => vm.CarFamilyModelList);
		}

		private async Task<CarFamilyModel[]> GetCarFamilyListRequest(bool forceUpdate)
		{
			// The method name serves as the request key here, and forceUpdate is handed to
			// RequestApi with it.
			var response = await RequestApi<CarFamilyModel[]>(async () => await ClientApi.GetCarFamilyList(), nameof(ClientApi.GetCarFamilyList), forceUpdate);

			if (response.IsSuccess)
			{
				return response.Result;
			}
			else
			{
				return null;
			}
		}

		private async Task<MaintenanceServiceInfoModel> GetMaintenanceInfoRequest(Tuple<bool, MaintenanceNumberModel> value)
		{
			// Item1 is the additional-service flag and Item2 the selected number; the key embeds
			// both ids and the flag, so ServiceBookId 5, column 2 and a true flag give
			// "GetMaintenanceInfo?sbi=5&sbci=2&was=True".
			var response = await RequestApi<MaintenanceServiceInfoModel>(async () => await ClientApi.GetMaintenanceInfo(value.Item2.ServiceBookId, value.Item2.ServiceBookColumnId, value.Item1),
			$"{nameof(ClientApi.GetMaintenanceInfo)}?sbi={value.Item2.ServiceBookId}&sbci={value.Item2.ServiceBookColumnId}&was={value.Item1}");

			if (response.IsSuccess)
			{
				return response.Result;
			}
			else
			{
				return null;
			}
		}
	}
}

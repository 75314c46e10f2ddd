/*
 * Wraps one car record for display and passes each car action back to commands supplied by the
 * parent, along with the car's id. The delete and survey commands only forward the id. The
 * license-plate command also updates its own ContentState from the parent command's execution
 * progress and result. The maintenance and service lists come from the model through WhenAnyValue,
 * sorted into output properties.
 */
using SyroLix.Common.RxHelpers;
using SyroLix.Helpers;
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class CarInfoItemViewModel : ReactiveObject
    {
        private CarInfoModel _model;
        private CompositeDisposable SubscriptionDisposables = new CompositeDisposable();

        /// <summary>
        /// The three parent commands take a car id. The model is stored first because each
        /// forwarding lambda and the derived properties read CarId and the lists from it.
        /// </summary>
        public CarInfoItemViewModel(CarInfoModel model, ReactiveCommand<int, Unit> onDeleteCarCommand, ReactiveCommand<int, Unit> onGotoSurveyCommand, ReactiveCommand<int, string> onChangeLicensePlateCarCommand)
        {
            _model = model;

            // Execute returns a cold observable, so it is subscribed here to make the parent
            // command actually run.
            DeleteCarCommand = ReactiveCommand.Create(() => { onDeleteCarCommand.Execute(_model.CarId).Subscribe(); });
            GotoSurveyCommand = ReactiveCommand.Create(() => { onGotoSurveyCommand.Execute(_model.CarId).Subscribe(); });
            ChangeLicensePlateCarCommand = ReactiveCommand.Create(() =>
            {
                // The parent's string result is ignored. Any value marks the plate-change state as
                // loaded, and each subscription is added to SubscriptionDisposables.
                onChangeLicensePlateCarCommand.Execute(_model.CarId)
                    .Subscribe(x =>
                    {
                        ChangeLicensePlateContentState.SetLoadedOrError(true);
                    })
                    .DisposeWith(SubscriptionDisposables);
            });
            // IsExecuting drives IsBusy, so the state shows busy from the moment the parent
            // command starts until it finishes.
            this.ChangeLicensePlateCarCommand.IsExecuting.Subscribe(x =>
            {
                ChangeLicensePlateContentState.IsBusy = x;
            }).DisposeWith(SubscriptionDisposables);

            // The plate is copied once into a settable reactive property, so later edits here do
            // not write back to the model.
            LicencePlate = _model.LicencePlate;
            CarImageSource = _model.CarImage.ConvertFromBase64String();

            // Null lists are filtered out, so MaintenanceInfoList stays null until a non-null list
            // arrives. Column numbers 3, 1, 2 come out ordered 1, 2, 3.
            this.WhenAnyValue(x => x._model.MaintenanceInfo)
                .Where(x => x != null)
                .Select(a => a.OrderBy(x => x.ColumnNumber).ToArray())
                .ToPropertyEx(this, vm => vm.MaintenanceInfoList);

            // Same pattern as the maintenance list, ordered by ServiceEventId, so events with ids
            // 9 and 4 appear as 4, then 9.
            this.WhenAnyValue(x => x._model.ServiceEventInfo)
                .Where(x => x != null)
                .Select(a => a.OrderBy(x => x.ServiceEventId).ToArray())
                .ToPropertyEx(this, vm => vm.ServiceEventInfoList);
        }

        [Reactive] public ImageSource CarImageSource { get; set; }

        public int CarId => _model.CarId;
        public string VinNumber => _model.VinNumber;
        public string CarDescr => _model.CarDescr;
        public string ColorDescr => _model.ColorDescr;
        public string ColorValue => _model.ColorValue;
        [Reactive] public string LicencePlate { get; set; }
        /// <summary>
        /// This is a plain property with no change notification, so bindings do not see values set
        /// from code.
        /// </summary>
        public string NewLicencePlate { get; set; }
        public string WarrantyBeginDate => _model.WarrantyBeginDate;

        public bool HasSurveySSI => _model.HasSurveySSI;
        public string SurveyUrl => _model.SurveyUrl;

        [ObservableAsProperty] public MaintenanceInfoModel[] MaintenanceInfoList { get; }

        [ObservableAsProperty] public ServiceEventInfoModel[] ServiceEventInfoList { get; }

        public ReactiveCommand<Unit, Unit> DeleteCarCommand { get; }
        public ReactiveCommand<Unit, Unit> ChangeLicensePlateCarCommand { get; }
        public ReactiveCommand<Unit, Unit> GotoSurveyCommand { get; }

        /// <summary>
        /// The initializer runs before the constructor body, so the command lambdas above never see
        /// a null state.
        /// </summary>
        [Reactive] public ContentState ChangeLicensePlateContentState { get; set; } = new ContentState(ContentState.ContentStateEnum.Default);
    }
}

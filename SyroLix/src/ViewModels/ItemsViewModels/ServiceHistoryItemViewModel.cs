/*
 * Wraps one service-history record for display, exposing its fields as read-only properties and
 * splitting its WorkOrderInfo entries into three sorted arrays. The constructor stores the model
 * and then wires three observables on WorkOrderInfo. Each keeps the entries of one TypeId (1, 2 or
 * 3), orders them by Number and publishes the array through a Fody-generated ObservableAsProperty.
 * Several flags are derived from CsiStatusId and RecommendationStatusId rather than stored.
 * GoToFullInfoCommand sends a route built from WorkOrderId through the Navigate interaction.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class ServiceHistoryItemViewModel : ReactiveObject
    {
        private ServiceHistoryModel _model;

        public ReactiveCommand<Unit, Unit> GoToFullInfoCommand { get; }

        public ServiceHistoryItemViewModel(ServiceHistoryModel model)
        {
            _model = model;
            // A null WorkOrderInfo is filtered out, so WorkOrderInfoList keeps its default until a
            // non-null collection arrives. Example: entries with TypeId/Number 2/5, 1/3 and 1/1
            // give WorkOrderInfoList the Numbers 1 then 3, and the TypeId 2 entry goes to
            // DetailsOrderInfoList. Entries whose TypeId is not 1, 2 or 3 land in none of the
            // three lists.
            this.WhenAnyValue(x => x._model.WorkOrderInfo)
                .Where(x => x != null)
                .Select((a) => a.Where(x => x.TypeId == 1).OrderBy(x => x.Number).ToArray())
                .ToPropertyEx(this, vm => vm.WorkOrderInfoList);
            this.WhenAnyValue(x => x._model.WorkOrderInfo)
                .Where(x => x != null)
                .Select((a) => a.Where(x => x.TypeId == 2).OrderBy(x => x.Number).ToArray())
                .ToPropertyEx(this, vm => vm.DetailsOrderInfoList);
            this.WhenAnyValue(x => x._model.WorkOrderInfo)
                .Where(x => x != null)
                .Select((a) => a.Where(x => x.TypeId == 3).OrderBy(x => x.Number).ToArray())
                .ToPropertyEx(this, vm => vm.OtherOrderInfoList);
            // No canExecute observable is supplied, so only an execution already in progress
            // blocks another run.
            GoToFullInfoCommand = ReactiveCommand.CreateFromTask(GoToFullInfo);
        }

        #region Properties

        public int WorkOrderId
        {
            get { return _model.WorkOrderId; }
        }

        public int CarId
        {
            get { return _model.CarId; }
        }

        public string DealerDescr
        {
            get { return _model.DealerDescr; }
        }

        public string WorkorderNumber
        {
            get { return _model.WorkorderNumber; }
        }

        public string Vin
        {
            get { return _model.Vin; }
        }

        public string CarDescr
        {
            get { return _model.CarDescr; }
        }

        public string LicencePlate
        {
            get { return _model.LicencePlate; }
        }

        public int Odometer
        {
            get { return _model.Odometer; }
        }

        public string Reason
        {
            get { return _model.Reason; }
        }

        public string DateAccess
        {
            get { return _model.DateAccess; }
        }

        public string DateOpen
        {
            get { return _model.DateOpen; }
        }

        public string DateClose
        {
            get { return _model.DateClose; }
        }

        public int TypeId
        {
            get { return _model.TypeId; }
        }

        public string TypeDescr
        {
            get { return _model.TypeDescr; }
        }

        /// <summary>
        /// A missing TotalSum is shown as 0, so a null total and a real zero look the same here;
        /// HappyIndex below does the same.
        /// </summary>
        public double TotalSum
        {
            get { return _model.TotalSum ?? 0; }
        }

        public int CsiStatusId
        {
            get { return _model.CsiStatusId; }
        }

        public string CsiSurvayDate
        {
            get { return _model.CsiSurvayDate; }
        }

        public double HappyIndex
        {
            get { return _model.HappyIndex ?? 0; }
        }

        /// <summary>
        /// CsiStatusId 1 means quality control is needed and 2 means read-only.
        /// IsSurveyButtonAvailable is true for any positive status, so both 1 and 2 enable it,
        /// while 0 or a negative value disables it.
        /// </summary>
        public bool IsNeedQualityControl
        {
            get { return _model.CsiStatusId == 1; }
        }

        public bool IsReadOnlyQuality
        {
            get { return _model.CsiStatusId == 2; }
        }

        public bool IsSurveyButtonAvailable
        {
            get { return _model.CsiStatusId > 0 ? true : false; }
        }

        public string SurveyUrl
        {
            get { return _model.SurveyUrl; }
        }

        public string RecommendationText
        {
            get { return _model.Recommendation; }
        }

        public bool IsRecommendationExist
        {
            get { return _model.RecommendationStatusId != null; }
        }

        /// <summary>
        /// A null status falls back to WorkOrderRecommendationStatus.None before the cast to int,
        /// so a missing status does not throw.
        /// </summary>
        public int RecommendationStatus
        {
            get { return (int)(_model.RecommendationStatusId ?? Constants.WorkOrderRecommendationStatus.None); }
        }

        public bool IsRecommendationNotDoneExist
        {
            get {
                // IsRecommendationExist is checked first so that .Value is only read when
                // RecommendationStatusId is non-null.
                if (IsRecommendationExist) return _model.RecommendationStatusId.Value == Constants.WorkOrderRecommendationStatus.NotDone ? true : false;
                return false;
            }
        }

        #endregion

        #region CollectionProperties

        /// <summary>
        /// Backed by the TypeId 1 pipeline in the constructor; the TypeId 2 and 3 pipelines feed
        /// the next two properties.
        /// </summary>
        [ObservableAsProperty] public WorkOrderInfoModel[] WorkOrderInfoList { get; }

        [ObservableAsProperty] public WorkOrderInfoModel[] DetailsOrderInfoList { get; }

        [ObservableAsProperty] public WorkOrderInfoModel[] OtherOrderInfoList { get; }

        #endregion

        #region Actions

        private async Task GoToFullInfo()
        {
            // WorkOrderId becomes the CurrentRenovationHistoryId query value; for example, id 42
            // yields FullInfoRenovationHistoryPage?CurrentRenovationHistoryId=42.
            await Navigate.Handle($"FullInfoRenovationHistoryPage?CurrentRenovationHistoryId={WorkOrderId}");
        }

        #endregion
    }
}

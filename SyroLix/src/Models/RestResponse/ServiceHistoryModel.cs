/*
 * One work order in a car's service history, read from camelCase keys, with its line items nested
 * under rows. The money and satisfaction values are nullable, so an absent value stays null rather
 * than 0, while dates remain raw strings. Only WorkOrderInfo raises change notifications; the
 * other properties are plain auto-properties despite the ReactiveObject base.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class ServiceHistoryModel : ReactiveObject
    {
        [JsonPropertyName("workOrderId")]
        public int WorkOrderId { get; set; }

        [JsonPropertyName("carId")]
        public int CarId { get; set; }

        [JsonPropertyName("dealerDescr")]
        public string DealerDescr { get; set; }

        [JsonPropertyName("workorderNumber")]
        public string WorkorderNumber { get; set; }

        [JsonPropertyName("vin")]
        public string Vin { get; set; }

        [JsonPropertyName("carDescr")]
        public string CarDescr { get; set; }

        [JsonPropertyName("licencePlate")]
        public string LicencePlate { get; set; }

        [JsonPropertyName("odometer")]
        public int Odometer { get; set; }

        [JsonPropertyName("reason")]
        public string Reason { get; set; }

        [JsonPropertyName("dateAccess")]
        public string DateAccess { get; set; }

        [JsonPropertyName("dateOpen")]
        public string DateOpen { get; set; }

        [JsonPropertyName("dateClose")]
        public string DateClose { get; set; }

        [JsonPropertyName("typeId")]
        public int TypeId { get; set; }

        [JsonPropertyName("typeDescr")]
        public string TypeDescr { get; set; }

        [JsonPropertyName("totalSum")]
        public double? TotalSum { get; set; }

        [JsonPropertyName("csiStatusId")]
        public int CsiStatusId { get; set; }

        [JsonPropertyName("csiSurvayDate")]
        public string CsiSurvayDate { get; set; }

        [JsonPropertyName("happyIndex")]
        public double? HappyIndex { get; set; }

        [JsonPropertyName("recommendation")]
        public string Recommendation { get; set; }

        /// <summary>
        /// JsonStringEnumConverter lets the status arrive as an enum member name, and an absent key
        /// leaves null.
        /// </summary>
        [JsonPropertyName("recommendationStatusId")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public Constants.WorkOrderRecommendationStatus? RecommendationStatusId { get; set; }

        [JsonPropertyName("surveyUrl")]
        public string SurveyUrl { get; set; }

        /// <summary>
        /// Bound to the rows key. The ReactiveUI.Fody [Reactive] weaving makes setting this
        /// property raise a change notification. Replacing the whole array therefore updates
        /// bindings, but changing elements inside the array does not.
        /// </summary>
        [JsonPropertyName("rows")]
        [Reactive]
        public WorkOrderInfoModel[] WorkOrderInfo { get; set; }
    }
}

/*
 * JSON-mapped car record, including arrays of maintenance and service-event entries. It derives
 * from ReactiveObject, but only the two arrays are marked [Reactive], so only replacing them
 * raises change notifications; the plain properties do not notify bindings when set.
 */
using ReactiveUI.Fody.Helpers;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse;

public class CarInfoModel : ReactiveUI.ReactiveObject
{

    [JsonPropertyName("carId")]
    public int CarId { get; set; }

    [JsonPropertyName("vinNumber")]
    public string VinNumber { get; set; }

    [JsonPropertyName("CarDescr")]
    public string CarDescr { get; set; }

    [JsonPropertyName("ColorDescr")]
    public string ColorDescr { get; set; }

    [JsonPropertyName("ColorValue")]
    public string ColorValue { get; set; }

    [JsonPropertyName("LicencePlate")]
    public string LicencePlate { get; set; }

    [JsonPropertyName("ProductionYear")]
    public string ProductionYear { get; set; }

    [JsonPropertyName("WarrantyBeginDate")]
    public string WarrantyBeginDate { get; set; }

    [JsonPropertyName("HasServiceEvent")]
    public bool HasServiceEvent { get; set; }

    /// <summary>
    /// Has no JsonPropertyName, so the serializer matches it by its own name and it stays false
    /// when that key is absent.
    /// </summary>
    public bool HasSurveySSI { get; set; }

    [JsonPropertyName("surveyUrl")]
    public string SurveyUrl { get; set; }

    [JsonPropertyName("CarImage")]
    public string CarImage { get; set; }

    /// <summary>
    /// Notifies only when the array reference is replaced, not when an element inside it changes.
    /// </summary>
    [JsonPropertyName("MaintenanceInfo")]
    [Reactive]
    public MaintenanceInfoModel[] MaintenanceInfo { get; set; }

    [JsonPropertyName("ServiceEventInfo")]
    [Reactive]
    public ServiceEventInfoModel[] ServiceEventInfo { get; set; }
}

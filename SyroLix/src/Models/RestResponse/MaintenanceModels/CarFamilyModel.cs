/*
 * Car family with its maintenance numbers. Through ReactiveObject, [Reactive] raises a change
 * notification only when a new array is assigned to MaintenanceNumberList; FamilyId and Descr do
 * not notify.
 */
using ReactiveUI.Fody.Helpers;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.MaintenanceModels
{
    public class CarFamilyModel : ReactiveUI.ReactiveObject
    {
        [JsonPropertyName("familyId")]
        public int FamilyId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("maintenanceNumberList")]
        [Reactive]
        public MaintenanceNumberModel[] MaintenanceNumberList { get; set; }
    }
}

/*
 * One maintenance entry for a car, read from PascalCase JSON keys that must match the payload's
 * casing unless the serializer options ignore case. The three status flags are independent
 * booleans, and nothing here keeps them mutually exclusive. DateClose stays a raw string, and the
 * ReactiveObject base raises no notifications for these plain properties.
 */
using ReactiveUI;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class MaintenanceInfoModel : ReactiveObject
    {
        [JsonPropertyName("ColumnNumber")]
        public int ColumnNumber { get; set; }

        [JsonPropertyName("CarId")]
        public int CarId { get; set; }

        [JsonPropertyName("MonthQnt")]
        public int MonthQnt { get; set; }

        [JsonPropertyName("CarPathQnt")]
        public int CarPathQnt { get; set; }

        [JsonPropertyName("Descr")]
        public string Descr { get; set; }

        [JsonPropertyName("IsPassed")]
        public bool IsPassed { get; set; }

        [JsonPropertyName("IsMissed")]
        public bool IsMissed { get; set; }

        [JsonPropertyName("IsWarning")]
        public bool IsWarning { get; set; }

        [JsonPropertyName("WorkorderNumber")]
        public string WorkorderNumber { get; set; }

        [JsonPropertyName("DateClose")]
        public string DateClose { get; set; }

        [JsonPropertyName("DealerDescr")]
        public string DealerDescr { get; set; }
    }
}

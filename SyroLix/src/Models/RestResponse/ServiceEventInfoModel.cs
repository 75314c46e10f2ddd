/*
 * A service event for one car, read from PascalCase JSON keys. The ReactiveObject base raises no
 * notifications for these plain properties.
 */
using ReactiveUI;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class ServiceEventInfoModel : ReactiveObject
    {
        [JsonPropertyName("ServiceEventId")]
        public int ServiceEventId { get; set; }

        [JsonPropertyName("CarId")]
        public int CarId { get; set; }

        [JsonPropertyName("DocNumber")]
        public string DocNumber { get; set; }

        [JsonPropertyName("Header")]
        public string Header { get; set; }

        [JsonPropertyName("Notes")]
        public string Notes { get; set; }
    }
}

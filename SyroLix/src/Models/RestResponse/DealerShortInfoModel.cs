/*
 * Short dealer record deserialized from camelCase JSON keys. The ReactiveObject base raises no
 * change notifications for these plain auto-properties. The string defaults give empty text when a
 * key is absent, but an explicit JSON null still sets null.
 */
using ReactiveUI;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class DealerShortInfoModel:ReactiveObject
    {
        [JsonPropertyName("dealerPointId")]
        public int DealerPointId { get; set; }

        [JsonPropertyName("dealerId")]
        public int DealerId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; } = "";

        [JsonPropertyName("city")]
        public string City { get; set; } = "";

        [JsonPropertyName("address")]
        public string Address { get; set; } = "";

        [JsonPropertyName("dealerCode")]
        public string DealerCode { get; set; } = "";

    }
}

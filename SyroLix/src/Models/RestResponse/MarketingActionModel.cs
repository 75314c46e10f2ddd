/*
 * A marketing action read from camelCase JSON: an id, a description, notes and an image value kept
 * as the string the server sent.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class MarketingActionModel
    {
        [JsonPropertyName("actionId")]
        public int ActionId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }

        [JsonPropertyName("actionImage")]
        public string ActionImage { get; set; }
    }
}

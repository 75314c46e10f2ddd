/*
 * Describes one service indicator from the JSON payload: which group and indicator ids it has, a
 * header, a description and image data.
 */
using System.Text.Json.Serialization;
using ReactiveUI;

namespace SyroLix.Models.RestResponse.ServiceIndicatorModels
{
    public class ServiceIndicatorModel
    {
        [JsonPropertyName("indicatorGroupId")]
        public int IndicatorGroupId { get; set; }

        [JsonPropertyName("indicatorId")]
        public int IndicatorId { get; set; }

        [JsonPropertyName("header")]
        public string Header { get; set; }

        [JsonPropertyName("indicatorDescr")]
        public string IndicatorDescr { get; set; }

        /// <summary>
        /// The image data is kept as the raw JSON string, and the serializer does not decode it.
        /// </summary>
        [JsonPropertyName("imageData")]
        public string ImageData { get; set; }       
    }
}

/*
 * Holds one group of service indicators as it is read from JSON: an integer id, a description text
 * and an array of indicator entries.
 */
using System.Text.Json.Serialization;
using ReactiveUI;

namespace SyroLix.Models.RestResponse.ServiceIndicatorModels
{
    public class ServiceIndicatorGroup
    {
        [JsonPropertyName("indicatorGroupId")]
        public int IndicatorGroupId { get; set; }
       
        [JsonPropertyName("indicatorGroupDescr")]
        public string IndicatorGroupDescr { get; set; }

        /// <summary>
        /// If the key is absent from the payload, this array stays null rather than empty.
        /// </summary>
        [JsonPropertyName("serviceIndicatorList")]
        public ServiceIndicatorModel[] ServiceIndicatorList { get; set; }
    }
}

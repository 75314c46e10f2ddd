/*
 * Top-level service indicator response: common info plus an array of indicator groups, each left
 * null when its key is absent.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.ServiceIndicatorModels
{
    public class ServiceIndicatorsResponse
    {
        [JsonPropertyName("commonInfo")]
        public ServiceIndicatorsCommonInfoModel CommonInfo { get; set; }

        [JsonPropertyName("serviceIndicatorGroupList")]
        public ServiceIndicatorGroup[] ServiceIndicatorGroupList { get; set; }
    }
}

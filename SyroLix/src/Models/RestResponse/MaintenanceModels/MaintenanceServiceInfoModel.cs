/*
 * Work time and price for a maintenance service as doubles, with its operations arranged into
 * groups.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.MaintenanceModels
{
    public class MaintenanceServiceInfoModel
    {
        [JsonPropertyName("workTime")]
        public double WorkTime { get; set; }

        [JsonPropertyName("price")]
        public double Price { get; set; }

        [JsonPropertyName("operationGroupInfoList")]
        public MaintenanceOperationGroupInfoModel[] OperationGroupInfoList { get; set; }
    }
}

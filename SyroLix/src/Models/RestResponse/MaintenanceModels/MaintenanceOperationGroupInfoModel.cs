/*
 * A named group of maintenance operations with its operation list; each entry repeats
 * operationGroupId.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.MaintenanceModels
{
    public class MaintenanceOperationGroupInfoModel
    {
        [JsonPropertyName("operationGroupId")]
        public int OperationGroupId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("operationInfoList")]
        public MaintenanceOperationInfoModel[] OperationInfoList { get; set; }
    }
}

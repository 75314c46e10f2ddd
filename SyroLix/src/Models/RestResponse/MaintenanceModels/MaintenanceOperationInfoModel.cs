/*
 * One maintenance operation inside a group, with a description and notes.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.MaintenanceModels
{
    public class MaintenanceOperationInfoModel
    {
        [JsonPropertyName("operationGroupId")]
        public int OperationGroupId { get; set; }

        /// <summary>
        /// The property is spelled operationId in lowercase; code reading it must use that
        /// spelling.
        /// </summary>
        [JsonPropertyName("operationId")]
        public int operationId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }
    }
}

/*
 * Maps one row of work order information from JSON: the row and type ids, the type text, a number,
 * a code, a description, an optional quantity and an optional total sum.
 */
using System.Text.Json.Serialization;
using ReactiveUI;

namespace SyroLix.Models.RestResponse
{
    /// <summary>
    /// The properties are plain auto-properties, so setting them raises no ReactiveObject change
    /// notification.
    /// </summary>
    public class WorkOrderInfoModel : ReactiveObject
    {
        [JsonPropertyName("rowId")]
        public int RowId { get; set; }

        [JsonPropertyName("typeId")]
        public int TypeId { get; set; }

        [JsonPropertyName("typeDescr")]
        public string TypeDescr { get; set; }

        [JsonPropertyName("number")]
        public int Number { get; set; }

        [JsonPropertyName("code")]
        public string Code { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        /// <summary>
        /// Quantity and total sum are nullable, so a JSON null or a missing key stays null rather
        /// than becoming 0.
        /// </summary>
        [JsonPropertyName("qnt")]
        public double? Qnt { get; set; }

        [JsonPropertyName("totalSum")]
        public double? TotalSum { get; set; }
    }
}

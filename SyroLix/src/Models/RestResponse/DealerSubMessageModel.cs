/*
 * One message inside a dealer feedback thread, read from camelCase keys. It carries the same
 * feedbackId key that DealerMasterMessageModel uses for the thread, plus its own rowId. The three
 * flags come from the server as booleans and are not derived here, and DateInsert stays an
 * unparsed string.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class DealerSubMessageModel
    {
        [JsonPropertyName("feedbackId")]
        public int FeedbackId { get; set; }

        [JsonPropertyName("rowId")]
        public int RowId { get; set; }

        [JsonPropertyName("dateInsert")]
        public string DateInsert { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("fioShort")]
        public string FioShort { get; set; }

        [JsonPropertyName("isDealer")]
        public bool IsDealer { get; set; }

        [JsonPropertyName("canDelete")]
        public bool CanDelete { get; set; }

        [JsonPropertyName("isNewMessage")]
        public bool IsNewMessage { get; set; }
    }
}

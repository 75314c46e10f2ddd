/*
 * System.Text.Json target for one contact entry, mapping the groupId, info and notes keys.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.ContactModels
{
    public class ContactModel
    {
        [JsonPropertyName("groupId")]
        public int GroupId { get; set; }

        [JsonPropertyName("info")]
        public string Info { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }
    }
}

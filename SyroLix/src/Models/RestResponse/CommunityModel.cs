/*
 * Maps a community record from JSON whose names are PascalCase, unlike the camelCase survey option
 * names.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class CommunityModel
    {
        [JsonPropertyName("CommunityId")]
        public int CommunityId { get; set; }
        [JsonPropertyName("Descr")]
        public string Descr { get; set; }
        [JsonPropertyName("CommunityUrl")]
        public string CommunityUrl { get; set; }
    }
}

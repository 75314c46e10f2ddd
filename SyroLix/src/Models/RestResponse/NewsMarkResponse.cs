/*
 * Reply to a news mark request, with PascalCase keys and both fields passed through as plain
 * strings.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class NewsMarkResponse
    { 
        [JsonPropertyName("ErrorInfo")]
        public string ErrorInfo { get; set; }

        [JsonPropertyName("UserInfo")]
        public string UserInfo { get; set; }
    }
}

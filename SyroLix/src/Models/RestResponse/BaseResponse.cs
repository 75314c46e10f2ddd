/*
 * Deserialization shape for the errorInfo and userInfo strings of a REST response.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse;

public class BaseResponse
{
    [JsonPropertyName("errorInfo")]
    public string ErrorInfo { get; set; }

    [JsonPropertyName("userInfo")]
    public string UserInfo { get; set; }

}

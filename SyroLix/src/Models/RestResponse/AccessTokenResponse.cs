/*
 * Deserialization target for a token response, holding the user id, access and refresh tokens and
 * an info message under the JSON names given.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse;


public class AccessTokenResponse
{

    [JsonPropertyName("UserId")]
    public int UserId { get; set; }

    [JsonPropertyName("AccessToken")]
    public string AccessToken { get; set; }

    [JsonPropertyName("RefreshToken")]
    public string RefreshToken { get; set; }

    [JsonPropertyName("InfoMessage")]
    public string InfoMessage { get; set; }
}

/*
 * Refit interface for token endpoints. One exchanges mode, user name and password for an access
 * token, and the other renews an expired token. Both return raw strings.
 */
using System.Threading.Tasks;
using SyroLix.Commons.Helpers;
using Refit;

namespace SyroLix.Rest.Api
{
    public interface IAuthApi
    {
        [Headers("Authorization: Bearer")]
        [Get("/api/AccessToken?m={mode}&l={userName}&p={password}")]
        Task<string> GetAccessToken(string mode, string userName, string password);
        
        [Headers("Authorization: Bearer")]
        [Get("/api/RefreshToken?token={expiredToken}")]
        Task<string> UpdateAccessToken(string expiredToken);
    }
}

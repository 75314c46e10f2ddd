/*
 * Refit client without the bearer header; returns the guest token response body as text.
 */
using System.Threading.Tasks;
using Refit;

namespace SyroLix.Rest.Api
{
    public interface IGuestAuthApi
    {
        [Get("/api/GuestToken")]
        Task<string> GetGuestToken();
    }
}

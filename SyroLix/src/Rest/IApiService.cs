/*
 * Runs an operation that yields raw text and wraps the result as ApiResponse of TData, with
 * optional caching by key, forced refresh, cancellation and cache management.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Refit;

namespace SyroLix.Rest
{
    public interface IApiService
    {
        Task<ApiResponse<TData>> RequestAsync<TData>(Func<Task<string>> operation, string cacheKey = null, bool cacheForceUpdate = false,
            CancellationTokenSource cancellationTokenSource = null);
        
        void ClearCache(string key);
        void ResetCache();
        bool IsCacheExist(string key);
    }
}

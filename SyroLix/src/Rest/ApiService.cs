/*
 * Runs API calls through Polly policies, caches their raw JSON in memory, and returns results
 * wrapped in ApiResponse. RequestAsync takes a semaphore so that only one request runs at a time.
 * It wraps the call in three policies: a fallback that turns any error into an error response, a
 * retry for transient failures, and a one-shot retry on 401 that refreshes the token first. The
 * token is refreshed through caller-supplied delegates, using either a guest-token request or an
 * access-token update request. Those two requests use their own policies and never take the
 * semaphore.
 */
using SyroLix.Models.RestResponse;
using SyroLix.Rest.Api;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using Polly;
using Splat;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace SyroLix.Rest
{
    public class ApiService : IEnableLogger, IApiService
    {
        /// <summary>
        /// Callbacks that the owner assigns so that the 401 policy can store new tokens;
        /// SetAccessToken is also called directly, without a null check, on the refresh-token path.
        /// </summary>
        public Action<string> SetAccessToken;
        public Action<string> SetRefreshToken;

        /// <summary>
        /// Called from every fallback with the numeric HTTP status as text, or with an empty string
        /// when the failure was not a Refit.ApiException.
        /// </summary>
        public Action<string> OnFallback;

        /// <summary>
        /// The 401 policy refreshes tokens only when both getters are assigned; otherwise it simply
        /// repeats the call once with the unchanged token.
        /// </summary>
        public Func<Task<string>> GetAccessToken;
        public Func<Task<string>> GetRefreshToken;

        // Создаём объект для работы с кэшем
        protected static IMemoryCache cache;

        /// <summary>
        /// Has a count of 1, so RequestAsync calls run one after another and a token refresh never
        /// overlaps another request.
        /// </summary>
        private SemaphoreSlim _semaphore;

        /// <summary>
        /// Used only by the retry policy; 401 and 403 are absent, so those statuses are not retried
        /// with a delay.
        /// </summary>
        private HttpStatusCode[] httpStatusCodesWorthRetrying;

        protected bool IsConnected { get; set; }
        protected bool IsReachable { get; set; }

        /// <summary>
        /// Both APIs are resolved from the Splat locator once, when the instance is built.
        /// </summary>
        private readonly IAuthApi AuthApi = Splat.Locator.Current.GetService<IAuthApi>();
        private readonly IGuestAuthApi GuestApi = Splat.Locator.Current.GetService<IGuestAuthApi>();

        /// <summary>
        /// Because cache is static, every construction replaces the store shared by all instances
        /// and drops any cached entries.
        /// </summary>
        public ApiService()
        {
            // Инициализируем класс кэша
            cache = new MemoryCache(new MemoryCacheOptions());
            _semaphore = new SemaphoreSlim(initialCount: 1);

            // States that are interesting for retrying:
            // Reference: https://docs.microsoft.com/en-us/dotnet/api/system.net.httpstatuscode?view=netcore-3.1
            httpStatusCodesWorthRetrying = new HttpStatusCode[] {
                HttpStatusCode.RequestTimeout, // 408
                HttpStatusCode.InternalServerError, // 500
                HttpStatusCode.BadGateway, // 502
                HttpStatusCode.ServiceUnavailable, // 503
                HttpStatusCode.GatewayTimeout, // 504 
                HttpStatusCode.TooManyRequests // 429
            };

            // IsConnected is kept current by the event handler, but the request methods read
            // Connectivity.NetworkAccess directly instead.
            IsConnected = Connectivity.NetworkAccess == NetworkAccess.Internet;
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            IsConnected = e.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Request API (First Level Request)
        /// </summary>
        /// <typeparam name="TData">Type data for HTTP response deserialization </typeparam>
        /// <param name="operation">Api method call</param>
        /// <param name="cacheKey">Unique key for caching</param>
        /// <param name="cacheForceUpdate">If is true than ignoring actuality cache and calling the Api again</param>
        /// <param name="cancellationTokenSource">Cancellation token for current HTTP request</param>
        /// <returns></returns>
        public async Task<ApiResponse<TData>> RequestAsync<TData>(
            Func<Task<string>> operation,
            string cacheKey = null,
            bool cacheForceUpdate = false,
            CancellationTokenSource cancellationTokenSource = null
        )
        {

            // This check returns before the try block, so the semaphore is neither taken nor
            // released when offline.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return new ApiResponse<TData>("internet_not_available", "Internet not available");
            }

            try
            {
                // В случае ошибки 401 происходит обновление AccessToken эти взаимодействия только Синхронно
                await _semaphore.WaitAsync();

                // The three policies are built fresh for each call, so the captured error fields
                // in the fallback policy belong to this request alone.
                var unAuthorizedPolicy = CreateUnAuthorizedPolicy<TData>();

                // Настраиваем политику повторения запроса в случаем не подходящего статуса или ошибки на уровне клиента (таймаут и пр.)
                var retryPolicy = this.CreateRetryPolicy<TData>();

                // The wrap order is fallback, then retry, then unauthorized. A 401 is retried once
                // with a new token; a second 401 is not handled by the retry policy and reaches
                // the fallback, which returns code "401".
                var fallbackPolicy = CreateFallbackPolicy<TData>();

                // Обертываем запросы в политики: фоллбек и ретрай
                var pollyWrap = Policy.WrapAsync(fallbackPolicy, retryPolicy, unAuthorizedPolicy);

                // Without a caller source, the token comes from a new source that nobody cancels;
                // the operation delegate itself never receives the token.
                var cancellationSource = cancellationTokenSource ?? new CancellationTokenSource();

                // Выполняем запрос в политиках.
                var result = await pollyWrap.ExecuteAsync(
                    action: async ctx =>
                    {
                        string cacheData = null;

                        // Некоторые запросы могут содержать просто синхронизацию данных и мы не будем хранить результат в кэше
                        if (!cacheForceUpdate && cacheKey != null)
                        {
                            // The cache holds raw JSON strings, and GetCache returns null for a
                            // missing key, which forces a call to the API below.
                            cacheData = GetCache<string>(cacheKey);
                            if (cacheData != null)
                            {
                                // Start the async method that we are waiting
                                await Task.Delay(100);
                            }
                        }

                        // With cacheForceUpdate set, the cache is not read but is still
                        // overwritten with the fresh response whenever a key is given.
                        if (cacheForceUpdate || cacheData == null)
                        {
                            // This runs on every attempt, including those repeated by the retry
                            // and 401 policies.
                            cacheData = await operation();
                            if (cacheKey != null)
                            {
                                SetCache(cacheKey, cacheData);
                            }
                        }

                        TData data;
                        try
                        {
                            // Deserialization happens on each call, even on a cache hit, so cached
                            // strings are never trusted as already parsed.
                            data = JsonSerializer.Deserialize<TData>(cacheData, App.JsonSettings);
                        }
                        catch
                        {
                            // A response that fails to parse is removed from the cache so that the
                            // next call fetches it again. A JsonException is not retried, so the
                            // fallback returns "NetworkError" / "Network Error".
                            if (cacheKey != null)
                            {
                                ClearCache(cacheKey);
                            }
                            throw;
                        }
                        return new ApiResponse<TData>(data);
                    },
                    cancellationToken: cancellationSource.Token
                );

                return result;
            }
            catch
            {
                throw;
            }
            finally
            {
                // Освобождаем семафор что бы другие потоки смогли работать
                _semaphore.Release();
            }
        }

        /// <summary>
        /// Fetches a guest token under retry and fallback only; it takes no semaphore because it is
        /// called from the 401 policy while RequestAsync already holds it.
        /// </summary>
        private async Task<ApiResponse<string>> GuestTokenRequestAsync(
            CancellationTokenSource cancellationTokenSource = null
        )
        {

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return new ApiResponse<string>("internet_not_available", "Internet not available", null);
            }

            try
            {
                // Настраиваем политику повторения запроса в случаем не подходящего статуса или ошибки на уровне клиента (таймаут и пр.)
                var retryPolicy = this.CreateRetryPolicy<string>();
                var fallbackPolicy = CreateFallbackPolicy<string>();

                // Обертываем запросы в политики: фоллбек и ретрай
                var pollyWrap = Policy.WrapAsync(fallbackPolicy, retryPolicy);

                var cancellationSource = cancellationTokenSource ?? new CancellationTokenSource();

                // Выполняем запрос в политиках.
                var result = await pollyWrap.ExecuteAsync(
                    action: async ctx =>
                    {
                        // The guest API's string result is returned as-is, with no JSON parsing.
                        return new ApiResponse<string>(await this.GuestApi.GetGuestToken());
                    },
                    cancellationToken: cancellationSource.Token
                );

                return result;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Exchanges the expired access token for a new pair. Like the guest request, it avoids the
        /// semaphore and returns an error response instead of throwing.
        /// </summary>
        private async Task<ApiResponse<AccessTokenResponse>> UpdateAccessTokenRequestAsync(
            string expiredToken,
            CancellationTokenSource cancellationTokenSource = null
        )
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                return new ApiResponse<AccessTokenResponse>("internet_not_available", "Internet not available");
            }

            // Настраиваем политику повторения запроса в случаем неуспешного ответа или ошибки на уровне клиента (таймаут и тд.)
            var retryPolicy = CreateRetryPolicy<AccessTokenResponse>();

            var fallbackPolicy = CreateFallbackPolicy<AccessTokenResponse>();

            // Обертываем запросы в политики: фоллбек и ретрай
            var pollyWrap = Policy.WrapAsync(fallbackPolicy, retryPolicy);

            var cancellationSource = cancellationTokenSource ?? new CancellationTokenSource();

            // Выполняем запрос в политиках.
            var result = await pollyWrap.ExecuteAsync(
                action: async ctx =>
                {
                    // The API result is parsed as AccessTokenResponse; a parse failure is not
                    // retried and goes straight to the fallback.
                    return new ApiResponse<AccessTokenResponse>(JsonSerializer.Deserialize<AccessTokenResponse>(await AuthApi.UpdateAccessToken(expiredToken), App.JsonSettings));
                },
                cancellationToken: cancellationSource.Token
            );

            return result;
        }

        /// <summary>
        /// Настраиваем политику повторения запроса в случаем неподходящего статуса или ошибки на уровне клиента (таймаут и пр.)
        /// </summary>
        /// <typeparam name="TData">Тип данных объекта в ApiResponse</typeparam>
        /// <returns></returns>
        protected AsyncPolicy<ApiResponse<TData>> CreateRetryPolicy<TData>()
        {
            // Handles network errors, timeouts (TaskCanceledException) and API errors whose status
            // is listed. It makes two retries after waiting 2 s and then 4 s (2 × attempt), so at
            // most three attempts are made.
            return Policy<ApiResponse<TData>>.Handle<HttpRequestException>()
                .Or<Refit.ApiException>(ex => httpStatusCodesWorthRetrying.Contains(ex.StatusCode))
                .Or<TaskCanceledException>()
                .WaitAndRetryAsync(
                    2,
                    attempt => TimeSpan.FromSeconds(2 * attempt),
                    (ex, span) =>
                    {
                        this.Log().Debug($"(retry policy): {span}");
                    }
                );
        }

        /// <summary>
        /// The error code and message are captured in the closure. Polly calls the onFallback
        /// handler before the fallback action, so the action sees the values that the handler set
        /// from the exception.
        /// </summary>
        protected AsyncPolicy<ApiResponse<TData>> CreateFallbackPolicy<TData>()
        {
            // Empty values stand for "not an ApiException" and become "NetworkError" / "Network
            // Error" in the response.
            string errorCode = "", errorMessage = "";

            return Policy<ApiResponse<TData>>
                .Handle<Exception>()
                .FallbackAsync(ct =>
                {
                    return Task.FromResult(new ApiResponse<TData>(
                        !string.IsNullOrEmpty(errorCode) ? errorCode : "NetworkError",
                        !string.IsNullOrEmpty(errorMessage) ? errorMessage : "Network Error"
                    ));
                },

                async e =>
                {
                    // Every handled exception is logged, whatever its type.
                    this.Log().Error(e.Exception, "(fallback policy)");

                    if (e.Exception is Refit.ApiException exception)
                    {
                        string currentError = $"Error {((int)exception.StatusCode)} ({exception.StatusCode})";
                        this.Log().Error(currentError);

                        // Example: a 403 sets errorCode to "403" and the message to the 403 text,
                        // while a 404 falls to the default case with the message "Error 404
                        // (NotFound)".
                        errorCode = ((int)exception.StatusCode).ToString();

                        switch (errorCode)
                        {
                            case "401":
                                errorMessage = "Ошибка авторизации";
                                break;
                            case "403":
                                errorMessage = "Доступ запрещён";
                                break;
                            case "503":
                                errorMessage = "Сервис временно недоступен";
                                break;
                            case "429":
                                errorMessage = "Слишком много запросов";
                                break;
                            default:
                                errorMessage = currentError;
                                break;
                        }
                    }

                    // OnFallback fires for nested token requests as well, since they build their
                    // own fallback policies.
                    OnFallback?.Invoke(!string.IsNullOrEmpty(errorCode) ? errorCode : "");
                    await Task.FromResult(true);
                });
        }

        /// <summary>
        /// Sits innermost, so each attempt made by the retry policy can trigger its own single
        /// token refresh.
        /// </summary>
        protected AsyncPolicy<ApiResponse<TData>> CreateUnAuthorizedPolicy<TData>()
        {
            // Only Refit exceptions with status 401 are handled; the refresh runs in onRetry,
            // before the operation is called again.
            return Policy<ApiResponse<TData>>
                .Handle<Refit.ApiException>(ex => ex.StatusCode == HttpStatusCode.Unauthorized)
                .RetryAsync(
                    1,
                    async (exception, retryCount) =>
                    {
                        // Обновление AccessToken в случае просроченного AccessToken (Ошибка 401)
                        if (GetRefreshToken != null && GetAccessToken != null)
                        {
                            // An empty or null refresh token leads to the guest path; otherwise
                            // the access token is updated.
                            string currRefreshToken = await GetRefreshToken();

                            // Если у нас нету токена обновления то нам надо получить гостевой токен
                            if (string.IsNullOrEmpty(currRefreshToken))
                            {
                                // The guest token is stored only when the response is non-null and
                                // reports success; otherwise the retry uses the old token.
                                var guestTokenResponse = await GuestTokenRequestAsync();
                                if (guestTokenResponse != null && guestTokenResponse.IsSuccess)
                                {
                                    // Сохраняем global Access token
                                    SetAccessToken?.Invoke(
                                        guestTokenResponse.Result
                                    );

                                }
                            }
                            else
                            {
                                // The expired access token is read before it is overwritten on the
                                // next line, because the update request is sent with this value.
                                string currAccessToken = await GetAccessToken();

                                // The refresh token is stored as the current access token while
                                // the update request runs; the result below then replaces it.
                                SetAccessToken(currRefreshToken);

                                ApiResponse<AccessTokenResponse> accessTokenResponse = await UpdateAccessTokenRequestAsync(currAccessToken);
                                // If the update fails, both stored tokens are set to empty
                                // strings; a later 401 with an empty refresh token then takes the
                                // guest-token path.
                                bool status = accessTokenResponse != null && accessTokenResponse.IsSuccess;

                                // Сохраняем global Access token
                                SetAccessToken?.Invoke(
                                    status ? accessTokenResponse.Result.AccessToken : ""
                                );

                                // Сохраняем global Refresh token
                                SetRefreshToken?.Invoke(
                                    status ? accessTokenResponse.Result.RefreshToken : ""
                                );
                            }
                        }
                    }
                );
        }

        /// <summary>
        /// Сохраняем данные в кэш
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">Уникальный ключ</param>
        /// <param name="value">Значение</param>
        protected void SetCache<T>(string key, T value)
        {
            // Entries expire 6 hours after being set; RequestAsync uses only this overload.
            cache.Set(key, value, TimeSpan.FromHours(6));
        }

        /// <summary>
        /// Expires at a fixed moment instead of after a relative interval.
        /// </summary>
        protected void SetCache<T>(string key, T value, DateTimeOffset absoluteExpiry)
        {
            cache.Set(key, value, absoluteExpiry);
        }
        /// <summary>
        /// Получаем кэшированные данные
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key">Уникальный ключ</param>
        /// <returns></returns>
        protected T GetCache<T>(string key)
        {
            // A missing key returns default(T), which is null for the strings that RequestAsync
            // stores.
            if (cache.TryGetValue(key, out T value))
            {
                return value;
            }
            return default(T);
        }

        /// <summary>
        /// Removing a key that is not present has no effect.
        /// </summary>
        public void ClearCache(string key)
        {
            cache.Remove(key);
        }

        public void ResetCache()
        {
            // Replaces the shared static store, so all instances lose their cached entries.
            cache = new MemoryCache(new MemoryCacheOptions());
        }

        /// <summary>
        /// Checks only whether the key is present, without reading the value as a typed result.
        /// </summary>
        public bool IsCacheExist(string key)
        {
            return cache.TryGetValue(key, out _);
        }
    }
}

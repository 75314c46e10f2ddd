/*
 * Checks the request rules of the view-model base and the API service. A stub service that fails
 * with a chosen code shows which codes an error mask hides. The registered service is exercised
 * for caching and for bodies that cannot be parsed. The user manager's notification counts are
 * checked against the shell's badge texts. The cache tests share one key and clear it at start and
 * end, so no run sees another run's entry.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Splat;
using SyroLix.Common.Managers;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.ViewModels;
using Xamarin.Forms;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class RequestRulesTests
    {
        /// <summary>
        /// Stub that answers every request with a failed response carrying Code and the message
        /// "error " followed by that code, without ever running the operation.
        /// </summary>
        class FailingApi : IApiService
        {
            public string Code;
            public Task<SyroLix.Rest.ApiResponse<T>> RequestAsync<T>(Func<Task<string>> operation, string cacheKey = null,
                bool cacheForceUpdate = false, CancellationTokenSource cancellationTokenSource = null)
                => Task.FromResult(new SyroLix.Rest.ApiResponse<T>(Code, "error " + Code));
            public void ClearCache(string key) { }
            public void ResetCache() { }
            public bool IsCacheExist(string key) => false;
        }

        class Probe : BaseViewModel
        {
            public Probe(string code) => ApiService = new FailingApi { Code = code };
            /// <summary>
            /// Passes the mask through to RequestApi; the empty-string operation is never run
            /// because the stub ignores it.
            /// </summary>
            public Task Call(uint mask) => RequestApi<string>(() => Task.FromResult(""), hideErrorsMask: mask);
        }

        [Theory]
        [InlineData("401", 3u, "")]
        [InlineData("403", 3u, "")]
        [InlineData("503", 3u, "error 503")]
        [InlineData("503", 12u, "")]
        [InlineData("429", 12u, "")]
        public void ErrorMaskHidesOnlyCodesWhoseBitIsSet(string code, uint mask, string shown) => Run(async () =>
        {
            var probe = new Probe(code);
            await probe.Call(mask);
            // An empty Error means the code was hidden; otherwise the stub's message comes through
            // unchanged.
            Assert.Equal(shown, probe.Error);
        });

        [Fact]
        public void CachedKeyIsServedUntilCleared() => Run(async () =>
        {
            var api = Locator.Current.GetService<IApiService>();
            var calls = 0;
            // Counts how often the server would be asked; the second request with the same key
            // must leave this at 1.
            Func<Task<string>> operation = () => { calls++; return Task.FromResult("[1,2]"); };
            // The service history page caches under this key and the survey page clears it after a survey is sent.
            api.ClearCache("GetRenovationHistory");
            await api.RequestAsync<int[]>(operation, "GetRenovationHistory");
            var cached = await api.RequestAsync<int[]>(operation, "GetRenovationHistory");
            Assert.Equal(1, calls);
            Assert.Equal(new[] { 1, 2 }, cached.Result);
            api.ClearCache("GetRenovationHistory");
            Assert.False(api.IsCacheExist("GetRenovationHistory"));
        });

        [Fact]
        public void ABodyThatIsNotJsonComesBackAsANetworkError() => Run(async () =>
        {
            var api = Locator.Current.GetService<IApiService>();
            var body = "not json";
            api.ClearCache("GetRenovationHistory");
            var response = await api.RequestAsync<int[]>(() => Task.FromResult(body), "GetRenovationHistory");
            Assert.Equal("NetworkError", response.ErrorCode);
            // The bad body is not kept, so the next call asks the server again.
            body = "[1]";
            Assert.Equal(new[] { 1 }, (await api.RequestAsync<int[]>(() => Task.FromResult(body), "GetRenovationHistory")).Result);
            api.ClearCache("GetRenovationHistory");
        });

        [Fact]
        public void BadgesCountNewsServiceAndMessages() => Run(async () =>
        {
            await SignOut();
            var root = ((AppShell)Shell.Current).ViewModel;
            var userManager = Locator.Current.GetService<UserManager>();
            userManager.UpdateClientNotifications(new ClientNotificationsModel
            {
                NewNewsQnt = 2, NewDealerNewsQnt = 1, CarServiceEventsQnt = 1, NewSurveyQnt = 1,
                ServiceAppointmentExists = true, NewMessagesQnt = 0
            });
            // Both the news and service badges are expected to read 3 from the counts above, while
            // zero new messages must leave the contacts badge null.
            Assert.Equal("3", root.HomepageNewsNotifyText);
            Assert.Equal("3", root.HomepageServiceNotifyText);
            Assert.Null(root.HomepageContactsNotifyText);
            userManager.UpdateClientNotifications();
        });
    }
}

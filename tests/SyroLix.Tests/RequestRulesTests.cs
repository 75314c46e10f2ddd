using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Refit;
using Splat;
using SyroLix.Common.Managers;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.ViewModels;
using Xunit;

namespace SyroLix.Tests
{
    public class RequestRulesTests
    {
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
            public Task Call(uint mask) => RequestApi<string>(() => Task.FromResult(""), hideErrorsMask: mask);
        }

        [Theory]
        [InlineData("401", 3u, "")]
        [InlineData("403", 3u, "")]
        [InlineData("503", 3u, "error 503")]
        [InlineData("503", 12u, "")]
        [InlineData("429", 12u, "")]
        [InlineData("401", 12u, "error 401")]
        public async Task ErrorMaskHidesOnlyCodesWhoseBitIsSet(string code, uint mask, string shown)
        {
            Locator.CurrentMutable.RegisterConstant<IApiService>(new FailingApi { Code = code });
            var probe = new Probe();
            await probe.Call(mask);
            Assert.Equal(shown, probe.Error);
        }

        [Fact]
        public async Task CachedKeyIsServedUntilCleared()
        {
            var api = new ApiService();
            var calls = 0;
            Func<Task<string>> operation = () => { calls++; return Task.FromResult("[1,2]"); };
            await api.RequestAsync<int[]>(operation, Constants.GET_RENOVATION_HISTORY);
            var cached = await api.RequestAsync<int[]>(operation, Constants.GET_RENOVATION_HISTORY);
            Assert.Equal(1, calls);
            Assert.Equal(new[] { 1, 2 }, cached.Result);
            // The survey page clears the history under this literal after a survey is sent.
            api.ClearCache("GetRenovationHistory");
            await api.RequestAsync<int[]>(operation, Constants.GET_RENOVATION_HISTORY);
            Assert.Equal(2, calls);
        }

        [Fact]
        public async Task HttpFailureBecomesItsStatusCode()
        {
            var api = new ApiService();
            string fallback = null;
            api.OnFallback = code => fallback = code;
            var response = await api.RequestAsync<int[]>(async () => throw await ApiException.Create(
                new HttpRequestMessage(HttpMethod.Get, "http://127.0.0.1/api/ClientCars"), HttpMethod.Get,
                new HttpResponseMessage(HttpStatusCode.Forbidden), new RefitSettings()));
            Assert.Equal(Constants.SERVER_ERROR_CODE_403, response.ErrorCode);
            Assert.Equal("Доступ запрещён", response.Error);
            Assert.Equal("403", fallback);
            var broken = await api.RequestAsync<int[]>(() => Task.FromResult("not json"));
            Assert.Equal("NetworkError", broken.ErrorCode);
        }

        [Fact]
        public void BadgesCountNewsServiceAndMessages()
        {
            var userManager = new UserManager();
            Locator.CurrentMutable.RegisterConstant(userManager);
            var root = new AppShell.RootViewModel();
            userManager.UpdateClientNotifications(new ClientNotificationsModel
            {
                NewNewsQnt = 2, NewDealerNewsQnt = 1, CarServiceEventsQnt = 1, NewSurveyQnt = 1,
                ServiceAppointmentExists = true, NewMessagesQnt = 0
            });
            Assert.Equal("3", root.HomepageNewsNotifyText);
            Assert.Equal("3", root.HomepageServiceNotifyText);
            Assert.Null(root.HomepageContactsNotifyText);
        }
    }
}

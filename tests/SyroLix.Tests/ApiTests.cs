/*
 * Calls ApiService, the Refit clients and UserManager directly against the test server, checking
 * error codes, token handling and the basket without going through any page. Each test signs in or
 * out first, so the tokens UserManager holds come from that test.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Splat;
using SyroLix.Common.Managers;
using SyroLix.Models.RestResponse;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    /// <summary>The app's own ApiService and Refit clients, as Bootstrapper registers them, against the server stand-in.</summary>
    public class ApiTests
    {
        /// <summary>
        /// Looked up in Splat's locator on every access rather than kept in fields.
        /// </summary>
        static IApiService Api => Locator.Current.GetService<IApiService>();
        static IClientApi Client => Locator.Current.GetService<IClientApi>();
        static IAuthApi Auth => Locator.Current.GetService<IAuthApi>();
        static UserManager Users => Locator.Current.GetService<UserManager>();

        /// <summary>
        /// Asserts a null error code for the correct password and 403 for any other. Result is null
        /// when the login is refused, as the wrong-password call shows.
        /// </summary>
        static async Task<AccessTokenResponse> LogIn(string password)
        {
            var response = await Api.RequestAsync<AccessTokenResponse>(() => Auth.GetAccessToken("1", "demo@example.com", password));
            Assert.Equal(password == "demo123" ? null : Constants.SERVER_ERROR_CODE_403, response.ErrorCode);
            return response.Result;
        }

        [Fact]
        public void AGuestWithoutATokenGetsOneAndIsRefusedUserCalls() => Run(async () =>
        {
            await SignOut();
            // With the access token cleared, the contacts call runs as a guest, succeeds and
            // leaves a token behind. The client call still gets 403 with the server's message.
            Users.UpdateAccessToken("");

            var contacts = await Api.RequestAsync<object>(() => Client.GetDistributorContacts());
            var client = await Api.RequestAsync<ClientInfoModel>(() => Client.ClientInfo());

            Assert.True(contacts.IsSuccess);
            Assert.NotEqual("", await Users.AccessTokenObservable.FirstAsync());
            Assert.Equal(Constants.SERVER_ERROR_CODE_403, client.ErrorCode);
            Assert.Equal("Доступ запрещён", client.Error);
        });

        [Fact]
        public void LoginGivesTheClientAndAnExpiredTokenIsRefreshedOnce() => Run(async () =>
        {
            await SignOut();
            Assert.Null(await LogIn("wrong"));
            var tokens = await LogIn("demo123");
            Users.UpdateAccessToken(tokens.AccessToken);
            Users.UpdateRefreshToken(tokens.RefreshToken);

            var client = await Api.RequestAsync<ClientInfoModel>(() => Client.ClientInfo());
            Assert.Equal("Иван Петров", client.Result.Description);

            var refreshes = 0;
            // Skip(1) drops the value emitted on subscribe, so refreshes counts only the values
            // pushed while the expired call runs.
            using (Users.RefreshTokenObservable.Skip(1).Subscribe(_ => refreshes++))
            {
                // With the access token expired, RequestAsync refreshes once and retries. So the
                // client still arrives, the access token changes and the refresh token stays the
                // same.
                Server.ExpireAccessTokens();
                client = await Api.RequestAsync<ClientInfoModel>(() => Client.ClientInfo());
            }
            Assert.Equal("Иван Петров", client.Result.Description);
            Assert.Equal(1, refreshes);
            Assert.NotEqual(tokens.AccessToken, await Users.AccessTokenObservable.FirstAsync());
            Assert.Equal(tokens.RefreshToken, await Users.RefreshTokenObservable.FirstAsync());
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
            await SignOut();
        });

        [Fact]
        public void TwoItemsAddedToTheBasketComeBackFromIt() => Run(async () =>
        {
            await SignIn();
            // Emptying the basket first lets the check below see only the two items added here.
            // The same call cleans up at the end.
            await Api.RequestAsync<BaseResponse>(() => Client.DeleteItemFromBasket(null));

            await Api.RequestAsync<BaseResponse>(() => Client.AddItemToBasket(12, "SP1000"));
            await Api.RequestAsync<BaseResponse>(() => Client.AddItemToBasket(11, "SP1001"));
            var basket = await Api.RequestAsync<BasketItemModel[]>(() => Client.GetBasket());

            // Sorting the (dealer id, item code) pairs by code puts SP1000 from dealer 12 first,
            // whatever order the server groups the dealers in.
            Assert.Equal(new[] { (12, "SP1000"), (11, "SP1001") },
                basket.Result.SelectMany(d => d.ItemList.Select(i => (d.DealerId, i.Item))).OrderBy(x => x.Item2));
            await Api.RequestAsync<BaseResponse>(() => Client.DeleteItemFromBasket(null));
            await SignOut();
        });
    }
}

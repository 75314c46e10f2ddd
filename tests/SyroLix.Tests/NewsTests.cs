using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class NewsTests
    {
        [Fact]
        public void AGuestReadsTheDistributorsNewsAndIsAskedToLogInForTheDealers() => Run(async () =>
        {
            await SignOut();
            await Go("//HomePageNews");
            await Tap("Distributor news");
            Assert.Contains("Новый кроссовер X", Show());
            await Go("//HomePageNews");
            await Tap("Dealer news");
            Assert.Contains("[button] Login", Show());
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Dealer news");
            Assert.DoesNotContain("[button] Login", Show());
            await SignOut();
        });
    }
}

/*
 * Checks that a signed-in session survives a restart. After sign-in, a new user manager built from
 * the saved state must report the same access and refresh tokens and an authorised state. The test
 * signs out at the end.
 */
using System.Reactive.Linq;
using System.Threading.Tasks;
using Splat;
using SyroLix.Common.Managers;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class SessionTests
    {
        [Fact]
        public void TheSignedInSessionIsThereAfterARestart() => Run(async () =>
        {
            await SignIn();
            var running = Locator.Current.GetService<UserManager>();

            // A restarted app builds its user manager afresh from what the running one saved.
            var restarted = new UserManager();

            Assert.Equal(await running.AccessTokenObservable.FirstAsync(), await restarted.AccessTokenObservable.FirstAsync());
            Assert.Equal(await running.RefreshTokenObservable.FirstAsync(), await restarted.RefreshTokenObservable.FirstAsync());
            Assert.True(await restarted.IsAuthorisedObservable.FirstAsync());
            await SignOut();
        });
    }
}

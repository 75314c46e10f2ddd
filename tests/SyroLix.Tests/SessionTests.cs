using System;
using System.Reactive.Linq;
using SyroLix.Common.Managers;
using Xunit;

namespace SyroLix.Tests
{
    public class SessionTests
    {
        [Fact]
        public void TokensSavedByUserManagerAreThereAfterARestart()
        {
            var access = "access-" + Guid.NewGuid();
            var refresh = "refresh-" + Guid.NewGuid();
            var before = new UserManager();
            before.Subscribe();
            before.UpdateAccessToken(access);
            before.UpdateRefreshToken(refresh);

            var after = new UserManager();

            Assert.Equal(access, after.AccessTokenObservable.FirstAsync().Wait());
            Assert.Equal(refresh, after.RefreshTokenObservable.FirstAsync().Wait());
            Assert.True(after.IsAuthorisedObservable.FirstAsync().Wait());
        }
    }
}

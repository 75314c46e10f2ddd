using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class ContactsTests
    {
        [Fact]
        public void TheDistributorsPhoneEmailAndWebLinkGoToTheLauncher() => Run(async () =>
        {
            await Go("//HomePageContacts");
            await Tap("Contact Import Distributor");
            Assert.Contains("Официальный дистрибьютор", Show());

            await Tap("+78000000000");
            await Tap("info@distributor.example");
            await Tap("https://distributor.example");

            Assert.Contains("[request] open tel:+78000000000", Printed);
            Assert.Contains("[request] open mailto:info@distributor.example", Printed);
            Assert.Contains("[request] open https://distributor.example", Printed);
        });

        [Fact]
        public void SwitchingToRussianAndBackChangesTheShownTexts() => Run(async () =>
        {
            await Go("//SettingsPage");
            await Go("LanguageSelectPage");
            await Tap("Russian");
            Assert.Contains("Английский", Show());
            await Tap("Английский");
            Assert.Contains("Russian", Show());
        });
    }
}

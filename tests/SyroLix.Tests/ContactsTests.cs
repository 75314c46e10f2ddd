using System.Threading.Tasks;
using SyroLix.Host;
using Xamarin.Forms;
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class ContactsTests
    {
        /// <summary>Goes to the tab and closes the pages pushed on it, so the test starts and ends on its root.</summary>
        private static async Task Root(string route)
        {
            await Go(route);
            await Shell.Current.Navigation.PopToRootAsync();
            await Program.Settle();
        }

        [Fact]
        public void TheDistributorsPhoneEmailAndWebLinkGoToTheLauncher() => Run(async () =>
        {
            await Root("//HomePageContacts");
            await Tap("Contact Import Distributor");
            Assert.Contains("Официальный дистрибьютор", Show());

            await Tap("+78000000000");
            await Tap("info@distributor.example");
            await Tap("https://distributor.example");

            Assert.Contains("[request] open tel:+78000000000", Printed);
            Assert.Contains("[request] open mailto:info@distributor.example", Printed);
            Assert.Contains("[request] open https://distributor.example", Printed);
            await Root("//HomePageContacts");
        });

        [Fact]
        public void TheDealersPhoneEmailAndWebLinkGoToTheLauncher() => Run(async () =>
        {
            await SignIn();
            await Root("//HomePageContacts");
            await Tap("Contact dealer");
            Assert.Contains("Автоцентр Север", Show());

            await Tap("+74950000011");
            await Tap("service11@dealer1.example");
            await Tap("https://dealer1.example");

            Assert.Contains("[request] open tel:+74950000011", Printed);
            Assert.Contains("[request] open mailto:service11@dealer1.example", Printed);
            Assert.Contains("[request] open https://dealer1.example", Printed);
            await Root("//HomePageContacts");
            await SignOut();
        });

        [Fact]
        public void DecliningThenChoosingAnotherDealerChangesItsContactsAndNews() => Run(async () =>
        {
            await SignIn();
            await Root("//HomePageNews");
            await Tap("Dealer news");
            await Tap("All news");
            await Root("//HomePageContacts");
            await Tap("Select dealer");
            await Tap("Волга Авто");
            await Answer("n");
            await Tap("Волга Авто");
            await Answer("y");
            await Answer("");

            await Root("//HomePageContacts");
            await Tap("Contact dealer");
            Assert.Contains("+78430000031", Show());
            await Root("//HomePageNews");
            Assert.Matches(@"Dealer news\n\d+\. 1\n", Show());
            await Tap("Dealer news");
            await Tap("All news");
            Assert.Contains("Сезонная проверка", Show());

            await Root("//HomePageContacts");
            await Tap("Select dealer");
            await Tap("Автоцентр Север");
            await Answer("y");
            await Answer("");
            await SignOut();
        });

        [Fact]
        public void ANewMessageIsSentAndAnsweredInItsChat() => Run(async () =>
        {
            await SignIn();
            await Root("//HomePageContacts");
            await Tap("Dealer messages");
            await Tap("New message");
            await Tap("Direction type");
            await Answer("1");
            await Tap("Message type");
            await Answer("1");
            await Tap("MessageReason");
            await Answer("1");
            await Type("[editor Message text]", "Когда будет готова машина?");
            await Tap("Send Request");
            await Answer("");

            Assert.Contains("Новое", Show());
            await Tap("Новое");
            await Type("[entry Add comment]", "Спасибо, жду");
            await Tap("send_btn");
            Assert.Contains("Спасибо, жду", Show());
            await Root("//HomePageContacts");
            await SignOut();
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
            await Root("//SettingsPage");
        });
    }
}

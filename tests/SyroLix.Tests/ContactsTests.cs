/*
 * Drives the Contacts tab and the language page on the running app. Tapping a phone number, an
 * email or a web link hands the launcher a tel:, mailto: or plain address, which the host prints
 * as a "[request] open" line found in Printed. Tests go back to a tab root at the end, and the
 * dealer test restores the first dealer, since navigation and the chosen dealer carry over to
 * later tests.
 */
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
            await Go("//HomePageContacts");
        });

        [Fact]
        public void TheDealersPhoneEmailAndWebLinkGoToTheLauncher() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageContacts");
            await Tap("Contact dealer");
            Assert.Contains("Автоцентр Север", Show());

            await Tap("+74950000011");
            await Tap("service11@dealer1.example");
            await Tap("https://dealer1.example");

            Assert.Contains("[request] open tel:+74950000011", Printed);
            Assert.Contains("[request] open mailto:service11@dealer1.example", Printed);
            Assert.Contains("[request] open https://dealer1.example", Printed);
            await Go("//HomePageContacts");
            await SignOut();
        });

        [Fact]
        public void DecliningThenChoosingAnotherDealerChangesItsContactsAndNews() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Dealer news");
            await Tap("All news");
            await Go("//HomePageContacts");
            await Tap("Select dealer");
            await Tap("Волга Авто");
            // "n" declines the first pick and nothing changes. The second pick is confirmed with
            // "y", and the alert that follows is dismissed.
            await Answer("n");
            await Tap("Волга Авто");
            await Answer("y");
            await Answer("");

            await Go("//HomePageContacts");
            await Tap("Contact dealer");
            Assert.Contains("+78430000031", Show());
            await Go("//HomePageNews");
            // The numbered line after Dealer news now reads 1, the same badge NewsTests parses,
            // and the news list holds the new dealer's item.
            Assert.Matches(@"Dealer news\n\d+\. 1\n", Show());
            await Tap("Dealer news");
            await Tap("All news");
            Assert.Contains("Сезонная проверка", Show());

            await Go("//HomePageContacts");
            // Switching back to the first dealer leaves it chosen for later tests.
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
            await Go("//HomePageContacts");
            await Tap("Dealer messages");
            await Tap("New message");
            await Tap("Direction type");
            // Each picker waits for an answer, and the number given selects an option.
            await Answer("2");
            await Tap("Message type");
            await Answer("1");
            await Tap("MessageReason");
            await Answer("1");
            await Type("[editor Message text]", "Когда будет готова машина?");
            // Changing the direction after a type and a reason were picked makes sending show the
            // prompt to choose a type, so both are picked again.
            await Tap("Direction type");
            await Answer("1");
            await Tap("Send Request");
            Assert.Contains("Выберите тип обращения", Show());
            await Tap("Message type");
            await Answer("1");
            await Tap("MessageReason");
            await Answer("1");
            await Tap("Send Request");
            await Answer("");

            // The sent request is listed under its new status. Opening it shows the chat, where
            // the comment sent appears.
            Assert.Contains("Новое", Show());
            await Tap("Новое");
            await Type("[entry Add comment]", "Спасибо, жду");
            await Tap("send_btn");
            Assert.Contains("Спасибо, жду", Show());
            await Go("//HomePageContacts");
            await SignOut();
        });

        [Fact]
        public void SwitchingToRussianAndBackChangesTheShownTexts() => Run(async () =>
        {
            await Go("//SettingsPage");
            await Go("LanguageSelectPage");
            // With Russian chosen, the page names English in Russian, which shows the texts
            // switched. Tapping it switches back.
            await Tap("Russian");
            Assert.Contains("Английский", Show());
            await Tap("Английский");
            Assert.Contains("Russian", Show());
            await Go("//SettingsPage");
        });
    }
}

/*
 * Drives the running app through its screens as a user would: each test starts from a shell state,
 * types into and taps labelled items, then reads the printed screen with Show and asserts on its
 * text. The tests cover the spare-parts basket, the service tab's count on My Car and a dealer
 * chat.
 */
using Xunit;
using static SyroLix.Tests.AppHost;

namespace SyroLix.Tests
{
    public class PiecesTests
    {
        [Fact]
        public void ThePartAddedFromSparePartsShowsInTheBasketWithItsDealersPrice() => Run(async () =>
        {
            await StartOnTheServiceTab("Spare parts");
            await Type("[entry ]", "Свеча");
            await Tap("SP1012");
            await Tap("Автоцентр Север (Юг)");
            await Tap("[button] Add to basket");
            await Tap("basket_icon");
            var basket = Show();
            Assert.Contains("== BasketPage", basket);
            Assert.Contains("Автоцентр Север (Юг)", basket);
            Assert.Contains("2,340 ₽", basket);
        });

        [Fact]
        public void TheServiceTabShowsTheServiceEventsCountOnMyCar() => Run(async () =>
        {
            await StartOnTheServiceTab();
            // Expects the line after My Car to be a numbered item whose text begins with a digit
            // from 1 to 9, so a count of zero fails.
            Assert.Matches(@"My Car\r?\n\d+\. [1-9]", Show());
        });

        [Fact]
        public void ADealerMessageOpensItsChatWithTheMastersAnswer() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageContacts");
            await Tap("Dealer messages");
            await Tap("Message ID 301");
            Assert.Contains("ТО-3 — через 45 000 км или 36 месяцев.", Show());
        });
    }
}

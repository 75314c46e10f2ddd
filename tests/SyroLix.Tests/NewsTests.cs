/*
 * Drives the News tab on the running app: distributor and dealer news for guests and for users,
 * read marks, the full history lists, photo zoom and the dealer's marketing actions. The text Show
 * returns is searched for seeded titles to tell which list or page is in front.
 */
using System.Text.RegularExpressions;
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
            // A guest sees a Login button in place of dealer news. After signing in, the same page
            // no longer offers it.
            Assert.Contains("[button] Login", Show());
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Dealer news");
            Assert.DoesNotContain("[button] Login", Show());
            await SignOut();
        });

        [Fact]
        public void AUserReadsTheDistributorsAndTheDealersLatestNews() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Distributor news");
            Assert.Contains("Новый кроссовер X", Show());
            await Go("//HomePageNews");
            await Tap("Dealer news");
            Assert.Contains("Скидка на шиномонтаж", Show());
        });

        /// <summary>
        /// Reads the number on the numbered line after "Dealer news". The "0" prefix turns a
        /// missing match into 0 and leaves a real one intact: "3" becomes "03", which parses as 3.
        /// </summary>
        static int DealerBadge() => int.Parse("0" + Regex.Match(Show(), @"Dealer news\n\d+\. (\d+)").Groups[1].Value);

        [Fact]
        public void MarkingADealerNewsCardReadAndUnreadShowsInItsListsAndMovesTheBadge() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Dealer news");
            await Tap("All news");
            await Back();
            await Tap("Show more");
            // Marking the card read turns its button to Read, and the badge is noted. Tapping Read
            // in the full list makes the card unread again, and the badge rises by one.
            await Tap("[button] Mark as read");
            Assert.Contains("[button] Read", Show());
            await Go("//HomePageNews");
            var marked = DealerBadge();
            await Tap("Dealer news");
            Assert.Contains("[button] Read", Show());
            await Tap("All news");
            await Tap("[button] Read");
            await Back();
            Assert.DoesNotContain("[button] Read", Show());
            await Go("//HomePageNews");
            Assert.Equal(marked + 1, DealerBadge());
        });

        [Fact]
        public void AllNewsOfAModeListsEveryNewsOfThatMode() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Distributor news");
            // The latest-news page leaves this older item out, and only the full history lists it.
            Assert.DoesNotContain("Сервисная кампания", Show());
            await Tap("All news");
            Assert.Contains("== NewsHistoryPage", Show());
            Assert.Contains("Сервисная кампания", Show());
            await Go("//HomePageNews");
            await Tap("Dealer news");
            await Tap("All news");
            Assert.Contains("Новый сервисный пост", Show());
        });

        [Fact]
        public void ANewsPhotoZoomsAndBackClosesItThenThePage() => Run(async () =>
        {
            await Go("//HomePageNews");
            await Tap("Distributor news");
            await Tap("[tap]");
            Assert.Contains("== PhotoZoomPopup", Show());
            // The first back closes the popup, and the second leaves the news page.
            await Back();
            Assert.Contains("== LastNewsDistributorPage", Show());
            await Back();
            Assert.Contains("== HomePageNews", Show());
        });

        [Fact]
        public void AUserSeesTheDealersActions() => Run(async () =>
        {
            await SignIn();
            await Go("//HomePageNews");
            await Tap("Marketing actions");
            var page = Show();
            Assert.Contains("Масло в подарок", page);
            Assert.Contains("Шиномонтаж -20%", page);
        });
    }
}

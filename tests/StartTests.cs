/*
 * Drives app startup through the AppHost helpers, checking that a plain launch opens LogIn, that
 * home shows the cached users as cards, and that each notification routes to its page and tab and
 * is then cleared.
 */
using CyviMex.Sample.View;
using CyviMex.Helper;
using MLToolkit.Forms.SwipeCardView;
using Xamarin.Forms;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class StartTests
    {
        [Fact]
        public void NotLoggedIn_OpensLogIn()
        {
            Launch("1990/01/01");
            WaitFor(() => MainPage.Title == "LogIn");
        }

        [Fact]
        public void LoggedIn_PreloadsThenOpensHomeWithTheUsers()
        {
            LaunchHome();
            var cards = Find<SwipeCardView>(MainPage);
            Assert.Equal(3, CachedObjects.Users.Count);
            Assert.Same(CachedObjects.Users[0], cards.TopItem);
        }

        [Theory]
        [InlineData("chat", "Messaging", "Chat")]
        [InlineData("email", "Messaging", "Inbox")]
        [InlineData("match", "Matches", null)]
        public void Notification_OpensItsPageAndIsCleared(string notification, string page, string tab)
        {
            Launch("1990/01/01", "token", notification);
            WaitFor(() => MainPage.Title == page);
            // A null tab skips this check, because the cast below needs MainPage to be a
            // TabbedPage, as in the "match" row.
            if (tab != null)
                Assert.Equal(tab, ((TabbedPage)MainPage).CurrentPage.Title);
            Assert.Null(BelbeLiaPage.notificationPage);
        }
    }
}

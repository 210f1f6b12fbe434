using Xamarin.Forms;

namespace CyviMex.Sample.View
{
    /// <summary>
    /// Messaging: the Chat and Inbox tabs.
    /// </summary>
    public class MessagesMenuTopPage : TabbedPage
    {
        /// <summary>
        /// The tab to open on ("Inbox"); used once, then cleared.
        /// </summary>
        public static string GoToPage;

        public MessagesMenuTopPage()
        {
            Title = "Messaging";
            var chat = new SectionPage("Chat");
            var inbox = new SectionPage("Inbox");
            Children.Add(chat);
            Children.Add(inbox);
            CurrentPage = GoToPage == "Inbox" ? inbox : chat;
            GoToPage = null;
        }
    }
}

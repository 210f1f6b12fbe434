/*
 * Builds the app's main section pages, each a stack of header, content and footer bound to a new
 * SectionViewModel. CreateHome fills the content with swipe cards that show each user's Name. The
 * cards take the CachedObjects.Users list as it stands when Home is built, so PreloadData must
 * finish first, because it replaces that list.
 */
using CyviMex.Helper;
using CyviMex.Sample.View.Partial;
using CyviMex.ViewModel;
using MLToolkit.Forms.SwipeCardView;
using Xamarin.Forms;

namespace CyviMex.Sample.View
{
    /// <summary>
    /// A main section: the header on top, the section's content, the footer below.
    /// </summary>
    public class SectionPage : ContentPage
    {
        public SectionPage(string v_title, Xamarin.Forms.View v_content = null)
        {
            Title = v_title;
            BindingContext = new SectionViewModel();
            var layout = new StackLayout();
            layout.Children.Add(new MainPageHeader());
            // Without content, an empty FillAndExpand view takes the spare height, which keeps the
            // footer at the bottom.
            layout.Children.Add(v_content ?? new ContentView { VerticalOptions = LayoutOptions.FillAndExpand });
            layout.Children.Add(new PageFooter());
            Content = layout;
        }

        /// <summary>
        /// Home: the preloaded users as swipeable cards; each swipe is recorded.
        /// </summary>
        public static SectionPage CreateHome()
        {
            var cards = new SwipeCardView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemTemplate = new DataTemplate(() =>
                {
                    var name = new Label();
                    name.SetBinding(Label.TextProperty, "Name");
                    return name;
                }),
                ItemsSource = CachedObjects.Users
            };
            // The cards inherit the page's BindingContext, so each swipe runs the OnUpdateDatabase
            // command found there by this name.
            cards.SetBinding(SwipeCardView.SwipedCommandProperty, "OnUpdateDatabase");
            return new SectionPage("Home", cards);
        }
    }
}

/*
 * Checks how taps and back presses move the app between pages. Footer icons are found by their tap
 * command parameter, and a tap must swap MainPage unless the view model's NoClick flag is set.
 * Other tests cover the header's profile icon, the SetProperty notification of two bindable base
 * view models, how swipes are recorded with their card, and Android back, which closes a modal,
 * opens the menu or finishes the activity depending on state.
 */
using System.Linq;
using System.Threading.Tasks;
using CyviMex.Sample.Model;
using CyviMex.Sample.Services;
using CyviMex.Sample.View.Partial;
using CyviMex.Sample.ViewModel;
using CyviMex.ViewModel;
using MLToolkit.Forms.SwipeCardView;
using MLToolkit.Forms.SwipeCardView.Core;
using Xamarin.Forms;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// An icon is the Image whose single tap recognizer carries the given name as its
        /// parameter. Without a footer argument, it is searched in the footer of the current
        /// MainPage.
        /// </summary>
        static Image FooterIcon(string name, PageFooter footer = null) =>
            Find<Image>(footer ?? Find<PageFooter>(MainPage), i => i.GestureRecognizers.OfType<TapGestureRecognizer>().Single().CommandParameter as string == name);

        [Fact]
        public void FooterTaps_ChangeTheMainPage()
        {
            LaunchHome();
            foreach (var (icon, page) in new[] { ("community", "Community"), ("pineapple", "Pineapple"), ("messaging", "Messaging"), ("matches", "Matches"), ("home", "Home") })
            {
                Tap(FooterIcon(icon));
                // Swapping the main page may finish after the tap returns, so each step polls the
                // title.
                WaitFor(() => MainPage.Title == page);
            }

            // The same footer over a page view model (BasePageViewModel).
            var footer = new PageFooter { BindingContext = new BillingScreenViewModel(new ProfileBilling()) };
            Tap(FooterIcon("matches", footer));
            Assert.Equal("Matches", MainPage.Title);
        }

        [Fact]
        public void FooterTap_IsDroppedWhileBusy_UnknownNameChangesNothing()
        {
            LaunchHome();
            var home = MainPage;
            var viewModel = (BaseBindableViewModel)home.BindingContext;
            // While NoClick is set, the footer tap is dropped and MainPage stays the same
            // instance.
            viewModel.NoClick = true;
            Tap(FooterIcon("community"));
            Assert.Same(home, MainPage);

            viewModel.NoClick = false;
            // An unknown name opens nothing, and NoClick is back to false afterwards.
            viewModel.cmdFooterClick.Execute("settings");
            Assert.Same(home, MainPage);
            Assert.False(viewModel.NoClick);
        }

        [Fact]
        public void Header_ProfileIconShowsWhileVisible_AndItsTapOpensMyProfile()
        {
            LaunchHome();
            var viewModel = (BaseBindableViewModel)MainPage.BindingContext;
            // The header's profile icon is its only image with a gesture, and it is hidden until
            // MyProfileVisible is set.
            var icon = Find<Image>(Find<MainPageHeader>(MainPage), i => i.GestureRecognizers.Any());
            Assert.False(icon.IsVisible);
            viewModel.MyProfileVisible = true;
            Assert.True(icon.IsVisible);
            // Tapping before OpenMyProfile is assigned must not throw. The second tap must run the
            // delegate.
            Tap(icon);

            var opened = false;
            viewModel.OpenMyProfile = () => { opened = true; return Task.FromResult(true); };
            Tap(icon);
            Assert.True(opened);
        }

        /// <summary>
        /// Each subclass adds one property through SetProperty, so a bound Label shows whether that
        /// base class raises the change notice.
        /// </summary>
        class SectionNamed : SectionViewModel
        {
            string name;
            public string Name { get => name; set => SetProperty(ref name, value); }
        }

        class PopupNamed : CyviMex.PopUp.ReportPopUpviewModel
        {
            string name;
            public string Name { get => name; set => SetProperty(ref name, value); }
        }

        [Fact]
        public void SetProperty_RefreshesBoundViews_InBothBindableBaseViewModels()
        {
            Launch("1990/01/01");
            var section = new SectionNamed();
            var popup = new PopupNamed();
            var labels = new[] { new Xamarin.Forms.Label { BindingContext = section }, new Xamarin.Forms.Label { BindingContext = popup } };
            foreach (var label in labels)
                label.SetBinding(Xamarin.Forms.Label.TextProperty, "Name");
            section.Name = "Giulia";
            popup.Name = "Marco";
            Assert.Equal(new[] { "Giulia", "Marco" }, labels.Select(l => l.Text));
        }

        [Fact]
        public void Swipe_IsRecordedWithDirectionAndCard()
        {
            LaunchHome();
            var cards = Find<SwipeCardView>(MainPage);
            // The top card is read before swiping. UsersMock.Swipes is shared, so only its last
            // two entries belong to this test.
            var first = (User)cards.TopItem;
            cards.InvokeSwipe(SwipeCardDirection.Left);
            cards.InvokeSwipe(SwipeCardDirection.Right);
            var recorded = UsersMock.Swipes.Skip(UsersMock.Swipes.Count - 2).ToList();
            Assert.Equal(SwipeCardDirection.Left, recorded[0].Item1);
            Assert.Same(first, recorded[0].Item2);
            Assert.Equal(SwipeCardDirection.Right, recorded[1].Item1);
            // The right swipe records the card that came up after the first left swipe.
            Assert.NotSame(first, recorded[1].Item2);
        }

        [Fact]
        public void AndroidBack_MenuWhenLoggedIn_ClosesModalFirst_FinishesWhenLoggedOut()
        {
            var activity = LaunchHome();
            // The first Back closes the modal and stays on Home. A second Back on Home opens the
            // Menu page without finishing.
            MainPage.Navigation.PushModalAsync(new ContentPage()).Wait();
            Android.App.Host.Back();
            Assert.Empty(MainPage.Navigation.ModalStack);
            Assert.Equal("Home", MainPage.Title);

            Android.App.Host.Back();
            Assert.Equal("Menu", MainPage.Title);
            Assert.False(activity.IsFinishing);

            // Launching with no token lands on LogIn, where Back finishes the activity.
            activity = Launch("1990/01/01");
            WaitFor(() => MainPage.Title == "LogIn");
            Android.App.Host.Back();
            Assert.True(activity.IsFinishing);
        }
    }
}

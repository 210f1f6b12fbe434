/*
 * Checks small views and model helpers with the app launched but no user token. Tap tests go
 * through the helper that fires the nearest tap gesture and look at what the bound command
 * receives. The AddExtraInfo extensions must fill derived text fields on the given items and hand
 * back the same items, and image-source properties must prefer bytes and keep a built source until
 * it is set again. Culture-dependent output is pinned by switching CurrentCulture for the duration
 * of one test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CyviMex.Sample.Controls;
using CyviMex.Sample.Helper;
using CyviMex.Sample.Model;
using CyviMex.Sample.View.Misc;
using CyviMex.Sample.View.Partial;
using MLToolkit.Forms.SwipeCardView;
using Xamarin.Forms;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class HelperViewTests
    {
        [Fact]
        public void UGCPolicyTap_RunsUGCCommandWithItsContext()
        {
            Launch("1990/01/01");
            object got = null;
            // An anonymous object is enough as context, because the view binds only to UGCCommand
            // by name.
            var context = new { UGCCommand = new Command<object>(p => got = p) };
            var view = new UGCPolicy { BindingContext = context };
            Tap(Find<Label>(view));
            // The tap passes the view's whole BindingContext as the command parameter, so the very
            // same object comes back.
            Assert.Same(context, got);
        }

        [Fact]
        public void CalenderEventTap_RunsCommandWithTheEventOnly()
        {
            Launch("1990/01/01");
            var calls = new List<object>();
            var ev = new AdvancedEventModel { Name = "Party", Starting = new DateTime(2024, 5, 1, 20, 0, 0) };
            var view = new CalenderEvent { BindingContext = ev, CalenderEventCommand = new Command<object>(calls.Add) };
            Tap(Find<Label>(view));
            // After the context stops being an event model, the second tap must not run the
            // command, so only the first call is recorded.
            view.BindingContext = "other";
            Tap(Find<Label>(view));
            Assert.Equal(new object[] { ev }, calls);
        }

        [Fact]
        public void HeaderTemplate_EmptyPage_AndUnderlineDefaults()
        {
            Launch("1990/01/01");
            // The header template builds a three-column Grid.
            var grid = Assert.IsType<Grid>(new CalendarHeader().CreateContent());
            Assert.Equal(3, grid.ColumnDefinitions.Count);

            MainPage.Navigation.PushModalAsync(new EmptyPage()).Wait();
            var page = Assert.IsType<EmptyPage>(MainPage.Navigation.ModalStack.Last());
            // EmptyPage's card view starts with no items and so no top card.
            var cards = Find<SwipeCardView>(page);
            Assert.Null(cards.ItemsSource);
            Assert.Null(cards.TopItem);

            // Underlining defaults to true on both controls, which is why a plain CustomEntry
            // keeps its native look in the renderer test.
            Assert.True(new CustomEntry().Underlining);
            Assert.True(new CustomPicker().Underlining);
        }

        [Fact]
        public void AvatarExtensions_ReplaceEmptyAndInlinePngWithNoAvatar()
        {
            Launch("1990/01/01");
            // An empty string, null and an inline PNG data URI all become "noavatar", while an
            // ordinary URL is kept. The same rule is checked for Attendee, RSVP and PostComment.
            string[] given = { "", null, "data:image/png;base64,AAA", "https://x/a.jpg" };
            string[] expected = { "noavatar", "noavatar", "noavatar", "https://x/a.jpg" };
            Assert.Equal(expected, given.Select(a => new Attendee { Avatar = a }).ToList().AddExtraInfo().Select(a => a.Avatar));
            Assert.Equal(expected, given.Select(a => new RSVP { Avatar = a }).ToList().AddExtraInfo().Select(a => a.Avatar));
            Assert.Equal(expected, given.Select(a => new PostComment { Avatar = a }).ToList().AddExtraInfo().Select(a => a.Avatar));
        }

        [Fact]
        public void ListExtensions_FillDerivedTextsAndReturnTheSameItemsInOrder()
        {
            Launch("1990/01/01");
            var culture = CultureInfo.CurrentCulture;
            // Under it-IT the email dates come out day-first. The event dates still use English
            // day and month names, so their format does not follow the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                var emails = new List<Email> { new Email { CreatedAt = new DateTime(2024, 3, 9) }, new Email { CreatedAt = new DateTime(2023, 12, 31) } };
                Assert.Equal(emails, emails.AddExtraInfo());
                Assert.Equal(new[] { "09/03/2024", "31/12/2023" }, emails.Select(e => e.CreatedAtString));

                // An escaped "&amp;" prefix is turned into "&", and a value that is already plain
                // stays as it is.
                var emojis = new List<Emoji> { new Emoji { Hex = "&amp;#x1F600;" }, new Emoji { Hex = "&#x2764;" } };
                Assert.Equal(emojis, emojis.AddExtraInfo());
                Assert.Equal(new[] { "&#x1F600;", "&#x2764;" }, emojis.Select(e => e.HexAmp));

                var events = new List<Event>
                {
                    new Event { StartTime = new DateTime(2024, 3, 9, 21, 5, 0), Images = new List<string> { "a.jpg", "b.jpg" } },
                    new Event { StartTime = new DateTime(2024, 3, 10, 9, 30, 0) },
                };
                Assert.Equal(events, events.AddExtraInfo());
                Assert.Equal(new[] { "Sat Mar 09, 2024 09:05 PM", "Sun Mar 10, 2024 09:30 AM" }, events.Select(e => e.StartTimeString));
                // Images are joined with commas, and an event with no list gives "".
                Assert.Equal(new[] { "a.jpg,b.jpg", "" }, events.Select(e => e.ImagesString));
                var single = new Event { Images = new List<string> { "c.jpg" } };
                Assert.Same(single, single.AddExtraInfo());
                Assert.Equal("c.jpg", single.ImagesString);
                Assert.Equal("", new Event().AddExtraInfo().ImagesString);

                var tickets = new List<TicketPackage> { new TicketPackage { Type = "vip" }, new TicketPackage { Type = "Standard" } };
                // TicketsPurchased is set by reflection because the test cannot assign it
                // directly. AddExtraInfo then resets it to 0 and upper-cases Type.
                typeof(TicketPackage).GetProperty("TicketsPurchased").SetValue(tickets[0], 3);
                Assert.Equal(tickets, tickets.AddExtraInfo());
                Assert.Equal(new[] { "VIP", "STANDARD" }, tickets.Select(t => t.TypeUpperCase));
                Assert.All(tickets, t => Assert.Equal(0, t.TicketsPurchased));
            }
            finally
            {
                // The culture is restored in finally so later tests format with the original
                // culture.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ImageSources_BytesWinBadAddressGivesNullAndSourceIsKeptUntilSet()
        {
            Launch("1990/01/01");
            var image = new MyImage { Url = "https://x/a.jpg", ImageBytes = new byte[] { 1, 2 } };
            var comment = new PostComment { Avatar = "https://x/a.jpg", AvatarBytes = new byte[] { 1, 2 } };
            // When bytes are present, both properties give a StreamImageSource, even though a
            // valid URL is also set.
            Assert.IsType<StreamImageSource>(image.UrlImageSource);
            Assert.IsType<StreamImageSource>(comment.AvatarSource);

            // The built source is cached, so clearing the bytes does not rebuild it. Only setting
            // the source to null forces a rebuild, which then falls back to a UriImageSource from
            // the URL.
            var kept = image.UrlImageSource;
            image.ImageBytes = null;
            Assert.Same(kept, image.UrlImageSource);
            image.UrlImageSource = null;
            Assert.Equal(new Uri("https://x/a.jpg"), Assert.IsType<UriImageSource>(image.UrlImageSource).Uri);
            comment.AvatarBytes = null;
            comment.AvatarSource = null;
            Assert.IsType<UriImageSource>(comment.AvatarSource);

            // A string that is not a valid absolute URI gives no source, and so does the
            // "noavatar" marker.
            Assert.Null(new MyImage { Url = "not an address" }.UrlImageSource);
            Assert.Null(new PostComment { Avatar = "noavatar" }.AvatarSource);
        }

        [Fact]
        public void ProfileBilling_DerivesFreeAndRecurringValues()
        {
            Launch("1990/01/01");
            // Recurring is decided only by IsRecurring = 1, even on a free profile, and any other
            // value gives "No" with cancel hidden. Free depends only on CurrentProfile being
            // "Free".
            var billing = new ProfileBilling { CurrentProfile = "Free", IsRecurring = 1 };
            Assert.True(billing.IsFreeProfile);
            Assert.Equal("Yes", billing.Recurring);
            Assert.True(billing.CancelRecurringVisible);

            billing.CurrentProfile = "Gold";
            Assert.False(billing.IsFreeProfile);
            foreach (var other in new[] { 0, 2 })
            {
                billing.IsRecurring = other;
                Assert.Equal("No", billing.Recurring);
                Assert.False(billing.CancelRecurringVisible);
            }
        }
    }
}

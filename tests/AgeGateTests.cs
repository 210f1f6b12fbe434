/*
 * Drives the first-run birth-date form through the test host. Each test calls Launch(null),
 * expects a Loader as the main page, picks year, month and day in the form's three pickers, and
 * taps the ">" button. The checks cover the alert for a missing date, that an accepted date is
 * stored in the config and opens LogIn, and that a fresh MainActivity then skips the form. They
 * also cover that the eighteenth birthday is the cut-off and that an impossible day is rolled
 * back.
 */
using System;
using System.Collections;
using System.Linq;
using CyviMex.Sample.Helpers;
using Android.App;
using CyviMex.Sample.View;
using CyviMex.ViewModel;
using Xamarin.Forms;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class AgeGateTests
    {
        /// <summary>
        /// The birth-date pickers of the first-run form: month, day, year.
        /// </summary>
        static Picker[] Pickers(Page loader) => Descendants(Find<CyviMex.Sample.Controls.DatePicker>(loader)).OfType<Picker>().ToArray();

        /// <summary>
        /// Selects by the value's position in the picker's own items. A value that is not listed
        /// gives IndexOf -1, which leaves the picker with no selection.
        /// </summary>
        static void Pick(Picker picker, string value) => picker.SelectedIndex = ((IList)picker.ItemsSource).IndexOf(value);

        static void PickDate(Page loader, DateTime date)
        {
            var pickers = Pickers(loader);
            Pick(pickers[2], date.Year.ToString());
            // "MMMM" in the invariant culture gives the English month name, such as "March", which
            // is how the month picker's items are matched.
            Pick(pickers[0], date.ToString("MMMM", System.Globalization.CultureInfo.InvariantCulture));
            Pick(pickers[1], date.Day.ToString());
        }

        static Page LaunchFirstRun()
        {
            Launch(null);
            var loader = MainPage;
            Assert.IsType<Loader>(loader);
            return loader;
        }

        [Fact]
        public void FirstRun_AdultDateIsStoredAndLogInOpens_NextStartReadsItBack()
        {
            var loader = LaunchFirstRun();
            // On a first run the form, the label's parent, must be visible and the loading label
            // hidden.
            Assert.True(Label(loader, "Your date of birth").Parent is VisualElement form && form.IsVisible);
            Assert.False(Label(loader, "Please wait, loading").IsVisible);

            Click(Find<Button>(loader, b => b.Text == ">"));
            // Alerts.Single demands exactly one alert, and the main page stays the same loader
            // page.
            Assert.Equal("Validation: Select a valid Date Of Birth", Alerts.Single());
            Assert.Same(loader, MainPage);

            PickDate(loader, new DateTime(1990, 3, 5));
            Click(Find<Button>(loader, b => b.Text == ">"));
            // The picked date is stored as year/month/day, with month and day padded to two
            // digits.
            Assert.Equal("1990/03/05", Config.Get(Config.en_Config.DateOfBirth));
            Assert.Equal("LogIn", MainPage.Title);

            // The next start finds the stored date: no form, straight on to LogIn.
            Host.Launch<CyviMex.Droid.MainActivity>();
            // Reaching LogIn without any picker being touched shows that the stored date was read
            // back.
            WaitFor(() => MainPage.Title == "LogIn");
        }

        [Fact]
        public void UnderEighteen_IsTurnedAway_ExactlyEighteenPasses()
        {
            var loader = LaunchFirstRun();
            // A birth date one day after today's date eighteen years back is one day short of
            // eighteen and is refused. The date exactly eighteen years back passes, so the
            // birthday itself counts. On a leap day, AddYears(-18) gives 28 February, which then
            // becomes the boundary.
            PickDate(loader, DateTime.Today.AddYears(-18).AddDays(1));
            Click(Find<Button>(loader, b => b.Text == ">"));
            Assert.Equal("Validation: To use this app you must be 18 year old or older", Alerts.Single());
            Assert.Same(loader, MainPage);

            PickDate(loader, DateTime.Today.AddYears(-18));
            Click(Find<Button>(loader, b => b.Text == ">"));
            Assert.Equal("LogIn", MainPage.Title);
        }

        [Fact]
        public void ImpossibleDate_GoesBackToTheLastGoodOne_OrStaysWhenNoneWasPicked()
        {
            var loader = LaunchFirstRun();
            var pickers = Pickers(loader);
            Pick(pickers[2], "1990");
            Pick(pickers[0], "February");
            Pick(pickers[1], "30");
            // With no good date picked before, February 30 stays shown in the pickers, but the
            // view model holds no date.
            Assert.Equal(new[] { "February", "30", "1990" }, pickers.Select(p => (string)p.SelectedItem));
            Assert.Null(((LoaderViewModel)loader.BindingContext).SelectedDate);

            PickDate(loader, new DateTime(1990, 4, 5));
            // April has 30 days, so day 31 is refused, and all three pickers return to the last
            // good date, which the view model keeps.
            Pick(pickers[1], "31");
            Assert.Equal(new[] { "April", "5", "1990" }, pickers.Select(p => (string)p.SelectedItem));
            Assert.Equal(new DateTime(1990, 4, 5), ((LoaderViewModel)loader.BindingContext).SelectedDate);
        }
    }
}

/*
 * Checks the popups shown on the Rg popup stack, which Stack reads directly. ProgressPopUp must
 * show and round its percentage, stay open on a background tap, reveal its activity and cancel
 * rows on request and cancel only a token it was given. ReportPopUp and SwipeFinish must close
 * every open popup before running their callback. Several tests push an extra ProgressPopUp first
 * to prove that whole stack is cleared.
 */
using System.Linq;
using System.Threading;
using CyviMex.PopUp;
using ProgressRingControl.Forms.Plugin;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class PopupTests
    {
        static System.Collections.Generic.IReadOnlyList<Rg.Plugins.Popup.Pages.PopupPage> Stack => PopupNavigation.Instance.PopupStack;

        [Fact]
        public void Progress_ShowsUpdatesStaysOnBackgroundTapAndCloseClosesAll()
        {
            Launch("1990/01/01");
            var popup = new ProgressPopUp();
            popup.Show().Wait();
            Assert.Same(popup, Stack.Last());
            // -1 is the Xamarin.Forms default HeightRequest, meaning no height has been set.
            Assert.Equal(-1, popup.FindByName<Frame>("FrameContainer").HeightRequest);

            // The percentage is shown as text and divided by 100 for the ring, so 45 gives 0.45.
            popup.UpdateProgress(45, "Uploading", "photo 1 of 3");
            Assert.Equal(0.45, Find<ProgressRing>(popup).Progress, 6);
            Label(popup, "45%");
            Label(popup, "Uploading");
            Label(popup, "photo 1 of 3");

            // A background tap leaves the popup open. Close then clears a second popup pushed
            // above it as well.
            popup.SendBackgroundClick().Wait();
            Assert.Contains(popup, Stack);
            new ProgressPopUp().Show().Wait();
            popup.Close().Wait();
            Assert.Empty(Stack);
        }

        [Fact]
        public void Progress_ClampsOverHundredAndRoundsHalvesToEven()
        {
            Launch("1990/01/01");
            var popup = new ProgressPopUp();
            popup.Show().Wait();
            var ring = Find<ProgressRing>(popup);
            // 150 is clamped to 100% and a ring value of 1.0. 42.5 is shown as "42%" because
            // halves round to even, while the ring keeps the unrounded 0.425.
            popup.UpdateProgress(150, "a", "b");
            Assert.Equal("100%", popup.FindByName<Label>("lblProgress").Text);
            Assert.Equal(1.0, ring.Progress, 6);
            popup.UpdateProgress(42.5, "a", "b");
            Assert.Equal("42%", popup.FindByName<Label>("lblProgress").Text);
            Assert.Equal(0.425, ring.Progress, 6);
        }

        [Fact]
        public void Progress_ActivityAndCancelRow_AnnullaCancelsOnlyAGivenToken()
        {
            Launch("1990/01/01");
            var popup = new ProgressPopUp();
            popup.Show().Wait();
            Assert.False(Find<ActivityIndicator>(popup).IsVisible);
            popup.ShowActivity();
            Assert.True(Find<ActivityIndicator>(popup).IsVisible);

            popup.ShowAnnulla();
            var annulla = Label(popup, "Annulla");
            Assert.True(annulla.IsVisible);
            // Before a token is set, the Annulla tap has nothing to cancel and the popup stays
            // open.
            Tap(annulla); // no token yet: nothing happens
            Assert.Contains(popup, Stack);

            var grid = popup.FindByName<Grid>("gridProgress");
            Assert.Equal(180, grid.HeightRequest);
            Assert.Equal(0, grid.RowDefinitions[2].Height.Value);
            var token = new CancellationTokenSource();
            // Giving a token grows the grid from 180 to 220 and opens the cancel row from 0 to 30,
            // so the next tap cancels that token.
            popup.SetCancellationToken(token);
            Assert.Equal(220, grid.HeightRequest);
            Assert.Equal(30, grid.RowDefinitions[2].Height.Value);
            Tap(annulla);
            Assert.True(token.IsCancellationRequested);
        }

        [Fact]
        public void Report_LabelTapsToggleChecks_ConfirmClosesAllThenReportsChoices()
        {
            Launch("1990/01/01");
            (bool, bool)? chosen = null;
            // ReportChoose receives the report choice first and the block choice second.
            var popup = new ReportPopUp { UserName = "Anna", ReportChoose = (r, b) => { chosen = (r, b); return true; } };
            new ProgressPopUp().Show().Wait();
            popup.Show().Wait();
            Label(popup, "Anna");

            var report = Label(popup, "Report user");
            // Each option's CheckBox sits in the same parent as its Label, and tapping the Label
            // toggles that box.
            var reportBox = Find<CheckBox>((Element)report.Parent);
            Tap(report);
            Assert.True(reportBox.IsChecked);
            Tap(report);
            Assert.False(reportBox.IsChecked);
            var block = Label(popup, "Block user");
            Tap(block);
            Assert.True(Find<CheckBox>((Element)block.Parent).IsChecked);

            // Confirm empties the popup stack at once, but the callback comes later. Report was
            // toggled twice and ends false, while Block ends true.
            Click(Find<Button>(popup, b => b.Text == "Confirm"));
            Assert.Empty(Stack);
            WaitFor(() => chosen != null);
            Assert.Equal((false, true), chosen);
        }

        [Fact]
        public void Report_ConfirmWithNothingCheckedAlertsAndStays_CloseReportsNothing()
        {
            Launch("1990/01/01");
            var called = false;
            var popup = new ReportPopUp { ReportChoose = (r, b) => called = true };
            popup.Show().Wait();
            // Confirm with no option checked raises a page alert and keeps the popup open.
            Click(Find<Button>(popup, b => b.Text == "Confirm"));
            WaitFor(() => Alerts.Contains("Error: Choose at least one option"));
            Assert.Contains(popup, Stack);

            Click(Find<Button>(popup, b => b.Text == "Close"));
            Assert.Empty(Stack);
            // The pause gives any late callback time to run before checking that Close reported
            // nothing.
            Thread.Sleep(150);
            Assert.False(called);
        }

        [Fact]
        public void SwipeFinish_ShowsTextAndButtonClosesAllThenRunsCallBack()
        {
            Launch("1990/01/01");
            int? openWhenCalled = null;
            // The callback records the stack size when it runs, and 0 proves both popups were
            // closed before it.
            var popup = new SwipeFinish("No more profiles") { CallBack = () => { openWhenCalled = Stack.Count; return true; } };
            new ProgressPopUp().Show().Wait();
            PopupNavigation.Instance.PushAsync(popup).Wait();
            Label(popup, "No more profiles");
            Click(Find<Button>(popup));
            WaitFor(() => openWhenCalled != null);
            Assert.Equal(0, openWhenCalled);

            // Without a CallBack, the button still closes the popup.
            var plain = new SwipeFinish("x");
            PopupNavigation.Instance.PushAsync(plain).Wait();
            Click(Find<Button>(plain));
            Assert.Empty(Stack);
        }
    }
}

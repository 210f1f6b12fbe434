using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using CyviMex.Droid;
using CyviMex.Sample.Helpers;
using CyviMex.Sample.View;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CyviMex.Tests
{
    /// <summary>
    /// Starts the app as Android does (MainActivity through the stand-in host) and acts on it as a user would.
    /// </summary>
    public static class AppHost
    {
        public static readonly List<string> Alerts = new List<string>();

        static AppHost()
        {
            // The app's database goes to a temporary folder, not the user's.
            var data = Path.Combine(Path.GetTempPath(), "cyvimex-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
        }

        public static Page MainPage => Xamarin.Forms.Application.Current.MainPage;

        /// <summary>
        /// Launches MainActivity on a database that holds the given birth date and user token (null: none).
        /// </summary>
        public static MainActivity Launch(string dateOfBirth, string userToken = null, string notificationPage = null)
        {
            Store(Config.en_Config.DateOfBirth, dateOfBirth);
            Store(Config.en_Config.CurrentUserToken, userToken);
            BelbeLiaPage.notificationPage = notificationPage;
            PopupNavigation.Instance.PopAllAsync().Wait();
            var activity = Host.Launch<MainActivity>();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName, (page, args) => Alerts.Add(args.Title + ": " + args.Message));
            Alerts.Clear();
            return activity;
        }

        /// <summary>
        /// Launches with a stored adult birth date, logged in, and waits for Home.
        /// </summary>
        public static MainActivity LaunchHome()
        {
            var activity = Launch("1990/01/01", "token");
            WaitFor(() => MainPage.Title == "Home");
            return activity;
        }

        static void Store(Config.en_Config code, string value)
        {
            if (value == null)
                Config.Delete(code);
            else
                Config.Set(code, value);
        }

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 250 && !condition(); i++)
                Thread.Sleep(20);
            Assert.True(condition(), "timed out waiting for the app");
        }

        public static IEnumerable<Element> Descendants(Element root)
        {
            foreach (var child in ((IElementController)root).LogicalChildren)
            {
                yield return child;
                foreach (var below in Descendants(child))
                    yield return below;
            }
        }

        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            return Descendants(root).OfType<T>().First(e => match == null || match(e));
        }

        public static Label Label(Element root, string text) => Find<Label>(root, l => l.Text == text);

        /// <summary>
        /// A tap on the view: the first tap gesture on it or on the nearest parent that has one.
        /// </summary>
        public static void Tap(Xamarin.Forms.View view)
        {
            var target = view;
            while (!target.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                target = (Xamarin.Forms.View)target.Parent;
            target.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(target);
        }

        public static void Click(Button button) => ((IButtonController)button).SendClicked();
    }
}

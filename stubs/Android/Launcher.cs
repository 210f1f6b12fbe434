// Stands in for Android's activity manager: starts the app and an activity, and hands Back to it.
using System;
using System.Linq;
using Android.Runtime;

namespace Android.App
{
    public static class Host
    {
        private static Application application;

        public static Activity Current { get; private set; }

        /// <summary>Starts TActivity as the launcher would; an activity started before is finished and destroyed.</summary>
        public static TActivity Launch<TActivity>() where TActivity : Activity, new()
        {
            Close();
            var appType = typeof(TActivity).Assembly.GetTypes().First(t => t.IsDefined(typeof(ApplicationAttribute), false));
            application ??= (Application)Activator.CreateInstance(appType, IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            var activity = new TActivity();
            Current = activity;
            activity.OnCreate(null);
            return activity;
        }

        public static void Back() => Current.OnBackPressed();

        private static void Close()
        {
            if (Current == null)
                return;
            Current.Finish();
            Current.OnDestroy();
            Current.IsDestroyed = true;
            Current = null;
        }
    }
}

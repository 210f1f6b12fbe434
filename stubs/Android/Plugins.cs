// Stands in for the Android entry points of the app's plug-ins, which need a real Android host; each does nothing here.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public static class CrossCurrentActivity
    {
        public static CurrentActivity Current { get; } = new CurrentActivity();
    }

    public sealed class CurrentActivity
    {
        public void Init(Activity activity, Bundle bundle) { }
    }
}

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle) { }

        /// <summary>
        /// Permission results are dropped here, whereas Xamarin.Essentials completes its pending
        /// permission requests from them.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
}

namespace Stormlion.ImageCropper.Droid
{
    public static class Platform
    {
        public static void Init() { }

        public static void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
    }
}

namespace FFImageLoading.Forms.Platform
{
    public static class CachedImageRenderer
    {
        public static void Init(bool? enableFastRenderer) { }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Context context) { }
    }
}

namespace Acr.UserDialogs
{
    public static class UserDialogs
    {
        public static void Init(Activity activity) { }
    }
}

namespace Plugin.LocalNotifications
{
    public static class LocalNotificationsImplementation
    {
        public static int NotificationIconId { get; set; }
    }
}

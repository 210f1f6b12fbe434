// Stands in for Android's app model and Java bridge: activities, application, intents, bundles, logging and Java boxing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool UsesCleartextTraffic { get; set; }
    }

    public class Application : Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer) { }
    }

    public class Activity : Context
    {
        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; internal set; }

        /// <summary>
        /// Only sets IsFinishing in this stub; on Android, Finish also closes the activity, which
        /// then receives OnDestroy.
        /// </summary>
        public void Finish() => IsFinishing = true;

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void OnBackPressed() => Finish();

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        protected internal virtual void OnNewIntent(Intent intent) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        protected internal virtual void OnDestroy() { }
    }
}

namespace Android.Content
{
    public class Context { }

    public class Intent
    {
        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum ScreenOrientation { Portrait = 1 }

    public enum Permission { Granted = 0 }
}

namespace Android.OS
{
    public sealed class Bundle { }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to standard error and returns 0 in this stub; Android's Log.e returns the number
        /// of bytes written.
        /// </summary>
        public static int Error(string tag, string msg)
        {
            Console.Error.WriteLine($"E/{tag}: {msg}");
            return 0;
        }
    }
}

namespace Java.Lang
{
    public class Object
    {
        internal readonly object Value;

        internal Object(object value) => Value = value;

        public static implicit operator Object(int value) => new Integer(value);
    }

    public sealed class Integer : Object
    {
        public Integer(int value) : base(value) { }

        public int IntValue() => (int)Value;
    }

    public sealed class Class
    {
        /// <summary>
        /// Gives an empty Class whatever the type in this stub; Xamarin.Android returns the Java
        /// class bound to the given type.
        /// </summary>
        public static Class FromType(Type type) => new Class();
    }
}

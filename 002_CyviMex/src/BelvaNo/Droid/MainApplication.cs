/*
 * Declares the Android application class, which allows cleartext traffic and passes the Java
 * handle to its base.
 */
using System;
using Android.App;
using Android.Runtime;

namespace BelvaNo.Droid
{
    [Application(UsesCleartextTraffic = true)]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

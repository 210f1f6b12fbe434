#pragma warning disable 1591

namespace CyviMex.Droid
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.2.120")]
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public partial class Drawable
        {
            // aapt resource value: 0x7f080000
            public const int manchett_white_turquoise = 2131230720;
        }

        public partial class Layout
        {
            // aapt resource value: 0x7f0b0000
            public const int Tabbar = 2131427328;

            // aapt resource value: 0x7f0b0001
            public const int Toolbar = 2131427329;
        }
    }
}
#pragma warning restore 1591

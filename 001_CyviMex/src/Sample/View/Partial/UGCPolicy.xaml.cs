/*
 * Reusable Xamarin.Forms content view; its layout is declared in XAML and compiled at build time.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.View.Partial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UGCPolicy : ContentView
    {
        public UGCPolicy()
        {
            // Builds the child elements described by the XAML.
            InitializeComponent();
        }

        

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            
        }
    }
}

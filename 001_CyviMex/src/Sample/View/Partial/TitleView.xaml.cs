/*
 * Reusable Xamarin.Forms view whose layout is declared in its XAML and compiled at build time.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.View.Partial
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitleView : ContentView
    {
       
        public TitleView()
        {
            // Creates the elements declared in the XAML markup.
            InitializeComponent();
        }

        void TapGestureRecognizer_Tapped(System.Object sender, System.EventArgs e)
        {
            
        }


    }
}

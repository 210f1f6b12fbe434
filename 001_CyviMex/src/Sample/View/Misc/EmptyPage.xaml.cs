/*
 * Content page whose code only loads its compiled XAML markup.
 */
using MLToolkit.Forms.SwipeCardView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.View.Misc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmptyPage : ContentPage
    {
        public EmptyPage()
        {
            // Builds the controls declared in the XAML before the page is shown.
            InitializeComponent();
        }
    }
}

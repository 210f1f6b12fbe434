using CyviMex.Sample.View;
using Xamarin.Forms;

namespace CyviMex
{
    public class App : Application
    {
        public App()
        {
            // The Font Awesome glyphs of FontAwsome are drawn with this family.
            Resources["FontAwesomeSolid"] = "FontAwesome5Solid.otf#Font Awesome 5 Free Solid";

            MainPage = new Loader();
        }
    }
}

using CyviMex.Sample.View;
using Xamarin.Forms;

namespace CyviMex
{
    public class App : Application
    {
        public App()
        {
            // The glyphs of FontAwesome are drawn with this family.
            Resources["FontAwesomeSolid"] = "FontAwesome5Solid.otf#Font Awesome 5 Free Solid";

            MainPage = new Loader();
        }
    }
}

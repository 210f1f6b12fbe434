/*
 * Replaces the application's root page with a newly built page for the requested section: Home and
 * Messaging get their own pages, LogIn and Menu a bare ContentPage, and any other section a
 * SectionPage.
 */
using CyviMex.Model.Enums;
using CyviMex.Sample.View;
using Xamarin.Forms;

namespace CyviMex.Helper
{
    public static class NavigationHelper
    {
        public static void ChangeMainPage(en_Page v_page, bool v_firstPage)
        {
            Application.Current.MainPage = CreatePage(v_page);
        }

        static Page CreatePage(en_Page v_page)
        {
            switch (v_page)
            {
                case en_Page.Home:
                    return SectionPage.CreateHome();
                case en_Page.Messaging:
                    return new MessagesMenuTopPage();
                case en_Page.LogIn:
                case en_Page.Menu:
                    // The title is the enum name, so en_Page.Menu gives "Menu".
                    return new ContentPage { Title = v_page.ToString() };
                default:
                    return new SectionPage(v_page.ToString());
            }
        }
    }
}

/*
 * Sections of the app; NavigationHelper picks a page for each.
 */
namespace CyviMex.Model.Enums
{
    public enum en_Page
    {
        Home,
        Community,
        Pineapple,
        Messaging,
        Matches,
        LogIn,
        Menu
    }
}

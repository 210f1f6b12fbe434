// Plays Android's part: launches MainActivity through the stand-in host and prints what the screen shows.
using System;
using System.Linq;
using Android.App;
using Xamarin.Forms;

Host.Launch<CyviMex.Droid.MainActivity>();
// The Loader's start may still be preloading on another thread: give it a moment.
System.Threading.Thread.Sleep(500);
var page = Xamarin.Forms.Application.Current.MainPage;
page = page.Navigation.ModalStack.LastOrDefault() ?? page;
Console.WriteLine($"Page: {page.GetType().Name} \"{page.Title}\"");
Show(page);

static void Show(Element element)
{
    if (element is VisualElement visual && !visual.IsVisible)
        return;
    if (element is Label label && (label.Text ?? label.FormattedText?.ToString()) is string text)
        Console.WriteLine($"Label: {text}");
    if (element is Button button)
        Console.WriteLine($"Button: {button.Text}");
    foreach (var child in ((IElementController)element).LogicalChildren)
        Show(child);
}

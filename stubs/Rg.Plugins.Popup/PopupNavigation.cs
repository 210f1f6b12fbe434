// Stand-in for the Rg.Plugins.Popup plug-in (no registry here serves it): the popup stack.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => stack;

        /// <summary>
        /// Shows the popup over the current page: it appears, then its appearing animation starts.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            page.IsPlatformEnabled = true;
            stack.Add(page);
            ((IPageController)page).SendAppearing();
            page.SendAppearingAnimationBegin();
            return Task.CompletedTask;
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
                await RemovePageAsync(stack[stack.Count - 1]);
        }

        public async Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (!stack.Remove(page))
                return;
            await page.SendDisappearingAnimationBeginAsync();
            ((IPageController)page).SendDisappearing();
        }
    }
}

// Stand-in for the Rg.Plugins.Popup plug-in (no registry here serves it): the popup page.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get { return (bool)GetValue(CloseWhenBackgroundIsClickedProperty); }
            set { SetValue(CloseWhenBackgroundIsClickedProperty, value); }
        }

        protected virtual void OnAppearingAnimationBegin()
        {
        }

        protected virtual Task OnDisappearingAnimationBeginAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// True closes the popup after a tap on the background around it.
        /// </summary>
        protected virtual bool OnBackgroundClicked()
        {
            return CloseWhenBackgroundIsClicked;
        }

        /// <summary>
        /// What the plug-in's platform code does on a background tap.
        /// </summary>
        public async Task SendBackgroundClick()
        {
            if (OnBackgroundClicked())
                await Services.PopupNavigation.Instance.RemovePageAsync(this);
        }

        internal void SendAppearingAnimationBegin() => OnAppearingAnimationBegin();

        internal Task SendDisappearingAnimationBeginAsync() => OnDisappearingAnimationBeginAsync();
    }
}

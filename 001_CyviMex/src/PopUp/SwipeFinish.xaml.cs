/*
 * Popup page that shows a caller-supplied message; when its button is pressed, it closes every
 * page on the Rg.Plugins.Popup stack and then runs the optional CallBack.
 */
using CyviMex.Sample.Komponents;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwipeFinish : Rg.Plugins.Popup.Pages.PopupPage
    {
        public Func<bool> CallBack;
        public SwipeFinish(string text)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // txtTesto comes from the XAML, so this line must follow InitializeComponent.
            txtTesto.Text = text;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0)
            {

                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
            }


            // CallBack's bool result is ignored; with no CallBack set, closing the popups is all
            // the button does.
            if (CallBack != null)
            {
                CallBack();
            }
        }

    }
}

/*
 * Shows a modal progress popup with a ring, percentage label and optional cancel button, built on
 * Rg.Plugins.Popup. The constructor fills the view model with defaults that hide the activity
 * indicator and the cancel row. Callers push it with Show, may enable the indicator or cancel
 * button, and may pass a CancellationTokenSource. They then feed UpdateProgress and finish with
 * Close. The cancel tap only cancels the supplied source and leaves the popup open.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace CyviMex.PopUp
{
    public partial class ProgressPopUp : PopupPage
    {
        ProgressPopUpviewModel viewModel;
        /// <summary>
        /// Stays null until SetCancellationToken is called; a cancel tap before then does nothing.
        /// </summary>
        CancellationTokenSource token = null;

        public ProgressPopUp()
        {

            InitializeComponent();

            BindingContext = viewModel = new ProgressPopUpviewModel();


            viewModel.Testo = "Operazione in corso";
            viewModel.RingBaseColor = Xamarin.Forms.Color.LightGray;
            viewModel.RingProgressColor = Xamarin.Forms.Color.Red;
            viewModel.RingThickness = 2;
            // A zero-height row keeps the cancel area out of the layout until SetCancellationToken
            // sets it to 30 and grows the popup from 180 to 220.
            viewModel.BtnAnnullaHeight = new Xamarin.Forms.GridLength(0);
            viewModel.HeightRequest = 180;
            viewModel.ActivityVisible = false;
            viewModel.IsBtnAnnullaVisible = false;



        }

        public void ShowActivity()
        {
            viewModel.ActivityVisible = true;
        }

        public void ShowAnnulla()
        {
            viewModel.IsBtnAnnullaVisible = true;
        }

        public void SetCancellationToken(CancellationTokenSource _token)
        {
            token = _token;

            viewModel.HeightRequest = 220;
            viewModel.BtnAnnullaHeight = new Xamarin.Forms.GridLength(30);
        }

        public bool UpdateProgress(double v_percentuale, string f_testo, string descrizione)
        {

            var valore = 0.0;
            // Values of 100.01 or more are clamped, so 150 shows "100%" with a full ring; values
            // between 100 and 100.01 pass through unchanged.
            if (v_percentuale >= 100.01)
            {
                v_percentuale = 100;
            }

            // Converts percent to the ring's 0–1 scale, so 45 becomes 0.45.
            if (v_percentuale != 0)
                valore = 0.01 * v_percentuale;

            // Math.Round uses banker's rounding by default, so 12.5 is shown as "12%".
            viewModel.TestoProgress = Math.Round(v_percentuale, 0).ToString() + "%";
            viewModel.DescrizioneProgress = descrizione;

            viewModel.Testo = f_testo;

            //ordine importante, per ultimo devo valorizzare la progressbar,
            //altrimenti non si aggiorna correttamente la UI
            viewModel.ProgressValue = valore;

            return true;
        }

        public void SetDescription(string v_testo)
        {
            viewModel.Testo = v_testo;
        }

        #region Overrides

        //For animation when Popup is being Appeared
        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();

            //For Show full view
            FrameContainer.HeightRequest = -1;
        }

        //For animaition when Popup is Disappearing
        protected override async Task OnDisappearingAnimationBeginAsync()
        {

        }

        /// <summary>
        /// Close the Pop
        /// </summary>
        /// <returns></returns>
        public async Task<bool> Close()
        {
            await CloseAllPopup();
            return true;
        }

        /// <summary>
        /// Mostra il popup
        /// </summary>
        /// <returns></returns>
        public async Task<bool> Show()
        {
            await PopupNavigation.Instance.PushAsync(this);
            return true;
        }

        //For Background click event
        protected override bool OnBackgroundClicked()
        {

            // Returning false keeps the popup open when the background is tapped.
            return false;
        }
        #endregion


        private async Task<bool> CloseAllPopup()
        {
            // PopAllAsync removes every popup on the stack, not only this one; the count check
            // skips the call when the stack is empty.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                await PopupNavigation.Instance.PopAllAsync();

            return true;
        }

        private void btnAnnulla_Tapped(object sender, EventArgs e)
        {
            if (token != null)
            {
                token.Cancel();
            }
        }
    }
}

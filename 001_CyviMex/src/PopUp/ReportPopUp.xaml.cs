/*
 * Shows a modal popup where the user ticks a report option, a block option or both, then passes
 * the two choices to a callback the caller supplies. Callers construct it, may set UserName,
 * assign ReportChoose and push it with Show. Confirm rejects an empty selection with an alert.
 * Otherwise it pops every popup on the stack, waits briefly, then calls ReportChoose with the
 * report and block flags in that order. Cancel closes all popups without calling back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.PopUp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportPopUp : PopupPage
    {
        ReportPopUpviewModel _viewModel;

        CancellationTokenSource token;

        /// <summary>
        /// Receives (ChkReport, ChkBlock). Its return value is ignored. If it is null, confirm only
        /// closes the popups.
        /// </summary>
        public Func<bool, bool, bool> ReportChoose;
        #region Constructor
        public ReportPopUp()
        {

            InitializeComponent();
             BindingContext = _viewModel=new ReportPopUpviewModel();

        }

        /// <summary>
        /// This property is write-only and forwards to the view model.
        /// </summary>
        public string UserName {

            set
            {
                _viewModel.UserName = value;
            }

        }
        #endregion

        #region Overrides
        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();

        }


        public async Task<bool> Show()
        {
            await PopupNavigation.Instance.PushAsync(this);

            return true;
        }

        /// <summary>
        /// Returning false keeps the popup open when the background is tapped.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return false;
        }

        /// <summary>
        /// Pops the whole stack, so any other open popups close too. With an empty stack, nothing
        /// is popped.
        /// </summary>
        private async Task<bool> CloseAllPopup()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                await PopupNavigation.Instance.PopAllAsync();

            }

            return true;
        }


        #endregion

        private void btnAnnulla_Tapped(object sender, EventArgs e)
        {
            // Does nothing until a token source has been assigned.
            if (token != null)
            {
                token.Cancel();
            }
        }

        public void SelectReport(object sender, EventArgs e)
        {
            _viewModel.ChkReport = !_viewModel.ChkReport;

        }

        public void SelectBlock(object sender, EventArgs e)
        {
            _viewModel.ChkBlock = !_viewModel.ChkBlock;

        }

        //CONFIRM
        private async void Button_Clicked(object sender, EventArgs e)
        {
            // With both flags false, the alert shows, the popup stays open and the callback isn't
            // run.
            if (!_viewModel.ChkBlock && !_viewModel.ChkReport)
            {
                await DisplayAlert("Error", "Choose at least one option", "Ok");
                return;
            }

            await CloseAllPopup();
            await Task.Delay(50);
            if (ReportChoose != null)
            {
                ReportChoose(_viewModel.ChkReport, _viewModel.ChkBlock);
            }
        }
        //CANCEL
        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            await CloseAllPopup();

        }
    }


}

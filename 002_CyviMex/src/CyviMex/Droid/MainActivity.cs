/*
 * Hosts the Xamarin.Forms app on Android, setting up Essentials, image cropping, cached images,
 * popups, dialogs and local notifications before loading App. It also bridges Google Pay. A
 * "PayViaGooglePay" message carrying a dtoPaymentInfo stores that info, builds the payments client
 * once, and opens the payment sheet under request code 991. When the sheet closes,
 * OnActivityResult turns the outcome into a ResponseFromPayment and sends it back as
 * "ReturnFromPayment". Unhandled and unobserved exceptions are routed to one method that writes
 * them to the console and the Android error log.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common.Apis;
using Android.Gms.Tasks;
using Android.Gms.Wallet;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Plugin.CurrentActivity;
using CyviMex.Helper;
using CyviMex.Model;
using CyviMex.Model.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using CyviMex.Sample;
using Stormlion.ImageCropper.Droid;
using Rg.Plugins.Popup;
using Acr.UserDialogs;
using Android.Gms.Common;
using FFImageLoading.Forms.Platform;

namespace CyviMex.Droid
{
    [Activity(Label = "CyviMex", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, Exported = false, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : FormsAppCompatActivity, IOnCompleteListener
    {
        /// <summary>
        /// Created lazily by CreateClient on the first payment and reused for every later one.
        /// </summary>
        private PaymentsClient paymentsClient;

        /// <summary>
        /// An activity's request codes must fit in the lower 16 bits.
        /// </summary>
        private const int LOAD_PAYMENT_DATA_REQUEST_CODE = 991;

        /// <summary>
        /// Set by the "PayViaGooglePay" subscription and read by CreateClient and
        /// CreatePaymentDataRequest, so it must be assigned before either runs.
        /// </summary>
        private dtoPaymentInfo paymentInfo { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Essentials, the tab layout and the toolbar layout are all set before base.OnCreate,
            // so the base activity has them when it builds its views.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            Stormlion.ImageCropper.Droid.Platform.Init();
            CachedImageRenderer.Init(true);
            Popup.Init(this);
            UserDialogs.Init(this);

            // Forms flags only take effect when set before Forms.Init.
            Forms.SetFlags("Disable_Accessibility_Experimental");
            Forms.Init(this, savedInstanceState);

            Plugin.LocalNotifications.LocalNotificationsImplementation.NotificationIconId = Resource.Drawable.manchett_white_turquoise;

            // Every platform plugin and Forms itself are initialised above, so the shared App can
            // use them as soon as it is constructed.
            LoadApplication(new App());

            #region "GooglePay"

            // Order matters here: paymentInfo must be stored before CreateClient reads
            // IsLivePayment and before the request reads the amount and merchant id.
            MessagingCenter.Subscribe<dtoPaymentInfo>(this, "PayViaGooglePay", (value) =>
            {
                paymentInfo = value;
                CreateClient();
                PayViaGooglePay();
            });

            #endregion

            // Both handlers only log; they do not stop the process from ending.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
        }

        private void CreateClient()
        {
            // Because the client is cached, the first payment's IsLivePayment flag fixes the test
            // or production environment, and later messages reuse it whatever their flag says.
            if (paymentsClient == null)
            {
                int environment = WalletConstants.EnvironmentTest;
                if (paymentInfo.IsLivePayment)
                {
                    environment = WalletConstants.EnvironmentProduction;
                }

                var walletOptions = new WalletClass.WalletOptions.Builder()
                        .SetEnvironment(environment)
                        .Build();
                paymentsClient = WalletClass.GetPaymentsClient(this, walletOptions);
            }
        }

        public async override void OnBackPressed()
        {
            // At the root page with no modal open, a logged-in user is sent to the Menu page
            // instead of leaving the activity; a logged-out user, or any deeper page or modal,
            // gets the default back behaviour.
            if (Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.Count == 0 &&
                Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Count <= 1)
            {
                if (Utility.IsLogged())
                {
                    NavigationHelper.ChangeMainPage(en_Page.Menu, false);
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            else
            {
                base.OnBackPressed();
            }
        }

        private void PayViaGooglePay()
        {
            var request = CreatePaymentDataRequest();
            if (request != null)
            {
                // ResolveTask shows the payment sheet and delivers its outcome to OnActivityResult
                // under LOAD_PAYMENT_DATA_REQUEST_CODE.
                var task = paymentsClient.LoadPaymentData(request);
                AutoResolveHelper.ResolveTask(task, this, LOAD_PAYMENT_DATA_REQUEST_CODE);
            }
        }

        private static void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs unobservedTaskExceptionEventArgs)
        {
            // Wrapping makes the handler name the top message, so the first error line shows which
            // hook caught it.
            LogUnhandledException(new Exception("TaskSchedulerOnUnobservedTaskException", unobservedTaskExceptionEventArgs.Exception));
        }

        private static void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs unhandledExceptionEventArgs)
        {
            // ExceptionObject need not be an Exception; in that case the cast gives null and the
            // wrapper carries only its label.
            LogUnhandledException(new Exception("CurrentDomainOnUnhandledException", unhandledExceptionEventArgs.ExceptionObject as Exception));
        }

        internal static void LogUnhandledException(Exception exception)
        {
            // The whole body is guarded so that a failure while logging cannot raise a new
            // exception inside an unhandled-exception handler.
            try
            {
                // Messages are joined from outermost to innermost, one per line: for a wrapper
                // over an AggregateException over a TimeoutException, the log holds the label,
                // then the aggregate's message, then the timeout's.
                var errorMessage = string.Format("Time: {0}\r\nError: Unhandled Exception\r\n{1}", DateTime.Now, exception.Message);
                for (var ex = exception.InnerException; ex != null; ex = ex.InnerException)
                {
                    errorMessage = errorMessage + "\r\n" + ex.Message;
                }
                System.Console.WriteLine("LogUnhandledException: " + errorMessage);
                Log.Error("Crash Report", errorMessage);
            }
            catch
            {
            }
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results with this request code are passed to the image cropper so that its crop flow
            // can finish.
            if (requestCode == 203)
            {
                Stormlion.ImageCropper.Droid.Platform.OnActivityResult(requestCode, resultCode, data);
            }

            #region "Google Pay"

            if (requestCode == LOAD_PAYMENT_DATA_REQUEST_CODE)
            {
                // A fresh response is sent for every result with this code; a result code not
                // matched below sends it with its fields left at their defaults.
                var responsefromPayment = new ResponseFromPayment();
                switch (resultCode)
                {
                    case Result.Ok:
                        // The token comes from the gateway tokenization set up in
                        // CreatePaymentDataRequest and is returned as TxnId.
                        PaymentData paymentData = PaymentData.GetFromIntent(data);
                        responsefromPayment.Status = "Ok";
                        responsefromPayment.TxnId = paymentData.PaymentMethodToken.Token;
                        break;
                    case Result.Canceled:
                        responsefromPayment.Status = "Cancelled";
                        break;
                    // Result.FirstUser has the value 1, which the auto-resolve flow uses to report
                    // an error; the status message is read back from the intent.
                    case Result.FirstUser:
                        responsefromPayment.Status = "Error";
                        responsefromPayment.ErrorMessage = AutoResolveHelper.GetStatusFromIntent(data).StatusMessage;
                        break;
                }
                MessagingCenter.Send(responsefromPayment, "ReturnFromPayment");
            }
            #endregion

        }

        /// <summary>
        /// Determine the user's ability to pay with a payment method supported by your app and display
        /// a Google Pay payment button.
        /// </summary>
        /// <seealso cref="https://developers.google.com/pay/api/android/reference/client#isReadyToPay"/>
        /// <seealso cref="https://developers.google.com/android/reference/com/google/android/gms/tasks/Task.html"/>
        private async System.Threading.Tasks.Task IsReadyToPay()
        {
            // Accepts plain and tokenized cards, the same two methods that the payment request
            // allows.
            IsReadyToPayRequest request =
                IsReadyToPayRequest.NewBuilder()
                .AddAllowedPaymentMethod(WalletConstants.PaymentMethodCard)
                .AddAllowedPaymentMethod(WalletConstants.PaymentMethodTokenizedCard)
                .Build();

            await paymentsClient.IsReadyToPayAsync(request);
        }

        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            task.GetResult(Java.Lang.Class.FromType(typeof(ApiException)));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Forwarding lets Essentials complete its own pending permission requests before the
            // base activity handles the result.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public void OnConnected(Bundle connectionHint) { }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;
        } // End of the CurrentDomain_UnhandledException method

        public void OnConnectionSuspended(int cause) { }

        public void OnConnectionFailed(ConnectionResult result) { }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Create a PaymentDataRequest to request a PaymentData object from `LoadPaymentData()`.
        /// </summary>
        /// <seealso cref="https://developers.google.com/pay/api/android/reference/request-objects#PaymentDataRequest"/>
        private PaymentDataRequest CreatePaymentDataRequest()
        {
            // The total is marked final and is given in US dollars; Amount is passed unchanged as
            // the price string.
            var transactionInfo = TransactionInfo.NewBuilder()
              .SetTotalPriceStatus(WalletConstants.TotalPriceStatusFinal)
              .SetTotalPrice(paymentInfo.Amount)
              .SetCurrencyCode("USD")
              .Build();

            var request = PaymentDataRequest.NewBuilder()
              .SetTransactionInfo(transactionInfo)
              .AddAllowedPaymentMethod(WalletConstants.PaymentMethodCard)
              .AddAllowedPaymentMethod(WalletConstants.PaymentMethodTokenizedCard);

            var cardRequirements = CardRequirements.NewBuilder();

            // The builder takes a Java collection, so each WalletConstants int is boxed as a
            // Java.Lang.Integer; seven networks are allowed in total.
            var allowedCardNetworks = new List<Java.Lang.Integer>();
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkAmex);
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkDiscover);
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkVisa);
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkMastercard);
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkInterac);
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkJcb);
            allowedCardNetworks.Add((Java.Lang.Integer)WalletConstants.CardNetworkOther);

            request.SetCardRequirements(cardRequirements.AddAllowedCardNetworks(allowedCardNetworks).Build());

            // Payment-gateway tokenization asks Google Pay for a token aimed at the named gateway,
            // with the merchant id taken from paymentInfo.
            var paymentMethodParams = PaymentMethodTokenizationParameters.NewBuilder()
                .SetPaymentMethodTokenizationType(WalletConstants.PaymentMethodTokenizationTypePaymentGateway)
                .AddParameter("gateway", "authorizenet")
                .AddParameter("gatewayMerchantId", paymentInfo.GatewayMerchantId)
                .Build();

            request.SetPaymentMethodTokenizationParameters(paymentMethodParams);
            // The request is built only after both the card requirements and the tokenization
            // parameters are set on the builder.
            return request.Build();
        }
    }
}

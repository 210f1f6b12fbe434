// Stands in for Google Play services' Google Pay (wallet) client; it answers unpaid: the sheet is cancelled unless a test sets the next outcome.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;

namespace Android.Gms.Common
{
    public sealed class ConnectionResult { }
}

namespace Android.Gms.Common.Apis
{
    public sealed class ApiException : System.Exception { }

    public sealed class Statuses
    {
        public string StatusMessage { get; internal set; }
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnCompleteListener
    {
        void OnComplete(Task task);
    }

    public sealed class Task
    {
        internal Android.App.Result Outcome;
        internal Intent Data;

        /// <summary>
        /// Never throws, and exceptionType is ignored: the result is only whether the outcome was
        /// Ok. A Play services task instead gives its own result or throws an exception of that
        /// type.
        /// </summary>
        public Java.Lang.Object GetResult(Java.Lang.Class exceptionType) => new Java.Lang.Object(Outcome == Android.App.Result.Ok);
    }
}

namespace Android.Gms.Wallet
{
    /// <summary>What the test sets: the next payment sheet's outcome (used once), and what the app asked for.</summary>
    public static class WalletStandIn
    {
        private static Intent nextData;
        private static Result nextResult = Result.Canceled;

        public static PaymentDataRequest LastRequest { get; private set; }

        public static int Environment { get; internal set; }

        public static int ClientsCreated { get; internal set; }

        public static void PayNext(string token) => SetNext(Result.Ok, "payment", new PaymentData { PaymentMethodToken = new PaymentMethodToken { Token = token } });

        public static void FailNext(string message) => SetNext(Result.FirstUser, "status", new Statuses { StatusMessage = message });

        private static void SetNext(Result result, string key, object extra)
        {
            nextResult = result;
            nextData = new Intent();
            nextData.Extras[key] = extra;
        }

        internal static Tasks.Task ShowSheet(PaymentDataRequest request)
        {
            LastRequest = request;
            var task = new Tasks.Task { Outcome = nextResult, Data = nextData };
            nextResult = Result.Canceled;
            nextData = null;
            return task;
        }
    }

    public static class WalletConstants
    {
        public const int EnvironmentProduction = 1;
        public const int EnvironmentTest = 3;
        public const int PaymentMethodCard = 1;
        public const int PaymentMethodTokenizedCard = 2;
        public const int TotalPriceStatusFinal = 3;
        public const int PaymentMethodTokenizationTypePaymentGateway = 1;
        public const int CardNetworkAmex = 1;
        public const int CardNetworkDiscover = 2;
        public const int CardNetworkJcb = 3;
        public const int CardNetworkMastercard = 4;
        public const int CardNetworkVisa = 5;
        public const int CardNetworkInterac = 6;
        public const int CardNetworkOther = 1000;
    }

    public static class WalletClass
    {
        public sealed class WalletOptions
        {
            public int Environment { get; private set; }

            public sealed class Builder
            {
                private readonly WalletOptions options = new WalletOptions();

                public Builder SetEnvironment(int environment)
                {
                    options.Environment = environment;
                    return this;
                }

                public WalletOptions Build() => options;
            }
        }

        public static PaymentsClient GetPaymentsClient(Activity activity, WalletOptions options)
        {
            // Only clients made for a live activity set Environment and are counted; the Play
            // services call records nothing.
            if (!activity.IsDestroyed)
            {
                WalletStandIn.Environment = options.Environment;
                WalletStandIn.ClientsCreated++;
            }
            return new PaymentsClient(activity);
        }
    }

    /// <summary>A destroyed activity's client shows no sheet, as Android delivers nothing to it.</summary>
    public sealed class PaymentsClient
    {
        private readonly Activity activity;

        internal PaymentsClient(Activity activity) => this.activity = activity;

        /// <summary>
        /// For a destroyed activity the new Task keeps its defaults: Outcome is Result.Canceled,
        /// the enum's zero value, and Data is null.
        /// </summary>
        public Tasks.Task LoadPaymentData(PaymentDataRequest request) => activity.IsDestroyed ? new Tasks.Task() : WalletStandIn.ShowSheet(request);

        /// <summary>No Google Pay account is set up on this host.</summary>
        public System.Threading.Tasks.Task<Java.Lang.Object> IsReadyToPayAsync(IsReadyToPayRequest request) =>
            System.Threading.Tasks.Task.FromResult(new Java.Lang.Object(false));
    }

    public static class AutoResolveHelper
    {
        /// <summary>The sheet is started for a result on the activity, which (a FragmentActivity) takes only 16-bit request codes.</summary>
        public static void ResolveTask(Tasks.Task task, Activity activity, int requestCode)
        {
            if ((requestCode & 0xffff0000) != 0)
                throw new System.ArgumentException("Can only use lower 16 bits for requestCode");
            // Here the result reaches OnActivityResult at once, inside this call. On Android it
            // arrives later, after the sheet closes, so the code after ResolveTask runs first
            // there.
            if (!activity.IsDestroyed)
                activity.OnActivityResult(requestCode, task.Outcome, task.Data);
        }

        public static Statuses GetStatusFromIntent(Intent data) => (Statuses)data.Extras["status"];
    }

    public sealed class PaymentData
    {
        public PaymentMethodToken PaymentMethodToken { get; internal set; }

        public static PaymentData GetFromIntent(Intent data) => (PaymentData)data.Extras["payment"];
    }

    public sealed class PaymentMethodToken
    {
        public string Token { get; internal set; }
    }

    public sealed class IsReadyToPayRequest
    {
        public List<int> AllowedPaymentMethods { get; } = new List<int>();

        public static Builder NewBuilder() => new Builder();

        public sealed class Builder
        {
            private readonly IsReadyToPayRequest request = new IsReadyToPayRequest();

            public Builder AddAllowedPaymentMethod(int method)
            {
                request.AllowedPaymentMethods.Add(method);
                return this;
            }

            public IsReadyToPayRequest Build() => request;
        }
    }

    public sealed class PaymentDataRequest
    {
        public TransactionInfo TransactionInfo { get; private set; }
        public List<int> AllowedPaymentMethods { get; } = new List<int>();
        public CardRequirements CardRequirements { get; private set; }
        public PaymentMethodTokenizationParameters PaymentMethodTokenizationParameters { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public sealed class Builder
        {
            private readonly PaymentDataRequest request = new PaymentDataRequest();

            public Builder SetTransactionInfo(TransactionInfo info)
            {
                request.TransactionInfo = info;
                return this;
            }

            public Builder AddAllowedPaymentMethod(int method)
            {
                request.AllowedPaymentMethods.Add(method);
                return this;
            }

            public Builder SetCardRequirements(CardRequirements requirements)
            {
                request.CardRequirements = requirements;
                return this;
            }

            public Builder SetPaymentMethodTokenizationParameters(PaymentMethodTokenizationParameters parameters)
            {
                request.PaymentMethodTokenizationParameters = parameters;
                return this;
            }

            public PaymentDataRequest Build() => request;
        }
    }

    public sealed class TransactionInfo
    {
        public int TotalPriceStatus { get; private set; }
        public string TotalPrice { get; private set; }
        public string CurrencyCode { get; private set; }

        public static Builder NewBuilder() => new Builder();

        public sealed class Builder
        {
            private readonly TransactionInfo info = new TransactionInfo();

            public Builder SetTotalPriceStatus(int status)
            {
                info.TotalPriceStatus = status;
                return this;
            }

            public Builder SetTotalPrice(string price)
            {
                info.TotalPrice = price;
                return this;
            }

            public Builder SetCurrencyCode(string currency)
            {
                info.CurrencyCode = currency;
                return this;
            }

            public TransactionInfo Build() => info;
        }
    }

    public sealed class CardRequirements
    {
        public List<int> AllowedCardNetworks { get; } = new List<int>();

        public static Builder NewBuilder() => new Builder();

        public sealed class Builder
        {
            private readonly CardRequirements requirements = new CardRequirements();

            public Builder AddAllowedCardNetworks(IEnumerable<Java.Lang.Integer> networks)
            {
                foreach (var network in networks)
                    requirements.AllowedCardNetworks.Add(network.IntValue());
                return this;
            }

            public CardRequirements Build() => requirements;
        }
    }

    public sealed class PaymentMethodTokenizationParameters
    {
        public int PaymentMethodTokenizationType { get; private set; }
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();

        public static Builder NewBuilder() => new Builder();

        public sealed class Builder
        {
            private readonly PaymentMethodTokenizationParameters parameters = new PaymentMethodTokenizationParameters();

            public Builder SetPaymentMethodTokenizationType(int type)
            {
                parameters.PaymentMethodTokenizationType = type;
                return this;
            }

            public Builder AddParameter(string name, string value)
            {
                parameters.Parameters[name] = value;
                return this;
            }

            public PaymentMethodTokenizationParameters Build() => parameters;
        }
    }
}

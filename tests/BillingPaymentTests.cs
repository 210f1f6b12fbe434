/*
 * Checks the billing screen and the Google Pay message flow on a launched Home page. ShowBilling
 * pushes a BillingScreenPage modally and returns the inner stack whose children are sections by
 * index: 1, 2, 3 and 7 belong to the free profile and 4, 5 and 6 to premium, with the premium
 * details in child 4. Each screen is closed with Back, and the test waits for the modal stack to
 * empty before pushing the next one. The payment test sends dtoPaymentInfo under "PayViaGooglePay"
 * and collects ResponseFromPayment from "ReturnFromPayment". WalletStandIn records the requests
 * and clients and plays back the queued outcome.
 */
using System;
using System.Collections.Generic;
using Android.Gms.Wallet;
using CyviMex.Model;
using CyviMex.Sample.Model;
using CyviMex.Sample.View;
using CyviMex.Sample.View.Partial;
using Xamarin.Forms;
using Xunit;
using static CyviMex.Tests.AppHost;

namespace CyviMex.Tests
{
    public class BillingPaymentTests
    {
        /// <summary>
        /// The casts fix the page layout: the content is a StackLayout whose second child holds all
        /// the sections. Waiting on the push makes the page part of the modal stack before the
        /// caller looks at it.
        /// </summary>
        static (BillingScreenPage page, StackLayout content) ShowBilling(ProfileBilling profile)
        {
            var page = new BillingScreenPage(profile);
            MainPage.Navigation.PushModalAsync(page).Wait();
            return (page, (StackLayout)((StackLayout)page.Content).Children[1]);
        }

        static bool Shown(Layout<Xamarin.Forms.View> layout, int index) => layout.Children[index].IsVisible;

        [Fact]
        public void BillingScreen_BackTapClosesIt()
        {
            LaunchHome();
            var (page, _) = ShowBilling(new ProfileBilling { CurrentProfile = "Free" });
            Assert.Same(page, Assert.Single(MainPage.Navigation.ModalStack));
            // The first Frame in the TitleView carries the back tap. Popping is asynchronous, so
            // the test polls for an empty modal stack.
            Tap(Find<Frame>(Find<TitleView>(page)));
            WaitFor(() => MainPage.Navigation.ModalStack.Count == 0);
        }

        [Fact]
        public void BillingScreen_ShowsFreeOrPremiumProfile()
        {
            LaunchHome();
            var (page, content) = ShowBilling(new ProfileBilling { CurrentProfile = "Free" });
            Assert.True(content.IsVisible);
            Label(page, "Free");
            foreach (var i in new[] { 1, 2, 3, 7 })
                Assert.True(Shown(content, i), "free section " + i);
            foreach (var i in new[] { 4, 5, 6 })
                Assert.False(Shown(content, i), "premium section " + i);
            Android.App.Host.Back();
            WaitFor(() => MainPage.Navigation.ModalStack.Count == 0);

            // Premium, recurring, still valid: cancel-renew offered.
            (page, content) = ShowBilling(new ProfileBilling
            {
                CurrentProfile = "Premium", Title = "Gold", Price = 9.5m, StrPeriod = "Monthly",
                StrSubscriptionValidity = "2099/12/31", SubscriptionValidity = DateTime.Today.AddDays(30), IsRecurring = 1,
            });
            // Inside the premium details, child 0 is hidden in both premium cases, while children
            // 6, 7 and 8 are the rows that switch.
            var premium = (StackLayout)content.Children[4];
            foreach (var i in new[] { 1, 2, 3, 7 })
                Assert.False(Shown(content, i), "free section " + i);
            foreach (var i in new[] { 4, 5, 6 })
                Assert.True(Shown(content, i), "premium section " + i);
            Assert.False(Shown(premium, 0));
            // "Active" comes from a validity 30 days ahead and "Yes" from IsRecurring = 1.
            // "2099/12/31" is StrSubscriptionValidity shown as given, and "9.50 / Monthly" joins
            // the 9.5m price, written with two decimals, and StrPeriod.
            foreach (var text in new[] { "Premium", "Monthly", "2099/12/31", "Active", "Yes", "Gold", "9.50 / Monthly" })
                Label(page, text);
            // A recurring plan that is still valid shows rows 6 and 8, the cancel-renew rows, and
            // hides row 7, the renew row.
            Assert.True(Shown(premium, 6) && Shown(premium, 8));
            Assert.False(Shown(premium, 7));
            Android.App.Host.Back();
            WaitFor(() => MainPage.Navigation.ModalStack.Count == 0);

            // Premium, not recurring, expired: renew offered.
            (page, content) = ShowBilling(new ProfileBilling
            {
                CurrentProfile = "Premium", StrPeriod = "Yearly", SubscriptionValidity = DateTime.Today.AddDays(-1), IsRecurring = 0,
            });
            // A validity that ended yesterday gives "Expired", and IsRecurring = 0 gives "No". The
            // rows then swap, so only renew row 7 is shown.
            premium = (StackLayout)content.Children[4];
            Label(page, "Expired");
            Label(page, "No");
            Assert.False(Shown(premium, 6) || Shown(premium, 8));
            Assert.True(Shown(premium, 7));
        }

        [Fact]
        public void GooglePay_AnswersCancelledOkOrErrorWithTheRequestAsked()
        {
            LaunchHome();
            var responses = new List<ResponseFromPayment>();
            // A private subscriber object lets the finally block remove only this handler.
            var subscriber = new object();
            MessagingCenter.Subscribe<ResponseFromPayment>(subscriber, "ReturnFromPayment", r => responses.Add(r));
            // ClientsCreated is kept across tests, so the test counts only what it adds to this
            // starting value.
            int clients = WalletStandIn.ClientsCreated;
            try
            {
                // No outcome is queued for this first payment, so it is answered "Cancelled". The
                // request carries Amount as TotalPrice, USD as the currency, the authorizenet
                // gateway and the given merchant id.
                MessagingCenter.Send(new dtoPaymentInfo { IsLivePayment = false, Amount = "12.50", GatewayMerchantId = "m-1" }, "PayViaGooglePay");
                var request = WalletStandIn.LastRequest;
                Assert.Equal("12.50", request.TransactionInfo.TotalPrice);
                Assert.Equal("USD", request.TransactionInfo.CurrencyCode);
                Assert.Equal("authorizenet", request.PaymentMethodTokenizationParameters.Parameters["gateway"]);
                Assert.Equal("m-1", request.PaymentMethodTokenizationParameters.Parameters["gatewayMerchantId"]);

                // PayNext and FailNext each queue the outcome of the next payment only: a token
                // for success, an error message for failure.
                WalletStandIn.PayNext("tok-42");
                MessagingCenter.Send(new dtoPaymentInfo { IsLivePayment = true, Amount = "3.00", GatewayMerchantId = "m-2" }, "PayViaGooglePay");
                WalletStandIn.FailNext("card declined");
                MessagingCenter.Send(new dtoPaymentInfo { IsLivePayment = true, Amount = "4.00", GatewayMerchantId = "m-2" }, "PayViaGooglePay");

                // The counts are checked right after Send, with no waiting, so each answer has
                // been published before Send returns.
                Assert.Equal(3, responses.Count);
                Assert.Equal("Cancelled", responses[0].Status);
                Assert.Equal(("Ok", "tok-42"), (responses[1].Status, responses[1].TxnId));
                Assert.Equal(("Error", "card declined"), (responses[2].Status, responses[2].ErrorMessage));
                Assert.Equal("4.00", WalletStandIn.LastRequest.TransactionInfo.TotalPrice);
                // One client, made with the first payment's (test) environment.
                Assert.Equal(clients + 1, WalletStandIn.ClientsCreated);
                Assert.Equal(WalletConstants.EnvironmentTest, WalletStandIn.Environment);

                // A new activity's first payment, live: a production client.
                LaunchHome();
                responses.Clear();
                MessagingCenter.Send(new dtoPaymentInfo { IsLivePayment = true, Amount = "1.00", GatewayMerchantId = "m-3" }, "PayViaGooglePay");
                Assert.Equal("Cancelled", Assert.Single(responses).Status);
                Assert.Equal(clients + 2, WalletStandIn.ClientsCreated);
                Assert.Equal(WalletConstants.EnvironmentProduction, WalletStandIn.Environment);
            }
            finally
            {
                MessagingCenter.Unsubscribe<ResponseFromPayment>(subscriber, "ReturnFromPayment");
            }
        }
    }
}

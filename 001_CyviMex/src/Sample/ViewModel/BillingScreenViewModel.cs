/*
 * Every value is recomputed from ProfileBillingInfo on each read, and nothing here raises change
 * notifications. Only PageContentVisible allows a null profile; every other property reads the
 * profile's members and throws on null, so they belong under PageContentVisible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CyviMex.Sample.Model;
using Xamarin.Forms;

namespace CyviMex.Sample.ViewModel
{
    /// <summary>
    /// What the billing screen shows, derived from the ProfileBilling that its caller hands in.
    /// </summary>
    public class BillingScreenViewModel : BasePageViewModel
    {
        public BillingScreenViewModel(ProfileBilling v_profileBilling)
        {
            ProfileBillingInfo = v_profileBilling;
        }

        public ProfileBilling ProfileBillingInfo { get; }

        public bool PageContentVisible => ProfileBillingInfo != null;

        public bool FreeProfileVisible => ProfileBillingInfo.IsFreeProfile;

        public bool ChangeToPremiumVisible => FreeProfileVisible;

        public bool PremiumProfileVisible => !FreeProfileVisible;

        /// <summary>
        /// Compared with today's midnight, so the last valid day still counts: a validity of today
        /// at 00:00 or later is Active, while yesterday at 23:59 is Expired.
        /// </summary>
        bool Active => ProfileBillingInfo.SubscriptionValidity >= DateTime.Today;

        public string SubscriptionStatus => Active ? "Active" : "Expired";

        public ImageSource SubscriptionIcone => ImageSource.FromFile(Active ? "subscription_active.png" : "subscription_expired.png");

        /// <summary>
        /// Only exactly 1 counts as recurring; 0, 2 or any other value shows Renew instead of
        /// Cancel renew.
        /// </summary>
        public bool RenewVisibile => ProfileBillingInfo.IsRecurring != 1;

        public bool CancelRenewVisibile => ProfileBillingInfo.IsRecurring == 1;

        public string CurrentPremium => ProfileBillingInfo.Title;

        /// <summary>
        /// The invariant culture fixes the point as the decimal separator: Price 9.5 with StrPeriod
        /// "month" gives "9.50 / month" on every device.
        /// </summary>
        public string PremiumPrice => ProfileBillingInfo.Price.ToString("0.00", CultureInfo.InvariantCulture) + " / " + ProfileBillingInfo.StrPeriod;

        /// <summary>
        /// No source of plan features exists in the app: the lists stay empty.
        /// </summary>
        public List<string> FeaturesPremium { get; } = new List<string>();
        public List<string> FeaturesPremiumDevelopment { get; } = new List<string>();
        public List<string> FeaturesFree { get; } = new List<string>();
        public List<string> FeaturesFreeDevelopment { get; } = new List<string>();
    }
}

/*
 * Holds one user's subscription and billing state for binding, and each bindable property raises
 * PropertyChanged from its setter. Two setters also drive derived properties: CurrentProfile sets
 * IsFreeProfile, and IsRecurring sets Recurring and CancelRecurringVisible. The derived setters
 * are public and do not write back, so setting them directly can leave them out of step with their
 * source. Paired values such as Period and StrPeriod, or SubscriptionValidity and
 * StrSubscriptionValidity, are stored separately and never synchronised here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CyviMex.Model;

namespace CyviMex.Sample.Model
{
    public class ProfileBilling : INotifyPropertyChanged
    {
        string username { get; set; }
        public string Username
        {
            get { return username; }

            set
            {
                username = value; NotifyPropertyChanged("Username");
            }
        }
        /// <summary>
        /// Decimal keeps money amounts as exact base-ten values.
        /// </summary>
        decimal price { get; set; }
        public decimal Price
        {
            get { return price; }

            set
            {
                price = value; NotifyPropertyChanged("Price");
            }
        }
        string createdAt { get; set; }
        public string CreatedAt
        {
            get { return createdAt; }
            set
            {
                createdAt = value; NotifyPropertyChanged("CreatedAt");
            }
        }
        string title { get; set; }
        public string Title
        {
            get { return title; }
            set { title = value; NotifyPropertyChanged("Title"); }
        }

        string strPeriod { get; set; }
        public string StrPeriod
        {
            get { return strPeriod; }
            set
            {
                strPeriod = value; NotifyPropertyChanged("StrPeriod");
            }
        }
        int period { get; set; }
        public int Period
        {
            get { return period; }
            set { period = value; NotifyPropertyChanged("Period"); }
        }

        string currentProfile { get; set; }
        public string CurrentProfile
        {
            get { return currentProfile; }
            // The match is exact and case-sensitive: "Free" gives true, while "free" or null give
            // false. IsFreeProfile notifies before CurrentProfile does.
            set { currentProfile = value; IsFreeProfile = currentProfile == "Free"; NotifyPropertyChanged("CurrentProfile"); }
        }
        string strSubscriptionValidity { get; set; }
        public string StrSubscriptionValidity
        {
            get { return strSubscriptionValidity; }
            set
            {
                strSubscriptionValidity = value; NotifyPropertyChanged("StrSubscriptionValidity");
            }
        }
        DateTime subscriptionValidity { get; set; }
        public DateTime SubscriptionValidity
        {
            get { return subscriptionValidity; }
            set { subscriptionValidity = value; NotifyPropertyChanged("SubscriptionValidity"); }
        }

        bool isFreeProfile { get; set; }
        public bool IsFreeProfile
        {
            get { return isFreeProfile; }
            set { isFreeProfile = value; NotifyPropertyChanged("IsFreeProfile"); }
        }

        int isRecurring { get; set; }
        public int IsRecurring
        {
            get { return isRecurring; }
            set
            {
                // Only 1 counts as recurring: 1 gives "Yes" and a visible cancel option, while 0,
                // 2 or -1 all give "No" and hide it. The events fire in the order Recurring,
                // CancelRecurringVisible, then IsRecurring.
                isRecurring = value; Recurring = value == 1 ? "Yes" : "No"; CancelRecurringVisible = value == 1; NotifyPropertyChanged("IsRecurring");
            }
        }

        string recurring { get; set; }
        public string Recurring
        {
            get { return recurring; }
            set { recurring = value; NotifyPropertyChanged("Recurring"); }
        }
        bool _CancelRecurringVisible;
        public bool CancelRecurringVisible
        {
            get { return _CancelRecurringVisible; }
            set { _CancelRecurringVisible = value; NotifyPropertyChanged("CancelRecurringVisible"); }
        }

        List<dtoBilling> billings { get; set; }
        /// <summary>
        /// Only replacing the list raises Billings. Adding to or removing from the existing list
        /// notifies no one.
        /// </summary>
        public List<dtoBilling> Billings
        {
            get { return billings; }
            set
            {
                billings = value; NotifyPropertyChanged("Billings");
            }
        }
        /// <summary>
        /// These auto-properties raise no notification, so bound views see a new list only if they
        /// read the property again.
        /// </summary>
        public List<dtoSubscriptionProduct> SubscriptionProducts { get; set; }
        public List<dtoSubscriptionPrices> SubscriptionPrices { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;

        void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

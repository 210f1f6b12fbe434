/*
 * Builds the billing screen's view tree in code as one vertical stack of sections, labels, an
 * image and lists. Every text, image source, item list and visibility comes from a binding path
 * rather than a fixed value. The paths resolve against the BindingContext that the returned view
 * inherits once it is placed in the page. The same tree therefore shows free or premium content
 * according to the boolean properties that context exposes. The method only wires paths and never
 * reads or sets any values itself.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyviMex.Sample.ViewModel;
using CyviMex.Sample.Model;

namespace CyviMex.Sample.View
{
    public partial class BillingScreenPage : ContentPage
    {
        private Xamarin.Forms.View BuildBillingLayout()
        {
            // Root stack. When PageContentVisible is false, every section below is hidden too,
            // because a hidden parent hides its whole subtree.
            var pageContent = new StackLayout();
            // IsVisibleProperty resolves to the VisualElement property inherited through
            // ContentPage, so it applies to any view here.
            pageContent.SetBinding(IsVisibleProperty, "PageContentVisible");

            var currentProfileLabel = new Label();
            // Dotted paths such as ProfileBillingInfo.CurrentProfile walk into a nested object on
            // the binding context.
            currentProfileLabel.SetBinding(Label.TextProperty, "ProfileBillingInfo.CurrentProfile");
            pageContent.Children.Add(currentProfileLabel);

            var freeProfileInfo = new StackLayout();
            freeProfileInfo.SetBinding(IsVisibleProperty, "ProfileBillingInfo.IsFreeProfile");
            pageContent.Children.Add(freeProfileInfo);

            var changeToPremiumSection = new StackLayout();
            changeToPremiumSection.SetBinding(IsVisibleProperty, "ChangeToPremiumVisible");
            pageContent.Children.Add(changeToPremiumSection);

            var freeProfileSection = new StackLayout();
            freeProfileSection.SetBinding(IsVisibleProperty, "FreeProfileVisible");
            pageContent.Children.Add(freeProfileSection);

            var premiumProfileSection = new StackLayout();
            // Children.Add order sets vertical order. This section is filled first and only
            // appended later, so it still lands below freeProfileSection.
            premiumProfileSection.SetBinding(IsVisibleProperty, "PremiumProfileVisible");

            var freeSubscriptionDetails = new StackLayout();
            // Shown only when both PremiumProfileVisible and ProfileBillingInfo.IsFreeProfile are
            // true, since the parent stack's visibility gates it.
            freeSubscriptionDetails.SetBinding(IsVisibleProperty, "ProfileBillingInfo.IsFreeProfile");
            premiumProfileSection.Children.Add(freeSubscriptionDetails);

            var periodLabel = new Label();
            periodLabel.SetBinding(Label.TextProperty, "ProfileBillingInfo.StrPeriod");
            premiumProfileSection.Children.Add(periodLabel);

            var validityLabel = new Label();
            validityLabel.SetBinding(Label.TextProperty, "ProfileBillingInfo.StrSubscriptionValidity");
            premiumProfileSection.Children.Add(validityLabel);

            var subscriptionIcon = new Image();
            subscriptionIcon.SetBinding(Image.SourceProperty, "SubscriptionIcone");
            premiumProfileSection.Children.Add(subscriptionIcon);

            var subscriptionStatusLabel = new Label();
            subscriptionStatusLabel.SetBinding(Label.TextProperty, "SubscriptionStatus");
            premiumProfileSection.Children.Add(subscriptionStatusLabel);

            var recurringLabel = new Label();
            recurringLabel.SetBinding(Label.TextProperty, "ProfileBillingInfo.Recurring");
            premiumProfileSection.Children.Add(recurringLabel);

            var cancelRecurringSection = new StackLayout();
            cancelRecurringSection.SetBinding(IsVisibleProperty, "ProfileBillingInfo.CancelRecurringVisible");
            // Visibility is driven by a nested ProfileBillingInfo flag, while the renew sections
            // below bind to top-level properties.
            premiumProfileSection.Children.Add(cancelRecurringSection);

            var renewSection = new StackLayout();
            renewSection.SetBinding(IsVisibleProperty, "RenewVisibile");
            premiumProfileSection.Children.Add(renewSection);

            var cancelRenewSection = new StackLayout();
            cancelRenewSection.SetBinding(IsVisibleProperty, "CancelRenewVisibile");
            premiumProfileSection.Children.Add(cancelRenewSection);

            pageContent.Children.Add(premiumProfileSection);

            var premiumPlanSection = new StackLayout();
            // Shares the PremiumProfileVisible flag with premiumProfileSection and
            // premiumOfferSection, so all three appear and disappear together.
            premiumPlanSection.SetBinding(IsVisibleProperty, "PremiumProfileVisible");
            // Adds four separate labels, each bound to the same CurrentPremium path, so each shows
            // the same value.
            for (int i = 0; i < 4; i++)
            {
                var currentPremiumLabel = new Label();
                currentPremiumLabel.SetBinding(Label.TextProperty, "CurrentPremium");
                premiumPlanSection.Children.Add(currentPremiumLabel);
            }
            pageContent.Children.Add(premiumPlanSection);

            var premiumOfferSection = new StackLayout();
            premiumOfferSection.SetBinding(IsVisibleProperty, "PremiumProfileVisible");

            var premiumPriceLabel = new Label();
            premiumPriceLabel.SetBinding(Label.TextProperty, "PremiumPrice");
            premiumOfferSection.Children.Add(premiumPriceLabel);

            var featuresPremiumList = new CollectionView();
            // ItemsSource takes any IEnumerable. With no ItemTemplate set, CollectionView shows
            // each item's ToString text.
            featuresPremiumList.SetBinding(ItemsView.ItemsSourceProperty, "FeaturesPremium");
            premiumOfferSection.Children.Add(featuresPremiumList);

            var featuresPremiumDevelopmentList = new CollectionView();
            featuresPremiumDevelopmentList.SetBinding(ItemsView.ItemsSourceProperty, "FeaturesPremiumDevelopment");
            premiumOfferSection.Children.Add(featuresPremiumDevelopmentList);

            pageContent.Children.Add(premiumOfferSection);

            var freeOfferSection = new StackLayout();
            // Uses the same FreeProfileVisible flag as freeProfileSection, so the free offer lists
            // show exactly when that section does.
            freeOfferSection.SetBinding(IsVisibleProperty, "FreeProfileVisible");

            var featuresFreeList = new CollectionView();
            featuresFreeList.SetBinding(ItemsView.ItemsSourceProperty, "FeaturesFree");
            freeOfferSection.Children.Add(featuresFreeList);

            var featuresFreeDevelopmentList = new CollectionView();
            featuresFreeDevelopmentList.SetBinding(ItemsView.ItemsSourceProperty, "FeaturesFreeDevelopment");
            freeOfferSection.Children.Add(featuresFreeDevelopmentList);

            pageContent.Children.Add(freeOfferSection);

            // The returned stack has no BindingContext of its own, so its bindings only take
            // effect once it sits where a context is inherited.
            return pageContent;
        }
    }
}

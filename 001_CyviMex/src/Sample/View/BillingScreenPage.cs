/*
 * Builds the billing page in code. Its view model gets the caller's profile and a GoBack that pops
 * the page as a modal, and the content is a TitleView above the billing layout.
 */
using CyviMex.Sample.Model;
using CyviMex.Sample.View.Partial;
using CyviMex.Sample.ViewModel;
using Xamarin.Forms;

namespace CyviMex.Sample.View
{
    public partial class BillingScreenPage
    {
        public BillingScreenPage(ProfileBilling v_profileBilling)
        {
            BindingContext = new BillingScreenViewModel(v_profileBilling)
            {
                GoBack = async () =>
                {
                    await Navigation.PopModalAsync();
                    return true;
                }
            };
            Content = new StackLayout { Children = { new TitleView(), BuildBillingLayout() } };
        }
    }
}

/*
 * Startup page that loads configuration and then decides where the app goes. The constructor binds
 * a LoaderViewModel and shows the date-of-birth entry on first login. OnAppearing fills in any
 * stored birth date. It then sends logged-in users to a page picked by a pending notification, or
 * to Home, and sends everyone else to LogIn. While the date-of-birth entry is visible, OnAppearing
 * does not navigate; Button_Clicked validates and stores the date, then moves to LogIn.
 */
using System;
using CyviMex.Sample.Helpers;
using CyviMex.Helper;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CyviMex.ViewModel;

namespace CyviMex.Sample.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Loader : ContentPage
    {
        LoaderViewModel _viewModel;
        public Loader()
        {
            InitializeComponent();

            // The same instance is kept in _viewModel so later handlers change the state the page
            // is bound to.
            BindingContext = _viewModel = new LoaderViewModel();

            if (Utility.IsFirstLogin())
            {
                _viewModel.DateOfBirthVisible = true;
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await CachedObjects.LoadConfig();

            var birthday = Config.Get(Config.en_Config.DateOfBirth);
            // The stored value is applied only if it matches the yyyy/MM/dd pattern that
            // Button_Clicked writes; otherwise the view model's date stays unchanged.
            if (!string.IsNullOrEmpty(birthday) && DateTime.TryParseExact(birthday, "yyyy/MM/dd", null, System.Globalization.DateTimeStyles.None, out DateTime dateOfBirth))
            {
                _viewModel.DateOfBirth = dateOfBirth;
            }

            if(!_viewModel.DateOfBirthVisible && Utility.IsLogged())
            {
                // Each handled target is cleared after navigating so a later appearance does not
                // repeat it; any other non-null value causes no navigation.
                if(BelbeLiaPage.notificationPage != null)
                {
                    if(BelbeLiaPage.notificationPage == "chat")
                    {
                        NavigationHelper.ChangeMainPage(CyviMex.Model.Enums.en_Page.Messaging, false);
                        BelbeLiaPage.notificationPage = null;
                    }
                    else if (BelbeLiaPage.notificationPage == "email")
                    {
                        MessagesMenuTopPage.GoToPage = "Inbox";
                        NavigationHelper.ChangeMainPage(CyviMex.Model.Enums.en_Page.Messaging, false);
                        BelbeLiaPage.notificationPage = null;
                    }
                    else if (BelbeLiaPage.notificationPage == "match")
                    {
                        NavigationHelper.ChangeMainPage(CyviMex.Model.Enums.en_Page.Matches, false);
                        BelbeLiaPage.notificationPage = null;
                    }
                }
                else
                {
                    // Home is shown only after the preload finishes.
                    await CachedObjects.PreloadData(true);

                    NavigationHelper.ChangeMainPage(CyviMex.Model.Enums.en_Page.Home, true);
                }
            }
            else if(!_viewModel.DateOfBirthVisible)
            {
                NavigationHelper.ChangeMainPage(CyviMex.Model.Enums.en_Page.LogIn, false);
            }
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // Both null and DateTime.MinValue count as no selection.
            if (_viewModel.SelectedDate == null || _viewModel.SelectedDate == DateTime.MinValue)
            {
                await DisplayAlert("Validation", "Select a valid Date Of Birth", "ok");
                return;
            }

            var limitDate = DateTime.Today.AddYears(-18);

            // A birth date exactly 18 years before today equals limitDate and is accepted; one day
            // later is rejected.
            if(limitDate < _viewModel.SelectedDate.Value)
            {
                await DisplayAlert("Validation", "To use this app you must be 18 year old or older", "ok");
                return;
            }

            // Written in the same format that OnAppearing parses.
            Helpers.Config.Set(Helpers.Config.en_Config.DateOfBirth,_viewModel.SelectedDate.Value.ToString("yyyy/MM/dd"));

            NavigationHelper.ChangeMainPage(CyviMex.Model.Enums.en_Page.LogIn, false);
        }
    }
}

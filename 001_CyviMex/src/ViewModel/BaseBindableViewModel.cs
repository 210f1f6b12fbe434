/*
 * Serves as a base for Xamarin.Forms view models, combining bindable properties with
 * INotifyDataErrorInfo validation and shared navigation commands. Subclasses supply the GoBack and
 * OpenMyProfile delegates, which the back and profile commands invoke. Footer commands map a
 * string key to a main page, but only after cached objects finish loading. Setters go through
 * SetProperty, which raises change notification only on a real change. Subclasses implement
 * ValidateProperty, use the protected Errors map and call RaiseErrorsChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using CyviMex.Helper;
using CyviMex.Model.Enums;
using Xamarin.Forms;

namespace CyviMex.ViewModel
{
    public abstract class BaseBindableViewModel : BindableObject, INotifyDataErrorInfo
    {
        public static readonly BindableProperty MyProfileVisibleProperty =
            BindableProperty.Create("MyProfileVisible", typeof(bool), typeof(BaseBindableViewModel), false, BindingMode.OneWay);

        protected BaseBindableViewModel()
        {
            OnUpdateDatabase = new Command<MLToolkit.Forms.SwipeCardView.Core.SwipedCardEventArgs>(UpdateDatabase);
        }

        #region Commands

        public Func<Task<bool>> GoBack { get; set; }
        public Func<Task<bool>> OpenMyProfile { get; set; }

        public bool MyProfileVisible
        {
            get { return (bool)GetValue(MyProfileVisibleProperty); }
            set { SetValue(MyProfileVisibleProperty, value); }
        }

        public ICommand OnUpdateDatabase { get; }

        private void UpdateDatabase(MLToolkit.Forms.SwipeCardView.Core.SwipedCardEventArgs eventArgs)
        {
            // A new UsersMock instance is created for every swipe and receives the card's
            // direction and id.
            new Sample.Services.UsersMock().InsertSwipeOption(eventArgs.Direction, eventArgs.Id);
        }

        /// <summary>
        /// Each read of these properties builds a new Command. The task from GoBack is discarded,
        /// and a null delegate makes the click do nothing.
        /// </summary>
        public ICommand cmdBackClick => new Command(() => { GoBack?.Invoke(); });

        public ICommand cmdMyProfileClick => new Command(() => { MyProfileClicked(); });

        public ICommand cmdFooterClick => new Command<string>((x) => { FooterButtonClicked(x); });

        private async void FooterButtonClicked(string param)
        {
            // NoClick drops further footer taps while the load wait and navigation run. An
            // unrecognised key changes no page but still clears the flag.
            if (NoClick)
                return;

            NoClick = true;

            await CachedObjects.WaitForTotalLoad();

            if (param == "home")
                NavigationHelper.ChangeMainPage(en_Page.Home, false);
            else if (param == "community")
                NavigationHelper.ChangeMainPage(en_Page.Community, false);
            else if (param == "pineapple")
                NavigationHelper.ChangeMainPage(en_Page.Pineapple, false);
            else if (param == "messaging")
                NavigationHelper.ChangeMainPage(en_Page.Messaging, false);
            else if (param == "matches")
                NavigationHelper.ChangeMainPage(en_Page.Matches, false);

            NoClick = false;
        }

        public bool NoClick { get; set; }

        private async void MyProfileClicked()
        {
            // When OpenMyProfile is unset, an already completed false task is awaited, so the null
            // case needs no separate branch.
            await (OpenMyProfile?.Invoke() ?? Task.FromResult(false));
        }
        #endregion

        #region INotifyDataErrorInfo

        protected readonly Dictionary<string, IList<string>> Errors = new Dictionary<string, IList<string>>();

        public IEnumerable GetErrors(string propertyName)
        {
            // An unknown property name leaves errorsForName null, so null is returned rather than
            // an empty sequence.
            Errors.TryGetValue(propertyName, out var errorsForName);
            return errorsForName;
        }

        /// <summary>
        /// Entries whose list is null or empty don't count, so emptying a property's list is enough
        /// to drop it from HasErrors.
        /// </summary>
        public bool HasErrors => Errors.Any(kv => kv.Value?.Count > 0);

        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName] string propertyName = "",
            Action onChanged = null)
        {
            // Equal values return false without running onChanged or raising PropertyChanged. On a
            // change, onChanged runs before the notification.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") =>
            base.OnPropertyChanged(propertyName);

        protected void RaiseErrorsChanged(string propertyName) =>
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));

        public abstract void ValidateProperty(string propertyName);
        #endregion
    }
}

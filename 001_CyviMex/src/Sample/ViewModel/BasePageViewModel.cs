/*
 * Base view model for pages that raises property-change notifications and exposes commands for
 * back navigation, footer tab switching and recording card swipes. Derived classes call
 * SetProperty in their setters, so bindings are notified only when a value actually changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using MLToolkit.Forms.SwipeCardView.Core;
using CyviMex.Helper;
using CyviMex.Model.Enums;
using CyviMex.Sample.Services;
using Xamarin.Forms;

namespace CyviMex.Sample.ViewModel
{
    public abstract class BasePageViewModel : INotifyPropertyChanged
    {
        protected BasePageViewModel()
        {
            // Created once here, so bindings always get the same command instance.
            this.UpdateDatabase = new Command<SwipedCardEventArgs>(OnUpdateDatabase);
        }

        public ICommand UpdateDatabase { get; }
        private void OnUpdateDatabase(SwipedCardEventArgs eventArgs)
        {
            new UsersMock().InsertSwipeOption(eventArgs.Direction, eventArgs.Id);
        }

        public Func<Task<bool>> GoBack { get; set; }

        /// <summary>
        /// Each read returns a new Command. If GoBack is null the click does nothing, and the task
        /// GoBack returns is not awaited.
        /// </summary>
        public ICommand cmdBackClick => new Command(() =>
        {
            GoBack?.Invoke();
        });

        #region FOOTER COMMAND

        public ICommand cmdFooterClick => new Command<string>(x =>
        {
            FooterButtonClicked(x);
        });

        private void FooterButtonClicked(string param)
        {
            // The match is case-sensitive, and any other key, including null, leaves the page as
            // it is.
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
        }
        #endregion

        #region PROPERTY CHANGED
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        protected void SetProperty<TData>(ref TData storage, TData value, [CallerMemberName] string propertyName = "")
        {
            // If storage is null, this check is false, so setting null again still raises the
            // event.
            if (storage?.Equals(value) == true)
            {
                return;
            }
            storage = value;
            // Raised after assignment, so handlers read the new value.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

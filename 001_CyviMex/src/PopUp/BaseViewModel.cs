/*
 * Base view model for Xamarin.Forms popup pages. It exposes bindable display state: a logo, a
 * title, a top margin, a popup flag and user-role flags. It also holds three commands wired in the
 * constructor and INotifyDataErrorInfo validation backed by a per-property error dictionary. The
 * constructor builds the commands and sets a platform-dependent top margin before any derived
 * constructor runs. Derived classes implement ValidateProperty, fill Errors and call
 * RaiseErrorsChanged, while SetProperty gives them change-checked plain properties that raise
 * BindableObject's PropertyChanged. Navigation is shared state that a page must assign before any
 * handler that navigates through it runs.
 */
using CyviMex.Sample.Komponents;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CyviMex.PopUp
{
    public abstract class BaseViewModel : BindableObject, INotifyDataErrorInfo
    {

        /// <summary>
        /// Assigned from outside; ExecuteButtonBack and ClosePreviousPopup call through it, so it
        /// must be set before either of them runs.
        /// </summary>
        public INavigation Navigation { get; set; }


        #region COMMANDS

        /// <summary>
        /// Each command is created once in the constructor and points to one private Execute
        /// handler.
        /// </summary>
        public DelegateCommand cmdOpenMenu { get; set; }
        public DelegateCommand cmdClosePopup { get; set; }
        public DelegateCommand cmdClienteClick { get; set; }

        #endregion

        #region BindableProperty
        /// <summary>
        /// These values are stored by BindableObject; the four bool properties default to false,
        /// and all of them bind OneWay by default.
        /// </summary>
        public static readonly BindableProperty LogoPiccoloProperty =
            BindableProperty.Create(propertyName: "LogoPiccolo", returnType: typeof(ImageSource), declaringType: typeof(BaseViewModel), defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty PageTitleProperty =
            BindableProperty.Create(propertyName: "PageTitle", returnType: typeof(string), declaringType: typeof(BaseViewModel), defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty MarginTopProperty =
            BindableProperty.Create(propertyName: "MarginTop", returnType: typeof(Thickness), declaringType: typeof(BaseViewModel), defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsPopupProperty =
            BindableProperty.Create(propertyName: "IsPopup", returnType: typeof(bool), declaringType: typeof(BaseViewModel), false, defaultBindingMode: BindingMode.OneWay);


        public static readonly BindableProperty IsLoggedProperty =
           BindableProperty.Create(propertyName: "IsLogged", returnType: typeof(bool), declaringType: typeof(BaseViewModel), false, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsClienteProperty =
            BindableProperty.Create(propertyName: "IsCliente", returnType: typeof(bool), declaringType: typeof(BaseViewModel), false, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty IsStiratriceProperty =
            BindableProperty.Create(propertyName: "IsStiratrice", returnType: typeof(bool), declaringType: typeof(BaseViewModel), false, defaultBindingMode: BindingMode.OneWay);


        #endregion

        #region BindableValues

        /// <summary>
        /// Thin wrappers over GetValue and SetValue, so bindings are notified through the bindable
        /// property system rather than through SetProperty.
        /// </summary>
        public bool IsLogged
        {
            set
            {
                SetValue(IsLoggedProperty, value);
            }
            get
            {
                return (bool)GetValue(IsLoggedProperty);
            }
        }

        public bool IsCliente
        {
            set
            {
                SetValue(IsClienteProperty, value);
            }
            get
            {
                return (bool)GetValue(IsClienteProperty);
            }
        }

        public bool IsStiratrice
        {
            set
            {
                SetValue(IsStiratriceProperty, value);
            }
            get
            {
                return (bool)GetValue(IsStiratriceProperty);
            }
        }

        public bool IsPopup
        {
            set
            {
                SetValue(IsPopupProperty, value);
            }
            get
            {
                return (bool)GetValue(IsPopupProperty);
            }
        }

        public Thickness MarginTop
        {
            set
            {
                SetValue(MarginTopProperty, value);
            }
            get
            {
                return (Thickness)GetValue(MarginTopProperty);
            }
        }

        public ImageSource LogoPiccolo
        {
            set
            {
                SetValue(LogoPiccoloProperty, value);
            }
            get
            {
                return (ImageSource)GetValue(LogoPiccoloProperty);
            }
        }

        public string PageTitle
        {
            set
            {
                SetValue(PageTitleProperty, value);
            }
            get
            {
                return (string)GetValue(PageTitleProperty);
            }
        }

        /// <summary>
        /// Plain auto-property: changing it raises no PropertyChanged, so bindings do not refresh
        /// when it changes.
        /// </summary>
        public bool NoClick { get; set; }

        #endregion

        #region EXECUTES

        /// <summary>
        /// Maps a property name to its validation messages; GetErrors and HasErrors read it, and
        /// derived classes write it.
        /// </summary>
        protected readonly Dictionary<string, IList<string>> Errors = new Dictionary<string, IList<string>>();


        public BaseViewModel()
        {
            this.cmdOpenMenu = new DelegateCommand(ExecuteOpenMenu);
            this.cmdClosePopup = new DelegateCommand(ExecuteClosePopup);
            this.cmdClienteClick = new DelegateCommand(ExecuteClienteClick);
            // iOS gets a 15-unit top inset and every other platform gets none; bound views pick it
            // up through MarginTop.
            if (Helper.Utility.IsIOS())
            {
                this.MarginTop = new Thickness(0, 15, 0, 0);
            }
            else
            {
                this.MarginTop = new Thickness(0, 0, 0, 0);
            }
            UpdateBaseModel();
        }
        public void UpdateBaseModel()
        {
        }
        void ExecuteOpenMenu(object obj)
        {

        }

        private async void ExecuteClosePopup(object obj)
        {
        }
        private async void ExecuteClienteClick(object obj)
        {
        }

        private async void ExecuteButtonBack(object obj)
        {

            await Navigation.PopAsync();
        }


        /// <summary>
        /// Pops one modal page only when the main page's modal stack is non-empty, then waits 50 ms
        /// before returning, and always reports true.
        /// </summary>
        private async Task<bool> ClosePreviousPopup()
        {

            if (Application.Current.MainPage.Navigation.ModalStack.Count > 0)
            {

                await Navigation.PopModalAsync(true);

                await Task.Delay(50);

            }

            return (true);
        }

        /// <summary>
        /// A name with no entry leaves errorsForName null, so callers receive null rather than an
        /// empty sequence.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            IList<string> errorsForName;
            Errors.TryGetValue(propertyName, out errorsForName);
            return errorsForName;
        }

        /// <summary>
        /// True only when some entry holds at least one message; an entry mapped to an empty list
        /// or to null counts as no error, so {"Name": []} gives false.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return Errors.Any(kv => kv.Value != null && kv.Value.Count > 0);
            }
        }

        /// <summary>
        /// CallerMemberName lets a property setter call ValidateProperty() and pass its own name.
        /// </summary>
        public abstract void ValidateProperty([CallerMemberName] string propertyName = null);

        /// <summary>
        /// Returns false and does nothing else when the two values are equal under the default
        /// comparer. Otherwise it stores the value, runs onChanged, then raises PropertyChanged, so
        /// both the callback and the listeners see the new value. For example, backing 3 with value
        /// 3 gives false; value 4 stores 4 and gives true.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value,
            [CallerMemberName]string propertyName = "",
            Action onChanged = null)
        {


            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;

            if (onChanged != null)
                onChanged();

            OnPropertyChanged(propertyName);

            return true;
        }

        #endregion

        #region INotifyPropertyChanged implementation
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // BindableObject's own PropertyChanged, the event that bindings listen to.
            base.OnPropertyChanged(propertyName);
        }
        #endregion
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Derived classes call this after editing Errors for a property; with no subscribers the
        /// null-conditional call does nothing.
        /// </summary>
        protected void RaiseErrorsChanged(string propertyName)
        {

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
    }

}

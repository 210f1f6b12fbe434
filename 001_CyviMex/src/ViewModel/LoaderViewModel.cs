/*
 * Holds the state of the loader's date-of-birth form: whether it is visible, the picked date, and
 * the day, month and year lists for its pickers. The lists are filled once, in the constructor.
 * SelectedDate and DateOfBirth are one value under two names, but a change raises PropertyChanged
 * for SelectedDate only, so bindings should target that name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace CyviMex.ViewModel
{
    public class LoaderViewModel : BaseBindableViewModel
    {
        public static readonly BindableProperty DateOfBirthVisibleProperty =
            BindableProperty.Create("DateOfBirthVisible", typeof(bool), typeof(LoaderViewModel), false);

        /// <summary>
        /// Nullable with a default of null, so no date counts as picked until the user picks one;
        /// it binds TwoWay by default, so a bound picker writes its choice back.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create("SelectedDate", typeof(DateTime?), typeof(LoaderViewModel), null, BindingMode.TwoWay);

        public static readonly BindableProperty GiorniProperty =
            BindableProperty.Create("Giorni", typeof(List<string>), typeof(LoaderViewModel), null, BindingMode.TwoWay);

        public static readonly BindableProperty MesiProperty =
            BindableProperty.Create("Mesi", typeof(List<string>), typeof(LoaderViewModel), null, BindingMode.TwoWay);

        public static readonly BindableProperty AnniProperty =
            BindableProperty.Create("Anni", typeof(List<string>), typeof(LoaderViewModel), null, BindingMode.TwoWay);

        public LoaderViewModel()
        {
            // Days run from "1" to "31" without leading zeros, and all 31 are offered whichever
            // month is chosen.
            Giorni = Enumerable.Range(1, 31).Select(d => d.ToString()).ToList();
            // In calendar order: the DatePicker takes month n from index n - 1.
            Mesi = CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12).ToList();
            // For current year Y, Range(1900, Y - 1899) yields 1900 through Y, both included. The
            // list is built once, so the last year offered is the year the view model was created.
            Anni = Enumerable.Range(1900, DateTime.Today.Year - 1899).Select(y => y.ToString()).ToList();
        }

        public bool DateOfBirthVisible
        {
            get { return (bool)GetValue(DateOfBirthVisibleProperty); }
            set { SetValue(DateOfBirthVisibleProperty, value); }
        }

        /// <summary>
        /// The date picked in the form; DateOfBirth is the same value.
        /// </summary>
        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        public DateTime? DateOfBirth
        {
            get { return SelectedDate; }
            set { SelectedDate = value; }
        }

        public List<string> Giorni
        {
            get { return (List<string>)GetValue(GiorniProperty); }
            set { SetValue(GiorniProperty, value); }
        }

        public List<string> Mesi
        {
            get { return (List<string>)GetValue(MesiProperty); }
            set { SetValue(MesiProperty, value); }
        }

        public List<string> Anni
        {
            get { return (List<string>)GetValue(AnniProperty); }
            set { SetValue(AnniProperty, value); }
        }

        public override void ValidateProperty(string propertyName)
        {
        }
    }
}

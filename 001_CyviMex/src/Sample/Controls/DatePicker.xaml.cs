/*
 * Lets the user pick a date with three string selectors for day, month and year, kept in step with
 * a nullable SelectedDate. When a selector changes, its handler calls TrySetSelectedDate, which
 * joins the three parts into a "yyyy-MM-dd" string and parses it. If the string parses, it becomes
 * SelectedDate; if not, the parts go back to the previous date. Going the other way, the
 * SelectedDate setter writes the date back into the three parts. Both directions share the noclick
 * flag, so that writing one side does not set off the other again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DatePicker : ContentView
	{
		#region [Binding Property]
		/// <summary>
		/// Each bindable property here is two-way and registers the same change callback, which
		/// does nothing, so a change to any of them runs no extra logic.
		/// </summary>
		public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(
			"BackgroundColor",
			typeof(Color),
			typeof(Color),
			Color.White,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(
			"FontAttributes",
			typeof(FontAttributes),
			typeof(FontAttributes),
			FontAttributes.None,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
			"FontSize",
			typeof(double),
			typeof(double),
			16d,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
			"TextColor",
			typeof(Color),
			typeof(Color),
			Color.White,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		/// <summary>
		/// The property type is DateTime? and its default is null, so a picker starts with no date
		/// until one is assigned or picked.
		/// </summary>
		public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(
			"SelectedDate",
			typeof(DateTime?),
			typeof(DateTime),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		/// <summary>
		/// Giorni, Mesi and Anni hold the option strings for the day, month and year selectors, and
		/// the three Selezionato properties hold the chosen strings.
		/// </summary>
		public static readonly BindableProperty GiorniProperty = BindableProperty.Create(
			"Giorni",
			typeof(List<string>),
			typeof(List<string>),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty MesiProperty = BindableProperty.Create(
			"Mesi",
			typeof(List<string>),
			typeof(List<string>),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty AnniProperty = BindableProperty.Create(
			"Anni",
			typeof(List<string>),
			typeof(List<string>),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty AnnoSelezionatoProperty = BindableProperty.Create(
			"AnnoSelezionato",
			typeof(string),
			typeof(string),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty MeseSelezionatoProperty = BindableProperty.Create(
			"MeseSelezionato",
			typeof(string),
			typeof(string),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		public static readonly BindableProperty GiornoSelezionatoProperty = BindableProperty.Create(
			"GiornoSelezionato",
			typeof(string),
			typeof(string),
			null,
			BindingMode.TwoWay,
			null,
			HandleBindingPropertyChangedDelegate,
			null,
			null,
			null);
		#endregion [Binding Property]

		#region Properties
		/// <summary>
		/// While this is true, the three SelectedIndexChanged handlers return at once, and the
		/// SelectedDate setter skips copying the date into the parts.
		/// </summary>
		private bool noclick;

		public Color BackgroundColor
		{
			get
			{
				return (Color)GetValue(BackgroundColorProperty);
			}

			set
			{
				SetValue(BackgroundColorProperty, value);
			}
		}

		public FontAttributes FontAttributes
		{
			get
			{
				return (FontAttributes)GetValue(FontAttributesProperty);
			}

			set
			{
				SetValue(FontAttributesProperty, value);
			}
		}

		public double FontSize
		{
			get
			{
				return (double)GetValue(FontSizeProperty);
			}

			set
			{
				SetValue(FontSizeProperty, value);
			}
		}

		public Color TextColor
		{
			get
			{
				return (Color)GetValue(TextColorProperty);
			}

			set
			{
				SetValue(TextColorProperty, value);
			}
		}

		public DateTime? SelectedDate
		{
			get
			{
				return (DateTime?)GetValue(SelectedDateProperty);
			}
			// Only a call through this setter updates the parts; a binding that writes
			// SelectedDateProperty directly through SetValue skips this block.
			set
			{
				SetValue(SelectedDateProperty, value);
				// A date on or before 1 January 1900 is still stored, but it leaves the parts as
				// they were.
				if (value != null && value > new DateTime(1900, 1, 1) && !noclick)
				{
					noclick = true;
					GiornoSelezionato = value.Value.Day.ToString();
					// Months count from 1, so Mesi must already hold a name at index 0 for January
					// up to index 11 for December, or this index throws.
					MeseSelezionato = Mesi[value.Value.Month - 1];
					AnnoSelezionato = value.Value.Year.ToString();
					noclick = false;
				}
			}
		}

		public List<string> Giorni
		{
			get
			{

				return (List<string>)GetValue(GiorniProperty);
			}
			set
			{
				SetValue(GiorniProperty, value);
			}
		}

		public List<string> Mesi
		{
			get
			{
				return (List<string>)GetValue(MesiProperty);
			}
			set
			{
				SetValue(MesiProperty, value);
			}
		}

		public List<string> Anni
		{
			get
			{
				return (List<string>)GetValue(AnniProperty);
			}
			set
			{
				SetValue(AnniProperty, value);
			}
		}

		public string AnnoSelezionato
		{
			get
			{
				return (string)GetValue(AnnoSelezionatoProperty);
			}
			set
			{
				SetValue(AnnoSelezionatoProperty, value);
			}
		}

		public string MeseSelezionato
		{
			get
			{
				return (string)GetValue(MeseSelezionatoProperty);
			}
			set
			{
				SetValue(MeseSelezionatoProperty, value);
			}
		}

		public string GiornoSelezionato
		{
			get
			{
				return (string)GetValue(GiornoSelezionatoProperty);
			}
			set
			{
				SetValue(GiornoSelezionatoProperty, value);
			}
		}
		#endregion Properties

		/// <summary>
		/// The change callback does nothing, so all syncing happens in the CLR setters and in the
		/// selector handlers.
		/// </summary>
		private static void HandleBindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue)
		{
		}

		/// <summary>
		/// Builds a date from the three parts and stores it. If the combination is not a real date,
		/// the parts go back to the last SelectedDate, if there is one.
		/// </summary>
		private void TrySetSelectedDate()
		{
			var mese = "";
			// Until all three parts are chosen, nothing is parsed and SelectedDate stays as it is.
			if (string.IsNullOrEmpty(AnnoSelezionato) || string.IsNullOrEmpty(GiornoSelezionato) || string.IsNullOrEmpty(MeseSelezionato))
				return;

			// Only these English month names turn into a number, so the entries in Mesi must match
			// them exactly for a pick to parse.
			switch (MeseSelezionato)
			{
				case "January":
					mese = "01";
					break;
				case "February":
					mese = "02";
					break;
				case "March":
					mese = "03";
					break;
				case "April":
					mese = "04";
					break;
				case "May":
					mese = "05";
					break;
				case "June":
					mese = "06";
					break;
				case "July":
					mese = "07";
					break;
				case "August":
					mese = "08";
					break;
				case "September":
					mese = "09";
					break;
				case "October":
					mese = "10";
					break;
				case "November":
					mese = "11";
					break;
				case "December":
					mese = "12";
					break;
				// An unknown name leaves mese empty, so the string cannot match "yyyy-MM-dd" and
				// goes down the restore path.
				default:
					break;
			}

			// This is set before the SelectedDate and part writes below. Otherwise those writes
			// would start the handlers, and the setter's own sync, over again.
			noclick = true;
			DateTime result;
			// The day is padded to two digits to fit "dd". For example, "2024", "February" and "9"
			// give "2024-02-09", which parses. "2023", "February" and "29" fail, because that date
			// does not exist. The null provider means the current culture is used.
			if (DateTime.TryParseExact(
				AnnoSelezionato + "-"
				+ mese + "-"
				+ GiornoSelezionato.PadLeft(2, '0'),
				"yyyy-MM-dd",
				null,
				System.Globalization.DateTimeStyles.None,
				out result))
				SelectedDate = result;
			else if (SelectedDate.HasValue)
			{
				// If there was no earlier date, the invalid parts stay on screen, and SelectedDate
				// stays null.
				AnnoSelezionato = SelectedDate.Value.Year.ToString();
				MeseSelezionato = Mesi[SelectedDate.Value.Month - 1];
				GiornoSelezionato = SelectedDate.Value.Day.ToString();
			}
			// This is cleared only at the end, so the handlers react again only to the next pick
			// made by the user.
			noclick = false;
		}

		public DatePicker()
		{
			InitializeComponent();
			// Mesi and Anni start empty here. Giorni gets "1" to "31" unpadded, for every month,
			// so an impossible day is caught only when the parts are parsed.
			Giorni = new List<string>();
			Mesi = new List<string>();
			Anni = new List<string>();
			for (int i = 1; i <= 31; i++)
			{
				Giorni.Add(i.ToString());
			}
		}

		/// <summary>
		/// All three handlers do the same thing, so a change to any part tries to rebuild the date
		/// from the current three parts.
		/// </summary>
		void Giorno_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (noclick)
				return;
			TrySetSelectedDate();
		}

		void Mese_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (noclick)
				return;
			TrySetSelectedDate();
		}

		void Anno_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (noclick)
				return;
			TrySetSelectedDate();
		}
	}
}

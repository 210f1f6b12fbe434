/*
 * Holds the state that a progress popup binds to: its texts, a progress value, the ring's colours
 * and thickness, the cancel button's visibility and row height, a height request and an activity
 * flag. Each property reads and writes its own BindableProperty, so a bound view refreshes
 * whenever one of them is set. None depends on another, so they can be set in any order.
 * ValidateProperty is overridden with an empty body, so it checks nothing.
 */
using Xamarin.Forms;

namespace CyviMex.PopUp
{
    public class ProgressPopUpviewModel : BaseViewModel
    {
        /// <summary>
        /// No default value is given, so the three text properties start as null.
        /// </summary>
        public static readonly BindableProperty TestoProperty = BindableProperty.Create("Testo", typeof(string), typeof(ProgressPopUpviewModel));
        public static readonly BindableProperty TestoProgressProperty = BindableProperty.Create("TestoProgress", typeof(string), typeof(ProgressPopUpviewModel));
        public static readonly BindableProperty DescrizioneProgressProperty = BindableProperty.Create("DescrizioneProgress", typeof(string), typeof(ProgressPopUpviewModel));
        /// <summary>
        /// Starts at 0. No validation or coercion is attached, so any double, negative or above the
        /// view's maximum, is stored as given.
        /// </summary>
        public static readonly BindableProperty ProgressValueProperty = BindableProperty.Create("ProgressValue", typeof(double), typeof(ProgressPopUpviewModel), 0d);
        /// <summary>
        /// Color.Default leaves the colour to the bound view until a colour is set.
        /// </summary>
        public static readonly BindableProperty RingBaseColorProperty = BindableProperty.Create("RingBaseColor", typeof(Color), typeof(ProgressPopUpviewModel), Color.Default);
        public static readonly BindableProperty RingProgressColorProperty = BindableProperty.Create("RingProgressColor", typeof(Color), typeof(ProgressPopUpviewModel), Color.Default);
        public static readonly BindableProperty RingThicknessProperty = BindableProperty.Create("RingThickness", typeof(double), typeof(ProgressPopUpviewModel), 0d);
        /// <summary>
        /// new GridLength(0) is an absolute height of zero, so a row bound to it takes no space
        /// until it is set, for example to GridLength.Auto or to 40.
        /// </summary>
        public static readonly BindableProperty BtnAnnullaHeightProperty = BindableProperty.Create("BtnAnnullaHeight", typeof(GridLength), typeof(ProgressPopUpviewModel), new GridLength(0));
        /// <summary>
        /// -1 is the value Forms uses for no height request, so a view bound to it sizes itself
        /// until a positive height is given.
        /// </summary>
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create("HeightRequest", typeof(double), typeof(ProgressPopUpviewModel), -1d);
        public static readonly BindableProperty ActivityVisibleProperty = BindableProperty.Create("ActivityVisible", typeof(bool), typeof(ProgressPopUpviewModel), false);
        /// <summary>
        /// Set independently of BtnAnnullaHeight: changing one leaves the other as it was.
        /// </summary>
        public static readonly BindableProperty IsBtnAnnullaVisibleProperty = BindableProperty.Create("IsBtnAnnullaVisible", typeof(bool), typeof(ProgressPopUpviewModel), false);

        /// <summary>
        /// SetValue raises PropertyChanged only when the value actually changes, so setting the
        /// same text twice notifies once.
        /// </summary>
        public string Testo { get { return (string)GetValue(TestoProperty); } set { SetValue(TestoProperty, value); } }
        public string TestoProgress { get { return (string)GetValue(TestoProgressProperty); } set { SetValue(TestoProgressProperty, value); } }
        public string DescrizioneProgress { get { return (string)GetValue(DescrizioneProgressProperty); } set { SetValue(DescrizioneProgressProperty, value); } }
        public double ProgressValue { get { return (double)GetValue(ProgressValueProperty); } set { SetValue(ProgressValueProperty, value); } }
        public Color RingBaseColor { get { return (Color)GetValue(RingBaseColorProperty); } set { SetValue(RingBaseColorProperty, value); } }
        public Color RingProgressColor { get { return (Color)GetValue(RingProgressColorProperty); } set { SetValue(RingProgressColorProperty, value); } }
        public double RingThickness { get { return (double)GetValue(RingThicknessProperty); } set { SetValue(RingThicknessProperty, value); } }
        public GridLength BtnAnnullaHeight { get { return (GridLength)GetValue(BtnAnnullaHeightProperty); } set { SetValue(BtnAnnullaHeightProperty, value); } }
        public double HeightRequest { get { return (double)GetValue(HeightRequestProperty); } set { SetValue(HeightRequestProperty, value); } }
        public bool ActivityVisible { get { return (bool)GetValue(ActivityVisibleProperty); } set { SetValue(ActivityVisibleProperty, value); } }
        public bool IsBtnAnnullaVisible { get { return (bool)GetValue(IsBtnAnnullaVisibleProperty); } set { SetValue(IsBtnAnnullaVisibleProperty, value); } }

        public override void ValidateProperty(string propertyName = null)
        {
        }
    }
}

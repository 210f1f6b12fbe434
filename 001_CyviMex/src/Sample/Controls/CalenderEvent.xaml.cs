/*
 * A content view that hands its bound AdvancedEventModel to a bindable command when tapped, so the
 * hosting page decides what the tap does.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalenderEvent : ContentView
    {
        public static BindableProperty CalenderEventCommandProperty = BindableProperty.Create("CalenderEventCommand", typeof(ICommand), typeof(CalenderEvent), null, BindingMode.TwoWay);
        public ICommand CalenderEventCommand
        {
            get { return (ICommand)GetValue(CalenderEventCommandProperty); }
            set { SetValue(CalenderEventCommandProperty, value); }
        }

        public CalenderEvent()
        {
            InitializeComponent();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Taps do nothing when the binding context is not an AdvancedEventModel, or when no
            // command is bound, because the call below is null-conditional.
            var model = BindingContext as Model.AdvancedEventModel;
            if (model != null)
            {
                CalenderEventCommand?.Execute(model);
            }
        }
    }
}

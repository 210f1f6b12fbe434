/*
 * Picker subclass with the same bindable Underlining flag as the entry control, true by default
 * and two-way; nothing here acts on it.
 */
using Xamarin.Forms;
namespace CyviMex.Sample.Controls
{
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty UnderliningProperty = BindableProperty.Create("Underlining", typeof(bool), typeof(CustomEntry), true, BindingMode.TwoWay);
        public bool Underlining
        {
            set { SetValue(UnderliningProperty, value); }
            get { return (bool)GetValue(UnderliningProperty); }
        }

    }
}

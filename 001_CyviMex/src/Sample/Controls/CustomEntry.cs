/*
 * Entry subclass adding a bindable Underlining flag that defaults to true and allows two-way
 * binding; the class only stores the value.
 */
using Xamarin.Forms;

namespace CyviMex.Sample.Controls
{
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty UnderliningProperty = BindableProperty.Create("Underlining", typeof(bool), typeof(CustomEntry), true, BindingMode.TwoWay);
        public bool Underlining
        {
            set { SetValue(UnderliningProperty, value); }
            get { return (bool)GetValue(UnderliningProperty); }
        }
    }
}

/*
 * Holds a report popup's state: the reported user's name and two flags for reporting and blocking.
 * The flags bind TwoWay by default, so a bound check box writes the user's choice back without a
 * Mode in the binding. UserName keeps the default OneWay mode and starts as null.
 */
using Xamarin.Forms;

namespace CyviMex.PopUp
{
    public class ReportPopUpviewModel : BaseViewModel
    {
        public static readonly BindableProperty UserNameProperty = BindableProperty.Create("UserName", typeof(string), typeof(ReportPopUpviewModel));
        public static readonly BindableProperty ChkReportProperty = BindableProperty.Create("ChkReport", typeof(bool), typeof(ReportPopUpviewModel), false, BindingMode.TwoWay);
        public static readonly BindableProperty ChkBlockProperty = BindableProperty.Create("ChkBlock", typeof(bool), typeof(ReportPopUpviewModel), false, BindingMode.TwoWay);

        public string UserName { get { return (string)GetValue(UserNameProperty); } set { SetValue(UserNameProperty, value); } }
        public bool ChkReport { get { return (bool)GetValue(ChkReportProperty); } set { SetValue(ChkReportProperty, value); } }
        public bool ChkBlock { get { return (bool)GetValue(ChkBlockProperty); } set { SetValue(ChkBlockProperty, value); } }

        public override void ValidateProperty(string propertyName = null)
        {
        }
    }
}

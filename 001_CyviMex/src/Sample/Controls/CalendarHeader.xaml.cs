/*
 * Code-behind for a DataTemplate whose layout comes from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalendarHeader : DataTemplate
    {
        public CalendarHeader()
        {
            // Builds the template content declared in the paired XAML file.
            InitializeComponent();
        }
    }
}

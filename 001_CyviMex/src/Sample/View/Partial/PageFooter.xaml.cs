/*
 * Code-behind for another XAML-compiled ContentView, built the same way: its constructor only
 * loads the markup's controls.
 */
using CyviMex.Sample.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.View.Partial
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PageFooter : ContentView
	{
		public PageFooter()
		{
			InitializeComponent();
		}
	}
}

/*
 * Code-behind for a XAML-compiled ContentView whose constructor just builds the controls declared
 * in its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CyviMex.Sample.View.Partial
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPageHeader : ContentView
	{
		public MainPageHeader()
		{
			InitializeComponent();
		}
	}
}

/*
 * Backs a XAML-compiled resource dictionary, and constructing it loads the declared resources.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Talviren.Styles;

namespace Talviren.Styles {
	[XamlCompilation (XamlCompilationOptions.Compile)]
public partial class LightTheme : ResourceDictionary {
		public LightTheme ()
		{
			InitializeComponent ();
		}
	}
}

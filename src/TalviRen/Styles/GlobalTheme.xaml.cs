/*
 * Resource dictionary whose entries come from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talviren.Styles
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GlobalTheme : ResourceDictionary
    {
        public GlobalTheme()
        {
            // Fills the dictionary from its XAML.
            InitializeComponent();
        }
    }
}

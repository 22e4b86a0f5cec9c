/*
 * Builds the app's Shell navigation from the configured site. There is one flyout entry per
 * section, each showing a SectionPage, then an About entry. It also registers two routes that are
 * pushed on top: the test page and the web view page.
 */
using CoreLib.Helpers;
using Talviren.Views;
using Xamarin.Forms;

namespace Talviren
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();

            // AsMultipleItems makes each section its own flyout row rather than one grouped entry.
            var root = new FlyoutItem { Route = "root", FlyoutDisplayOptions = FlyoutDisplayOptions.AsMultipleItems };
            // AppConfig.Site must be set before the Shell is created, or this line throws.
            foreach (var section in AppConfig.Site.Sections)
            {
                root.Items.Add(new ShellContent { Title = section.Name, Route = section.Route, ContentTemplate = new DataTemplate(typeof(SectionPage)) });
            }
            Items.Add(root);
            Items.Add(new ShellContent { Title = "About", Route = "about", ContentTemplate = new DataTemplate(typeof(AboutPage)) });

            Routing.RegisterRoute("testpage", typeof(TestPage));
            Routing.RegisterRoute("webviewpage", typeof(WebViewPage));
        }
    }
}

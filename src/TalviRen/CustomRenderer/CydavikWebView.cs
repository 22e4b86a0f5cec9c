/*
 * Defines a WebView subtype that adds no members or behavior of its own.
 */
using Xamarin.Forms;

namespace Talviren.CustomRenderer
{
    public class CydavikWebView : WebView
    {
        public CydavikWebView()
        {
        }
    }
}

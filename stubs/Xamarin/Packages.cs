// Stand-ins for Xamarin.Essentials, Xamarin.Forms.PancakeView and Microsoft.AppCenter (not served here):
// the members this app calls. A share sheet or App Center starting is one line on standard output.
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>The app's own version: its App class's assembly version.</summary>
    public static class AppInfo
    {
        static Version Version => Application.Current.GetType().Assembly.GetName().Version;
        public static string VersionString => Version.ToString(3);
        public static string BuildString => Version.Revision.ToString();
    }

    public class ShareTextRequest
    {
        public string Text { get; set; }
        public string Title { get; set; }
        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"SHARE {request.Title}: {string.Join(" ", new[] { request.Text, request.Uri }.Where(s => s != null))}");
            return Task.CompletedTask;
        }
    }
}

namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView { }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
            => Console.WriteLine("APPCENTER started with " + string.Join(", ", services.Select(s => s.Name)));
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes { }
}

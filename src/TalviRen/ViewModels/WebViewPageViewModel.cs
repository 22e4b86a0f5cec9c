/*
 * Takes an article's url, title and VIP flag as Shell query parameters and exposes them, decoded,
 * to the web view page. It also provides a command that shares the page. The Url and WebTitle
 * setters undo the encoding applied by the page that navigated here, and Vip turns its text into
 * the IsVip flag.
 */
using System;
using System.Net;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Talviren.ViewModels
{
    /// <summary>
    /// Shell assigns each named query key to the matching property when the page is navigated to.
    /// </summary>
    [QueryProperty(nameof(Url), "url")]
    [QueryProperty(nameof(WebTitle), "webtitle")]
    [QueryProperty(nameof(Vip), "vip")]
    public class WebViewPageViewModel : BaseViewModel
    {
        private string vip;
        public string Vip
        {
            set
            {
                // bool.TryParse ignores case, so "True" from bool.ToString parses. Any other text,
                // or null, leaves isvip false.
                bool.TryParse(value, out var isvip);
                IsVip = isvip;
                OnPropertyChanged(nameof(IsVip));
            }
        }

        private bool isvip;
        public bool IsVip
        {
            get => isvip;
            set
            {
                isvip = value;
                OnPropertyChanged(nameof(IsVip));
            }
        }

        private string url;
        public string Url
        {
            get => url;
            set
            {
                // A null value is stored as an empty string.
                url = WebUtility.UrlDecode(value ?? "");
                OnPropertyChanged(nameof(Url));
            }
        }

        private string webtitle;
        public string WebTitle
        {
            get => webtitle;
            set
            {
                webtitle = WebUtility.UrlDecode(value) ;
                OnPropertyChanged(nameof(WebTitle));
            }
        }

        public ICommand ShareCommand { get; set; }

        public WebViewPageViewModel()
        {
            Title = "qq";
            ShareCommand = new Command(async () =>
            {
                await Share.RequestAsync(new ShareTextRequest
                {
                    Title = WebTitle,
                    Uri = Url.Replace("?noheader=1", "")
                });
            });
        }
    }
}

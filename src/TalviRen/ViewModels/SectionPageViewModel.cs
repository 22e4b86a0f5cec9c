/*
 * Loads a paged article feed for one site section, chosen from the current Shell route. The
 * constructor takes the last segment of the Shell location, matches it to a section route to get
 * the section id and title, and then wires up the commands. Reload and load-more share one guarded
 * method. That method clears the Articles collection or appends to it, and it advances PageIndex
 * only after a fetch succeeds. Tapping an article navigates to the web view page.
 */
using CoreLib;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

using Xamarin.Forms;

namespace Talviren.ViewModels
{
    public class SectionPageViewModel : BaseViewModel
    {
        public SectionPageViewModel()
        {
            string location = Shell.Current.CurrentState.Location.OriginalString;
            // For example, "//root/news" gives "news". A location with no slash gives the whole
            // string, because LastIndexOf returns -1 and -1 + 1 is 0.
            string route = location.Substring(location.LastIndexOf("/") + 1);

            Site = CydavikService.GetSite("Talviren");

            Section = Site?.Sections.FirstOrDefault(n => n.Route == route).Id;
            Title = Site?.Sections.FirstOrDefault(n => n.Route == route).Name;
            
            Articles = new ObservableCollection<Article>();
            LoadCommand = new Command(async () => await ExecuteLoadCommand());
            LoadMoreCommand = new Command(async () => await ExecuteLoadCommand(true));
            ScrollToTop = new Command(() => { });
            TapCommand = new Command(async (item) =>
            {
                var article = (Article)item;
                // The url and title are URL-encoded so that characters such as & or ? cannot break
                // the query string. The web view page decodes them again.
                await Shell.Current.GoToAsync($"webviewpage?url={WebUtility.UrlEncode(article.Url)}&webtitle={WebUtility.UrlEncode(article.Title)}&vip={article.IsVip}");
            });
        }

        public Command ScrollToTop { get; set; }
        public Command TapCommand { get; set; }

        public Command LoadCommand { get; set; }
        public Command LoadMoreCommand { get; set; }

        public string Section { get; set; }
        public SystemObjectType SystemObjectType { get; set; }
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 15;

        ObservableCollection<Article> articles;
        public ObservableCollection<Article> Articles
        {
            get => articles;
            set
            {
                articles = value;
                OnPropertyChanged(nameof(Articles));
            }
        }

        private async Task ExecuteLoadCommand(bool loadmore = false)
        {
            // A second tap or pull while a load is running is ignored, so the collection is never
            // filled by two loads at once.
            if (IsBusy || IsPullToRefreshBusy)
                return;

            IsPullToRefreshBusy = true;
            IsBusy = true;

            try
            {
                if (!loadmore)
                    Articles.Clear();
                // With PageIndex at 3, load-more requests page 4, while a reload always requests
                // page 1.
                var pageIndex = loadmore ? PageIndex + 1 : 1;

                var articles = await FeedService.GetFeed(Site, Section, pageIndex, PageSize);
                foreach (var article in articles)
                    Articles.Add(article);
                // PageIndex is set only after a successful fetch, so a failed load-more tries the
                // same page again next time.
                PageIndex = pageIndex;
            }
            catch (Exception)
            {
                await Shell.Current.DisplayAlert("Error", "Unable to load...", "OK");
            }
            finally
            {
                // The finally block clears both flags even after an error, so the commands can run
                // again.
                IsPullToRefreshBusy = false;
                IsBusy = false;
            }
        }
    }
}

using System.Linq;
using System.Threading.Tasks;
using CoreLib.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalviRen.Tests
{
    public class CoreLibTests
    {
        public CoreLibTests() => SiteApi.Server.Start();

        [Fact]
        public async Task GetFeedReadsEachSectionsNodePageByPage()
        {
            var site = new CydavikService().GetSite("talviren");
            var feed = new FeedService();

            Assert.Equal(15, (await feed.GetFeed(site, "homepage")).Count);
            // Page 1 at the default size gives 15 items; page 2 holds the remaining five.
            Assert.Equal(new[] { "Farm prices news", "Ski trail news", "Youth club news", "Power line news", "Sauna week news" },
                (await feed.GetFeed(site, "homepage", 2)).Select(a => a.Title));
            Assert.Equal(new[] { "Where to skate this week", "Cheap lunches in town" }, (await feed.GetFeed(site, "tipsheet", 1, 2)).Select(a => a.Title));
            // A section the server lacks gets a 404, and GetFeed then gives null rather than an
            // empty list.
            Assert.Null(await feed.GetFeed(site, "sports"));
        }

        [Fact]
        public void GetSiteFindsTheSiteByEitherSpelling()
        {
            var sites = new CydavikService();

            Assert.Equal(new[] { "homepage", "columnists", "tipsheet", "notebook", "videos" }, sites.GetSite("Talviren").Sections.Select(s => s.Id));
            // Both spellings return the same instance, because GetSite matches case-insensitively
            // over one cached list.
            Assert.Same(sites.GetSite("Talviren"), sites.GetSite("talviren"));
            Assert.Null(sites.GetSite("Galleon"));
        }
    }
}

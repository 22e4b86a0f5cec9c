using System;
using System.IO;
using CoreLib;
using CoreLib.Services.Interfaces;
using Xamarin.Forms;
using Xunit;

namespace TalviRen.Tests
{
    /// <summary>The app, driven as the phone stand-in drives it: each test starts the app anew.</summary>
    public class AppTests
    {
        readonly StringWriter output = new StringWriter();
        readonly Phone phone = new Phone();

        public AppTests()
        {
            // The API must be listening before the phone starts, because the first section's feed
            // loads during start-up. Start does nothing when it is already listening.
            SiteApi.Server.Start();
            // Redirected before phone.Start so the start-up lines land in output, which
            // StartShowsTheFlyoutAndTheFirstSection reads.
            Console.SetOut(output);
            phone.Start();
        }

        string Do(string line)
        {
            // Drops what earlier commands printed, so the result holds only this command's lines.
            output.GetStringBuilder().Clear();
            phone.Do(line);
            return output.ToString();
        }

        [Fact]
        public void StartShowsTheFlyoutAndTheFirstSection()
        {
            var shown = output.ToString();

            Assert.Contains("APPCENTER started with Analytics, Crashes", shown);
            Assert.Contains("Flyout: Homepage //root/homepage | Columnists //root/columnists | Tipsheet //root/tipsheet | Notebook //root/notebook | Videos //root/videos | About //about/about", shown);
            Assert.Contains("== Homepage (//root/homepage)", shown);
            Assert.Contains("15. Choir concert news / Dec 16, 2026 9:15 AM | Aino Lahti", shown);
        }

        [Fact]
        public void ASectionLoadsTheNextPageOnScrollAndPageOneOnRefresh()
        {
            Assert.Contains("== Tipsheet (//root/tipsheet)", Do("go //root/tipsheet"));
            Do("go //root/homepage");

            Assert.Contains("20. Sauna week news", Do("scroll"));
            // Homepage's second page holds items 16 to 20, so a third page adds nothing.
            Assert.DoesNotContain("21.", Do("scroll"));
            var refreshed = Do("refresh");
            Assert.Contains("15. Choir concert news", refreshed);
            Assert.DoesNotContain("16.", refreshed);
        }

        [Fact]
        public void AFailedLoadShowsTheAlert()
        {
            var site = DependencyService.Get<ICydavikService<Site>>().GetSite("Talviren");
            var url = site.Url;
            // Points the API at an address the test expects to fail. The finally restores Url
            // because this Site object stays in use for the rest of the process.
            site.Url = "http://localhost:9";
            try {
                Assert.Contains("ALERT Error: Unable to load... [OK]", Do("scroll"));
            }
            finally {
                site.Url = url;
            }
            // The failed scroll added no items, so the next scroll still loads item 16.
            Assert.Contains("16. Farm prices news", Do("scroll"));
        }

        [Fact]
        public void AnArticleOpensInTheWebViewAndSharesWithoutNoHeader()
        {
            var page = Do("tap 2");
            Assert.Contains("== Town council news (//root/homepage/webviewpage)", page);
            Assert.Contains("web: https://talviren.example/homepage/2?noheader=1", page);

            // The shared link lacks the ?noheader=1 that the web view's address carries.
            Assert.StartsWith("SHARE Town council news: https://talviren.example/homepage/2" + Environment.NewLine, Do("tap Share"));
        }

        [Fact]
        public void TheLogoScrollsTheListToTheTop()
        {
            Assert.StartsWith("SCROLLED to item 1", Do("tap logo.png"));
        }

        [Fact]
        public void AboutOpensItsLinksAndADoubleTapOpensTheTestPage()
        {
            var about = Do("go //about");
            Assert.Contains("ABOUT", about);
            Assert.Contains("App Version 1.0.0 (1)", about);
            Assert.Contains("web: https://talviren.example/privacy?noheader=1", Do("tap 2"));
            Do("back");

            Assert.Contains("== About (//about)", Do("tap App Version"));
            // One tap only counts toward the double tap and stays on About; the second tap opens
            // the test page.
            Assert.Contains("(//about/testpage)", Do("tap App Version"));
        }

        [Fact]
        public void TheTestPageOpensTheBrowserSharesAndGoesToTipsheet()
        {
            Do("go //about");
            Do("tap App Version");
            Do("tap App Version");

            Assert.StartsWith("OPEN https://xamarin.com/platform", Do("tap Open Web Browser"));
            Assert.StartsWith("SHARE Share Text: test one https://Talviren.com", Do("tap Social Share"));
            Assert.Contains("== Tipsheet (//root/tipsheet)", Do("tap Navigate Section"));
        }
    }
}

/*
 * Checks that pages load their XAML. With App created, each page gets its view model; with a bare
 * Application, a missing static resource fails the load.
 */
using Talviren;
using Talviren.ViewModels;
using Talviren.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xunit;

namespace TalviRen.Tests
{
    public class XamlTests
    {
        [Fact]
        public void EachPageLoadsWithItsViewModel()
        {
            new App();

            Assert.IsType<AboutPageViewModel>(new AboutPage().BindingContext);
            Assert.IsType<TestPageViewModel>(new TestPage().BindingContext);
            Assert.IsType<WebViewPageViewModel>(new WebViewPage().BindingContext);
        }

        [Fact]
        public void AStaticResourceThatNoDictionaryHoldsFailsTheLoad()
        {
            // A bare Application holds none of App's resources, so the MaterialIconsLabel lookup
            // finds nothing.
            new Application();

            var error = Assert.Throws<XamlParseException>(() => new TestPage());
            Assert.Contains("MaterialIconsLabel", error.Message);
        }
    }
}

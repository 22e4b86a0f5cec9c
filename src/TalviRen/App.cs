/*
 * Boots the Xamarin.Forms app: registers the feed and site services, stores the "talviren" site in
 * the shared AppConfig before building the shell, and starts App Center analytics and crash
 * reporting on start.
 */
using CoreLib.Helpers;
using CoreLib.Services;
using CoreLib.Services.Interfaces;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talviren
{
    public partial class App : Application
    {
        /// <summary>
        /// Resolved from DependencyService on each access, so it only works after the constructor's
        /// Register calls.
        /// </summary>
        public ICydavikService<CoreLib.Site> CydavikService => DependencyService.Get<ICydavikService<CoreLib.Site>>();

        public App()
        {
            InitializeComponent();

            DependencyService.Register<FeedService>();
            DependencyService.Register<CydavikService>();

            // AppConfig is filled before AppShell is created, so the shell's pages can read Site
            // and the lower-cased AppDomain.
            var site = CydavikService.GetSite("talviren");
            AppConfig.Site = site;
            AppConfig.AppDomain = site.Name.ToLower();

            MainPage = new AppShell();
        }

        protected override void OnSleep()
        {

        }

        protected override void OnResume()
        {
            // Handle when your app resumes
            base.OnResume();
        }

        protected override void OnStart()
        {
            // Handle when your app starts
            base.OnStart();

            SetAppCenter();
        }

        private void SetAppCenter()
        {
            AppCenter.Start("android={ANDROID_APP_SECRET};ios={IOS_APP_SECRET};",
                typeof(Analytics), typeof(Crashes));
        }
    }
}

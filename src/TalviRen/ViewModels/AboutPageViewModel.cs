/*
 * Supplies the About page with its title, the app's version and build strings, and the site's
 * about links. It also provides a command that navigates to the "testpage" route.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;

using Xamarin.Essentials;
using Xamarin.Forms;
using CoreLib;

namespace Talviren.ViewModels
{
    public class AboutPageViewModel : BaseViewModel
    {
        public AboutPageViewModel()
        {
            Title = "About";
            // GetSite may return null, so the links are only read behind the null check.
            Site = CydavikService.GetSite("Talviren");
            if (Site is not null)
            {
                // AboutLinks stays null when the site is missing or has no links, so the binding
                // sees null rather than an empty list.
                if (Site.AboutLinks.Any())
                {
                    AboutLinks = Site.AboutLinks.ToList(); 
                }
            } 

            NavigateCommand = new Command(() =>
            {
                Shell.Current.GoToAsync("testpage", true);
            });
        }

        public string VersionString => AppInfo.VersionString;
        public string BuildString => AppInfo.BuildString;
        
        public List<AboutLink> AboutLinks { get; set; }
        public ICommand NavigateCommand { get; set; }
    }
}

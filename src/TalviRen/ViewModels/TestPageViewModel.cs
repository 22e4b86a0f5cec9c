/*
 * Backs a test page with a fixed title and three commands. One opens a web page in the system
 * browser, one shares a fixed text and link through the platform share sheet, and one navigates to
 * an absolute Shell route.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Talviren.ViewModels
{
    public class TestPageViewModel : BaseViewModel
    {
        public TestPageViewModel()
        {
            Title = "You found the secret test page! ";
            OpenWebCommand = new Command(() => Device.OpenUri(new Uri("https://xamarin.com/platform")));
            SocialShareCommand = new Command(async () =>
            {
                await Share.RequestAsync(new ShareTextRequest
                {
                    Text = "test one",
                    Title = "Share Text",
                    Uri = "https://Talviren.com"
                });  
            });
            NavigateCommand = new Command(() =>
            {
                // The leading "//" makes the route absolute, so Shell navigates from the root
                // rather than pushing onto the current stack.
                Shell.Current.GoToAsync("//root/tipsheet", true);
            });
        }

        private void RefreshCanExecutes()
        {
            (SocialShareCommand as Command).ChangeCanExecute();
        }

        public ICommand NavigateCommand { get; set; }

        public ICommand OpenWebCommand { get; }

        public ICommand SocialShareCommand { get; }
    }
}

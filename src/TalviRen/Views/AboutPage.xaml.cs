/*
 * Shows an about page whose list, bound to a new view model, opens the selected link's URL in a
 * web view page through Shell navigation.
 */
using Talviren.ViewModels;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talviren.Views
{
	[DesignTimeVisible(false)]
	public partial class AboutPage : ContentPage
	{
		public AboutPage ()
		{
			InitializeComponent ();

            BindingContext = new AboutPageViewModel();

            listView.ItemSelected += async (sender, args) =>
            {
                // Clearing the selection below raises this event again with no item, which this
                // check ignores.
                if (listView.SelectedItem == null)
                {
                    return;
                }

                var link = listView.SelectedItem as CoreLib.AboutLink;
                if (link != null)
                {
                    await Shell.Current.GoToAsync("webviewpage?url=" + link.Url);
                }

                // Deselecting lets the same row be tapped again, since ItemSelected fires only
                // when the selection changes.
                listView.SelectedItem = null;
            };
        }
	}
}

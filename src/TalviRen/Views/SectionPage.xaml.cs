/*
 * Loads the first batch of articles once when the page appears and the list is empty, and scrolls
 * the list back to the top when an image button is clicked.
 */
using Talviren.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Talviren.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SectionPage : ContentPage
    {
        private SectionPageViewModel ViewModel => BindingContext as SectionPageViewModel;

        public SectionPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Skips loading when there is no view model, nothing more to load, articles already
            // shown, or a load or refresh is running.
            if (ViewModel is null ||
                ! ViewModel.CanLoadMore ||
                ViewModel.Articles.Count > 0 ||
                ViewModel.IsBusy ||
                ViewModel.IsPullToRefreshBusy)
            {
                return;
            }

            // Cleared before executing, so a repeat appearance returns at the guard above.
            ViewModel.CanLoadMore = false;
            ViewModel.LoadCommand.Execute(null);
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            // Scrolls to item 0 with animation; -1 means no group.
            list.ScrollTo(0, -1, ScrollToPosition.Start, true);
        }
    }
}

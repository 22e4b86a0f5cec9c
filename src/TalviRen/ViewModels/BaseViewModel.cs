/*
 * Acts as the base for the view models. It resolves the feed and site services from the
 * DependencyService and holds the shared title, site and busy flags. PropertyChanged is raised
 * through SetProperty only when a value really changes. Each busy flag has an inverted partner
 * that is kept in step by the flag's setter, so bindings can use either one.
 */
using CoreLib;
using CoreLib.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace Talviren.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Both services are looked up on every property read and are not cached.
        /// </summary>
        public IFeedService<Article> FeedService => DependencyService.Get<IFeedService<Article>>();
        public ICydavikService<Site> CydavikService => DependencyService.Get<ICydavikService<Site>>();

        private Site site = new Site();
        public Site Site
        {
            get { return site; }
            set { SetProperty(ref site, value); }
        }

        private string title = string.Empty;
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        private bool isPullNotBusy = true;
        private bool isPullToRefreshBusy;
        public bool IsPullToRefreshBusy
        {
            get { return isPullToRefreshBusy; }
            set
            { 
                // The inverse is only updated when the value changed. For example, going from
                // false to true raises change events for both IsPullToRefreshBusy and
                // IsPullNotBusy.
                if (SetProperty(ref isPullToRefreshBusy, value)) IsPullNotBusy = !isPullToRefreshBusy;
            }
        }

        public bool IsPullNotBusy
        {
            get { return isPullNotBusy; }
            private set
            {
                SetProperty(ref isPullNotBusy, value);
            }
        }


        private bool isBusy;
        public bool IsBusy
        {
            get { return isBusy; }
            set 
            { 
                if (SetProperty(ref isBusy, value)) IsNotBusy = !isBusy;
            }
        }

        private bool isNotBusy = true;
        public bool IsNotBusy
        {
            get { return isNotBusy; }
            private set
            {
                SetProperty(ref isNotBusy, value);
            }
        }

        /// <summary>
        /// The constant is passed explicitly, so the event name stays "CanLoadMore" even though the
        /// caller name would give the same value.
        /// </summary>
        public const string CanLoadMorePropertyName = "CanLoadMore";
        private bool canLoadMore = true;
        public bool CanLoadMore
        {
            get { return canLoadMore; }
            set
            {
                SetProperty(ref canLoadMore, value, CanLoadMorePropertyName);
            }
        }

        /// <summary>
        /// Returns false and raises nothing when the default comparer finds the values equal.
        /// Otherwise it stores the value, runs onChanged, and then raises the event.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null invoke.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

// Stand-in for Xamarin.Forms' Shell (not served here): items with routes, registered routes with a
// query for QueryProperty, and ".."; CurrentState is set before a page is made, OnAppearing when it is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public class BaseShellItem : Element
    {
        public string Route { get; set; }
        public string Title { get; set; }
    }

    public class ShellContent : BaseShellItem
    {
        public DataTemplate ContentTemplate { get; set; }
        internal Page Page { get; set; }
    }

    public class ShellItem : BaseShellItem
    {
        public IList<ShellContent> Items { get; } = new List<ShellContent>();

        /// <summary>
        /// Xamarin.Forms wraps the content in a ShellSection inside the new ShellItem; this stub
        /// has no section level.
        /// </summary>
        public static implicit operator ShellItem(ShellContent content) => new ShellItem { Route = content.Route, Title = content.Title, Items = { content } };
    }

    public enum FlyoutDisplayOptions { AsSingleItem, AsMultipleItems }

    public class FlyoutItem : ShellItem
    {
        public FlyoutDisplayOptions FlyoutDisplayOptions { get; set; }
    }

    public class ShellNavigationState
    {
        public ShellNavigationState(string location) { Location = new Uri(location, UriKind.Relative); }
        public Uri Location { get; }
    }

    public static class Routing
    {
        internal static readonly Dictionary<string, Type> Routes = new Dictionary<string, Type>();

        public static void RegisterRoute(string route, Type type) => Routes[route] = type;
    }

    public class Shell : Page
    {
        readonly Stack<(ShellNavigationState State, Page Page)> back = new Stack<(ShellNavigationState, Page)>();
        Page current;

        public static Shell Current => Application.Current?.MainPage as Shell;

        public IList<ShellItem> Items { get; } = new List<ShellItem>();
        public ShellNavigationState CurrentState { get; private set; }

        /// <summary>The page on screen; at first, the first item's first content.</summary>
        public Page CurrentPage
        {
            get {
                if (current == null)
                    GoToAsync("//" + Items[0].Route + "/" + Items[0].Items[0].Route);
                return current;
            }
        }

        /// <summary>
        /// Navigation has finished by the time this returns, and animate is ignored. The
        /// Xamarin.Forms Shell navigates asynchronously and can animate.
        /// </summary>
        public Task GoToAsync(string route, bool animate = false)
        {
            if (route == "..") {
                (CurrentState, current) = back.Pop();
            }
            else if (route.StartsWith("//")) {
                var path = route.Substring(2).Split('/');
                var item = Items.First(i => i.Route == path[0]);
                var content = path.Length > 1 ? item.Items.First(c => c.Route == path[1]) : item.Items[0];
                back.Clear();
                CurrentState = new ShellNavigationState(route);
                current = content.Page = content.Page ?? (Page)content.ContentTemplate.CreateContent();
            }
            else {
                var parts = route.Split(new[] { '?' }, 2);
                back.Push((CurrentState, current));
                CurrentState = new ShellNavigationState(CurrentState.Location.OriginalString + "/" + parts[0]);
                current = (Page)Activator.CreateInstance(Routing.Routes[parts[0]]);
                var query = (parts.Length > 1 ? parts[1] : "").Split('&').Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
                foreach (var target in new[] { current, current.BindingContext }.Where(t => t != null))
                    foreach (QueryPropertyAttribute property in target.GetType().GetCustomAttributes(typeof(QueryPropertyAttribute), true))
                        if (query.TryGetValue(property.QueryId, out var value))
                            target.GetType().GetProperty(property.Name).SetValue(target, value);
            }
            current.SendAppearing();
            return Task.CompletedTask;
        }
    }
}

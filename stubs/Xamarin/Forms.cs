// Stand-in for Xamarin.Forms (not served here, and there is no phone): the members this app calls,
// on a plain element tree that the XAML loader builds. What a phone would show outside the page
// (an alert, an opened link) is one line on standard output.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    /// <summary>An element of a page: its values (bindings read when the value is read) and its parts in XAML order.</summary>
    public class Element
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Element() { TypeName = GetType().Name; }
        public Element(string typeName) { TypeName = typeName; }

        public string TypeName { get; }
        public Element Parent { get; set; }
        public List<object> Parts { get; } = new List<object>();

        /// <summary>
        /// Values are looked up by name rather than by BindableProperty. A Binding stored as a
        /// value is evaluated on each read, instead of being pushed to the target when its source
        /// changes.
        /// </summary>
        public object GetValue(string name) => values.TryGetValue(name, out var value) && value is Binding binding ? binding.Evaluate(this) : value;
        public void SetValue(string name, object value) => values[name] = value;

        public object BindingContext
        {
            get => values.ContainsKey(nameof(BindingContext)) ? GetValue(nameof(BindingContext)) : Parent?.BindingContext;
            set => SetValue(nameof(BindingContext), value);
        }

        public ResourceDictionary Resources => GetValue(nameof(Resources)) as ResourceDictionary;
    }

    public class Page : Element
    {
        public string Title => GetValue(nameof(Title))?.ToString();

        /// <summary>Shown only for a page on screen; any other page's alert never shows and never completes.</summary>
        public Task DisplayAlert(string title, string message, string cancel)
        {
            if (this != Application.Current?.MainPage && this != Shell.Current?.CurrentPage)
                return new TaskCompletionSource<bool>().Task;
            Console.WriteLine($"ALERT {title}: {message} [{cancel}]");
            return Task.CompletedTask;
        }

        internal void SendAppearing() => OnAppearing();
        protected virtual void OnAppearing() { }
    }

    public class ContentPage : Page { }
    public class ContentView : Element { }
    public class WebView : Element { }

    public class ListView : Element
    {
        public event EventHandler ItemSelected;

        public object SelectedItem
        {
            get => GetValue(nameof(SelectedItem));
            // ItemSelected is raised with empty EventArgs on every set, even to the same item.
            // Xamarin.Forms raises it only on a change and passes SelectedItemChangedEventArgs.
            set { SetValue(nameof(SelectedItem), value); ItemSelected?.Invoke(this, EventArgs.Empty); }
        }
    }

    public enum ScrollToPosition { MakeVisible, Start, Center, End }

    public class CollectionView : Element
    {
        /// <summary>
        /// Only writes the 1-based index; groupIndex, position and animate are ignored, and nothing
        /// moves.
        /// </summary>
        public void ScrollTo(int index, int groupIndex = -1, ScrollToPosition position = ScrollToPosition.MakeVisible, bool animate = true)
            => Console.WriteLine($"SCROLLED to item {index + 1}");
    }

    public class ResourceDictionary : Dictionary<string, object>
    {
        public IList<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        public bool TryFind(string key, out object value)
        {
            if (TryGetValue(key, out value))
                return true;
            foreach (var merged in MergedDictionaries.Reverse())
                if (merged.TryFind(key, out value))
                    return true;
            return false;
        }
    }

    public class DataTemplate
    {
        readonly Func<object> loadTemplate;

        public DataTemplate(Type type) : this(() => Activator.CreateInstance(type)) { }
        public DataTemplate(Func<object> loadTemplate) { this.loadTemplate = loadTemplate; }

        public object CreateContent() => loadTemplate();
    }

    public class Binding
    {
        public string Path { get; set; } = ".";
        public string StringFormat { get; set; }
        public object Source { get; set; }

        public object Evaluate(Element target)
        {
            var value = Source is RelativeSource relative ? relative.Find(target) : Source ?? target.BindingContext;
            foreach (var name in Path.Split('.').Where(n => n != ""))
                value = value?.GetType().GetProperty(name)?.GetValue(value);
            return StringFormat == null || value == null ? value : string.Format(StringFormat, value);
        }
    }

    public class RelativeSource
    {
        public Type AncestorType { get; set; }

        /// <summary>The nearest ancestor, or ancestor's BindingContext, of AncestorType.</summary>
        public object Find(Element target)
        {
            for (var element = target.Parent; element != null; element = element.Parent) {
                if (AncestorType.IsInstanceOfType(element))
                    return element;
                if (AncestorType.IsInstanceOfType(element.BindingContext))
                    return element.BindingContext;
            }
            return null;
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> execute;

        public Command(Action execute) : this(_ => execute()) { }
        public Command(Action<object> execute) { this.execute = execute; }

        public event EventHandler CanExecuteChanged;
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => execute(parameter);
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class QueryPropertyAttribute : Attribute
    {
        public QueryPropertyAttribute(string name, string queryId) { Name = name; QueryId = queryId; }
        public string Name { get; }
        public string QueryId { get; }
    }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
        public Page MainPage { get; set; }

        public void SendStart() => OnStart();
        public void SendSleep() => OnSleep();
        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }
    }

    public static class DependencyService
    {
        static readonly List<Type> registered = new List<Type>();
        static readonly Dictionary<Type, object> instances = new Dictionary<Type, object>();

        public static void Register<T>() where T : class
        {
            if (!registered.Contains(typeof(T)))
                registered.Add(typeof(T));
        }

        /// <summary>The one instance of the registered type that implements T.</summary>
        public static T Get<T>() where T : class
        {
            var type = registered.FirstOrDefault(typeof(T).IsAssignableFrom);
            if (type == null)
                return null;
            if (!instances.TryGetValue(type, out var instance))
                instances[type] = instance = Activator.CreateInstance(type);
            return (T)instance;
        }
    }

    public static class Device
    {
        public static void OpenUri(Uri uri) => Console.WriteLine("OPEN " + uri);
    }

    /// <summary>The main thread: runs an action, then every continuation it posts, until no async-void operation is left
    /// or none has posted for ten seconds.</summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int operations;

        public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            queue.Add(() => { });
        }

        public void Run(Action action)
        {
            SetSynchronizationContext(this);
            action();
            while ((operations > 0 || queue.Count > 0) && queue.TryTake(out var next, TimeSpan.FromSeconds(10)))
                next();
        }
    }
}

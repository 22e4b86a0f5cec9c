// Stand-in for the phone (there is none here): creates and starts App as a phone's platform code does,
// prints the flyout and the page on screen, and turns the commands typed on standard input into the
// user's gestures: go ROUTE, tap TEXT, tap N, refresh, scroll, back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

public class Phone
{
    readonly MainLoop loop = new MainLoop();
    Application app;
    Element lastRecognizer;
    int taps;

    Shell Shell => (Shell)app.MainPage;
    Page Page => Shell.CurrentPage;

    public static void Main()
    {
        var phone = new Phone();
        phone.Start();
        for (string line; (line = Console.ReadLine()) != null;) {
            try {
                phone.Do(line);
            }
            catch (Exception e) {
                Console.WriteLine("ERROR " + e.Message);
            }
        }
        phone.app.SendSleep();
    }

    public void Start()
    {
        // Showing MainPage shows the Shell's first item.
        loop.Run(() => { app = new Talviren.App(); app.SendStart(); _ = Page; });
        Console.WriteLine("Flyout: " + string.Join(" | ", Shell.Items.SelectMany(i => i.Items.Select(c => $"{c.Title} //{i.Route}/{c.Route}"))));
        Print();
    }

    public void Do(string line)
    {
        var words = line.Trim().Split(new[] { ' ' }, 2);
        var argument = words.Length > 1 ? words[1] : "";
        loop.Run(() => {
            switch (words[0]) {
                case "go": Shell.GoToAsync(argument); break;
                case "back": Shell.GoToAsync(".."); break;
                case "tap": Tap(argument); break;
                // Runs the RefreshView's Command without any pull and without setting
                // IsRefreshing. A real pull gesture sets IsRefreshing to true first.
                case "refresh": Run(Walk(Page).First(e => e.TypeName == "RefreshView"), "Command"); break;
                // Runs the load-more command of the page's first CollectionView at once. On a
                // phone it runs only when scrolling comes within RemainingItemsThreshold of the
                // end.
                case "scroll": Run(Walk(Page).OfType<CollectionView>().First(), "RemainingItemsThresholdReachedCommand"); break;
                default: Console.WriteLine("commands: go ROUTE | tap TEXT | tap N | refresh | scroll | back"); break;
            }
        });
        Print();
    }

    void Print()
    {
        Console.WriteLine($"== {Page.Title} ({Shell.CurrentState.Location})");
        foreach (var shown in Shown(Page))
            Console.WriteLine("  " + shown.Text);
    }

    void Tap(string argument)
    {
        if (int.TryParse(argument, out var number)) {
            var list = Walk(Page).First(e => e is ListView || e is CollectionView);
            var item = Items(list).ElementAt(number - 1);
            if (list is ListView listView)
                listView.SelectedItem = item;
            else
                Tap(Walk(Content(list, item)).First(e => Recognizers(e).Any()));
            return;
        }
        var shown = Shown(Page).ToList();
        Tap(shown.FirstOrDefault(s => s.Text.Trim('[', ']') == argument).Element ?? shown.First(s => s.Text.Contains(argument)).Element);
    }

    /// <summary>A tap on the element, or the nearest parent that takes one: a tap gesture (counting taps), Clicked, or a Command.</summary>
    void Tap(Element element)
    {
        for (; element != null; element = element.Parent) {
            var recognizer = Recognizers(element).FirstOrDefault();
            if (recognizer != null) {
                // Taps on the same recognizer add up toward NumberOfTapsRequired however far apart
                // they come, even across other commands. A phone counts a double tap only when the
                // taps are quick.
                taps = recognizer == lastRecognizer ? taps + 1 : 1;
                lastRecognizer = recognizer;
                if (taps >= int.Parse((string)recognizer.GetValue("NumberOfTapsRequired") ?? "1")) {
                    taps = 0;
                    Run(recognizer, "Command");
                }
                return;
            }
            if (element.GetValue("Clicked") is EventHandler clicked) {
                clicked(element, EventArgs.Empty);
                return;
            }
            if (element.GetValue("Command") != null) {
                Run(element, "Command");
                return;
            }
        }
    }

    static void Run(Element element, string command) => (element.GetValue(command) as ICommand)?.Execute(element.GetValue("CommandParameter"));

    static IEnumerable<Element> Recognizers(Element element)
    {
        var value = element.GetValue("GestureRecognizers");
        return (value as IEnumerable<object> ?? new[] { value }).OfType<Element>().Where(r => r.TypeName == "TapGestureRecognizer");
    }

    static IEnumerable<Element> Walk(Element element) => new[] { element }.Concat(element.Parts.OfType<Element>().SelectMany(Walk));

    static IEnumerable<object> Items(Element list) => (list.GetValue("ItemsSource") as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();

    static Element Content(Element list, object item)
    {
        var content = (Element)((DataTemplate)list.GetValue("ItemTemplate")).CreateContent();
        content.Parent = list;
        content.BindingContext = item;
        return content;
    }

    /// <summary>The texts the element shows, in order, each with the element that shows it; a list's items numbered from 1.</summary>
    static IEnumerable<(Element Element, string Text)> Shown(Element element)
    {
        var text = Text(element);
        if (text != null)
            return new[] { (element, text) };
        if (element is ListView || element is CollectionView)
            return Items(element).Select((item, i) => (element, $"{i + 1}. " + string.Join(" / ", Shown(Content(element, item)).Select(s => s.Text))));
        return element.Parts.OfType<Element>().SelectMany(Shown);
    }

    static string Text(Element element)
    {
        switch (element.TypeName) {
            case "Label":
                return element.GetValue("FormattedText") is Element formatted
                    ? string.Concat(Walk(formatted).Where(e => e.TypeName == "Span").Select(e => e.GetValue("Text")))
                    : element.GetValue("Text")?.ToString();
            case "Button":
            case "ToolbarItem":
                return $"[{element.GetValue("Text")}]";
            case "ImageButton":
                return $"[{element.GetValue("Source")}]";
        }
        return element is WebView ? "web: " + element.GetValue("Source") : null;
    }
}

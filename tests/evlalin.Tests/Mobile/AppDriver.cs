using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Android.OS;
using evlalin.mobile;
using evlalin.mobile.Droid;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Host = AndroidHost.Host;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// The app started as AndroidHost starts it (MainActivity on the main Looper), on a phone of
    /// its own (empty storage, no position), against a test server; and a user's hands on it.
    /// Everything runs on the main thread and waits at most Timeout. Tests that use it share the
    /// "App" collection: the app's state is the process's.
    /// </summary>
    public sealed class AppDriver : IDisposable
    {
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);

        readonly string m_Root = Path.Combine(Path.GetTempPath(), "evlalin-phone-" + Guid.NewGuid().ToString("N"));
        readonly Task<MainActivity> m_Launch;
        int m_DialogsSeen;

        /// <summary>
        /// Launches the app against the server (also as report and update server unless
        /// updateUrl is given). The launch goes on in the background, since the app may ask
        /// something before its first page shows.
        /// </summary>
        public AppDriver(ServerFixture server, string updateUrl = null)
        {
            Xamarin.Essentials.FileSystem.RootDirectory = m_Root;
            Xamarin.Essentials.Geolocation.Position = null;
            lock (UserDialogs.Shown)
                m_DialogsSeen = UserDialogs.Shown.Count;
            var url = server.Server.BaseUrl;
            m_Launch = Task.Run(() => Host.Launch(url, url, updateUrl ?? url));
        }

        /// <summary>
        /// The activity, once its launch has run.
        /// </summary>
        public MainActivity Activity
        {
            get { return m_Launch.WaitAsync(Timeout).GetAwaiter().GetResult(); }
        }

        /// <summary>
        /// Runs the function on the main thread and returns its result; throws what it throws, or
        /// TimeoutException when the main thread doesn't get to it in time. On the main thread
        /// (as in a WaitUntil condition) it runs at once.
        /// </summary>
        public T Run<T>(Func<T> func)
        {
            if (Looper.MainLooper.IsCurrentThread)
                return func();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    done.SetResult(func());
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            });
            return done.Task.WaitAsync(Timeout).GetAwaiter().GetResult();
        }

        public void Run(Action action)
        {
            Run(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>
        /// Waits until the condition, checked on the main thread, holds.
        /// </summary>
        public void WaitUntil(Func<bool> condition, string what)
        {
            Poll(() => Run(condition), what);
        }

        void Poll(Func<bool> condition, string what)
        {
            var end = DateTime.UtcNow + Timeout;
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException($"Waited for {what}; on screen: {Describe()}; dialogs: {string.Join(" / ", NewDialogs())}; uncaught: {string.Join(" / ", Looper.MainLooper.UncaughtExceptions)}");
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Waits for a page of type T to be on screen and returns it (once the launch has run, so
        /// never the page the last run left).
        /// </summary>
        public T WaitForPage<T>() where T : Page
        {
            WaitUntil(() => m_Launch.IsCompleted && Host.CurrentPage is T, "a " + typeof(T).Name);
            return (T)Run(() => Host.CurrentPage);
        }

        string Describe()
        {
            try
            {
                return Run(() => Host.CurrentPage?.GetType().Name + " (" + Shell.Current?.CurrentState?.Location + ")");
            }
            catch (TimeoutException)
            {
                return "(the main thread is busy)";
            }
        }

        /// <summary>
        /// The page on screen.
        /// </summary>
        public Page CurrentPage
        {
            get { return Run(() => Host.CurrentPage); }
        }

        /// <summary>
        /// The elements of the page on screen of type T, in tree order, matching the filter.
        /// </summary>
        public List<T> Find<T>(Func<T, bool> filter = null) where T : Element
        {
            return Run(() => Descendants(Host.CurrentPage).OfType<T>().Where(e => filter == null || filter(e)).ToList());
        }

        /// <summary>
        /// Types the text into the entry (or editor) showing that placeholder.
        /// </summary>
        public void SetEntry(string placeholder, string text)
        {
            var entry = Find<InputView>(e => e.Placeholder == placeholder).Single();
            Run(() => entry.Text = text);
        }

        /// <summary>
        /// Taps the button with that text.
        /// </summary>
        public void Click(string text)
        {
            var button = Find<Button>(b => b.Text == text).Single();
            Run(() => ((IButtonController)button).SendClicked());
        }

        /// <summary>
        /// Taps the toolbar item of the page on screen with that text, else the flyout's item with
        /// that title.
        /// </summary>
        public void Tap(string text)
        {
            Run(() =>
            {
                var item = Host.CurrentPage.ToolbarItems.FirstOrDefault(t => t.Text == text);
                if (item != null)
                {
                    ((IMenuItemController)item).Activate();
                    return;
                }
                var shell = (IShellController)Shell.Current;
                shell.OnFlyoutItemSelected(shell.GenerateFlyoutGrouping().SelectMany(g => g)
                    .First(e => (e as MenuItem)?.Text == text || (e as BaseShellItem)?.Title == text));
            });
        }

        /// <summary>
        /// Fills the login page and taps Login.
        /// </summary>
        public void LogIn(string email = "tech@example.com", string password = "Secret#1")
        {
            WaitForPage<LoginPage>();
            SetEntry("Email", email);
            SetEntry("Password", password);
            Click("Login");
        }

        /// <summary>
        /// The Back key.
        /// </summary>
        public void Back()
        {
            var activity = Activity;
            Run(() => activity.OnBackPressed());
        }

        /// <summary>
        /// Waits for the next dialog (a page's or one of the app's UserDialogs), answers it and
        /// returns what it showed. The main thread may be waiting for the answer, so this runs
        /// off it.
        /// </summary>
        public string Answer(string answer)
        {
            string shown = null;
            Poll(() =>
            {
                if (PageDialog.Current != null)
                {
                    shown = PageDialog.Current.ToString();
                    PageDialog.Current.Answer(answer);
                    return true;
                }
                var dialogs = NewDialogs();
                if (dialogs.Count == 0)
                    return false;
                shown = dialogs[0];
                m_DialogsSeen++;
                UserDialogs.Answer(answer);
                return true;
            }, "a dialog");
            return shown;
        }

        /// <summary>
        /// The app's UserDialogs shown and not yet answered here.
        /// </summary>
        public List<string> NewDialogs()
        {
            lock (UserDialogs.Shown)
                return UserDialogs.Shown.Skip(m_DialogsSeen).ToList();
        }

        static IEnumerable<Element> Descendants(Element element)
        {
            if (element == null)
                yield break;
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Descendants(child))
                    yield return descendant;
        }

        /// <summary>
        /// Ends the app as its process ends: the activity finishes, the main Looper stops (with the
        /// services on it), and the app's static state goes.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Dialogs left open are dismissed, so their answers don't go to the next run.
                foreach (var dialog in NewDialogs())
                    UserDialogs.Answer("");
                while (PageDialog.Current != null)
                    PageDialog.Current.Answer(null);
                if (Task.WaitAny(new Task[] { m_Launch }, Timeout) == 0 && m_Launch.Status == TaskStatus.RanToCompletion)
                    Run(() => m_Launch.Result.Finish());
                Looper.MainLooper.WaitUntilIdle(Timeout);
            }
            finally
            {
                EndProcess();
                Directory.Delete(m_Root, true);
            }
        }

        /// <summary>
        /// What ends with the app's process: the main Looper stops (with the services on it), and
        /// the app's static state goes.
        /// </summary>
        public static void EndProcess()
        {
            Looper.MainLooper.Quit();
            Application.Current = null;
            App.ReportLocationRunning = false;
            App.UserID = 0;
            App.Tech = null;
        }

        /// <summary>
        /// Taps the first view on screen that has a tap gesture and is bound to the item (a card,
        /// a label of it): the gesture's handler and command run.
        /// </summary>
        public void TapOn(object item, Func<View, bool> filter = null)
        {
            var view = Find<View>(v => v.BindingContext == item && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && (filter == null || filter(v))).First();
            Run(() => view.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(view));
        }

        /// <summary>
        /// Taps the button with that text that is bound to the item (one of a list's cards).
        /// </summary>
        public void Click(object item, string text)
        {
            var button = Find<Button>(b => b.Text == text && b.BindingContext == item).Single();
            Run(() => ((IButtonController)button).SendClicked());
        }

        /// <summary>
        /// Taps the button with that text on the card.
        /// </summary>
        public void Click(View card, string text)
        {
            Run(() => ((IButtonController)Descendants(card).OfType<Button>().Single(b => b.Text == text)).SendClicked());
        }

        /// <summary>
        /// The texts of the labels on the card, in tree order.
        /// </summary>
        public List<string> Texts(View card)
        {
            return Run(() => Descendants(card).OfType<Label>().Select(l => l.Text).ToList());
        }

        /// <summary>
        /// Shows the items of the lists (CollectionViews) on the page on screen, as their renderer
        /// does when they scroll into view: each item's template (and each group's header), bound
        /// to the item, becomes a child of its list, so Find, Click and Touch reach it. Call it
        /// again after a list changes. Returns the items' views, list by list.
        /// </summary>
        public List<View> ShowItems()
        {
            return Run(() =>
            {
                var views = new List<View>();
                foreach (var list in Descendants(Host.CurrentPage).OfType<ItemsView>().ToList())
                {
                    foreach (var shown in ((IElementController)list).LogicalChildren.ToList())
                        list.RemoveLogicalChild(shown);
                    var grouped = list is GroupableItemsView groupable && groupable.IsGrouped;
                    foreach (var item in list.ItemsSource ?? new object[0])
                    {
                        if (!grouped)
                        {
                            ShowItem(views, list, list.ItemTemplate, item);
                            continue;
                        }
                        ShowItem(views, list, ((GroupableItemsView)list).GroupHeaderTemplate, item);
                        foreach (var child in (global::System.Collections.IEnumerable)item)
                            ShowItem(views, list, list.ItemTemplate, child);
                    }
                }
                return views;
            });
        }

        static void ShowItem(List<View> views, ItemsView list, DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, list);
            if (template == null)
                return;
            var view = (View)template.CreateContent();
            view.BindingContext = item;
            list.AddLogicalChild(view);
            views.Add(view);
        }

        /// <summary>
        /// Taps the view (what its tap gestures do).
        /// </summary>
        public void Touch(View view)
        {
            Run(() =>
            {
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    tap.SendTapped(view);
            });
        }

        /// <summary>
        /// Swipes open the list item that shows a label with itemText and taps its swipe item with
        /// that text.
        /// </summary>
        public void Swipe(string itemText, string text)
        {
            var swipe = Find<SwipeView>(v => Descendants(v).OfType<Label>().Any(l => l.Text == itemText)).Single();
            Run(() => ((IMenuItemController)new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }
                .SelectMany(items => items).OfType<SwipeItem>().Single(i => i.Text == text)).Activate());
        }

        /// <summary>
        /// Taps the button (or image button) of the page on screen that shows this icon only.
        /// </summary>
        public void ClickIcon(string glyph)
        {
            var button = Find<VisualElement>(e => ((e as Button)?.ImageSource ?? (e as ImageButton)?.Source) is FontImageSource icon
                && icon.Glyph == glyph && string.IsNullOrEmpty((e as Button)?.Text)).Single();
            Run(() => ((IButtonController)button).SendClicked());
        }

        /// <summary>
        /// The element with that x:Name in the page on screen, not in one of the app's controls
        /// (a ContentView of its own, like FindPartsCtrl) that the page holds.
        /// </summary>
        T Named<T>(string name) where T : Element
        {
            return Find<T>(e => e.StyleId == name && !InControl(e)).Single();
        }

        static bool InControl(Element element)
        {
            for (var parent = element.Parent; parent != null; parent = parent.Parent)
                if (parent is ContentView && parent.GetType().Assembly != typeof(ContentView).Assembly)
                    return true;
            return false;
        }

        /// <summary>
        /// The items that the collection view of the page on screen with that x:Name shows.
        /// </summary>
        public List<T> Items<T>(string name)
        {
            var view = Named<ItemsView>(name);
            return Run(() => (view.ItemsSource ?? new T[0]).Cast<T>().ToList());
        }

        /// <summary>
        /// Taps the items that match in the selectable collection view with that x:Name (adding to
        /// a multiple selection).
        /// </summary>
        public void Select<T>(string name, Func<T, bool> filter)
        {
            var view = Named<SelectableItemsView>(name);
            Run(() =>
            {
                var items = view.ItemsSource.Cast<T>().Where(filter).Cast<object>().ToList();
                if (view.SelectionMode == SelectionMode.Multiple)
                    view.SelectedItems = view.SelectedItems.Concat(items).ToList();
                else
                    view.SelectedItem = items.Single();
            });
        }

        /// <summary>
        /// Taps the item in the collection view: the item's view, made from the ItemTemplate as the
        /// collection view shows it, gets the tap.
        /// </summary>
        static void TapItem(ItemsView view, object item)
        {
            var template = view.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, view) : view.ItemTemplate;
            var cell = (View)template.CreateContent();
            cell.BindingContext = item;
            foreach (var tap in cell.GestureRecognizers.OfType<TapGestureRecognizer>())
                tap.SendTapped(cell);
        }

        /// <summary>
        /// Taps the image button beside the entry or search bar showing that placeholder.
        /// </summary>
        public void ClickBeside(string placeholder)
        {
            var field = Find<InputView>(e => ((e as Entry)?.Placeholder ?? (e as SearchBar)?.Placeholder) == placeholder).Single();
            Run(() => ((IButtonController)Descendants(field.Parent).OfType<ImageButton>().First(b => b.IsVisible)).SendClicked());
        }

        /// <summary>
        /// Types the text into the page's part search (FindPartsCtrl) and taps the part of that name
        /// among those found.
        /// </summary>
        public void FindPart(string text, string itemName)
        {
            var ctrl = Find<FindPartsCtrl>().Single();
            Run(() => Descendants(ctrl).OfType<SearchBar>().Single().Text = text);
            var parts = Run(() => Descendants(ctrl).OfType<CollectionView>().Single());
            WaitUntil(() => parts.ItemsSource?.Cast<ItemInfo>().Any(i => i.ItemName == itemName) == true, "the part " + itemName);
            Run(() => TapItem(parts, parts.ItemsSource.Cast<ItemInfo>().First(i => i.ItemName == itemName)));
        }
    }
}

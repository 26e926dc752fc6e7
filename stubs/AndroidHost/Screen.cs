// Stands in for the phone's touch screen: what the page on screen shows (its lists' rows made from
// their templates, as the list renderer makes them), and a finger typing, tapping, opening the
// flyout menu and pressing Back on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Xamarin.Forms;

namespace AndroidHost
{
    /// <summary>
    /// The page on screen as the user sees and touches it. Use it on the main thread.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// How Touch's answer starts when what the line names is not on screen.
        /// </summary>
        public const string NotOnScreen = "nothing on screen for: ";

        /// <summary>
        /// Does what the line asks: <c>type FIELD TEXT</c>, <c>tap TEXT</c>, <c>menu TITLE</c>,
        /// <c>back</c> or <c>show</c>. Returns the lines to print: what <c>show</c> shows, or one
        /// line when the command is unknown or what it names is not on screen (nothing changes then);
        /// null stands for no line.
        /// </summary>
        public static IEnumerable<string> Touch(string line, Activity activity)
        {
            var space = line.IndexOf(' ');
            var command = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1);
            var page = Host.CurrentPage;
            switch (command)
            {
                case "show":
                    return Show(page);
                case "back":
                    activity?.OnBackPressed();
                    return new string[0];
                case "type":
                    return new[] { Type(page, rest) ? null : NotOnScreen + line };
                case "tap":
                    return new[] { Tap(page, rest) ? null : NotOnScreen + line };
                case "menu":
                    return new[] { Menu(rest) ? null : NotOnScreen + line };
                default:
                    return new[] { $"unknown command \"{command}\": type FIELD TEXT, tap TEXT, menu TITLE, back, show" };
            }
        }

        /// <summary>
        /// The page's title, then each visible label, button and field (its name and text) and each
        /// list row (its texts), one line each.
        /// </summary>
        public static IEnumerable<string> Show(Page page)
        {
            if (page == null)
                yield break;
            yield return "  title: " + page.Title;
            foreach (var item in page.ToolbarItems.Where(t => Name(t) != null))
                yield return "  toolbar: " + Name(item);
            foreach (var element in Visible(page).Where(e => !InRow(e)))
            {
                if (element.Parent is ItemsView)
                    yield return "  row: " + string.Join(" | ", Visible(element).Select(Text).Where(t => !string.IsNullOrWhiteSpace(t)));
                else if (element is ItemsView list && list.ItemsSource?.Cast<object>().Any() != true && list.EmptyView is string empty)
                    yield return "  row: " + empty;
                else if (element is InputView field)
                    yield return $"  field {Name(field)}: {(field is Entry { IsPassword: true } ? new string('*', field.Text?.Length ?? 0) : field.Text)}";
                else if (!string.IsNullOrWhiteSpace(Text(element)))
                    yield return $"  {(element is Label ? "label" : "button")}: {Text(element)}";
            }
        }

        static bool Type(Page page, string rest)
        {
            var field = Visible(page).OfType<InputView>().Where(f => Name(f) != null && (rest == Name(f) || rest.StartsWith(Name(f) + " ")))
                .OrderByDescending(f => Name(f).Length).FirstOrDefault();
            if (field != null)
                field.Text = rest.Substring(Math.Min(rest.Length, Name(field).Length + 1));
            return field != null;
        }

        /// <summary>
        /// Taps the first thing on screen (toolbar first) that shows the text or is named so and
        /// that a finger can tap: what its tap does, else what the innermost tappable view around it
        /// does, else its list row's selection.
        /// </summary>
        static bool Tap(Page page, string text)
        {
            var shown = page == null ? new Element[0] : page.ToolbarItems.Cast<Element>().Concat(Visible(page));
            foreach (var element in shown.Where(e => (Text(e) == text || e.StyleId == text) && (e as VisualElement)?.IsEnabled != false && (e as MenuItem)?.IsEnabled != false))
            {
                if (element is IButtonController button)
                {
                    button.SendClicked();
                    return true;
                }
                if (element is IMenuItemController item)
                {
                    item.Activate();
                    return true;
                }
                for (var view = element as View; view != null; view = view.Parent as View)
                {
                    var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                    foreach (var tap in taps)
                        tap.SendTapped(view);
                    if (taps.Count > 0)
                        return true;
                    if (view.Parent is SelectableItemsView list && list.SelectionMode != SelectionMode.None)
                    {
                        if (list.SelectionMode == SelectionMode.Single)
                            list.SelectedItem = view.BindingContext;
                        else if (!list.SelectedItems.Remove(view.BindingContext))
                            list.SelectedItems.Add(view.BindingContext);
                        return true;
                    }
                }
            }
            return false;
        }

        static bool Menu(string title)
        {
            var shell = (IShellController)Shell.Current;
            var item = shell?.GenerateFlyoutGrouping().SelectMany(g => g).FirstOrDefault(e => (e as MenuItem)?.Text == title || (e as BaseShellItem)?.Title == title);
            if (item != null)
                shell.OnFlyoutItemSelected(item);
            return item != null;
        }

        /// <summary>
        /// What the element shows: a label's text (formatted or not), a button's or a menu item's text.
        /// </summary>
        static string Text(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.FormattedText?.ToString() ?? label.Text;
                case Button button:
                    return button.Text;
                case MenuItem item:
                    return item.Text;
                default:
                    return null;
            }
        }

        /// <summary>
        /// A field's or toolbar item's name: its x:Name, else its placeholder or text.
        /// </summary>
        static string Name(Element element)
        {
            return element.StyleId ?? (element as InputView)?.Placeholder ?? (element as MenuItem)?.Text;
        }

        static bool InRow(Element element)
        {
            for (var parent = element.Parent; parent != null; parent = parent.Parent)
                if (parent.Parent is ItemsView)
                    return true;
            return false;
        }

        /// <summary>
        /// The element and what it holds that is visible, in tree order, with each list's rows (and
        /// the swipe items of a row, which a swipe shows).
        /// </summary>
        static IEnumerable<Element> Visible(Element element)
        {
            if (element == null || element is VisualElement { IsVisible: false })
                yield break;
            yield return element;
            if (element is ItemsView list)
                ShowRows(list);
            var children = ((IElementController)element).LogicalChildren.AsEnumerable();
            if (element is SwipeView swipe)
                children = children.Concat(new[] { swipe.LeftItems, swipe.RightItems, swipe.TopItems, swipe.BottomItems }.SelectMany(i => i).OfType<Element>());
            foreach (var child in children.ToList())
                foreach (var descendant in Visible(child))
                    yield return descendant;
        }

        /// <summary>
        /// Makes the list's rows as its renderer does: each item's view (and each group's header)
        /// from its template, bound to the item, a child of the list. Rows made before stay while the
        /// items are the same.
        /// </summary>
        static void ShowRows(ItemsView list)
        {
            var grouped = list is GroupableItemsView { IsGrouped: true };
            var rows = new List<(DataTemplate, object)>();
            foreach (var item in list.ItemsSource ?? new object[0])
            {
                rows.Add((grouped ? ((GroupableItemsView)list).GroupHeaderTemplate : list.ItemTemplate, item));
                if (grouped)
                    rows.AddRange(((IEnumerable)item).Cast<object>().Select(child => (list.ItemTemplate, child)));
            }
            rows.RemoveAll(r => r.Item1 == null);
            var shown = ((IElementController)list).LogicalChildren.ToList();
            if (shown.Select(v => v.BindingContext).SequenceEqual(rows.Select(r => r.Item2)))
                return;
            foreach (var view in shown)
                list.RemoveLogicalChild(view);
            foreach (var (template, item) in rows)
            {
                var view = (View)(template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template).CreateContent();
                view.BindingContext = item;
                list.AddLogicalChild(view);
            }
        }
    }
}

// The host's text view of a Forms app: the shown page (top modal page, else MainPage, down through its containers) as a tree of elements named by x:Name, then popups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    static class FormsScreen
    {
        /// <summary>The activity with its page, then one layer per popup, then the loading text.</summary>
        public static List<List<Node>> Layers(FormsAppCompatActivity activity)
        {
            var app = activity.FormsApplication;
            var node = new Node("activity", activity.GetType().FullName, activity.GetType().GetCustomAttribute<Android.App.ActivityAttribute>()?.Label);
            var modals = app.MainPage?.Navigation.ModalStack;
            var root = modals?.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
            if (root != null)
            {
                node.Children.Add(Page(root));
            }
            var layers = new List<List<Node>> { new List<Node> { node } };
            layers.AddRange((Overlays.Popups?.Invoke() ?? Enumerable.Empty<Page>()).Select(p => new List<Node> { Page(p) }));
            if (Overlays.Loading?.Invoke() is string loading)
            {
                layers.Add(new List<Node> { new Node("loading", text: loading) });
            }
            return layers;
        }

        static Node Page(Page page)
        {
            // A page that builds its views in code names them by its fields, as x:Name would.
            foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(page) is Element element && element.StyleId == null)
                {
                    element.StyleId = field.Name;
                }
            }
            var node = new Node(page.GetType().Name, page.StyleId, page.Title);
            node.Children.AddRange(page.ToolbarItems.Select(t => new Node("ToolbarItem", t.StyleId, t.Text) { Tap = ((IMenuItemController)t).Activate }));
            switch (page)
            {
                case Shell shell:
                    node.Children.AddRange(shell.Items.Select(i => new Node("flyout", i.StyleId, i.Title, i == shell.CurrentItem ? "x" : null)
                    {
                        // A flyout menu item runs its command; another item is shown.
                        Tap = i is IMenuItemController menu ? menu.Activate : () => shell.CurrentItem = i
                    }));
                    var sections = shell.CurrentItem?.Items;
                    if (sections?.Count > 1)
                    {
                        node.Children.AddRange(sections.Select(s => new Node("tab", s.StyleId, s.Title, s == shell.CurrentItem.CurrentItem ? "x" : null) { Tap = () => shell.CurrentItem.CurrentItem = s }));
                    }
                    AddPage(node, shell.CurrentPage);
                    break;
                case MultiPage<Page> tabs:
                    node.Children.AddRange(tabs.Children.Select(p => new Node("tab", p.StyleId, p.Title, p == tabs.CurrentPage ? "x" : null) { Tap = () => tabs.CurrentPage = p }));
                    AddPage(node, tabs.CurrentPage);
                    break;
                case FlyoutPage flyout:
                    node.Children.Add(new Node("flyout", "flyout", state: flyout.IsPresented ? "open" : "closed") { Tap = () => flyout.IsPresented = !flyout.IsPresented });
                    AddPage(node, flyout.IsPresented ? flyout.Flyout : null);
                    AddPage(node, flyout.Detail);
                    break;
                case NavigationPage navigation:
                    AddPage(node, navigation.CurrentPage);
                    break;
                default:
                    node.Children.AddRange(((IElementController)page).LogicalChildren.SelectMany(Elements));
                    break;
            }
            return node;
        }

        static void AddPage(Node node, Page page)
        {
            if (page != null)
            {
                node.Children.Add(Page(page));
            }
        }

        /// <summary>A visible element and what it holds; an unnamed element with nothing to show or do is left out, its children stand in its place.</summary>
        static IEnumerable<Node> Elements(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible || element is Page)
            {
                return Enumerable.Empty<Node>();
            }
            var node = new Node(element.GetType().Name, element.StyleId);
            var children = ((IElementController)element).LogicalChildren.SelectMany(Elements);
            switch (element)
            {
                case Label label:
                    node.Text = label.FormattedText?.ToString() ?? label.Text;
                    break;
                case Button button:
                    node.Text = button.Text;
                    break;
                case InputView input:
                    node.Text = string.IsNullOrEmpty(input.Text) ? null : input.Text;
                    node.State = string.IsNullOrEmpty(input.Text) ? input.Placeholder : null;
                    node.Type = s => input.Text = s;
                    if (input is Entry entry)
                    {
                        node.Tap = entry.SendCompleted;
                    }
                    if (input is SearchBar search)
                    {
                        node.Tap = search.OnSearchButtonPressed;
                    }
                    break;
                case Switch toggle:
                    node.State = toggle.IsToggled ? "on" : "off";
                    node.Tap = () => toggle.IsToggled = !toggle.IsToggled;
                    break;
                case CheckBox check:
                    node.State = check.IsChecked ? "x" : " ";
                    node.Tap = () => check.IsChecked = !check.IsChecked;
                    break;
                case RadioButton radio:
                    node.Text = radio.Content?.ToString();
                    node.State = radio.IsChecked ? "x" : " ";
                    node.Tap = () => radio.IsChecked = true;
                    break;
                case Picker picker:
                    node.Text = picker.Title;
                    node.State = picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : null;
                    node.Pick = i => picker.SelectedIndex = i;
                    node.Children.AddRange(picker.Items.Select((item, i) => new Node("item", i.ToString(), item)));
                    break;
                case DatePicker date:
                    node.State = date.Date.ToString(date.Format, CultureInfo.CurrentCulture);
                    node.Type = s => date.Date = DateTime.Parse(s, CultureInfo.InvariantCulture);
                    break;
                case TimePicker time:
                    node.State = time.Time.ToString();
                    node.Type = s => time.Time = TimeSpan.Parse(s, CultureInfo.InvariantCulture);
                    break;
                case ListView list:
                    children = ListItems(list, node);
                    break;
                case ItemsView items:
                    children = Items(items, node);
                    break;
                case TableView table:
                    children = TableCells(table);
                    break;
                case WebView web:
                    // The page's text: the HTML without its style and tags.
                    node.Text = web.Source is HtmlWebViewSource html
                        ? WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html.Html ?? "", "<style.*?</style>|<[^>]*>", " ", RegexOptions.Singleline), @"\s+", " ")).Trim()
                        : (web.Source as UrlWebViewSource)?.Url;
                    break;
            }
            if (element is IButtonController clickable)
            {
                node.Tap = clickable.SendClicked;
            }
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() is var taps && taps.Count > 0)
            {
                node.Tap = () => taps.ForEach(t => t.SendTapped(view));
            }
            node.Children.AddRange(children);
            // A touch on a child without a tap of its own reaches its nearest parent's tap gesture.
            foreach (var child in node.Tap == null ? Enumerable.Empty<Node>() : node.Children.SelectMany(c => c.All()).Where(c => c.Tap == null))
            {
                child.Tap = node.Tap;
            }
            return node.Name == null && node.Text == null && node.State == null && node.Tap == null && node.Type == null && node.Pick == null && element is not ListView && element is not ItemsView
                ? node.Children
                : new[] { node };
        }

        static IEnumerable<Node> ListItems(ListView list, Node node)
        {
            var rows = new List<(int Group, int Index, object Item)>();
            int g = 0;
            foreach (var entry in (list.ItemsSource ?? new object[0]).Cast<object>())
            {
                if (list.IsGroupingEnabled)
                {
                    rows.AddRange(((IEnumerable)entry).Cast<object>().Select((item, i) => (g, i, item)));
                }
                else
                {
                    rows.Add((0, rows.Count, entry));
                }
                g++;
            }
            node.Pick = i => list.NotifyRowTapped(rows[i].Group, rows[i].Index, null);
            return rows.Select((row, i) => Item(i, row.Item, list.ItemTemplate, list, () => node.Pick(i)));
        }

        /// <summary>A table's sections and cells; a tap on a cell or on what it shows taps the cell.</summary>
        static IEnumerable<Node> TableCells(TableView table)
        {
            return table.Root.Select(section =>
            {
                var node = new Node("section", text: section.Title);
                foreach (var cell in section)
                {
                    var row = new Node(cell.GetType().Name, cell.StyleId, (cell as TextCell)?.Text, (cell as TextCell)?.Detail);
                    row.Children.AddRange(cell is ViewCell view ? Elements(view.View) : Enumerable.Empty<Node>());
                    foreach (var shown in row.All())
                    {
                        shown.Tap ??= () => ((ITableViewController)table).Model.RowSelected(cell);
                    }
                    node.Children.Add(row);
                }
                return node;
            });
        }

        static IEnumerable<Node> Items(ItemsView items, Node node)
        {
            var list = (items.ItemsSource ?? new object[0]).Cast<object>().ToList();
            node.Pick = i =>
            {
                if (items is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None)
                {
                    selectable.SelectedItem = list[i];
                }
            };
            return list.Select((item, i) => Item(i, item, items.ItemTemplate, items, () => node.Pick(i)));
        }

        /// <summary>A list item shown through its template (a fresh copy bound to the item), else as its ToString().</summary>
        static Node Item(int index, object item, DataTemplate template, BindableObject container, Action tap)
        {
            var node = new Node("item", index.ToString()) { Tap = tap };
            var content = (template as DataTemplateSelector)?.SelectTemplate(item, container).CreateContent() ?? template?.CreateContent();
            if (content is BindableObject bindable)
            {
                bindable.BindingContext = item;
            }
            switch (content)
            {
                case ViewCell cell:
                    node.Children.AddRange(Elements(cell.View));
                    break;
                case TextCell cell:
                    node.Text = cell.Text;
                    node.State = cell.Detail;
                    break;
                case View view:
                    node.Children.AddRange(Elements(view));
                    break;
                default:
                    node.Text = item?.ToString();
                    break;
            }
            return node;
        }
    }
}

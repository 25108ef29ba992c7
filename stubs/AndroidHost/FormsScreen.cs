// The host's text view of a Forms app: the shown page (top modal page, else MainPage, down through its containers) as a tree of elements named by x:Name, then popups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Android.Host;
using Android.Graphics;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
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
            layers.AddRange((Overlays.Popups?.Invoke() ?? Enumerable.Empty<Page>()).Select(p => new List<Node> { Popup(p) }));
            if (Overlays.Loading?.Invoke() is string loading)
            {
                layers.Add(new List<Node> { new Node("loading", text: loading) });
            }
            return layers;
        }

        /// <summary>A popup page; a tap on its "background" is a tap outside its content.</summary>
        static Node Popup(Page page)
        {
            var node = Page(page);
            if (page is PopupPage popup)
            {
                node.Children.Insert(0, new Node("background", "background") { Tap = popup.SendBackgroundClick });
            }
            return node;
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
            node.Children.AddRange(new[] { Shell.GetTitleView(page), NavigationPage.GetTitleView(page) }.Where(v => v != null).SelectMany(v => Elements(v)));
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
                    node.Children.AddRange(((IElementController)page).LogicalChildren.SelectMany(c => Elements(c)));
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

        /// <summary>
        /// A visible element and what it holds; an unnamed element with nothing to show or do is left out, its children stand in its place.
        /// A touch lands on the element under it: one without a tap of its own passes it to the tap gesture that covers it as its only child, else to its nearest parent's.
        /// </summary>
        static IEnumerable<Node> Elements(Element element, Action parentTap = null)
        {
            if (element is VisualElement visual && !visual.IsVisible || element is Page)
            {
                return Enumerable.Empty<Node>();
            }
            var gestures = Gestures(element);
            var node = new Node(element.GetType().Name, element.StyleId ?? gestures?.Name);
            IEnumerable<Node> children = null;
            switch (element)
            {
                case Label label:
                    node.Text = label.FormattedText?.ToString() ?? label.Text;
                    node.Parts = label.FormattedText?.Spans.Where(span => !span.GestureRecognizers.OfType<TapGestureRecognizer>().Any()).Select(span => span.Text).ToArray();
                    children = (label.FormattedText?.Spans ?? new List<Span>()).Where(span => span.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                        .Select(span => new Node("Span", span.StyleId, span.Text) { Tap = () => span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(t => t.SendTapped(label)) });
                    break;
                case Button button:
                    node.Text = button.Text;
                    break;
                case Image image:
                    node.Text = Describe(image.Source);
                    node.State = image.Source is FileImageSource { File.Length: > 0 } file ? Loaded(file.File) : null;
                    break;
                case ImageButton imageButton:
                    node.Text = Describe(imageButton.Source);
                    break;
                case CachedImage cached:
                    node.Text = Describe(cached.Source);
                    node.State = cached.LoadState;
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
            if (element is ListView or ItemsView or RefreshView)
            {
                node.Scroll = down => Scroll(element, down);
            }
            if (element is IButtonController clickable)
            {
                node.Tap = clickable.SendClicked;
            }
            node.Tap = gestures?.Tap ?? node.Tap;
            bool acts = node.Tap != null;
            node.Tap ??= Cover(element) ?? parentTap;
            node.Children.AddRange(children ?? ((IElementController)element).LogicalChildren.SelectMany(c => Elements(c, node.Tap)));
            return node.Name == null && node.Text == null && node.State == null && !acts && node.Type == null && node.Pick == null && node.Scroll == null
                ? node.Children
                : new[] { node };
        }

        /// <summary>The element's tap gestures as one tap, named by the first named recognizer; null when it has none.</summary>
        static (Action Tap, string Name)? Gestures(Element element)
        {
            var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
            return taps?.Count > 0 ? (() => taps.ForEach(t => t.SendTapped((View)element)), taps.Select(t => t.StyleId).FirstOrDefault(n => n != null)) : null;
        }

        /// <summary>The tap of the first element down a chain of only children that has tap gestures (it covers this one).</summary>
        static Action Cover(Element element)
        {
            for (var children = ((IElementController)element).LogicalChildren; children.Count == 1; children = ((IElementController)children[0]).LogicalChildren)
            {
                if (Gestures(children[0])?.Tap is Action tap)
                {
                    return tap;
                }
            }
            return null;
        }

        static string Describe(ImageSource source) => source switch
        {
            FileImageSource file => file.File,
            UriImageSource uri => uri.Uri?.ToString(),
            null => null,
            _ => source.GetType().Name
        };

        static readonly Dictionary<string, string> loaded = new Dictionary<string, string>();

        /// <summary>A file image as Android loads it: the file at that path, else the app's drawable of that name, whatever its case.</summary>
        static string Loaded(string file)
        {
            if (loaded.TryGetValue(file, out var state))
            {
                return state;
            }
            using var stream = File.Exists(file) ? File.OpenRead(file) : null;
            var bitmap = stream != null ? BitmapFactory.DecodeStream(stream) : BitmapFactory.DecodeResource(null, AppResources.Value(Phone.AppAssembly, "Drawable", Path.GetFileNameWithoutExtension(file), ignoreCase: true));
            return loaded[file] = bitmap == null ? "failed" : $"loaded {bitmap.Width}x{bitmap.Height}";
        }

        /// <summary>Down: the list scrolls to its end, its items appear and the remaining-items threshold is reached. Up: a pull at the top refreshes it.</summary>
        static void Scroll(Element element, bool down)
        {
            if (!down)
            {
                for (var e = element; e != null; e = e.Parent)
                {
                    if (e is RefreshView refresh)
                    {
                        refresh.IsRefreshing = true;
                        return;
                    }
                    if (e is ListView { IsPullToRefreshEnabled: true } pulled)
                    {
                        pulled.BeginRefresh();
                        return;
                    }
                }
            }
            else if (element is ListView list)
            {
                foreach (var cell in Rows(list).Select(r => r.Cell))
                {
                    // Every row is sent SendCellAppearing in a single pass, so one scroll down
                    // makes the whole list appear at once. On a device, the Android ListView
                    // renderer raises ItemAppearing only for cells as they come into view.
                    list.SendCellAppearing(cell);
                }
            }
            else if (element is ItemsView items && (items.ItemsSource?.Cast<object>().Count() ?? 0) is int count and > 0)
            {
                // A single synthetic Scrolled event reports the whole list as passed. For 10
                // items, that is offset 10, center item 5 and last visible item 9. Android's
                // RecyclerView raises many smaller Scrolled events as the finger moves.
                items.SendScrolled(new ItemsViewScrolledEventArgs { VerticalDelta = 1, VerticalOffset = count, CenterItemIndex = count / 2, LastVisibleItemIndex = count - 1 });
                if (items.RemainingItemsThreshold >= 0)
                {
                    items.SendRemainingItemsThresholdReached();
                }
            }
        }

        /// <summary>The list's rows as its platform realizes them (cells bound to their items), with their group and index.</summary>
        static List<(int Group, int Index, Cell Cell)> Rows(ListView list)
        {
            var templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            return list.IsGroupingEnabled
                ? Enumerable.Range(0, templated.Count).SelectMany(g => templated.GetGroup(g).Select((cell, i) => (g, i, cell))).ToList()
                : templated.Select((cell, i) => (0, i, cell)).ToList();
        }

        static IEnumerable<Node> ListItems(ListView list, Node node)
        {
            var rows = Rows(list);
            node.Pick = i => list.NotifyRowTapped(rows[i].Group, rows[i].Index, null);
            return rows.Select((row, i) => Item(i, row.Cell, () => node.Pick(i)));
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

        static readonly ConditionalWeakTable<ItemsView, Dictionary<object, Element>> realized = new ConditionalWeakTable<ItemsView, Dictionary<object, Element>>();

        /// <summary>The header, the items (or the empty view), the footer; their views are made once and join the list, as the platform's do.</summary>
        static IEnumerable<Node> Items(ItemsView items, Node node)
        {
            var list = (items.ItemsSource ?? new object[0]).Cast<object>().ToList();
            var structured = items as StructuredItemsView;
            var parts = new[] { structured?.Header ?? structured?.HeaderTemplate, structured?.Footer ?? structured?.FooterTemplate, items.EmptyView ?? items.EmptyViewTemplate };
            var views = realized.GetOrCreateValue(items);
            foreach (var gone in views.Keys.Where(k => !list.Contains(k) && !parts.Contains(k)).ToList())
            {
                items.RemoveLogicalChild(views[gone]);
                views.Remove(gone);
            }
            Action Selects(int i) => items is SelectableItemsView selectable && selectable.SelectionMode != SelectionMode.None ? () => selectable.SelectedItem = list[i] : null;
            node.Pick = i => Selects(i)?.Invoke();
            var nodes = Part(items, views, structured?.Header, structured?.HeaderTemplate).ToList();
            nodes.AddRange(list.Count == 0 ? Part(items, views, items.EmptyView, items.EmptyViewTemplate)
                : list.Select((item, i) => Item(i, Realize(items, views, item, item, items.ItemTemplate), Selects(i), item)));
            nodes.AddRange(Part(items, views, structured?.Footer, structured?.FooterTemplate));
            return nodes;
        }

        /// <summary>A header, footer or empty view: a view, a template for the value, or a text.</summary>
        static IEnumerable<Node> Part(ItemsView items, Dictionary<object, Element> views, object value, DataTemplate template) =>
            Realize(items, views, value ?? template, value, template) is Element view ? Elements(view)
                : value != null ? new[] { new Node("Label", text: value.ToString()) } : Enumerable.Empty<Node>();

        /// <summary>The view of a list's value: the value itself if it is a view, else its template's content bound to it; null without a template.</summary>
        static Element Realize(ItemsView items, Dictionary<object, Element> views, object key, object value, DataTemplate template)
        {
            if (key != null && !views.TryGetValue(key, out var view))
            {
                // Every item gets its view the first time the list is read, and the view is kept
                // while the item stays in ItemsSource. So all items are realized together, whereas
                // Android's RecyclerView creates views only for items near the screen and reuses
                // them for others.
                view = value as View ?? ((template as DataTemplateSelector)?.SelectTemplate(value, items) ?? template)?.CreateContent() as Element;
                if (view == null)
                {
                    return null;
                }
                if (value is not View)
                {
                    view.BindingContext = value;
                }
                items.AddLogicalChild(view);
                views[key] = view;
            }
            return key == null ? null : views[key];
        }

        /// <summary>A list item; a tap on it goes to the tap gesture that covers it, else selects it.</summary>
        static Node Item(int index, Element content, Action select, object item = null)
        {
            var view = (content as ViewCell)?.View ?? content;
            var node = new Node("item", index.ToString()) { Tap = (view == null ? null : Gestures(view)?.Tap ?? Cover(view)) ?? select };
            switch (content)
            {
                case TextCell cell:
                    node.Text = cell.Text;
                    node.State = cell.Detail;
                    break;
                case null:
                    node.Text = item?.ToString();
                    break;
                default:
                    node.Children.AddRange(Elements(view, select));
                    break;
            }
            return node;
        }
    }
}

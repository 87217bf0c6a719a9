// Stands in for the Android OS: the screen as the user sees it -- the foreground activity's views
// (native views, a web page's links and buttons, and Xamarin.Forms pages through their element tree), dialogs, toasts, snackbars --
// printed one a line, and the touch, keyboard and scroll input that a command gives a view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Navigation;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using F = Xamarin.Forms;

namespace AndroidHost
{
    static class Screen
    {
        // One thing on the screen: what is printed for it, and the id and texts a command can name it by.
        sealed class Node
        {
            public object Target;
            public int Depth;
            public string Line, Id;
            public string[] Texts;
        }

        sealed class MenuTarget { public NavigationBarView Bar; public IMenuItem Item; }
        sealed class ItemTarget { public AlertDialog Dialog; public int Index; }
        sealed class WebTarget { public Android.Webkit.WebView View; public string Href, Message; }

        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly ConditionalWeakTable<F.Element, Dictionary<object, F.Element>> made = new ConditionalWeakTable<F.Element, Dictionary<object, F.Element>>();

        public static void Watch()
        {
            Dialog.Shown += d =>
            {
                lock (dialogs) { dialogs.Remove(d); dialogs.Add(d); }
                Console.WriteLine("[dialog] " + (d.Title ?? (d as AlertDialog)?.Message ?? d.GetType().Name));
            };
            Toast.Shown += t => Console.WriteLine("[toast] " + t.Text);
            Google.Android.Material.Snackbar.Snackbar.Shown += s => Console.WriteLine("[snackbar] " + s.Text);
            Xamarin.Essentials.Launcher.Handed += what => Console.WriteLine("[intent] " + what + " -> another app, not opened");
            // A popup window (e.g. the added-to-bag notice): its shown texts on one line.
            PopupWindow.Shown += p => Console.WriteLine("[popup] " + string.Join(" | ", PopupTexts(p.ContentView)));
        }

        static IEnumerable<string> PopupTexts(AView v) => v is TextView t ? (string.IsNullOrEmpty(t.Text) || v.Visibility != ViewStates.Visible ? new string[0] : new[] { t.Text })
            : v is ViewGroup g && v.Visibility == ViewStates.Visible ? Enumerable.Range(0, g.ChildCount).SelectMany(i => PopupTexts(g.GetChildAt(i))) : new string[0];

        static List<Dialog> Showing()
        {
            lock (dialogs)
            {
                dialogs.RemoveAll(d => !d.IsShowing);
                return dialogs.ToList();
            }
        }

        public static void Print()
        {
            var o = new StringBuilder();
            var top = Program.Top;
            o.AppendLine("== " + (top == null ? "(no activity: the app is closed)" : top.GetType().Name));
            if (top != null) Write(ActivityNodes(top), o);
            foreach (var d in Showing())
            {
                o.AppendLine("== dialog" + (d.Title != null ? " " + Q(d.Title) : ""));
                Write(DialogNodes(d), o);
            }
            Console.Write(o.ToString());
        }

        static void Write(List<Node> nodes, StringBuilder o)
        {
            foreach (var n in nodes)
                if (n.Line != null) o.Append(' ', n.Depth * 2).AppendLine(n.Line);
        }

        // A frame: the windows measured and laid out to the display, as Android does before it draws.
        public static void Layout()
        {
            var m = Android.Content.Res.Resources.System.DisplayMetrics;
            var roots = Showing().Select(d => d.Window.DecorView).ToList();
            if (Program.Top != null) roots.Insert(0, Program.Top.Window.DecorView);
            foreach (var root in roots)
            {
                root.Measure(AView.MeasureSpec.MakeMeasureSpec(m.WidthPixels, MeasureSpecMode.Exactly), AView.MeasureSpec.MakeMeasureSpec(m.HeightPixels, MeasureSpecMode.Exactly));
                root.Layout(0, 0, m.WidthPixels, m.HeightPixels);
            }
        }

        static List<Node> ActivityNodes(Activity a)
        {
            var list = new List<Node>();
            var content = (ViewGroup)a.Window.FindViewById(Android.Resource.Id.Content);
            for (int i = 0; i < content.ChildCount; i++) Native(content.GetChildAt(i), 1, list);
            return list;
        }

        static List<Node> DialogNodes(Dialog d)
        {
            var list = new List<Node>();
            if (d is AlertDialog a)
            {
                if (a.Message != null) list.Add(new Node { Depth = 1, Line = "message " + Q(a.Message), Texts = new[] { a.Message } });
                for (int i = 0; a.Items != null && i < a.Items.Count; i++)
                    list.Add(new Node { Target = new ItemTarget { Dialog = a, Index = i }, Depth = 1, Line = "item " + Q(a.Items[i]) + (i == a.CheckedItem ? " checked" : ""), Texts = new[] { a.Items[i] } });
                Native(a.View, 1, list);
                foreach (var type in new[] { DialogButtonType.Positive, DialogButtonType.Negative, DialogButtonType.Neutral })
                    Native(a.GetButton(type), 1, list);
            }
            var content = (ViewGroup)d.Window.FindViewById(Android.Resource.Id.Content);
            for (int i = 0; i < content.ChildCount; i++) Native(content.GetChildAt(i), 1, list);
            return list;
        }

        // ---- native views ----

        static void Native(AView v, int depth, List<Node> list)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            // A drawer (a DrawerLayout child with a layout_gravity) shows only while it is open.
            if (v.Parent is AndroidX.DrawerLayout.Widget.DrawerLayout drawers && v.Attributes?.GetAttributeValue(null, "layout_gravity") != null && !drawers.IsDrawerOpen(v)) return;
            if (v is IVisualElementRenderer r && r.Element != null)
            {
                Forms(r.Element, depth, list);
                return;
            }
            var n = new Node { Target = v, Depth = depth, Line = Describe(v), Id = IdName(v), Texts = Texts(v) };
            list.Add(n);
            if (n.Line != null) depth++;
            if (v is NavigationBarView bar)
            {
                for (int i = 0; i < bar.Menu.Size(); i++)
                {
                    var item = bar.Menu.GetItem(i);
                    var title = item.TitleFormatted?.ToString();
                    if (!item.IsVisible) continue;
                    list.Add(new Node { Target = new MenuTarget { Bar = bar, Item = item }, Depth = depth, Line = "item " + Q(title) + (item.IsChecked ? " checked" : ""), Id = ResourceIdName(item.ItemId), Texts = new[] { title } });
                    // What the app adds to a tab's view (a badge).
                    if ((bar.ChildCount > 0 ? bar.GetChildAt(0) : null) is ViewGroup menuView && menuView.GetChildAt(i) is ViewGroup itemView)
                        for (int c = 0; c < itemView.ChildCount; c++) Native(itemView.GetChildAt(c), depth + 1, list);
                }
                return;
            }
            if (v is Android.Webkit.WebView w) WebNodes(w, depth, list);
            if (v is ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++) Native(g.GetChildAt(i), depth, list);
        }

        // A loaded page's links, buttons and text (headings, paragraphs, list items of plain text): a link's
        // tap goes to its address (resolved against the page's base), a button's posts the message its
        // onclick gives to window.postMessage.
        static void WebNodes(Android.Webkit.WebView w, int depth, List<Node> list)
        {
            if (w.LoadedData == null) return;
            foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(w.LoadedData,
                @"<a\s[^>]*href=""([^""]*)""[^>]*>(.*?)</a>|<button\s[^>]*onclick='[^']*postMessage\((\{.*?\})\s*,[^']*'[^>]*>(.*?)</button>|<(h[1-6]|p|li)>([^<]+)</\5>", System.Text.RegularExpressions.RegexOptions.Singleline))
            {
                if (m.Groups[6].Success) { list.Add(new Node { Depth = depth, Line = "text " + Q(System.Net.WebUtility.HtmlDecode(m.Groups[6].Value).Trim()) }); continue; }
                var link = m.Groups[1].Success;
                var text = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(link ? m.Groups[2].Value : m.Groups[4].Value, "<[^>]*>", "")).Trim();
                var href = System.Net.WebUtility.HtmlDecode(m.Groups[1].Value);
                if (link && Uri.TryCreate(w.Url, UriKind.Absolute, out var page) && !href.Contains(':')) href = new Uri(page, href).ToString();
                list.Add(new Node { Target = new WebTarget { View = w, Href = link ? href : null, Message = link ? null : System.Net.WebUtility.HtmlDecode(m.Groups[3].Value) },
                    Depth = depth, Line = (link ? "link " : "button ") + Q(text), Texts = new[] { text } });
            }
        }

        static string IdName(AView v) => v.IdName ?? ResourceIdName(v.Id);

        // The app's ids by their names, the framework's as android:name (android:edit); generated ones have none.
        static string ResourceIdName(int id) =>
            (uint)id >> 24 is 0x7f or 0x01 && Android.Content.Res.Resources.TryGetName(id, out var kind, out var name) && kind == "Id" ? ((uint)id >> 24 == 0x01 ? "android:" + name.ToLowerInvariant() : name) : null;

        static string[] Texts(AView v) => v switch
        {
            TextView t => new[] { t.Text, t.Hint, t.ContentDescription },
            _ => new[] { v.ContentDescription },
        };

        static string Describe(AView v)
        {
            var parts = new List<string>();
            if (IdName(v) is string id) parts.Add("#" + id);
            switch (v)
            {
                case EditText e:
                    parts.Add(Q(e.Text));
                    if (!string.IsNullOrEmpty(e.Hint)) parts.Add("hint=" + Q(e.Hint));
                    break;
                case TextView t when t.Text.Length > 0: parts.Add(Q(t.Text)); break;
                case Android.Webkit.WebView w:
                    parts.Add("url=" + (w.Url ?? "(none)"));
                    // What the app passed with the page: the headers of its last load and the cookies the page gets.
                    if (w.LastHeaders?.Count > 0) parts.Add("headers=" + Q(string.Join("; ", w.LastHeaders.Select(h => h.Key + ": " + h.Value))));
                    if (w.Url != null && Android.Webkit.CookieManager.Instance.GetCookie(w.Url) is string cookies && cookies.Length > 0) parts.Add("cookies=" + Q(cookies));
                    break;
                case RecyclerView rv: parts.Add("rows=" + (rv.GetAdapter()?.ItemCount ?? 0)); break;
                case AbsListView lv: parts.Add("rows=" + lv.Count); break;
                case Spinner sp: parts.Add(Q(sp.SelectedItem?.ToString() ?? "")); break;
                case AndroidX.AppCompat.Widget.Toolbar tb when !string.IsNullOrEmpty(tb.Title): parts.Add(Q(tb.Title)); break;
            }
            if (!(v is TextView) && !string.IsNullOrEmpty(v.ContentDescription)) parts.Add("desc=" + Q(v.ContentDescription));
            if (v is ICheckable c && c.Checked) parts.Add("checked");
            if (!v.Enabled) parts.Add("disabled");
            if (v.Parent is RecyclerView || v.Parent is AdapterView) parts.Insert(0, "row " + ((ViewGroup)v.Parent).IndexOfChild(v));
            return parts.Count == 0 ? null : v.GetType().Name + " " + string.Join(" ", parts);
        }

        // ---- Xamarin.Forms elements ----

        static void Forms(F.Element e, int depth, List<Node> list)
        {
            if (e is F.VisualElement ve && !ve.IsVisible) return;
            var n = new Node { Target = e, Depth = depth, Line = Describe(e), Id = string.IsNullOrEmpty(e.AutomationId) ? e.StyleId : e.AutomationId, Texts = Texts(e) };
            list.Add(n);
            if (n.Line != null) depth++;
            foreach (var c in Children(e).ToList()) Forms(c, depth, list);
        }

        static IEnumerable<F.Element> Children(F.Element e) => e switch
        {
            F.ItemsView iv => Items(iv, iv.ItemsSource, iv.ItemTemplate, (iv as F.GroupableItemsView)?.IsGrouped == true ? (iv as F.GroupableItemsView).GroupHeaderTemplate : null,
                (iv as F.GroupableItemsView)?.IsGrouped == true, iv.EmptyView),
            F.ListView lv => Items(lv, lv.ItemsSource, lv.ItemTemplate, lv.GroupHeaderTemplate, lv.IsGroupingEnabled, null),
            F.ViewCell cell => cell.View == null ? Enumerable.Empty<F.Element>() : new F.Element[] { cell.View },
            F.NavigationPage np => np.CurrentPage == null ? Enumerable.Empty<F.Element>() : new F.Element[] { np.CurrentPage },
            F.TabbedPage tp => tp.CurrentPage == null ? Enumerable.Empty<F.Element>() : new F.Element[] { tp.CurrentPage },
            _ => ((F.IElementController)e).LogicalChildren,
        };

        // A list's rows as its templates make them for the items bound now (made once an item, kept for the next print and tap).
        static IEnumerable<F.Element> Items(F.Element list, IEnumerable source, F.DataTemplate template, F.DataTemplate header, bool grouped, object empty)
        {
            var rows = new List<F.Element>();
            foreach (var item in source ?? Array.Empty<object>())
            {
                if (grouped && item is IEnumerable group)
                {
                    if (header != null) rows.Add(Make(list, header, item, Tuple.Create("group", item)));
                    foreach (var sub in group) rows.Add(Make(list, template, sub, sub));
                }
                else rows.Add(Make(list, template, item, item));
            }
            if (rows.Count == 0 && empty is F.View emptyView) rows.Add(emptyView);
            else if (rows.Count == 0 && empty is string emptyText) rows.Add(Make(list, null, emptyText, Tuple.Create("empty", emptyText)));
            return rows;
        }

        static F.Element Make(F.Element list, F.DataTemplate template, object item, object key)
        {
            var rows = made.GetOrCreateValue(list);
            key ??= typeof(DBNull);
            if (rows.TryGetValue(key, out var row)) return row;
            if (template is F.DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
            row = template?.CreateContent() as F.Element ?? (list is F.ListView ? new F.TextCell { Text = item?.ToString() } : new F.Label { Text = item?.ToString() });
            row.BindingContext = item;
            row.Parent = list;
            return rows[key] = row;
        }

        static int Count(IEnumerable source) => source?.Cast<object>().Count() ?? 0;

        static string[] Texts(F.Element e) => e switch
        {
            F.Label l => new[] { l.Text ?? l.FormattedText?.ToString() },
            F.Button b => new[] { b.Text },
            F.Entry en => new[] { en.Text, en.Placeholder },
            F.Editor ed => new[] { ed.Text, ed.Placeholder },
            F.SearchBar sb => new[] { sb.Text, sb.Placeholder },
            F.TextCell tc => new[] { tc.Text, tc.Detail },
            F.Page p => new[] { p.Title },
            _ => Array.Empty<string>(),
        };

        static string Describe(F.Element e)
        {
            var parts = new List<string>();
            var id = string.IsNullOrEmpty(e.AutomationId) ? e.StyleId : e.AutomationId;
            if (!string.IsNullOrEmpty(id)) parts.Add("#" + id);
            switch (e)
            {
                case F.Label l when !string.IsNullOrEmpty(l.Text ?? l.FormattedText?.ToString()): parts.Add(Q(l.Text ?? l.FormattedText.ToString())); break;
                case F.Button b when !string.IsNullOrEmpty(b.Text): parts.Add(Q(b.Text)); break;
                case F.Entry en: parts.Add(Q(en.Text ?? "")); if (!string.IsNullOrEmpty(en.Placeholder)) parts.Add("placeholder=" + Q(en.Placeholder)); break;
                case F.Editor ed: parts.Add(Q(ed.Text ?? "")); if (!string.IsNullOrEmpty(ed.Placeholder)) parts.Add("placeholder=" + Q(ed.Placeholder)); break;
                case F.SearchBar sb: parts.Add(Q(sb.Text ?? "")); if (!string.IsNullOrEmpty(sb.Placeholder)) parts.Add("placeholder=" + Q(sb.Placeholder)); break;
                case F.CheckBox cb when cb.IsChecked: parts.Add("checked"); break;
                case F.Switch sw when sw.IsToggled: parts.Add("checked"); break;
                case F.RadioButton rb: parts.Add(Q(rb.Content?.ToString() ?? "")); if (rb.IsChecked) parts.Add("checked"); break;
                // The chosen item as the picker shows it (its ItemDisplayBinding's property).
                case F.Picker pk: parts.Add(Q((pk.ItemDisplayBinding is F.Binding db && pk.SelectedItem != null ? pk.SelectedItem.GetType().GetProperty(db.Path)?.GetValue(pk.SelectedItem) : pk.SelectedItem)?.ToString() ?? pk.Title ?? "")); break;
                case F.WebView w: parts.Add("url=" + ((w.Source as F.UrlWebViewSource)?.Url ?? (w.Source is F.HtmlWebViewSource ? "(html)" : "(none)"))); break;
                case F.TextCell tc: parts.Add(Q(tc.Text ?? "")); if (!string.IsNullOrEmpty(tc.Detail)) parts.Add(Q(tc.Detail)); break;
                case F.ItemsView iv: parts.Add("items=" + Count(iv.ItemsSource)); break;
                case F.ListView lv: parts.Add("items=" + Count(lv.ItemsSource)); break;
                case F.Page p: if (!string.IsNullOrEmpty(p.Title)) parts.Add(Q(p.Title)); return e.GetType().Name + (parts.Count > 0 ? " " + string.Join(" ", parts) : "");
            }
            if (e is F.VisualElement v && !v.IsEnabled) parts.Add("disabled");
            return parts.Count == 0 ? null : e.GetType().Name + " " + string.Join(" ", parts);
        }

        // ---- input ----

        // The dialogs first (the top one first), then the activity; a view's id before any shown text.
        static object Find(string name, Func<object, bool> prefer = null)
        {
            var nodes = Showing().AsEnumerable().Reverse().SelectMany(DialogNodes).ToList();
            if (Program.Top != null) nodes.AddRange(ActivityNodes(Program.Top));
            var hits = nodes.Where(n => n.Target != null && n.Id == name)
                .Concat(nodes.Where(n => n.Target != null && n.Texts != null && n.Texts.Any(t => t != null && string.Equals(t.Trim(), name, StringComparison.OrdinalIgnoreCase))))
                // A view with no id and no text (a list built in code) is named by its type.
                .Concat(nodes.Where(n => n.Target != null && n.Line != null && n.Line.Split(' ')[0] == name))
                .Select(n => n.Target).ToList();
            var hit = hits.FirstOrDefault(t => prefer?.Invoke(t) == true) ?? hits.FirstOrDefault();
            return hit ?? throw new HostError("nothing on the screen is named or shows \"" + name + "\"");
        }

        public static void Tap(string name)
        {
            // An address (absolute, or from / on the page's server), where a page is shown: the page's
            // link to it is followed, as a tap on that link would.
            if ((Uri.IsWellFormedUriString(name, UriKind.Absolute) || name.StartsWith("/")) && Program.Top != null
                && ActivityNodes(Program.Top).Select(n => n.Target).OfType<Android.Webkit.WebView>().LastOrDefault() is Android.Webkit.WebView page)
            {
                page.NavigateTo(Uri.TryCreate(page.Url, UriKind.Absolute, out var shown) ? new Uri(shown, name).ToString() : name);
                return;
            }
            switch (Find(name))
            {
                case MenuTarget m: m.Bar.Select(m.Item); break;
                case ItemTarget i: i.Dialog.ClickItem(i.Index); break;
                case WebTarget t when t.Href != null: t.View.NavigateTo(t.Href); break;
                case WebTarget t: t.View.PostMessage(t.Message); break;
                case AView v: TapView(v, name); break;
                case F.Element e: TapForms(e, name); break;
            }
        }

        // A long press on a view (for a Forms element, on what its renderer shows): the first view in it,
        // or else the nearest around it, that answers one takes it.
        public static void Press(string name)
        {
            var target = Find(name);
            var v = target as AView ?? (target is F.VisualElement e ? (Platform.GetRenderer(e) ?? Platform.CreateRendererWithContext(e, Program.Top)).View : null);
            IEnumerable<AView> inside(AView x) => new[] { x }.Concat(x is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => inside(g.GetChildAt(i))) : new AView[0]);
            for (var x = v; x != null; x = x.Parent as AView)
                if (inside(x).Any(y => y.LongClickable && y.PerformLongClick())) return;
            throw new HostError("nothing answers a long press on " + name);
        }

        static void TapView(AView v, string name)
        {
            if (!v.Enabled) throw new HostError(name + " is disabled");
            for (var x = v; x != null && !(x is IVisualElementRenderer); x = x.Parent as AView)
            {
                if (x is CompoundButton button) { button.PerformClick(); return; }
                if (x.PerformClick()) return;
            }
            long now = Android.OS.SystemClock.UptimeMillis();
            bool down = v.DispatchTouchEvent(MotionEvent.Obtain(now, now, MotionEventActions.Down, 1, 1, 0));
            if (!(v.DispatchTouchEvent(MotionEvent.Obtain(now, now, MotionEventActions.Up, 1, 1, 0)) | down) && !v.RequestFocus())
                throw new HostError("nothing answers a tap on " + name);
        }

        static void TapForms(F.Element e, string name)
        {
            // An input-transparent view lets the tap through to the view beneath it in its grid cell.
            if (e is F.View v && v.InputTransparent && v.Parent is F.Grid grid
                && grid.Children.TakeWhile(c => c != v).LastOrDefault(c => F.Grid.GetColumn(c) == F.Grid.GetColumn(v) && F.Grid.GetRow(c) == F.Grid.GetRow(v)) is F.View beneath)
                e = beneath;
            for (var x = e; x != null; x = x.Parent)
            {
                if (x is F.VisualElement ve && !ve.IsEnabled) throw new HostError(name + " is disabled");
                switch (x)
                {
                    case F.Button b: b.SendClicked(); return;
                    case F.ImageButton ib: ib.SendClicked(); return;
                    case F.CheckBox cb: cb.IsChecked = !cb.IsChecked; return;
                    case F.Switch sw: sw.IsToggled = !sw.IsToggled; return;
                    case F.RadioButton rb: rb.IsChecked = true; return;
                }
                if (x is F.View view && view.GestureRecognizers.OfType<F.TapGestureRecognizer>().FirstOrDefault() is F.TapGestureRecognizer tap)
                {
                    tap.SendTapped(view);
                    return;
                }
                if (x.Parent is F.SelectableItemsView list && list.SelectionMode != F.SelectionMode.None)
                {
                    if (list.SelectionMode == F.SelectionMode.Single) list.SelectedItem = x.BindingContext;
                    else list.SelectedItems.Add(x.BindingContext);
                    return;
                }
                if (x is F.Cell cell && x.Parent is F.ListView lv)
                {
                    lv.NotifyRowTapped(lv.ItemsSource.Cast<object>().ToList().IndexOf(cell.BindingContext), cell);
                    return;
                }
            }
            throw new HostError("nothing answers a tap on " + name);
        }

        static bool Editable(object t) => t is EditText || t is F.InputView;

        public static void Type(string name, string text)
        {
            switch (Find(name, Editable))
            {
                case TextView t:
                    t.RequestFocus();
                    t.Text = text;
                    (t as EditText)?.SetSelection(text.Length);
                    break;
                case F.Entry en: en.Text = text; break;
                case F.Editor ed: ed.Text = text; break;
                case F.SearchBar sb: sb.Text = text; break;
                // A picker takes the item it shows as the text, as a choice in its list would.
                case F.Picker pk: pk.SelectedIndex = Enumerable.Range(0, pk.Items.Count).FirstOrDefault(i => pk.Items[i] == text, -1); break;
                default: throw new HostError(name + " takes no text");
            }
        }

        public static void Enter(string name)
        {
            switch (Find(name, Editable))
            {
                case TextView t:
                    var action = (ImeAction)((int)t.ImeOptions & (int)ImeAction.ImeMaskAction);
                    if (!t.OnEditorAction(action == ImeAction.Unspecified ? ImeAction.Done : action))
                    {
                        t.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Enter));
                        t.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Enter));
                    }
                    break;
                case F.Entry en: en.SendCompleted(); break;
                case F.Editor ed: ed.SendCompleted(); break;
                case F.SearchBar sb: sb.OnSearchButtonPressed(); break;
                default: throw new HostError(name + " has no keyboard");
            }
        }

        public static void Scroll(string name)
        {
            switch (Find(name, t => t is RecyclerView || t is AbsListView || t is ScrollView || t is AndroidX.Core.Widget.NestedScrollView || t is F.ItemsView || t is F.ScrollView))
            {
                case RecyclerView rv: if (rv.GetAdapter()?.ItemCount > 0) rv.ScrollToPosition(rv.GetAdapter().ItemCount - 1); break;
                case AbsListView lv: if (lv.Count > 0) lv.SmoothScrollToPosition(lv.Count - 1); break;
                case ScrollView sv: sv.FullScroll(FocusSearchDirection.Down); break;
                case AndroidX.Core.Widget.NestedScrollView nsv: nsv.FullScroll(FocusSearchDirection.Down); break;
                case F.ItemsView iv:
                    var last = Count(iv.ItemsSource) - 1;
                    iv.SendScrolled(new F.ItemsViewScrolledEventArgs { FirstVisibleItemIndex = Math.Max(0, last), CenterItemIndex = Math.Max(0, last), LastVisibleItemIndex = last, VerticalDelta = 1, VerticalOffset = 1 });
                    if (iv.RemainingItemsThreshold >= 0) iv.SendRemainingItemsThresholdReached();
                    break;
                case F.ScrollView fsv: ((F.IScrollViewController)fsv).SetScrolledPosition(0, Math.Max(1, fsv.ContentSize.Height - fsv.Height)); break;
                default: throw new HostError(name + " does not scroll");
            }
        }

        // A list row swiped off to the left, as to delete it, where the list's touch helper takes swipes.
        public static void Swipe(string name)
        {
            for (var v = Find(name) as AView; v != null; v = v.Parent as AView)
                if (v.Parent is RecyclerView rv && rv.GetChildViewHolder(v) is RecyclerView.ViewHolder holder)
                {
                    var helper = Enumerable.Range(0, rv.ItemDecorationCount).Select(rv.GetItemDecorationAt).OfType<ItemTouchHelper>().FirstOrDefault();
                    (helper ?? throw new HostError("the list of " + name + " takes no swipe")).Swipe(holder, ItemTouchHelper.Left);
                    return;
                }
            throw new HostError(name + " is not a row of a list");
        }

        public static void Back()
        {
            var d = Showing().LastOrDefault();
            if (d != null)
            {
                d.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
                d.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
                return;
            }
            var a = Program.Top ?? throw new HostError("no activity to go back from");
            a.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, Keycode.Back));
            a.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
        }

        internal static string Describe(Intent i)
        {
            var s = new StringBuilder((i.Action ?? "(no action)").Replace("android.intent.action.", ""));
            if (i.Data != null) s.Append(' ').Append(i.Data);
            if (i.Type != null) s.Append(" type=").Append(i.Type);
            foreach (var key in new[] { Intent.ExtraSubject, Intent.ExtraText })
                if (i.GetStringExtra(key) is string v) s.Append(' ').Append(key.Substring(key.LastIndexOf('.') + 1).ToLowerInvariant()).Append('=').Append(Q(v));
            if (i.Extras?.Get("android.intent.extra.INTENT") is Intent target) s.Append(" [").Append(Describe(target)).Append(']');
            return s.ToString();
        }

        static string Q(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
    }
}

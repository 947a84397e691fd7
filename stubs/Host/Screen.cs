// Stand-in for the phone (device) and MAUI's renderer: reads the screen as text and finds what a
// person would touch. Lists (CollectionView, ListView, any view with ItemsSource + ItemTemplate,
// such as the SfListView stand-in) are never realized headless, so their rows are made here from
// ItemTemplate (DataTemplateSelector too) with BindingContext = item and Parent = the list.
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace Host;

public sealed partial class Phone
{
    record Row(object Item, Element View, bool Header);

    readonly ConditionalWeakTable<Element, Dictionary<object, Element>> rowCache = new();
    static readonly MethodInfo sendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);
    static readonly MethodInfo getContext = typeof(BindableObject).GetMethod("GetContext", BindingFlags.Instance | BindingFlags.NonPublic);

    // ---- reading the tree ----

    static bool Visible(Element e) => e is not VisualElement v || v.IsVisible;

    static object Get(object o, string name)
    {
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is PropertyInfo p && p.GetIndexParameters().Length == 0)
                return p.GetValue(o);
        return null;
    }

    static bool IsList(Element e) => e is VisualElement && e is not Picker && HasProp(e, "ItemsSource") && HasProp(e, "ItemTemplate");
    static bool HasProp(object o, string name) => o.GetType().GetProperties().Any(p => p.Name == name);

    IEnumerable<Element> Children(Element e)
    {
        if (IsList(e)) return Rows(e).Select(r => r.View);
        if (e is ViewCell vc) return vc.View != null ? new Element[] { vc.View } : Array.Empty<Element>();
        return ((IVisualTreeElement)e).GetVisualChildren().OfType<Element>();
    }

    /// <summary>Every visible element under e, in reading order, rows of lists included.</summary>
    IEnumerable<Element> Walk(Element e)
    {
        if (e == null || !Visible(e)) yield break;
        yield return e;
        foreach (var c in Children(e).ToList())
            foreach (var d in Walk(c)) yield return d;
    }

    /// <summary>
    /// Rows are made from the item template for every item at once, and kept per item by reference
    /// between calls. MAUI's CollectionView and ListView handlers create row views only as they
    /// come into view.
    /// </summary>
    List<Row> Rows(Element list)
    {
        var rows = new List<Row>();
        if (Get(list, "ItemsSource") is not IEnumerable source) return rows;
        var old = rowCache.GetValue(list, _ => new(ReferenceEqualityComparer.Instance));
        var made = new Dictionary<object, Element>(ReferenceEqualityComparer.Instance);
        var grouped = Get(list, "IsGrouped") is true || Get(list, "IsGroupingEnabled") is true;
        foreach (var item in source.Cast<object>().ToList())
        {
            if (grouped && item is IEnumerable group && item is not string)
            {
                if (Get(list, "GroupHeaderTemplate") is DataTemplate header)
                    rows.Add(new Row(item, Make(list, item, header, old, made), true));
                foreach (var child in group) rows.Add(new Row(child, Make(list, child, Get(list, "ItemTemplate") as DataTemplate, old, made), false));
            }
            else rows.Add(new Row(item, Make(list, item, Get(list, "ItemTemplate") as DataTemplate, old, made), false));
        }
        rowCache.AddOrUpdate(list, made);
        return rows;
    }

    static Element Make(Element list, object item, DataTemplate template, Dictionary<object, Element> old, Dictionary<object, Element> made)
    {
        if (item != null && (old.TryGetValue(item, out var view) || made.TryGetValue(item, out view)))
        {
            made[item] = view;
            return view;
        }
        if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, list);
        view = template?.CreateContent() as Element ?? new Label { Text = item?.ToString() };
        view.BindingContext = item;
        view.Parent = list;
        if (item != null) made[item] = view;
        return view;
    }

    static string Norm(string s) => (s ?? "").Trim();
    static bool Same(string a, string b) => a != null && string.Equals(Norm(a), Norm(b), StringComparison.OrdinalIgnoreCase);

    static string Tag(string name) => string.IsNullOrEmpty(name) ? "" : $" [{name}]";

    static string File(ImageSource s) => (s as FileImageSource)?.File ?? (s as UriImageSource)?.Uri?.ToString() ?? s?.ToString();
    static string Name(Button b) => !string.IsNullOrWhiteSpace(b.Text) ? Norm(b.Text) : b.AutomationId ?? b.StyleId ?? File(b.ImageSource) ?? (CommandName(b) is string c ? $"[{c}]" : null);
    static string Name(ImageButton b) => b.AutomationId ?? b.StyleId ?? File(b.Source);

    /// <summary>The command a button with neither text nor image is bound to: the end of its Command binding's path,
    /// else the property of its BindingContext that holds the command.</summary>
    static string CommandName(Button b)
    {
        var context = getContext.Invoke(b, new object[] { Button.CommandProperty });
        var bindings = context?.GetType().GetField("Bindings").GetValue(context);
        if (bindings?.GetType().GetMethod("GetValue", System.Type.EmptyTypes).Invoke(bindings, null) is Binding { Path: string path }) return path.Split('.').Last();
        return b.Command == null ? null : b.BindingContext?.GetType().GetProperties()
            .FirstOrDefault(p => typeof(ICommand).IsAssignableFrom(p.PropertyType) && ReferenceEquals(p.GetValue(b.BindingContext), b.Command))?.Name;
    }

    static string LabelText(Label l) => l.FormattedText != null ? l.FormattedText.ToString() : l.Text;

    /// <summary>The element's own line on the screen, or null if it shows no text of its own.</summary>
    static string Describe(Element e) => e switch
    {
        Label l => string.IsNullOrWhiteSpace(LabelText(l)) ? null : "label: " + Norm(LabelText(l)),
        Button b => "button: " + Name(b) + (b.IsEnabled ? "" : " (disabled)"),
        ImageButton ib => "image button: " + Name(ib) + (ib.IsEnabled ? "" : " (disabled)"),
        Entry en => "entry" + Tag(en.Placeholder ?? en.AutomationId ?? en.StyleId) + ": " + (en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text),
        Editor ed => "editor" + Tag(ed.Placeholder ?? ed.AutomationId ?? ed.StyleId) + ": " + ed.Text,
        SearchBar sb => "search" + Tag(sb.Placeholder ?? sb.AutomationId) + ": " + sb.Text,
        Picker p => "picker" + Tag(p.Title ?? p.AutomationId ?? p.StyleId) + $": {(p.SelectedIndex >= 0 && p.SelectedIndex < p.Items.Count ? p.Items[p.SelectedIndex] : "")} ({string.Join(", ", p.Items)})",
        DatePicker dp => "date" + Tag(dp.AutomationId ?? dp.StyleId) + $": {dp.Date:d}",
        TimePicker tp => "time" + Tag(tp.AutomationId ?? tp.StyleId) + $": {tp.Time}",
        Switch sw => "switch" + Tag(sw.AutomationId ?? sw.StyleId) + ": " + (sw.IsToggled ? "on" : "off"),
        CheckBox cb => "checkbox" + Tag(cb.AutomationId ?? cb.StyleId) + ": " + (cb.IsChecked ? "checked" : "unchecked"),
        RadioButton rb => $"radio: {rb.Content}" + (rb.IsChecked ? " (selected)" : ""),
        ActivityIndicator ai => ai.IsRunning ? "busy..." : null,
        WebView w => "web: " + (w.Source is UrlWebViewSource u ? u.Url : w.Source is HtmlWebViewSource ? "(html)" : ""),
        TextCell tc => "label: " + tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail),
        _ => null,
    };

    /// <summary>A row or tap area as one line: its texts joined, buttons in brackets.</summary>
    string Flat(Element e) => string.Join(" | ", Walk(e).Select(x => x switch
    {
        Label l => Norm(LabelText(l)),
        Button b => $"[{Name(b)}]",
        ImageButton ib => $"[{Name(ib)}]",
        TextCell tc => tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " / " + tc.Detail),
        _ => Describe(x),
    }).Where(s => !string.IsNullOrWhiteSpace(s)));

    static bool HasTap(Element e) => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    // ---- show ----

    void Show()
    {
        var root = Window?.Page;
        if (root == null) { Say("page: (none: the window has no page)"); return; }
        var main = Inner(root);
        var location = Shell.Current?.CurrentState?.Location?.ToString();
        Say($"page: {main?.GetType().Name} \"{main?.Title}\"" + (location != null ? $"  ({location})" : ""));
        if (root is Shell shell && main != null && Shell.GetTabBarIsVisible(main) && shell.CurrentItem?.Items.Count > 1)
            Say("  tabs: " + string.Join(" | ", shell.CurrentItem.Items.Select(t => (t == shell.CurrentItem.CurrentItem ? "*" : "") + t.Title)));
        ShowPage(main);
        foreach (var page in root.Navigation.ModalStack.Select(Inner).Concat(Popups))
        {
            Say($"popup: {page.GetType().Name} \"{page.Title}\"");
            ShowPage(page);
        }
        lock (dialogs) foreach (var d in dialogs) Say(DescribeDialog(d));
    }

    void ShowPage(Page page)
    {
        if (page == null) return;
        foreach (var t in page.ToolbarItems) Say("  toolbar: " + t.Text);
        ShowTree(page, "  ");
    }

    void ShowTree(Element e, string indent)
    {
        if (!Visible(e)) return;
        if (IsList(e))
        {
            var rows = Rows(e);
            var selected = Get(e, "SelectedItem");
            Say($"{indent}list ({rows.Count(r => !r.Header)} items):");
            foreach (var r in rows)
                Say($"{indent}  {(r.Header ? "#" : ReferenceEquals(r.Item, selected) && selected != null ? "*" : "-")} {Flat(r.View)}");
            if (rows.Count == 0 && Get(e, "EmptyView") is object empty) Say($"{indent}  (empty: {(empty is Element el ? Flat(el) : empty)})");
            return;
        }
        var line = Describe(e);
        if (HasTap(e) && e is not Label) line = "tap area: " + (e.AutomationId ?? Flat(e));
        else if (line != null && HasTap(e)) line += " [tap]";
        if (line != null) Say(indent + line);
        foreach (var c in Children(e).ToList()) ShowTree(c, indent);
    }

    // ---- acting ----

    static bool OwnMatch(Element e, string text) =>
        Same(e.AutomationId, text) || Same(e.StyleId, text) || e switch
        {
            Label l => Same(LabelText(l), text),
            Button b => Same(b.Text, text) || Same(File(b.ImageSource), text) || Same(Name(b), text) || Same(Name(b), $"[{Norm(text)}]"),
            ImageButton ib => Same(File(ib.Source), text),
            RadioButton rb => Same(rb.Content?.ToString(), text),
            _ => false,
        };

    bool TapMatch(Element e, string text) => e switch
    {
        CheckBox when InList(e) => OwnMatch(e, text) || Walk(e.Parent).OfType<Label>().Any(l => OwnMatch(l, text)),   // a list row's checkbox, by the text beside it
        Button or ImageButton or RadioButton or CheckBox or Switch => OwnMatch(e, text),
        _ when HasTap(e) => OwnMatch(e, text) || Walk(e).Any(c => OwnMatch(c, text)),
        _ => false,
    };

    static bool InList(Element e)
    {
        for (var p = e?.Parent; p != null; p = p.Parent) if (IsList(p)) return true;
        return false;
    }

    static bool IsUnder(Element e, Element ancestor)
    {
        for (var p = e?.Parent; p != null; p = p.Parent) if (p == ancestor) return true;
        return false;
    }

    void Tap(string text)
    {
        var top = Top();
        var numbered = System.Text.RegularExpressions.Regex.Match(text, @"^(.+)#(\d+)$");   // "Change#2": the second match
        var hit = numbered.Success ? Find(top, numbered.Groups[1].Value, int.Parse(numbered.Groups[2].Value)) ?? Find(top, text, 1) : Find(top, text, 1);
        switch (hit)
        {
            case VisualElement v when !v.IsEnabled: Say($"'{text}' is disabled"); return;
            // Only Clicked and the bound command run here. A real tap on a MAUI Button raises
            // Pressed and Released before Clicked.
            case Button or ImageButton: ((IButtonController)hit).SendClicked(); return;
            case RadioButton rb: rb.IsChecked = true; return;
            case CheckBox cb: cb.IsChecked = !cb.IsChecked; return;
            case Switch sw: sw.IsToggled = !sw.IsToggled; return;
            case View view: SendTaps(view); return;
        }
        if (top?.ToolbarItems.FirstOrDefault(t => Same(t.Text, text)) is ToolbarItem item) { ((IMenuItemController)item).Activate(); return; }
        if (Window.Page is Shell shell && shell.CurrentItem?.Items.FirstOrDefault(t => Same(t.Title, text)) is ShellSection tab)
        {
            shell.CurrentItem.CurrentItem = tab;
            return;
        }
        Say($"nothing to tap: '{text}'");
    }

    /// <summary>The nth thing in reading order that a tap on text touches (a deeper match inside one wins), or null.</summary>
    Element Find(Element top, string text, int nth)
    {
        Element hit = null;
        foreach (var e in Walk(top))
        {
            if (hit != null && !IsUnder(e, hit)) { if (--nth == 0) return hit; hit = null; }
            if (TapMatch(e, text)) hit = e;
        }
        return nth == 1 ? hit : null;
    }

    /// <summary>
    /// Every tap recognizer fires whatever its NumberOfTapsRequired, since on a device the platform
    /// counts the taps. The position function always gives Point.Zero, so
    /// TappedEventArgs.GetPosition reports the origin rather than where a finger would land.
    /// </summary>
    static void SendTaps(View view)
    {
        foreach (var g in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
            sendTapped.Invoke(g, new object[] { view, (Func<IElement, Point?>)(_ => Point.Zero) });
    }

    void Type(string rest)
    {
        var fields = Walk(Top()).OfType<InputView>().ToList();
        var top = Top();
        bool Matches(InputView f, string name) =>
            Same(f.AutomationId, name) || Same(f.StyleId, name) || Same(f.Placeholder, name) || Named(top, name) == f;
        var words = rest.Split(' ');
        if (rest.StartsWith('"') && rest.IndexOf('"', 1) is int q and > 0)
            words = new[] { rest[1..q] }.Concat(rest[(q + 1)..].Trim().Split(' ')).ToArray();
        for (var n = words.Length; n >= 1; n--)
        {
            var name = string.Join(' ', words[..n]);
            if (fields.FirstOrDefault(f => Matches(f, name)) is InputView field)
            {
                // The whole text is set at once, so TextChanged fires once with the full value
                // rather than once per keystroke as on a device. Completed is not raised, except
                // that a SearchBar gets its search key below.
                field.Text = string.Join(' ', words[n..]);
                if (field is SearchBar bar) ((ISearchBarController)bar).OnSearchButtonPressed();   // and the keyboard's search key
                return;
            }
        }
        Say($"no field for '{rest}' (fields: {string.Join(", ", fields.Select(f => f.Placeholder ?? f.AutomationId ?? f.StyleId))})");
    }

    static object Named(Element scope, string name)
    {
        try { return scope?.FindByName(name); } catch (InvalidOperationException) { return null; }   // page without a XAML namescope
    }

    void Pick(string text)
    {
        lock (dialogs)
            if (dialogs.LastOrDefault() is ActionSheetArguments sheet && (Answer(text, false))) return;
        var all = Walk(Top()).ToList();
        foreach (var p in all.OfType<Picker>())
            if (p.Items.FirstOrDefault(i => Same(i, text)) is string choice) { p.SelectedIndex = p.Items.IndexOf(choice); return; }
        foreach (var list in all.Where(IsList))
            foreach (var (row, index) in Rows(list).Where(r => !r.Header).Select((r, i) => (r, i)))
                if (Flat(row.View).Contains(Norm(text), StringComparison.OrdinalIgnoreCase)) { Select(list, row, index); return; }
        Say($"nothing to pick: '{text}'");
    }

    void Select(Element list, Row row, int index)
    {
        var item = row.Item;
        switch (list)
        {
            case SelectableItemsView sv when sv.SelectionMode == SelectionMode.Multiple: sv.SelectedItems.Add(item); break;
            case SelectableItemsView sv when sv.SelectionMode == SelectionMode.Single: sv.SelectedItem = item; break;
            case SelectableItemsView: break;
            case ListView lv:
                if (lv.SelectionMode != ListViewSelectionMode.None) lv.SelectedItem = item;
                var tapped = (Delegate)typeof(ListView).GetField("ItemTapped", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(lv);
                // The group passed is always null, even for a grouped ListView, where MAUI passes
                // the tapped item's group.
                tapped?.DynamicInvoke(lv, new ItemTappedEventArgs(null, item, index));
                break;
            default:
                var mode = Get(list, "SelectionMode")?.ToString();
                if (mode != null && mode != "None" && list.GetType().GetProperty("SelectedItem")?.CanWrite == true) list.GetType().GetProperty("SelectedItem").SetValue(list, item);
                break;
        }
        // lists that are not MAUI's own: their tap hook, else their TapCommand (a selectable list, as the SfListView
        // stand-in is, has run its TapCommand with its own arguments on the selection above)
        var hook = list.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name is "SendItemTapped" or "RaiseItemTapped" or "NotifyItemTapped" && m.GetParameters().Length == 1);
        if (hook != null) hook.Invoke(list, new[] { item });
        else if (list is not SelectableItemsView && Get(list, "TapCommand") is ICommand tap && tap.CanExecute(item)) tap.Execute(item);
        // a tap gesture on the row (or the first tappable part of it) is what a finger on the row fires
        if (Walk(row.View).OfType<View>().FirstOrDefault(HasTap) is View area) SendTaps(area);
    }

    void Answer(string text) { lock (dialogs) if (!Answer(text, true)) Say($"no open alert with a button '{text}'"); }

    bool Answer(string text, bool promptText)
    {
        for (var i = dialogs.Count - 1; i >= 0; i--)
        {
            var d = dialogs[i];
            bool done = d switch
            {
                AlertArguments a when Same(a.Accept, text) => Do(() => a.SetResult(true)),
                AlertArguments a when Same(a.Cancel, text) => Do(() => a.SetResult(false)),
                ActionSheetArguments s when s.Buttons.Append(s.Cancel).Append(s.Destruction).FirstOrDefault(b => Same(b, text)) is string b => Do(() => s.SetResult(b)),
                PromptArguments p when Same(p.Cancel, text) => Do(() => p.SetResult(null)),
                PromptArguments p when Same(p.Accept, text) => Do(() => p.SetResult(p.InitialValue ?? "")),
                PromptArguments p when promptText => Do(() => p.SetResult(text)),
                _ => false,
            };
            if (done) { dialogs.RemoveAt(i); return true; }
        }
        return false;
    }

    static bool Do(Action a) { a(); return true; }
}

// Stand-in for Xamarin.Forms' Android platform: the renderer's text screen. It shows the page on
// top (title, then each visible label, button, entry, switch, slider, picker, web view and list row, numbered),
// sends Appearing/Disappearing as pages come and go, shows a web view's document as its text
// (the app's files under file:///android_asset/ are read from the assets folder beside the
// program, as Android reads them from the APK's assets), and passes on what a person types:
// `tap N`, `type N text`, `back`, or the answer to a shown alert; `photo PATH` and `file PATH` hand
// in the photo and the file the person picks next (the camera/gallery and the file picker);
// `open N` opens a printed notification; `offline` and `online` take the phone's connection away
// and give it back (Plugin.Connectivity); `pull` pulls the page's list down to refresh it.
// No logic of the app lives here.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Shows the application's current pages as numbered text lines and turns typed commands into
    /// taps, text input and platform events. Render rebuilds the target list on every call, so a
    /// number typed into TypeNow refers to the lines from the last Render; Refresh prints only when
    /// the joined text changes. After Attach, alerts, action sheets and prompts sent through
    /// MessagingCenter are queued and take over the screen one at a time until answered, unless the
    /// browser page is in front. Walk goes down the logical tree, and Group gathers label texts
    /// into one numbered line through _collect. Lines, Type and WaitFor hand their work to the main
    /// loop when called from another thread.
    /// </summary>
    public sealed class Screen
    {
        private sealed class Target
        {
            public string Text;
            public Action Tap;
            public Action<string> Type;
        }

        private static readonly MethodInfo CellTapped = typeof(Cell).GetMethod("OnTapped", BindingFlags.Instance | BindingFlags.NonPublic);
        private readonly List<object> _dialogs = new List<object>();
        private readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> _rows = new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        private readonly ConditionalWeakTable<WebView, Tuple<WebViewSource, string>> _documents = new ConditionalWeakTable<WebView, Tuple<WebViewSource, string>>();
        private List<Target> _targets = new List<Target>();
        private List<Page> _shown = new List<Page>();
        private Page _top;
        private List<string> _collect;
        private string _printed;
        private bool _attached;

        public static Screen Current { get; } = new Screen();

        /// <summary>Pages drawn above all others, the last on top (the popup stack).</summary>
        public static Func<IEnumerable<Page>> ExtraPages { get; set; }

        /// <summary>What `back` does; LoadApplication sets the activity's OnBackPressed.</summary>
        public static Action BackButton { get; set; }

        /// <summary>Where the screen prints; null prints nothing.</summary>
        public TextWriter Output { get; set; } = Console.Out;
        public double Width { get; set; } = 360;
        public double Height { get; set; } = 640;

        /// <summary>What the screen shows now: the title line, then "N. text" lines.</summary>
        public IReadOnlyList<string> Lines =>
            MainLoop.IsMainThread ? Render() : MainLoop.InvokeAsync<IReadOnlyList<string>>(Render).GetAwaiter().GetResult();

        /// <summary>Passes on a typed line, as a person at the terminal does (at once on the main loop).</summary>
        public Task Type(string line)
        {
            if (!MainLoop.IsMainThread) return MainLoop.InvokeAsync(() => TypeNow(line));
            TypeNow(line);
            return Task.CompletedTask;
        }

        /// <summary>Waits until a line contains <paramref name="text"/>; returns its number (0: an unnumbered line).</summary>
        public async Task<int> WaitFor(string text, int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                var lines = await MainLoop.InvokeAsync<IReadOnlyList<string>>(Render).ConfigureAwait(false);
                var line = lines.FirstOrDefault(l => l.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
                if (line != null)
                {
                    var number = Regex.Match(line, @"^(\d+)\. ");
                    return number.Success ? int.Parse(number.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
                }
                if (clock.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException($"'{text}' is not on the screen:\n" + string.Join("\n", lines));
                await Task.Delay(50).ConfigureAwait(false);
            }
        }

        internal void Attach()
        {
            if (_attached) return;
            _attached = true;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => Show(p, a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => Show(p, a));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) => Show(p, a));
        }

        /// <summary>As the platform, shows only the dialogs of pages that are on it: in the main
        /// page's tree, the modal stack or the popup stack; a page gone from the screen asks in vain.</summary>
        private void Show(Page sender, object dialog) => MainLoop.Post(() =>
        {
            if (OnPlatform(sender)) _dialogs.Add(dialog);
            else Note($"dialog of {sender?.GetType().Name}, which is not on the screen: not shown");
        });

        private static bool OnPlatform(Page page)
        {
            Element root = page;
            while (root?.Parent != null) root = root.Parent;
            if (root is Application) return true;
            if (Application.Current?.NavigationProxy.ModalStack.Contains(root) == true) return true;
            try { return ExtraPages?.Invoke()?.Contains(root) == true; }
            catch (Exception) { return false; }
        }

        internal void Note(string text) => Output?.WriteLine("! " + text);

        /// <summary>After each turn of the main loop: prints the screen if it changed.</summary>
        internal void Refresh()
        {
            var text = string.Join(Environment.NewLine, Render());
            if (text == _printed) return;
            _printed = text;
            Output?.WriteLine();
            Output?.WriteLine(text);
            Output?.Flush();
        }

        internal void TypeNow(string line)
        {
            line = line?.Trim() ?? "";
            var m = Regex.Match(line, @"^(?:(tap|type)\s+)?(\d+)(?:\s(.*))?$");
            int n = m.Success ? int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) : 0;
            if (line.Length == 0) return;
            if (_dialogs.Count > 0 && Browser.Page == null) Answer(line);
            else if (line.StartsWith("open ", StringComparison.Ordinal) && int.TryParse(line.Substring(5), out var posted))
                global::Android.App.NotificationManager.Current.Open(posted);
            else if (line.StartsWith("photo ", StringComparison.Ordinal)) Plugin.Media.CrossMedia.NextPhotoPath = line.Substring(6).Trim();
            else if (line.StartsWith("file ", StringComparison.Ordinal)) Xamarin.Essentials.FilePicker.NextPickedPaths = new[] { line.Substring(5).Trim() };
            else if (line == "offline" || line == "online") Plugin.Connectivity.CrossConnectivity.Current.IsConnected = line == "online";
            else if (line == "pull") Pull(_top);
            else if (line == "back") (Browser.Page != null ? Browser.Close : BackButton ?? (() => SendBackButtonPressed()))();
            else if (!m.Success) Note("type: tap N | type N text | back | photo PATH | file PATH | open N | offline | online | pull");
            else if (n < 1 || n > _targets.Count) Note("no line " + n);
            else if (m.Groups[1].Value == "type") (_targets[n - 1].Type ?? (t => Note(n + " takes no text")))(m.Groups[3].Value);
            else (_targets[n - 1].Tap ?? (() => Note(n + " cannot be tapped")))();
        }

        /// <summary>The platform's back handling: the top modal page, else the main page's chain.</summary>
        public bool SendBackButtonPressed()
        {
            var app = Application.Current;
            var modals = app?.NavigationProxy.ModalStack;
            if (modals == null || modals.Count == 0) return app?.MainPage?.SendBackButtonPressed() ?? false;
            if (!modals[modals.Count - 1].SendBackButtonPressed()) app.NavigationProxy.PopModalAsync();
            return true;
        }

        private List<string> Render()
        {
            _targets = new List<Target>();
            var lines = new List<string>();
            // The browser is another app: it stands in front of the app's dialogs.
            if (_dialogs.Count > 0 && Browser.Page == null) return RenderDialog(_dialogs[0], lines);
            for (int i = 0; i < 5; i++)
            {
                // The browser is another activity: while it is in front, the app's pages have disappeared.
                var chain = Browser.Page == null ? Chain(Application.Current) : new List<Page>();
                if (chain.SequenceEqual(_shown)) break;
                foreach (var gone in Enumerable.Reverse(_shown).Where(p => !chain.Contains(p)).ToList()) gone.SendDisappearing();
                var before = _shown;
                _shown = chain;
                foreach (var page in chain) page.IsPlatformEnabled = true;
                foreach (var come in chain.Where(p => !before.Contains(p))) come.SendAppearing();
            }
            Page popup = null;
            try { popup = Browser.Page ?? ExtraPages?.Invoke()?.LastOrDefault(); }
            catch (Exception e) { Note("popup pages: " + e.Message); }
            var pages = popup != null ? new List<Page> { popup } : _shown;
            var top = _top = pages.LastOrDefault();
            if (top == null)
            {
                lines.Add("=== (no page) ===");
                return lines;
            }
            foreach (var page in pages)
            {
                page.IsPlatformEnabled = true;
                if (page.Width == Width && page.Height == Height) continue;
                try { page.Layout(new Rectangle(0, 0, Width, Height)); }
                catch (Exception e) { Note($"layout of {page.GetType().Name}: {e.Message}"); }
            }
            var title = string.IsNullOrEmpty(top.Title) ? "(" + top.GetType().Name + ")" : Flat(top.Title);
            lines.Add("=== " + title + (top.IsBusy ? " (busy)" : "") + " ===");
            foreach (var item in pages.SelectMany(p => p.ToolbarItems).ToList())
                Add("[toolbar] " + (item.Text ?? item.IconImageSource?.ToString()) + Off(item.IsEnabled), () => ((IMenuItemController)item).Activate());
            foreach (var child in ((IElementController)top).LogicalChildren.ToList()) Walk(child);
            foreach (var tabs in pages.OfType<TabbedPage>())
                foreach (var tab in tabs.Children.ToList())
                    Add("[tab] " + Flat(tab.Title) + (tab == tabs.CurrentPage ? " *" : ""), () => tabs.CurrentPage = tab);
            return Numbered(lines);
        }

        private List<string> Numbered(List<string> lines)
        {
            for (int i = 0; i < _targets.Count; i++) lines.Add($"{i + 1}. {_targets[i].Text}");
            return lines;
        }

        /// <summary>The pages shown, outermost first: the top modal page or the main page, then
        /// each container's current page.</summary>
        private static List<Page> Chain(Application app)
        {
            var chain = new List<Page>();
            var modals = app?.NavigationProxy.ModalStack;
            var page = modals?.Count > 0 ? modals[modals.Count - 1] : app?.MainPage;
            while (page != null && !chain.Contains(page))
            {
                chain.Add(page);
                page = page is FlyoutPage f ? (f.IsPresented ? f.Flyout : f.Detail) : (page as IPageContainer<Page>)?.CurrentPage;
            }
            return chain;
        }

        private List<string> RenderDialog(object dialog, List<string> lines)
        {
            void Message(string text)
            {
                if (!string.IsNullOrEmpty(text)) lines.AddRange(text.Replace("\r\n", "\n").Split('\n').Select(l => "   " + l));
            }
            void Choice(string text, Action answer)
            {
                if (text != null) Add(text, () => { _dialogs.Remove(dialog); answer(); });
            }
            switch (dialog)
            {
                case AlertArguments alert:
                    lines.Add("=== alert: " + alert.Title + " ===");
                    Message(alert.Message);
                    Choice(alert.Accept, () => alert.SetResult(true));
                    Choice(alert.Cancel, () => alert.SetResult(false));
                    break;
                case ActionSheetArguments sheet:
                    lines.Add("=== choose: " + sheet.Title + " ===");
                    foreach (var button in new[] { sheet.Destruction }.Concat(sheet.Buttons ?? new string[0]).Append(sheet.Cancel))
                        Choice(button, () => sheet.SetResult(button));
                    break;
                case PromptArguments prompt:
                    lines.Add("=== prompt: " + prompt.Title + " ===");
                    Message(prompt.Message);
                    lines.Add($"   (type the answer{(string.IsNullOrEmpty(prompt.Placeholder) ? "" : ": " + prompt.Placeholder)}, or back to cancel)");
                    break;
            }
            return Numbered(lines);
        }

        private void Answer(string line)
        {
            var dialog = _dialogs[0];
            if (line == "back" || dialog is PromptArguments)
            {
                _dialogs.RemoveAt(0);
                if (dialog is AlertArguments alert) alert.SetResult(false);
                else if (dialog is ActionSheetArguments sheet) sheet.SetResult(sheet.Cancel);
                else ((PromptArguments)dialog).SetResult(line == "back" ? null : line);
                return;
            }
            var choice = int.TryParse(line, out var n) && n >= 1 && n <= _targets.Count
                ? _targets[n - 1]
                : _targets.FirstOrDefault(t => string.Equals(t.Text, line, StringComparison.OrdinalIgnoreCase));
            if (choice != null) choice.Tap();
            else Note("answer with one of the numbers");
        }

        private Target Add(string text, Action tap = null, Action<string> type = null)
        {
            var target = new Target { Text = text, Tap = tap, Type = type };
            _targets.Add(target);
            return target;
        }

        private void Walk(Element e, bool groupRoot = false)
        {
            if (e == null || e is VisualElement ve && !ve.IsVisible) return;
            if (e is VisualElement element) element.IsPlatformEnabled = true;
            switch (e)
            {
                case Label label:
                    var text = Flat(label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text);
                    if (!groupRoot && Taps(label).Any()) Add("[tap] " + text + Off(label.IsEnabled), Enabled(label, () => Tap(label)));
                    else if (text.Length > 0 && _collect != null) _collect.Add(text);
                    else if (text.Length > 0) Add(text);
                    return;
                case Button button:
                    // As Android's button: a touch presses and releases it, then the click follows.
                    Add("[button] " + (string.IsNullOrEmpty(button.Text) ? Name(button) : Flat(button.Text)) + Off(button.IsEnabled),
                        Enabled(button, () => { button.SendPressed(); button.SendReleased(); button.SendClicked(); }));
                    return;
                case ImageButton imageButton:
                    Add("[button] " + Name(imageButton) + Off(imageButton.IsEnabled), Enabled(imageButton, imageButton.SendClicked));
                    return;
                case InputView input:
                    Action done = input is Entry en ? en.SendCompleted : input is Editor ed ? ed.SendCompleted : input is SearchBar sb ? sb.OnSearchButtonPressed : (Action)null;
                    var kind = input is SearchBar ? "search" : input is Editor ? "editor" : "entry";
                    var shown = (input as Entry)?.IsPassword == true ? new string('*', input.Text?.Length ?? 0) : Flat(input.Text);
                    Add($"[{kind} {input.Placeholder}] {shown}" + Off(input.IsEnabled), null, t => Input(input, t, done));
                    return;
                case Switch toggle:
                    // An input-transparent switch takes no touch itself: it goes to the view beneath, as on Android.
                    Add("[switch] " + (toggle.IsToggled ? "on" : "off"),
                        toggle.InputTransparent ? Beneath(toggle) : Enabled(toggle, () => toggle.IsToggled = !toggle.IsToggled));
                    return;
                case Slider slider:
                    Add("[slider] " + slider.Value.ToString("0.#", CultureInfo.InvariantCulture) + Off(slider.IsEnabled), null, t => slider.Value = double.Parse(t, CultureInfo.InvariantCulture));
                    return;
                case Picker picker:
                    var items = picker.Items;
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < items.Count ? items[picker.SelectedIndex] : "";
                    Add($"[picker {picker.Title}] {selected}",
                        () => Note("choices: " + string.Join(", ", items.Select((s, i) => $"{i + 1} {s}")) + " (type N choice)"),
                        t => picker.SelectedIndex = Choose(items, t, picker.SelectedIndex));
                    return;
                case DatePicker date:
                    Add("[date] " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), null, t => date.Date = DateTime.Parse(t, CultureInfo.InvariantCulture));
                    return;
                case TimePicker time:
                    Add("[time] " + time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture), null, t => time.Time = TimeSpan.Parse(t, CultureInfo.InvariantCulture));
                    return;
                case WebView web:
                    Add("[web] " + Document(web));
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning) Add("[busy]");
                    return;
                case ListView list:
                    ListRows(list);
                    return;
                case TableView table:
                    foreach (var section in table.Root?.ToList() ?? new List<TableSection>())
                    {
                        if (!string.IsNullOrEmpty(section.Title)) Add("-- " + Flat(section.Title) + " --");
                        foreach (var cell in section.ToList()) CellRow(cell, () => CellTapped.Invoke(cell, null));
                    }
                    return;
                case ItemsView itemsView:
                    ItemRows(itemsView);
                    return;
            }
            if (!groupRoot && e is View view && Taps(view).Any()) Group("[tap]", view, Enabled(view, () => Tap(view)), Off(view.IsEnabled));
            else foreach (var child in ((IElementController)e).LogicalChildren.ToList()) Walk(child);
        }

        /// <summary>One numbered line for a row or a tappable view, holding the texts of the
        /// labels inside; buttons, entries and taps inside get lines of their own after it.</summary>
        private void Group(string prefix, Element root, Action tap, string suffix = "")
        {
            var target = Add(prefix, tap);
            var outer = _collect;
            var parts = _collect = new List<string>();
            try { Walk(root, true); }
            finally { _collect = outer; }
            target.Text = prefix + " " + (parts.Count > 0 ? string.Join(" | ", parts) : Name(root)) + suffix;
        }

        private void ListRows(ListView list)
        {
            Walk(list.HeaderElement);
            var rows = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int g = 0; g < rows.Count; g++)
            {
                int index = g;
                if (!list.IsGroupingEnabled)
                {
                    var cell = rows[g];
                    CellRow(cell, () => list.NotifyRowTapped(index, cell));
                    continue;
                }
                var group = rows.GetGroup(g);
                if (group.HeaderContent != null) CellRow(group.HeaderContent, null);
                for (int i = 0; i < group.Count; i++)
                {
                    int inGroup = i;
                    var cell = group[i];
                    CellRow(cell, () => list.NotifyRowTapped(index, inGroup, cell));
                }
            }
            Walk(list.FooterElement);
        }

        private void CellRow(Cell cell, Action tap)
        {
            var prefix = tap == null ? "--" : "[row]";
            if (cell is TextCell text) Add(prefix + " " + Flat(text.Text) + (string.IsNullOrEmpty(text.Detail) ? "" : " | " + Flat(text.Detail)), tap);
            else if (cell is ViewCell view && view.View != null) Group(prefix, view.View, tap);
            else Add(prefix, tap);
        }

        /// <summary>The browser's part: the text of the document shown, without its markup, loaded
        /// once per source as the platform's web view does: Navigating first (a cancel stops the
        /// load), then Navigated; the address when nothing could be loaded.</summary>
        private string Document(WebView web)
        {
            if (_documents.TryGetValue(web, out var loaded) && loaded.Item1 == web.Source) return loaded.Item2;
            string html = (web.Source as HtmlWebViewSource)?.Html;
            var url = (web.Source as UrlWebViewSource)?.Url;
            if (url != null)
            {
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, web.Source, url);
                ((IWebViewController)web).SendNavigating(navigating);
                if (!navigating.Cancel)
                {
                    html = ReadPage(url);
                    ((IWebViewController)web).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, web.Source, url,
                        html != null ? WebNavigationResult.Success : WebNavigationResult.Failure));
                }
            }
            var text = html == null ? url
                : System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html, "<head.*?</head>|<[^>]*>", " ", RegexOptions.Singleline), @"\s+", " "));
            _documents.AddOrUpdate(web, Tuple.Create(web.Source, Flat(text)));
            return Flat(text);
        }

        private static string ReadPage(string url)
        {
            const string assets = "file:///android_asset/";
            if (!url.StartsWith(assets, StringComparison.Ordinal)) return null;
            var file = Path.Combine(AppContext.BaseDirectory, "assets", Uri.UnescapeDataString(url.Substring(assets.Length)));
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>CollectionView/CarouselView: each item's template content, made once per item.</summary>
        private void ItemRows(ItemsView owner)
        {
            // Each row keeps its view by the item itself: two items that are Equal (a post's view
            // models compare by the post's id) are still two rows, each bound to its own item.
            var old = _rows.TryGetValue(owner, out var made) ? made : new Dictionary<object, View>(ReferenceEqualityComparer.Instance);
            var now = new Dictionary<object, View>(ReferenceEqualityComparer.Instance);
            var structured = owner as StructuredItemsView;
            Extra(structured?.Header);
            var items = owner.ItemsSource?.Cast<object>().Where(i => i != null).ToList() ?? new List<object>();
            if (items.Count == 0) Extra(owner.EmptyView);
            foreach (var item in items)
            {
                var template = owner.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : owner.ItemTemplate;
                if (!old.TryGetValue(item, out var view) && template != null)
                {
                    var content = template.CreateContent();
                    view = content as View ?? (content as ViewCell)?.View;
                    if (view != null)
                    {
                        view.BindingContext = item;
                        view.Parent = owner;
                    }
                }
                var tap = Select(owner, item) ?? (view != null && Taps(view).Any() ? () => Tap(view) : (Action)null);
                if (view == null) Add("[row] " + Flat(item.ToString()), tap);
                else Group("[row]", now[item] = view, tap);
            }
            Extra(structured?.Footer);
            _rows.AddOrUpdate(owner, now);
            // As Android's list after a layout with new rows: every row is shown, so none is left
            // after the last visible one, which is within any threshold.
            if (owner.RemainingItemsThreshold >= 0 && items.Any(i => !old.ContainsKey(i))) MainLoop.Post(owner.SendRemainingItemsThresholdReached);
        }

        private void Extra(object content)
        {
            if (content is View view) Walk(view);
            else if (content != null) Add(Flat(content.ToString()));
        }

        private static Action Select(ItemsView owner, object item)
        {
            if (!(owner is SelectableItemsView list) || list.SelectionMode == SelectionMode.None) return null;
            return () =>
            {
                if (list.SelectionMode == SelectionMode.Single) list.SelectedItem = item;
                else if (!list.SelectedItems.Remove(item)) list.SelectedItems.Add(item);
            };
        }

        /// <summary>Android's swipe to refresh on the first list or RefreshView of the page that takes it.</summary>
        private void Pull(Element page)
        {
            var found = Refreshable(page);
            if (found is RefreshView refresh) refresh.IsRefreshing = true;
            else if (found is ListView list) ((IListViewController)list).SendRefreshing();
            else Note("nothing to pull");
        }

        private static Element Refreshable(Element e)
        {
            if (e == null || e is VisualElement ve && !ve.IsVisible) return null;
            if (e is RefreshView || e is ListView list && list.IsPullToRefreshEnabled) return e;
            return ((IElementController)e).LogicalChildren.Select(Refreshable).FirstOrDefault(f => f != null);
        }

        private static IEnumerable<TapGestureRecognizer> Taps(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>();

        private static void Tap(View view)
        {
            // Every tap recognizer fires on a single tap, whatever its NumberOfTapsRequired. In
            // Xamarin.Forms, a recognizer that requires two taps needs a double tap.
            foreach (var tap in Taps(view).ToList()) tap.SendTapped(view);
        }

        private static Action Beneath(Element element)
        {
            for (var parent = element.Parent; parent != null; parent = parent.Parent)
                if (parent is View view && Taps(view).Any()) return () => Tap(view);
            return null;
        }

        private Action Enabled(VisualElement element, Action action) => () =>
        {
            if (element.IsEnabled) action();
            else Note("not enabled");
        };

        private static void Input(InputView view, string text, Action done)
        {
            view.SetValue(VisualElement.IsFocusedPropertyKey, true);
            // The whole text arrives in one assignment, so TextChanged fires once instead of once
            // per keystroke as typing on Android does.
            view.Text = text;
            // Here an Entry's Completed and a SearchBar's search follow every typed text. On
            // Android they need the keyboard's return or search key.
            done?.Invoke();
            view.SetValue(VisualElement.IsFocusedPropertyKey, false);
        }

        private int Choose(IList<string> items, string text, int current)
        {
            if (int.TryParse(text, out var n) && n >= 1 && n <= items.Count) return n - 1;
            var index = items.ToList().FindIndex(s => string.Equals(s, text, StringComparison.OrdinalIgnoreCase));
            if (index < 0) Note("no such choice: " + text);
            return index < 0 ? current : index;
        }

        /// <summary>For a view without text: its AutomationId, x:Name or image file.</summary>
        private static string Name(Element element)
        {
            var source = (element as Image)?.Source ?? (element as ImageButton)?.Source;
            return element?.AutomationId ?? element?.StyleId ?? (source as FileImageSource)?.File ?? "";
        }

        private static string Flat(string text) => (text ?? "").Replace("\r\n", " ").Replace('\n', ' ').Trim();
        private static string Off(bool enabled) => enabled ? "" : " (disabled)";
    }
}

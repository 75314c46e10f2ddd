// Part of the host stand-in: a plain text screen in place of the phone's display and touch. It
// prints the page in front (the top popup, else the Shell's current page) as numbered elements with
// their text, and turns the commands read from standard input into the taps, typing and picks a
// user would make. Dialogs read their answer from the next input line.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace SyroLix.Host
{
    public class Screen
    {
        private readonly BlockingCollection<string> _input = new BlockingCollection<string>();
        private readonly List<Element> _numbered = new List<Element>();
        private readonly List<string> _printed = new List<string>();
        private TaskCompletionSource<string> _answer;

        public Action<string> Output { get; set; } = Console.WriteLine;

        public void Feed(string line) => _input.Add(line);
        public void EndInput() => _input.CompleteAdding();

        /// <summary>Prints a dialog and waits for the line that answers it.</summary>
        public Task<string> Ask(string text)
        {
            Output(text);
            _answer = new TaskCompletionSource<string>();
            return _answer.Task;
        }

        public async Task<string> NextLine()
        {
            return await Task.Run(() => _input.TryTake(out var line, -1) ? line : null);
        }

        /// <summary>Hands a line to a waiting dialog, if one waits; else it is a command.</summary>
        public bool Answer(string line)
        {
            if (_answer == null) return false;
            var answer = _answer;
            _answer = null;
            answer.SetResult(line);
            return true;
        }

        public static Page FrontPage()
        {
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0) return popups[popups.Count - 1];
            return Shell.Current?.CurrentPage ?? Application.Current?.MainPage;
        }

        public void Show()
        {
            var page = FrontPage();
            _numbered.Clear();
            _printed.Clear();
            var text = new StringBuilder();
            var title = page == null ? null : Shell.GetTitleView(page);
            text.AppendLine($"== {page?.Title ?? page?.GetType().Name}");
            if (title != null) Walk(title, text, 0);
            if (page is ContentPage content && content.Content != null) Walk(content.Content, text, 0);
            Output(text.ToString().TrimEnd());
        }

        public void ShowMenu()
        {
            var shell = Shell.Current;
            _numbered.Clear();
            _printed.Clear();
            var text = new StringBuilder("== menu\n");
            WalkTemplate(shell.FlyoutHeader as View, shell.FlyoutHeaderTemplate, shell, text);
            foreach (var item in shell.Items.Where(i => i.IsVisible && Shell.GetFlyoutItemIsVisible(i)))
            {
                var entries = item.FlyoutDisplayOptions == FlyoutDisplayOptions.AsMultipleItems
                    ? item.Items.Cast<BaseShellItem>() : new BaseShellItem[] { item };
                foreach (var entry in entries) Number(entry, text, 0, $"{entry.Title}{BadgeOf(entry)} [{RouteOf(entry)}]");
            }
            WalkTemplate(shell.FlyoutFooter as View, shell.FlyoutFooterTemplate, shell, text);
            Output(text.ToString().TrimEnd());
        }

        private void WalkTemplate(View view, DataTemplate template, Shell shell, StringBuilder text)
        {
            view ??= template?.CreateContent() as View;
            if (view == null) return;
            view.Parent = shell;
            view.BindingContext = shell.BindingContext;
            Walk(view, text, 0);
        }

        /// <summary>The badge the app sets on a tab, as " (TEXT)", or nothing.</summary>
        private static string BadgeOf(BaseShellItem item)
        {
            var badge = Xam.Shell.Badge.Badge.GetText(item);
            return string.IsNullOrEmpty(badge) ? "" : $" ({badge})";
        }

        private static string RouteOf(BaseShellItem item)
        {
            var content = item switch
            {
                ShellItem shellItem => shellItem.CurrentItem?.CurrentItem,
                ShellSection section => section.CurrentItem,
                _ => item as ShellContent
            };
            return $"//{content?.Route ?? item.Route}";
        }

        private void Number(Element element, StringBuilder text, int depth, string label)
        {
            _numbered.Add(element);
            _printed.Add(label);
            text.Append(' ', depth * 2).AppendLine($"{_numbered.Count}. {label}");
        }

        private void Walk(Element element, StringBuilder text, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible) return;
            switch (element)
            {
                case Label label:
                    var spans = label.FormattedText?.Spans.Select(s => s.Text);
                    var value = spans != null ? string.Concat(spans) : label.Text;
                    if (!string.IsNullOrWhiteSpace(value)) Number(label, text, depth, value.Trim());
                    else if (label.GestureRecognizers.Count > 0) Number(label, text, depth, "[tap]");
                    return;
                case Entry entry:
                    Number(entry, text, depth, $"[entry {entry.Placeholder}] {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "***" : entry.Text)}");
                    return;
                case Editor editor:
                    Number(editor, text, depth, $"[editor {editor.Placeholder}] {editor.Text}");
                    return;
                case SearchBar search:
                    Number(search, text, depth, $"[search {search.Placeholder}] {search.Text}");
                    return;
                case Button button:
                    Number(button, text, depth, $"[button] {button.Text}");
                    return;
                case ImageButton imageButton:
                    Number(imageButton, text, depth, $"[image button] {(imageButton.Source as FileImageSource)?.File}");
                    return;
                case Switch toggle:
                    Number(toggle, text, depth, $"[switch] {(toggle.IsToggled ? "on" : "off")}");
                    return;
                case CheckBox check:
                    Number(check, text, depth, $"[check] {(check.IsChecked ? "x" : " ")}");
                    return;
                case RadioButton radio:
                    Number(radio, text, depth, $"[radio {(radio.IsChecked ? "x" : " ")}] {radio.Content}");
                    return;
                case Picker picker:
                    var options = string.Join(" | ", picker.Items.Select((o, i) => $"{i}:{o}"));
                    Number(picker, text, depth, $"[picker {picker.Title}] {picker.SelectedItem} ({options})");
                    return;
                case DatePicker date:
                    Number(date, text, depth, $"[date] {date.Date:yyyy-MM-dd}");
                    return;
                case TimePicker time:
                    Number(time, text, depth, $"[time] {time.Time}");
                    return;
                case WebView web:
                    Number(web, text, depth, $"[web] {(web.Source as UrlWebViewSource)?.Url}");
                    return;
                case ItemsView items:
                    var structured = items as StructuredItemsView;
                    WalkPart(structured?.Header as View, items, text, depth);
                    if (items.ItemsSource?.Cast<object>().Any() == true) WalkItems(items, items.ItemsSource, items.ItemTemplate, text, depth);
                    else WalkPart(items.EmptyView as View, items, text, depth);
                    WalkPart(structured?.Footer as View, items, text, depth);
                    return;
                case ListView list:
                    WalkItems(list, list.ItemsSource, list.ItemTemplate, text, depth);
                    return;
            }
            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                Number(view, text, depth, "[tap]");
                depth++;
            }
            foreach (var child in Children(element)) Walk(child, text, depth);
        }

        private static IEnumerable<Element> Children(Element element)
        {
            switch (element)
            {
                case ContentView contentView: return contentView.Content == null ? Enumerable.Empty<Element>() : new[] { contentView.Content };
                case ScrollView scroll: return scroll.Content == null ? Enumerable.Empty<Element>() : new[] { scroll.Content };
                case Layout layout: return ((IElementController)layout).LogicalChildren;
                default: return ((IElementController)element).LogicalChildren.OfType<View>();
            }
        }

        /// <summary>A list's header, footer or empty view, printed where it shows: before, after or in place of the items.</summary>
        private void WalkPart(View part, Element owner, StringBuilder text, int depth)
        {
            if (part == null) return;
            if (part.Parent == null) part.Parent = owner;
            Walk(part, text, depth);
        }

        private void WalkItems(Element owner, IEnumerable source, DataTemplate template, StringBuilder text, int depth)
        {
            if (source == null) return;
            foreach (var item in source)
            {
                Number(new ItemElement(owner, item), text, depth, "[item]");
                var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : template;
                var made = chosen?.CreateContent();
                var view = made is ViewCell cell ? cell.View : made as View;
                if (view == null) { text.Append(' ', depth * 2 + 2).AppendLine(item?.ToString()); continue; }
                view.BindingContext = item;
                view.Parent = owner;
                Walk(view, text, depth + 1);
            }
        }

        /// <summary>The number of the first printed element whose text holds the given text, or 0.</summary>
        public int NumberOf(string text) => _printed.FindIndex(line => line.Contains(text)) + 1;

        private Element Numbered(int n)
        {
            if (n < 1 || n > _numbered.Count) throw new ArgumentException($"no element {n}: `show` numbers them");
            return _numbered[n - 1];
        }

        public async Task Tap(int n)
        {
            for (Element element = Numbered(n); element != null; element = element.Parent)
            {
                switch (element)
                {
                    case ItemElement item: item.Tap(); return;
                    case BaseShellItem shellItem:
                        Shell.Current.FlyoutIsPresented = false;
                        await Shell.Current.GoToAsync(RouteOf(shellItem));
                        return;
                    case Button button: button.SendClicked(); return;
                    case ImageButton imageButton: imageButton.SendClicked(); return;
                    case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return;
                    case CheckBox check: check.IsChecked = !check.IsChecked; return;
                    case RadioButton radio: radio.IsChecked = true; return;
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>()) tap.SendTapped(view);
                        return;
                    case Page _: throw new ArgumentException("nothing to tap there");
                }
            }
        }

        public void Type(int n, string value)
        {
            switch (Numbered(n))
            {
                case Entry entry: entry.Text = value; entry.SendCompleted(); break;
                case Editor editor: editor.Text = value; editor.SendCompleted(); break;
                case SearchBar search: search.Text = value; search.OnSearchButtonPressed(); break;
                case DatePicker date: date.Date = DateTime.Parse(value); break;
                case TimePicker time: time.Time = TimeSpan.Parse(value); break;
                default: throw new ArgumentException("that element takes no text");
            }
        }

        public void Pick(int n, int index)
        {
            if (Numbered(n) is Picker picker) picker.SelectedIndex = index;
            else throw new ArgumentException("that element is no picker");
        }

        /// <summary>A list item as printed: tapping it selects it, as a finger on the row would.</summary>
        private class ItemElement : Element
        {
            private readonly Element _owner;
            private readonly object _item;

            public ItemElement(Element owner, object item)
            {
                _owner = owner;
                _item = item;
            }

            public void Tap()
            {
                switch (_owner)
                {
                    case SelectableItemsView selectable:
                        selectable.SelectedItem = null;
                        selectable.SelectedItem = _item;
                        if (selectable.SelectionChangedCommand?.CanExecute(selectable.SelectionChangedCommandParameter) == true)
                            selectable.SelectionChangedCommand.Execute(selectable.SelectionChangedCommandParameter);
                        break;
                    case ListView list:
                        var index = list.ItemsSource.Cast<object>().ToList().IndexOf(_item);
                        list.SelectedItem = _item;
                        list.NotifyRowTapped(index, null);
                        break;
                }
            }
        }
    }
}

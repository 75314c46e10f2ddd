// Stand-in for Xamarin.CommunityToolkit's TabView and TabViewItem: a strip with one button a tab
// above the tabs' contents, of which only the selected one is visible.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        /// <summary>
        /// Only Top exists here; the toolkit's enum also offers Bottom.
        /// </summary>
        Top
    }

    [ContentProperty(nameof(TabItems))]
    public class TabView : StackLayout
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex),
            typeof(int), typeof(TabView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((TabView)b).ShowSelected());

        private readonly StackLayout _tabStrip = new StackLayout { Orientation = StackOrientation.Horizontal };

        public TabView()
        {
            Spacing = 0;
            Children.Add(_tabStrip);
            TabItems.CollectionChanged += (sender, e) =>
            {
                foreach (TabViewItem item in e.NewItems)
                    AddTab(item);
            };
        }

        public ObservableCollection<TabViewItem> TabItems { get; } = new ObservableCollection<TabViewItem>();

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>
        /// These strip and indicator settings are only stored; nothing reads them, whereas the
        /// toolkit's TabView draws and swipes by them.
        /// </summary>
        public TabStripPlacement TabStripPlacement { get; set; }
        public Color TabStripBackgroundColor { get; set; }
        public double TabIndicatorHeight { get; set; }
        public Color TabIndicatorColor { get; set; }
        public bool IsSwipeEnabled { get; set; }

        public bool IsTabStripVisible
        {
            get => _tabStrip.IsVisible;
            set => _tabStrip.IsVisible = value;
        }

        private void AddTab(TabViewItem item)
        {
            var tab = new Button { Command = new Command(() => SelectedIndex = TabItems.IndexOf(item)) };
            tab.SetBinding(Button.TextProperty, new Binding(nameof(TabViewItem.Text), source: item));
            _tabStrip.Children.Add(tab);
            Children.Add(item);
            ShowSelected();
        }

        private void ShowSelected()
        {
            for (int i = 0; i < TabItems.Count; i++)
                TabItems[i].IsVisible = i == SelectedIndex;
        }
    }

    public class TabViewItem : ContentView
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
            typeof(string), typeof(TabViewItem));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        /// <summary>
        /// Only stored; the strip's buttons ignore them, unlike the toolkit, which styles tab
        /// headers by them.
        /// </summary>
        public Color TextColor { get; set; }
        public Color TextColorSelected { get; set; }
        public string FontFamily { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public double FontSize { get; set; }
    }
}

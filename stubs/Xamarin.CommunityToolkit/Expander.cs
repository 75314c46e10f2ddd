// Stand-in for Xamarin.CommunityToolkit's Expander: shows its Header, and its Content below it
// while IsExpanded; tapping the header toggles IsExpanded.
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : StackLayout
    {
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded),
            typeof(bool), typeof(Expander), false, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((Expander)b).ShowContent());

        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header),
            typeof(View), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).SetHeader((View)o, (View)n));

        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content),
            typeof(View), typeof(Expander), propertyChanged: (b, o, n) => ((Expander)b).SetContent((View)o));

        public Expander()
        {
            Spacing = 0;
        }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public View Header
        {
            get => (View)GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        private void SetHeader(View oldHeader, View header)
        {
            if (oldHeader != null)
                Children.Remove(oldHeader);
            if (header == null)
                return;
            header.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
            Children.Insert(0, header);
        }

        private void SetContent(View oldContent)
        {
            if (oldContent != null)
                Children.Remove(oldContent);
            ShowContent();
        }

        private void ShowContent()
        {
            if (Content == null)
                return;
            // The content is removed or added at once, where the toolkit's Expander animates it
            // open and shut.
            if (!IsExpanded)
                Children.Remove(Content);
            else if (!Children.Contains(Content))
                Children.Add(Content);
        }
    }
}

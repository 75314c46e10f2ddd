/*
 * Builds the view for one part row in the basket in code, not XAML: a grid of three rows and two
 * columns. Labels, image and spinner bind to the row's own BindingContext through the properties
 * Image, Descr, Item, Price, Qnt and IsSaving. The two quantity buttons reach the page's view
 * model through the page itself, and each passes the row's item as its command parameter. The
 * quantity controls and a spinner share one cell, and IsSaving decides which of the two shows.
 */
using SyroLix.ViewModels;
using SyroLix.ViewModels.PagesViewModels;
using ReactiveUI;
using System.Reactive;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
    public partial class BasketPage : BaseContentPage<BasketPageViewModel>
    {
        /// <summary>
        /// Each call builds a new, unbound tree, and its plain bindings resolve against whatever
        /// BindingContext the grid later gets, which should be a single basket item.
        /// </summary>
        private View CreatePartItemView()
        {
            // Column 0 takes the width that is left (star), and column 1 sizes to the price and
            // controls. Rows 0 and 1 hold content, and row 2 holds only the divider.
            var grid = new Grid
            {
                RowSpacing = 15,
                ColumnSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = GridLength.Auto}
                }
            };

            var basicInfo = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10
            };
            Grid.SetRow(basicInfo, 0);
            // Spanning rows 0 and 1 lets the image and text use the height of both the price row
            // and the control row, so a long description sits beside both.
            Grid.SetRowSpan(basicInfo, 2);
            Grid.SetColumn(basicInfo, 0);

            var image = new Image()
            {
                Aspect = Aspect.AspectFill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 80
            };
            // Visibility follows Image through the converter. A hidden child takes no space in the
            // StackLayout, so the text then starts at the left edge instead of after an 80-unit
            // gap.
            image.SetBinding(VisualElement.IsVisibleProperty, new Binding("Image", converter: new Converters.ObjectNotNullConverter()));
            image.SetBinding(Image.SourceProperty, new Binding("Image"));
            basicInfo.Children.Add(image);

            var infoStack = new StackLayout()
            {
                Spacing = 10
            };
            // MaxLines 3 with tail truncation caps the description at three lines, ending in an
            // ellipsis.
            var descrLabel = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                FontFamily = (string)Application.Current.Resources["SegoeUIBold"],
                FontSize = 14,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                MaxLines = 3,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            descrLabel.SetBinding(Label.TextProperty, new Binding("Descr"));
            infoStack.Children.Add(descrLabel);
            var itemLabel = new Label()
            {
                FontFamily = (string)Application.Current.Resources["SegoeUIRegular"],
                FontSize = 14,
                TextColor = (Color)Application.Current.Resources["SecondaryTextColor"]
            };
            itemLabel.SetBinding(Label.TextProperty, new Binding("Item"));
            infoStack.Children.Add(itemLabel);
            basicInfo.Children.Add(infoStack);
            grid.Children.Add(basicInfo);

            var priceLabel = new Label()
            {
                FontFamily = (string)Application.Current.Resources["SegoeUIBold"],
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetRow(priceLabel, 0);
            Grid.SetColumn(priceLabel, 1);
            // N0 gives group separators and no decimals, and the ruble sign is appended. For
            // example, 12500.75 shows as "12,501 ₽" where the culture uses a comma separator.
            priceLabel.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: "{0:N0} ₽"));
            grid.Children.Add(priceLabel);


            var controlStack = new StackLayout()
            {
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.End,
            };
            Grid.SetColumn(controlStack, 1);
            Grid.SetRow(controlStack, 1);
            // The controls bind to IsSaving through InverseBoolConverter, while the spinner in the
            // same cell binds to it directly. The buttons are therefore hidden while the spinner's
            // IsSaving is true.
            controlStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSaving", converter: new Converters.InverseBoolConverter()));

            var minusButton = new ImageButton()
            {
                Source = ImageSource.FromFile("part_count_minus"),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // The row's BindingContext is the item, not the page view model, so the command path
            // starts at the page (source: this) and goes into its BindingContext. The "."
            // parameter hands over the item itself, so one shared command knows which row to
            // change.
            minusButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.SubPartCountCommand", source: this));
            minusButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            controlStack.Children.Add(minusButton);

            var qntLabel = new Label()
            {
                FontFamily = (string)Application.Current.Resources["SegoeUIBold"],
                FontSize = 18,
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // Qnt is shown as a whole number with group separators.
            qntLabel.SetBinding(Label.TextProperty, new Binding("Qnt", stringFormat: "{0:N0}"));
            controlStack.Children.Add(qntLabel);

            var plusButton = new ImageButton()
            {
                Source = ImageSource.FromFile("part_count_plus"),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            // This mirrors the minus button: the command comes from the page's view model, and the
            // parameter is this row's item.
            plusButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.AddPartCountCommand", source: this));
            plusButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            controlStack.Children.Add(plusButton);
            grid.Children.Add(controlStack);

            var savingIndicator = new ActivityIndicator()
            {
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            // The spinner shares row 1, column 1 with controlStack, so it appears in the spot the
            // buttons leave while saving.
            Grid.SetColumn(savingIndicator, 1);
            Grid.SetRow(savingIndicator, 1);
            // Both IsVisible and IsRunning follow IsSaving, so the spinner only animates while it
            // is shown.
            savingIndicator.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSaving"));
            savingIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsSaving"));
            grid.Children.Add(savingIndicator);

            var delimiter = new BoxView()
            {
                HeightRequest = 1,
                BackgroundColor = (Color)Application.Current.Resources["DelimiterColor"],
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(delimiter, 0);
            Grid.SetRow(delimiter, 2);
            // Spanning both columns draws the divider across the full width of the row, under all
            // the content.
            Grid.SetColumnSpan(delimiter, 2);
            grid.Children.Add(delimiter);

            return grid;
        }
    }
}

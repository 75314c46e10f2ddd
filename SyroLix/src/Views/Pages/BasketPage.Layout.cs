/*
 * Builds the basket page's view tree in code. InitializeComponent installs the Shell title view
 * and back behaviour, then a StateContainer that shows one of five views picked by the view
 * model's ScreenMode string. The "Loaded" view comes from CreateLoadedContent, which puts a list,
 * footer, empty view and checkout button together from the other builders. String binding paths
 * resolve against the page's inherited BindingContext. Translate and Resource supply localized
 * text bindings and application resources.
 */
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Cells;
using SyroLix.Views.Controls;
using SyroLix.Views.Converters;
using Ascetic.UI;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
    public partial class BasketPage : BaseContentPage<BasketPageViewModel>
    {
        /// <summary>
        /// Set to the page itself in InitializeComponent.
        /// </summary>
        private BasketPage @this;
        private PageTitleView PageTitle;

        /// <summary>
        /// Every state view, including the full loaded list, is built once here, before any state
        /// is active. The ErrorsFrame is added to rootGrid after contentGrid and shares its cell,
        /// so it draws over the page content.
        /// </summary>
        private void InitializeComponent()
        {
            var pageTitle = new PageTitleView();
            @this = this;
            PageTitle = pageTitle;
            pageTitle.SetBinding(PageTitleView.TitleProperty, Translate("PageHeader_PartsBasket"));
            pageTitle.SetValue(PageTitleView.IsLeftSystemButtonExistProperty, true);
            Shell.SetTitleView(this, pageTitle);

            var backButtonBehavior = new BackButtonBehavior();
            backButtonBehavior.SetBinding(BackButtonBehavior.CommandProperty, "BackCommand");
            Shell.SetBackButtonBehavior(this, backButtonBehavior);

            var stateContainer = new StateContainer
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            stateContainer.SetBinding(StateContainer.StateProperty, "ScreenMode");

            stateContainer.Conditions.Add(new StateCondition
            {
                State = "Default",
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout()
            });

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "MainContentState.IsBusy");
            stateContainer.Conditions.Add(new StateCondition
            {
                State = "Busy",
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = busyIndicator
            });

            var notAuthView = new ScreenStateNotAuthView();
            notAuthView.SetBinding(ScreenStateNotAuthView.MainCommandProperty, "LoginCommand");
            stateContainer.Conditions.Add(new StateCondition
            {
                State = "NotAuth",
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = notAuthView
            });

            var errorView = new ScreenStateErrorView();
            errorView.SetBinding(ScreenStateErrorView.MainCommandProperty, "ReloadContentCommand");
            stateContainer.Conditions.Add(new StateCondition
            {
                State = "Error",
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = errorView
            });

            stateContainer.Conditions.Add(new StateCondition
            {
                State = "Loaded",
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = CreateLoadedContent()
            });

            var contentGrid = new Grid
            {
                Padding = new Thickness(16)
            };
            contentGrid.Children.Add(stateContainer);

            var errorsFrame = new ErrorsFrame();
            errorsFrame.SetBinding(ErrorsFrame.ErrorsCollectionProperty, "Errors");

            var rootGrid = new Grid
            {
                Padding = new Thickness(0)
            };
            rootGrid.Children.Add(contentGrid);
            rootGrid.Children.Add(errorsFrame);

            Content = rootGrid;
        }

        /// <summary>
        /// Row 0 is star-sized and takes the leftover height for the list. Row 1 is Auto-sized, so
        /// it is only as tall as the checkout button.
        /// </summary>
        private View CreateLoadedContent()
        {
            var loadedGrid = new Grid
            {
                RowSpacing = 16,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            // MeasureAllItems measures each cell on its own, so rows may differ in height.
            // KeepScrollOffset holds the scroll position when the bound items change. The footer
            // scrolls with the items, but the checkout button stays outside the list.
            var itemsView = new CollectionView
            {
                ItemSizingStrategy = ItemSizingStrategy.MeasureAllItems,
                ItemsUpdatingScrollMode = ItemsUpdatingScrollMode.KeepScrollOffset,
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    ItemSpacing = 20
                },
                ItemTemplate = new DataTemplate(CreateBasketItemView),
                Footer = CreateFooter(),
                EmptyView = CreateEmptyView()
            };
            Grid.SetColumn(itemsView, 0);
            Grid.SetRow(itemsView, 0);
            // When BasketItemsList has no items, the list shows the EmptyView built by
            // CreateEmptyView.
            itemsView.SetBinding(ItemsView.ItemsSourceProperty, "BasketItemsList");
            loadedGrid.Children.Add(itemsView);

            var checkoutButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Resource<Color>("RedColor")
            };
            Grid.SetColumn(checkoutButton, 0);
            Grid.SetRow(checkoutButton, 1);
            // Uses the same Count binding and converter as the footer, so the button and the
            // footer show and hide together.
            checkoutButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("BasketItemsList.Count", converter: new ValueMoreZeroConverter()));
            checkoutButton.SetBinding(Button.TextProperty, Translate("FormPartsBasket_Button_Checkout"));
            checkoutButton.SetBinding(Button.CommandProperty, "GotoOrderCommand");
            loadedGrid.Children.Add(checkoutButton);

            return loadedGrid;
        }

        private View CreateFooter()
        {
            // Row 0 holds the separator across both columns. In row 1 the clear label sits in the
            // Auto column and the total takes the star column.
            var footer = new Grid
            {
                RowSpacing = 15,
                ColumnSpacing = 10,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            // Bound the same way as the checkout button's visibility.
            footer.SetBinding(VisualElement.IsVisibleProperty, new Binding("BasketItemsList.Count", converter: new ValueMoreZeroConverter()));

            var separator = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Black,
                Color = Color.Black
            };
            Grid.SetRow(separator, 0);
            Grid.SetColumn(separator, 0);
            // Without the span the separator would cover only the Auto column.
            Grid.SetColumnSpan(separator, 2);
            footer.Children.Add(separator);

            var clearBasketLabel = new Label
            {
                TextColor = Resource<Color>("RedColor"),
                VerticalOptions = LayoutOptions.Center,
                FontFamily = Resource<string>("SegoeUIBold"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 14
            };
            Grid.SetRow(clearBasketLabel, 1);
            Grid.SetColumn(clearBasketLabel, 0);
            clearBasketLabel.SetBinding(Label.TextProperty, Translate("FormPartsBasket_Button_ClearBasket"));
            // Label has no Command property, so a tap gesture carries the command. The recognizer
            // takes its binding context from the label.
            var clearBasketTap = new TapGestureRecognizer();
            clearBasketTap.SetBinding(TapGestureRecognizer.CommandProperty, "ClearBasketCommand");
            clearBasketLabel.GestureRecognizers.Add(clearBasketTap);
            footer.Children.Add(clearBasketLabel);

            var totalLabel = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = Resource<string>("SegoeUIRegular"),
                FontSize = 16,
                TextColor = Resource<Color>("PrimaryTextColor")
            };
            Grid.SetRow(totalLabel, 1);
            Grid.SetColumn(totalLabel, 1);

            // Joins the spans as "<Total> <count> <Items> <sum>". For example, SelectedItemsCount
            // 3 and SumPrice 12499.6 give roughly "Total 3 items 12,500 ₽". The digit grouping
            // depends on the culture.
            var formattedTotal = new FormattedString();

            var totalSpan = new Span();
            totalSpan.SetBinding(Span.TextProperty, Translate("FormPartsOrder_Label_Total"));
            formattedTotal.Spans.Add(totalSpan);

            // Literal spaces separate the bound spans, because each translated piece arrives
            // without padding.
            formattedTotal.Spans.Add(new Span { Text = " " });

            var countSpan = new Span();
            countSpan.SetBinding(Span.TextProperty, "SelectedItemsCount");
            formattedTotal.Spans.Add(countSpan);

            formattedTotal.Spans.Add(new Span { Text = " " });

            var itemsSpan = new Span();
            itemsSpan.SetBinding(Span.TextProperty, Translate("FormPartsOrder_Label_Items"));
            formattedTotal.Spans.Add(itemsSpan);

            var sumSpan = new Span
            {
                FontFamily = Resource<string>("SegoeUIBold"),
                FontSize = 18,
                FontAttributes = FontAttributes.Bold
            };
            // N0 rounds to whole numbers. The leading space in the format string separates the sum
            // from the items label, since no spacer span is added before it.
            sumSpan.SetBinding(Span.TextProperty, new Binding("SumPrice", stringFormat: " {0:N0} ₽"));
            formattedTotal.Spans.Add(sumSpan);

            totalLabel.FormattedText = formattedTotal;
            footer.Children.Add(totalLabel);

            return footer;
        }

        private View CreateEmptyView()
        {
            var emptyView = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var emptyLabel = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.LightGray,
                FontFamily = Resource<string>("SegoeUIBold"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 24
            };
            emptyLabel.SetBinding(Label.TextProperty, Translate("FormPartsBasket_Label_EmptyBasket"));
            emptyView.Children.Add(emptyLabel);

            return emptyView;
        }

        private static BindingBase Translate(string key)
        {
            // ProvideValue receives a null service provider. The returned binding is then applied
            // to each target by SetBinding.
            return new TranslateExtension { Text = key }.ProvideValue(null);
        }

        private static T Resource<T>(string key)
        {
            // The ResourceDictionary indexer throws if the key is missing, and the cast throws if
            // the stored value is not a T. Application.Current must already be set.
            return (T)Application.Current.Resources[key];
        }
    }
}

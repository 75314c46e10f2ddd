/*
 * A Shell-navigated chat page that takes a master message id from the navigation query and hands
 * it to its view model as an integer. It also builds a sub-message card in code: a white frame
 * holding a two-column grid, with the message text across the top, the sender on the bottom left
 * and the date on the bottom right. Data triggers on IsDealer turn the border pale green and
 * switch the sender text from the translated "you" label to the dealer label.
 */
namespace SyroLix.Views.Pages.Messages
{
    using Ascetic.UI;

    using SyroLix.ViewModels.PagesViewModels;

    using ReactiveUI;
    
    using Xamarin.CommunityToolkit.Extensions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [QueryProperty(nameof(MasterMessageId), nameof(MasterMessageId))]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DealerSubMessageChatPage : BaseContentPage<DealerSubMessageChatPageViewModel>
    {
        public DealerSubMessageChatPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set by Shell from the MasterMessageId query parameter.
        /// </summary>
        public string MasterMessageId
        {
            // The query value is URL-unescaped before parsing, so "%34%32" becomes "42" and then
            // 42. A non-numeric value makes int.Parse throw a FormatException, and a null value
            // makes UnescapeDataString throw.
            set => ViewModel.CurrentMasterMessageId = int.Parse(System.Uri.UnescapeDataString(value));
        }

        private static View LoadSubMessageTemplate()
        {
            var frame = new Frame
            {
                BackgroundColor = Color.White,
                BorderColor = Color.White,
                CornerRadius = 0f,
                HasShadow = false,
                Padding = new Thickness(10d)
            };

            // When the bound IsDealer equals "True", the border turns pale green. Otherwise it
            // stays white and is invisible against the white background.
            var dealerBorderTrigger = new DataTrigger(typeof(Frame))
            {
                Binding = new Binding("IsDealer"),
                Value = "True"
            };
            dealerBorderTrigger.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.PaleGreen });
            frame.Triggers.Add(dealerBorderTrigger);

            // There are two equal star columns and two auto-height rows. Row 0 holds the
            // description across both columns, and row 1 splits into sender and date.
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var descriptionLabel = new Label
            {
                FontSize = 14d,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                LineBreakMode = LineBreakMode.WordWrap
            };
            Grid.SetRow(descriptionLabel, 0);
            Grid.SetColumn(descriptionLabel, 0);
            Grid.SetColumnSpan(descriptionLabel, 2);
            // Dynamic resources rather than fixed values let a theme change restyle
            // already-created labels.
            descriptionLabel.SetDynamicResource(Label.FontFamilyProperty, "SegoeUIRegular");
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
            descriptionLabel.SetBinding(Label.TextProperty, "Descr");
            grid.Children.Add(descriptionLabel);

            var senderLabel = new Label
            {
                FontSize = 14d,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetRow(senderLabel, 1);
            Grid.SetColumn(senderLabel, 0);
            senderLabel.SetDynamicResource(Label.FontFamilyProperty, "SegoeUIRegular");
            senderLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");
            // The default text comes from a translation binding. The trigger below replaces it for
            // dealer messages.
            senderLabel.SetBinding(Label.TextProperty, Translate("FormMessages_LabelYou"));

            var dealerSenderTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsDealer"),
                Value = "True"
            };
            dealerSenderTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = Translate("FormMessages_Label_Dealer") });
            senderLabel.Triggers.Add(dealerSenderTrigger);
            grid.Children.Add(senderLabel);

            var dateLabel = new Label
            {
                FontSize = 12d,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End
            };
            // The date sits in the right column and is aligned to the end, so it mirrors the
            // sender on the left.
            Grid.SetRow(dateLabel, 1);
            Grid.SetColumn(dateLabel, 1);
            dateLabel.SetDynamicResource(Label.FontFamilyProperty, "SegoeUIRegular");
            dateLabel.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");
            dateLabel.SetBinding(Label.TextProperty, "DateInsert");
            grid.Children.Add(dateLabel);

            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// Turns a resource key into a binding through the toolkit's translate extension. No
        /// service provider is passed to ProvideValue.
        /// </summary>
        private static BindingBase Translate(string key)
        {
            return new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }
}

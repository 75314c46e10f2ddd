/*
 * Builds a message thread screen entirely in code: InitializeComponent creates the title view, the
 * back button behavior, a state container driven by the view model's ScreenMode, and an errors
 * overlay. In the "Loaded" state, one scroll view holds the master message grid from
 * CreateMasterMessageGrid with a refreshable bindable list of replies below it, and an input bar
 * sits beneath the scroll view. CreateLabel, CreateDelimiter and AddToGrid share the repeated
 * layout steps. FindResource resolves fonts and colors from the page's resources first and then
 * the application's. Every binding is a path string resolved against the page's binding context,
 * so a renamed view model property fails silently rather than at compile time.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Messages
{
    public partial class DealerSubMessageChatPage : BaseContentPage<ViewModels.PagesViewModels.DealerSubMessageChatPageViewModel>
    {
        /// <summary>
        /// Holds the title view that InitializeComponent creates and places in Shell.TitleView; it
        /// stays null until InitializeComponent runs.
        /// </summary>
        private Controls.PageTitleView PageTitle;

        /// <summary>
        /// Builds the whole page in code. The state names "Default", "Busy", "NotAuth", "Error" and
        /// "Loaded" must match the strings the view model puts in ScreenMode, or no condition is
        /// shown. The ErrorsFrame is added after the StateContainer in the same single-cell Grid,
        /// so it draws on top of every state. The send frame's -1 left margin overlaps the entry
        /// frame's border so only one line shows between them. The Entry's return key and the send
        /// button run the same SendMessageMainCommand.
        /// </summary>
        private void InitializeComponent()
        {
            PageTitle = new Controls.PageTitleView();
            PageTitle.SetBinding(Controls.PageTitleView.TitleProperty, Translate("PageHeader_Messages"));
            PageTitle.SetValue(Controls.PageTitleView.IsLeftSystemButtonExistProperty, true);
            SetValue(Shell.TitleViewProperty, PageTitle);

            var backButtonBehavior = new BackButtonBehavior();
            backButtonBehavior.SetBinding(BackButtonBehavior.CommandProperty, "BackCommand");
            SetValue(Shell.BackButtonBehaviorProperty, backButtonBehavior);

            var outerContainer = new Grid { Padding = new Thickness(16) };

            var stateContainer = new Ascetic.UI.StateContainer { VerticalOptions = LayoutOptions.FillAndExpand };
            stateContainer.SetBinding(Ascetic.UI.StateContainer.StateProperty, "ScreenMode");

            stateContainer.Conditions.Add(CreateStateCondition("Default", new StackLayout()));

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "MainContentState.IsBusy");
            stateContainer.Conditions.Add(CreateStateCondition("Busy", busyIndicator));

            var notAuthView = new Cells.ScreenStateNotAuthView();
            notAuthView.SetBinding(Cells.ScreenStateNotAuthView.MainCommandProperty, "LoginCommand");
            stateContainer.Conditions.Add(CreateStateCondition("NotAuth", notAuthView));

            var errorView = new Cells.ScreenStateErrorView();
            errorView.SetBinding(Cells.ScreenStateErrorView.MainCommandProperty, "ReloadContentCommand");
            stateContainer.Conditions.Add(CreateStateCondition("Error", errorView));

            var loadedLayout = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star }
                },
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var scrollView = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(scrollView, 0);

            var scrollContent = new StackLayout();
            scrollContent.Children.Add(CreateMasterMessageGrid());

            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshSubMessagesCommand");

            var subMessageList = new StackLayout();
            subMessageList.SetBinding(BindableLayout.ItemsSourceProperty, "DealerSubMessageList");
            subMessageList.Spacing = 15;
            BindableLayout.SetItemTemplate(subMessageList, new DataTemplate(LoadSubMessageTemplate));

            refreshView.Content = subMessageList;
            scrollContent.Children.Add(refreshView);
            scrollView.Content = scrollContent;
            loadedLayout.Children.Add(scrollView);

            var inputBar = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.End,
                BackgroundColor = Color.White
            };
            Grid.SetRow(inputBar, 1);

            inputBar.Children.Add(new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = FindResource<Color>("DelimiterColor")
            });

            var inputRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            var messageFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HasShadow = false,
                BorderColor = FindResource<Color>("BorderColor"),
                CornerRadius = 0,
                Padding = new Thickness(10)
            };
            messageFrame.SetBinding(VisualElement.IsVisibleProperty, "IsText");

            var messageEntry = new Entry
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5)
            };
            messageEntry.SetBinding(Entry.PlaceholderProperty, Translate("FormMessages_LabelAddComment"));
            messageEntry.PlaceholderColor = FindResource<Color>("SecondaryTextColor");
            messageEntry.FontSize = 14;
            messageEntry.SetBinding(Entry.TextProperty, "MessageText.Value");
            messageEntry.TextColor = FindResource<Color>("PrimaryTextColor");
            messageEntry.BackgroundColor = Color.White;
            messageEntry.SetBinding(Entry.ReturnCommandProperty, "SendMessageMainCommand");
            messageFrame.Content = messageEntry;
            inputRow.Children.Add(messageFrame);

            var sendFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = Color.White,
                HasShadow = false,
                BorderColor = FindResource<Color>("BorderColor"),
                CornerRadius = 0,
                Padding = new Thickness(0),
                Margin = new Thickness(-1, 0, 0, 0)
            };
            sendFrame.SetBinding(VisualElement.IsVisibleProperty, "IsText");

            var sendButton = new ImageButton
            {
                Margin = new Thickness(10, 5, 5, 5),
                Source = "send_btn",
                Aspect = Aspect.AspectFit,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            sendButton.SetBinding(ImageButton.CommandProperty, "SendMessageMainCommand");
            sendFrame.Content = sendButton;
            inputRow.Children.Add(sendFrame);

            inputBar.Children.Add(inputRow);
            loadedLayout.Children.Add(inputBar);

            stateContainer.Conditions.Add(CreateStateCondition("Loaded", loadedLayout));
            outerContainer.Children.Add(stateContainer);

            var errors = new Controls.ErrorsFrame();
            errors.SetBinding(Controls.ErrorsFrame.ErrorsCollectionProperty, "Errors");
            outerContainer.Children.Add(errors);

            Content = outerContainer;
        }

        /// <summary>
        /// Called once from InitializeComponent. Its result goes into the same scroll content as
        /// the replies list, so the master message scrolls away with the replies. Every data path
        /// here starts at DealerMasterMessage on the page's binding context.
        /// </summary>
        private Grid CreateMasterMessageGrid()
        {
            // Three columns: an Auto caption column and two Star columns that split the rest
            // evenly. Rows 0-7 hold content; the ninth, fixed at 20, is only spacing before the
            // replies.
            var grid = new Grid
            {
                RowSpacing = 10,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(20) }
                }
            };

            // The bold look comes from both the SegoeUIBold font resource and FontAttributes.Bold.
            // TailTruncation keeps the model on one line and cuts its end.
            var modelLabel = CreateLabel("SegoeUIBold", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            modelLabel.FontAttributes = FontAttributes.Bold;
            modelLabel.LineBreakMode = LineBreakMode.TailTruncation;
            modelLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.ModelDescr");
            // Spans columns 0-1 so it shares row 0 with the date in column 2 without overlapping
            // it.
            AddToGrid(grid, modelLabel, 0, 0, 2);

            // Each span is bound on its own and keeps a fixed color: direction in dark red, type
            // in dark green. The label as a whole truncates at its tail.
            var feedbackLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            feedbackLabel.LineBreakMode = LineBreakMode.TailTruncation;
            var directionSpan = new Span { TextColor = Color.DarkRed };
            directionSpan.SetBinding(Span.TextProperty, "DealerMasterMessage.FeedbackDirectionDescr");
            var typeSpan = new Span { TextColor = Color.DarkGreen };
            typeSpan.SetBinding(Span.TextProperty, "DealerMasterMessage.MainFeedbackTypeDescr");
            feedbackLabel.FormattedText = new FormattedString
            {
                Spans = { directionSpan, new Span { Text = " " }, typeSpan }
            };
            // The middle span holds a single space so direction and type do not run together. With
            // both bound values empty, the line shows just that space.
            AddToGrid(grid, feedbackLabel, 1, 0, 2);

            // A single span inside FormattedText gives the reason its own dark blue color while
            // the label keeps the shared font and size.
            var reasonLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            reasonLabel.LineBreakMode = LineBreakMode.TailTruncation;
            var reasonSpan = new Span { TextColor = Color.DarkBlue };
            reasonSpan.SetBinding(Span.TextProperty, "DealerMasterMessage.SubFeedbackReasonDescr");
            reasonLabel.FormattedText = new FormattedString { Spans = { reasonSpan } };
            AddToGrid(grid, reasonLabel, 2, 0, 2);

            // HorizontalOptions End pushes the label to the right edge of column 2, and
            // HorizontalTextAlignment End keeps its text right-aligned if the label is wider than
            // the text.
            var dateLabel = CreateLabel("SegoeUIRegular", 12, "SecondaryTextColor", LayoutOptions.Center, LayoutOptions.End);
            dateLabel.HorizontalTextAlignment = TextAlignment.End;
            dateLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.DcumentDate");
            // Sits in column 2 of row 0 beside the model. Status goes in row 2 beside the reason,
            // and row 1 has nothing on the right.
            AddToGrid(grid, dateLabel, 0, 2);

            // Uses the same right-aligned secondary style as the date, one row lower.
            var statusLabel = CreateLabel("SegoeUIRegular", 12, "SecondaryTextColor", LayoutOptions.Center, LayoutOptions.End);
            statusLabel.HorizontalTextAlignment = TextAlignment.End;
            statusLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.StatusDescr");
            AddToGrid(grid, statusLabel, 2, 2);

            // Spans all three columns, so the line runs the full width under the header rows.
            AddToGrid(grid, CreateDelimiter(), 3, 0, 3);

            // Captions sit alone in the Auto column 0, so the widest caption sets that column's
            // width for every row. For example, with a 300-wide grid and an 80-wide caption,
            // columns 1 and 2 each get (300 - 80) / 2 = 110, ignoring column spacing.
            var messageIdCaption = CreateLabel("SegoeUIRegular", 14, "SecondaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            messageIdCaption.LineBreakMode = LineBreakMode.TailTruncation;
            messageIdCaption.SetBinding(Label.TextProperty, Translate("FormMessages_LabelMessageID"));
            AddToGrid(grid, messageIdCaption, 4, 0);

            // Row 5 pairs this caption with the dealer value in columns 1-2, matching the message
            // ID layout in row 4.
            var dealerCaption = CreateLabel("SegoeUIRegular", 14, "SecondaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            dealerCaption.LineBreakMode = LineBreakMode.TailTruncation;
            dealerCaption.SetBinding(Label.TextProperty, Translate("FormMessages_Label_Dealer"));
            AddToGrid(grid, dealerCaption, 5, 0);

            var feedbackIdLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            feedbackIdLabel.LineBreakMode = LineBreakMode.WordWrap;
            feedbackIdLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.FeedbackId");
            // Starts in column 1 to sit beside its caption in the Auto column and spans the two
            // Star columns. WordWrap lets long IDs grow the row instead of being cut.
            AddToGrid(grid, feedbackIdLabel, 4, 1, 2);

            // Like the feedback ID, it starts in column 1 beside its caption and wraps, so a long
            // dealer name makes row 5 taller.
            var dealerLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            dealerLabel.LineBreakMode = LineBreakMode.WordWrap;
            dealerLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.DealerDescr");
            AddToGrid(grid, dealerLabel, 5, 1, 2);

            // A second full-width line in row 6 separates the ID and dealer details from the
            // message body in row 7.
            AddToGrid(grid, CreateDelimiter(), 6, 0, 3);

            // FillAndExpand makes the label take the whole width of its three-column span, so the
            // wrapped lines break at the grid's right edge.
            var messageTextLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.FillAndExpand);
            messageTextLabel.LineBreakMode = LineBreakMode.WordWrap;
            messageTextLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.MessageText");
            // Spans all columns and wraps, so long message text sets the height of row 7.
            AddToGrid(grid, messageTextLabel, 7, 0, 3);

            return grid;
        }

        /// <summary>
        /// Binds the "DealerMasterMessage.*" paths, which a DealerSubMessageList item lacks, so the
        /// list takes LoadSubMessageTemplate instead. The layout mirrors the master grid but uses a 0-height
        /// trailing row and head truncation throughout.
        /// </summary>
        private View CreateSubMessageTemplate()
        {
            // The final row is fixed at 0, so it adds no space beyond RowSpacing.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(0) }
                }
            };

            // Unlike the master grid, RowSpacing is left at the Grid default here. Row 8 is Auto
            // but has no view in it.
            var modelLabel = CreateLabel("SegoeUIBold", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            modelLabel.FontAttributes = FontAttributes.Bold;
            // HeadTruncation keeps text on one line and cuts its start, so the end of a long value
            // stays visible.
            modelLabel.LineBreakMode = LineBreakMode.HeadTruncation;
            modelLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.ModelDescr");
            AddToGrid(grid, modelLabel, 0, 0, 2);

            var feedbackLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            feedbackLabel.LineBreakMode = LineBreakMode.HeadTruncation;
            var directionSpan = new Span { TextColor = Color.DarkRed };
            directionSpan.SetBinding(Span.TextProperty, "DealerMasterMessage.FeedbackDirectionDescr");
            var typeSpan = new Span { TextColor = Color.DarkGreen };
            typeSpan.SetBinding(Span.TextProperty, "DealerMasterMessage.MainFeedbackTypeDescr");
            feedbackLabel.FormattedText = new FormattedString
            {
                Spans = { directionSpan, new Span { Text = " " }, typeSpan }
            };
            AddToGrid(grid, feedbackLabel, 1, 0, 2);

            var reasonLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            reasonLabel.LineBreakMode = LineBreakMode.HeadTruncation;
            var reasonSpan = new Span { TextColor = Color.DarkBlue };
            reasonSpan.SetBinding(Span.TextProperty, "DealerMasterMessage.SubFeedbackReasonDescr");
            reasonLabel.FormattedText = new FormattedString { Spans = { reasonSpan } };
            AddToGrid(grid, reasonLabel, 2, 0, 2);

            var dateLabel = CreateLabel("SegoeUIRegular", 12, "SecondaryTextColor", LayoutOptions.Center, LayoutOptions.End);
            dateLabel.HorizontalTextAlignment = TextAlignment.End;
            dateLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.DcumentDate");
            AddToGrid(grid, dateLabel, 0, 2);

            var statusLabel = CreateLabel("SegoeUIRegular", 12, "SecondaryTextColor", LayoutOptions.Center, LayoutOptions.End);
            statusLabel.HorizontalTextAlignment = TextAlignment.End;
            statusLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.StatusDescr");
            AddToGrid(grid, statusLabel, 2, 2);

            AddToGrid(grid, CreateDelimiter(), 3, 0, 3);

            // Unlike its counterpart in the master grid, this caption uses PrimaryTextColor. The
            // dealer caption below keeps SecondaryTextColor.
            var messageIdCaption = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            messageIdCaption.LineBreakMode = LineBreakMode.HeadTruncation;
            messageIdCaption.SetBinding(Label.TextProperty, Translate("FormMessages_LabelMessageID"));
            AddToGrid(grid, messageIdCaption, 4, 0);

            var feedbackIdLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            feedbackIdLabel.LineBreakMode = LineBreakMode.HeadTruncation;
            feedbackIdLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.FeedbackId");
            AddToGrid(grid, feedbackIdLabel, 4, 1, 2);

            var dealerCaption = CreateLabel("SegoeUIRegular", 14, "SecondaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            dealerCaption.LineBreakMode = LineBreakMode.HeadTruncation;
            dealerCaption.SetBinding(Label.TextProperty, Translate("FormMessages_Label_Dealer"));
            AddToGrid(grid, dealerCaption, 5, 0);

            // Unlike the other labels in this template, the dealer name is cut at its end, and it
            // uses SecondaryTextColor where the master grid uses PrimaryTextColor.
            var dealerLabel = CreateLabel("SegoeUIRegular", 14, "SecondaryTextColor", LayoutOptions.Start, LayoutOptions.Start);
            dealerLabel.LineBreakMode = LineBreakMode.TailTruncation;
            dealerLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.DealerDescr");
            AddToGrid(grid, dealerLabel, 5, 1, 2);

            AddToGrid(grid, CreateDelimiter(), 6, 0, 3);

            var messageTextLabel = CreateLabel("SegoeUIRegular", 14, "PrimaryTextColor", LayoutOptions.Start, LayoutOptions.FillAndExpand);
            // With HeadTruncation, even a long message takes a single line, and only its final
            // part is shown.
            messageTextLabel.LineBreakMode = LineBreakMode.HeadTruncation;
            messageTextLabel.SetBinding(Label.TextProperty, "DealerMasterMessage.MessageText");
            AddToGrid(grid, messageTextLabel, 7, 0, 3);

            return grid;
        }

        /// <summary>
        /// Wraps one view in a condition that the StateContainer shows when its State equals the
        /// given name. InitializeComponent calls it once for each of its five state names.
        /// </summary>
        private static Ascetic.UI.StateCondition CreateStateCondition(string state, View content)
        {
            var condition = new Ascetic.UI.StateCondition { State = state };
            // FillAndExpand lets each state's content take the full height of the container.
            condition.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);
            condition.Content = content;
            return condition;
        }

        /// <summary>
        /// Font family and text color are resource keys resolved through FindResource, so an
        /// unknown key throws while the page is being built.
        /// </summary>
        private Label CreateLabel(string fontFamilyKey, double fontSize, string textColorKey, LayoutOptions verticalOptions, LayoutOptions horizontalOptions)
        {
            // Returns a new Label on each call, so no two grid cells ever share a view. Callers
            // set truncation, bindings and other properties afterwards.
            return new Label
            {
                FontFamily = FindResource<string>(fontFamilyKey),
                FontSize = fontSize,
                TextColor = FindResource<Color>(textColorKey),
                VerticalOptions = verticalOptions,
                HorizontalOptions = horizontalOptions
            };
        }

        /// <summary>
        /// A 1-unit line in DelimiterColor. Each call returns a new BoxView because a view can have
        /// only one parent.
        /// </summary>
        private BoxView CreateDelimiter()
        {
            return new BoxView
            {
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Color = FindResource<Color>("DelimiterColor")
            };
        }

        /// <summary>
        /// Sets the row, column and optional span as attached properties before adding the view.
        /// For example, AddToGrid(grid, label, 0, 0, 2) places the label in row 0, covering columns
        /// 0 and 1.
        /// </summary>
        private static void AddToGrid(Grid grid, View view, int row, int column, int columnSpan = 1)
        {
            Grid.SetRow(view, row);
            Grid.SetColumn(view, column);
            // A span of 1 is the Grid default, so it is only set when wider.
            if (columnSpan > 1)
            {
                Grid.SetColumnSpan(view, columnSpan);
            }
            // Each view gets one parent, so every call must pass a newly created view, as the
            // callers here do.
            grid.Children.Add(view);
        }

        private T FindResource<T>(string key)
        {
            // Looks up the page's own resources first, then the application's. A key missing from
            // both makes the application indexer throw KeyNotFoundException. A stored value of
            // another type makes the cast throw. When T is Color, a null value also makes the cast
            // throw.
            return (T)(Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key]);
        }
    }
}

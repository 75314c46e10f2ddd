namespace SyroLix.Views.Pages.Cars.Templates {
    using Xamarin.Forms;
    
    
    public partial class SSITemplate : Xamarin.Forms.ContentView {
        /// <summary>
        /// Builds one answer row on each call, so every item gets its own views: a checkbox image,
        /// a radio image and the label side by side, with a text box below. Returning object lets
        /// it serve as a DataTemplate's Func&lt;object&gt;.
        /// </summary>
        private object LoadDataTemplate() {
        StackLayout __rootElement = new StackLayout();
        StackLayout __StackLayout1 = new StackLayout();
        __StackLayout1.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
        __StackLayout1.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        __StackLayout1.SetValue(StackLayout.SpacingProperty, 15.0);
        Image radioBunttonCheckBox = new Image();
        radioBunttonCheckBox.SetValue(Image.SourceProperty, ImageSource.FromFile("checkbox_false"));
        radioBunttonCheckBox.SetValue(Image.AspectProperty, Aspect.AspectFit);
        radioBunttonCheckBox.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
        radioBunttonCheckBox.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        radioBunttonCheckBox.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
        // Hidden unless the trigger below matches. Only AnswerTypeId 3 shows the checkbox and only
        // 2 shows the radio image, so any other type shows neither.
        radioBunttonCheckBox.SetValue(VisualElement.IsVisibleProperty, false);
        DataTrigger __DataTrigger1 = new DataTrigger(typeof(Image)) {
            Binding = new Binding("AnswerTypeId"), 
            Value = "3"};
        Setter __Setter1 = new Setter() {
            Property = VisualElement.IsVisibleProperty, 
            Value = true};
        __DataTrigger1.Setters.Add(__Setter1);
        radioBunttonCheckBox.Triggers.Add(__DataTrigger1);
        // While IsChecked matches, the checked picture replaces the one set above; when it stops
        // matching, the trigger puts the unchecked one back.
        DataTrigger __DataTrigger2 = new DataTrigger(typeof(Image)) {
            Binding = new Binding("IsChecked"), 
            Value = "True"};
        Setter __Setter2 = new Setter() {
            Property = Image.SourceProperty, 
            Value = ImageSource.FromFile("checkbox_true")};
        __DataTrigger2.Setters.Add(__Setter2);
        radioBunttonCheckBox.Triggers.Add(__DataTrigger2);
        TapGestureRecognizer __TapGestureRecognizer1 = new TapGestureRecognizer();
        // Both images and the label run the item's CheckAnswerCommand, so a tap anywhere on the
        // row runs the same command.
        __TapGestureRecognizer1.SetBinding(TapGestureRecognizer.CommandProperty, "CheckAnswerCommand");
        radioBunttonCheckBox.GestureRecognizers.Add(__TapGestureRecognizer1);
        __StackLayout1.Children.Add(radioBunttonCheckBox);
        Image radioButtonCircleRadioButton = new Image();
        radioButtonCircleRadioButton.SetValue(Image.SourceProperty, ImageSource.FromFile("radiobutton_false"));
        radioButtonCircleRadioButton.SetValue(Image.AspectProperty, Aspect.AspectFit);
        radioButtonCircleRadioButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);
        radioButtonCircleRadioButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        radioButtonCircleRadioButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
        // Same pattern as the checkbox: hidden until AnswerTypeId is 2, with the picture swapped
        // while IsChecked matches.
        radioButtonCircleRadioButton.SetValue(VisualElement.IsVisibleProperty, false);
        DataTrigger __DataTrigger3 = new DataTrigger(typeof(Image)) {
            Binding = new Binding("AnswerTypeId"), 
            Value = "2"};
        Setter __Setter3 = new Setter() {
            Property = VisualElement.IsVisibleProperty, 
            Value = true};
        __DataTrigger3.Setters.Add(__Setter3);
        radioButtonCircleRadioButton.Triggers.Add(__DataTrigger3);
        DataTrigger __DataTrigger4 = new DataTrigger(typeof(Image)) {
            Binding = new Binding("IsChecked"), 
            Value = "True"};
        Setter __Setter4 = new Setter() {
            Property = Image.SourceProperty, 
            Value = ImageSource.FromFile("radiobutton_true")};
        __DataTrigger4.Setters.Add(__Setter4);
        radioButtonCircleRadioButton.Triggers.Add(__DataTrigger4);
        TapGestureRecognizer __TapGestureRecognizer2 = new TapGestureRecognizer();
        __TapGestureRecognizer2.SetBinding(TapGestureRecognizer.CommandProperty, "CheckAnswerCommand");
        radioButtonCircleRadioButton.GestureRecognizers.Add(__TapGestureRecognizer2);
        __StackLayout1.Children.Add(radioButtonCircleRadioButton);
        Label descriptionLabel = new Label();
        descriptionLabel.SetValue(Label.LineBreakModeProperty, LineBreakMode.WordWrap);
        // The casts throw if the resource found is of another type.
        descriptionLabel.FontFamily = (string)FindStaticResource("SegoeUIRegular");
        descriptionLabel.SetValue(Label.FontSizeProperty, 14.0);
        descriptionLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        descriptionLabel.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        descriptionLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Start);
        descriptionLabel.SetValue(View.MarginProperty, new Thickness(0.0));
        descriptionLabel.SetBinding(Label.TextProperty, "Descr");
        descriptionLabel.TextColor = (Color)FindStaticResource("PrimaryTextColor");
        TapGestureRecognizer __TapGestureRecognizer3 = new TapGestureRecognizer();
        __TapGestureRecognizer3.SetBinding(TapGestureRecognizer.CommandProperty, "CheckAnswerCommand");
        descriptionLabel.GestureRecognizers.Add(__TapGestureRecognizer3);
        // Checked answers use the bold face and the False trigger puts the regular face back. A
        // value that is neither True nor False leaves the regular font set above.
        DataTrigger __DataTrigger5 = new DataTrigger(typeof(Label)) {
            Binding = new Binding("IsChecked"), 
            Value = "True"};
        Setter __Setter5 = new Setter() {
            Property = Label.FontFamilyProperty, 
            Value = FindStaticResource("SegoeUIBold")};
        __DataTrigger5.Setters.Add(__Setter5);
        Setter __Setter6 = new Setter() {
            Property = Label.FontAttributesProperty, 
            Value = FontAttributes.Bold};
        __DataTrigger5.Setters.Add(__Setter6);
        descriptionLabel.Triggers.Add(__DataTrigger5);
        DataTrigger __DataTrigger6 = new DataTrigger(typeof(Label)) {
            Binding = new Binding("IsChecked"), 
            Value = "False"};
        Setter __Setter7 = new Setter() {
            Property = Label.FontFamilyProperty, 
            Value = FindStaticResource("SegoeUIRegular")};
        __DataTrigger6.Setters.Add(__Setter7);
        Setter __Setter8 = new Setter() {
            Property = Label.FontAttributesProperty, 
            Value = FontAttributes.None};
        __DataTrigger6.Setters.Add(__Setter8);
        descriptionLabel.Triggers.Add(__DataTrigger6);
        __StackLayout1.Children.Add(descriptionLabel);
        __rootElement.Children.Add(__StackLayout1);
        Frame __Frame1 = new Frame();
        // The text box shows only for items whose IsText is true, whatever the answer type.
        __Frame1.SetBinding(VisualElement.IsVisibleProperty, "IsText");
        __Frame1.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        __Frame1.SetValue(VisualElement.BackgroundColorProperty, Color.White);
        __Frame1.SetValue(Frame.HasShadowProperty, false);
        __Frame1.BorderColor = (Color)FindStaticResource("BorderColor");
        __Frame1.SetValue(Frame.CornerRadiusProperty, 0f);
        __Frame1.SetValue(Xamarin.Forms.Layout.PaddingProperty, new Thickness(10.0));
        Entry editText = new Entry();
        // Entry.Text binds two-way by default, so typing writes TextValue back to the item.
        editText.SetBinding(Entry.TextProperty, "TextValue");
        editText.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
        editText.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        editText.SetValue(View.MarginProperty, new Thickness(3.0));
        editText.FontFamily = (string)FindStaticResource("SegoeUIRegular");
        editText.SetValue(Entry.FontSizeProperty, 14.0);
        editText.PlaceholderColor = (Color)FindStaticResource("SecondaryTextColor");
        editText.SetValue(Entry.PlaceholderProperty, "Дополнительная информация...");
        editText.SetValue(Entry.TextColorProperty, Color.Black);
        editText.SetValue(VisualElement.BackgroundColorProperty, Color.White);
        __Frame1.SetValue(ContentView.ContentProperty, editText);
        __rootElement.Children.Add(__Frame1);
        return __rootElement;
        }
    }
}

/*
 * Builds in code the item template for a list of answers. Each item shows a checkbox image and a
 * wrapped label side by side, with a white framed text entry underneath. Every value comes from
 * bindings on the item's binding context: IsChecked drives data triggers on the image and label,
 * Descr supplies the label text, TextValue feeds the entry, and IsText shows or hides the frame.
 * Tapping the image or the label runs the item's CheckAnswerCommand. Fonts and colours are read
 * through GetResource, which looks in this view's resources before the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates
{
    public partial class SSITemplate : ContentView
    {
        private object GetResource(string key)
        {
            // A key defined on this view wins over the application-wide one. If neither dictionary
            // has the key, the indexer on the application resources throws instead of returning
            // null.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private DataTemplate CreateAnswerTemplate()
        {
            // Passing the factory method rather than a built view makes the template call
            // CreateAnswerView once per item, so each row gets its own controls, triggers and
            // gesture recognizers.
            return new DataTemplate(CreateAnswerView);
        }

        private View CreateAnswerView()
        {
            var checkImage = new Image
            {
                Source = ImageSource.FromFile("checkbox_false"),
                Aspect = Aspect.AspectFit,
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            // While IsChecked matches, the setter swaps in the checked image. When it stops
            // matching, the source falls back to the unchecked image set above.
            var checkedImageTrigger = new DataTrigger(typeof(Image))
            {
                Binding = new Binding("IsChecked"),
                Value = "True"
            };
            checkedImageTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("checkbox_true") });
            checkImage.Triggers.Add(checkedImageTrigger);
            // The image and the label each get their own recognizer bound to the same command, so
            // a tap on either one runs it.
            var imageTap = new TapGestureRecognizer();
            imageTap.SetBinding(TapGestureRecognizer.CommandProperty, "CheckAnswerCommand");
            checkImage.GestureRecognizers.Add(imageTap);

            var answerLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                FontFamily = (string)GetResource("SegoeUIRegular"),
                FontSize = 14d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0d),
                TextColor = (Color)GetResource("PrimaryTextColor")
            };
            answerLabel.SetBinding(Label.TextProperty, "Descr");
            var labelTap = new TapGestureRecognizer();
            labelTap.SetBinding(TapGestureRecognizer.CommandProperty, "CheckAnswerCommand");
            answerLabel.GestureRecognizers.Add(labelTap);

            // The checked trigger switches the label to the bold font family and bold attributes.
            var checkedLabelTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsChecked"),
                Value = "True"
            };
            checkedLabelTrigger.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = GetResource("SegoeUIBold") });
            checkedLabelTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            answerLabel.Triggers.Add(checkedLabelTrigger);

            // The unchecked trigger explicitly puts back the regular font and clears the
            // attributes.
            var uncheckedLabelTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsChecked"),
                Value = "False"
            };
            uncheckedLabelTrigger.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = GetResource("SegoeUIRegular") });
            uncheckedLabelTrigger.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.None });
            answerLabel.Triggers.Add(uncheckedLabelTrigger);

            var answerRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 15d
            };
            answerRow.Children.Add(checkImage);
            answerRow.Children.Add(answerLabel);

            var textEntry = new Entry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(3d),
                FontFamily = (string)GetResource("SegoeUIRegular"),
                FontSize = 14d,
                PlaceholderColor = (Color)GetResource("SecondaryTextColor"),
                Placeholder = "Дополнительная информация...",
                TextColor = Color.Black,
                BackgroundColor = Color.White
            };
            // Entry.Text binds two-way by default, so typed text is written back to TextValue.
            textEntry.SetBinding(Entry.TextProperty, "TextValue");

            var textFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                HasShadow = false,
                BorderColor = (Color)GetResource("BorderColor"),
                CornerRadius = 0f,
                Padding = new Thickness(10d),
                Content = textEntry
            };
            // The frame and its entry are laid out only when the item's IsText is true.
            textFrame.SetBinding(VisualElement.IsVisibleProperty, "IsText");

            // The default vertical stack places the answer row above the optional text frame.
            var root = new StackLayout();
            root.Children.Add(answerRow);
            root.Children.Add(textFrame);
            return root;
        }
    }
}

/*
 * Builds the survey view in code, with a header, car description, rating scale, question list,
 * busy indicator and submit button, all bound by property name to the inherited BindingContext.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.Extensions;
using SyroLix.Views.Converters;

namespace SyroLix.Views.Pages.Cars.Templates
{
    public partial class SSITemplate : ContentView
    {
        public SSITemplate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;

            var headerLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                FontFamily = GetResource<string>("SegoeUIBold"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.Blue
            };
            headerLabel.SetBinding(Label.TextProperty, "HeaderText");

            var headerFrame = new Frame
            {
                HasShadow = false,
                BorderColor = Color.LightGray,
                BackgroundColor = Color.White,
                CornerRadius = 0,
                Padding = new Thickness(10),
                Content = headerLabel
            };

            var carDescriptionLabel = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                FontFamily = GetResource<string>("SegoeUIBold"),
                FontAttributes = FontAttributes.Bold,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = GetResource<Color>("PrimaryTextColor")
            };
            carDescriptionLabel.SetBinding(Label.TextProperty, "CarDescr");

            var overallSatisfiedLabel = new Label
            {
                TextColor = GetResource<Color>("SecondaryTextColor"),
                FontFamily = GetResource<string>("SegoeUIRegular"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            overallSatisfiedLabel.SetBinding(Label.TextProperty, Translate("FormJobOrder_Label_OverallSatisfied"));

            var scaleItemsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0
            };
            scaleItemsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "ExampleSurveyTableItems");
            BindableLayout.SetItemTemplate(scaleItemsLayout,
                new DataTemplate(CreateNumberItemTemplate));

            var notSatisfiedLabel = new Label
            {
                TextColor = GetResource<Color>("SecondaryTextColor"),
                FontFamily = GetResource<string>("SegoeUIRegular"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Start
            };
            notSatisfiedLabel.SetBinding(Label.TextProperty, Translate("FormJobOrder_Label_NotSatisfied"));

            var completelySatisfiedLabel = new Label
            {
                TextColor = GetResource<Color>("SecondaryTextColor"),
                FontFamily = GetResource<string>("SegoeUIRegular"),
                FontSize = 12,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            completelySatisfiedLabel.SetBinding(Label.TextProperty, Translate("FormJobOrder_Label_СompletelySatisfied"));

            var scaleCaptionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            scaleCaptionsLayout.Children.Add(notSatisfiedLabel);
            scaleCaptionsLayout.Children.Add(completelySatisfiedLabel);

            var scaleLayout = new StackLayout
            {
                Spacing = 5,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            scaleLayout.Children.Add(overallSatisfiedLabel);
            scaleLayout.Children.Add(scaleItemsLayout);
            scaleLayout.Children.Add(scaleCaptionsLayout);

            var questionsLayout = new StackLayout
            {
                Spacing = 20
            };
            questionsLayout.SetBinding(VisualElement.IsEnabledProperty,
                new Binding("IsReadOnlySurvey", converter: new InverseBoolConverter()));
            questionsLayout.SetBinding(BindableLayout.ItemsSourceProperty, "QuestionSSIItems");
            BindableLayout.SetItemTemplate(questionsLayout,
                new DataTemplate(new QuestionTemplateLoader { root = this }.LoadDataTemplate));

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.Center
            };
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "SendSurveyContentState.IsBusy");
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "SendSurveyContentState.IsBusy");

            var submitButton = new Button
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                TextTransform = TextTransform.Uppercase
            };
            submitButton.SetBinding(Button.TextProperty, Translate("FormJobOrder_Button_SubmitResults"));
            submitButton.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("IsReadOnlySurvey", converter: new InverseBoolConverter()));
            submitButton.SetBinding(Button.CommandProperty, "SendSurveySSICommand");

            var contentLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 30
            };
            contentLayout.Children.Add(headerFrame);
            contentLayout.Children.Add(carDescriptionLabel);
            contentLayout.Children.Add(scaleLayout);
            contentLayout.Children.Add(questionsLayout);
            contentLayout.Children.Add(busyIndicator);
            contentLayout.Children.Add(submitButton);

            Content = new ScrollView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                Content = contentLayout
            };
        }

        /// <summary>
        /// The cast fails at runtime if the application resource under this key holds another type.
        /// </summary>
        private static T GetResource<T>(string key) => (T)Application.Current.Resources[key];

        private static BindingBase Translate(string key) =>
            new TranslateExtension { Text = key }.ProvideValue(null);
    }
}

/*
 * Builds, in code, the view for one survey question: a bold numbered heading, a mark table, a
 * primary answer list and a secondary block with its own answer list.
 * QuestionTemplateLoader.LoadDataTemplate creates new controls on every call and binds them to the
 * question item, so each question gets its own tree. Answer rows are built on demand by two small
 * loaders that call back into the SSITemplate held in root, one through LoadDataTemplate and one
 * through CreateAnswerView. Each loader carries parentValues, the chain of enclosing template,
 * layout and question elements, innermost first.
 */
using System;
using System.Linq;
using SyroLix.Views.Controls;
using SyroLix.Views.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSITemplate : ContentView {
        private sealed class PrimaryAnswerTemplateLoader { internal object[] parentValues; internal SSITemplate root; internal object LoadDataTemplate() => root.LoadDataTemplate(); }
        /// <summary>
        /// Secondary rows come from root.CreateAnswerView rather than root.LoadDataTemplate, so the
        /// two lists can use different row views.
        /// </summary>
        private sealed class SecondaryAnswerTemplateLoader { internal object[] parentValues; internal SSITemplate root; internal object LoadDataTemplate() => root.CreateAnswerView(); }

        private sealed partial class QuestionTemplateLoader {
            internal SSITemplate root;
            /// <summary>
            /// Starts empty, so the chains built below hold only the elements passed to Parents.
            /// </summary>
            internal object[] parentValues = new object[0];

            internal object LoadDataTemplate() {
                var questionLayout = new StackLayout();
                // Gives each question tree its own name scope, so names registered in one item
                // cannot clash with another item's.
                NameScope.SetNameScope(questionLayout, new NameScope());

                // Checks the control's own resources first and falls back to the application
                // dictionary when root is null or lacks the key.
                object Resource(string key) =>
                    root != null && root.Resources.TryGetValue(key, out var value)
                        ? value
                        : Application.Current.Resources[key];

                // Puts the given elements ahead of this loader's chain; with parentValues empty,
                // Parents(t, s, q) yields [t, s, q].
                object[] Parents(params object[] elements) => elements.Concat(parentValues).ToArray();

                // While the bound AnswerTypeId matches the given id, IsVisible is set to true; the
                // targets start hidden, so each shows only for its answer type.
                DataTrigger ShowWhenAnswerType(Type targetType, string answerTypeId) => new DataTrigger(targetType) {
                    Binding = new Binding("AnswerTypeId"),
                    Value = answerTypeId,
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
                };

                var questionLabel = new Label {
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontFamily = (string)Resource("SegoeUIBold"),
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 14,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    TextColor = (Color)Resource("PrimaryTextColor")
                };
                var numberSpan = new Span();
                // With Number 3 and PrimaryDescr "Speed", the heading reads "3." then a
                // non-breaking space then "Speed", so the number cannot wrap away from the first
                // word.
                numberSpan.SetBinding(Span.TextProperty, "Number", stringFormat: "{0}.");
                var primaryDescrSpan = new Span();
                primaryDescrSpan.SetBinding(Span.TextProperty, "PrimaryDescr");
                questionLabel.FormattedText = new FormattedString {
                    Spans = { numberSpan, new Span { Text = "\u00A0" }, primaryDescrSpan }
                };
                questionLayout.Children.Add(questionLabel);

                var markTable = new SurveyMarkTable();
                // TwoWay, so a mark picked in the table is written back to RadioSelected on the
                // question item.
                markTable.SetBinding(SurveyMarkTable.RadioSelectedValueProperty, "RadioSelected", BindingMode.TwoWay);
                // Hidden by default; the trigger shows it only for answer type "6".
                markTable.IsVisible = false;
                markTable.Triggers.Add(ShowWhenAnswerType(typeof(SurveyMarkTable), "6"));
                questionLayout.Children.Add(markTable);

                var primaryAnswers = new StackLayout();
                primaryAnswers.SetBinding(BindableLayout.ItemsSourceProperty, "PrimaryAnswers");
                primaryAnswers.IsVisible = false;
                primaryAnswers.Spacing = 15;
                var primaryAnswerTemplate = new DataTemplate();
                // Copies root and the enclosing chain into the loader so each generated answer row
                // can reach the control and its ancestors.
                var primaryAnswerLoader = new PrimaryAnswerTemplateLoader {
                    parentValues = Parents(primaryAnswerTemplate, primaryAnswers, questionLayout),
                    root = root
                };
                ((IDataTemplate)primaryAnswerTemplate).LoadTemplate = primaryAnswerLoader.LoadDataTemplate;
                BindableLayout.SetItemTemplate(primaryAnswers, primaryAnswerTemplate);
                // Two triggers show the list for answer type "2" or "3"; for any other type it
                // stays hidden.
                primaryAnswers.Triggers.Add(ShowWhenAnswerType(typeof(StackLayout), "2"));
                primaryAnswers.Triggers.Add(ShowWhenAnswerType(typeof(StackLayout), "3"));
                questionLayout.Children.Add(primaryAnswers);

                var secondaryLayout = new StackLayout { Spacing = 15 };
                // Visibility of the whole secondary block follows IsSecondaryAvailable alone, not
                // the answer type.
                secondaryLayout.SetBinding(VisualElement.IsVisibleProperty, "IsSecondaryAvailable");

                var secondaryDescrLabel = new Label();
                secondaryDescrLabel.SetBinding(VisualElement.IsVisibleProperty, "SecondaryDescr", converter: new StringIsNotNullOrEmptyConverter());
                secondaryDescrLabel.LineBreakMode = LineBreakMode.WordWrap;
                secondaryDescrLabel.FontFamily = (string)Resource("SegoeUIRegular");
                secondaryDescrLabel.FontSize = 12;
                secondaryDescrLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                secondaryDescrLabel.VerticalOptions = LayoutOptions.Start;
                secondaryDescrLabel.SetBinding(Label.TextProperty, "SecondaryDescr");
                secondaryDescrLabel.TextColor = (Color)Resource("SecondaryTextColor");
                secondaryLayout.Children.Add(secondaryDescrLabel);

                var secondaryAnswers = new StackLayout();
                // Binds to Answers rather than PrimaryAnswers, and carries no answer-type trigger.
                secondaryAnswers.SetBinding(BindableLayout.ItemsSourceProperty, "Answers");
                secondaryAnswers.Spacing = 15;
                var secondaryAnswerTemplate = new DataTemplate();
                var secondaryAnswerLoader = new SecondaryAnswerTemplateLoader {
                    parentValues = Parents(secondaryAnswerTemplate, secondaryAnswers, secondaryLayout, questionLayout),
                    root = root
                };
                ((IDataTemplate)secondaryAnswerTemplate).LoadTemplate = secondaryAnswerLoader.LoadDataTemplate;
                BindableLayout.SetItemTemplate(secondaryAnswers, secondaryAnswerTemplate);
                secondaryLayout.Children.Add(secondaryAnswers);

                questionLayout.Children.Add(secondaryLayout);
                // Each call returns a new tree, so the template can inflate one per question item.
                return questionLayout;
            }
        }
    }
}

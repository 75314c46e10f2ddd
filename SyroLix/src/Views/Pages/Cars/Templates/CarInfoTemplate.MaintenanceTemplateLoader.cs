/*
 * Builds, in code, one row of the car's maintenance list: a tinted background, a description label
 * and a status icon, whose colour and image switch through data triggers bound to the item's
 * IsPassed and IsWarning properties. LoadDataTemplate creates the whole visual tree each time it
 * is called and looks up fonts and colours through FindStaticResource. FindStaticResource searches
 * the objects in parentValues and then the application resources, so parentValues should be filled
 * before loading when the row depends on page-level resources.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace SyroLix.Views.Pages.Cars.Templates
{
    public partial class CarInfoTemplate : ContentView
    {
        private sealed partial class MaintenanceTemplateLoader
        {
            /// <summary>
            /// Objects whose resources are searched in array order by FindStaticResource; a null
            /// array skips straight to the application resources.
            /// </summary>
            internal object[] parentValues;
            internal CarInfoTemplate root;

            internal object LoadDataTemplate()
            {
                Grid grid = new Grid();
                // Gives each created row its own name scope, so names registered inside one row
                // stay separate from other rows.
                NameScope.SetNameScope(grid, new NameScope());
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
                // The two star columns split the row width 60:40, so a 300-unit-wide row gives 180
                // to the description and 120 to the icon.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });

                // With neither trigger active, the background keeps this red. The 0.15 opacity
                // applies to the whole BoxView, so the colours set by the triggers are faded in
                // the same way.
                BoxView background = new BoxView
                {
                    Color = Color.FromRgb(199, 0, 31),
                    Opacity = 0.15,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetRow(background, 0);
                Grid.SetColumn(background, 0);
                Grid.SetColumnSpan(background, 4);

                // Each trigger replaces only the Color property while its binding matches, and the
                // default colour returns once the match ends.
                DataTrigger backgroundPassedTrigger = new DataTrigger(typeof(BoxView))
                {
                    Binding = new Binding("IsPassed"),
                    Value = "true"
                };
                backgroundPassedTrigger.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = Color.FromHex("#7AA95C") });
                background.Triggers.Add(backgroundPassedTrigger);

                DataTrigger backgroundWarningTrigger = new DataTrigger(typeof(BoxView))
                {
                    Binding = new Binding("IsWarning"),
                    Value = "true"
                };
                backgroundWarningTrigger.Setters.Add(new Setter { Property = BoxView.ColorProperty, Value = Color.FromHex("#595959") });
                background.Triggers.Add(backgroundWarningTrigger);
                grid.Children.Add(background);

                Label description = new Label();
                Grid.SetRow(description, 0);
                Grid.SetColumn(description, 0);
                // A missing key makes FindStaticResource throw KeyNotFoundException, which leaves
                // LoadDataTemplate without a row. A resource of another type fails this cast.
                description.FontFamily = (string)FindStaticResource("SegoeUIRegular");
                description.FontSize = 14;
                description.HorizontalOptions = LayoutOptions.Start;
                description.VerticalOptions = LayoutOptions.Center;
                description.Margin = new Thickness(10, 0, 0, 0);
                // The text comes from the Descr property of the row's binding context.
                description.SetBinding(Label.TextProperty, new Binding("Descr"));
                description.TextColor = (Color)FindStaticResource("PrimaryTextColor");
                grid.Children.Add(description);

                Image statusIcon = new Image();
                Grid.SetRow(statusIcon, 0);
                Grid.SetColumn(statusIcon, 1);
                statusIcon.Aspect = Aspect.AspectFit;
                // The close icon is the default image. The triggers below swap it for the tick or
                // clock icon.
                statusIcon.Source = ImageSource.FromFile("close_icon");
                statusIcon.HorizontalOptions = LayoutOptions.End;
                statusIcon.VerticalOptions = LayoutOptions.Center;

                DataTrigger iconPassedTrigger = new DataTrigger(typeof(Image))
                {
                    Binding = new Binding("IsPassed"),
                    Value = "true"
                };
                iconPassedTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("tick_icon") });
                statusIcon.Triggers.Add(iconPassedTrigger);

                DataTrigger iconWarningTrigger = new DataTrigger(typeof(Image))
                {
                    Binding = new Binding("IsWarning"),
                    Value = "true"
                };
                iconWarningTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("clock_icon_2") });
                statusIcon.Triggers.Add(iconWarningTrigger);
                grid.Children.Add(statusIcon);

                return grid;
            }

            /// <summary>
            /// Resolves a key from the nearest enclosing parents first, then from the application
            /// resources.
            /// </summary>
            private object FindStaticResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // The first match wins, so a key defined on an earlier parent hides the
                        // same key on later parents and in the application resources.
                        if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
                        {
                            return value;
                        }
                        if (parent is ResourceDictionary dictionary && dictionary.TryGetValue(key, out object dictionaryValue))
                        {
                            return dictionaryValue;
                        }
                    }
                }

                // Application.Current and its Resources are checked for null, so a missing
                // application fails with the lookup exception below and not a
                // NullReferenceException.
                if (Application.Current != null && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out object applicationValue))
                {
                    return applicationValue;
                }

                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}

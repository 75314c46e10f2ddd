/*
 * Builds in code the item template for a car's document list. Each item is a vertical stack of
 * three labels bound to DocNumber, Header and Notes. Fonts and colours are looked up by key, first
 * in this view's resources and then in the application's.
 */
using Xamarin.CommunityToolkit.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages.Cars.Templates
{
	[XamlFilePath("Views\\Pages\\Cars\\Templates\\CarInfoTemplate.xaml")]
	public partial class CarInfoTemplate : ContentView
	{
		private DataTemplate CreateDocumentItemTemplate()
		{
			// The factory runs each time the template is instantiated, so every item gets its own
			// labels.
			return new DataTemplate(() =>
			{
				var layout = new StackLayout();

				var docNumberLabel = new Label();
				docNumberLabel.SetBinding(Label.TextProperty, "DocNumber");
				docNumberLabel.FontFamily = (string)FindStaticResource("SegoeUIBold");
				docNumberLabel.FontSize = 14;
				docNumberLabel.TextColor = (Color)FindStaticResource("SecondaryTextColor");
				layout.Children.Add(docNumberLabel);

				var headerLabel = new Label();
				headerLabel.SetBinding(Label.TextProperty, "Header");
				headerLabel.FontFamily = (string)FindStaticResource("SegoeUIRegular");
				headerLabel.FontSize = 14;
				headerLabel.TextColor = (Color)FindStaticResource("PrimaryTextColor");
				layout.Children.Add(headerLabel);

				var notesLabel = new Label();
				// Hides the notes label when Notes is null or empty, so a blank note takes no
				// space in the stack.
				notesLabel.SetBinding(VisualElement.IsVisibleProperty, "Notes", converter: new IsNotNullOrEmptyConverter());
				notesLabel.SetBinding(Label.TextProperty, "Notes");
				notesLabel.FontFamily = (string)FindStaticResource("SegoeUIRegular");
				notesLabel.FontSize = 14;
				notesLabel.TextColor = (Color)FindStaticResource("PrimaryTextColor");
				layout.Children.Add(notesLabel);

				return layout;
			});
		}

		private object FindStaticResource(string key)
		{
			// A key in this view's resources takes precedence over the same key in the
			// application's resources.
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			// Returns null when neither dictionary holds the key.
			return null;
		}
	}
}

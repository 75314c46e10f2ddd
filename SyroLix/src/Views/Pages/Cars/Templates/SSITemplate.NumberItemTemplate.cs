/*
 * Builds, in code, a borderless 40 by 40 tile that centers a bound number over a bound background
 * color, for SSITemplate to use as an item view. Colors and fonts come from resource lookups that
 * check this view's resources first and then the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
#pragma warning disable CS0105
using SyroLix.Views.Controls;

namespace SyroLix.Views.Pages.Cars.Templates {	
	[global::Xamarin.Forms.Xaml.XamlFilePath("Views\\Pages\\Cars\\Templates\\SSITemplate.xaml")]
	public partial class SSITemplate : global::Xamarin.Forms.ContentView {
		void __InitComponentRuntime () {
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml (this, typeof(global::SyroLix.Views.Pages.Cars.Templates.SSITemplate));
		}

		View CreateNumberItemTemplate () {
			var frame = new Frame {
				WidthRequest = 40d,
				HeightRequest = 40d,
				Margin = new Thickness (0d),
				Padding = new Thickness (0d),
				HasShadow = false,
				CornerRadius = 0f,
				BorderColor = Color.Transparent,
			};
			// The path resolves against each item's BindingContext, so the item supplies the tile
			// color.
			frame.SetBinding (VisualElement.BackgroundColorProperty, "BackgroundColor");

			var grid = new Grid {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness (0d),
				Padding = new Thickness (0d),
			};

			var label = new Label {
				TextColor = (Color)FindStaticResource ("PrimaryTextColor"),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				FontFamily = (string)FindStaticResource ("SegoeUIBold"),
				FontAttributes = FontAttributes.Bold,
				FontSize = 14d,
			};
			label.SetBinding (Label.TextProperty, "Number");

			grid.Children.Add (label);
			frame.Content = grid;
			return frame;
		}

		object FindStaticResource (string key) {
			if (Resources != null && Resources.TryGetValue (key, out var local))
				return local;
			// Local resources win over application-wide ones with the same key.
			var appResources = Application.Current?.Resources;
			if (appResources != null && appResources.TryGetValue (key, out var shared))
				return shared;
			return null;
		}
	}
}

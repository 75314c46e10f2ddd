/*
 * Builds in code the view for one basket item: a tappable header row holding a selection checkbox
 * image, a location icon and the item's description, above a stack of part rows generated from the
 * item's PartItemsList. Header bindings reach back to the page's view model for the select command
 * and the basket count, while the other bindings target the item itself.
 */
using SyroLix.ViewModels.PagesViewModels;
using SyroLix.Views.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BasketPage : BaseContentPage<BasketPageViewModel>
	{
		private View CreateBasketItemView()
		{
			var itemHeader = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				BackgroundColor = Color.White,
				Spacing = 10
			};

			var selectTap = new TapGestureRecognizer();
			// The template's binding context is the basket item, so the command is bound through
			// the page (source: this), and the item itself (".") is passed as the parameter.
			selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectItemCommand", source: this));
			selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
			itemHeader.GestureRecognizers.Add(selectTap);

			var checkBox = new Image
			{
				Source = "checkbox_false",
				Aspect = Aspect.AspectFit,
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.Center
			};
			// The basket's item count, passed through ValueMoreOneConverter, decides whether the
			// checkbox shows.
			checkBox.SetBinding(VisualElement.IsVisibleProperty,
				new Binding("BindingContext.BasketItemsList.Count", converter: new ValueMoreOneConverter(), source: this));

			// While IsSelected matches "True", the setter shows checkbox_true. Otherwise the
			// source goes back to checkbox_false.
			var selectedTrigger = new DataTrigger(typeof(Image))
			{
				Binding = new Binding("IsSelected"),
				Value = "True"
			};
			selectedTrigger.Setters.Add(new Setter { Property = Image.SourceProperty, Value = (ImageSource)"checkbox_true" });
			checkBox.Triggers.Add(selectedTrigger);
			itemHeader.Children.Add(checkBox);

			var locationIcon = new Image
			{
				Source = "location_icon",
				Aspect = Aspect.AspectFit,
				VerticalOptions = LayoutOptions.Center
			};
			itemHeader.Children.Add(locationIcon);

			var description = new Label
			{
				Padding = new Thickness(5),
				FontFamily = (string)FindStaticResource("SegoeUIRegular"),
				FontSize = 14,
				TextColor = (Color)FindStaticResource("PrimaryTextColor"),
				VerticalOptions = LayoutOptions.Center
			};
			description.SetBinding(Label.TextProperty, "Descr");
			itemHeader.Children.Add(description);

			var partItems = new StackLayout { Spacing = 15 };
			partItems.SetBinding(BindableLayout.ItemsSourceProperty, "PartItemsList");
			// Each entry in PartItemsList becomes a child built by CreatePartItemView.
			BindableLayout.SetItemTemplate(partItems, new DataTemplate(CreatePartItemView));

			var itemLayout = new StackLayout { Spacing = 30 };
			itemLayout.Children.Add(itemHeader);
			itemLayout.Children.Add(partItems);
			return itemLayout;
		}

		private object FindStaticResource(string key)
		{
			// The page's own resources win. Otherwise the lookup falls back to application
			// resources, and there a missing key makes the indexer throw.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}

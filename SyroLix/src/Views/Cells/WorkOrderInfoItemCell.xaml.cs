/*
 * A reusable view that shows a header row (a type caption and two column captions) above a list of
 * work order info items and their summed total. Each bindable property's change callback copies
 * the new value straight into a named label or layout from the XAML. The properties have getters
 * only, so values arrive through bindings or SetValue. A null new value is ignored, leaving the
 * previous text or items on screen.
 */
using SyroLix.Models.RestResponse;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkOrderInfoItemCell : ContentView
	{
		public WorkOrderInfoItemCell()
		{
			// Builds the named labels and layout that the change callbacks write into.
			InitializeComponent();
		}

		public static readonly BindableProperty TypeDescriptionProperty = BindableProperty.Create(
			"TypeDescription",
			typeof(string),
			typeof(WorkOrderInfoItemCell),
			propertyChanged: TypeDescriptionPropertyChanged);

		public static readonly BindableProperty Column1DescriptionProperty = BindableProperty.Create(
			"Column1Description",
			typeof(string),
			typeof(WorkOrderInfoItemCell),
			propertyChanged: Column1DescriptionPropertyChanged);

		public static readonly BindableProperty Column2DescriptionProperty = BindableProperty.Create(
			"Column2Description",
			typeof(string),
			typeof(WorkOrderInfoItemCell),
			propertyChanged: Column2DescriptionPropertyChanged);

		/// <summary>
		/// One property feeds both the item layout and the total label.
		/// </summary>
		public static readonly BindableProperty ContentCollectionProperty = BindableProperty.Create(
			"ContentCollection",
			typeof(IEnumerable<WorkOrderInfoModel>),
			typeof(WorkOrderInfoItemCell),
			propertyChanged: ContentCollectionPropertyChanged);

		public string TypeDescription
		{
			get => (string)GetValue(TypeDescriptionProperty);
		}

		public string Column1Description
		{
			get => (string)GetValue(Column1DescriptionProperty);
		}

		public string Column2Description
		{
			get => (string)GetValue(Column2DescriptionProperty);
		}

		public IEnumerable<WorkOrderInfoModel> ContentCollection
		{
			get => (IEnumerable<WorkOrderInfoModel>)GetValue(ContentCollectionProperty);
		}

		static void TypeDescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			// The cast yields null for any other bindable type, and the callback then does
			// nothing.
			var control = bindable as WorkOrderInfoItemCell;
			if (control != null && newValue != null)
			{
				control.TypeDescriptionLabel.Text = (string)newValue;
			}
		}

		static void Column1DescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var control = bindable as WorkOrderInfoItemCell;
			if (control != null && newValue != null)
			{
				control.Column1DescriptionLabel.Text = (string)newValue;
			}
		}

		static void Column2DescriptionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var control = bindable as WorkOrderInfoItemCell;
			if (control != null && newValue != null)
			{
				control.Column2DescriptionLabel.Text = (string)newValue;
			}
		}

		static void ContentCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var control = bindable as WorkOrderInfoItemCell;
			if (control != null && newValue != null)
			{
				var collection = (IEnumerable<WorkOrderInfoModel>)newValue;
				if (collection == null)
				{
					return;
				}
				// A null TotalSum counts as 0, so sums of 12.5, null and 3 give 15.5, shown with
				// two decimals in the current culture. Editing the same collection object does not
				// rerun this callback, so the total only changes when a new collection is
				// assigned.
				control.TotalPriceLabel.Text = $"{collection.Select(x => x.TotalSum ?? 0).Sum():N2}";
				// The layout builds one child per item in the collection.
				BindableLayout.SetItemsSource(control.WorkOrderInfoLayout, collection);
			}
		}
	}
}

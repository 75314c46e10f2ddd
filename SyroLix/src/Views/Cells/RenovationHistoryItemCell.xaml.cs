/*
 * Displays one service history entry and exposes four bindable properties, so a parent page or
 * list can pass in an item view model and toggle optional parts. The two notification flags are
 * applied directly to layouts declared in the companion XAML through their change callbacks. The
 * item view model is stored as a bindable value that the markup can bind against.
 */
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SyroLix.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RenovationHistoryItemCell : ContentView
    {
        /// <summary>
        /// Two-way mode lets a value assigned through this property flow back to the binding source
        /// as well as in from it.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty =
            BindableProperty.Create(nameof(ViewModel), typeof(ServiceHistoryItemViewModel), typeof(RenovationHistoryItemCell), defaultBindingMode: BindingMode.TwoWay, propertyChanged: ViewModelPropertyChanged);

        public static readonly BindableProperty ShowGoToFullInfoButtonProperty =
            BindableProperty.Create(nameof(ShowGoToFullInfoButton), typeof(bool), typeof(RenovationHistoryItemCell), defaultValue: true, defaultBindingMode: BindingMode.TwoWay, propertyChanged: ShowGoToFullInfoButtonPropertyChanged);

        /// <summary>
        /// The default is false. Xamarin.Forms runs the change callback only when the value
        /// actually changes, so binding false at the start leaves the layout's XAML visibility
        /// untouched.
        /// </summary>
        public static readonly BindableProperty IsNeedQualityNotifyVisibleProperty =
            BindableProperty.Create(nameof(IsNeedQualityNotifyVisible), typeof(bool), typeof(RenovationHistoryItemCell), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsNeedQualityNotifyVisiblePropertyChanged);

        public static readonly BindableProperty IsQualityCompleteNotifyVisibleProperty =
            BindableProperty.Create(nameof(IsQualityCompleteNotifyVisible), typeof(bool), typeof(RenovationHistoryItemCell), defaultValue: false, defaultBindingMode: BindingMode.TwoWay, propertyChanged: IsQualityCompleteNotifyVisiblePropertyChanged);

        public ServiceHistoryItemViewModel ViewModel
        {
            get => (ServiceHistoryItemViewModel) GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public bool ShowGoToFullInfoButton
        {
            get => (bool) GetValue(ShowGoToFullInfoButtonProperty);
            set => SetValue(ShowGoToFullInfoButtonProperty, value);
        }

        public bool IsNeedQualityNotifyVisible
        {
            get => (bool) GetValue(IsNeedQualityNotifyVisibleProperty);
            set => SetValue(IsNeedQualityNotifyVisibleProperty, value);
        }

        public bool IsQualityCompleteNotifyVisible
        {
            get => (bool) GetValue(IsQualityCompleteNotifyVisibleProperty);
            set => SetValue(IsQualityCompleteNotifyVisibleProperty, value);
        }

        private static void ViewModelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // This callback ignores a null view model, but the property itself still holds the
            // null.
            if (bindable is RenovationHistoryItemCell control && newValue != null)
            {
                control.ViewModel = (ServiceHistoryItemViewModel) newValue;
            }
        }

        private static void ShowGoToFullInfoButtonPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        /// <summary>
        /// Copies the flag onto the visibility of NeedQualityNotifyLayout: a bound true shows the
        /// notice, and a later false hides it.
        /// </summary>
        private static void IsNeedQualityNotifyVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The pattern match skips any other bindable type, and the null check stops the
            // unboxing cast from running on an absent value.
            if (bindable is RenovationHistoryItemCell control && newValue != null)
            {
                control.NeedQualityNotifyLayout.IsVisible = (bool) newValue;
            }
        }

        private static void IsQualityCompleteNotifyVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is RenovationHistoryItemCell control && newValue != null)
            {
                // Works the same way for the completed-quality notice. The two flags are
                // independent, so both notices can show at once.
                control.QualityCompletedNotifyLayout.IsVisible = (bool) newValue;
            }
        }

        public RenovationHistoryItemCell()
        {
            // Builds the XAML tree, including the named layouts that the visibility callbacks
            // write to.
            InitializeComponent();
        }
    }
}

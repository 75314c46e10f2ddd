// Stand-in for ReactiveUI.XamForms' ReactiveContentPage<TViewModel>: a ContentPage that is an
// IViewFor<TViewModel>, whose ViewModel and BindingContext are kept in step both ways.
using Xamarin.Forms;

namespace ReactiveUI.XamForms
{
    public class ReactiveContentPage<TViewModel> : ContentPage, IViewFor<TViewModel> where TViewModel : class
    {
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel),
            typeof(TViewModel), typeof(ReactiveContentPage<TViewModel>), null, BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => bindable.BindingContext = newValue);

        public TViewModel ViewModel
        {
            get => (TViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel)value;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            ViewModel = BindingContext as TViewModel;
        }
    }
}

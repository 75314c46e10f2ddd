/*
 * Base class for popup pages. It stores the view model in a bindable property, mirrors each
 * assigned view model into BindingContext, and passes appearing and disappearing events to view
 * models that implement IPageVisibilityListener. The constructor's assignment goes through the
 * property-changed callback, so bindings work from the start.
 */
using System;
using ReactiveUI;
using Xamarin.Forms;
using Rg.Plugins.Popup.Pages;
using SyroLix.ViewModels;
using Core.ViewModels;
using System.ComponentModel;

namespace SyroLix.Views
{
    public class BasePopupPage<TViewModel> : PopupPage, IBasePopup<TViewModel> where TViewModel: BasePopupViewModel, INotifyPropertyChanged
    {
        public TViewModel ViewModel
        {
            // Backed by ViewModelProperty, so both code and XAML bindings set the same value.
            get => (TViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        public BasePopupPage()
        {
            // Setting the property here fires OnViewModelChanged, so BindingContext is set from
            // construction on.
            ViewModel = Activator.CreateInstance<TViewModel>();
        }

        /// <summary>
        /// The non-generic IViewFor view model forwards to the typed property.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            // The cast throws InvalidCastException for an object of another type; null passes
            // through.
            set => ViewModel = (TViewModel)value;
        }

        /// <summary>
        /// The default is null with two-way binding, and every change runs OnViewModelChanged.
        /// </summary>
        public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(nameof(ViewModel),
            typeof(TViewModel), typeof(BasePopupPage<TViewModel>), null,
            BindingMode.TwoWay, propertyChanged: OnViewModelChanged);
        
        
        private static void OnViewModelChanged(BindableObject bindableObject, object oldValue, object newValue)
        {
            // Keeps BindingContext equal to the view model so XAML bindings resolve against it.
            bindableObject.BindingContext = newValue;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            (ViewModel as IPageVisibilityListener)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            (ViewModel as IPageVisibilityListener)?.OnDisappearing();
        }
    }
}

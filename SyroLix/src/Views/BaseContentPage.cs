/*
 * Base class for reactive content pages. It creates its own view model, tells view models that
 * implement IPageVisibilityListener when the page shows or hides, and lets the hardware back
 * button close an open popup before leaving the page.
 */
using System;
using Rg.Plugins.Popup.Services;
using ReactiveUI.XamForms;
using System.ComponentModel;
using SyroLix.ViewModels;
using Core.ViewModels;

namespace SyroLix.Views
{
    public class BaseContentPage<TPageModel> : ReactiveContentPage<TPageModel> where TPageModel: BaseViewModel, INotifyPropertyChanged
    {
        public BaseContentPage()
        {
            // Needs a public parameterless constructor on TPageModel; otherwise Activator throws
            // when the page is built.
            ViewModel = Activator.CreateInstance<TPageModel>();
        }

        protected override void OnAppearing()
        {
            // The base handler runs before the view model is notified.
            base.OnAppearing();

            (ViewModel as IPageVisibilityListener)?.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            (ViewModel as IPageVisibilityListener)?.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Only the top popup is removed per back press. Returning true consumes the press so
            // the page stays. PopAsync isn't awaited.
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
                return true;
            }
            
            return base.OnBackButtonPressed();
        }
    }
}

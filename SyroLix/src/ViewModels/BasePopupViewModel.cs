/*
 * Gives popup view models a close command that removes the top open popup and returns the value it
 * was called with as its result. Exceptions from the object's ThrownExceptions stream are logged
 * after 250 ms without a newer one, so a burst logs only its last exception. The subscription goes
 * into the base class's SubscriptionDisposables.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using Rg.Plugins.Popup.Services;
using Splat;

namespace SyroLix.ViewModels
{
    public abstract class BasePopupViewModel : BaseViewModel
    {
        public static readonly int DEFAULT_RESULT_CODE;
        public ReactiveCommand<Unit, Unit> LoginCommand { get; set; }
        public ReactiveCommand<Object, Object> CloseCommand { get; }

        protected BasePopupViewModel()
        {
            // The command's output is its input, so subscribers receive whatever code was passed
            // to Execute.
            CloseCommand = ReactiveCommand.CreateFromTask<Object, Object>(async code =>
            {
                // Popping is skipped when the popup stack is empty; the code is returned either
                // way.
                if (PopupNavigation.Instance.PopupStack.Count > 0)
                    await PopupNavigation.Instance.PopAsync();
                return code;
            });
            
            Observable
                .Merge(ThrownExceptions)
                .Throttle(TimeSpan.FromMilliseconds(250), RxApp.MainThreadScheduler)
                .Subscribe(ex =>
                {
                    LogHost.Log<BasePopupViewModel>(this).Error(ex);
                }).DisposeWith(SubscriptionDisposables);
        }
    }
}

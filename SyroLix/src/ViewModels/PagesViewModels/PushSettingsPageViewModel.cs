/*
 * Binds the push notification switch to the user's setting. The initial value comes from Settings,
 * later changes from UserManager update the switch, and user toggles are debounced and passed to
 * UserManager.PushEnabled. ScreenMode is computed from the appearing flag, the auth state and the
 * content state.
 */
using SyroLix.Common.Rx;
using SyroLix.Common.RxHelpers;
using SyroLix.Commons.Helpers;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SyroLix.Models;
using SyroLix.Models.RestResponse;
using SyroLix.Rest;
using SyroLix.Rest.Api;
using Splat;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class PushSettingsPageViewModel : BasePageViewModel
    {
        [Reactive] public bool IsPushEnabled { get; set; }


        public PushSettingsPageViewModel()
        {
            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            // Seeds the switch before the toggle pipeline below subscribes, so this value counts
            // as the initial one.
            IsPushEnabled = Settings.IsPushEnabled;


            Observable.CombineLatest(IsAppearingObservable, 
                                UserManager.IsAuthorisedObservable,
                                MainContentState.StateObservable,
                                (appearing, auth, state) => (appearing, auth, state))
                            .Where(x => x.appearing)
                            .Select(e =>
                            {
                                // Priority order: Busy wins, then a signed-out user gives NotAuth,
                                // then Loaded or Error map directly, and any other state gives
                                // Default.
                                if (e.state == ContentState.ContentStateEnum.Busy)
                                    return ScreenModeEnum.Busy;
                                else
                                {
                                    if (!e.auth)
                                        return ScreenModeEnum.NotAuth;
                                    else
                                    {
                                        if (e.state == ContentState.ContentStateEnum.Loaded)
                                            return ScreenModeEnum.Loaded;
                                        else if(e.state == ContentState.ContentStateEnum.Error)
                                            return ScreenModeEnum.Error;
                                        else
                                            return ScreenModeEnum.Default;
                                    }
                                }
                            })
                            .ToPropertyEx(this, vm => vm.ScreenMode, skipInitial: false);
            

            // Values pushed from UserManager also pass through the toggle pipeline below, unless
            // they equal the previous value.
            UserManager.PushEnabledObservable.Subscribe(x => IsPushEnabled = x).DisposeWith(SubscriptionDisposables);

            // Skip(1) drops the value WhenAnyValue emits on subscription, so the stored setting is
            // not written back. Throttle sends only the last value after the delay, so toggling
            // true, false, true quickly sends just true.
            this.WhenAnyValue(vm => vm.IsPushEnabled)
                         .Skip(1)
                         .DistinctUntilChanged()
                         .Throttle(Constants.InputReactionDelay) // wait till last change
                         .Subscribe(x =>
                         {
                             UserManager.PushEnabled(x);
                         })
                         .DisposeWith(SubscriptionDisposables);
          



            //Обработка исключений

            SetupErrorHandling(Observable.Merge(LoginCommand
                                                   .ThrownExceptions));



            // Runs after all subscriptions are in place.
            SetupErrors();
        }
    }
}

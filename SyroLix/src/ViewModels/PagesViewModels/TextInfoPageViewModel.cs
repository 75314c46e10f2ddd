/*
 * Shows a text file bundled with the app. Setting FileName reads that package file and puts its
 * contents into DataText. The screen mode is derived from page appearance, authorisation and
 * content state combined, and login command errors go to the base error handling.
 */
using SyroLix.Common.RxHelpers;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.IO;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;
using SyroLix.ViewModels.BaseViewModels;
using Xamarin.Essentials;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class TextInfoPageViewModel : BasePageViewModel
    {
        [Reactive] public string FileName { get; set; }

        [Reactive] public string TitleText { get; set; }

        [Reactive] public string DataText { get; set; }

        public TextInfoPageViewModel()
        {
            // The state starts as Loaded, so the screen switches to the loaded mode as soon as the
            // page appears.
            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            // CombineLatest waits until all three sources have emitted. The auth value only has to
            // arrive; the selector ignores it.
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable, MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state != ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Default : ScreenModeEnum.Loaded)
                .ToPropertyEx(this, vm => vm.ScreenMode);

            this.WhenAnyValue(vm => vm.FileName)
                .Where(x => !string.IsNullOrEmpty(x))
                .DistinctUntilChanged()
                .Subscribe(async x =>
                {
                    using (var stream = await FileSystem.OpenAppPackageFileAsync(x))
                    using (var reader = new StreamReader(stream))
                    {
                        DataText = await reader.ReadToEndAsync();
                    }
                })
                .DisposeWith(SubscriptionDisposables);


            // Only the login command's exceptions are passed to the shared error handler.
            var loginCommandsErrors = Observable.Merge(LoginCommand.ThrownExceptions);
            SetupErrorHandling(loginCommandsErrors);

            SetupErrors();
        }
    }
}

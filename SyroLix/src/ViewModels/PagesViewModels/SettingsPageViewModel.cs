/*
 * Runs the settings screen. Five commands each ask the navigation interaction to open a named
 * page. The exit command asks for confirmation, then clears the API cache, logs out and goes to
 * the news home route. The constructor also marks the content as loaded and derives ScreenMode
 * from whether the page is appearing and from the content state.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Threading.Tasks;
using SyroLix.Models;
using System.Reactive.Linq;
using Xamarin.CommunityToolkit.Helpers;
using SyroLix.Resources;
using SyroLix.ViewModels.BaseViewModels;
using static SyroLix.ViewModels.BaseViewModels.BasePageViewModel;
using SyroLix.Common.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class SettingsPageViewModel : BasePageViewModel
    {
        public ReactiveCommand<Unit, Unit> LanguageSelectCommand { get; }
        public ReactiveCommand<Unit, Unit> PushOptionsCommand { get; }
        public ReactiveCommand<Unit, Unit> ThemeSelectCommand { get; }
        public ReactiveCommand<Unit, Unit> PersonalInfoCommand { get; }
        public ReactiveCommand<Unit, Unit> AboutCommand { get; }
        public ReactiveCommand<Unit, Unit> ExitCommand { get; }

        public SettingsPageViewModel()
        {
            // Each navigation command passes a page name to the Navigate interaction and finishes
            // only when the handler's task finishes.
            LanguageSelectCommand = ReactiveCommand.CreateFromTask(async () => { await Interactions.Navigate.Handle("LanguageSelectPage"); });
            PushOptionsCommand = ReactiveCommand.CreateFromTask(async () => { await Interactions.Navigate.Handle("PushSettingsPage"); });
            ThemeSelectCommand = ReactiveCommand.CreateFromTask(async () => { await Interactions.Navigate.Handle("ColorThemeSelectPage"); });
            PersonalInfoCommand = ReactiveCommand.CreateFromTask(async () => { await Interactions.Navigate.Handle("PersonalInfoPage"); });
            AboutCommand = ReactiveCommand.CreateFromTask(async () => { await Interactions.Navigate.Handle("AboutPage"); });
            ExitCommand = ReactiveCommand.CreateFromTask(ExitTask);
            // The state is set before the pipeline below. Only an appearing page updates
            // ScreenMode, to Loaded for this state and to Default for any other. The authorisation
            // value is unused, but a change in it re-runs the mapping.
            MainContentState.SetState(Common.RxHelpers.ContentState.ContentStateEnum.Loaded);
            // ScreenMode control
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable, MainContentState.StateObservable, (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state == Common.RxHelpers.ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Loaded : ScreenModeEnum.Default)
                .ToPropertyEx(this, vm => vm.ScreenMode);
            SetupErrorHandling(Observable.Merge(LoginCommand.ThrownExceptions));
            SetupErrors();
        }

        /// <summary>
        /// Nothing happens unless the user confirms. On confirmation, the cache is reset before
        /// logout and navigation follows both.
        /// </summary>
        private async Task ExitTask()
        {
            var result = await Interactions.Confirms.Handle(new ConfirmArgs("", new LocalizedString(() => AppResources.FormAuthorization_Popup_Logoff).Localized, null, null));
            if (result)
            {
                ApiService.ResetCache();
                UserManager.Logout();
                await Interactions.Navigate.Handle(Routes.GetAbsoluteRoute("HomePageNews"));
            }
        }
    }
}

/*
 * Lets the user switch the app's shared UI culture and exposes two flags for which of two
 * languages is active. The command takes a culture name, sets it on the shared localization
 * manager, then recomputes the flags. The constructor computes the flags once, marks content as
 * loaded and derives ScreenMode from the appearing, authorisation and content-state streams.
 */
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using Xamarin.CommunityToolkit.Helpers;
using SyroLix.Common.RxHelpers;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class LanguageSelectPageViewModel : BasePageViewModel
    {
        public ReactiveCommand<string, Unit> SetLanguageCommand { get; }
        [Reactive] public bool IsRus { get; set; }
        [Reactive] public bool IsEng { get; set; }

        public LanguageSelectPageViewModel()
        {
            SetLanguageCommand = ReactiveCommand.Create<string>(SetLanguageTask);

            _checkLang();

            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            // Emits only while the page is appearing; any content state other than Loaded maps to
            // Default.
            ScreenModeObservable = IsAppearingObservable
                .CombineLatest(UserManager.IsAuthorisedObservable, MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state != ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Default :
                    ScreenModeEnum.Loaded).ToPropertyEx(this, vm => vm.ScreenMode);

            var errors = new[]
            {
                LoginCommand.ThrownExceptions,
            };

            SetupErrorHandling(Observable.Merge(errors));

            SetupErrors();
        }

        private void SetLanguageTask(string lang)
        {
            // An unrecognised culture name makes GetCultureInfo throw, so the flags below are not
            // recomputed.
            LocalizationResourceManager.Current.CurrentCulture = CultureInfo.GetCultureInfo(lang);
            _checkLang();
        }

        private void _checkLang()
        {
            // Matching on the two-letter code means "ru" and "ru-RU" both set IsRus, while any
            // other language leaves both flags false.
            IsRus = LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName == "ru";
            IsEng = LocalizationResourceManager.Current.CurrentCulture.TwoLetterISOLanguageName == "en";
        }
    }
}

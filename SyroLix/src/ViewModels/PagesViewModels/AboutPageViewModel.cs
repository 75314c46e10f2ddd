/*
 * View model for an about page. It exposes two commands: one opens a bug report page, and the
 * other opens a text page whose title and HTML file are chosen by a code string. The constructor
 * marks the content as loaded and derives ScreenMode from page appearance and content state. It
 * also stores the installed app version and routes login command exceptions into error handling.
 */
using System;
using SyroLix.ViewModels;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI.XamForms;
using SyroLix.Common.RxHelpers;
using static SyroLix.Models.Interactions;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class AboutPageViewModel : BasePageViewModel
    {
        public ReactiveCommand<string, Unit> ShowTextInfoCommand { get; }
        public ReactiveCommand<Unit, Unit> GotoBugReportCommand { get; }

        [Reactive] public string Version { get; set; }

        public AboutPageViewModel()
        {
            // The string parameter is the code that ShowTextInfo maps to a title and file.
            ShowTextInfoCommand = ReactiveCommand.CreateFromTask<string>(ShowTextInfo);

            GotoBugReportCommand = ReactiveCommand.CreateFromTask(GotoBugReport);

            MainContentState.SetState(ContentState.ContentStateEnum.Loaded);

            // CombineLatest emits only after all three sources have emitted once, then again on
            // any change. Emissions while the page is not appearing are dropped, and any content
            // state other than Loaded maps to Default.
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable,
                              MainContentState.StateObservable,
                              (appearing, auth, state) => (appearing, auth, state))
                                   .Where(x => x.appearing)
                                   .Select(e => e.state != ContentState.ContentStateEnum.Loaded ? ScreenModeEnum.Default : ScreenModeEnum.Loaded)
                                   .ToPropertyEx(this, vm => vm.ScreenMode);

            // VersionTracking.CurrentVersion is the version string of the installed app.
            Version = VersionTracking.CurrentVersion;

            // Exceptions thrown by LoginCommand are passed to the shared error handling.
            SetupErrorHandling(new IObservable<Exception>[] { Observable.Merge(LoginCommand.ThrownExceptions) });

            SetupErrors();
        }

        private async Task GotoBugReport()
        {
            await Navigate.Handle($"BugReportPage");
        }

        /// <summary>
        /// Maps codes "1" to "6" to a title and an HTML file name, then navigates to TextInfoPage
        /// with both as query values. For example, "3" gives FileName=law_info.html. Any other code
        /// leaves both empty, so the route carries empty TitleText and FileName.
        /// </summary>
        public async Task ShowTextInfo(string val)
        {
            var title = "";
            var fileName = "";
            switch (val)
            {
                case "1":
                    title = "ОПИСАНИЕ";
                    fileName = "app_descr.html";
                    break;
                case "2":
                    title = "ЛИЦ, ДОГОВОР";
                    fileName = "license_agreement.html";
                    break;
                case "3":
                    title = "ИНФОРМАЦИЯ";
                    fileName = "law_info.html";
                    break;
                case "4":
                    title = "ПО С ОТКРЫТЫМ КОДОМ";
                    fileName = "opensource_info.html";
                    break;
                case "5":
                    title = "КОНТАКТЫ ТРЕТЬИХ ЛИЦ";
                    fileName = "other_contacts.html";
                    break;
                case "6":
                    title = "ЗАЩИТА ДАННЫХ";
                    fileName = "data_guard_info.html";
                    break;
            }
            await Navigate.Handle($"TextInfoPage?TitleText={title}&FileName={fileName}");
        }
    }
}

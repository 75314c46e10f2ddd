/*
 * Page view model holding a basket and a finish command. At construction it marks its content as
 * loaded and derives ScreenMode from whether the page is appearing and from the content state. Its
 * finish command navigates through the Navigate interaction.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static SyroLix.Common.RxHelpers.ContentState;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.ViewModels.BaseViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class OrderCompletedPageViewModel : BasePageViewModel
    {
		#region properties
        [Reactive] public BasketItemModel Basket {
            get;
            set;
        }
		#endregion

		#region commands
        public ReactiveCommand<Unit, Unit> FinishCommand { get; }
		#endregion

        public OrderCompletedPageViewModel()
        {
            FinishCommand = ReactiveCommand.CreateFromTask(FinishTask);

            // Content is marked loaded immediately, so the stream below yields Loaded once the
            // page appears; nothing here fetches data.
            MainContentState.SetLoadedOrError(true);

            // Emits only while appearing. Authorisation changes re-run the stream but never alter
            // the result, and any state other than Loaded maps to Default.
            Observable.CombineLatest(IsAppearingObservable, UserManager.IsAuthorisedObservable, MainContentState.StateObservable,
                    (appearing, auth, state) => (appearing, auth, state))
                .Where(x => x.appearing)
                .Select(e => e.state != ContentStateEnum.Loaded ? ScreenModeEnum.Default : ScreenModeEnum.Loaded)
                .ToPropertyEx(this, vm => vm.ScreenMode);

            SetupErrors();
        }

        private async Task FinishTask()
        {
            // The command completes only when the registered Navigate handler finishes with this
            // key.
            await Navigate.Handle("LastRootPage");
        }
    }
}

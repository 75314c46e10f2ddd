/*
 * Page view model that holds the spares and accessories search view models, sets both screen modes
 * from the inherited authentication stream and offers a command that asks for navigation to the
 * basket page.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using SyroLix.Common.RxHelpers;
using SyroLix.Models;
using static SyroLix.Models.Interactions;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.ViewModels.ItemsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.PagesViewModels
{
    public class SparesAndAccessoriesPageViewModel : BasePageViewModel
    {
        [Reactive]
        public ContentState AccessoriesContentState { get; set; }

        [ObservableAsProperty]
        public ScreenModeEnum SparesScreenMode { get; }

        [ObservableAsProperty]
        public ScreenModeEnum AccessoriesScreenMode { get; }

        [Reactive]
        public SparesSearchViewModel Spares { get; set; }

        [Reactive]
        public AccessoriesSearchViewModel Accessories { get; set; }

        public ReactiveCommand<Unit, Unit> GotoToBusketCommand { get; }

        public SparesAndAccessoriesPageViewModel()
        {
            AccessoriesContentState = new ContentState(ContentState.ContentStateEnum.Default);
            Spares = new SparesSearchViewModel();
            Accessories = new AccessoriesSearchViewModel();
            GotoToBusketCommand = ReactiveCommand.CreateFromTask(GotoToBasket);
            // Each auth value maps true to Loaded and false to NotAuth; until the stream first
            // emits, the property keeps its default value.
            IsAuthedObservable.Select(e => e ? ScreenModeEnum.Loaded : ScreenModeEnum.NotAuth).ToPropertyEx(this, vm=>vm.SparesScreenMode);
            // Same mapping as the spares mode, built from a separate subscription so both sections
            // follow one login state.
            IsAuthedObservable.Select(e => e ? ScreenModeEnum.Loaded : ScreenModeEnum.NotAuth).ToPropertyEx(this, vm=>vm.AccessoriesScreenMode);
            // Sends exceptions thrown by the inherited login command into the base class's error
            // handling.
            SetupErrorHandling(Observable.Merge(LoginCommand.ThrownExceptions));
            SetupErrors();
        }

        /// <summary>
        /// Awaiting the interaction completes only once a handler registered for Navigate answers
        /// the request.
        /// </summary>
        private async Task GotoToBasket()
        {
            await Navigate.Handle("BasketPage");
        }
    }
}

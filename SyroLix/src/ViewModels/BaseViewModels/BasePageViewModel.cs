/*
 * Base for page view models that tracks whether the page is visible and, while it is, mirrors the
 * user's authorisation state into IsAuthed. OnAppearing and OnDisappearing push into a visibility
 * subject. The constructor combines that subject with UserManager's authorisation stream and
 * forwards the auth value to a second subject that backs IsAuthed. It also sets up a login command
 * that raises the login popup interaction and a back command that handles the Navigate interaction
 * with "..".
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using SyroLix.Common.RxHelpers;
using static SyroLix.Models.Interactions;
using SyroLix.ViewModels.PopupsViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.BaseViewModels
{
    public class BasePageViewModel : BaseViewModel, Core.ViewModels.IPageVisibilityListener
    {
        #region Commands
        public ReactiveCommand<Unit, Unit> LoginCommand { get; set; }
        public ReactiveCommand<bool, Unit> ReloadContentCommand { get; set; }
        
        public ReactiveCommand<System.Reactive.Unit,System.Reactive.Unit> BackCommand { get; }
        #endregion
        
        #region ReactiveProperties & Fody

        public enum ScreenModeEnum
        {
            Default,
            Loaded,
            Error,
            NotAuth,
            Busy
        }
        

        #region Fody Helper Props 

        [ObservableAsProperty]
        public ScreenModeEnum ScreenMode { get; }

        [ObservableAsProperty]
        public bool IsAuthed { get; }

        protected ObservableAsPropertyHelper<ScreenModeEnum> ScreenModeObservable { get; set; }

        #endregion


        #region Reactive
        [Reactive]
        public ContentState MainContentState { get; private set; }
        #endregion

        #endregion
        
        #region PageEvents

        protected ISubject<bool> _isAppearing { get; }
        protected IObservable<bool> IsAppearingObservable => _isAppearing.AsObservable();

        #endregion
        
        #region AuthProps
        protected ISubject<bool> _isAuthed { get; }
        protected IObservable<bool> IsAuthedObservable => _isAuthed.AsObservable();

        #endregion

        public BasePageViewModel()
        {
            
            MainContentState = new ContentState(ContentState.ContentStateEnum.Default);
            // Starting at false marks the page as hidden until OnAppearing, and a BehaviorSubject
            // replays the current value to late subscribers.
            _isAppearing = new BehaviorSubject<bool>(false);
            _isAuthed = new BehaviorSubject<bool>(false);
            
            // Registering MainContentState here ties its disposal to the view model's other
            // subscriptions.
            SubscriptionDisposables.Add(MainContentState);
            
            // IsAuthed stays false until the first visible emission arrives, and then follows it
            // at once, so handlers of the same emission read the new value.
            IsAuthedObservable.ToPropertyEx<BasePageViewModel, bool>(this, vm => vm.IsAuthed, System.Reactive.Concurrency.ImmediateScheduler.Instance);
            
            
            LoginCommand = ReactiveCommand.CreateFromTask(LoginTask);
            BackCommand = ReactiveCommand.Create(() =>
            {
                GoBack();
            });
            // DistinctUntilChanged drops repeated (auth, appearing) pairs, and Where keeps only
            // pairs where the page is visible, so an auth change while hidden waits for the next
            // OnAppearing; e.g. auth turning true while hidden gives (true,false), which is
            // dropped, then OnAppearing gives (true,true) and IsAuthed becomes true.
            Observable.CombineLatest(UserManager.IsAuthorisedObservable, IsAppearingObservable, (auth, appearing) => new Tuple<bool, bool>(auth, appearing))
                .DistinctUntilChanged()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Where(x => x.Item2)
                .Select(x => x.Item1)
                .Do(x =>
                {
                    _isAuthed.OnNext(x);
                })
                .Subscribe()
                .DisposeWith(this.SubscriptionDisposables);
        }
        
        
        protected async Task LoginTask()
        {
            await Popup<LoginPopupViewModel>.Interaction.Handle(vm =>
            {
            });
        }

        public async void GoBack()
        {
            await Navigate.Handle("..");
        }

        /// <summary>
        /// Overrides must call the base, or visibility and with it IsAuthed stop updating.
        /// </summary>
        public virtual void OnAppearing()
        {
            _isAppearing.OnNext(true);
        }

        public virtual void OnDisappearing()
        {
            _isAppearing.OnNext(false);
        }
    }
}

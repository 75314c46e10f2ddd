/*
 * Wraps one short news entry for a list, exposing model fields and a read flag seeded from the
 * model. Toggling the read state is handed to a callback from the owner, which receives this item,
 * and whether the read mark shows follows the user manager's authorisation stream.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SyroLix.Common.Managers;
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class NewsShotInfoItemViewModel : ReactiveObject
    {
        private NewsShortInfoModel _model;
        private NewsMode _newsMode;

        private Action<NewsShotInfoItemViewModel>? _toggleRead;

        private UserManager _userManager { get; } = Locator.Current.GetService<UserManager>();
        private System.Reactive.Disposables.CompositeDisposable SubscriptionDisposables = new System.Reactive.Disposables.CompositeDisposable();

        public NewsShotInfoItemViewModel(NewsShortInfoModel model, NewsMode newsMode, Action<NewsShotInfoItemViewModel>? toggleRead)
        {
            _model = model;
            _newsMode = newsMode;
            _toggleRead = toggleRead;

            IsReaded = _model.IsReaded;
            IsDealer = _newsMode == NewsMode.Dealer;

            // When no callback was given the command does nothing; IsReaded is not changed here,
            // so the callback has to update it.
            ReadToggleCommand = ReactiveCommand.Create(() =>
            {
                _toggleRead?.Invoke(this);
            });

            // Repeated equal authorisation values are dropped, and updates move to the UI thread
            // before IsMarkVisible is set; the subscription is held in the composite disposable.
            _userManager
                .IsAuthorisedObservable
                .DistinctUntilChanged()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(x =>
                {
                    IsMarkVisible = x;
                })
                .DisposeWith(SubscriptionDisposables);
        }

        #region Properties

        public Int32 NewsId => _model.NewsId;
        public String? NewsDate => _model.NewsDate;
        public String? NewsTitle => _model.Title;
        public Boolean IsImportant => _model.IsImportant;
        public Int32 NewsCategoryId => _model.NewsCategoryId;
        public String NewsCategoryDescr => _model.NewsCategoryDescr;

        [Reactive]
        public Boolean IsReaded { get; set; }

        public Boolean IsDealer { get; set; }

        [Reactive]
        public Boolean IsMarkVisible { get; set; }

        #endregion

        #region Commands

        public ReactiveCommand<Unit, Unit> ReadToggleCommand { get; }

        #endregion
    }
}

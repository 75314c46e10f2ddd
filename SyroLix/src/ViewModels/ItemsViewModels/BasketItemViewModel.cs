/*
 * Presents one basket group and its parts. Each BasketItemViewModel loads its model's item list
 * into a cache keyed by RowId and exposes it on the main thread through PartItemsList. It keeps
 * Price and Count as totals that are recomputed whenever rows are added or removed or any row's
 * Qnt changes. WasChanged flips on every change of IsSelected or Count. BasketPartItemViewModel
 * holds its own editable copy of a part's quantity and decodes the part's image from Base64.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SyroLix.Helpers;
using SyroLix.Models.RestResponse.PartInfoModels;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class BasketItemViewModel : ReactiveObject
    {
        #region -- private variables --

        private readonly BasketItemModel _model;

        // View Models:
        private ReadOnlyObservableCollection<BasketPartItemViewModel> _partItemsList;
        public ReadOnlyObservableCollection<BasketPartItemViewModel> PartItemsList => _partItemsList;

        // Caches
        private SourceCache<BasketPartItemViewModel, int> PartItemsSource { get; set; }

        private CompositeDisposable SubscriptionDisposables = new CompositeDisposable();
        #endregion

        #region -- public properties --

        [Reactive]public double Count { get; set; }
        [Reactive]public double Price { get; set; }
        [Reactive] public bool IsSelected { get; set; }
        public string Descr => _model.Descr;
        public int DealerId => _model.DealerId;
        [Reactive] public bool WasChanged { get; set; }

        #endregion

        #region -- public helpers --

        /// <summary>
        /// Removal is by the item's RowId key. The totals subscription then recomputes Price and
        /// Count without the removed row.
        /// </summary>
        public void RemoveFromList(BasketPartItemViewModel item)
        {
            PartItemsSource.Edit(lst => { lst.Remove(item); });
        }

        public BasketItemViewModel(BasketItemModel model)
        {
            _model = model;

            PartItemsSource = new SourceCache<BasketPartItemViewModel, int>(x => x.RowId);
            PartItemsSource
                .Connect()
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(out _partItemsList)
                .DisposeMany()
                .Subscribe()
                .DisposeWith(SubscriptionDisposables);

            // AutoRefresh re-emits the whole collection when any row's Qnt changes. For example,
            // rows of Qnt 2 at Price 5 and Qnt 1 at Price 3 give Price 13 and Count 3, and an
            // empty list gives 0 for both.
            PartItemsSource.Connect()
                .AutoRefresh(x => x.Qnt)
                .ToCollection()
                .Subscribe(x =>
                {
                    Price = x.Select(e => e.Qnt * e.Price).Sum();
                    Count = x.Select(e => e.Qnt).Sum();
                })
                .DisposeWith(SubscriptionDisposables);

            // Load replaces the cache contents with a view model for each model item. Rows sharing
            // a RowId collapse to one entry.
            PartItemsSource.Edit(
                (lst) => { lst.Load(_model.ItemList.Select(x => new BasketPartItemViewModel(x))); }
            );

            // Only the fact that the value toggles matters, not whether it is true or false.
            // WhenAnyValue also emits once on subscription, so WasChanged is already true when
            // construction ends.
            this.WhenAnyValue(x => x.IsSelected, x => x.Count, (sel, count) => sel)
                .Subscribe(x => WasChanged = !WasChanged)
                    .DisposeWith(SubscriptionDisposables);
        }
        #endregion
    }

    public class BasketPartItemViewModel : ReactiveObject
    {
        #region -- private variables --

        private readonly BasketPartItemModel _model;

        #endregion

        #region -- public properties --

        [Reactive] public double Qnt { get; set; }
        public int RowId => _model.RowId;
        public double Price => _model.Price;
        public string Descr => _model.Descr;
        public string Item => _model.Item;
        [Reactive] public bool IsSaving { get; set; }
        [Reactive] public ImageSource Image { get; set; }


        #endregion

        #region -- public helpers --
        public BasketPartItemViewModel(BasketPartItemModel model)
        {
            _model = model;
            // The quantity is copied from the model, so edits to Qnt change this view model and
            // the basket totals but not the model.
            Qnt = _model.Qnt;
            IsSaving = false;
            Image = Extensions.ConvertFromBase64String(_model.ItemImage);
        }
        #endregion
    }
}

/*
 * Provides list-item view models for dealer entries, plus a selector that picks the header or
 * ordinary template for each item from its IsHeader flag.
 */
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class DealerShortInfoItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate HeaderTemplate { get; set; }
        public DataTemplate OrdinaryTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Every item must be a DealerShortInfoItemViewModel, or the cast throws. Items whose
            // IsHeader was never set use the ordinary template.
            if (!((DealerShortInfoItemViewModel)item).IsHeader) return OrdinaryTemplate;
            return HeaderTemplate;
        }
    }

    public class DealerShortInfoItemViewModel : ReactiveUI.ReactiveObject
    {
        private readonly DealerShortInfoModel _model;

        public DealerShortInfoItemViewModel(DealerShortInfoModel model)
        {
            _model = model;

            // City is copied into a notifying property so it can change after construction, while
            // the other fields read the model directly.
            City = _model.City;
        }

        public int DealerId => _model.DealerId;
        public int DealerPointId => _model.DealerPointId;
        [Reactive] public string City { get; set; }
        public string Descr => _model.Descr;
        public string Address => _model.Address;
        public string DealerCode => _model.DealerCode;

        [Reactive] public bool IsHeader { get; set; }
    }
}

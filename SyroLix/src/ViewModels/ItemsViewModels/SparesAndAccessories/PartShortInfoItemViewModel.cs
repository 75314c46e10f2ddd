/*
 * Wraps one part short-info model as a list item, exposing its fields with missing dealer counts
 * and prices shown as zero. The image comes from the model's ItemImage through the
 * ConvertFromBase64String helper, or from an embedded blank picture when there is none.
 * ShowDealerPartInfoCommand asks the Navigate interaction for the "PartDealerDataPage" view model
 * and hands this item to it.
 */
using SyroLix.Helpers;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse.PartInfoModels;
using SyroLix.ViewModels.PagesViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels.SparesAndAccessories
{
    public class PartShortInfoItemViewModel : ReactiveObject
    {
        private PartNumberShortInfoModel _model;

        [Reactive] public ImageSource ItemImageSource { get; set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ShowDealerPartInfoCommand { get; set; }


        public PartShortInfoItemViewModel(PartNumberShortInfoModel model)
        {
            _model = model;

            // A null ItemImage falls back to the embedded resource, so ItemImageSource is never
            // left null here; IsImageExist tells the view which case applies.
            ItemImageSource = _model.ItemImage != null
                ? _model.ItemImage.ConvertFromBase64String()
                : ImageSource.FromResource("SyroLix.Common.Images.accessories_blank.png");

            ShowDealerPartInfoCommand = 
                ReactiveCommand.CreateFromTask(ShowDealerPartInfo);
        }
        public bool IsImageExist => _model.ItemImage != null;
        public int RowNumber => _model.RowNumber;
        public string Item => _model.Item;
        public string Descr => _model.Descr;
        /// <summary>
        /// Null counts and prices become 0, so the view cannot tell "none" from "unknown".
        /// </summary>
        public int DealersQnt => _model.DealersQnt ?? 0;
        public double AvgPrice => _model.AvgPrice ?? 0;


        public async Task ShowDealerPartInfo()
        {
            var vm = await Navigate.Handle("PartDealerDataPage");

            // PartItem is set only when the interaction answers with a
            // PartDealerDataPageViewModel; any other result leaves the item unattached.
            if (vm is PartDealerDataPageViewModel pageVM)
            {
                pageVM.PartItem = this;
            }
        }
    }
}

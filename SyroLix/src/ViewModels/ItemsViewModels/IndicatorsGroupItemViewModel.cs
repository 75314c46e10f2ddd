/*
 * Wraps one service indicator group. It exposes the group's id and description from the model and
 * builds an IndicatorItemViewModel for each indicator in the group.
 */
using SyroLix.Models.RestResponse.ServiceIndicatorModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Linq;
using System.Collections.Generic;
namespace SyroLix.ViewModels.ItemsViewModels
{
    public class IndicatorsGroupItemViewModel : ReactiveObject
    {
        #region Fields
        private ServiceIndicatorGroup _model;
        #endregion
        #region Props
        public int GroupId { get { return _model.IndicatorGroupId; } }
        public string GroupDescr { get { return _model.IndicatorGroupDescr; } }
        [Reactive]
        public List<IndicatorItemViewModel> IndicatorsList { get; set; }
        #endregion
        #region Ctor
        public IndicatorsGroupItemViewModel(ServiceIndicatorGroup model)
        {
            _model = model;
            // A null ServiceIndicatorList leaves IndicatorsList null, not empty. The list is built
            // once and does not follow later changes to the model.
            if (_model.ServiceIndicatorList != null)
                IndicatorsList = _model.ServiceIndicatorList.Select(it => new IndicatorItemViewModel(it)).ToList();
        }
        #endregion
    }
}

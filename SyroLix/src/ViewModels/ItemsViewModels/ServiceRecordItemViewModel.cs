/*
 * Wraps a service record for display as read-only pass-through properties plus an IsExist flag.
 * The constructor puts an empty ServiceRecordModel in place of a null argument, so every getter
 * reads from a non-null model. It then sets IsExist from the model's EventId.
 */
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class ServiceRecordItemViewModel: ReactiveObject
    {
        private ServiceRecordModel _model;

        [Reactive] public bool IsExist { get; set; }

        public ServiceRecordItemViewModel(ServiceRecordModel model)
        {
            if (model == null)
            {
                _model = new ServiceRecordModel();
            }
            else
            {
                _model = model;
            }

            // IsExist is computed once here and is true only when EventId is non-zero. A later
            // change to EventId is not reflected unless IsExist is set again.
            IsExist = _model.EventId != 0;
        }

        #region Properties

        public string DealerDescr
        {
            get { return _model.DealerDescr; }
        }

        public string CarDescr
        {
            get { return _model.CarDescr; }
        }

        public string LicencePlate
        {
            get { return _model.LicencePlate; }
        }

        public int Miliage
        {
            get { return _model.Miliage; }
        }

        public string CategoryDescr
        {
            get { return _model.CategoryDescr; }
        }

        public string Notes
        {
            get { return _model.Notes; }
        }

        public string WishDate
        {
            get { return _model.WishDate; }
        }

        public string WishTime
        {
            get { return _model.WishTime; }
        }
        #endregion
    }
}

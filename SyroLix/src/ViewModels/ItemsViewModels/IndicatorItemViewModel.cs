/*
 * Presents one service indicator. Its header and description are read from the model on each
 * access, and its image is converted once in the constructor. A command builds a route string
 * carrying the indicator and group ids and hands it to the shared Navigate interaction to open the
 * indicator's info page.
 */
using SyroLix.Helpers;
using static SyroLix.Models.Interactions;
using SyroLix.Models.RestResponse.ServiceIndicatorModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
namespace SyroLix.ViewModels.ItemsViewModels
{
    public class IndicatorItemViewModel : ReactiveObject
    {
        #region Fields
        private ServiceIndicatorModel _model;
        [Reactive]
        public ImageSource IndicatorImageSource { get; set; }
        #endregion
        #region Commands
        public ReactiveCommand<Unit, Unit> ShowIndicatorInfoCommand { get; }
        #endregion
        #region PropertyNames
        public string Header { get { return _model.Header; } }
        public string Descr { get { return _model.IndicatorDescr; } }
        #endregion
        #region Ctor
        public IndicatorItemViewModel(ServiceIndicatorModel model)
        {
            _model = model;
            // Converted only here, so a later change to ImageData does not update the image.
            IndicatorImageSource = _model.ImageData.ConvertFromBase64String();
            // While a run is in progress, ReactiveCommand reports it cannot execute, so repeated
            // taps do not stack navigations.
            ShowIndicatorInfoCommand = ReactiveCommand.CreateFromTask(ShowIndicatorInfoTask);
        }
        #endregion
        #region Implementation
        private async Task ShowIndicatorInfoTask()
        {
            // Example: IndicatorId 5 and IndicatorGroupId 2 give
            // "ServiceIndicatorInfoPage?IndicatorId=5&IndicatorGroupId=2".
            string url = $"ServiceIndicatorInfoPage?IndicatorId={_model.IndicatorId}&IndicatorGroupId={_model.IndicatorGroupId}";
            await Navigate.Handle(url);
        }
        #endregion
    }
}

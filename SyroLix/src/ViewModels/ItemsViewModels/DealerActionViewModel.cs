/*
 * Presents one marketing action by reading its id, description and notes from the model. It also
 * turns the model's base64 image text into an image the first time that image is read.
 */
using SyroLix.Common.Managers;
using SyroLix.Common.RxHelpers;
using SyroLix.Models.RestResponse;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using SyroLix.Helpers;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Forms;
using SyroLix.ViewModels.BaseViewModels;
using SyroLix.Views;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class DealerActionViewModel : ReactiveObject
    {
        private MarketingActionModel _model;
        /// <summary>
        /// Resolved from the Splat locator when the instance is built, before the constructor body
        /// runs.
        /// </summary>
        private UserManager _userManager { get; } = Locator.Current.GetService<UserManager>();
        private CompositeDisposable SubscriptionDisposables = new CompositeDisposable();

        public DealerActionViewModel(MarketingActionModel model)
        {
            _model = model;
        }

        public int ActionId => _model.ActionId;

        public string Descr => _model.Descr;

        public string Notes => _model.Notes;

        private ImageSource _actionImage;
        public ImageSource ActionImage
        {
            get
            {
                // The decoded image is cached after the first successful read. If the model's
                // string is null or empty, the field stays null, so each read checks again and
                // returns null.
                if (_actionImage == null)
                {
                    if (!string.IsNullOrEmpty(_model.ActionImage))
                    {
                        _actionImage = _model.ActionImage.ConvertFromBase64String();
                    }
                }

                return _actionImage;
            }
        }
    }
}

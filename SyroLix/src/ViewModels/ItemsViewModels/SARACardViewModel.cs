/*
 * Exposes a card model's fields for display and converts its base64 front and back images into
 * image sources on first use.
 */
using System;
using SyroLix.Helpers;
using SyroLix.Models.RestResponse;
using ReactiveUI;
using Xamarin.Forms;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class SARACardViewModel : ReactiveObject
    {
        private SARACardModel _model;
        private ImageSource? _frontImageImageSource;
        private ImageSource? _backImageImageSource;

        public SARACardViewModel(SARACardModel model)
        {
            _model = model;
        }

        #region Properties

        public Int32 CardForm => _model.CardForm;
        public String? Vin => _model.Vin;
        public String? CardNumber => _model.CardNumber;
        public DateTime? ExpireDate => _model.ExpireDate;
        public String? Description => _model.Description;
        public String? FrontImageBase64 => _model.FrontImageBase64;
        public String? BackImageBase64 => _model.BackImageBase64;
        /// <summary>
        /// The image is converted on first read and cached; if the conversion yields null, the ??
        /// check falls through again, so the conversion repeats on every read.
        /// </summary>
        public ImageSource? FrontImageImageSource => _frontImageImageSource ?? (_frontImageImageSource = FrontImageBase64.ConvertFromBase64String());
        public ImageSource? BackImageImageSource => _backImageImageSource ?? (_backImageImageSource = BackImageBase64.ConvertFromBase64String());

        #endregion
    }
}

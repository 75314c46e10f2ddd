/*
 * Turns a ContactsInfoModel into bindable state for a dealer contacts screen and exposes commands
 * that act on it. The constructor does the work once: it decodes the logo and map images through
 * the base64 helper, splits the contact list into a phone/email collection and a single URL, and
 * copies the address. Description and notes are read from the model's CommonInfo on each access.
 * The commands hand off to the platform launcher, the external maps app, or the app's Interactions
 * for navigation, alerts and the zoom popup.
 */
using SyroLix.Helpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse.ContactModels;
using SyroLix.ViewModels.PopupsViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using ReactiveUI.Fody.Helpers;

namespace SyroLix.ViewModels.ItemsViewModels
{
    public class DealerContactsViewModel : ReactiveUI.ReactiveObject
    {
        private const int CONTACT_TYPE_ADDRESS = 1;
        private const int CONTACT_TYPE_PHONE = 2;
        private const int CONTACT_TYPE_EMAIL = 3;
        private const int CONTACT_TYPE_URL = 4;

        private readonly ContactsInfoModel _model;

        [Reactive] public List<ContactModel> Contacts { get; set; }
        public string Descr => _model.CommonInfo.Descr;
        public string ContactsCommonNotes => _model.CommonInfo.ContactNotes;
        public string MapNotes => _model.CommonInfo.MapNotes;

        [Reactive] public ImageSource LogoImageSource { get; set; }
        [Reactive] public ImageSource MapImageSource { get; set; }

        [Reactive] public string Url { get; set; }
        [Reactive] public string UrlNotes { get; set; }

        [Reactive] public string Address { get; set; }
        [Reactive] public string AddressNotes { get; set; }

        public ReactiveUI.ReactiveCommand<Unit, Unit> ChangeDealerCommand { get; }
        public ReactiveUI.ReactiveCommand<string, Unit> LaunchCommand { get; }
        public ReactiveUI.ReactiveCommand<Unit, Unit> OpenExternalMapCommand { get; }
        public ReactiveUI.ReactiveCommand<ImageSource, Unit> ZoomImageCommand { get; }

        public DealerContactsViewModel(ContactsInfoModel model)
        {
            _model = model;

            LaunchCommand = ReactiveUI.ReactiveCommand.CreateFromTask<string>(LaunchTask);
            ChangeDealerCommand = ReactiveUI.ReactiveCommand.CreateFromTask(ChangeDealerTask);
            OpenExternalMapCommand = ReactiveUI.ReactiveCommand.CreateFromTask(ExternalMapTask);
            ZoomImageCommand = ReactiveUI.ReactiveCommand.CreateFromTask<ImageSource>(ZoomImage);

            LogoImageSource = _model.CommonInfo.LogoImage.ConvertFromBase64String();
            MapImageSource = _model.CommonInfo.MapImage.ConvertFromBase64String();

            Contacts = new List<ContactModel>();
            foreach (var item in _model.ContactList)
            {
                // Ids 2 and 3 are copied into new ContactModel objects in list order. Id 4
                // overwrites Url and UrlNotes, so with several URL entries the last one wins. Any
                // other id is dropped.
                switch (item.GroupId)
                {
                    case CONTACT_TYPE_PHONE:
                    case CONTACT_TYPE_EMAIL:
                        Contacts.Add(new ContactModel { GroupId = item.GroupId, Info = item.Info, Notes = item.Notes });
                        break;
                    case CONTACT_TYPE_URL:
                        Url = item.Info;
                        UrlNotes = item.Notes;
                        break;
                }
            }

            Address = _model.CommonInfo.Address;
        }

        private async Task LaunchTask(string path)
        {
            // Null or empty input does nothing, which also keeps the path[0] checks below from
            // reading an empty string.
            if (string.IsNullOrEmpty(path)) return;

            // Checks run in order: an "http" prefix opens as a link even if it contains "@", then
            // any "@" gives mailto:, then a leading '+' or digit gives tel:. For example, "+123
            // 45" becomes "tel:+123 45". A path matching none of these is ignored.
            if (path.StartsWith("http")) await Launcher.TryOpenAsync(path);
            else if (path.Contains("@")) await Launcher.TryOpenAsync($"mailto:{path}");
            else if (path[0] == '+' || (path[0] >= '0' && path[0] <= '9')) await Launcher.TryOpenAsync($"tel:{path}");
        }

        private async Task ChangeDealerTask()
        {
            await Interactions.Navigate.Handle("SearchDealerPage");
        }

        private async Task ExternalMapTask()
        {
            // A zero in either coordinate counts as no map position, and the command returns
            // without opening anything.
            if (_model.CommonInfo.MapCoord1 == 0 || _model.CommonInfo.MapCoord2 == 0)
                return;

            // MapCoord1 is passed as latitude and MapCoord2 as longitude, and the pin is labelled
            // with the description.
            Location location = new Location(_model.CommonInfo.MapCoord1, _model.CommonInfo.MapCoord2);
            MapLaunchOptions options = new MapLaunchOptions() { Name = Descr };

            try
            {
                await Map.OpenAsync(location, options);
            }
            catch (Exception ex)
            {
                // A failure to open the maps app is shown as an alert with an empty title and the
                // exception message, rather than faulting the command.
                await Interactions.Alerts.Handle(new AlertArgs("", ex.Message));
            }
        }

        private async Task ZoomImage(ImageSource image)
        {
            // The delegate receives the popup's view model and hands it the tapped image.
            await Interactions.Popup<PhotoZoomPopupViewModel>.Interaction.Handle(vm =>
            {
                vm.ImageSrc = image;
            });
        }
    }
}

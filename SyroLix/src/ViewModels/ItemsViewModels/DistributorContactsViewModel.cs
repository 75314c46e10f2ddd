/*
 * Builds bindable contact details for a distributor from a ContactsInfoModel, with commands to
 * open a link, mail address, phone number or the external maps app. The constructor runs once: it
 * decodes the logo and map images through the base64 helper, splits the contact list into a
 * phone/email collection and a single URL, and copies the address. Descriptive texts are read from
 * CommonInfo on each access.
 */
using SyroLix.Helpers;
using SyroLix.Models;
using SyroLix.Models.RestResponse.ContactModels;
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
    public class DistributorContactsViewModel : ReactiveUI.ReactiveObject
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

        public ReactiveUI.ReactiveCommand<string, Unit> LaunchCommand { get; }
        public ReactiveUI.ReactiveCommand<Unit, Unit> OpenExternalMapCommand { get; }

        public DistributorContactsViewModel(ContactsInfoModel model)
        {
            _model = model;

            LaunchCommand = ReactiveUI.ReactiveCommand.CreateFromTask<string>(LaunchTask);
            OpenExternalMapCommand = ReactiveUI.ReactiveCommand.CreateFromTask(ExternalMapTask);

            LogoImageSource = _model.CommonInfo.LogoImage.ConvertFromBase64String();
            MapImageSource = _model.CommonInfo.MapImage.ConvertFromBase64String();

            Contacts = new List<ContactModel>();
            foreach (var item in _model.ContactList)
            {
                // Ids 2 and 3 become new ContactModel copies kept in list order. Id 4 overwrites
                // Url and UrlNotes, so the last URL entry wins. Other ids are skipped.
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
            // Empty or null input returns here, before path[0] is read below.
            if (string.IsNullOrEmpty(path)) return;

            // Order matters: an "http" prefix opens as a link even when it contains "@", then "@"
            // gives mailto:, then a leading '+' or digit gives tel:. For example, "0123" becomes
            // "tel:0123".
            if (path.StartsWith("http")) await Launcher.TryOpenAsync(path);
            else if (path.Contains("@")) await Launcher.TryOpenAsync($"mailto:{path}");
            else if (path[0] == '+' || (path[0] >= '0' && path[0] <= '9')) await Launcher.TryOpenAsync($"tel:{path}");
        }

        private async Task ExternalMapTask()
        {
            // Either coordinate equal to zero counts as no position, so nothing opens.
            if (_model.CommonInfo.MapCoord1 == 0 || _model.CommonInfo.MapCoord2 == 0)
                return;

            Location location = new Location(_model.CommonInfo.MapCoord1, _model.CommonInfo.MapCoord2);
            MapLaunchOptions options = new MapLaunchOptions() { Name = Descr };

            try
            {
                await Map.OpenAsync(location, options);
            }
            catch (Exception ex)
            {
                // Errors from the maps app surface as an alert carrying the exception message,
                // rather than faulting the command.
                await Interactions.Alerts.Handle(new AlertArgs("", ex.Message));
            }
        }
    }
}

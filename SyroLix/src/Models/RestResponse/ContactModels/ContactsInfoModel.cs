/*
 * Top-level contacts response: a commonInfo object plus a contactList array, each left null when
 * its key is absent.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.ContactModels
{
    public class ContactsInfoModel
    {
        [JsonPropertyName("commonInfo")]
        public ContactsCommonInfoModel CommonInfo { get; set; }

        [JsonPropertyName("contactList")]
        public ContactModel[] ContactList { get; set; }

    }
}

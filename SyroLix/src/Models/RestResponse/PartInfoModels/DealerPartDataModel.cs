/*
 * One dealer's offer for a part: row number, dealer id and name, city, phone, price, quantity and
 * upload date, plus a selection flag for the UI.
 */
using ReactiveUI.Fody.Helpers;
using System;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.PartInfoModels
{
    public class DealerPartDataModel : ReactiveUI.ReactiveObject
    {
        [JsonPropertyName("RowNumber")]
        public int RowNumber { get; set; }

        [JsonPropertyName("DealerId")]
        public int DealerId { get; set; }

        [JsonPropertyName("DealerName")]
        public string DealerName { get; set; }

        [JsonPropertyName("City")]
        public string City { get; set; }

        [JsonPropertyName("Phone")]
        public string Phone { get; set; }

        [JsonPropertyName("Price")]
        public double Price { get; set; }

        [JsonPropertyName("Qnt")]
        public int Qnt { get; set; }

        [JsonPropertyName("UploadDate")]
        public DateTime UploadDate { get; set; }

        /// <summary>
        /// Selection state for the UI only: JsonIgnore keeps it out of JSON, and [Reactive] on this
        /// ReactiveObject raises change notifications when it toggles, so bound views update. None
        /// of the other properties notify.
        /// </summary>
        [JsonIgnore]
        [Reactive]
        public bool IsSelected { get; set; }


    }
}

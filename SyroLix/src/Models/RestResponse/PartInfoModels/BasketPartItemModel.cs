/*
 * One part line in a basket: item code, description, quantity, price, image string and insertion
 * time.
 */
using System;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.PartInfoModels
{
    public class BasketPartItemModel
    {
        [JsonPropertyName("RowId")]
        public int RowId { get; set; }

        [JsonPropertyName("Item")]
        public string Item { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        /// <summary>
        /// Qnt is a double here, unlike the int Qnt in DealerPartDataModel, so fractional
        /// quantities deserialize.
        /// </summary>
        [JsonPropertyName("Qnt")]
        public double Qnt { get; set; }

        [JsonPropertyName("Price")]
        public double Price { get; set; }

        [JsonPropertyName("ItemImage")]
        public string ItemImage { get; set; }


        /// <summary>
        /// DateInsert is non-nullable, so a missing key leaves it at DateTime.MinValue.
        /// </summary>
        [JsonPropertyName("DateInsert")]
        public DateTime DateInsert { get; set; }

    }
}

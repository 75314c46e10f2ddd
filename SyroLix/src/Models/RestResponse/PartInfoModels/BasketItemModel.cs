/*
 * One dealer's section of the parts basket: dealer id, description, phone and address, plus that
 * dealer's part lines.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.PartInfoModels
{
    public class BasketItemModel
    {
        [JsonPropertyName("DealerId")]
        public int DealerId { get; set; }

        [JsonPropertyName("Descr")]
        public string Descr { get; set; }


        [JsonPropertyName("Phone")]
        public string Phone { get; set; }

        [JsonPropertyName("Address")]
        public string Address { get; set; }

        [JsonPropertyName("ItemList")]
        public BasketPartItemModel[] ItemList { get; set; }

        /// <summary>
        /// Instances built with new start with an empty ItemList rather than null; deserialization
        /// can still replace it, including with an explicit JSON null.
        /// </summary>
        public BasketItemModel()
        {
            this.ItemList = new BasketPartItemModel[0];
        }

    }
}

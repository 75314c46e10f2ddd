/*
 * Summary of one part in search results: row number, item code, description, image string, dealer
 * count, average price and a favorite-dealer flag.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.PartInfoModels
{
    public class PartNumberShortInfoModel
    {
        [JsonPropertyName("RowNumber")]
        public int RowNumber { get; set; }

        [JsonPropertyName("Item")]
        public string Item { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("ItemImage")]
        public string ItemImage { get; set; }

        /// <summary>
        /// DealersQnt and AvgPrice are nullable, so a JSON null stays null instead of becoming 0,
        /// keeping "no value" distinct from zero.
        /// </summary>
        [JsonPropertyName("DealersQnt")]
        public int? DealersQnt { get; set; }

        [JsonPropertyName("AvgPrice")]
        public double? AvgPrice { get; set; }

        [JsonPropertyName("IsFavoriteDealerPresence")]
        public bool IsFavoriteDealerPresence { get; set; }
    }
}

/*
 * Maps one service record from JSON: the event and car ids, the dealer and car descriptions, the
 * VIN and plate, the mileage, the wished date and time, the category and notes.
 */
using System.Text.Json.Serialization;
using ReactiveUI;

namespace SyroLix.Models.RestResponse
{
    /// <summary>
    /// The properties are plain auto-properties, so setting them raises no ReactiveObject change
    /// notification.
    /// </summary>
    public class ServiceRecordModel : ReactiveObject
    {
        [JsonPropertyName("eventId")]
        public int EventId { get; set; }

        [JsonPropertyName("dealerDescr")]
        public string DealerDescr { get; set; }

        [JsonPropertyName("carId")]
        public int CarId { get; set; }

        /// <summary>
        /// The creation date, wish date and wish time stay as unparsed strings, so any formatting
        /// or comparison is left to the code that reads them.
        /// </summary>
        [JsonPropertyName("createDate")]
        public string CreateDate { get; set; }

        [JsonPropertyName("carDescr")]
        public string CarDescr { get; set; }

        [JsonPropertyName("vinNumber")]
        public string VinNumber { get; set; }

        [JsonPropertyName("licencePlate")]
        public string LicencePlate { get; set; }

        /// <summary>
        /// The JSON key is bound exactly as written here, so changing its spelling changes which
        /// key is read.
        /// </summary>
        [JsonPropertyName("miliage")]
        public int Miliage { get; set; }

        /// <summary>
        /// The production year is a string, not an int.
        /// </summary>
        [JsonPropertyName("yearProd")]
        public string YearProd { get; set; }

        [JsonPropertyName("wishDate")]
        public string WishDate { get; set; }

        [JsonPropertyName("wishTime")]
        public string WishTime { get; set; }

        [JsonPropertyName("categoryDescr")]
        public string CategoryDescr { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }   
    }
}

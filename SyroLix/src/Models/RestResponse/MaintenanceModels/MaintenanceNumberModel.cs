/*
 * One maintenance interval of a car family, with service-book ids, a description, and the interval
 * in months and mileage.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.MaintenanceModels
{
    public class MaintenanceNumberModel
    {
        /// <summary>
        /// The property is spelled familyId in lowercase; the attribute sets the JSON key.
        /// </summary>
        [JsonPropertyName("familyId")]
        public int familyId { get; set; }

        [JsonPropertyName("serviceBookId")]
        public int ServiceBookId { get; set; }

        [JsonPropertyName("serviceBookColumnId")]
        public int ServiceBookColumnId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        /// <summary>
        /// Mapped to the JSON key "Monthes" with a capital M, unlike the other keys here.
        /// </summary>
        [JsonPropertyName("Monthes")]
        public int Monthes { get; set; }

        [JsonPropertyName("mileage")]
        public int Mileage { get; set; }

    }
}

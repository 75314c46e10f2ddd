/*
 * System.Text.Json target for the shared contact details: descriptive text, address, two image
 * strings, map notes and a map position given as two doubles.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.ContactModels
{
    public class ContactsCommonInfoModel
    {
        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("city")]
        public string City { get; set; }

        [JsonPropertyName("address")]
        public string Address { get; set; }

        [JsonPropertyName("logoImage")]
        public string LogoImage { get; set; }

        [JsonPropertyName("mapImage")]
        public string MapImage { get; set; }

        [JsonPropertyName("mapNotes")]
        public string MapNotes { get; set; }

        /// <summary>
        /// MapCoord1 and MapCoord2 are non-nullable doubles, so a missing key leaves them at 0
        /// rather than null, and 0 cannot be told apart from a real value.
        /// </summary>
        [JsonPropertyName("mapCoord1")]
        public double MapCoord1 { get; set; }

        [JsonPropertyName("mapCoord2")]
        public double MapCoord2 { get; set; }

        [JsonPropertyName("worktimeNotes")]
        public string WorktimeNotes { get; set; }

        [JsonPropertyName("contactNotes")]
        public string ContactNotes { get; set; }
    }
}

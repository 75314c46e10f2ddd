/*
 * Carries the last-update timestamp of the service indicators as raw text, and exposes a parsed
 * DateTime view of that text that the serializer ignores.
 */
using System;
using System.Globalization;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.ServiceIndicatorModels
{
    public class ServiceIndicatorsCommonInfoModel
    {
        [JsonPropertyName("lastUpdateDate")]
        public string LastUpdateDate { get; set; }

        [JsonIgnore]
        public DateTime LastUpdateDateObj
        {
            get
            {
                // The text must match "dd.MM.yyyy HH:mm" exactly under the invariant culture, so a
                // missing time part or single-digit day fails.
                if(DateTime.TryParseExact(LastUpdateDate, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime result))
                {
                    return result;
                }
                else
                {
                    // Null, empty or malformed text all end up here, so callers can compare
                    // against DateTime.MinValue to detect a timestamp that could not be read.
                    return DateTime.MinValue;
                }
            }
        }
    }
}

/*
 * Holds one survey option read from or written to JSON by System.Text.Json, each property bound to
 * a camelCase name; properties missing from the JSON keep defaults of 0, false or null.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class ClientSurveyOptionModel
    {
        [JsonPropertyName("surveyId")]
        public int SurveyId { get; set; }
        [JsonPropertyName("optionId")]
        public int OptionId { get; set; }
        [JsonPropertyName("optionText")]
        public string OptionText { get; set; }
        [JsonPropertyName("isHighlighted")]
        public bool IsHighlighted { get; set; }
        [JsonPropertyName("textColor")]
        public string TextColor { get; set; }
        /// <summary>
        /// The action type and its parameters stay plain strings; nothing here parses or checks
        /// them.
        /// </summary>
        [JsonPropertyName("extraActionType")]
        public string ExtraActionType { get; set; }
        [JsonPropertyName("extraActionParameters")]
        public string ExtraActionParameters { get; set; }
    }
}

/*
 * Bundles three flat arrays of primary questions, secondary questions and possible answers. Links
 * between them are held as id strings rather than by nesting.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModels
{
    public class SurveyModel
    {
        /// <summary>
        /// Any of the three arrays stays null if its key is missing from the JSON.
        /// </summary>
        [JsonPropertyName("primaryQuestionModelList")]
        public PrimaryQuestionSurveyModel[] PrimaryQuestionModelList { get; set; }
        [JsonPropertyName("secondaryQuestionModelList")]
        public SecondaryQuestionSurveyModel[] SecondaryQuestionModelList { get; set; }
        [JsonPropertyName("possibleAnswerModelList")]
        public PossibleAnswerSurveyModel[] PossibleAnswerModelList { get; set; }
    }
}

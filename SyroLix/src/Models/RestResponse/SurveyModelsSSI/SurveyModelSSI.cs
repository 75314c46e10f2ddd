/*
 * Holds a whole SSI survey: four JSON-bound arrays of questions and answers, plus header, car and
 * read-only properties that carry no JSON name attribute.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModelsSSI
{
    public class SurveyModelSSI
    {
        /// <summary>
        /// These three properties carry no JsonPropertyName, so they bind only to keys that match
        /// their names under the serializer options in use, and otherwise keep their defaults
        /// unless set in code.
        /// </summary>
        public string HeaderText { get; set; }
        public string CarDescr { get; set; }
        public bool IsReadOnlySurvey { get; set; }


        [JsonPropertyName("primaryQuestionModelList")]
        public PrimaryQuestionModelSSI[] PrimaryQuestionModelList { get; set; }


        [JsonPropertyName("primaryAnswerModelList")]
        public PrimaryAnswerModelSSI[] PrimaryAnswerModelList { get; set; }


        [JsonPropertyName("secondaryQuestionModelList")]
        public SecondaryQuestionModelSSI[] SecondaryQuestionModelList { get; set; }


        [JsonPropertyName("possibleAnswerModelList")]
        public PossibleAnswerModelSSI[] PossibleAnswerModelList { get; set; }
    }
}

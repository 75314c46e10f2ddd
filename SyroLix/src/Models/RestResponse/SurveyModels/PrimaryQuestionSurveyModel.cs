/*
 * Describes one top-level survey question with its id, its text, an optional happy index and an
 * answer type id.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModels
{
    public class PrimaryQuestionSurveyModel
    {
        [JsonPropertyName("questionId")]
        public string QuestionId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        /// <summary>
        /// This is nullable, so a JSON null or an absent key leaves it null rather than 0.
        /// </summary>
        [JsonPropertyName("happyIndex")]
        public int? HappyIndex { get; set; }

        [JsonPropertyName("answerTypeId")]
        public int AnswerTypeId { get; set; }
    }
}

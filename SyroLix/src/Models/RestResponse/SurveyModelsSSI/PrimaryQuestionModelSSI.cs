/*
 * Describes one top-level question of the SSI survey: its id, its answer type, its text, its notes
 * and an optional happy index.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModelsSSI
{
    public class PrimaryQuestionModelSSI
    {
        [JsonPropertyName("questionId")]
        public string QuestionId { get; set; }

        [JsonPropertyName("answerTypeId")]
        public int AnswerTypeId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }

        /// <summary>
        /// This is nullable, so a JSON null or an absent key leaves it null rather than 0.
        /// </summary>
        [JsonPropertyName("happyIndex")]
        public int? HappyIndex { get; set; }
    }
}

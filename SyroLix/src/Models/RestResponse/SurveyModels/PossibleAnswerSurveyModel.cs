/*
 * Describes one answer option of a survey question: its own id, its question id, its text, whether
 * it takes free text, its checked flag and its text value.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModels
{
    public class PossibleAnswerSurveyModel
    {
        /// <summary>
        /// The ids are strings, so numeric JSON values would not bind under default serializer
        /// options.
        /// </summary>
        [JsonPropertyName("answerId")]
        public string AnswerId { get; set; }

        [JsonPropertyName("questionId")]
        public string QuestionId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("isTextAnswer")]
        public bool IsTextAnswer { get; set; }

        [JsonPropertyName("isChecked")]
        public bool IsChecked { get; set; }

        [JsonPropertyName("textValue")]
        public string TextValue { get; set; }
    }
}

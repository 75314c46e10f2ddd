/*
 * Maps one possible answer in the SSI survey payload: its answer and question ids, its text, the
 * text-answer and checked flags, and its text value.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModelsSSI
{
    public class PossibleAnswerModelSSI
    {
        /// <summary>
        /// Both ids are strings, so numeric JSON values would not bind under default serializer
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

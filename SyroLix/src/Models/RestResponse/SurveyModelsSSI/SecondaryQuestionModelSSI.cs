/*
 * Describes an SSI follow-up question linked to its master question only by id, with a happy index
 * range. Unlike the other secondary question model, it has no master answer id.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModelsSSI
{
    public class SecondaryQuestionModelSSI
    {
        [JsonPropertyName("questionId")]
        public string QuestionId { get; set; }

        [JsonPropertyName("masterQuestionId")]
        public string MasterQuestionId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        [JsonPropertyName("happyIndexMin")]
        public int HappyIndexMin { get; set; }

        [JsonPropertyName("happyIndexMax")]
        public int HappyIndexMax { get; set; }
    }
}

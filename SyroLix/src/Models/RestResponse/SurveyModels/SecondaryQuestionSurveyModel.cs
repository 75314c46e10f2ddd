/*
 * Describes a follow-up survey question tied to a master question by id and by a master answer id,
 * with a happy index range given as two integers.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.SurveyModels
{
    public class SecondaryQuestionSurveyModel
    {
        [JsonPropertyName("questionId")]
        public string QuestionId { get; set; }

        [JsonPropertyName("masterQuestionId")]
        public string MasterQuestionId { get; set; }

        [JsonPropertyName("descr")]
        public string Descr { get; set; }

        /// <summary>
        /// Both bounds default to 0 when their keys are absent.
        /// </summary>
        [JsonPropertyName("happyIndexMin")]
        public int HappyIndexMin { get; set; }

        [JsonPropertyName("happyIndexMax")]
        public int HappyIndexMax { get; set; }

        /// <summary>
        /// With MasterQuestionId, this ties the follow-up question to one answer of the master
        /// question.
        /// </summary>
        [JsonPropertyName("masterQuestionAnswerId")]
        public string MasterQuestionAnswerId { get; set; }
    }
}

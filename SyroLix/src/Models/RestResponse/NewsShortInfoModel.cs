/*
 * List entry for a news item, using the same camelCase keys as the matching fields of
 * NewsFullInfoModel. Unlike that model, it does not derive from ReactiveObject, and IsReaded comes
 * straight from the server.
 */
using ReactiveUI;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class NewsShortInfoModel
    {
        [JsonPropertyName("newsId")]
        public int NewsId { get; set; }

        [JsonPropertyName("newsDate")]
        public string NewsDate { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("isImportant")]
        public bool IsImportant { get; set; }

        [JsonPropertyName("newsCategoryId")]
        public int NewsCategoryId { get; set; }

        [JsonPropertyName("newsCategoryDescr")]
        public string NewsCategoryDescr { get; set; }

        [JsonPropertyName("isReaded")]
        public bool IsReaded { get; set; }
    }
}

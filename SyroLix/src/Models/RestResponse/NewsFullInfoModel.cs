/*
 * Full news item as the server returns it, read from camelCase keys. These keys overlap those of
 * NewsShortInfoModel, so both models can describe the same item. Images come as three separate
 * slots rather than a list, and NewsDate stays a raw string.
 */
using ReactiveUI;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class NewsFullInfoModel : ReactiveObject
    {
        [JsonPropertyName("newsId")]
        public int NewsId { get; set; }

        [JsonPropertyName("newsDate")]
        public string NewsDate { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("content")]
        public string Content { get; set; }

        [JsonPropertyName("isImportant")]
        public bool IsImportant { get; set; }

        [JsonPropertyName("newsCategoryId")]
        public int NewsCategoryId { get; set; }

        [JsonPropertyName("newsCategoryDescr")]
        public string NewsCategoryDescr { get; set; }

        [JsonPropertyName("newsImage1")]
        public string NewsImage1 { get; set; }

        [JsonPropertyName("newsImage2")]
        public string NewsImage2 { get; set; }

        [JsonPropertyName("newsImage3")]
        public string NewsImage3 { get; set; }

        [JsonPropertyName("newsUrl")]
        public string NewsUrl { get; set; }

        [JsonPropertyName("videoUrl")]
        public string VideoUrl { get; set; }

        [JsonPropertyName("isReaded")]
        public bool IsReaded { get; set; }

        /// <summary>
        /// Nullable neighbour ids: null when the key is absent, which keeps "no neighbour" apart
        /// from an id of 0.
        /// </summary>
        [JsonPropertyName("previousNewsId")]
        public int? PreviousNewsId { get; set; }

        [JsonPropertyName("nextNewsId")]
        public int? NextNewsId { get; set; }
    }
}

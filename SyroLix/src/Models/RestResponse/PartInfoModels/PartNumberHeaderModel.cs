/*
 * Paging metadata for a part search: total rows, current page, page count and page size, plus a
 * Mode integer. All are ints that stay 0 when their key is missing.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.PartInfoModels
{
    public class PartNumberHeaderModel
    {
        [JsonPropertyName("TotalRows")]
        public int TotalRows { get; set; }

        [JsonPropertyName("PageNumber")]
        public int PageNumber { get; set; }

        [JsonPropertyName("PagesCount")]
        public int PagesCount { get; set; }

        [JsonPropertyName("PageSize")]
        public int PageSize { get; set; }

        [JsonPropertyName("Mode")]
        public int Mode { get; set; }

    }
}

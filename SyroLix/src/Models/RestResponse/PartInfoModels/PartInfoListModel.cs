/*
 * One page of part search results: a header with paging data and an array of short part records.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.PartInfoModels
{
    public class PartInfoListModel
    {
        [JsonPropertyName("PartNumberHeader")]
        public PartNumberHeaderModel PartNumberHeader { get; set; }

        [JsonPropertyName("PartNumberShortInfo")]
        public PartNumberShortInfoModel[] PartNumberShortInfo { get; set; }
    }
}

/*
 * A service record category read from camelCase JSON keys: a numeric id and its description.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class ServiceRecordCategoryModel
    {
        [JsonPropertyName("categoryId")]    
        public int CategoryId { get; set; }

        [JsonPropertyName("descr")]    
        public string Descr { get; set; }
    }
}

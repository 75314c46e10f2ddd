/*
 * Groups documents under one familyId with its description; each DocumentModel in documentList
 * also carries its own familyId.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.DocumentModels
{
    public class DocumnetsGroupModel
    {
        [JsonPropertyName("familyId")]
        public int FamilyId { get; set; }

        [JsonPropertyName("familyDescr")]
        public string FamilyDescr { get; set; }

        [JsonPropertyName("documentList")]
        public DocumentModel[] DocumentList { get; set; }
    }
}

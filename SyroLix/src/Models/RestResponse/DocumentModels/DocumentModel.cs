/*
 * One document row from the API, identified by familyId and rowId, with a type code, title, notes
 * and file details.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse.DocumentModels
{
    public class DocumentModel
    {
        [JsonPropertyName("familyId")]
        public int FamilyId { get; set; }

        [JsonPropertyName("rowId")]
        public int RowId { get; set; }

        [JsonPropertyName("docType")]
        public int DocType { get; set; }

        [JsonPropertyName("docTittle")]
        public string DocTittle { get; set; }

        [JsonPropertyName("notes")]
        public string Notes { get; set; }

        /// <summary>
        /// CarId and FileId are nullable, so a JSON null or missing key stays null instead of
        /// becoming 0.
        /// </summary>
        [JsonPropertyName("carId")]
        public int? CarId { get; set; }

        [JsonPropertyName("fileId")]
        public int? FileId { get; set; }

        [JsonPropertyName("fileExt")]
        public string FileExt { get; set; }

        [JsonPropertyName("fileSizeDescr")]
        public string FileSizeDescr { get; set; }
    }
}

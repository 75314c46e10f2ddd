/*
 * Holds one dealer feedback thread as returned by a REST endpoint, filled by System.Text.Json
 * through the camelCase keys named in the attributes. Dates arrive as raw strings and are not
 * parsed here. A missing string key leaves null, and a missing numeric or boolean key leaves 0 or
 * false.
 */
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class DealerMasterMessageModel
    {
        [JsonPropertyName("feedbackId")]    
        public int FeedbackId { get; set; }

        [JsonPropertyName("feedbackTypeDescr")]    
        public string FeedbackTypeDescr { get; set; }

        [JsonPropertyName("feedbackReasonDescr")]    
        public string FeedbackReasonDescr { get; set; }

        [JsonPropertyName("dealerDescr")]    
        public string DealerDescr { get; set; }

        [JsonPropertyName("statusId")]    
        public int StatusId { get; set; }

        [JsonPropertyName("statusDescr")]    
        public string StatusDescr { get; set; }

        /// <summary>
        /// Bound to documentDate through the attribute, so renaming this property does not change
        /// which key it reads.
        /// </summary>
        [JsonPropertyName("documentDate")]    
        public string DcumentDate { get; set; }

        [JsonPropertyName("brandDescr")]    
        public string BrandDescr { get; set; }

        [JsonPropertyName("modelDescr")]    
        public string ModelDescr { get; set; }

        [JsonPropertyName("versionDescr")]    
        public string VersionDescr { get; set; }

        [JsonPropertyName("vinNumber")]    
        public string VinNumber { get; set; }

        [JsonPropertyName("licensePlate")]    
        public string LicensePlate { get; set; }

        [JsonPropertyName("hasNewMessages")]    
        public bool HasNewMessages { get; set; }

        [JsonPropertyName("messagesCount")]    
        public int MessagesCount { get; set; }
    
        [JsonPropertyName("messageText")]    
        public string MessageText { get; set; }

        [JsonPropertyName("messageNotes")]    
        public string MessageNotes { get; set; }

        /// <summary>
        /// These three have no key attribute, so a serializer binds them by their C# names under
        /// whatever options it is given.
        /// </summary>
        public string FeedbackDirectionDescr { get; set; }
        public string MainFeedbackTypeDescr { get; set; }
        public string SubFeedbackReasonDescr { get; set; }
    }
}

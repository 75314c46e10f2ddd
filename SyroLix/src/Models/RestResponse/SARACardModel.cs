/*
 * Card data tied to a VIN. The first four keys are PascalCase and the rest camelCase, so under
 * case-sensitive options each attribute must match the payload exactly. Both images stay Base64
 * text, and decoding is left to the consumer.
 */
using System;
using System.Text.Json.Serialization;

namespace SyroLix.Models.RestResponse
{
    public class SARACardModel
    {
        [JsonPropertyName("CardForm")]
        public int CardForm { get; set; }

        [JsonPropertyName("Vin")]
        public string Vin { get; set; }

        [JsonPropertyName("CardNumber")]
        public string CardNumber { get; set; }

        /// <summary>
        /// System.Text.Json reads ISO 8601 text here; an absent key or null leaves null, and other
        /// formats fail deserialization.
        /// </summary>
        [JsonPropertyName("ExpireDate")]
        public DateTime? ExpireDate { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("frontImageBase64")]
        public string FrontImageBase64 { get; set; }

        [JsonPropertyName("backImageBase64")]
        public string BackImageBase64 { get; set; }
    }
}

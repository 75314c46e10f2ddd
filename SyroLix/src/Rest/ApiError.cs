/*
 * Holds the outcome of a REST call: ApiError reads a JSON "error" field, and ApiResponse carries
 * either a result or an error code, message and optional payload.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace SyroLix.Rest
{
    public class ApiError
    {
        [JsonPropertyName("error")]
        public string Error { get; set; }
    }

    public class ApiResponse<TRES>
    {
        public TRES Result { get; set; }
        /// <summary>
        /// Success depends on ErrorCode alone, so the error constructor given a null code still
        /// reports success.
        /// </summary>
        public bool IsSuccess => ErrorCode == null;

        public string Error { get; set; }
        public string ErrorCode { get; set; }
        
        public Dictionary<string, object> ErrorPayload { get; set; }

        public ApiResponse(TRES data)
        {
            if (data != null)
            {
                Result = data;
            }
        }

        public ApiResponse(string errorCode, string error, Dictionary<string,object> errorPayload = null )
        {
            this.ErrorCode = errorCode;
            this.Error = error;
            this.ErrorPayload = errorPayload;
        }
    }
}

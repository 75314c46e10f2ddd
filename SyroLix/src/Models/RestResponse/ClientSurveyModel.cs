/*
 * Survey question from JSON with its options and an optional base64 image that is turned into a
 * Xamarin.Forms ImageSource only when first read.
 */
using SyroLix.Helpers;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Xamarin.Forms;

namespace SyroLix.Models.RestResponse;

public class ClientSurveyModel
{
    private ImageSource _imageSource;

    [JsonPropertyName("surveyId")]
    public int SurveyId { get; set; }

    [JsonPropertyName("header")]
    public string Header { get; set; }

    [JsonPropertyName("question")]
    public string Question { get; set; }


    [JsonPropertyName("imageData")]
    public string ImageDataBase64 { get; set; }

    [JsonPropertyName("surveyOptionList")]
    public IEnumerable<ClientSurveyOptionModel> SurveyOptionList { get; set; }

    public ImageSource ImageSource
    {
        get
        {
            if (string.IsNullOrEmpty(ImageDataBase64))
            { return null; }
            // Converts on the first read with data and caches the result, so later changes to
            // ImageDataBase64 are not picked up unless it becomes empty, which returns null
            // without clearing the cache.
            _imageSource = _imageSource ?? ImageDataBase64.ConvertFromBase64String();
            return _imageSource;
        }
    }

    /// <summary>
    /// Uses the same emptiness test as the ImageSource getter.
    /// </summary>
    public bool HasImage => !string.IsNullOrEmpty(ImageDataBase64);


}

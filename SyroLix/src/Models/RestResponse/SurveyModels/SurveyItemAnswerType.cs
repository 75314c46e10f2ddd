namespace SyroLix.Models.RestResponse.SurveyModels
{
    /// <summary>
    /// TableColorRadio is the default, taken by every answer type but the single-radio one.
    /// </summary>
    public enum SurveyItemAnswerType
    {
        TableColorRadio,
        SingleRadio
    }
}

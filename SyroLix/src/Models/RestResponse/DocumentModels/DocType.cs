namespace SyroLix.Models.RestResponse.DocumentModels
{
    /// <summary>
    /// Values of DocumentModel.DocType.
    /// </summary>
    public enum DocType
    {
        UserManual = 1,
        ServiceBook = 2,
        OtherDoc = 3
    }
}

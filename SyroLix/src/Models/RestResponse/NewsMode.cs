namespace SyroLix.Models.RestResponse
{
    /// <summary>
    /// The news source as the API numbers it in its mode parameter.
    /// </summary>
    public enum NewsMode
    {
        Distributor = 1,
        Dealer = 2
    }
}

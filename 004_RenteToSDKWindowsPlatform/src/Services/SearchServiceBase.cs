namespace RenteTo.SDK.Windows.Platform.Services
{
    /// <summary>
    /// Represents the service and contracts for bringing up the UI for a search experience.
    /// </summary>
    public class SearchServiceBase
    {
    }
}

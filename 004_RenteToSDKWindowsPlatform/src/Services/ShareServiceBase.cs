namespace RenteTo.SDK.Windows.Platform.Services
{
    /// <summary>
    /// Represents a service and contract for Sharing items and opening any share related UI.
    /// </summary>
    public class ShareServiceBase
    {
    }
}

using RenteTo.SDK.Windows.Platform.Services;

namespace RenteTo.SDK.Windows.Platform
{
    /// <summary>
    /// The app's registry of platform services, set up when the app starts.
    /// </summary>
    public class AppServices
    {
        private static readonly AppServices current = new AppServices();

        public static AppServices Current { get { return current; } }

        public ShareServiceBase ShareService { get; set; }

        public NavigationServiceBase NavigationService { get; set; }
    }
}

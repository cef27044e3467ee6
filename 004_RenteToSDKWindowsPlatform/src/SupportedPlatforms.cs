/*
 * Enumerates the Windows and Windows Phone platform versions this library names.
 */
namespace RenteTo.SDK.Windows.Platform
{
    public enum SupportedPlatforms
    {
        WindowsPhone8,
        WindowsPhone81,
        Windows8,
        Windows81
    }
}

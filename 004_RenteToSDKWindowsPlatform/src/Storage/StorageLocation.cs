/*
 * Lists the storage roots a file operation can target.
 */
namespace RenteTo.SDK.Windows.Platform.Storage
{
    public enum StorageLocation
    {
        Local,
        Roaming,
        Temp,
        Path,
        InstalledLocation
    }
}

/*
 * Declares a public tile service base class that has no members.
 */
namespace RenteTo.SDK.Windows.Platform.Services
{
    public class TileServiceBase
    {
    }
}

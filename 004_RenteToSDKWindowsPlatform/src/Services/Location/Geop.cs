/*
 * Empty internal class with no members, visible only inside this assembly.
 */
namespace RenteTo.SDK.Windows.Platform.Services.Location
{
    class Geop
    {
    }
}

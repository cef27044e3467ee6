/*
 * Empty base class for dialog services; it declares no members.
 */
namespace RenteTo.SDK.Windows.Platform.Services
{
    public class DialogServiceBase
    {
    }
}

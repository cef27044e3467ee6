/*
 * Holds an error as a settable identifier string and message text.
 */
using System.Net.Http;
using System.Web.Http;

namespace RenteTo.SDK.Web.Api
{
    public class ApiError
    {
        public string Id { get; set; }

        public string Message { get; set; }
    }
}

/*
 * Carries an HTTP status, a typed content body and a message text.
 */
using System;
using System.Net;

namespace RenteTo.SDK.Windows.Platform.Services
{
    public class HttpResponse<T>
    {
        public HttpStatusCode StatusCode { get; set; }
        /// <summary>
        /// The status as a plain number, e.g. HttpStatusCode.NotFound gives 404.
        /// </summary>
        public int StatusCodeNumber { get { return Convert.ToInt32(this.StatusCode); } }
        public T Content { get; set; }
        public string Message { get; set; }
    }
}

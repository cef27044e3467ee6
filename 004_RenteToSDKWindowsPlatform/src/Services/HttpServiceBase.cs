using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace RenteTo.SDK.Windows.Platform.Services
{
    public class HttpServiceBase
    {
        /// <summary>
        /// Sends the request and reads its JSON answer into T; the platform MUST override this.
        /// </summary>
        public virtual Task<HttpResponse<T>> DownloadApiStringAsync<T>(string uri, string method,
            Dictionary<string, string> headers, string httpContent, params string[] args)
        {
            throw new NotImplementedException("Override DownloadApiStringAsync on the HttpService");
        }

        /// <summary>
        /// Sends the request and returns its answer as text; the platform MUST override this.
        /// </summary>
        public virtual Task<string> DownloadStringAsync(string uri, string method, params string[] args)
        {
            throw new NotImplementedException("Override DownloadStringAsync on the HttpService");
        }

        /// <summary>
        /// Args alternate name, value. Null or fewer than two args gives an empty string.
        /// </summary>
        protected string GetQuerystring(params string[] args)
        {
            string querystring = string.Empty;
            try
            {
                if (args != null &&
                    args.Length > 1)
                {
                    querystring = "?";
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (i > 0) { querystring += "&"; }
                        // ++i consumes the value, so each pass handles one pair: ("a","1","b","2")
                        // gives ?a=1&b=2, each name and value URL-encoded. An odd trailing name
                        // throws here, and the catch returns the pairs built so far.
                        querystring += WebUtility.UrlEncode(args[i]) + "=" + WebUtility.UrlEncode(args[++i]);
                    }
                }
            }
            catch { }
            return querystring;
        }

        protected string GetJsonContent(params string[] args)
        {
            string httpContent = string.Empty;
            try
            {
                if (args != null &&
                    args.Length > 1)
                {
                    httpContent = "{";
                    for (int i = 0; i < args.Length; i++)
                    {
                        httpContent += JsonConvert.ToString(args[i]) + ":" + JsonConvert.ToString(args[++i]) + ",";
                    }
                    httpContent += "}";
                    // Drops the comma after the last pair: {"a":"1",} becomes {"a":"1"}.
                    httpContent = httpContent.Replace(",}", "}");
                }
            }
            catch { }
            return httpContent;
        }
    }
}

/*
 * Sends HTTP requests for the SDK and turns the replies into HttpResponse results or plain
 * strings. Each public download method builds a fresh HttpClient through GetHttpClient, appends a
 * query string built from its args, and ends in HttpRequestRawAsync, which picks the verb and
 * records status, body and any exception message. DownloadApiStringAsync goes through
 * HttpRequestAsync first so that the body is deserialized from JSON into T. The private helpers
 * catch their own exceptions, so callers see null, an empty string or a non-OK status instead of a
 * thrown error.
 */
using Newtonsoft.Json;
using RenteTo.SDK.Windows.Platform.Services;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace RenteTo.SDK.WindowsPhone.Services
{
    public class HttpService : HttpServiceBase
    {
        private HttpClient GetHttpClient()
        {
            HttpClient client = new HttpClient();
            client.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.2; WOW64; Trident/6.0)");

            return client;
        }

        public async override Task<HttpResponse<T>> DownloadApiStringAsync<T>(string uri, string method,
            Dictionary<string, string> headers, string httpContent, params string[] args)
        {
            // A null or empty body leaves content null; otherwise the text is sent with a JSON
            // media type.
            HttpContent content = null;
            if (!string.IsNullOrEmpty(httpContent))
            {
                content = new StringContent(httpContent);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }

            using var client = GetHttpClient();
            // Each call owns its own client, so these extra headers apply only to this request.
            if (headers != null)
                foreach (var header in headers) client.DefaultRequestHeaders.Add(header.Key, header.Value);
            HttpResponse<T> response = await HttpRequestAsync<T>(client, method, uri + GetQuerystring(args), content);

            // Only status 200 counts as success here, so a 201 or 204 reply also yields null.
            if ((response != null) && (response.StatusCode == HttpStatusCode.OK))
                return response;

            return null;
        }

        public async override Task<string> DownloadStringAsync(string uri, string method, params string[] args)
        {
            using var client = GetHttpClient();
            HttpResponse<string> response = await HttpRequestRawAsync(client, method, uri + GetQuerystring(args), null);

            // Any non-200 status and any caught failure both come back as an empty string.
            if ((response != null) && (response.StatusCode == HttpStatusCode.OK))
                return response.Content;

            else
                return string.Empty;
        }

        private async Task<HttpResponse<T>> HttpRequestAsync<T>(HttpClient httpClient, string method, string uri, HttpContent httpContent = null)
        {
            HttpResponse<T> httpResponse = new HttpResponse<T>();
            try
            {
                HttpResponse<string> response = await HttpRequestRawAsync(httpClient, method, uri, httpContent);
                httpResponse.StatusCode = response.StatusCode;

                // Deserialization runs only for a 200 reply with a non-empty body; otherwise
                // Content keeps the default of T. If the JSON is invalid, the catch below still
                // returns the status code already set.
                if (response.StatusCode == HttpStatusCode.OK && !string.IsNullOrEmpty(response.Content))
                {
                    httpResponse.Content = JsonConvert.DeserializeObject<T>(response.Content);
                }
            }
            catch
            {
                // HTTP request has failed.
            }

            return httpResponse;
        }

        private async Task<HttpResponse<string>> HttpRequestRawAsync(HttpClient httpClient, string method, string uri, HttpContent httpContent = null)
        {
            HttpResponse<string> httpResponse = new HttpResponse<string>();
            try
            {
                HttpResponseMessage httpResponseMsg = null;
                // The method name is matched case-insensitively. A name matching no case leaves
                // httpResponseMsg null, so a later dereference throws and the outer catch records
                // that exception's message.
                switch (method.ToUpper())
                {
                    case "POST":
                        httpResponseMsg = await httpClient.PostAsync(uri, httpContent);
                        break;
                    case "PUT":
                        httpResponseMsg = await httpClient.PutAsync(uri, httpContent);
                        break;
                    case "DELETE":
                        httpResponseMsg = await httpClient.DeleteAsync(uri);
                        break;
                    case "GET":
                        httpResponseMsg = await httpClient.GetAsync(uri);
                        break;
                }

                try
                {
                    // The body is read before the status check, so error replies still keep their
                    // text.
                    httpResponse.Content = await httpResponseMsg.Content.ReadAsStringAsync();
                }
                catch
                {
                    // Do nothing.
                }
                httpResponse.StatusCode = httpResponseMsg.StatusCode;
                // For a non-2xx status this throws after status and body are stored, so the result
                // holds both plus the exception message.
                httpResponseMsg.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                httpResponse.Message = ex.Message;
            }

            return httpResponse;
        }
    }
}

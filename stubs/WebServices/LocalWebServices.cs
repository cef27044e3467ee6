// Small replacement, on 127.0.0.1, for two outside services that the Windows Phone part calls:
// the Bing Maps Locations REST service (reverse look-ups answered with the nearest place of the
// list below) and the sign-in service that WebAuthenticationBroker opens (an authorize page that
// redirects to the end address it is given, with a fresh code).
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace RenteTo.Stubs.WebServices
{
    public sealed class LocalWebServices : IDisposable
    {
        /// <summary>
        /// Where LocationServiceBase.BingMapsUrl points for this server.
        /// </summary>
        public const string LocationsPath = "/REST/v1/Locations/";

        /// <summary>
        /// Takes redirect_uri, the end address to send the browser back to.
        /// </summary>
        public const string AuthorizePath = "/oauth/authorize";

        private static readonly string[][] Places =
        {
            new[] { "41.3874", "2.1686", "Barcelona", "Catalonia", "Spain", "08002", "Plaça de Catalunya, 08002 Barcelona, Spain" },
            new[] { "40.4168", "-3.7038", "Madrid", "Community of Madrid", "Spain", "28013", "Puerta del Sol, 28013 Madrid, Spain" },
            new[] { "48.8584", "2.2945", "Paris", "Ile-de-France", "France", "75007", "Champ de Mars, 75007 Paris, France" },
            new[] { "47.6205", "-122.3493", "Seattle", "WA", "United States", "98109", "400 Broad St, Seattle, WA 98109" },
        };

        private readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// Starts listening at http://127.0.0.1:port/.
        /// </summary>
        public LocalWebServices(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseAddress + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public string BaseAddress { get; private set; }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch { return; }
                try { Answer(context.Request, context.Response); }
                catch { context.Response.StatusCode = 400; }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            var path = request.Url.AbsolutePath;
            if (path.StartsWith(LocationsPath))
            {
                var point = Uri.UnescapeDataString(path.Substring(LocationsPath.Length)).Split(',').Select(Coordinate).ToArray();
                var place = Places.OrderBy(p => Math.Pow(Coordinate(p[0]) - point[0], 2) + Math.Pow(Coordinate(p[1]) - point[1], 2)).First();
                var address = new JObject
                {
                    ["locality"] = place[2], ["adminDistrict"] = place[3], ["countryRegion"] = place[4],
                    ["postalCode"] = place[5], ["formattedAddress"] = place[6]
                };
                var body = new JObject
                {
                    ["resourceSets"] = new JArray(new JObject { ["resources"] = new JArray(new JObject { ["address"] = address }) })
                };
                var bytes = Encoding.UTF8.GetBytes(body.ToString());
                response.ContentType = "application/json";
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            else if (path == AuthorizePath)
            {
                var end = new UriBuilder(request.QueryString["redirect_uri"]) { Query = "code=" + Guid.NewGuid().ToString("N") };
                response.Redirect(end.Uri.ToString());
            }
            else response.StatusCode = 404;
        }

        private static double Coordinate(string text)
        {
            return double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}

/*
 * Keeps a Bing Maps key and Locations address, turns a Bing Locations JSON answer into an Address,
 * and chains a position lookup with an address lookup. GetAddressAsync() first awaits
 * GetGeopositionAsync, then passes any non-null position to the GetAddressAsync overload that
 * takes it. Parsing failures never escape; they are written to debug output and reported as null.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace RenteTo.SDK.Windows.Platform.Services
{
    public partial class LocationServiceBase
    {
        private string bingMapsKey = "YOUR_BING_MAPS_KEY";
        private string bingMapsUrl = "http://dev.virtualearth.net/REST/v1/Locations/";

        /// <summary>
        /// The field initializer runs first, so this replaces that initial key with the given one.
        /// </summary>
        public LocationServiceBase(string bingMapsKey)
        {
            this.bingMapsKey = bingMapsKey;
        }

        public string BingMapsKey
        {
            get { return bingMapsKey; }
            set { bingMapsKey = value; }
        }

        /// <summary>
        /// The Bing Maps Locations address that position look-ups are sent to.
        /// </summary>
        public string BingMapsUrl
        {
            get { return bingMapsUrl; }
            set { bingMapsUrl = value; }
        }

        /// <summary>
        /// Follows resourceSets[0].resources[0].address. A malformed answer, an empty array or a
        /// missing field such as postalCode makes an index or ToString call throw, so the whole
        /// result is null rather than a partly filled address.
        /// </summary>
        protected RenteTo.SDK.Windows.Platform.Services.Location.Address GetAddressFromBingJsonResult(string result)
        {
            try
            {
                var json = Newtonsoft.Json.Linq.JObject.Parse(result);
                var resourceSets = json["resourceSets"] as Newtonsoft.Json.Linq.JArray;

                var root = resourceSets[0] as Newtonsoft.Json.Linq.JObject;
                var resources = root["resources"] as Newtonsoft.Json.Linq.JArray;

                var resource = resources[0] as Newtonsoft.Json.Linq.JObject;
                var httpAddress = resource["address"] as Newtonsoft.Json.Linq.JObject;

                // Timestamp records the local time of parsing, not any time taken from the answer.
                var address = new RenteTo.SDK.Windows.Platform.Services.Location.Address()
                {
                    City = httpAddress["locality"].ToString(),
                    State = httpAddress["adminDistrict"].ToString(),
                    Country = httpAddress["countryRegion"].ToString(),
                    PostalCode = httpAddress["postalCode"].ToString(),
                    FormattedAddress = httpAddress["formattedAddress"].ToString(),
                    Timestamp = new DateTimeOffset(DateTime.Now)
                };

                return address;
            }
            catch (Exception ex)
            { 
                Debug.WriteLine(ex.ToString());                              
            }

            return null;
        }

        /// <summary>
        /// Gets the current address.
        /// </summary>
        public async Task<RenteTo.SDK.Windows.Platform.Services.Location.Address> GetAddressAsync()
        {
            // A null position returns null at once, with no address lookup made.
            var pos = await this.GetGeopositionAsync();
            if (pos != null)
            {
                return await this.GetAddressAsync(pos);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Leaves bingMapsKey at its field initializer value.
        /// </summary>
        public LocationServiceBase()
        {
        }
    }
}

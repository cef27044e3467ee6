/*
 * Provides the device's current position and a reverse-geocoded address for it.
 * GetGeopositionAsync asks the shared Geolocator for a fix and copies its latitude and longitude
 * into a platform Geopos. GetAddressAsync takes such a Geopos, queries the Bing Maps location
 * endpoint and parses the JSON reply with GetAddressFromBingJsonResult. Both methods catch any
 * exception and return null, so callers must check for null.
 */
using RenteTo.SDK.Windows.Platform.Services;
using RenteTo.SDK.Windows.Platform.Services.Location;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Windows.Devices.Geolocation;

using Address = RenteTo.SDK.Windows.Platform.Services.Location.Address;

namespace RenteTo.SDK.WindowsPhone.Services
{
    public class LocationService : LocationServiceBase
    {
        private Geolocator geo = new Geolocator();

        public async override Task<Address> GetAddressAsync(Geopos pos)
        {
            // Coordinates are formatted with the current culture, so a comma decimal separator is
            // replaced: a latitude printed as 47,6 becomes 47.6 in the URL.
            try
            {
                using HttpClient client = new HttpClient();

                // Location API Url
                string uri = BingMapsUrl
                           + pos.Coordinate.Latitude.ToString().Replace(",", ".") + ","
                           + pos.Coordinate.Longitude.ToString().Replace(",", ".")
                           + "?o=json&key=" + BingMapsKey;

                // Perform Http request to Location Api
                string result = await client.GetStringAsync(uri);

                // Parse result
                return GetAddressFromBingJsonResult(result);
            }
            catch
            {
                // Do nothing.
            }

            // Operation has failed.
            return null;
        }

        public async override Task<Geopos> GetGeopositionAsync()
        {
            try
            {
                // Get current position from Geolocator
                Geoposition pos = await geo.GetGeopositionAsync();

                // Only latitude and longitude are copied into the platform type; the other data of
                // the fix is dropped.
                Geopos position = new Geopos();
                position.Coordinate = new GeoCoord();
                position.Coordinate.Latitude = pos.Coordinate.Latitude;
                position.Coordinate.Longitude = pos.Coordinate.Longitude;
                return position;
            }
            catch
            {
                // Do nothing.
            }

            // Operation has failed.
            return null;
        }
    }
}

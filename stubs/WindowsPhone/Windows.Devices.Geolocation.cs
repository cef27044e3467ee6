// Plain stand-in for the phone's GPS device (Windows.Devices.Geolocation): the position comes from
// Geolocator.DevicePosition; with none set, the device fails as a phone with location off does.
using System;
using System.Threading.Tasks;

namespace Windows.Devices.Geolocation
{
    public class Geocoordinate
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class Geoposition
    {
        public Geocoordinate Coordinate { get; set; }
    }

    public class Geolocator
    {
        /// <summary>
        /// The device's position; null stands for location turned off.
        /// </summary>
        public static Geocoordinate DevicePosition { get; set; }

        public Task<Geoposition> GetGeopositionAsync()
        {
            var position = DevicePosition;
            if (position == null)
                throw new UnauthorizedAccessException("Location is turned off.");
            return Task.FromResult(new Geoposition { Coordinate = position });
        }
    }
}

/*
 * Holds one location reading whose numeric parts are nullable, so an unknown value stays null
 * rather than zero.
 */
using System;

namespace RenteTo.SDK.Windows.Platform.Services.Location
{
    public class GeoCoord
    {
        public Nullable<double> AltitudeAccuracy { get; set; }
        public Nullable<double> Heading { get; set; }
        public Nullable<double> Latitude { get; set; }
        public Nullable<double> Longitude { get; set; }
        public Nullable<double> Speed { get; set; }
        public DateTimeOffset Timestamp { get; set; }
    }
}

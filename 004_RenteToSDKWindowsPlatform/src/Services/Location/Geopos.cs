/*
 * Pairs an address with a coordinate in one object.
 */
namespace RenteTo.SDK.Windows.Platform.Services.Location
{
    public class Geopos
    {
        public Address Address { get; set; }
        public GeoCoord Coordinate { get; set; }
    }
}

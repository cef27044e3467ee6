using System;
using System.Threading.Tasks;
using RenteTo.SDK.Windows.Platform.Services.Location;

namespace RenteTo.SDK.Windows.Platform.Services
{
    public partial class LocationServiceBase
    {
        /// <summary>
        /// Gets the device's position; the platform MUST override this.
        /// </summary>
        public virtual Task<Geopos> GetGeopositionAsync()
        {
            throw new NotImplementedException("Override GetGeopositionAsync on the LocationService");
        }

        /// <summary>
        /// Gets the address of a position; the platform MUST override this.
        /// </summary>
        public virtual Task<Address> GetAddressAsync(Geopos pos)
        {
            throw new NotImplementedException("Override GetAddressAsync on the LocationService");
        }
    }
}

using System;
using RenteTo.SDK.Windows.Platform.Services.Location;

namespace RenteTo.SDK.Windows.Platform.Services.Location
{
	/// <summary>
	/// Represents a generic address.
	/// </summary>
	public class Address
	{
		/// <summary>
		/// Gets or sets the full formatted address.
		/// </summary>
		public string FormattedAddress { get; set; }

		/// <summary>
		/// Gets or sets the city of the address.
		/// </summary>
		public string City { get; set; }

		/// <summary>
		/// Gets or sets the country of the address.
		/// </summary>
		public string Country { get; set; }

		/// <summary>
		/// Gets or sets the postal code of the address.
		/// </summary>
		public string PostalCode { get; set; }

		/// <summary>
		/// Gets or sets the state or region of the address.
		/// </summary>
		public string State { get; set; }

		/// <summary>
		/// Gets or sets the timestamp of the address.
		/// </summary>
		public DateTimeOffset Timestamp { get; set; }
	}
}

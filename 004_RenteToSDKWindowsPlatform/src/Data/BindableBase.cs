using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace RenteTo.SDK.Windows.Platform.Data
{
	/// <summary>
	/// Keeps property values by the calling property's name and raises PropertyChanged when one changes.
	/// </summary>
	public class BindableBase : INotifyPropertyChanged
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// A property never set gives default(T).
		/// </summary>
		protected T Get<T>([CallerMemberName] string propertyName = null)
		{
			object value;
			return values.TryGetValue(propertyName, out value) ? (T)value : default(T);
		}

		protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
		{
			if (Equals(Get<T>(propertyName), value))
				return;

			values[propertyName] = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}

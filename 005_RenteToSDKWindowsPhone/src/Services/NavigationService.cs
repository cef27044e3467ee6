/*
 * Moves the app's root frame back and forward and reports whether it can.
 */
namespace RenteTo.SDK.WindowsPhone.Services
{
	using System.Windows;

	using Microsoft.Phone.Controls;

	using RenteTo.SDK.Windows.Platform.Services;

	/// <summary>
	/// Navigates the app's root PhoneApplicationFrame.
	/// </summary>
	public class NavigationService : NavigationServiceBase
	{
		private PhoneApplicationFrame frame;

		public override bool CanGoBack { get { return frame.CanGoBack; } }

		public override bool CanGoForward { get { return frame.CanGoForward; } }

		public override void GoBack()
		{
			frame.GoBack();
		}

		public override void GoForward()
		{
			frame.GoForward();
		}

		protected override void Initialize()
		{
			// Runs from the base constructor, so RootVisual must already be a
			// PhoneApplicationFrame when the service is made, or this cast throws.
			frame = (PhoneApplicationFrame)Application.Current.RootVisual;
		}
	}
}

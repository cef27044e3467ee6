/*
 * Hosts a WebBrowser as its content and runs one web sign-in: Launch keeps the end address and
 * opens the start address, each Navigating event is checked against the end address, and a failed
 * navigation ends with ErrorHttp. Callers poll IsComplete, then read Result.
 */
namespace RenteTo.SDK.WindowsPhone.Controls
{
	using System;
	using System.Windows.Controls;

	using Microsoft.Phone.Controls;

	using RenteTo.SDK.WindowsPhone.Security.Authentication.Web;

	/// <summary>
	/// Holds a web browser that opens the sign-in page and completes when a navigation reaches the
	/// end address, or fails.
	/// </summary>
	public class WebAuthenticationBrokerControl : UserControl
	{
		private readonly WebBrowser browser = new WebBrowser();
		private Uri endUri;
		private volatile bool isComplete;

		public WebAuthenticationBrokerControl()
		{
			Content = browser;
			browser.Navigating += OnNavigating;
			browser.NavigationFailed += (sender, e) => Complete(e.Uri, WebAuthenticationStatus.ErrorHttp);
		}

		public bool IsComplete { get { return isComplete; } }

		public WebAuthenticationResult Result { get; private set; }

		public void Launch(Uri startUri, Uri endUri)
		{
			this.endUri = endUri;
			browser.Navigate(startUri);
		}

		private void OnNavigating(object sender, NavigatingEventArgs e)
		{
			if (endUri == null || !e.Uri.GetLeftPart(UriPartial.Path).Equals(endUri.GetLeftPart(UriPartial.Path), StringComparison.OrdinalIgnoreCase))
				return;

			e.Cancel = true;
			Complete(e.Uri, WebAuthenticationStatus.Success);
		}

		private void Complete(Uri uri, WebAuthenticationStatus status)
		{
			Result = new WebAuthenticationResult { ResponseData = uri == null ? null : uri.ToString(), ResponseStatus = status };
			// Set after Result, and the volatile write keeps a poller that sees true from reading
			// an older Result.
			isComplete = true;
		}
	}
}

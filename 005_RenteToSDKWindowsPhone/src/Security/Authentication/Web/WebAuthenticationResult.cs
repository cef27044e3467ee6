namespace RenteTo.SDK.WindowsPhone.Security.Authentication.Web
{
	/// <summary>
	/// How a web sign-in ended.
	/// </summary>
	public enum WebAuthenticationStatus
	{
		Success,
		ErrorHttp
	}

	/// <summary>
	/// Options for a web sign-in.
	/// </summary>
	public enum WebAuthenticationOptions
	{
		None
	}

	/// <summary>
	/// The end address that a sign-in reached, query included, with its status.
	/// </summary>
	public class WebAuthenticationResult
	{
		public string ResponseData { get; set; }
		public WebAuthenticationStatus ResponseStatus { get; set; }
	}
}

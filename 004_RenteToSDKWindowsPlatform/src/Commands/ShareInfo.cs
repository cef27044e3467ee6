namespace RenteTo.SDK.Windows.Platform.Commands
{
	/// <summary>
	/// What a view model hands to the ShareService.
	/// </summary>
	public class ShareInfo
	{
		public string Title { get; set; }
		public string Message { get; set; }
		public object Content { get; set; }
	}
}

/*
 * Passes a link with title and message, plain status text, or a media file path to the phone's
 * built-in share tasks; each method fills one new task object and shows it immediately.
 */
namespace RenteTo.SDK.WindowsPhone.Services
{
	using System;

	using Microsoft.Phone.Tasks;

	using RenteTo.SDK.Windows.Platform.Services;

	public class ShareService : ShareServiceBase
	{
		public override void ShareUri(string title, string message, Uri uri)
		{
			new ShareLinkTask
				{
					LinkUri = uri,
					Title = title,
					Message = message,
				}.Show();
		}

		public override void ShareText(string text)
		{
			new ShareStatusTask
				{
					Status = text
				}.Show();
		}

		public override void ShareMedia(string filePath)
		{
			new ShareMediaTask
				{
					FilePath = filePath
				}.Show();
		}
	}
}

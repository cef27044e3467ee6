// Plain stand-in for the Windows Phone share tasks (Microsoft.Phone.Tasks): Show() prints what the
// phone would share.
using System;

namespace Microsoft.Phone.Tasks
{
    public class ShareLinkTask
    {
        public Uri LinkUri { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }

        public void Show()
        {
            Console.WriteLine("Share link: " + Title + " | " + Message + " | " + LinkUri);
        }
    }

    public class ShareStatusTask
    {
        public string Status { get; set; }

        public void Show()
        {
            Console.WriteLine("Share status: " + Status);
        }
    }

    public class ShareMediaTask
    {
        public string FilePath { get; set; }

        public void Show()
        {
            Console.WriteLine("Share media: " + FilePath);
        }
    }
}

/*
 * Defines share operations as virtual methods that each throw NotImplementedException until a
 * platform subclass overrides them. Because the class is not abstract, it can be instantiated and
 * compiled against, but calling any member on the base itself fails at runtime.
 */
using System;

namespace RenteTo.SDK.Windows.Platform.Services
{
    /// <summary>
    /// Represents a service and contract for Sharing items and opening any share related UI.
    /// </summary>
    public class ShareServiceBase
    {
        public virtual void ShowShareUI()
        {
            throw new NotImplementedException("Override ShowShareUI on the ShareService");
        }

        public virtual void ShareText(string text)
        {
            throw new NotImplementedException("Override ShareText on the ShareService");
        }

        /// <summary>
        /// No argument is checked here; validation is left to the override.
        /// </summary>
        public virtual void ShareUri(string title, string message, Uri uri)
        {
            throw new NotImplementedException("Override ShareUri on the ShareService");
        }

        public virtual void ShareMedia(string filePath)
        {
            throw new NotImplementedException("Override ShareMedia on the ShareService");
        }

        public virtual void ShareObject(object content)
        {
            throw new NotImplementedException("Override ShareObject on the ShareService");
        }
    }
}

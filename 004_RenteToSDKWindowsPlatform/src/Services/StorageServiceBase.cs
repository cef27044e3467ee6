/*
 * Abstract contract for reading and saving text files in a local store and an app store, with
 * stream reads offered only for the app store; subclasses supply every implementation.
 */
using System.IO;
using System.Threading.Tasks;
 

namespace RenteTo.SDK.Windows.Platform.Services
{
   public abstract class StorageServiceBase
    {
        public abstract Task<string> ReadLocalFileStringAsync(string fileName);

        public abstract Task<string> ReadAppFileStringAsync(string fileName);
        public abstract Task<Stream> ReadAppFileStreamAsync(string fileName);

        public abstract Task<bool> SaveLocalFileStringAsync(string fileName, string fileContents);

        public abstract Task<bool> SaveAppFileStringAsync(string fileName, string fileContents);

    }
}

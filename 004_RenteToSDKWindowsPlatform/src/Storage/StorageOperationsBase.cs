using RenteTo.SDK.Windows.Platform.Storage;
using System;
using System.IO;
using System.Threading.Tasks;

namespace RenteTo.SDK.Windows.Platform.Storage
{
    /// <summary>
    /// Every file operation takes a StorageLocation naming where the path applies.
    /// </summary>
    public abstract class StorageOperationsBase
    {
        public abstract Task<FileInfo[]> GetFilesAsync(string directory, StorageLocation storageLocation);
        
        /// <summary>
        /// This overload passes a null directory, so every override of the abstract overload must
        /// accept null for it.
        /// </summary>
        public async Task<FileInfo[]> GetFilesAsync(StorageLocation storageLocation)
        {
            return await GetFilesAsync(null, storageLocation);
        }

        public abstract Task DeleteFileAsync(string filePath, StorageLocation location);

        public abstract Task CreateFileAsync(string filePath, StorageLocation location);
        /// <summary>
        /// Asynchronously calls and returns the STREAM of the file in write mode.
        /// </summary>
        public abstract Task<Stream> OpenFileWriteAsync(string filePath, StorageLocation location, bool createIfNecessary = false);
        /// <summary>
        /// Asynchronously calls and returns the STREAM of the file in read mode.
        /// </summary>
        public abstract Task<Stream> OpenFileReadAsync(string filePath, StorageLocation location);

    }
}

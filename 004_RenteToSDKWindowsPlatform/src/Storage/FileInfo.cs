/*
 * Holds a file's path, name and creation time as plain settable properties.
 */
using System;

namespace RenteTo.SDK.Windows.Platform.Storage
{
	public class FileInfo
	{
        public string Path { get; set; }
        public string Name { get; set; }
        public DateTimeOffset DateCreated { get; set; }
    }
}

using Microsoft.WindowsAzure.Storage.Table;

namespace RenteTo.SDK.Cloud.Storage {
    /// <summary>
    /// The entity form of IAzureManagedData: the audit fields with the table keys of ITableEntity.
    /// </summary>
    public interface IAzureManagedEntity : IAzureManagedData, ITableEntity {
    }
}

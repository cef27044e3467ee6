/*
 * Holds one process-wide storage account and hands out blob and table clients, containers, blobs,
 * table contexts and queries built from it. Init must run first: it parses the connection string
 * stored under the given setting name. Until then Account is null, and each member that reads
 * BlobClient or TableClient fails. Each client property creates a new client on every read. Table
 * reads come in two styles: the older data-service context queries, and TableQuery on a
 * CloudTable.
 */
using Microsoft.WindowsAzure;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Microsoft.WindowsAzure.Storage.Table.DataServices;
using System.Data.Services.Client;
using System.Linq.Expressions;
namespace RenteTo.SDK.Cloud.Storage
{
    public static class AzureStorage
    {
        private static CloudStorageAccount account;

        #region Blob
        public static CloudBlobClient BlobClient
        {
            get
            {
                return Account.CreateCloudBlobClient();
            }
        }

        public static CloudBlobContainer GetBlobContainer(CloudBlobClient blob, string name, bool isPublic)
        {
            var container = blob.GetContainerReference(name);
            // CreateIfNotExists makes a service request on every call. When isPublic is false,
            // permissions are left as they are, so an already public container stays public.
            container.CreateIfNotExists();
            if (isPublic)
                container.SetPermissions(new BlobContainerPermissions() { PublicAccess = BlobContainerPublicAccessType.Blob });
            return container;
        }

        public static CloudBlobContainer GetBlobContainer(string name, bool isPublic)
        {
            return GetBlobContainer(BlobClient, name, isPublic);
        }

        public static CloudBlockBlob GetBlob(string containerName, string blobName)
        {
            // Only references are built, with no service call, so the container or blob may not
            // exist until something is uploaded.
            var container = BlobClient.GetContainerReference(containerName);
            if (container == null)
                return null;

            return container.GetBlockBlobReference(blobName);
        }

        public static CloudBlockBlob GetBlob(string containerName, string blobName, bool isPublic)
        {
            // Unlike the overload above, this one creates the container if it is missing and may
            // open it to public reads.
            var container = GetBlobContainer(containerName, isPublic);
            if (container == null)
                return null;

            return container.GetBlockBlobReference(blobName);
        }

        public static CloudBlockBlob GetBlob(CloudBlobContainer container, string blobName)
        {
            return container.GetBlockBlobReference(blobName);
        }
        #endregion

        #region Tables
        public static CloudStorageAccount Account { get { return AzureStorage.account; } }

        public static void Init(string key)
        {
            // CloudConfigurationManager reads the named setting from the role configuration or
            // from app settings, and Parse throws if the value is not a valid connection string.
            account = CloudStorageAccount.Parse(CloudConfigurationManager.GetSetting(key));
        }

        public static CloudTableClient TableClient
        {
            get
            {
                return Account.CreateCloudTableClient();
            }
        }

        public static TableServiceContext GetTableContext(CloudTableClient table)
        {
            return table.GetTableServiceContext();
        }
        public static TableServiceContext GetTableContext()
        {
            return TableClient.GetTableServiceContext();
        }

        public static TableServiceContext GetTableContext(CloudStorageAccount account)
        {
            return account.CreateCloudTableClient().GetTableServiceContext();
        }

        public static CloudTable SetupTable(string tableName)
        {
            // Setup the client
            var cloudTableClient = TableClient;

            // Setup a table
            var cloudTable = cloudTableClient.GetTableReference(tableName);
            // Unlike the AzureTableRepository constructor, this creates the table when it is
            // missing.
            cloudTable.CreateIfNotExists();
            return cloudTable;
        }

        public static DataServiceQuery<T> CreateQuery<T>(TableServiceContext context, string entitySetName)
        {
            return context.CreateQuery<T>(entitySetName);
        }

        public static DataServiceQuery<T> CreateQuery<T>(CloudTableClient client, string entitySetName)
        {
            var context = GetTableContext(client);
            return context.CreateQuery<T>(entitySetName);
        }

        public static DataServiceQuery<T> CreateQuery<T>(string entitySetName)
        {
            var context = TableClient.GetTableServiceContext();
            return context.CreateQuery<T>(entitySetName);
        }

        public static TableQuery<T> CreateQuery<T>(CloudTable table) where T : class, ITableEntity, new()
        {
            return table.CreateQuery<T>();
        }
        #endregion
    }
}

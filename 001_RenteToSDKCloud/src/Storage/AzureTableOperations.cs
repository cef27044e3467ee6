/*
 * Wraps single-entity writes, deletes and reads, plus multi-item queries, against Azure Table
 * storage in two styles. One uses TableOperation and TableQuery on a CloudTable; the other uses
 * older data-service queries on a TableServiceContext, which is created from AzureStorage when
 * none is passed. Most methods catch every exception and report failure as false, null, default or
 * an empty list, so a missing entity and a storage error look the same to callers. Insert on a
 * CloudTable rethrows instead.
 */
using Microsoft.WindowsAzure.Storage.Table;
using Microsoft.WindowsAzure.Storage.Table.DataServices;
using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Linq;
using System.Linq.Expressions;

namespace RenteTo.SDK.Cloud.Storage
{
    public static class AzureTableOperations
    {
        public static bool Insert<T>(CloudTableClient client, string tableName, T item) where T : ITableEntity
        {
            try
            {
                // Insert on the table rethrows, so a failed insert reaches this catch and becomes
                // false here, unlike in the overload below.
                return Insert(client.GetTableReference(tableName), item);
            }
            catch
            {
            }
            return false;
        }

        public static bool Insert<T>(CloudTable table, T item) where T : ITableEntity
        {
            try
            {
                // Insert fails with a conflict when an entity with the same partition and row key
                // already exists; it does not overwrite.
                TableOperation operation = TableOperation.Insert(item);
                table.Execute(operation);
                return true;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        public static bool DeleteTable(CloudTableClient client, string tableName)
        {
            try
            {
                return DeleteTable(client.GetTableReference(tableName));
            }
            catch
            {
            }
            return false;
        }

        public static bool DeleteTable(CloudTable table)
        {
            try
            {
                // A missing table counts as success.
                table.DeleteIfExists();
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// TableOperation.Delete needs the entity's ETag set, either from an earlier read or as "*"
        /// to match any version. A stale ETag or a missing row makes Execute throw, which ends in
        /// false.
        /// </summary>
        public static bool Delete<T>(CloudTable table, T entity) where T : ITableEntity
        {
            try
            {
                // Create the TableOperation object
                TableOperation deleteOperation = TableOperation.Delete(entity);

                // Execute the operation.
                table.Execute(deleteOperation);

                return true;
            }
            catch (Exception ex)
            {
            }

            return false;
        }

        /// <summary>
        /// Return an item
        /// </summary>
        public static T GetItem<T>(string partitionKey, string rowKey, string table) where T : TableServiceEntity
        {
            // A null context makes the full overload build a fresh one from AzureStorage, which
            // needs Init to have run.
            return GetItem<T>(null, partitionKey, rowKey, table);
        }

        /// <summary>
        /// Return an item
        /// </summary>
        public static T GetItem<T>(TableServiceContext context, string partitionKey, string rowKey, string table) where T : TableServiceEntity
        {
            try
            {
                if (context == null)
                    context = AzureStorage.GetTableContext();

                // The filter on both keys addresses a single entity; any exception from the query
                // is swallowed and default(T) is returned.
                var item = AzureStorage.CreateQuery<T>(context, table)
                            .Where(c => c.PartitionKey == partitionKey && c.RowKey == rowKey)
                            .SingleOrDefault();
                if (item != null)
                    return item;
            }
            catch (Exception ex)
            {
            }

            return default(T);
        }

        /// <summary>
        /// Return all items of a partition
        /// </summary>
        public static List<T> GetAllItems<T>(TableServiceContext context, string partitionKey, string table) where T : TableServiceEntity
        {
            // items is only replaced after ToList finishes, so a failure partway through yields
            // the empty list rather than a partial one.
            var items = new List<T>();
            try
            {
                if (context == null)
                    context = AzureStorage.GetTableContext();

                var query = AzureStorage.CreateQuery<T>(context, table)
                            .Where(c => c.PartitionKey == partitionKey);            

                // Read as a table service query, which follows continuation tokens to the last page.
                if (query != null)
                    items = query.AsTableServiceQuery(context).ToList();
            }
            catch (Exception ex)
            {
            }
            return items;
        }

        /// <summary>
        /// Return all items
        /// </summary>
        public static IEnumerable<T> GetAllItems<T>(CloudTable table) where T : ITableEntity, new()
        {
            try
            {
                TableQuery<T> query = new TableQuery<T>();
                
                // An empty TableQuery reads every entity in the table, and ExecuteQuery follows
                // continuation tokens as the sequence is enumerated.
                return table.ExecuteQuery(query);
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Return up to count items
        /// </summary>
        public static IEnumerable<T> GetLatestEntries<T>(CloudTable table, int count) where T : ITableEntity, new()
        {
            try
            {
                // Table storage returns entities in PartitionKey then RowKey order, so this
                // returns the first count entities in key order; which ones are the newest depends
                // on how the keys are built.
                TableQuery<T> query = new TableQuery<T>().Take(count);

                return table.ExecuteQuery(query);
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Return all items of a partition
        /// </summary>
        public static List<T> GetAllItems<T>(CloudTable table, string partitionKey) where T : TableEntity, new()
        {
            var items = new List<T>();
            try
            {
                // GenerateFilterCondition builds a string filter; for partitionKey abc it gives
                // PartitionKey eq 'abc'.
                TableQuery<T> rangeQuery = new TableQuery<T>().Where(
                    TableQuery.GenerateFilterCondition(
                        "PartitionKey", QueryComparisons.Equal, partitionKey));

                return table.ExecuteQuery(rangeQuery).ToList();
            }
            catch (Exception ex)
            {
            }
            return items;
        }

        /// <summary>
        /// Return all items whose property equals the value
        /// </summary>
        public static List<T> GetAllItems<T>(CloudTable table, string property, string value) where T : TableEntity, new()
        {
            var items = new List<T>();
            try
            {
                // The value is compared as a string literal, so only string-typed properties can
                // match; for example, property City and value Oslo give City eq 'Oslo'.
                TableQuery<T> rangeQuery = new TableQuery<T>().Where(
                    TableQuery.GenerateFilterCondition(
                        property, QueryComparisons.Equal, value));

                return table.ExecuteQuery(rangeQuery).ToList();
            }
            catch (Exception ex)
            {
            }
            return items;
        }

        public static T GetItem<T>(CloudTable table, string partitionKey, string rowKey) where T : class, ITableEntity, new()
        {
            try
            {
                TableOperation retrieveOperation = TableOperation.Retrieve<T>(partitionKey, rowKey);

                // Retrieving a missing row does not throw; it leaves Result null, so this method
                // returns null.
                TableResult result = table.Execute(retrieveOperation);
                if (result.Result != null)
                {
                    return result.Result as T;
                }
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        public static bool Update<T>(TableServiceContext context, string table, T data)
        {
            try
            {
                // Only a context created here gets the entity attached, with ETag "*", so the
                // update replaces the stored row whatever its version. A passed-in context must
                // already track data, or UpdateObject throws and the method returns false.
                if (context == null)
                {
                    context = AzureStorage.GetTableContext();
                    context.AttachTo(table, data, "*");
                }

                context.UpdateObject(data);
                // SaveChangesWithRetries sends the pending update under the context's retry
                // policy.
                context.SaveChangesWithRetries();
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }
    }
}

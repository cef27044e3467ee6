/*
 * Implements the generic repository over one Azure table, using a pair of partition key and row
 * key as the id, by passing each call to AzureTableOperations. Writes turn a false result into an
 * exception that carries the table name or keys, while reads swallow errors and return null or
 * default. The table is only referenced here, not created, so it must already exist, for instance
 * through AzureStorage.SetupTable.
 */
using Microsoft.WindowsAzure.Storage.Table;
using Microsoft.WindowsAzure.Storage.Table.DataServices;
using RenteTo.SDK.Cloud.Storage;
using RenteTo.SDK.NetFx.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace RenteTo.SDK.Cloud.Repositories
{
    public class AzureTableRepository<T> : IRepository<T, KeyValuePair<string, string>> where T : class, ITableEntity, new()
    {
        protected CloudTable DataTable;
        protected CloudTableClient dataContext;
        private string tableName;

        public AzureTableRepository(CloudTableClient dataContext, string tableName)
        {
            this.dataContext = dataContext;
            this.tableName = tableName;

            // Setup a table
            DataTable = dataContext.GetTableReference(tableName);
        }

        /// <summary>
        /// A failed insert surfaces here as an exception, as a failed delete does.
        /// </summary>
        public void Insert(T entity)
        {
            if (!AzureTableOperations.Insert(DataTable, entity))
                throw new Exception("Unable to insert item in the table " + tableName);
        }

        public void Delete(T entity)
        {
            // The operation returns false, and this throws, when the row is gone, when its ETag no
            // longer matches, or on any other storage error.
            if (!AzureTableOperations.Delete<T>(DataTable, entity))
                throw new Exception("Unable to delete item PK: " + entity.PartitionKey + " RK: " + entity.RowKey);
        }

        public void DeleteTable()
        {
            // DeleteIfExists succeeds even when the table is missing, so this throws only when the
            // storage call itself fails.
            if (!AzureTableOperations.DeleteTable(DataTable))
                throw new Exception("Unable to delete table " + tableName);
        }

        /// <summary>
        /// The filter runs in memory: GetAll reads the whole table, and the predicate is applied
        /// over a LINQ-to-objects queryable rather than sent to the server.
        /// </summary>
        public IQueryable<T> SearchFor(Expression<Func<T, bool>> predicate)
        {
            return GetAll().Where(predicate);
        }

        public IQueryable<T> GetAll()
        {
            try
            {
                // Make a set and return it
                return AzureTableOperations.GetAllItems<T>(DataTable).AsQueryable();
            }
            catch
            {
            }
            // When the read fails, callers get null here, not an empty set.
            return null;
        }

        public IEnumerable<T> GetLatestEntries(int count)
        {
            try
            {
                // Make a set and return it
                return AzureTableOperations.GetLatestEntries<T>(DataTable, count);
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Key holds the partition key and Value holds the row key.
        /// </summary>
        public T GetById(KeyValuePair<string, string> id)
        {
            try
            {
                return AzureTableOperations.GetItem<T>(DataTable, id.Key, id.Value);
            }
            catch
            {
            }
            return default(T);
        }

        public T GetById(string partitionKey, string rowKey)
        {
            try
            {
                return AzureTableOperations.GetItem<T>(DataTable, partitionKey, rowKey);
            }
            catch
            {
            }
            return default(T);
        }
    }
}

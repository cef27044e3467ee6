/*
 * Wraps an AzureTableRepository built for one table and forwards inserts, deletes, listings and
 * key lookups to it. It also adds a lookup by a single string id that is split into partition and
 * row keys. Every member is virtual, so a derived repository can replace any one operation.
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
    public class AzureRepository<T> where T : class, ITableEntity, new()
    {
        protected AzureTableRepository<T> tableRepository;
        protected int partitionKeyLenght;

        public AzureRepository(CloudTableClient dataContext, string tableName, int partitionKeyLenght)
        {
            tableRepository = new AzureTableRepository<T>(dataContext, tableName);
            this.partitionKeyLenght = partitionKeyLenght;
        }

        public virtual void Insert(T entity)
        {
            tableRepository.Insert(entity);
        }

        public virtual void Delete(T entity)
        {
            tableRepository.Delete(entity);
        }

        /// <summary>
        /// OfType drops every stored entity that is not an AzureEntityBase before the predicate
        /// runs, so only those items can match.
        /// </summary>
        public virtual IQueryable<AzureEntityBase> SearchFor(Expression<Func<AzureEntityBase, bool>> predicate)
        {
            return tableRepository.GetAll().OfType<AzureEntityBase>().Where(predicate);
        }

        public virtual IQueryable<T> GetAll()
        {
            return tableRepository.GetAll();
        }

        public virtual IEnumerable<T> GetLatestEntries(int count)
        {
            return tableRepository.GetLatestEntries(count);
        }

        /// <summary>
        /// Only the partition and row key of the passed entity are used: a fresh copy is read from
        /// the table, or default comes back when it is not found or the read fails.
        /// </summary>
        public virtual T GetById(T entity)
        {
            return tableRepository.GetById(entity.PartitionKey, entity.RowKey);
        }

        public virtual T GetById(string id)
        {
            return GetById(id, '|');
        }
        /// <summary>
        /// The same id and separator go to TableKeyMaker twice, once to get the partition key and
        /// once to get the row key; the overload above fixes the separator to '|'.
        /// </summary>
        public virtual T GetById(string id, char separator)
        {
            return tableRepository.GetById(TableKeyMaker.IdWithSeparatorToPartitionKey(id, separator), TableKeyMaker.IdWithSeparatorToRowKey(id, separator));
        }
    }
}

// Small replacement for the Table.DataServices layer and DataServiceQuery<T>, which the served
// storage client no longer holds: a context that runs its queries and updates through CloudTable
// on the same account and tracks the entities that its queries return.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.WindowsAzure.Storage.Table.DataServices;

namespace Microsoft.WindowsAzure.Storage.Table.DataServices
{
    public abstract class TableServiceEntity : TableEntity { }

    public static class CloudTableClientExtensions
    {
        public static TableServiceContext GetTableServiceContext(this CloudTableClient client)
        {
            return new TableServiceContext(client);
        }
    }

    public static class TableServiceExtensions
    {
        /// <summary>
        /// This context's queries already read every page through CloudTable.ExecuteQuery.
        /// </summary>
        public static IQueryable<T> AsTableServiceQuery<T>(this IQueryable<T> query, TableServiceContext context)
        {
            return query;
        }
    }

    public class TableServiceContext
    {
        private readonly CloudTableClient client;
        private readonly Dictionary<object, string> tracked = new Dictionary<object, string>();
        private readonly List<ITableEntity> updated = new List<ITableEntity>();

        public TableServiceContext(CloudTableClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Reads the table when the query is enumerated; T must be a table entity.
        /// </summary>
        public System.Data.Services.Client.DataServiceQuery<T> CreateQuery<T>(string entitySetName)
        {
            return new System.Data.Services.Client.DataServiceQuery<T>(Read<T>(entitySetName));
        }

        private IEnumerable<T> Read<T>(string entitySetName)
        {
            var table = client.GetTableReference(entitySetName);
            foreach (var row in table.ExecuteQuery(new TableQuery<DynamicTableEntity>()))
            {
                var item = Activator.CreateInstance<T>();
                var entity = (ITableEntity)item;
                entity.ReadEntity(row.Properties, new OperationContext());
                entity.PartitionKey = row.PartitionKey;
                entity.RowKey = row.RowKey;
                entity.Timestamp = row.Timestamp;
                AttachTo(entitySetName, item, row.ETag);
                yield return item;
            }
        }

        public void AttachTo(string entitySetName, object entity, string etag)
        {
            ((ITableEntity)entity).ETag = etag;
            tracked[entity] = entitySetName;
        }

        /// <summary>
        /// Throws InvalidOperationException for an entity that this context does not track.
        /// </summary>
        public void UpdateObject(object entity)
        {
            if (!tracked.ContainsKey(entity))
                throw new InvalidOperationException("The context is not tracking the entity.");
            updated.Add((ITableEntity)entity);
        }

        /// <summary>
        /// Merges each updated entity into its table, on the condition of its ETag.
        /// </summary>
        public void SaveChangesWithRetries()
        {
            foreach (var entity in updated.ToList())
            {
                var result = client.GetTableReference(tracked[entity]).Execute(TableOperation.Merge(entity));
                entity.ETag = result.Etag;
                updated.Remove(entity);
            }
        }
    }
}

namespace System.Data.Services.Client
{
    /// <summary>
    /// A deferred query: nothing is read until it is enumerated.
    /// </summary>
    public class DataServiceQuery<T> : IQueryable<T>
    {
        private readonly IQueryable<T> query;

        internal DataServiceQuery(IEnumerable<T> source)
        {
            query = source.AsQueryable();
        }

        public Type ElementType { get { return query.ElementType; } }
        public Expression Expression { get { return query.Expression; } }
        public IQueryProvider Provider { get { return query.Provider; } }
        public IEnumerator<T> GetEnumerator() { return query.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

using System;
using System.Linq;
using Microsoft.WindowsAzure.Storage.Table;

namespace RenteTo.SDK.Cloud.Storage {
    public class TableKeyMaker {

        /// <summary>
        /// Creates a RowKey starting from a new Guid.
        /// </summary>
        public static string FromNewGuid() {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Creates a RowKey starting from a new Guid without the dashes.
        /// </summary>
        public static string FromNewClearGuid() {
            return FromClearGuid(Guid.NewGuid());
        }

        /// <summary>
        /// Creates a RowKey starting from a Guid.
        /// </summary>
        public static string FromGuid(Guid guid) {
            return guid.ToString();
        }

        /// <summary>
        /// Creates a RowKey starting from a Guid without the dashes.
        /// </summary>
        public static string FromClearGuid(Guid guid) {
            // Guid.ToString() uses the "D" format, so only dashes are actually present;
            // "3f2504e0-4f89-..." becomes 32 hex characters.
            return guid.ToString().Replace("{", "").Replace("}", "").Replace("-", "");
        }

        #region MultiplePartionKeys
        /// <summary>
        /// Returns the partionkey + rowkeyid (so there will be a duplicate rowkeyid if 2 different partitionkeys are used).
        /// </summary>
        public static string GetIdFromPartitionKeyAndRowKey(string partitionKey, string rowKey) {
            // No separator, so splitting back needs the partition key length, e.g. "AB" + "123"
            // with length 2.
            return partitionKey + rowKey;
        }

        /// <summary>
        /// Returns the partionkey + the rowkeyid (so there will be a duplicate rowkeyid if 2 different partitionkeys are used).
        /// A pipe is the default separator.
        /// </summary>
        public static string GetIdFromPartitionKeyAndRowKeyWithSeparator(string partitionKey, string rowKey) {
            return GetIdFromPartitionKeyAndRowKeyWithSeparator(partitionKey, '|', rowKey);
        }
        /// <summary>
        /// Returns the partionkey + the rowkeyid (so there will be a duplicate rowkeyid if 2 different partitionkeys are used).
        /// </summary>
        public static string GetIdFromPartitionKeyAndRowKeyWithSeparator(string partitionKey, Char separator, string rowKey) {
            // A separator inside partitionKey would make splitting cut at the wrong place.
            return partitionKey + separator + rowKey;
        }

        /// <summary>
        /// Returns the partitionkey from an id that is composed of partitionkey + rowkey.
        /// </summary>
        public static string IdToPartitionKey(string id, int partitionKeyLenght) {
            // With a length equal to or beyond id.Length the whole id is returned; a negative
            // length makes Substring throw.
            if (partitionKeyLenght < id.Length)
                return id.Substring(0, partitionKeyLenght);
            else return id;
        }
        /// <summary>
        /// Returns the rowkey from an id that is composed of partitionkey + rowkey.
        /// </summary>
        public static string IdToRowKey(string id, int partitionKeyLenght) {
            // A length equal to id.Length gives an empty string through Substring, the same result
            // as the longer case.
            if (partitionKeyLenght > id.Length)
                return String.Empty;
            else return id.Substring(partitionKeyLenght);
        }

        /// <summary>
        /// Returns the partitionkey from an id that is composed of partitionkey + pipe + rowkey.
        /// </summary>
        public static string IdWithSeparatorToPartitionKey(string id) {
            return IdWithSeparatorToPartitionKey(id, '|');
        }
        /// <summary>
        /// Returns the rowkey from an id that is composed of partitionkey + pipe + rowkey.
        /// </summary>
        public static string IdWithSeparatorToRowKey(string id) {
            return IdWithSeparatorToRowKey(id, '|');
        }
        /// <summary>
        /// Returns the partitionkey from an id that is composed of partitionkey + separator + rowkey.
        /// </summary>
        public static string IdWithSeparatorToPartitionKey(string id, Char separator) {
            // If the separator is absent, IndexOf returns -1 and Substring throws
            // ArgumentOutOfRangeException; a null id throws too.
            return id.Substring(0, id.IndexOf(separator)); 
        }
        /// <summary>
        /// Returns the rowkey from an id that is composed of partitionkey + separator + rowkey.
        /// </summary>
        public static string IdWithSeparatorToRowKey(string id, Char separator) {
            // Splits at the first separator, so any later separators stay in the row key; without
            // a separator, -1+1 gives 0 and the whole id comes back.
            return id.Substring(id.IndexOf(separator)+1);
        }

        #endregion
    }
}

/*
 * Base model for records kept in table storage. The constructor gives each instance an Id from
 * TimeCounter.GetRegressiveDateTicksNowString and stamps its creation, update and deletion dates
 * with one UTC time. Subclasses call ToEntity to copy the audit fields into an
 * IAzureManagedEntity, whose partition and row keys are derived from Id through TableKeyMaker and
 * the separator field.
 */
using RenteTo.SDK.NetFx;
using System;

namespace RenteTo.SDK.Cloud.Storage
{
    public class AzureModelBase : IAzureManagedData
    {
        /// <summary>
        /// Set only by the int constructor; the parameterless constructor leaves it 0.
        /// </summary>
        protected int partitionKeyLenght ;
        /// <summary>
        /// Passed with Id to TableKeyMaker when the partition and row keys are derived.
        /// </summary>
        protected char separator = '|';
        private string id;
        private string createdBy;
        private DateTime creationDate;
        private string updatedBy;
        private DateTime updateDate;
        private string deletetedBy;
        private DateTime deletionDate;
        private bool isDeleted;
        private bool isActive;

        public AzureModelBase()
        {
            this.Id = TimeCounter.GetRegressiveDateTicksNowString();
            this.CreationDate = DateTime.UtcNow;
            // Update and deletion dates start equal to the creation date, not DateTime's default,
            // while IsDeleted stays false.
            this.UpdateDate = this.CreationDate;
            this.DeletionDate = this.CreationDate;
            this.IsActive = true;
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so Id and the dates are set before
        /// partitionKeyLenght.
        /// </summary>
        public AzureModelBase(int partitionKeyLenght):this()
        {
            this.partitionKeyLenght = partitionKeyLenght;
        }

        #region Basic Attributes

        public string Id { get => id; set => id = value; }

        #endregion Basic Attributes

        #region Audit attributes
        public string CreatedBy { get => createdBy; set => createdBy = value; }
        public DateTime CreationDate { get => creationDate; set => creationDate = value; }
        public string UpdatedBy { get => updatedBy; set => updatedBy = value; }
        public DateTime UpdateDate { get => updateDate; set => updateDate = value; }
        public string DeletetedBy { get => deletetedBy; set => deletetedBy = value; }
        public DateTime DeletionDate { get => deletionDate; set => deletionDate = value; }
        public bool IsDeleted { get => isDeleted; set => isDeleted = value; }
        public bool IsActive { get => isActive; set => isActive = value; }
        #endregion Audit attributes

        #region conversion
        /// <summary>
        /// Id itself is not copied; only the keys derived from it reach the entity.
        /// </summary>
        protected void ToEntity(IAzureManagedEntity entity)
        {
            entity.PartitionKey = this.GetPartitionKeyFromId();
            entity.RowKey = this.GetRowKeyFromId();
            entity.CreatedBy = this.CreatedBy;
            entity.CreationDate = this.CreationDate;
            entity.UpdatedBy = this.UpdatedBy;
            entity.UpdateDate = this.UpdateDate;
            entity.DeletetedBy = this.DeletetedBy;
            entity.DeletionDate = this.DeletionDate;
            entity.IsDeleted = this.IsDeleted;
            entity.IsActive = this.IsActive;
        }
        #endregion conversion
        #region Keys
        /// <summary>
        /// Virtual so a subclass can change how Id is split into keys.
        /// </summary>
        protected virtual string GetPartitionKeyFromId()
        {
            return TableKeyMaker.IdWithSeparatorToPartitionKey(Id, separator);
        }
        protected virtual string GetRowKeyFromId()
        {
            return TableKeyMaker.IdWithSeparatorToRowKey(Id, separator);
        }
        #endregion Keys
    }
}

/*
 * Table-storage entity base that holds audit fields (who created, updated or deleted a row, when,
 * and deleted and active flags) and maps them onto a model object. Derived entities override the
 * public ToModel to build their own model and call the protected overload, which copies every
 * audit field and builds the model Id from PartitionKey and RowKey joined by the separator.
 */
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Table;

namespace RenteTo.SDK.Cloud.Storage
{
    public class AzureEntityBase : TableEntity, IAzureManagedEntity
    {
        public AzureEntityBase()
        {
            // New entities start active; IsDeleted keeps its default of false.
            IsActive = true;
        }

        private string m_createdBy;
        private System.DateTime m_creationDate;
        private string m_updatedBy;
        private System.DateTime m_updateDate;
        private string m_deletetedBy;
        private System.DateTime m_deletionDate;
        private bool m_isDeleted;
        private bool m_isActive;
        /// <summary>
        /// Protected so derived entities can change the character used to join the keys into a
        /// model Id.
        /// </summary>
        protected char separator = '|';

        public string CreatedBy { get { return this.m_createdBy; } set { this.m_createdBy = value; } }

        public System.DateTime CreationDate { get { return this.m_creationDate; } set { this.m_creationDate = value; } }

        public string UpdatedBy { get { return this.m_updatedBy; } set { this.m_updatedBy = value; } }

        public System.DateTime UpdateDate { get { return this.m_updateDate; } set { this.m_updateDate = value; } }

        public string DeletetedBy { get { return this.m_deletetedBy; } set { this.m_deletetedBy = value; } }

        public System.DateTime DeletionDate { get { return this.m_deletionDate; } set { this.m_deletionDate = value; } }

        public bool IsDeleted { get { return this.m_isDeleted; } set { this.m_isDeleted = value; } }

        public bool IsActive { get { return this.m_isActive; } set { this.m_isActive = value; } }

        #region Mapping
        /// <summary>
        /// Derived entities must override this; the base version throws.
        /// </summary>
        public virtual AzureModelBase ToModel()
        {
            throw new System.NotImplementedException();
        }

        protected virtual void ToModel(AzureModelBase model)
        {
            // The model Id is not stored on the entity; it is rebuilt from the two table keys on
            // each mapping.
            model.Id = GetIdFromPartitionKeyAndRowKey();
            model.CreatedBy = this.CreatedBy;
            model.CreationDate = this.CreationDate;
            model.UpdatedBy = this.UpdatedBy;
            model.UpdateDate = this.UpdateDate;
            model.DeletetedBy = this.DeletetedBy;
            model.DeletionDate = this.DeletionDate;
            model.IsDeleted = this.IsDeleted;
            model.IsActive = this.IsActive;
        }

        protected virtual string GetIdFromPartitionKeyAndRowKey()
        {
            return TableKeyMaker.GetIdFromPartitionKeyAndRowKeyWithSeparator(
                this.PartitionKey,
                this.separator,
                this.RowKey);
        }

        #endregion
        
    }
}

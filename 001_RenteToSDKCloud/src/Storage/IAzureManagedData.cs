/*
 * Declares audit properties for a stored record: who created, updated and deleted it and when,
 * plus deleted and active flags.
 */
using System;

namespace RenteTo.SDK.Cloud.Storage {
    public interface IAzureManagedData {
        string CreatedBy { get; set; }
        DateTime CreationDate { get; set; }

        string UpdatedBy { get; set; }
        DateTime UpdateDate { get; set; }

        string DeletetedBy { get; set; }
        DateTime DeletionDate { get; set; }
        bool IsDeleted { get; set; }
        bool IsActive { get; set; }
    }
}

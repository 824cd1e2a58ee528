using System;
using System.Collections.Concurrent;

namespace QBImportTable
{
    /// <summary>
    /// Names the field that holds an imported record's identity (QBImportTableItem uses "_imp_qbId").
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class QSyncUniqueIdentifierAttribute : Attribute
    {
        public string IDField { get; set; }
    }

    /// <summary>
    /// Base of the imported records: an identity that a record type may override.
    /// </summary>
    public abstract class CompanyItem
    {
        public virtual Guid ID { get; set; }
    }

    /// <summary>
    /// The record's extra values, by name.
    /// </summary>
    public class ConcurrentDictionaryWithArgs : ConcurrentDictionary<string, object>
    {
    }
}

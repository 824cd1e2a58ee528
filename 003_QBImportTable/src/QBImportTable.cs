/*
 * Declares a partial company item whose sync identity comes from its "_imp_qbId" field and which
 * carries a property dictionary, plus enums for tab layout and table kind.
 */
using DorleTro.API.Manager;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using IxmeRa.Classes.Picklists;


namespace QBImportTable
{
    [QSyncUniqueIdentifierAttribute(IDField = "_imp_qbId")]
    public partial class QBImportTableItem : CompanyItem
    {
        public override Guid ID { get; set; }
        /// <summary>
        /// Set at construction, so a new item starts with an empty dictionary rather than null.
        /// </summary>
        public ConcurrentDictionaryWithArgs Properties { get; set; } = new ConcurrentDictionaryWithArgs();
    }
    public enum ItemTabType
    {
        Detail,
        List
    }

    public enum TableType
    {
        QSD,
        Items
    }

}

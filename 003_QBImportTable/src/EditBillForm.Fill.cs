/*
 * Turns transaction items into new rows of the form's offered-items list, and checks whether a
 * term, class or customer message matches the class text stored on the current record.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using QBImportTable.Classes;
using DorleTro.API.Manager;
using Act.UI;
using Act.Framework.CustomEntities;
using Act.Framework.Entities;
using Act.Framework.MutableEntities;
using DorleTro.Shared;
using DorleTro.Shared.Metadata;
using DorleTro.Shared.Items;
using DorleTro.Shared.Transactions;
using DorleTro.Shared.Customers;
using DevExpress.XtraGrid;
using Act.UI.Core;

namespace QBImportTable
{
    public partial class EditBillForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Each call appends a new row with a fresh random ID, so the same item filled twice gives
        /// two distinct rows.
        /// </summary>
        private void Fill(TransactionItem ti)
        {
            TransactionGridItem t = new TransactionGridItem() { ID = Guid.NewGuid(), Name = TypeOf(ti), Price = PriceOf(ti) };
            this.offeredItems.Add(t);
        }
        /// <summary>
        /// Builds and appends the row exactly as Fill does.
        /// </summary>
        private void FillItem(TransactionItem ti)
        {
            TransactionGridItem t = new TransactionGridItem() { ID = Guid.NewGuid(), Name = TypeOf(ti), Price = PriceOf(ti) };
            this.offeredItems.Add(t);
        }

        /// <summary>
        /// The comparison is an ordinal, case-sensitive match of ToString text. A non-string field
        /// value becomes null through the as cast and so never matches a non-null name.
        /// </summary>
        bool ThisClass(QBTerm c) { return c.ToString() == this.Record.Fields["CustomSubEntityClass", FieldNameType.InternalName] as string; }
        bool ThisClass(Class c) { return c.ToString() == this.Record.Fields["CustomSubEntityClass", FieldNameType.InternalName] as string; }
        bool ThisClass(CustomerMessage c) { return c.ToString() == this.Record.Fields["CustomSubEntityClass", FieldNameType.InternalName] as string; }
    }
}

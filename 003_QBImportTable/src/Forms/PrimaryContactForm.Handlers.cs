/*
 * Event handlers and helpers for a form where the user picks a primary contact.
 * getNextPrimaryContactDisplay scans contactList forward from the shared progressCount cursor and
 * records the prior position in processedCount. bnAddToJob reads the focused grid row, confirms
 * with the user, flags that contact as primary and saves it.
 */
using Act.Framework.Contacts;
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace QBImportTable.Forms
{
    public partial class PrimaryContactForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getNextPrimaryContactDisplay()
        {
            // processedCount keeps the index before the cursor advances.
            processedCount = progressCount;
            progressCount++;
            // The loop runs while progressCount is a valid index. With 3 contacts and
            // progressCount at 1, it checks index 2 and then stops.
            while (!(progressCount > contactList?.Count - 1))
            {
                Act.Framework.Contacts.Contact contact = (Act.Framework.Contacts.Contact)contactList[progressCount];
                object value = DorleTro.API.Manager.ActHelper.Instance.fd_QBInternalID.GetValue(contact);
                // A missing field value becomes null, and the IsNullOrEmpty check below skips that
                // contact.
                string stContactDisplay = value == null ? null : value.ToString();
                if (!string.IsNullOrEmpty(stContactDisplay) && !DorleTro.API.Manager.ActHelper.Instance.IsPrimaryContact(stContactDisplay))
                    return stContactDisplay;
                progressCount++;
            }
            // An empty string means no later contact qualified.
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bbiCancel_ItemClick(object sender, System.EventArgs e)
        {
            this.Close();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bnAddToJob_ItemClick(object sender, System.EventArgs e)
        {
            int rowHandle = -1;
            Guid uidContact = Guid.Empty;
            Act.Framework.Contacts.Contact Contact = null;

            rowHandle = this.gridView.FocusedRowHandle;
            // FocusedRowHandle is mapped to its data source row index, so a negative handle (no row
            // focused) throws here.
            uidContact = this.dataTable.Rows[this.gridView.GetDataSourceRowIndex(rowHandle)].Field<Guid>("QSyncId");
            // The lookup passes a single ID with no sort criteria, and [0] takes the first result.
            Contact = (Act.Framework.Contacts.Contact)this.actApp.ActFramework.Contacts.GetContactsByID(new Act.Shared.Collections.SortCriteria[0], new System.Guid[] { uidContact })[0];

            // Any answer other than Yes leaves the contact unchanged.
            if (MessageBox.Show("Are you sure you want to add Contact " + Contact.ToString() + " as the primary contact for quote " + this.customerNameEdit.Text + ".", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                return;

            currentContactName = Contact.ToString();
            DorleTro.API.Manager.ActHelper.Instance.fd_PrimaryContact.SetValue(Contact, true);
            // Update saves the primary-contact flag; SetValue alone does not call it.
            Contact.Update();
            jY1hRoa3Mo();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void bnxPrimaryContactRefresh_ItemClick(object sender, System.EventArgs e)
        {
            gridView.RefreshData();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

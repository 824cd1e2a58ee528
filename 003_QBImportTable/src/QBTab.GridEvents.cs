/*
 * Handles the grid and filter events of the QB tab: it opens the selected transaction in
 * QuickBooks, edits it in a dialog, and saves layout, sort and filter choices. Each grid row holds
 * its custom entity's Guid in column 0. Both the go-to button and the double-click handler use
 * that Guid to load a Policy through manager. Filter changes always run in the same order: update
 * the show_/filter fields, then StoreFilterState, LoadFilterState and LoadGridData. Layout events
 * only call SaveGridLayout or SaveSortState and swallow any exception, and NewQBMsgSetRequest
 * picks the message-set country and version from QBCountry.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Act.Shared.Collections;
using Act.Framework.CustomEntities;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using Act.Shared.Diagnostics;
using System.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Infragistics.Win;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using Microsoft.Win32;
using Act.Framework.Contacts;
using System.Linq;
using QSales.Lic;
using DevExpress.XtraGrid;
using System.Drawing.Printing;

namespace QBImportTable
{
    public sealed partial class QBTab : System.Windows.Forms.UserControl
    {
        #region Event Handlers
        #region GridView

        /// <summary>
        /// Opens the focused row's transaction in QuickBooks through a TxnDisplayMod request, but
        /// only when the current contact has a QuickBooks Internal ID that is not empty and not
        /// zero.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_GotoInvoice_Click(object sender, System.EventArgs e)
        {
            try
            {
                int row = gridView.FocusedRowHandle;
                // A negative handle means no data row is focused, so the method does nothing.
                if (row < 0) return;
                DataRow dr = gridView.GetDataRow(row);
                // Column 0 of the bound DataRow holds the entity Guid. If it holds any other type,
                // the cast throws and the outer catch shows the exception text.
                System.Guid policyID = (System.Guid)dr[0];
                QBImportTable.Policy policy = manager.GetCustomEntitiesByID(new SortCriteria[0], new System.Guid[] { policyID }).FirstOrDefault();
                string idOfQBInvoice = policy.Fields[qb_s_InvoiceID, true].ToString();
                string idOfQBType = policy.Fields[qb_s_Type, true].ToString();
                // Stays empty if the field lookup or the value read throws, and the check below
                // then treats the contact as not linked.
                string contactQBId = "";

                try
                {
                    ContactFieldDescriptor idOfNQInvoice = FindContactField("QuickBooks Internal ID");
                    contactQBId = idOfNQInvoice.GetValue(_actApp.ApplicationState.CurrentContact).ToString();
                }
                catch { }

                // Both empty and "0" count as unlinked. For example, a contact whose ID field
                // reads "0" gets the message, and no QuickBooks connection is opened.
                if (contactQBId == "" || contactQBId == "0")
                {
                    ShowMessage("The current contact is not linked to QuickBooks.");
                    return;
                }

                // The connection and the session must be opened in this order before DoRequests.
                // Afterwards they are ended and closed in the reverse order.
                QBSessionManager sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection("", "QBImportTable");
                sessionManager.BeginSession("", ENOpenMode.omDontCare);

                // This request goes through NewQBMsgSetRequest, so QBCountry selects the format.
                // Version 5.0 is used for US.
                IMsgSetRequest msgsetRequest = NewQBMsgSetRequest(sessionManager, 5);
                // roeContinue makes QuickBooks go on with the other requests in the set if one of
                // them fails.
                msgsetRequest.Attributes.OnError = ENRqOnError.roeContinue;

                ITxnDisplayMod TxnDisplayModRq = (ITxnDisplayMod)msgsetRequest.AppendTxnDisplayModRq();
                TxnDisplayModRq.TxnID.SetValue(idOfQBInvoice);

                // Maps the stored type text to the matching display type by exact string match, so
                // "invoice" in lower case would match no branch.
                if (idOfQBType == "Invoice") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtInvoice);
                else if (idOfQBType == "Credit Memo") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCreditMemo);
                else if (idOfQBType == "Estimate") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtEstimate);
                else if (idOfQBType == "Sales Receipt") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesReceipt);
                else if (idOfQBType == "Sales Order") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesOrder);
                else if (idOfQBType == "Payment") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtReceivePayment);
                else if (idOfQBType == "Bill") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtBill);
                else if (idOfQBType == "Check") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCheck);
                else if (idOfQBType == "Credit") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtVendorCredit);
                else if (idOfQBType == "Credit Card Charge") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCreditCardCharge);
                else if (idOfQBType == "Purchase Order") TxnDisplayModRq.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtPurchaseOrder);
                IMsgSetResponse response = (IMsgSetResponse)sessionManager.DoRequests(msgsetRequest);


                // The session is ended before the connection is closed, which mirrors the order in
                // which they were opened.
                sessionManager.EndSession();
                sessionManager.CloseConnection();
            }
            catch (Exception ex)
            {

                // Any failure, including COM errors from the session calls, is shown to the user
                // as the full exception text.
                ShowMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Takes the combo text as the date filter, then saves and reloads the filter state and
        /// rebuilds the grid rows. Any error is swallowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void cmb_Filter_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                filter_Date = (string)cmb_Filter.Text;

                StoreFilterState();
                LoadFilterState();
                LoadGridData();
            }
            catch { }
        }

        /// <summary>
        /// Opens the focused row's entity in EditTransactionForm, but only when the user has all
        /// permissions or holds permission 2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void QBTab_DoubleClick(object sender, System.EventArgs e)
        {



            try
            {
                int row = gridView.FocusedRowHandle;
                if (row >= 0)
                {
                    DataRow dr = gridView.GetDataRow(row);

                    System.Guid policyID = (System.Guid)dr[0];

                    QBImportTable.Policy policy = manager.GetCustomEntitiesByID(new SortCriteria[0], new System.Guid[] { policyID }).FirstOrDefault();

                    if ((policy != null))
                    {
                        // The null-conditional operator passes null to the form when the contact
                        // field has no value.
                        string qbInvoiceId = QBCore.fd_QBInternalID.GetValue(_actApp.ApplicationState.CurrentContact)?.ToString();
                        configChanged = true;



                        if (HasAllPermissions(permissionItem) || permissionItem.Permissions.Contains(2))
                        {
                            {
                                RefreshMetadataConfig();
                                EditTransactionForm f = new EditTransactionForm(qbInvoiceId, false, FormType.Invoice);
                                // try/finally disposes the dialog even if EditTransaction or
                                // ShowDialog throws.
                                try
                                {
                                    f.EditTransaction(policy);
                                    f.ShowDialog();
                                }

                                finally
                                {
                                    if ((f != null))
                                        f.Dispose();
                                }
                            }


                        }




                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are only written to the trace, at Error level, and only when the switch
                // allows it. The user sees no message.
                if (IsTraceError(GetSwitch()))
                    WriteTraceLine("ex" + ex.ToString(), GetCategory(GetSwitch()), System.Diagnostics.TraceLevel.Error);

            }

        }

        /// <summary>
        /// Under a loading form, saves a clone of the current metadata config through
        /// MetadataConfigManager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshMetadataConfig()
        {
            // Returns at once while configChanged is true, so the clone-and-save below runs only
            // when the flag is false.
            if (configChanged) return;

            {
                LoadingForm f = new LoadingForm("Loading, Please wait...");
                try
                {
                    f.ShowDialogForm();
                    // The cast needs CloneObject to return a MetadataConfigItem. If it doesn't,
                    // the cast throws, and the finally block still disposes the loading form.
                    DorleTro.Shared.Metadata.MetadataConfigItem parentConfig = (DorleTro.Shared.Metadata.MetadataConfigItem)DorleTro.Shared.QSyncUtilities.CloneObject(QBImportTable.Classes.MetadataConfigManager.GetConfig());
                    new QBImportTable.Classes.MetadataConfigManager().SaveConfig(parentConfig);
                    f.HideDialog();
                    // The flag is set only after SaveConfig returns, so a failed save leaves it
                    // false.
                    configChanged = true;
                }
                finally
                {
                    if ((f != null))
                        f.Dispose();
                }
            }
        }

        /// <summary>
        /// Passes the event on to QBTab_DoubleClick, which catches its own exceptions.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void policiesDataGridView_DoubleClick(object sender, System.EventArgs e)
        {
            try
            {
                QBTab_DoubleClick(sender, e);
            }
            catch { }
        }

        /// <summary>
        /// Moving, resizing or filtering columns each saves the layout through SaveGridLayout, and
        /// any failure is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void gridView_ColumnPositionChanged(object sender, System.EventArgs e)
        {
            try
            {
                SaveGridLayout();
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void gridView_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            try
            {
                SaveGridLayout();
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void gridView_ColumnFilterChanged(object sender, System.EventArgs e)
        {
            try
            {
                SaveGridLayout();
            }
            catch { }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void gridView_ColumnChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The sort state is saved before the layout for any column change.
                SaveSortState();
                SaveGridLayout();
            }
            catch { }

        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void gridView_EndSorting(object sender, System.EventArgs e)
        {
            try
            {
                SaveSortState();
            }
            catch { }
        }


        /// <summary>
        /// When the dropdown closes, reads every item into its show_ flag by matching its
        /// Description text. Items with other descriptions change nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void cmb_Show_Properties_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
        {
            try
            {

                for (int i = 0; i < this.cmb_Show.Properties.Items.Count; i++)
                {
                    CheckedListBoxItem item = (CheckedListBoxItem)this.cmb_Show.Properties.Items[i];

                    if (item.Description == "Invoice")
                        show_Invoices = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Credit Memo")
                        show_CreditMemo = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Estimate")
                        show_Estimates = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Sales Receipt")
                        show_SalesReceipts = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Payment")
                        show_Payments = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Sales Order")
                        show_SalesOrders = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Bill")
                        show_Bill = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Check")
                        show_Check = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Credit")
                        show_Credit = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Credit Card Charge")
                        show_CreditCardCharge = Convert.ToBoolean((object)item.CheckState);
                    if (item.Description == "Purchase Order")
                        show_PO = Convert.ToBoolean((object)item.CheckState);
                }
                // Uses the same refresh order as the date filter, so the new show_ flags are saved
                // before the grid is reloaded.
                StoreFilterState();
                LoadFilterState();
                LoadGridData();
            }
            catch { }
        }



        #endregion //GridView
        #endregion //EventHandlers

        /// <summary>
        /// Builds a message set for the session. When QBCountry is "US", it uses the given Version;
        /// for any other value it uses "Canada" at version 8, whatever Version was passed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Keystroke.InteropQBFC8.IMsgSetRequest NewQBMsgSetRequest(Keystroke.InteropQBFC8.QBSessionManager SM, short Version)
        {
            Keystroke.InteropQBFC8.IMsgSetRequest requestSet = null;
            // The comparison is exact, so "us" or null goes to the Canada branch.
            if (QBCountry == "US")
                requestSet = (Keystroke.InteropQBFC8.IMsgSetRequest)SM.CreateMsgSetRequest("US", Version, 0);
            else
                requestSet = (Keystroke.InteropQBFC8.IMsgSetRequest)SM.CreateMsgSetRequest("Canada", 8, 0);
            return requestSet;
        }
    }
}

#region Using directives
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using System;
using System.ComponentModel;
using System.Data;
using System.Net.Http;
using System.Windows.Forms;
using Act.UI;
using Act.Shared.Diagnostics;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Act.Shared;
using QSalesForAct;
using Newtonsoft.Json;
using Keystroke.InteropQBFC8;
#endregion

namespace QBImportTable
{
    #region Class QBCTab
    public sealed partial class QBCTab : System.Windows.Forms.UserControl
    {
        #region Event Handlers
        /// <summary>
        /// Event handler called when the selected transaction should be opened in QuickBooks
        /// </summary>
        /// <param name="sender">The object that initiated the event</param>
        /// <param name="e">The event arguments</param>
        public void btn_GotoInvoice_Click(object sender, System.EventArgs e)
        {
            // Current is null when the grid has no row selected, and there is then nothing to open;
            // the method has no surrounding try.
            Policy policy = bindingSource1.Current as Policy;
            if (policy == null)
            {
                return;
            }
            // The stored invoice ID is the QuickBooks TxnID used for the display request, not the
            // printed invoice number.
            string s = policy.GetCustomFieldValue(this.qb_s_InvoiceID, true).ToString();
            string typeTransaction = policy.GetCustomFieldValue(this.qb_s_Type, true).ToString();
            string id = "";
            try
            {
                // Reading the link field can throw if the field is not defined or there is no
                // current contact; the empty catch turns that into the "not linked" message below.
                ContactFieldDescriptor fInvNum = FindContactField("hInvoiceNumber");
                id = fInvNum.GetValue(actApplication.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                // OK fail silently
            }
            // Both an empty value and "0" mean the contact has no QuickBooks link, and the request
            // is not sent. Any failure while reading the field leaves id empty and lands here too.
            if (id == "" || id == "0")
            {
                System.Windows.Forms.MessageBox.Show("The current contact is not linked to QuickBooks.");
                return;
            }

            QBSessionManager sessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();

            AppConnection(sessionManager);

            // Builds a US-locale request at QBFC message version 5.0; the display-mod request must
            // be supported at this version by the QuickBooks instance being connected to.
            IMsgSetRequest requestMsgSet = (IMsgSetRequest)sessionManager.CreateMsgSetRequest("US", 5, 0);
            // With roeContinue, QuickBooks reports a failed request in the response rather than
            // stopping the set; the response here is not inspected, so a failure to open the
            // transaction is not reported to the user.
            requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

            ITxnDisplayMod requestMod = (ITxnDisplayMod)requestMsgSet.AppendTxnDisplayModRq();

            // set values - specify the TxnID of the object as it appears in QuickBooks
            requestMod.TxnID.SetValue(s);

            // The type strings must match the values stored in qb_s_Type exactly and
            // case-sensitively; note "Invoice" here is singular while the Show filter uses
            // "Invoices". A type that matches none of these leaves TxnDisplayModType unset.
            bool b_Invoice = typeTransaction.Equals("Invoice");
            bool b_CreditMemo = typeTransaction.Equals("Credit Memo");
            bool b_Estimate = typeTransaction.Equals("Estimates");
            bool b_sales_receipts = typeTransaction.Equals("Sales Receipts");
            bool b_sales_orders = typeTransaction.Equals("Sales Orders");
            bool b_payments = typeTransaction.Equals("Payments");
            bool b_Bill = typeTransaction.Equals("Bills");
            bool b_Check = typeTransaction.Equals("Checks");
            bool b_Credit = typeTransaction.Equals("Credit Card Credits");
            bool b_CreditCardCharge = typeTransaction.Equals("Credit Charges");

            if (b_Invoice == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtInvoice);
            }
            else if (b_CreditMemo == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCreditMemo);
            }
            else if (b_Estimate == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtEstimate);
            }
            else if (b_sales_receipts == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesReceipt);
            }
            else if (b_sales_orders == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesOrder);
            }
            else if (b_payments == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtReceivePayment);
            }
            else if (b_Bill == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtBill);
            }
            else if (b_Check == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCheck);
            }
            else if (b_Credit == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCreditCardCredit);
            }
            else if (b_CreditCardCharge == true)
            {
                requestMod.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtCreditCardCharge);
            }

            // The session is ended and the connection closed only when DoRequests returns; an
            // exception from it or from AppConnection leaves the session open.
            IMsgSetResponse response = (IMsgSetResponse)sessionManager.DoRequests(requestMsgSet);
            sessionManager.EndSession();
            sessionManager.CloseConnection();
        }

        /// <summary>
        /// Event handler called when the date filter changes
        /// </summary>
        /// <param name="sender">The object that initiated the event</param>
        /// <param name="e">The event arguments</param>
        public void cmb_Filter_TextChanged(object sender, System.EventArgs e)
        {
            // Storing then reloading the filter state keeps the persisted state and the in-memory
            // flags in step before the grid is rebuilt from them.
            filter_Date = (string)cmb_Filter.EditValue;
            StoreFilterState();
            LoadFilterState();

            LoadGridData();
        }

        /// <summary>
        /// Event handler called when the detail view form needs to be displayed
        /// </summary>
        /// <param name="sender">The object that initiated the event</param>
        /// <param name="e">The event arguments</param>
        public void QBTab_DoubleClick(object sender, System.EventArgs e)
        {
            // Any exception while opening the detail form is only written to the trace when
            // tracing is enabled; the user sees nothing.
            try
            {
                // Find out which policy was selected
                Policy policy = bindingSource1.Current as Policy;
                try
                {
                    // Finally check if this is a claims only policy
                    if (ConvertToBool(policy.GetCustomFieldValue(CustomEntityFieldName("cp_Claims_Only"), true).ToString(), Act.Framework.Database.DatabaseBoolConvertStyle.ToStringQueryValue))
                    {
                        return;
                    }
                }
                catch
                {
                }
                DialogResult dr = ShowPolicyForm();

                // Neither result currently triggers a refresh of the grid.
                if (dr == DialogResult.OK || dr == DialogResult.Retry)
                {
                }
            }
            catch (Exception ex)
            {
                if (ActTrace.IsTracingEnabled)
                {
                    ActTrace.GetInternalTrace().WriteLine(ActTraceCategory.Application, ex.ToString(), ActTrace.Administered);
                }
            }
            finally
            {
                
            }
        }

        /// <summary>
        /// Event handler called when the details of the policy need to be shown
        /// </summary>
        /// <param name="sender">The object initiating the event</param>
        /// <param name="e">The event arguments</param>
        /// 
        public void policiesDataGridView_DoubleClick(object sender, System.EventArgs e)
        {
            // Both double-click paths share one handler so the grid and the tab behave the same.
            QBTab_DoubleClick(sender, e);
        }

        /// <summary>
        /// Event handler called when a column is repositioned in the grid view.
        /// </summary>
        /// <param name="sender">The object initiating the event</param>
        /// <param name="e">The event arguments</param>
        public void gridView_ColumnPositionChanged(object sender, System.EventArgs e)
        {
            // Each layout change writes the grid layout to file at once, so the user's layout is
            // kept without an explicit save.
            ExportGridToFile();
        }

        /// <summary>
        /// Event handler called when a column is resized in the grid view
        /// </summary>
        /// <param name="sender">The object initiating the event</param>
        /// <param name="e">The event arguments</param>
        public void gridView_ColumnWidthChanged(object sender, DevExpress.XtraGrid.Views.Base.ColumnEventArgs e)
        {
            ExportGridToFile();
        }

        /// <summary>
        /// Event handler called when the filter condition is changed
        /// </summary>
        /// <param name="sender">The object initiating the event</param>
        /// <param name="e">The event arguments</param>
        public void gridView_ColumnFilterChanged(object sender, System.EventArgs e)
        {
            ExportGridToFile();
        }

        /// <summary>
        /// Event handler called when the grid column sort changed
        /// </summary>
        /// <param name="sender">The object initiating the event</param>
        /// <param name="e">The event arguments</param>
        public void gridView_ColumnChanged(object sender, System.EventArgs e)
        {
            // The column changes are saved before the export so that the exported layout includes
            // them.
            StoreColumns();
            ExportGridToFile();
        }

        /// <summary>
        /// Event handler called when the sorting in the grid view has stopped
        /// </summary>
        /// <param name="sender">The object initiating the event</param>
        /// <param name="e">The event arguments</param>
        public void gridView_EndSorting(object sender, System.EventArgs e)
        {
            // Sorting updates only the saved column settings; the layout file is not written here.
            StoreColumns();
        }


        public void cmb_Show_Properties_Closed(object sender, ClosedEventArgs e)
        {
            // Each flag is matched by item Description, so renaming a checklist item without
            // changing the string here leaves its flag unchanged. Items whose Description matches
            // nothing are ignored.
            for (int i = 0; i < cmb_Show.Properties.Items.Count; i++)
            {
                if (cmb_Show.Properties.Items[i].Description == "Credit Memo")
                {
                    // Convert.ToBoolean on the CheckState enum gives true for Checked and also for
                    // Indeterminate, since only Unchecked converts to zero.
                    show_CreditMemo = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                
                }


                else if (cmb_Show.Properties.Items[i].Description == "Estimates")
                {
                    show_Estimates = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                
                }

                else if (cmb_Show.Properties.Items[i].Description == "Sales Receipts")
                {
                    show_SalesReceipts = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                
                }
                else if (cmb_Show.Properties.Items[i].Description == "Payments")
                {
                    show_Payments = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                
                }
                else if (cmb_Show.Properties.Items[i].Description == "Sales Orders")
                {
                    show_SalesOrders = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                
                }
                else if (cmb_Show.Properties.Items[i].Description == "Bills")
                {
                    show_Bill = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                }
                else if (cmb_Show.Properties.Items[i].Description == "Checks")
                {
                    show_Check = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                }
                else if (cmb_Show.Properties.Items[i].Description == "Credit Card Credits")
                {
                    show_Credit = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                }
                else if (cmb_Show.Properties.Items[i].Description == "Credit Charges")
                {
                    show_CreditCardCharge = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                }
                else if (cmb_Show.Properties.Items[i].Description == "Purchases")
                {
                    show_PO = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                }
                else if (cmb_Show.Properties.Items[i].Description == "Invoices")
                {
                    show_Invoices = Convert.ToBoolean(cmb_Show.Properties.Items[i].CheckState);
                }
            }
            // The flags are persisted first so that LoadFilterState and LoadGridData read the
            // selection just made.
            StoreFilterState();

            LoadFilterState();
            LoadGridData();
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Method that disposes of objects before cleaning up
        /// </summary>
        /// <param name="disposing">Indicates whether or not managed object should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            // The null check covers Dispose being called before that field is created.
            if (disposing && null != tabComponents)
            {
                tabComponents.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
    #endregion
}

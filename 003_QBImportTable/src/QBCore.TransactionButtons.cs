/*
 * Handles the QuickBooks buttons and menu items on the contact view, and the static constructor
 * sets the plugin's shared state to its starting values. The refresh and edit handlers read the
 * current contact's QuickBooks ID first and stop with a message if it is empty or can't be read.
 * Each transaction menu item sets the split button's caption and then calls the same QBInvoice.
 * The convert and link buttons choose their action by comparing their current caption with fixed
 * strings.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Act.UI;
using Microsoft.Win32;
using DorleTro.Shared;
using Newtonsoft.Json;
using Keystroke.InteropQBFC8;
using QSales.Lic;
using QBImportTable.Classes;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Runs once, before the first use of QBCore, and sets the shared defaults. Text settings
        /// start as empty strings rather than null, TempKeys starts as an empty array, QBXMLVersion
        /// and QBFCVersion both start at 6, and every preference flag starts off.
        /// </summary>
        static QBCore()
        {
            explorerBar = null;
            RefreshTimer = new System.Windows.Forms.Timer();
            logger = (Logger)GetLoggerInstance();
            HostForm = null;
            LinkCallBack = "";
            LinkCustomerCallBack = "";
            LinkContactCallBack = "";
            TempKeys = new Guid[0];
            QBRefreshLoaded = false;
            chk_IncludeSalesTax = false;
            QBXMLVersion = "6.0";
            QBFCVersion = 6d;
            QBCustomerCache = null;
            ContactLinkBack = "";
            VersionChecked = false;
            MapFD_Custom1_Type = "";
            MapFD_Custom2_Type = "";
            MapFD_Custom3_Type = "";
            MapFD_Custom4_Type = "";
            MapFD_Custom5_Type = "";
            MapFD_Custom6_Type = "";
            MapFD_Custom7_Type = "";
            MapFD_Custom8_Type = "";
            MapFD_Custom9_Type = "";
            MapFD_Custom10_Type = "";
            FCustom1 = "";
            FCustom2 = "";
            FCustom3 = "";
            FCustom4 = "";
            FCustom5 = "";
            FCustom6 = "";
            FCustom7 = "";
            FCustom8 = "";
            FCustom9 = "";
            FCustom10 = "";
            pref_CompanyLink = false;
            pref_CustomerName = 0;
            pref_VendorRollup = false;
            pref_IncludePending = false;
            pref_CDSContactEmail = false;
            pref_QBACT = false;
            chk_RefreshRange = false;
            // The refresh range is kept as text ("30"), apart from the chk_RefreshRange flag that
            // is set off just above.
            txt_RefreshRange = "30";
            pref_MultiLevelJobs = false;
            SalesTotalBypass = false;
            SalesTotalIndex = 0;
            SalesTotalSearch = "";
        }

        /// <summary>
        /// Reads the QuickBooks ID, refreshes the contact detail view, updates the current contact,
        /// then calls StartProcess with that ID. The outer catch discards any exception not handled
        /// inside, including one from SetupDescriptor.
        /// </summary>
        public void btn_RefreshFromQB_Click(object sender, EventArgs e)
        {
            try
            {
                SetupDescriptor();

                try
                {
                    // If the field has no value, ToString throws, and the catch below shows the
                    // same "no ID" message as for an empty string.
                    QBID = GetPropertyDescriptorValue(fd_QBInternalID, GetCurrentContact(GetApplicationState(_act))).ToString();
                    if (string.IsNullOrEmpty(QBID)) //Check for a value in this field.  
                    {
                        MessageBox.Show("No QuickBooks ID exists for this customer.");
                        return;
                    }
                          
                }

                catch
                {
                    MessageBox.Show("No QuickBooks ID exists for this customer.");
                    return;
                }

                try
                {
                    // Application.DoEvents lets the new caption paint before the blocking work
                    // below runs. The caption is not set back in this method.
                    btn_RefreshFromQB.Text = "Refreshing...";
                    Application.DoEvents();
                    // The view refresh and entity update run before StartProcess, so it starts
                    // only after the shown record has been reloaded.
                    RefreshView6(_act, "ContactDetailView");
                    UpdateEntity(GetCurrentContact(GetApplicationState(_act)));
                    StartProcess(QBID); // the customer's QBID
                }
                catch (Exception Ex)
                {
                    // Shows the full exception text, stack trace included, for any failure in the
                    // refresh steps.
                    MessageBox.Show(Ex.ToString());
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Uses the same ID check as the refresh handler, then opens EditCustomerForm as a modal
        /// dialog for that ID. The finally block disposes the form even if ShowDialog throws.
        /// </summary>
        public void btn_EditRecordInQB_Click(object sender, EventArgs e)
        {
            string QBid = "";
            try
            {
                QBid = GetPropertyDescriptorValue(fd_QBInternalID, GetCurrentContact(GetApplicationState(_act))).ToString();
                if (string.IsNullOrEmpty(QBid)) //Check for a value in this field.  
                {
                    MessageBox.Show("No QuickBooks ID exists for this customer.");
                    return;
                }
            }
            catch
            {
                MessageBox.Show("No QuickBooks ID exists for this customer.");
                return;
            }

            EditCustomerForm _editform = new EditCustomerForm(QBid);
            try
            {
                _editform.ShowDialog();
            }
            finally
            {
                if (_editform != null)
                    _editform.Dispose();
            }

    }// edit button

        /// <summary>
        /// A click on the body of the split button calls QBInvoice and leaves the caption as it is.
        /// The menu handlers below differ only in the caption they set before making the same call.
        /// </summary>
        public void btn_CreateTransaction_ButtonClick(object sender, EventArgs e)
        {
            QBInvoice();
        }
        public void tsmi_CreateInvoice_Click(object sender, EventArgs e)
        {
        }

        public void tsmi_CreateEstimate_Click(object sender, EventArgs e)
        {
            btn_CreateTransaction.Text = "Create Estimate";
            QBInvoice();
        }

        public void tsmi_CreateSalesOrder_Click(object sender, EventArgs e)
        {
            btn_CreateTransaction.Text = "Create Sales Order";
            QBInvoice();
        }

        public void tsmi_CreateSalesReceipt_Click(object sender, EventArgs e)
        {
            btn_CreateTransaction.Text = "Create Sales Receipt";
            QBInvoice();
        }

        public void tsmi_CreateCreditMemo_Click(object sender, EventArgs e)
        {
            btn_CreateTransaction.Text = "Create Credit Memo";
            QBInvoice();
        }

        public void tsmi_CreatePayment_Click(object sender, EventArgs e)
        {
            btn_CreateTransaction.Text = "Receive Payment";
            QBInvoice();
        }

        public void tsmi_CreatePO_Click(object sender, EventArgs e)
        {
            btn_CreateTransaction.Text = "Create Purchase Order";
            QBInvoice();
        }

        /// <summary>
        /// Compares the caption against each fixed string in turn and runs the first match, passing
        /// null sender and args. A caption that matches none of them does nothing. For example, "To
        /// Estimate" runs only tsmi_ConvertToEstimate_Click.
        /// </summary>
        public void btn_Convert_ButtonClick(object sender, EventArgs e)
        {

            bool _blInvoice = btn_Convert.Text == "To Invoice";
            if (_blInvoice)
            { tsmi_ConvertToInvoice_Click(null, null); return; }

            bool _blEstimate = btn_Convert.Text == "To Estimate";
            if (_blEstimate)
            { tsmi_ConvertToEstimate_Click(null, null); return; }

            bool _blSalesOrder = btn_Convert.Text == "To Sales Order";
            if (_blSalesOrder)
            { tsmi_ConvertToSalesOrder_Click(null, null); return; }

            bool _blSalesReceipt = btn_Convert.Text == "To Sales Receipt";
            if (_blSalesReceipt)
            { tsmi_ConvertToSalesReceipt_Click(null, null); return; }

            bool _blCreditMemo = btn_Convert.Text == "To Credit Memo";
            if (_blCreditMemo)
            { tsmi_ConvertToCreditMemo_Click(null, null); return; }

            bool _blPO = btn_Convert.Text == "To Purchase Order";
            if (_blPO)
            { tsmi_ConvertToPO_Click(null, null); }
        }

        // Sales

        public void btn_CreateLink_ButtonClick(object sender, EventArgs e)
        {
            // Same caption-based dispatch as the convert button: "Link Customer:Job" (or the
            // customer item's own caption, which the button starts with) or "Link Vendor" pick the
            // action, and any other caption returns without doing anything.
            bool _blcust = btn_CreateLink.Text == "Link Customer:Job" || btn_CreateLink.Text == tsmi_CreateLinkCustomerJob.Text;
            if (_blcust == true) // Customer
            {
                tsmi_CreateLinkCustomerJob_Click(sender, e);
                return;
            }

            // Reached only when the customer test above failed, so an exact "Link Vendor" caption
            // is the only other action.
            bool _blvendor = btn_CreateLink.Text == "Link Vendor";
            if (_blvendor == true)
            {
                tsmi_CreateLinkVendor_Click(sender, e);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Sets the caption first, so a later click on the button body repeats the customer link.
        /// </summary>
        public void tsmi_CreateLinkCustomerJob_Click(object sender, EventArgs e)
        {
            btn_CreateLink.Text = "Link Customer:Job";
            CreateLink _create = new CreateLink();
            _create.StartPosition = FormStartPosition.CenterScreen;
            // Only an OK result triggers a refresh from QuickBooks, which repeats the ID check and
            // may show the "no ID" message.
            if (_create.ShowDialog() == DialogResult.OK)
            {
                btn_RefreshFromQB_Click(sender, e);
            }
            // The dialog is disposed and the current view is refreshed whatever the dialog
            // returned.
            _create.Dispose();
            RefreshView6(_act, GetCurrentView(_act).ToString());
        }

        public void tsmi_CreateLinkVendor_Click(object sender, EventArgs e)
        {
            // Sets the caption first, so a later click on the button body runs the vendor link
            // again.
            btn_CreateLink.Text = "Link Vendor";
            CreateLinkVendor _createcustomer = new CreateLinkVendor();
            _createcustomer.StartPosition = FormStartPosition.CenterScreen;
            // The vendor dialog's result is ignored; the view is refreshed whether or not a link
            // was made. Outside a job view the dialog closes itself (and is disposed) as it is made.
            if (!_createcustomer.IsDisposed)
                _createcustomer.ShowDialog();
            _createcustomer.Dispose();
            RefreshView6(_act, GetCurrentView(_act).ToString());
        }

        /// <summary>
        /// Shows the opportunity picker modally and disposes it once it closes. Neither the dialog
        /// result nor the string argument is used here.
        /// </summary>
        void ShowOpportunityPicker(string e)
        {
                OppPicker f = new OppPicker();

                f.ShowDialog();
                f.Dispose();
        }

    }
}

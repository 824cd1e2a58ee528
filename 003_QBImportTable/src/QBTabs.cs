/*
 * Saves and restores which document types this tab shows, plus the filter combo text, in a plain
 * text file at FilterStatePath with one value per line. StoreFilterState writes the lines in a
 * fixed order, and LoadFilterState reads them back in that same order, so both methods must change
 * together. After loading, LoadFilterState copies the restored flags onto the check boxes of
 * cmb_Show. HandleClosed saves the state and the grid layout, then detaches the event handlers
 * this tab uses.
 */
#region

using System;
using System.IO;
using System.Windows.Forms;
#endregion


namespace QBImportTable
{
    public sealed partial class QBTab : UserControl
    {
        /// <summary>
        /// Every line read back has this text removed before it is compared or used.
        /// </summary>
        private const string IgnoredLineText = "<unreadable>";

        #region Private Methods

        /// <summary>
        /// Writes twelve lines: ten flags as "1" or "0", then the filter text, then show_PO. Any
        /// exception is swallowed, so a failed write can leave the file partly written.
        /// </summary>
        public void StoreFilterState()
        {
            try
            {
                // Passing false overwrites the file instead of appending to it.
                StreamWriter _writer = new StreamWriter(this.FilterStatePath, false);
                if (show_CreditMemo) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_Estimates) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_Invoices) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_SalesReceipts) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_Payments) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_SalesOrders) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_Bill) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_Check) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_Credit) _writer.WriteLine("1"); else _writer.WriteLine("0");
                if (show_CreditCardCharge) _writer.WriteLine("1"); else _writer.WriteLine("0");

                // The filter text is the eleventh line, between the flags, so LoadFilterState
                // reads it at that same position.
                _writer.WriteLine(cmb_Filter.Text);
                if (show_PO) _writer.WriteLine("1"); else _writer.WriteLine("0");

                _writer.Close();

            }
            catch { }
        }


        #endregion

        #region Public Methods

        /// <summary>
        /// The first three flags are read without their own try block. If the file is missing or
        /// has fewer than three lines, the outer catch ends the method and cmb_Show is left as it
        /// was.
        /// </summary>
        public void LoadFilterState()
        {

            try
            {
                StreamReader _reader = new StreamReader(this.FilterStatePath);
                // Only the exact value "1" gives true. For example, "0", an empty line or any
                // other text gives false.
                if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_CreditMemo = true; else show_CreditMemo = false;
                if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_Estimates = true; else show_Estimates = false;
                if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_Invoices = true; else show_Invoices = false;
                // At the end of the file ReadLine returns null and Replace then throws. This inner
                // catch keeps that flag's current value and lets the remaining reads go on, so a
                // shorter file still loads its first lines.
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_SalesReceipts = true; else show_SalesReceipts = false;
                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_Payments = true; else show_Payments = false;
                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_SalesOrders = true; else show_SalesOrders = false;
                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_Bill = true; else show_Bill = false;
                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_Check = true; else show_Check = false;
                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_Credit = true; else show_Credit = false;
                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_CreditCardCharge = true; else show_CreditCardCharge = false;
                }
                catch { }
                try
                {
                    // Whatever text is on the eleventh line goes straight into the combo, without
                    // any check.
                    cmb_Filter.Text = _reader.ReadLine().Replace(IgnoredLineText, "");

                }
                catch { }
                try
                {
                    if (_reader.ReadLine().Replace(IgnoredLineText, "") == "1") show_PO = true; else show_PO = false;
                }
                catch { }

                _reader.Close();
                // Matches each item by its Description text. Items whose descriptions match none
                // of these keep their current check state.
                for (int i = 0; i < cmb_Show.Properties.Items.Count; i++)
                {

                    if (cmb_Show.Properties.Items[i].Description == "Invoices") { if (show_Invoices) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Credit Memos") { if (show_CreditMemo) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Estimates") { if (show_Estimates) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Sales Receipts") { if (show_SalesReceipts) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Payments") { if (show_Payments) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    // This entry and the other payment-related entries below all follow
                    // show_Payments, so the single stored payment flag checks or unchecks all of
                    // them together.
                    if (cmb_Show.Properties.Items[i].Description == "Receive Payments") { if (show_Payments) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Bill Payments") { if (show_Payments) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Bill Payment (Check)") { if (show_Payments) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "Bill Payment (Credit Card)") { if (show_Payments) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }
                    if (cmb_Show.Properties.Items[i].Description == "<unreadable>") { if (show_Payments) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked; else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked; }

                }

            }
            catch { }

        }
        #endregion
        #region Private Methods
        /// <summary>
        /// Also serves as the BeforeLogoff handler and removes itself here. If SaveGridLayout
        /// throws, the unsubscriptions and the clearing of descriptor are skipped, because the
        /// catch ends the method.
        /// </summary>
        private void HandleClosed(object sender, EventArgs e)
        {
            try
            {
                // Runs first so the filter state is written before the handlers are detached and
                // descriptor is cleared.
                this.StoreFilterState();
                SaveGridLayout();
                _actApp.CurrentContactChanged -= OnGridRefresh;
                _actApp.BeforeLogoff -= HandleClosed;
                this.VisibleChanged -= HandleVisibleChanged;
                descriptor = null;

            }
            catch { }

        }
        #endregion
    }
}

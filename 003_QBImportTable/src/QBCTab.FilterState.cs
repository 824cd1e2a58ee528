/*
 * Saves and restores this tab's document-type visibility flags and the filter combo's text in a
 * plain text file at FilterStatePath, one value per line. StoreFilterState writes ten flags as "1"
 * or "0", then the text of cmb_Filter, then the purchase-order flag, for twelve lines in all.
 * LoadFilterState reads the lines back in that same fixed order into the show_ fields and
 * cmb_Filter. It then copies the flags onto the check states of the matching items in cmb_Show.
 * The lines are positional and unlabeled, so both methods must keep the same order. Both methods
 * swallow every exception.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Shared.Diagnostics;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace QBImportTable
{
    public sealed partial class QBCTab : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Writes the current flags and filter text to FilterStatePath in the order LoadFilterState
        /// expects. If anything throws, the exception is ignored and the file may be left partly
        /// written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StoreFilterState()
        {
            try
            {
                StreamWriter sw;
                // Passing false for append makes the writer overwrite any earlier file instead of
                // adding to it.
                sw = new StreamWriter(FilterStatePath, false);
                // Each flag becomes a single line holding "1" when true and "0" otherwise.
                if (show_CreditMemo == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_Estimates == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_Invoices == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_SalesReceipts == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_Payments == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_SalesOrders == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_Bill == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_Check == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_Credit == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                if (show_CreditCardCharge == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                sw.WriteLine(cmb_Filter.Text);
                // The purchase-order flag comes after the filter text, so it is the twelfth line.
                if (show_PO == true) sw.WriteLine("1");
                else sw.WriteLine("0");
                sw.Close();
            }
            catch (Exception)
            {
                //Do nothing
            }
        }

        /// <summary>
        /// Reads the state file written by StoreFilterState and applies it to the show_ fields,
        /// cmb_Filter and cmb_Show. If the file cannot be opened, every field and control keeps its
        /// current value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadFilterState()
        {
            try
            {
                // A missing or unreadable file throws here, and the outer catch skips the whole
                // load.
                StreamReader sr = new StreamReader(FilterStatePath);
                // ReadLine returns null at end of file, and calling Replace on null throws. For
                // the first three flags that exception reaches the outer catch, so nothing after
                // it is loaded and cmb_Show is not updated. Only the exact text "1" gives true.
                // For example, "0", an empty line or "true" all give false.
                bool show_CreditMemo_b = (sr.ReadLine().Replace("\r", "") == "1");
                if (show_CreditMemo_b) show_CreditMemo = true;
                else show_CreditMemo = false;
                bool show_Estimates_b = (sr.ReadLine().Replace("\r", "") == "1");
                if (show_Estimates_b) show_Estimates = true;
                else show_Estimates = false;
                bool show_Invoices_b = (sr.ReadLine().Replace("\r", "") == "1");
                if (show_Invoices_b) show_Invoices = true;
                else show_Invoices = false;
                // From here on, each read has its own try, so a shorter file still loads. For
                // example, a five-line file sets the first five flags. Every later read then hits
                // null and is skipped, which leaves those fields unchanged, and control still
                // reaches the cmb_Show update.
                try
                {
                    bool show_SalesReceipts_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_SalesReceipts_b) show_SalesReceipts = true;
                    else show_SalesReceipts = false;
                }
                catch { }
                try
                {
                    bool show_Payments_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_Payments_b) show_Payments = true;
                    else show_Payments = false;
                }
                catch { }
                try
                {
                    bool show_SalesOrders_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_SalesOrders_b) show_SalesOrders = true;
                    else show_SalesOrders = false;
                }
                catch { }
                try
                {
                    bool show_Bill_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_Bill_b) show_Bill = true;
                    else show_Bill = false;
                }
                catch { }
                try
                {
                    bool show_Check_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_Check_b) show_Check = true;
                    else show_Check = false;
                }
                catch { }
                try
                {
                    bool show_Credit_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_Credit_b) show_Credit = true;
                    else show_Credit = false;
                }
                catch { }
                try
                {
                    bool show_CreditCardCharge_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_CreditCardCharge_b) show_CreditCardCharge = true;
                    else show_CreditCardCharge = false;
                }
                catch { }
                try
                {
                    cmb_Filter.Text = sr.ReadLine().Replace("\r", "");
                }
                catch { }
                try
                {
                    bool show_PO_b = (sr.ReadLine().Replace("\r", "") == "1");
                    if (show_PO_b) show_PO = true;
                    else show_PO = false;
                }
                catch { }
                // The reader is closed before the controls are updated, so the file is no longer
                // held open during that work.
                sr.Close();

                //Items to Show
                for (int i = 0; i < cmb_Show.Properties.Items.Count; i++)
                {
                    // Items are found by their exact display text. An item whose text matches none
                    // of these labels keeps its current check state.
                    if (cmb_Show.Properties.Items[i].ToString() == "Invoices")
                    {
                        if (show_Invoices == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Credits")
                    {
                        if (show_CreditMemo == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Estimates")
                    {
                        if (show_Estimates == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Sales Receipts")
                    {
                        if (show_SalesReceipts == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Payments")
                    {
                        if (show_Payments == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Sales Orders")
                    {
                        if (show_Payments == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Checks")
                    {
                        if (show_Payments == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Bills")
                    {
                        if (show_Payments == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Credit Cards")
                    {
                        if (show_Payments == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                    if (cmb_Show.Properties.Items[i].ToString() == "Purchase Orders")
                    {
                        if (show_Payments == true) cmb_Show.Properties.Items[i].CheckState = CheckState.Checked;
                        else cmb_Show.Properties.Items[i].CheckState = CheckState.Unchecked;
                    }
                }
            }
            catch (Exception)
            {
                //Do nothing
            }
        }
    }
}

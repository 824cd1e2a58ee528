/*
 * Copies the edit controls' values into the customer object, including billing and shipping
 * address fields taken from two memo boxes, then saves it through the API client on a
 * BackgroundWorker. While the save runs, the loading panel is shown and LoadingHost is disabled.
 * The completion handler undoes both, closes the form on success and shows the error message
 * otherwise. A value-changing handler limits a memo to five non-blank lines, and Dispose releases
 * the designer components.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace QBImportTable
{
    public partial class EditCustomerForm : XtraForm
    {
        /// <summary>
        /// Runs on the UI thread and reads every control before the worker starts, so the
        /// background save touches only the customer object and none of the controls.
        /// </summary>
        private void LoadCustomerAsync(object sender, EventArgs e)
        {
            SetItemName(customer, NameEdit.Text);
            SetCustomerBalance(customer, (double)CreditLimitSpin.Value);
            SetCompanyName(customer, AddressEdit.Text);
            SetSalutation(customer, FaxEdit.Text);
            SetFirstName(customer, PhoneEdit.Text);
            SetMiddleName(customer, EmailEdit.Text);
            SetLastName(customer, ContactEdit.Text);
            SetJobDescription(customer, CompanyEdit.Text);
            SetPhone(customer, ZipEdit.Text);
            SetAltPhone(customer, StateEdit.Text);
            SetFax(customer, CityEdit.Text);
            SetEmail(customer, TaxIdEdit.Text);
            SetAltContact(customer, CountryEdit.Text);
            SetSalesTaxCountry(customer, ShippingAddressEdit.Text);
            SetSalesTaxNumber(customer, NotesSubjectEdit.Text);
            // The stored flag is the inverse of the check box: checked yields false.
            SetIsActive(customer, !IsActiveCheck.Checked);

            // Splitting drops empty entries, so blank lines are not counted. Each branch below
            // overwrites Address1, so the last branch taken wins. With 3 lines Address1 ends as
            // lines[1], with one line nothing is written, and with six or more it ends as
            // lines[4].
            string[] lines = NotesMemo.Text.Split(new string[] { (string)GetNewLine() }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 1)
            {
                SetAddress1(GetBillingAddress(customer), lines[0]);
            }
            if (lines.Length > 2)
            {
                SetAddress1(GetBillingAddress(customer), lines[1]);
            }
            if (lines.Length > 3)
            {
                SetAddress1(GetBillingAddress(customer), lines[2]);
            }
            if (lines.Length > 4)
            {
                SetAddress1(GetBillingAddress(customer), lines[3]);
            }
            if (lines.Length > 5)
            {
                SetAddress1(GetBillingAddress(customer), lines[4]);
            }
            SetCity(GetBillingAddress(customer), BillingAddressEdit.Text);
            SetCountry(GetBillingAddress(customer), ShippingCountryEdit.Text);
            SetNote(GetBillingAddress(customer), ShippingCityEdit.Text);
            SetState(GetBillingAddress(customer), ShippingStateEdit.Text);
            SetPostalCode(GetBillingAddress(customer), ShippingZipEdit.Text);

            // The shipping address gets the same handling, using the lines of MemoEdit.
            lines = MemoEdit.Text.Split(new string[] { (string)GetNewLine() }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 1)
            {
                SetAddress1(GetShippingAddress(customer), lines[0]);
            }
            if (lines.Length > 2)
            {
                SetAddress1(GetShippingAddress(customer), lines[1]);
            }
            if (lines.Length > 3)
            {
                SetAddress1(GetShippingAddress(customer), lines[2]);
            }
            if (lines.Length > 4)
            {
                SetAddress1(GetShippingAddress(customer), lines[3]);
            }
            if (lines.Length > 5)
            {
                SetAddress1(GetShippingAddress(customer), lines[4]);
            }
            SetCity(GetShippingAddress(customer), ExtraEdit.Text);
            SetCountry(GetShippingAddress(customer), ContactEmailEdit.Text);
            SetNote(GetShippingAddress(customer), ContactTitleEdit.Text);
            SetState(GetShippingAddress(customer), ContactMobileEdit.Text);
            SetPostalCode(GetShippingAddress(customer), ContactFaxEdit.Text);

            // Stays disabled until OnImportCompleted re-enables it, which blocks further input
            // while the save is in flight.
            LoadingHost.Enabled = false;
            LoadingPanel.Show();

            // DoWork runs on a thread-pool thread, while RunWorkerCompleted is raised back on the
            // UI thread, where the controls may be touched.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += RunImportWork;
            worker.RunWorkerCompleted += OnImportCompleted;
            worker.RunWorkerAsync();
        }

        private void RunImportWork(object sender, DoWorkEventArgs e)
        {
            // Any exception thrown here is kept by BackgroundWorker and handed to the completed
            // event as Error.
            SaveCustomer(apiClient, customer, GetListId(customer), GetEditSequence(customer));
        }

        private void OnImportCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The panel is hidden and input re-enabled before the error check, so the form is
                // usable again whether or not the save failed.
                LoadingPanel.Hide();
                LoadingHost.Enabled = true;
                if (e.Error != null)
                {
                    // Rethrowing routes the worker's error into the catch below. Close is then
                    // skipped, leaving the form open with the entered values.
                    throw e.Error;
                }
                Close();
            }
            catch (Exception ex)
            {
                ShowMessageBox(ex.Message, GetErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnSpareEvent(object sender, EventArgs e)
        {

        }

        private void OnEditValueChanging(object sender, ChangingEventArgs e)
        {
            // Counts lines that survive the split and also pass IsNullOrEmptyText. For example,
            // six such lines give a count of 6, which cancels the edit and keeps the previous
            // text.
            string text = e.NewValue as string;
            string[] lines = text.Split(new string[] { (string)GetNewLine() }, StringSplitOptions.RemoveEmptyEntries);
            int lineCount = 0;
            for (int i = 0; i < lines.Length; i++)
            {
                if (!IsNullOrEmptyText(lines[i]))
                {
                    lineCount++;
                }
            }
            if (lineCount > 5)
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

/*
 * Import is a Windows Forms settings form for a QuickBooks and Act sync. StoreSettings saves the
 * state of its controls to a text file in the user's application data folder, one value per line
 * in a fixed order, with no keys. Along the way it copies several preferences into static fields
 * on QBCore, so they take effect in memory as well as on disk. Write errors are caught and
 * ignored, so a failed save gives no message to the caller.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Keystroke.InteropQBFC8;
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class Import : System.Windows.Forms.Form
    {
        public int ExistFlag;
        public bool DebugTime;
        public static IResponse QBItemCache2;
        public Container components;
        public Button btn_Cancel;
        public Label lbl_status;
        public Act.UI.ActApplication actApplication;
        public Button btn_CreateFields;
        public Button btn_Licensing;
        public Button btn_QuickBooks;
        public Button btn_ClearData;
        public Button btn_Mapping;
        public GroupBox groupBox2;
        public Button btn_CustomerSync;
        public RadioButton rad_ActQuickbooks;
        public RadioButton rad_QuickbooksAct;
        public GroupBox groupBox3;
        public CheckBox chk_CoreSync;
        public RadioButton rad_CurrentLookup;
        public RadioButton rad_AllContacts;
        public bool Loading;
        public ContactCache[] CCache;
        public CompanyCache[] CompCache;
        public bool year5;
        public CheckEdit chk_Estimate;
        public CheckEdit chk_CreditCardCharge;
        public CheckEdit chk_Credit;
        public CheckEdit chk_Check;
        public CheckEdit chk_Bill;
        public CheckEdit chk_Payments;
        public CheckEdit chk_SalesOrders;
        public CheckEdit chk_SalesReceipts;
        public CheckEdit chk_Invoices;
        public TabControl tabControl1;
        public TabPage tabPage1;
        public GroupBox groupBox4;
        public TabPage tabPage2;
        public Button button1;
        public Button btn_ItemSync;
        public RadioButton rad_Invoice_Completed;
        public RadioButton rad_Invoice_All;
        public GroupBox groupBox5;
        public Label label1;
        public TextEdit txt_PayDays;
        public GroupBox groupBox1;
        public Label label5;
        public TextEdit txt_ConDays;
        public CheckEdit chk_Contacts;
        public Label label2;
        public TextEdit txt_Days;
        public TabPage tabPage3;
        public GroupBox groupBox6;
        public CheckEdit chk_Pref_CompanyLink;
        public GroupBox groupBox7;
        public RadioButton rad_PrefContactNameReverse;
        public RadioButton rad_PrefContactNameNormal;
        public GroupBox groupBox8;
        public CheckEdit chk_Pref_JobRoll;
        public GroupBox groupBox9;
        public CheckEdit chk_IncludePending;
        public GroupBox groupBox10;
        public CheckEdit chk_CDSContactEmail;
        public GroupBox groupBox11;
        public CheckEdit chk_ItemSync;
        public GroupBox groupBox12;
        public CheckEdit chk_ACTQBpref;
        public CheckEdit chk_PO;
        public TabPage tabPage4;
        public GroupBox groupBox13;
        public TextEdit txt_RefreshRange;
        public CheckEdit chk_RefreshRange;
        public Button btn_EmailSettings;
        public CheckBox chk_CDSCustom;
        public GroupBox groupBox14;
        public CheckEdit chk_IncludeSalesTax;
        public CheckEdit chk_MultiJob;
        public CheckEdit chk_CreditMemo;

        /// <summary>
        /// The QSalesSetting folder is not created here. The StreamWriter constructor needs it to
        /// exist; if it does not, the outer catch ends the method with nothing written.
        /// </summary>
        public string ImportSettingsPath
        {
            get 
            {
                return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), @"QSalesSetting\ImportSettings.txt");
            }
        }

        public void StoreSettings()
        {
            try
            {
                // This is cleared before anything is written, so it stays false even when the save
                // fails.
                QBCore.QBRefreshLoaded = false;
                // Passing false replaces the whole file on each save rather than appending. Each
                // value is identified only by its line position, so inserting or reordering a line
                // shifts the meaning of every later line.
                StreamWriter sw = new StreamWriter(ImportSettingsPath, false);
                try
                {
                    if (rad_QuickbooksAct.Checked) sw.WriteLine("1");
                    else sw.WriteLine("2");
                }
                catch{}
                try
                {
                    if (this.rad_AllContacts.Checked)
                        sw.WriteLine("1");
                    else
                        sw.WriteLine("2");
                }
                catch{} 
                try
                {
                    if (this.chk_CoreSync.Checked)
                        sw.WriteLine("2");
                    else
                        sw.WriteLine("1");
                }
                catch{}
                // The remaining 28 lines share one try block. An exception on any write skips
                // everything after it, including the later QBCore assignments, while the lines
                // already written remain in the file.
                try
                {
                    // The text box contents are written as typed, with no check that they form a
                    // number.
                    sw.WriteLine(txt_Days.Text);
                    // bool.ToString writes "True" or "False", so each checkbox line holds one of
                    // those two words.
                    sw.WriteLine(this.chk_Invoices.Checked.ToString());
                    bool prefcompletejob = rad_Invoice_All.Checked;
                    if (prefcompletejob)
                        sw.WriteLine("1");
                    else
                        sw.WriteLine("NOUSE");
                    sw.WriteLine(this.chk_CreditMemo.Checked.ToString());
                    sw.WriteLine(this.chk_SalesReceipts.Checked.ToString());
                    sw.WriteLine(this.chk_SalesOrders.Checked.ToString());
                    sw.WriteLine(this.chk_Bill.Checked.ToString());
                    sw.WriteLine(this.chk_Check.Checked.ToString());
                    sw.WriteLine(this.chk_Credit.Checked.ToString());
                    sw.WriteLine(this.chk_CreditCardCharge.Checked.ToString());
                    sw.WriteLine(this.chk_Estimate.Checked.ToString());
                    sw.WriteLine(this.chk_Contacts.Checked.ToString());
                    sw.WriteLine(this.txt_ConDays.Text);
                    sw.WriteLine(this.chk_Payments.Checked.ToString());
                    sw.WriteLine(this.txt_PayDays.Text);
                    sw.WriteLine(this.chk_Pref_CompanyLink.Checked.ToString());
                    // The static copy updates the running sync without re-reading the file. Only
                    // some preferences get such a copy; invoices, item sync, PO and refresh range
                    // are written to the file only.
                    QBCore.pref_CompanyLink = chk_Pref_CompanyLink.Checked;
                    // The name order is stored as "0" for normal and "1" for reversed. The same
                    // number goes into QBCore.pref_CustomerName.
                    if (rad_PrefContactNameNormal.Checked)
                    {
                        sw.WriteLine("0");
                        QBCore.pref_CustomerName = 0;
                    }
                    else
                    {
                        sw.WriteLine("1");
                        QBCore.pref_CustomerName = 1;
                    }
                    sw.WriteLine(this.chk_Pref_JobRoll.Checked.ToString());
                    QBCore.pref_VendorRollup = chk_Pref_JobRoll.Checked;
                    sw.WriteLine(this.chk_IncludePending.Checked.ToString());
                    QBCore.pref_IncludePending = chk_IncludePending.Checked;
                    // WriteLine(bool) writes the same "True" or "False" text as the explicit
                    // ToString calls used on other lines, so the file format stays uniform.
                    sw.WriteLine(chk_CDSContactEmail.Checked);
                    QBCore.pref_CDSContactEmail = chk_CDSContactEmail.Checked;
                    sw.WriteLine(this.chk_ItemSync.Checked.ToString());
                    sw.WriteLine(chk_ACTQBpref.Checked);
                    QBCore.pref_QBACT = chk_ACTQBpref.Checked;
                    sw.WriteLine(chk_PO.Checked);
                    sw.WriteLine(chk_RefreshRange.Checked);
                    sw.WriteLine(this.txt_RefreshRange.Text);
                    // This is a WinForms CheckBox rather than a CheckEdit, but its Checked value
                    // is written the same way.
                    sw.WriteLine(chk_CDSCustom.Checked);
                    sw.WriteLine(chk_IncludeSalesTax.Checked);
                    QBCore.chk_IncludeSalesTax = chk_IncludeSalesTax.Checked;
                    sw.WriteLine(this.chk_MultiJob.Checked);
                    QBCore.pref_MultiLevelJobs = this.chk_MultiJob.Checked;
                }
                catch{}

                // Because the inner catches swallow write errors, this line is reached whenever
                // the writer was created. Close then flushes the buffered text to disk.
                sw.Close();
            }
            catch{}
        }

    }
}

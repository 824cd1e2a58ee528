/*
 * Builds the import settings form: creates its controls, nests them in four tabs, sets defaults
 * and wires event handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Keystroke;
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class Import : Form
    {
        #region Opening/Closing
        /// <summary>
        /// Each BeginInit or SuspendLayout here needs its matching EndInit or ResumeLayout at the
        /// end, or that control never finishes layout.
        /// </summary>
        public void InitializeComponent()
        {
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.lbl_status = new System.Windows.Forms.Label();
            this.btn_CreateFields = new System.Windows.Forms.Button();
            this.btn_Licensing = new System.Windows.Forms.Button();
            this.btn_QuickBooks = new System.Windows.Forms.Button();
            this.btn_ClearData = new System.Windows.Forms.Button();
            this.btn_Mapping = new System.Windows.Forms.Button();
            this.chk_Estimate = new DevExpress.XtraEditors.CheckEdit();
            this.chk_CreditCardCharge = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Credit = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Check = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Bill = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Payments = new DevExpress.XtraEditors.CheckEdit();
            this.chk_SalesOrders = new DevExpress.XtraEditors.CheckEdit();
            this.chk_SalesReceipts = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Invoices = new DevExpress.XtraEditors.CheckEdit();
            this.chk_CreditMemo = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btn_CustomerSync = new System.Windows.Forms.Button();
            this.rad_ActQuickbooks = new System.Windows.Forms.RadioButton();
            this.rad_QuickbooksAct = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chk_CDSCustom = new System.Windows.Forms.CheckBox();
            this.chk_CoreSync = new System.Windows.Forms.CheckBox();
            this.rad_CurrentLookup = new System.Windows.Forms.RadioButton();
            this.rad_AllContacts = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.chk_IncludeSalesTax = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_PayDays = new DevExpress.XtraEditors.TextEdit();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txt_ConDays = new DevExpress.XtraEditors.TextEdit();
            this.chk_Contacts = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.chk_PO = new DevExpress.XtraEditors.CheckEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_Days = new DevExpress.XtraEditors.TextEdit();
            this.rad_Invoice_Completed = new System.Windows.Forms.RadioButton();
            this.rad_Invoice_All = new System.Windows.Forms.RadioButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.chk_ACTQBpref = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.chk_ItemSync = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.chk_CDSContactEmail = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.chk_IncludePending = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chk_MultiJob = new DevExpress.XtraEditors.CheckEdit();
            this.chk_Pref_JobRoll = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rad_PrefContactNameReverse = new System.Windows.Forms.RadioButton();
            this.rad_PrefContactNameNormal = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chk_Pref_CompanyLink = new DevExpress.XtraEditors.CheckEdit();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.txt_RefreshRange = new DevExpress.XtraEditors.TextEdit();
            this.chk_RefreshRange = new DevExpress.XtraEditors.CheckEdit();
            this.button1 = new System.Windows.Forms.Button();
            this.btn_ItemSync = new System.Windows.Forms.Button();
            this.btn_EmailSettings = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Estimate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_CreditCardCharge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Credit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Check.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Bill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Payments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_SalesOrders.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_SalesReceipts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Invoices.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_CreditMemo.Properties)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_IncludeSalesTax.Properties)).BeginInit();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_PayDays.Properties)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_ConDays.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Contacts.Properties)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_PO.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_Days.Properties)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.groupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_ACTQBpref.Properties)).BeginInit();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_ItemSync.Properties)).BeginInit();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_CDSContactEmail.Properties)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_IncludePending.Properties)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_MultiJob.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Pref_JobRoll.Properties)).BeginInit();
            this.groupBox7.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Pref_CompanyLink.Properties)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.groupBox13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txt_RefreshRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_RefreshRange.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(331, 391);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // lbl_status
            // 
            this.lbl_status.Location = new System.Drawing.Point(5, 430);
            this.lbl_status.Name = "lbl_status";
            this.lbl_status.Size = new System.Drawing.Size(267, 17);
            this.lbl_status.TabIndex = 4;
            this.lbl_status.Text = "  Status:";
            // 
            // btn_CreateFields
            // 
            this.btn_CreateFields.Location = new System.Drawing.Point(331, 57);
            this.btn_CreateFields.Name = "btn_CreateFields";
            this.btn_CreateFields.Size = new System.Drawing.Size(75, 23);
            this.btn_CreateFields.TabIndex = 10;
            this.btn_CreateFields.Text = "Create Fields";
            this.btn_CreateFields.Click += new System.EventHandler(this.btn_CreateFields_Click);
            // 
            // btn_Licensing
            // 
            this.btn_Licensing.Location = new System.Drawing.Point(331, 28);
            this.btn_Licensing.Name = "btn_Licensing";
            this.btn_Licensing.Size = new System.Drawing.Size(75, 23);
            this.btn_Licensing.TabIndex = 11;
            this.btn_Licensing.Text = "Licensing";
            this.btn_Licensing.Click += new System.EventHandler(this.btn_Licensing_Click);
            // 
            // btn_QuickBooks
            // 
            this.btn_QuickBooks.Location = new System.Drawing.Point(193, 342);
            this.btn_QuickBooks.Name = "btn_QuickBooks";
            this.btn_QuickBooks.Size = new System.Drawing.Size(100, 23);
            this.btn_QuickBooks.TabIndex = 13;
            this.btn_QuickBooks.Text = "Update Data";
            this.btn_QuickBooks.Click += new System.EventHandler(this.btn_QuickBooks_Click);
            // 
            // btn_ClearData
            // 
            this.btn_ClearData.Location = new System.Drawing.Point(331, 183);
            this.btn_ClearData.Name = "btn_ClearData";
            this.btn_ClearData.Size = new System.Drawing.Size(75, 23);
            this.btn_ClearData.TabIndex = 13;
            this.btn_ClearData.Text = "Clear Data";
            this.btn_ClearData.Click += new System.EventHandler(this.btn_ClearData_Click);
            // 
            // btn_Mapping
            // 
            this.btn_Mapping.Location = new System.Drawing.Point(326, 85);
            this.btn_Mapping.Name = "btn_Mapping";
            this.btn_Mapping.Size = new System.Drawing.Size(84, 23);
            this.btn_Mapping.TabIndex = 14;
            this.btn_Mapping.Text = "Set Mapping";
            this.btn_Mapping.Click += new System.EventHandler(this.btn_Mapping_Click);
            // 
            // chk_Estimate
            // 
            this.chk_Estimate.EditValue = true;
            this.chk_Estimate.Location = new System.Drawing.Point(153, 144);
            this.chk_Estimate.Name = "chk_Estimate";
            this.chk_Estimate.Properties.Caption = "Estimates";
            this.chk_Estimate.Size = new System.Drawing.Size(128, 20);
            this.chk_Estimate.TabIndex = 31;
            // 
            // chk_CreditCardCharge
            // 
            this.chk_CreditCardCharge.EditValue = true;
            this.chk_CreditCardCharge.Location = new System.Drawing.Point(153, 119);
            this.chk_CreditCardCharge.Name = "chk_CreditCardCharge";
            this.chk_CreditCardCharge.Properties.Caption = "CC Charge";
            this.chk_CreditCardCharge.Size = new System.Drawing.Size(128, 20);
            this.chk_CreditCardCharge.TabIndex = 30;
            // 
            // chk_Credit
            // 
            this.chk_Credit.EditValue = true;
            this.chk_Credit.Location = new System.Drawing.Point(153, 94);
            this.chk_Credit.Name = "chk_Credit";
            this.chk_Credit.Properties.Caption = "Statement Charge";
            this.chk_Credit.Size = new System.Drawing.Size(128, 20);
            this.chk_Credit.TabIndex = 29;
            // 
            // chk_Check
            // 
            this.chk_Check.EditValue = true;
            this.chk_Check.Location = new System.Drawing.Point(153, 69);
            this.chk_Check.Name = "chk_Check";
            this.chk_Check.Size = new System.Drawing.Size(128, 20);
            this.chk_Check.TabIndex = 28;
            // 
            // chk_Bill
            // 
            this.chk_Bill.EditValue = true;
            this.chk_Bill.Location = new System.Drawing.Point(153, 44);
            this.chk_Bill.Name = "chk_Bill";
            this.chk_Bill.Properties.Caption = "Bills";
            this.chk_Bill.Size = new System.Drawing.Size(128, 20);
            this.chk_Bill.TabIndex = 27;
            // 
            // chk_Payments
            // 
            this.chk_Payments.EditValue = true;
            this.chk_Payments.Location = new System.Drawing.Point(12, 19);
            this.chk_Payments.Name = "chk_Payments";
            this.chk_Payments.Properties.Caption = "Payments";
            this.chk_Payments.Size = new System.Drawing.Size(128, 20);
            this.chk_Payments.TabIndex = 26;
            // 
            // chk_SalesOrders
            // 
            this.chk_SalesOrders.EditValue = true;
            this.chk_SalesOrders.Location = new System.Drawing.Point(6, 144);
            this.chk_SalesOrders.Name = "chk_SalesOrders";
            this.chk_SalesOrders.Properties.Caption = "Sales Orders";
            this.chk_SalesOrders.Size = new System.Drawing.Size(128, 20);
            this.chk_SalesOrders.TabIndex = 25;
            // 
            // chk_SalesReceipts
            // 
            this.chk_SalesReceipts.EditValue = true;
            this.chk_SalesReceipts.Location = new System.Drawing.Point(6, 119);
            this.chk_SalesReceipts.Name = "chk_SalesReceipts";
            this.chk_SalesReceipts.Properties.Caption = "Sales Receipts";
            this.chk_SalesReceipts.Size = new System.Drawing.Size(128, 20);
            this.chk_SalesReceipts.TabIndex = 24;
            // 
            // chk_Invoices
            // 
            this.chk_Invoices.EditValue = true;
            this.chk_Invoices.Location = new System.Drawing.Point(6, 20);
            this.chk_Invoices.Name = "chk_Invoices";
            this.chk_Invoices.Properties.Caption = "Invoices";
            this.chk_Invoices.Size = new System.Drawing.Size(128, 20);
            this.chk_Invoices.TabIndex = 23;
            // 
            // chk_CreditMemo
            // 
            this.chk_CreditMemo.EditValue = true;
            this.chk_CreditMemo.Location = new System.Drawing.Point(6, 94);
            this.chk_CreditMemo.Name = "chk_CreditMemo";
            this.chk_CreditMemo.Properties.Caption = "CreditMemos";
            this.chk_CreditMemo.Size = new System.Drawing.Size(128, 20);
            this.chk_CreditMemo.TabIndex = 22;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btn_CustomerSync);
            this.groupBox2.Controls.Add(this.rad_ActQuickbooks);
            this.groupBox2.Controls.Add(this.rad_QuickbooksAct);
            this.groupBox2.Location = new System.Drawing.Point(6, 11);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(275, 69);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = DecodeResourceString(75720);
            // 
            // btn_CustomerSync
            // 
            this.btn_CustomerSync.Location = new System.Drawing.Point(179, 36);
            this.btn_CustomerSync.Name = "btn_CustomerSync";
            this.btn_CustomerSync.Size = new System.Drawing.Size(84, 23);
            this.btn_CustomerSync.TabIndex = 13;
            this.btn_CustomerSync.Text = "Sync Contacts";
            this.btn_CustomerSync.Click += new System.EventHandler(this.btn_CustomerSync_Click);
            // 
            // rad_ActQuickbooks
            // 
            this.rad_ActQuickbooks.AutoSize = true;
            this.rad_ActQuickbooks.Location = new System.Drawing.Point(5, 42);
            this.rad_ActQuickbooks.Name = "rad_ActQuickbooks";
            this.rad_ActQuickbooks.Size = new System.Drawing.Size(113, 17);
            this.rad_ActQuickbooks.TabIndex = 20;
            this.rad_ActQuickbooks.Text = "Network Match";
            this.rad_ActQuickbooks.UseVisualStyleBackColor = true;
            // 
            // rad_QuickbooksAct
            // 
            this.rad_QuickbooksAct.AutoSize = true;
            this.rad_QuickbooksAct.Checked = true;
            this.rad_QuickbooksAct.Location = new System.Drawing.Point(6, 19);
            this.rad_QuickbooksAct.Name = "rad_QuickbooksAct";
            this.rad_QuickbooksAct.Size = new System.Drawing.Size(113, 17);
            this.rad_QuickbooksAct.TabIndex = 19;
            this.rad_QuickbooksAct.TabStop = true;
            this.rad_QuickbooksAct.Text = "Database Match";
            this.rad_QuickbooksAct.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chk_CDSCustom);
            this.groupBox3.Controls.Add(this.chk_CoreSync);
            this.groupBox3.Controls.Add(this.rad_CurrentLookup);
            this.groupBox3.Controls.Add(this.rad_AllContacts);
            this.groupBox3.Location = new System.Drawing.Point(6, 86);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(275, 117);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Contact Match Timing";
            // 
            // chk_CDSCustom
            // 
            this.chk_CDSCustom.AutoSize = true;
            this.chk_CDSCustom.Location = new System.Drawing.Point(5, 88);
            this.chk_CDSCustom.Name = "chk_CDSCustom";
            this.chk_CDSCustom.Size = new System.Drawing.Size(129, 17);
            this.chk_CDSCustom.TabIndex = 23;
            this.chk_CDSCustom.Text = "Sync CDS Fields";
            this.chk_CDSCustom.UseVisualStyleBackColor = true;
            // 
            // chk_CoreSync
            // 
            this.chk_CoreSync.AutoSize = true;
            this.chk_CoreSync.Location = new System.Drawing.Point(5, 65);
            this.chk_CoreSync.Name = "chk_CoreSync";
            this.chk_CoreSync.Size = new System.Drawing.Size(161, 17);
            this.chk_CoreSync.TabIndex = 22;
            this.chk_CoreSync.Text = "Sync Contacts By Dates";
            this.chk_CoreSync.UseVisualStyleBackColor = true;
            this.chk_CoreSync.CheckedChanged += new System.EventHandler(this.chk_CoreSync_CheckedChanged);
            // 
            // rad_CurrentLookup
            // 
            this.rad_CurrentLookup.AutoSize = true;
            this.rad_CurrentLookup.Location = new System.Drawing.Point(5, 42);
            this.rad_CurrentLookup.Name = "rad_CurrentLookup";
            this.rad_CurrentLookup.Size = new System.Drawing.Size(98, 17);
            this.rad_CurrentLookup.TabIndex = 20;
            this.rad_CurrentLookup.Text = "Current Lookup";
            this.rad_CurrentLookup.UseVisualStyleBackColor = true;
            // 
            // rad_AllContacts
            // 
            this.rad_AllContacts.AutoSize = true;
            this.rad_AllContacts.Checked = true;
            this.rad_AllContacts.Location = new System.Drawing.Point(6, 19);
            this.rad_AllContacts.Name = "rad_AllContacts";
            this.rad_AllContacts.Size = new System.Drawing.Size(81, 17);
            this.rad_AllContacts.TabIndex = 19;
            this.rad_AllContacts.TabStop = true;
            this.rad_AllContacts.Text = "All Contacts";
            this.rad_AllContacts.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(2, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(323, 421);
            this.tabControl1.TabIndex = 24;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox14);
            this.tabPage1.Controls.Add(this.groupBox5);
            this.tabPage1.Controls.Add(this.btn_QuickBooks);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = DecodeResourceString(76206);
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(315, 395);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = DecodeResourceString(37904);
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox14
            // 
            this.groupBox14.Controls.Add(this.chk_IncludeSalesTax);
            this.groupBox14.Location = new System.Drawing.Point(7, 327);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(174, 47);
            this.groupBox14.TabIndex = 19;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = DecodeResourceString(14648);
            // 
            // chk_IncludeSalesTax
            // 
            this.chk_IncludeSalesTax.EditValue = true;
            this.chk_IncludeSalesTax.Location = new System.Drawing.Point(12, 17);
            this.chk_IncludeSalesTax.Name = "chk_IncludeSalesTax";
            this.chk_IncludeSalesTax.Properties.Caption = "Include Sales Tax on Invoices";
            this.chk_IncludeSalesTax.Size = new System.Drawing.Size(156, 20);
            this.chk_IncludeSalesTax.TabIndex = 31;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.txt_PayDays);
            this.groupBox5.Controls.Add(this.chk_Payments);
            this.groupBox5.Location = new System.Drawing.Point(7, 274);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(286, 47);
            this.groupBox5.TabIndex = 18;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Payment Smart Lookup";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(154, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 16);
            this.label1.TabIndex = 30;
            this.label1.Text = "every day";
            // 
            // txt_PayDays
            // 
            this.txt_PayDays.EditValue = DecodeResourceString(75068);
            this.txt_PayDays.Location = new System.Drawing.Point(221, 18);
            this.txt_PayDays.Name = "txt_PayDays";
            this.txt_PayDays.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.txt_PayDays.Size = new System.Drawing.Size(59, 20);
            this.txt_PayDays.TabIndex = 27;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txt_ConDays);
            this.groupBox1.Controls.Add(this.chk_Contacts);
            this.groupBox1.Location = new System.Drawing.Point(7, 220);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(286, 48);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Display Contacts for Transactions:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(153, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(62, 16);
            this.label5.TabIndex = 19;
            this.label5.Text = "every day";
            // 
            // txt_ConDays
            // 
            this.txt_ConDays.EditValue = DecodeResourceString(75068);
            this.txt_ConDays.Location = new System.Drawing.Point(221, 18);
            this.txt_ConDays.Name = "txt_ConDays";
            this.txt_ConDays.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.txt_ConDays.Size = new System.Drawing.Size(59, 20);
            this.txt_ConDays.TabIndex = 29;
            // 
            // chk_Contacts
            // 
            this.chk_Contacts.EditValue = true;
            this.chk_Contacts.Location = new System.Drawing.Point(13, 19);
            this.chk_Contacts.Name = "chk_Contacts";
            this.chk_Contacts.Properties.Caption = "Contacts";
            this.chk_Contacts.Size = new System.Drawing.Size(112, 20);
            this.chk_Contacts.TabIndex = 28;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.chk_PO);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Controls.Add(this.txt_Days);
            this.groupBox4.Controls.Add(this.rad_Invoice_Completed);
            this.groupBox4.Controls.Add(this.rad_Invoice_All);
            this.groupBox4.Controls.Add(this.chk_CreditCardCharge);
            this.groupBox4.Controls.Add(this.chk_Estimate);
            this.groupBox4.Controls.Add(this.chk_Credit);
            this.groupBox4.Controls.Add(this.chk_CreditMemo);
            this.groupBox4.Controls.Add(this.chk_Check);
            this.groupBox4.Controls.Add(this.chk_Invoices);
            this.groupBox4.Controls.Add(this.chk_Bill);
            this.groupBox4.Controls.Add(this.chk_SalesReceipts);
            this.groupBox4.Controls.Add(this.chk_SalesOrders);
            this.groupBox4.Location = new System.Drawing.Point(6, 16);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(287, 200);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = DecodeResourceString(76508);
            AddEnterHandler(this.groupBox4, new System.EventHandler(this.OnGroupBox4Changed));
            // 
            // chk_PO
            // 
            this.chk_PO.EditValue = true;
            this.chk_PO.Location = new System.Drawing.Point(153, 169);
            this.chk_PO.Name = "chk_PO";
            this.chk_PO.Properties.Caption = "Purchase Orders";
            this.chk_PO.Size = new System.Drawing.Size(128, 20);
            this.chk_PO.TabIndex = 34;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(158, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 16);
            this.label2.TabIndex = 31;
            this.label2.Text = "every day";
            // 
            // txt_Days
            // 
            this.txt_Days.EditValue = DecodeResourceString(75068);
            this.txt_Days.Location = new System.Drawing.Point(222, 19);
            this.txt_Days.Name = "txt_Days";
            this.txt_Days.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.txt_Days.Size = new System.Drawing.Size(59, 20);
            this.txt_Days.TabIndex = 30;
            // 
            // rad_Invoice_Completed
            // 
            this.rad_Invoice_Completed.AutoSize = true;
            this.rad_Invoice_Completed.Location = new System.Drawing.Point(16, 70);
            this.rad_Invoice_Completed.Name = "rad_Invoice_Completed";
            this.rad_Invoice_Completed.Size = new System.Drawing.Size(81, 17);
            this.rad_Invoice_Completed.TabIndex = 33;
            this.rad_Invoice_Completed.Text = "Completed";
            this.rad_Invoice_Completed.UseVisualStyleBackColor = true;
            // 
            // rad_Invoice_All
            // 
            this.rad_Invoice_All.AutoSize = true;
            this.rad_Invoice_All.Checked = true;
            this.rad_Invoice_All.Location = new System.Drawing.Point(16, 45);
            this.rad_Invoice_All.Name = "rad_Invoice_All";
            this.rad_Invoice_All.Size = new System.Drawing.Size(36, 17);
            this.rad_Invoice_All.TabIndex = 32;
            this.rad_Invoice_All.TabStop = true;
            this.rad_Invoice_All.Text = "All";
            this.rad_Invoice_All.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.groupBox3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(315, 395);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "QuickBooks";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox12);
            this.tabPage3.Controls.Add(this.groupBox11);
            this.tabPage3.Controls.Add(this.groupBox10);
            this.tabPage3.Controls.Add(this.groupBox9);
            this.tabPage3.Controls.Add(this.groupBox8);
            this.tabPage3.Controls.Add(this.groupBox7);
            this.tabPage3.Controls.Add(this.groupBox6);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(315, 395);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Match Integration";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.chk_ACTQBpref);
            this.groupBox12.Location = new System.Drawing.Point(9, 339);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(274, 42);
            this.groupBox12.TabIndex = 6;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = DecodeResourceString(76816);
            // 
            // chk_ACTQBpref
            // 
            this.chk_ACTQBpref.Location = new System.Drawing.Point(6, 17);
            this.chk_ACTQBpref.Name = "chk_ACTQBpref";
            this.chk_ACTQBpref.Properties.Caption = "Allow Contacts from ACT to be Customers in QuickBooks when using Company Match";
            this.chk_ACTQBpref.Size = new System.Drawing.Size(251, 20);
            this.chk_ACTQBpref.TabIndex = 1;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.chk_ItemSync);
            this.groupBox11.Location = new System.Drawing.Point(9, 293);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(274, 42);
            this.groupBox11.TabIndex = 5;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = DecodeResourceString(76970);
            // 
            // chk_ItemSync
            // 
            this.chk_ItemSync.EditValue = true;
            this.chk_ItemSync.Location = new System.Drawing.Point(6, 17);
            this.chk_ItemSync.Name = "chk_ItemSync";
            this.chk_ItemSync.Properties.Caption = "Include pending Quote Lines in Column B (will not be updated)";
            this.chk_ItemSync.Size = new System.Drawing.Size(160, 20);
            this.chk_ItemSync.TabIndex = 1;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.chk_CDSContactEmail);
            this.groupBox10.Location = new System.Drawing.Point(9, 248);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(274, 42);
            this.groupBox10.TabIndex = 4;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = DecodeResourceString(77124);
            // 
            // chk_CDSContactEmail
            // 
            this.chk_CDSContactEmail.EditValue = true;
            this.chk_CDSContactEmail.Location = new System.Drawing.Point(6, 18);
            this.chk_CDSContactEmail.Name = "chk_CDSContactEmail";
            this.chk_CDSContactEmail.Properties.Caption = "Add Contact Email To Addresses (ACT Email when CDS Connection is used)";
            this.chk_CDSContactEmail.Size = new System.Drawing.Size(160, 20);
            this.chk_CDSContactEmail.TabIndex = 1;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.chk_IncludePending);
            this.groupBox9.Location = new System.Drawing.Point(9, 203);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(274, 42);
            this.groupBox9.TabIndex = 3;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = DecodeResourceString(77226);
            // 
            // chk_IncludePending
            // 
            this.chk_IncludePending.Location = new System.Drawing.Point(6, 17);
            this.chk_IncludePending.Name = "chk_IncludePending";
            this.chk_IncludePending.Properties.Caption = "Include pending Quote Lines in Column B (will not be updated)";
            this.chk_IncludePending.Size = new System.Drawing.Size(160, 20);
            this.chk_IncludePending.TabIndex = 1;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.chk_MultiJob);
            this.groupBox8.Controls.Add(this.chk_Pref_JobRoll);
            this.groupBox8.Location = new System.Drawing.Point(9, 58);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(274, 49);
            this.groupBox8.TabIndex = 2;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = DecodeResourceString(77402);
            // 
            // chk_MultiJob
            // 
            this.chk_MultiJob.Location = new System.Drawing.Point(142, 19);
            this.chk_MultiJob.Name = "chk_MultiJob";
            this.chk_MultiJob.Properties.Caption = "Merge Company and Projects in QS Jobs (QB Only)";
            this.chk_MultiJob.Size = new System.Drawing.Size(126, 20);
            this.chk_MultiJob.TabIndex = 2;
            this.chk_MultiJob.ToolTip = DecodeResourceString(77546);
            this.chk_MultiJob.CheckedChanged += new System.EventHandler(this.OnMultiJobChanged);
            // 
            // chk_Pref_JobRoll
            // 
            this.chk_Pref_JobRoll.Location = new System.Drawing.Point(6, 19);
            this.chk_Pref_JobRoll.Name = "chk_Pref_JobRoll";
            this.chk_Pref_JobRoll.Properties.Caption = "Display Company and Project in QS Jobs (QS 9.3 Only)";
            this.chk_Pref_JobRoll.Size = new System.Drawing.Size(126, 20);
            this.chk_Pref_JobRoll.TabIndex = 1;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.rad_PrefContactNameReverse);
            this.groupBox7.Controls.Add(this.rad_PrefContactNameNormal);
            this.groupBox7.Location = new System.Drawing.Point(9, 113);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(274, 84);
            this.groupBox7.TabIndex = 2;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = DecodeResourceString(77820);
            // 
            // rad_PrefContactNameReverse
            // 
            this.rad_PrefContactNameReverse.AutoSize = true;
            this.rad_PrefContactNameReverse.Checked = true;
            this.rad_PrefContactNameReverse.Location = new System.Drawing.Point(6, 54);
            this.rad_PrefContactNameReverse.Name = "rad_PrefContactNameReverse";
            this.rad_PrefContactNameReverse.Size = new System.Drawing.Size(122, 17);
            this.rad_PrefContactNameReverse.TabIndex = 1;
            this.rad_PrefContactNameReverse.TabStop = true;
            this.rad_PrefContactNameReverse.Text = "Last, First  (QB Only)";
            this.rad_PrefContactNameReverse.UseVisualStyleBackColor = true;
            // 
            // rad_PrefContactNameNormal
            // 
            this.rad_PrefContactNameNormal.AutoSize = true;
            this.rad_PrefContactNameNormal.Location = new System.Drawing.Point(6, 31);
            this.rad_PrefContactNameNormal.Name = "rad_PrefContactNameNormal";
            this.rad_PrefContactNameNormal.Size = new System.Drawing.Size(119, 17);
            this.rad_PrefContactNameNormal.TabIndex = 0;
            this.rad_PrefContactNameNormal.Text = "First Last  (QS Only)";
            this.rad_PrefContactNameNormal.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.chk_Pref_CompanyLink);
            this.groupBox6.Location = new System.Drawing.Point(9, 3);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(274, 49);
            this.groupBox6.TabIndex = 0;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Contact Setup";
            // 
            // chk_Pref_CompanyLink
            // 
            this.chk_Pref_CompanyLink.Location = new System.Drawing.Point(6, 19);
            this.chk_Pref_CompanyLink.Name = "chk_Pref_CompanyLink";
            this.chk_Pref_CompanyLink.Properties.Caption = "Link companies by the QuickBooks Name for Match and Database integrations";
            this.chk_Pref_CompanyLink.Size = new System.Drawing.Size(126, 20);
            this.chk_Pref_CompanyLink.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox13);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(315, 395);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Transactions";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.txt_RefreshRange);
            this.groupBox13.Controls.Add(this.chk_RefreshRange);
            this.groupBox13.Location = new System.Drawing.Point(6, 3);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(274, 49);
            this.groupBox13.TabIndex = 1;
            this.groupBox13.TabStop = false;
            this.groupBox13.Text = DecodeResourceString(78374);
            // 
            // txt_RefreshRange
            // 
            this.txt_RefreshRange.EditValue = DecodeResourceString(75068);
            this.txt_RefreshRange.Location = new System.Drawing.Point(98, 19);
            this.txt_RefreshRange.Name = "txt_RefreshRange";
            this.txt_RefreshRange.Size = new System.Drawing.Size(54, 20);
            this.txt_RefreshRange.TabIndex = 2;
            // 
            // chk_RefreshRange
            // 
            this.chk_RefreshRange.Location = new System.Drawing.Point(6, 19);
            this.chk_RefreshRange.Name = "chk_RefreshRange";
            this.chk_RefreshRange.Properties.Caption = "Limit Contact refresh  to dates newer that";
            this.chk_RefreshRange.Size = new System.Drawing.Size(85, 20);
            this.chk_RefreshRange.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(326, 358);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(84, 23);
            this.button1.TabIndex = 25;
            this.button1.Text = "Export Data";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btn_ItemSync
            // 
            this.btn_ItemSync.Location = new System.Drawing.Point(331, 317);
            this.btn_ItemSync.Name = DecodeResourceString(78544);
            this.btn_ItemSync.Size = new System.Drawing.Size(75, 23);
            this.btn_ItemSync.TabIndex = 26;
            this.btn_ItemSync.Text = DecodeResourceString(78572);
            this.btn_ItemSync.Click += new System.EventHandler(this.btn_ItemSync_Click);
            // 
            // btn_EmailSettings
            // 
            this.btn_EmailSettings.Location = new System.Drawing.Point(326, 114);
            this.btn_EmailSettings.Name = "btn_EmailSettings";
            this.btn_EmailSettings.Size = new System.Drawing.Size(92, 23);
            this.btn_EmailSettings.TabIndex = 27;
            this.btn_EmailSettings.Text = "Email Settings";
            this.btn_EmailSettings.Click += new System.EventHandler(this.btn_EmailSettings_Click);
            // 
            // Import
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(5F, 13F);
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(419, 459);
            this.Controls.Add(this.btn_EmailSettings);
            this.Controls.Add(this.btn_ItemSync);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btn_Mapping);
            this.Controls.Add(this.btn_ClearData);
            this.Controls.Add(this.btn_Licensing);
            this.Controls.Add(this.lbl_status);
            this.Controls.Add(this.btn_CreateFields);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = DecodeResourceString(78634);
            SetMaximizeBox(this, false);
            this.Text = DecodeResourceString(78650);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Import_FormClosing);
            this.Load += new System.EventHandler(this.Import_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chk_Estimate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_CreditCardCharge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Credit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Check.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Bill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Payments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_SalesOrders.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_SalesReceipts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Invoices.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_CreditMemo.Properties)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_IncludeSalesTax.Properties)).EndInit();
            this.groupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txt_PayDays.Properties)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txt_ConDays.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Contacts.Properties)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chk_PO.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txt_Days.Properties)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.groupBox12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_ACTQBpref.Properties)).EndInit();
            this.groupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_ItemSync.Properties)).EndInit();
            this.groupBox10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_CDSContactEmail.Properties)).EndInit();
            this.groupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_IncludePending.Properties)).EndInit();
            this.groupBox8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_MultiJob.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_Pref_JobRoll.Properties)).EndInit();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chk_Pref_CompanyLink.Properties)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.groupBox13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txt_RefreshRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chk_RefreshRange.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;

namespace QBImportTable
{
    public partial class EditCustomerForm : XtraForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.TabControl = new DevExpress.XtraTab.XtraTabControl();
            this.GeneralTab = new DevExpress.XtraTab.XtraTabPage();
            this.MemoEdit = new DevExpress.XtraEditors.MemoEdit();
            this.NotesMemo = new DevExpress.XtraEditors.MemoEdit();
            this.ContactTitleEdit = new DevExpress.XtraEditors.TextEdit();
            this.ShippingCityEdit = new DevExpress.XtraEditors.TextEdit();
            this.CityEdit = new DevExpress.XtraEditors.TextEdit();
            this.CountryEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactEmailEdit = new DevExpress.XtraEditors.TextEdit();
            this.ShippingCountryEdit = new DevExpress.XtraEditors.TextEdit();
            this.StateEdit = new DevExpress.XtraEditors.TextEdit();
            this.TaxIdEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactFaxEdit = new DevExpress.XtraEditors.TextEdit();
            this.ShippingZipEdit = new DevExpress.XtraEditors.TextEdit();
            this.ZipEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactMobileEdit = new DevExpress.XtraEditors.TextEdit();
            this.ShippingStateEdit = new DevExpress.XtraEditors.TextEdit();
            this.CompanyEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactEdit = new DevExpress.XtraEditors.TextEdit();
            this.EmailEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactTitleLabel = new DevExpress.XtraEditors.LabelControl();
            this.ContactEmailLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingAddressLabel = new DevExpress.XtraEditors.LabelControl();
            this.AccountNumberLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingCityLabel = new DevExpress.XtraEditors.LabelControl();
            this.ContactMobileLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingStateLabel = new DevExpress.XtraEditors.LabelControl();
            this.AccountLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingZipLabel = new DevExpress.XtraEditors.LabelControl();
            this.TermsLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingCountryLabel = new DevExpress.XtraEditors.LabelControl();
            this.TermsEdit = new DevExpress.XtraEditors.LabelControl();
            this.ShippingLabel = new DevExpress.XtraEditors.LabelControl();
            this.NotesMemoLabel = new DevExpress.XtraEditors.LabelControl();
            this.StateLabel = new DevExpress.XtraEditors.LabelControl();
            this.TaxIdLabel = new DevExpress.XtraEditors.LabelControl();
            this.CountryLabel = new DevExpress.XtraEditors.LabelControl();
            this.ZipLabel = new DevExpress.XtraEditors.LabelControl();
            this.PostalCodeLabel = new DevExpress.XtraEditors.LabelControl();
            this.AddressLabel = new DevExpress.XtraEditors.LabelControl();
            this.EmailLabel = new DevExpress.XtraEditors.LabelControl();
            this.ExtraEdit = new DevExpress.XtraEditors.TextEdit();
            this.PhoneLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingAddressEdit = new DevExpress.XtraEditors.TextEdit();
            this.PhoneEdit = new DevExpress.XtraEditors.TextEdit();
            this.FaxEdit = new DevExpress.XtraEditors.TextEdit();
            this.AddressEdit = new DevExpress.XtraEditors.TextEdit();
            this.NotesTab = new DevExpress.XtraTab.XtraTabPage();
            this.ShippingAddressEdit = new DevExpress.XtraEditors.TextEdit();
            this.NotesSubjectEdit = new DevExpress.XtraEditors.TextEdit();
            this.NotesSubjectLabel = new DevExpress.XtraEditors.LabelControl();
            this.NotesLabel = new DevExpress.XtraEditors.LabelControl();
            this.NotesDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.NoteTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactTab = new DevExpress.XtraTab.XtraTabPage();
            this.ContactNameEdit = new DevExpress.XtraEditors.TextEdit();
            this.ContactNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.ContactPhoneLabel = new DevExpress.XtraEditors.LabelControl();
            this.ContactPhoneEdit = new DevExpress.XtraEditors.TextEdit();
            this.NameLabel = new DevExpress.XtraEditors.LabelControl();
            this.NameEdit = new DevExpress.XtraEditors.TextEdit();
            this.CreditLimitLabel = new DevExpress.XtraEditors.LabelControl();
            this.CreditLimitSpin = new DevExpress.XtraEditors.SpinEdit();
            this.LoadingHost = new System.Windows.Forms.Panel();
            this.IsActiveCheck = new DevExpress.XtraEditors.CheckEdit();
            this.LoadingPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.SaveButton = new DevExpress.XtraEditors.SimpleButton();
            this.CancelButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).BeginInit();
            this.TabControl.SuspendLayout();
            this.GeneralTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NotesMemo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactTitleEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingCityEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CityEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountryEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactEmailEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingCountryEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaxIdEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactFaxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingZipEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZipEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactMobileEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingStateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompanyEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExtraEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillingAddressEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhoneEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FaxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressEdit.Properties)).BeginInit();
            this.NotesTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingAddressEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NotesSubjectEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NoteTextEdit.Properties)).BeginInit();
            this.ContactTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContactNameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPhoneEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CreditLimitSpin.Properties)).BeginInit();
            this.LoadingHost.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IsActiveCheck.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Top;
            this.TabControl.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
            this.TabControl.Location = new System.Drawing.Point(3, 65);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedTabPage = this.GeneralTab;
            this.TabControl.Size = new System.Drawing.Size(738, 434);
            this.TabControl.TabIndex = 0;
            this.TabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.GeneralTab,
            this.NotesTab,
            this.ContactTab});
            // 
            // GeneralTab
            // 
            this.GeneralTab.Controls.Add(this.MemoEdit);
            this.GeneralTab.Controls.Add(this.NotesMemo);
            this.GeneralTab.Controls.Add(this.ContactTitleEdit);
            this.GeneralTab.Controls.Add(this.ShippingCityEdit);
            this.GeneralTab.Controls.Add(this.CityEdit);
            this.GeneralTab.Controls.Add(this.CountryEdit);
            this.GeneralTab.Controls.Add(this.ContactEmailEdit);
            this.GeneralTab.Controls.Add(this.ShippingCountryEdit);
            this.GeneralTab.Controls.Add(this.StateEdit);
            this.GeneralTab.Controls.Add(this.TaxIdEdit);
            this.GeneralTab.Controls.Add(this.ContactFaxEdit);
            this.GeneralTab.Controls.Add(this.ShippingZipEdit);
            this.GeneralTab.Controls.Add(this.ZipEdit);
            this.GeneralTab.Controls.Add(this.ContactMobileEdit);
            this.GeneralTab.Controls.Add(this.ShippingStateEdit);
            this.GeneralTab.Controls.Add(this.CompanyEdit);
            this.GeneralTab.Controls.Add(this.ContactEdit);
            this.GeneralTab.Controls.Add(this.EmailEdit);
            this.GeneralTab.Controls.Add(this.ContactTitleLabel);
            this.GeneralTab.Controls.Add(this.ContactEmailLabel);
            this.GeneralTab.Controls.Add(this.BillingAddressLabel);
            this.GeneralTab.Controls.Add(this.AccountNumberLabel);
            this.GeneralTab.Controls.Add(this.BillingCityLabel);
            this.GeneralTab.Controls.Add(this.ContactMobileLabel);
            this.GeneralTab.Controls.Add(this.BillingStateLabel);
            this.GeneralTab.Controls.Add(this.AccountLabel);
            this.GeneralTab.Controls.Add(this.BillingZipLabel);
            this.GeneralTab.Controls.Add(this.TermsLabel);
            this.GeneralTab.Controls.Add(this.BillingCountryLabel);
            this.GeneralTab.Controls.Add(this.TermsEdit);
            this.GeneralTab.Controls.Add(this.ShippingLabel);
            this.GeneralTab.Controls.Add(this.NotesMemoLabel);
            this.GeneralTab.Controls.Add(this.StateLabel);
            this.GeneralTab.Controls.Add(this.TaxIdLabel);
            this.GeneralTab.Controls.Add(this.CountryLabel);
            this.GeneralTab.Controls.Add(this.ZipLabel);
            this.GeneralTab.Controls.Add(this.PostalCodeLabel);
            this.GeneralTab.Controls.Add(this.AddressLabel);
            this.GeneralTab.Controls.Add(this.EmailLabel);
            this.GeneralTab.Controls.Add(this.ExtraEdit);
            this.GeneralTab.Controls.Add(this.PhoneLabel);
            this.GeneralTab.Controls.Add(this.BillingAddressEdit);
            this.GeneralTab.Controls.Add(this.PhoneEdit);
            this.GeneralTab.Controls.Add(this.FaxEdit);
            this.GeneralTab.Controls.Add(this.AddressEdit);
            this.GeneralTab.Name = "GeneralTab";
            this.GeneralTab.Size = new System.Drawing.Size(633, 432);
            this.GeneralTab.Text = "Customer Information";
            // 
            // MemoEdit
            // 
            this.MemoEdit.EditValue = "";
            this.MemoEdit.Location = new System.Drawing.Point(426, 201);
            this.MemoEdit.Name = "MemoEdit";
            this.MemoEdit.Properties.LinesCount = 5;
            this.MemoEdit.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.MemoEdit.Properties.WordWrap = false;
            this.MemoEdit.Size = new System.Drawing.Size(177, 94);
            this.MemoEdit.TabIndex = 12;
            this.MemoEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            // 
            // NotesMemo
            // 
            this.NotesMemo.EditValue = "";
            this.NotesMemo.Location = new System.Drawing.Point(121, 201);
            this.NotesMemo.Name = "NotesMemo";
            this.NotesMemo.Properties.LinesCount = 5;
            this.NotesMemo.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
            this.NotesMemo.Properties.WordWrap = false;
            this.NotesMemo.Size = new System.Drawing.Size(177, 94);
            this.NotesMemo.TabIndex = 12;
            this.NotesMemo.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.OnEditValueChanging);
            // 
            // ContactTitleEdit
            // 
            this.ContactTitleEdit.Location = new System.Drawing.Point(426, 405);
            this.ContactTitleEdit.Name = "ContactTitleEdit";
            this.ContactTitleEdit.Size = new System.Drawing.Size(177, 20);
            this.ContactTitleEdit.TabIndex = 17;
            // 
            // ShippingCityEdit
            // 
            this.ShippingCityEdit.Location = new System.Drawing.Point(121, 405);
            this.ShippingCityEdit.Name = "ShippingCityEdit";
            this.ShippingCityEdit.Size = new System.Drawing.Size(177, 20);
            this.ShippingCityEdit.TabIndex = 17;
            // 
            // CityEdit
            // 
            this.CityEdit.Location = new System.Drawing.Point(121, 139);
            this.CityEdit.Name = "CityEdit";
            this.CityEdit.Size = new System.Drawing.Size(177, 20);
            this.CityEdit.TabIndex = 9;
            // 
            // CountryEdit
            // 
            this.CountryEdit.Location = new System.Drawing.Point(394, 87);
            this.CountryEdit.Name = "CountryEdit";
            this.CountryEdit.Size = new System.Drawing.Size(172, 20);
            this.CountryEdit.TabIndex = 11;
            // 
            // ContactEmailEdit
            // 
            this.ContactEmailEdit.Location = new System.Drawing.Point(426, 379);
            this.ContactEmailEdit.Name = "ContactEmailEdit";
            this.ContactEmailEdit.Size = new System.Drawing.Size(177, 20);
            this.ContactEmailEdit.TabIndex = 16;
            // 
            // ShippingCountryEdit
            // 
            this.ShippingCountryEdit.Location = new System.Drawing.Point(121, 379);
            this.ShippingCountryEdit.Name = "ShippingCountryEdit";
            this.ShippingCountryEdit.Size = new System.Drawing.Size(177, 20);
            this.ShippingCountryEdit.TabIndex = 16;
            // 
            // StateEdit
            // 
            this.StateEdit.Location = new System.Drawing.Point(121, 113);
            this.StateEdit.Name = "StateEdit";
            this.StateEdit.Size = new System.Drawing.Size(177, 20);
            this.StateEdit.TabIndex = 7;
            // 
            // TaxIdEdit
            // 
            this.TaxIdEdit.Location = new System.Drawing.Point(394, 61);
            this.TaxIdEdit.Name = "TaxIdEdit";
            this.TaxIdEdit.Size = new System.Drawing.Size(172, 20);
            this.TaxIdEdit.TabIndex = 10;
            // 
            // ContactFaxEdit
            // 
            this.ContactFaxEdit.Location = new System.Drawing.Point(426, 353);
            this.ContactFaxEdit.Name = "ContactFaxEdit";
            this.ContactFaxEdit.Size = new System.Drawing.Size(177, 20);
            this.ContactFaxEdit.TabIndex = 15;
            // 
            // ShippingZipEdit
            // 
            this.ShippingZipEdit.Location = new System.Drawing.Point(121, 353);
            this.ShippingZipEdit.Name = "ShippingZipEdit";
            this.ShippingZipEdit.Size = new System.Drawing.Size(177, 20);
            this.ShippingZipEdit.TabIndex = 15;
            // 
            // ZipEdit
            // 
            this.ZipEdit.Location = new System.Drawing.Point(121, 87);
            this.ZipEdit.Name = "ZipEdit";
            this.ZipEdit.Size = new System.Drawing.Size(177, 20);
            this.ZipEdit.TabIndex = 6;
            // 
            // ContactMobileEdit
            // 
            this.ContactMobileEdit.Location = new System.Drawing.Point(426, 327);
            this.ContactMobileEdit.Name = "ContactMobileEdit";
            this.ContactMobileEdit.Size = new System.Drawing.Size(177, 20);
            this.ContactMobileEdit.TabIndex = 14;
            // 
            // ShippingStateEdit
            // 
            this.ShippingStateEdit.Location = new System.Drawing.Point(121, 327);
            this.ShippingStateEdit.Name = "ShippingStateEdit";
            this.ShippingStateEdit.Size = new System.Drawing.Size(177, 20);
            this.ShippingStateEdit.TabIndex = 14;
            // 
            // CompanyEdit
            // 
            this.CompanyEdit.Location = new System.Drawing.Point(121, 61);
            this.CompanyEdit.Name = "CompanyEdit";
            this.CompanyEdit.Size = new System.Drawing.Size(177, 20);
            this.CompanyEdit.TabIndex = 5;
            // 
            // ContactEdit
            // 
            this.ContactEdit.EditValue = "";
            this.ContactEdit.Location = new System.Drawing.Point(433, 35);
            this.ContactEdit.Name = "ContactEdit";
            this.ContactEdit.Properties.NullText = "Last";
            this.ContactEdit.Size = new System.Drawing.Size(133, 20);
            this.ContactEdit.TabIndex = 4;
            // 
            // EmailEdit
            // 
            this.EmailEdit.EditValue = "";
            this.EmailEdit.Location = new System.Drawing.Point(350, 35);
            this.EmailEdit.Name = "EmailEdit";
            this.EmailEdit.Properties.NullText = "M.I.";
            this.EmailEdit.Size = new System.Drawing.Size(77, 20);
            this.EmailEdit.TabIndex = 3;
            // 
            // ContactTitleLabel
            // 
            this.ContactTitleLabel.Location = new System.Drawing.Point(469, 182);
            this.ContactTitleLabel.Name = "ContactTitleLabel";
            this.ContactTitleLabel.Size = new System.Drawing.Size(82, 13);
            this.ContactTitleLabel.TabIndex = 1;
            this.ContactTitleLabel.Text = "Special Account:";
            // 
            // ContactEmailLabel
            // 
            this.ContactEmailLabel.Location = new System.Drawing.Point(319, 408);
            this.ContactEmailLabel.Name = "ContactEmailLabel";
            this.ContactEmailLabel.Size = new System.Drawing.Size(23, 13);
            this.ContactEmailLabel.TabIndex = 1;
            this.ContactEmailLabel.Text = "URL:";
            // 
            // BillingAddressLabel
            // 
            this.BillingAddressLabel.Location = new System.Drawing.Point(164, 182);
            this.BillingAddressLabel.Name = "BillingAddressLabel";
            this.BillingAddressLabel.Size = new System.Drawing.Size(68, 13);
            this.BillingAddressLabel.TabIndex = 1;
            this.BillingAddressLabel.Text = "Customer Type:";
            // 
            // AccountNumberLabel
            // 
            this.AccountNumberLabel.Location = new System.Drawing.Point(318, 382);
            this.AccountNumberLabel.Name = "AccountNumberLabel";
            this.AccountNumberLabel.Size = new System.Drawing.Size(76, 13);
            this.AccountNumberLabel.TabIndex = 1;
            this.AccountNumberLabel.Text = "Account Number:";
            // 
            // BillingCityLabel
            // 
            this.BillingCityLabel.Location = new System.Drawing.Point(14, 408);
            this.BillingCityLabel.Name = "BillingCityLabel";
            this.BillingCityLabel.Size = new System.Drawing.Size(23, 13);
            this.BillingCityLabel.TabIndex = 1;
            this.BillingCityLabel.Text = "URL:";
            // 
            // ContactMobileLabel
            // 
            this.ContactMobileLabel.Location = new System.Drawing.Point(318, 356);
            this.ContactMobileLabel.Name = "ContactMobileLabel";
            this.ContactMobileLabel.Size = new System.Drawing.Size(77, 13);
            this.ContactMobileLabel.TabIndex = 1;
            this.ContactMobileLabel.Text = "Mailing Address:";
            // 
            // BillingStateLabel
            // 
            this.BillingStateLabel.Location = new System.Drawing.Point(13, 382);
            this.BillingStateLabel.Name = "BillingStateLabel";
            this.BillingStateLabel.Size = new System.Drawing.Size(76, 13);
            this.BillingStateLabel.TabIndex = 1;
            this.BillingStateLabel.Text = "Account Number:";
            // 
            // AccountLabel
            // 
            this.AccountLabel.Location = new System.Drawing.Point(318, 330);
            this.AccountLabel.Name = "AccountLabel";
            this.AccountLabel.Size = new System.Drawing.Size(71, 13);
            this.AccountLabel.TabIndex = 1;
            this.AccountLabel.Text = "Additional no:";
            // 
            // BillingZipLabel
            // 
            this.BillingZipLabel.Location = new System.Drawing.Point(13, 356);
            this.BillingZipLabel.Name = "BillingZipLabel";
            this.BillingZipLabel.Size = new System.Drawing.Size(77, 13);
            this.BillingZipLabel.TabIndex = 1;
            this.BillingZipLabel.Text = "Mailing Address:";
            // 
            // TermsLabel
            // 
            this.TermsLabel.Location = new System.Drawing.Point(318, 304);
            this.TermsLabel.Name = "TermsLabel";
            this.TermsLabel.Size = new System.Drawing.Size(19, 13);
            this.TermsLabel.TabIndex = 1;
            this.TermsLabel.Text = "Mr.:";
            // 
            // BillingCountryLabel
            // 
            this.BillingCountryLabel.Location = new System.Drawing.Point(13, 330);
            this.BillingCountryLabel.Name = "BillingCountryLabel";
            this.BillingCountryLabel.Size = new System.Drawing.Size(71, 13);
            this.BillingCountryLabel.TabIndex = 1;
            this.BillingCountryLabel.Text = "Additional no:";
            // 
            // TermsEdit
            // 
            this.TermsEdit.Location = new System.Drawing.Point(318, 202);
            this.TermsEdit.Name = "TermsEdit";
            this.TermsEdit.Size = new System.Drawing.Size(39, 13);
            this.TermsEdit.TabIndex = 1;
            this.TermsEdit.Text = "Phone:";
            // 
            // ShippingLabel
            // 
            this.ShippingLabel.Location = new System.Drawing.Point(13, 304);
            this.ShippingLabel.Name = "ShippingLabel";
            this.ShippingLabel.Size = new System.Drawing.Size(19, 13);
            this.ShippingLabel.TabIndex = 1;
            this.ShippingLabel.Text = "Mr.:";
            // 
            // NotesMemoLabel
            // 
            this.NotesMemoLabel.Location = new System.Drawing.Point(13, 202);
            this.NotesMemoLabel.Name = "NotesMemoLabel";
            this.NotesMemoLabel.Size = new System.Drawing.Size(39, 13);
            this.NotesMemoLabel.TabIndex = 1;
            this.NotesMemoLabel.Text = "Phone:";
            // 
            // StateLabel
            // 
            this.StateLabel.Location = new System.Drawing.Point(13, 142);
            this.StateLabel.Name = "StateLabel";
            this.StateLabel.Size = new System.Drawing.Size(18, 13);
            this.StateLabel.TabIndex = 1;
            this.StateLabel.Text = "Tel:";
            // 
            // TaxIdLabel
            // 
            this.TaxIdLabel.Location = new System.Drawing.Point(317, 90);
            this.TaxIdLabel.Name = "TaxIdLabel";
            this.TaxIdLabel.Size = new System.Drawing.Size(41, 13);
            this.TaxIdLabel.TabIndex = 1;
            this.TaxIdLabel.Text = "Contact:";
            // 
            // CountryLabel
            // 
            this.CountryLabel.Location = new System.Drawing.Point(317, 64);
            this.CountryLabel.Name = "CountryLabel";
            this.CountryLabel.Size = new System.Drawing.Size(49, 13);
            this.CountryLabel.TabIndex = 1;
            this.CountryLabel.Text = "Job Title:";
            this.CountryLabel.Click += new System.EventHandler(this.OnSpareEvent);
            // 
            // ZipLabel
            // 
            this.ZipLabel.Location = new System.Drawing.Point(13, 116);
            this.ZipLabel.Name = "ZipLabel";
            this.ZipLabel.Size = new System.Drawing.Size(46, 13);
            this.ZipLabel.TabIndex = 1;
            this.ZipLabel.Text = "Fax:";
            // 
            // PostalCodeLabel
            // 
            this.PostalCodeLabel.Location = new System.Drawing.Point(13, 90);
            this.PostalCodeLabel.Name = "PostalCodeLabel";
            this.PostalCodeLabel.Size = new System.Drawing.Size(55, 13);
            this.PostalCodeLabel.TabIndex = 1;
            this.PostalCodeLabel.Text = "Postal Code:";
            // 
            // AddressLabel
            // 
            this.AddressLabel.Location = new System.Drawing.Point(13, 64);
            this.AddressLabel.Name = "AddressLabel";
            this.AddressLabel.Size = new System.Drawing.Size(40, 13);
            this.AddressLabel.TabIndex = 1;
            this.AddressLabel.Text = "Company:";
            // 
            // EmailLabel
            // 
            this.EmailLabel.Location = new System.Drawing.Point(13, 38);
            this.EmailLabel.Name = "EmailLabel";
            this.EmailLabel.Size = new System.Drawing.Size(46, 13);
            this.EmailLabel.TabIndex = 1;
            this.EmailLabel.Text = "Company";
            // 
            // ExtraEdit
            // 
            this.ExtraEdit.EditValue = "";
            this.ExtraEdit.Location = new System.Drawing.Point(426, 301);
            this.ExtraEdit.Name = "ExtraEdit";
            this.ExtraEdit.Properties.NullText = "(optional)";
            this.ExtraEdit.Size = new System.Drawing.Size(177, 20);
            this.ExtraEdit.TabIndex = 13;
            // 
            // PhoneLabel
            // 
            this.PhoneLabel.Location = new System.Drawing.Point(13, 10);
            this.PhoneLabel.Name = "PhoneLabel";
            this.PhoneLabel.Size = new System.Drawing.Size(75, 13);
            this.PhoneLabel.TabIndex = 1;
            this.PhoneLabel.Text = "Full Name*";
            // 
            // BillingAddressEdit
            // 
            this.BillingAddressEdit.EditValue = "";
            this.BillingAddressEdit.Location = new System.Drawing.Point(121, 301);
            this.BillingAddressEdit.Name = "BillingAddressEdit";
            this.BillingAddressEdit.Properties.NullText = "(optional)";
            this.BillingAddressEdit.Size = new System.Drawing.Size(177, 20);
            this.BillingAddressEdit.TabIndex = 13;
            // 
            // PhoneEdit
            // 
            this.PhoneEdit.EditValue = "";
            this.PhoneEdit.Location = new System.Drawing.Point(201, 35);
            this.PhoneEdit.Name = "PhoneEdit";
            this.PhoneEdit.Properties.NullText = "First";
            this.PhoneEdit.Size = new System.Drawing.Size(143, 20);
            this.PhoneEdit.TabIndex = 2;
            // 
            // FaxEdit
            // 
            this.FaxEdit.EditValue = "";
            this.FaxEdit.Location = new System.Drawing.Point(121, 35);
            this.FaxEdit.Name = "FaxEdit";
            this.FaxEdit.Properties.NullText = "(optional)";
            this.FaxEdit.Size = new System.Drawing.Size(74, 20);
            this.FaxEdit.TabIndex = 1;
            // 
            // AddressEdit
            // 
            this.AddressEdit.Location = new System.Drawing.Point(121, 9);
            this.AddressEdit.Name = "AddressEdit";
            this.AddressEdit.Size = new System.Drawing.Size(445, 20);
            this.AddressEdit.TabIndex = 0;
            // 
            // NotesTab
            // 
            this.NotesTab.Controls.Add(this.ShippingAddressEdit);
            this.NotesTab.Controls.Add(this.NotesSubjectEdit);
            this.NotesTab.Controls.Add(this.NotesSubjectLabel);
            this.NotesTab.Controls.Add(this.NotesLabel);
            this.NotesTab.Controls.Add(this.NotesDateLabel);
            this.NotesTab.Controls.Add(this.NoteTextEdit);
            this.NotesTab.Name = "NotesTab";
            this.NotesTab.Size = new System.Drawing.Size(633, 432);
            this.NotesTab.Text = "Other";
            // 
            // ShippingAddressEdit
            // 
            this.ShippingAddressEdit.Location = new System.Drawing.Point(122, 36);
            this.ShippingAddressEdit.Name = "ShippingAddressEdit";
            this.ShippingAddressEdit.Properties.ReadOnly = true;
            this.ShippingAddressEdit.Size = new System.Drawing.Size(161, 20);
            this.ShippingAddressEdit.TabIndex = 15;
            this.ShippingAddressEdit.ToolTip = "Shipping address";
            // 
            // NotesSubjectEdit
            // 
            this.NotesSubjectEdit.Location = new System.Drawing.Point(122, 62);
            this.NotesSubjectEdit.Name = "NotesSubjectEdit";
            this.NotesSubjectEdit.Size = new System.Drawing.Size(161, 20);
            this.NotesSubjectEdit.TabIndex = 14;
            // 
            // NotesSubjectLabel
            // 
            this.NotesSubjectLabel.Location = new System.Drawing.Point(15, 65);
            this.NotesSubjectLabel.Name = "NotesSubjectLabel";
            this.NotesSubjectLabel.Size = new System.Drawing.Size(81, 13);
            this.NotesSubjectLabel.TabIndex = 7;
            this.NotesSubjectLabel.Text = "First:";
            // 
            // NotesLabel
            // 
            this.NotesLabel.Location = new System.Drawing.Point(15, 39);
            this.NotesLabel.Name = "NotesLabel";
            this.NotesLabel.Size = new System.Drawing.Size(39, 13);
            this.NotesLabel.TabIndex = 8;
            this.NotesLabel.Text = "Mr./Ms.";
            // 
            // NotesDateLabel
            // 
            this.NotesDateLabel.Location = new System.Drawing.Point(15, 13);
            this.NotesDateLabel.Name = "NotesDateLabel";
            this.NotesDateLabel.Size = new System.Drawing.Size(46, 13);
            this.NotesDateLabel.TabIndex = 9;
            this.NotesDateLabel.Text = "Serial No:";
            // 
            // NoteTextEdit
            // 
            this.NoteTextEdit.Location = new System.Drawing.Point(122, 10);
            this.NoteTextEdit.Name = "NoteTextEdit";
            this.NoteTextEdit.Properties.ReadOnly = true;
            this.NoteTextEdit.Size = new System.Drawing.Size(161, 20);
            this.NoteTextEdit.TabIndex = 6;
            // 
            // ContactTab
            // 
            this.ContactTab.Controls.Add(this.ContactNameEdit);
            this.ContactTab.Controls.Add(this.ContactNameLabel);
            this.ContactTab.Controls.Add(this.ContactPhoneLabel);
            this.ContactTab.Controls.Add(this.ContactPhoneEdit);
            this.ContactTab.Name = "ContactTab";
            this.ContactTab.Size = new System.Drawing.Size(633, 432);
            this.ContactTab.Text = "Contact";
            // 
            // ContactNameEdit
            // 
            this.ContactNameEdit.Location = new System.Drawing.Point(91, 37);
            this.ContactNameEdit.Name = "ContactNameEdit";
            this.ContactNameEdit.Properties.ReadOnly = true;
            this.ContactNameEdit.Size = new System.Drawing.Size(185, 20);
            this.ContactNameEdit.TabIndex = 26;
            // 
            // ContactNameLabel
            // 
            this.ContactNameLabel.Location = new System.Drawing.Point(12, 40);
            this.ContactNameLabel.Name = "ContactNameLabel";
            this.ContactNameLabel.Size = new System.Drawing.Size(47, 13);
            this.ContactNameLabel.TabIndex = 15;
            this.ContactNameLabel.Text = "Birthday:";
            // 
            // ContactPhoneLabel
            // 
            this.ContactPhoneLabel.Location = new System.Drawing.Point(12, 14);
            this.ContactPhoneLabel.Name = "ContactPhoneLabel";
            this.ContactPhoneLabel.Size = new System.Drawing.Size(73, 13);
            this.ContactPhoneLabel.TabIndex = 13;
            this.ContactPhoneLabel.Text = "Payment Info:";
            // 
            // ContactPhoneEdit
            // 
            this.ContactPhoneEdit.Location = new System.Drawing.Point(91, 11);
            this.ContactPhoneEdit.Name = "ContactPhoneEdit";
            this.ContactPhoneEdit.Properties.ReadOnly = true;
            this.ContactPhoneEdit.Size = new System.Drawing.Size(185, 20);
            this.ContactPhoneEdit.TabIndex = 12;
            // 
            // NameLabel
            // 
            this.NameLabel.Location = new System.Drawing.Point(3, 3);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(76, 13);
            this.NameLabel.TabIndex = 1;
            this.NameLabel.Text = "Suffix/Title/Prof:";
            // 
            // NameEdit
            // 
            this.NameEdit.Location = new System.Drawing.Point(85, 0);
            this.NameEdit.Name = "NameEdit";
            this.NameEdit.Size = new System.Drawing.Size(199, 20);
            this.NameEdit.TabIndex = 2;
            // 
            // CreditLimitLabel
            // 
            this.CreditLimitLabel.Location = new System.Drawing.Point(3, 29);
            this.CreditLimitLabel.Name = "CreditLimitLabel";
            this.CreditLimitLabel.Size = new System.Drawing.Size(77, 13);
            this.CreditLimitLabel.TabIndex = 1;
            this.CreditLimitLabel.Text = "Customer Type:";
            // 
            // CreditLimitSpin
            // 
            this.CreditLimitSpin.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.CreditLimitSpin.Location = new System.Drawing.Point(85, 26);
            this.CreditLimitSpin.Name = "CreditLimitSpin";
            this.CreditLimitSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.CreditLimitSpin.Properties.DisplayFormat.FormatString = "n0";
            this.CreditLimitSpin.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.CreditLimitSpin.Properties.EditFormat.FormatString = "n0";
            this.CreditLimitSpin.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.CreditLimitSpin.Properties.MaskSettings.Set("mask", "n0");
            this.CreditLimitSpin.Properties.ReadOnly = true;
            this.CreditLimitSpin.Properties.UseMaskAsDisplayFormat = true;
            this.CreditLimitSpin.Size = new System.Drawing.Size(100, 20);
            this.CreditLimitSpin.TabIndex = 3;
            // 
            // LoadingHost
            // 
            this.LoadingHost.Controls.Add(this.IsActiveCheck);
            this.LoadingHost.Controls.Add(this.NameLabel);
            this.LoadingHost.Controls.Add(this.LoadingPanel);
            this.LoadingHost.Controls.Add(this.CreditLimitSpin);
            this.LoadingHost.Controls.Add(this.TabControl);
            this.LoadingHost.Controls.Add(this.NameEdit);
            this.LoadingHost.Controls.Add(this.CreditLimitLabel);
            this.LoadingHost.Location = new System.Drawing.Point(12, 12);
            this.LoadingHost.Name = "LoadingHost";
            this.LoadingHost.Size = new System.Drawing.Size(744, 528);
            this.LoadingHost.TabIndex = 4;
            // 
            // IsActiveCheck
            // 
            this.IsActiveCheck.Location = new System.Drawing.Point(3, 505);
            this.IsActiveCheck.Name = "IsActiveCheck";
            this.IsActiveCheck.Properties.Caption = "Is Active";
            this.IsActiveCheck.Size = new System.Drawing.Size(145, 20);
            this.IsActiveCheck.TabIndex = 4;
            // 
            // LoadingPanel
            // 
            this.LoadingPanel.Appearance.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.LoadingPanel.Appearance.Options.UseBackColor = true;
            this.LoadingPanel.Location = new System.Drawing.Point(290, 3);
            this.LoadingPanel.Name = "LoadingPanel";
            this.LoadingPanel.Size = new System.Drawing.Size(205, 60);
            this.LoadingPanel.TabIndex = 4;
            this.LoadingPanel.Text = "LoadingPanel";
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(600, 546);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(75, 23);
            this.SaveButton.TabIndex = 5;
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.LoadCustomerAsync);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(681, 546);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 6;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // EditCustomerForm
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 581);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.SaveButton);
            this.Controls.Add(this.LoadingHost);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.Name = "EditCustomerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Customer";
            this.Load += new System.EventHandler(this.LoadCustomerAsync2);
            ((System.ComponentModel.ISupportInitialize)(this.TabControl)).EndInit();
            this.TabControl.ResumeLayout(false);
            this.GeneralTab.ResumeLayout(false);
            this.GeneralTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NotesMemo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactTitleEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingCityEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CityEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CountryEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactEmailEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingCountryEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaxIdEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactFaxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingZipEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ZipEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactMobileEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingStateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CompanyEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EmailEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExtraEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BillingAddressEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PhoneEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FaxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressEdit.Properties)).EndInit();
            this.NotesTab.ResumeLayout(false);
            this.NotesTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShippingAddressEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NotesSubjectEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NoteTextEdit.Properties)).EndInit();
            this.ContactTab.ResumeLayout(false);
            this.ContactTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContactNameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPhoneEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.NameEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CreditLimitSpin.Properties)).EndInit();
            this.LoadingHost.ResumeLayout(false);
            this.LoadingHost.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IsActiveCheck.Properties)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

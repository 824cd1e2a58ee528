/*
 * Shows one customer record in a tabbed edit form, loading it from the API client off the UI
 * thread. The constructor stores the id and takes the client from session data. The loading
 * handler disables the content host, shows a progress panel and starts a BackgroundWorker whose
 * work step fetches the customer into a field. When the worker completes, the panel is hidden;
 * then either the fields are filled and the host is re-enabled, or the error is shown and the form
 * closes. The customer field is the only state passed from the worker thread to the UI thread, and
 * PopulateFields throws if it is still null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Import2;
using DorleTro.Shared;
using DorleTro.Shared.Customers;

namespace QBImportTable
{
    public partial class EditCustomerForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Id passed to the constructor; used for the lookup and appended to the not-found message.
        /// </summary>
        private readonly string customerId;
        /// <summary>
        /// Client taken from session data in the constructor and passed to LookupCustomer on the
        /// worker thread.
        /// </summary>
        private SyncApiClient apiClient;
        /// <summary>
        /// Null until LoadCustomer assigns it on the worker thread; read by PopulateFields only
        /// after the worker has completed.
        /// </summary>
        private Customer customer;
        public IContainer components;
        private DevExpress.XtraTab.XtraTabControl TabControl;
        private DevExpress.XtraTab.XtraTabPage GeneralTab;
        private DevExpress.XtraEditors.LabelControl NameLabel;
        private DevExpress.XtraEditors.TextEdit NameEdit;
        private DevExpress.XtraEditors.LabelControl CreditLimitLabel;
        private DevExpress.XtraEditors.SpinEdit CreditLimitSpin;
        private DevExpress.XtraEditors.TextEdit CompanyEdit;
        private DevExpress.XtraEditors.TextEdit ContactEdit;
        private DevExpress.XtraEditors.TextEdit EmailEdit;
        private DevExpress.XtraEditors.LabelControl EmailLabel;
        private DevExpress.XtraEditors.LabelControl PhoneLabel;
        private DevExpress.XtraEditors.TextEdit PhoneEdit;
        private DevExpress.XtraEditors.TextEdit FaxEdit;
        private DevExpress.XtraEditors.TextEdit AddressEdit;
        private DevExpress.XtraEditors.LabelControl AddressLabel;
        private Panel LoadingHost;
        private DevExpress.XtraWaitForm.ProgressPanel LoadingPanel;
        private DevExpress.XtraEditors.TextEdit CityEdit;
        private DevExpress.XtraEditors.TextEdit StateEdit;
        private DevExpress.XtraEditors.TextEdit ZipEdit;
        private DevExpress.XtraEditors.LabelControl CityLabel;
        private DevExpress.XtraEditors.LabelControl StateLabel;
        private DevExpress.XtraEditors.LabelControl ZipLabel;
        private DevExpress.XtraEditors.TextEdit CountryEdit;
        private DevExpress.XtraEditors.TextEdit TaxIdEdit;
        private DevExpress.XtraEditors.LabelControl TaxIdLabel;
        private DevExpress.XtraEditors.LabelControl CountryLabel;
        private DevExpress.XtraTab.XtraTabPage ContactTab;
        private DevExpress.XtraEditors.TextEdit ContactNameEdit;
        private DevExpress.XtraEditors.LabelControl ContactNameLabel;
        private DevExpress.XtraEditors.LabelControl ContactPhoneLabel;
        private DevExpress.XtraEditors.TextEdit ContactPhoneEdit;
        private DevExpress.XtraTab.XtraTabPage NotesTab;
        private DevExpress.XtraEditors.TextEdit NotesSubjectEdit;
        private DevExpress.XtraEditors.LabelControl NotesSubjectLabel;
        private DevExpress.XtraEditors.LabelControl NotesLabel;
        private DevExpress.XtraEditors.LabelControl NotesDateLabel;
        private DevExpress.XtraEditors.TextEdit NoteTextEdit;
        private DevExpress.XtraEditors.CheckEdit IsActiveCheck;
        private DevExpress.XtraEditors.SimpleButton SaveButton;
        private DevExpress.XtraEditors.SimpleButton CancelButton;
        private DevExpress.XtraEditors.TextEdit ShippingAddressEdit;
        private DevExpress.XtraEditors.TextEdit ShippingCityEdit;
        private DevExpress.XtraEditors.TextEdit ShippingCountryEdit;
        private DevExpress.XtraEditors.TextEdit ShippingZipEdit;
        private DevExpress.XtraEditors.TextEdit ShippingStateEdit;
        private DevExpress.XtraEditors.TextEdit BillingAddressEdit;
        private DevExpress.XtraEditors.MemoEdit NotesMemo;
        private DevExpress.XtraEditors.LabelControl BillingAddressLabel;
        private DevExpress.XtraEditors.LabelControl BillingCityLabel;
        private DevExpress.XtraEditors.LabelControl BillingStateLabel;
        private DevExpress.XtraEditors.LabelControl BillingZipLabel;
        private DevExpress.XtraEditors.LabelControl BillingCountryLabel;
        private DevExpress.XtraEditors.LabelControl ShippingLabel;
        private DevExpress.XtraEditors.LabelControl BillingLabel;
        private DevExpress.XtraEditors.MemoEdit MemoEdit;
        private DevExpress.XtraEditors.TextEdit ContactTitleEdit;
        private DevExpress.XtraEditors.TextEdit ContactEmailEdit;
        private DevExpress.XtraEditors.TextEdit ContactFaxEdit;
        private DevExpress.XtraEditors.TextEdit ContactMobileEdit;
        private DevExpress.XtraEditors.LabelControl ContactTitleLabel;
        private DevExpress.XtraEditors.LabelControl ContactEmailLabel;
        private DevExpress.XtraEditors.LabelControl ContactFaxLabel;
        private DevExpress.XtraEditors.LabelControl ContactMobileLabel;
        private DevExpress.XtraEditors.LabelControl AccountLabel;
        private DevExpress.XtraEditors.LabelControl TermsLabel;
        private DevExpress.XtraEditors.LabelControl TermsEdit;
        private DevExpress.XtraEditors.TextEdit ExtraEdit;

        /// <summary>
        /// The session object is cast to SyncApiClient, so a session object of another type throws
        /// InvalidCastException here, before InitializeComponent has created any control.
        /// </summary>
        public EditCustomerForm(string qBId)
        {
            apiClient = (SyncApiClient)LoadSessionData();
            customer = null;
            components = null;

            this.customerId = qBId;
            InitializeComponent();
        }

        /// <summary>
        /// Disables the host and shows the progress panel, so the controls stay disabled while they
        /// are still empty. The worker then runs FetchCustomer in the background and calls
        /// OnCustomerLoaded when it finishes.
        /// </summary>
        private void LoadCustomerAsync2(object sender, EventArgs e)
        {
            SetControlEnabled(LoadingHost, false);
            ShowControl(LoadingPanel);

            var worker = new BackgroundWorker();
            worker.DoWork += FetchCustomer;
            worker.RunWorkerCompleted += OnCustomerLoaded;
            StartWorkerAsync(worker);
        }

        /// <summary>
        /// Runs after the worker finishes. The panel is hidden first, so it disappears on both
        /// outcomes. An exception from the work step arrives in e.Error and is rethrown, so it
        /// takes the same path as a failure in PopulateFields: a message box with the exception
        /// text, then the form closes. The host is re-enabled only on success.
        /// </summary>
        private void OnCustomerLoaded(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                HideControl(LoadingPanel);

                if (e.Error != null)
                {
                    throw e.Error;
                }

                PopulateFields();
                SetControlEnabled(LoadingHost, true);
            }
            catch (Exception ex)
            {
                ShowMessageBox(GetExceptionMessage(ex), GetErrorCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Runs on a worker thread, so it only sets the customer field and touches no control. Any
        /// exception it throws is captured by the BackgroundWorker and reported through e.Error.
        /// </summary>
        private void FetchCustomer(object sender, DoWorkEventArgs e)
        {
            LoadCustomer();
        }

        /// <summary>
        /// Copies each customer value into a fixed control. The pairing is set only here and does
        /// not follow the control names: for example, the company name goes into AddressEdit and
        /// the email into TaxIdEdit. Change a pair here rather than relying on a control's name.
        /// </summary>
        private void PopulateFields()
        {
            // A null lookup result becomes an exception, which OnCustomerLoaded catches and shows
            // before closing the form. The message is a text looked up by index with the id
            // appended.
            if (customer == null)
            {
                throw new Exception(LookupByIndex(4336) + customerId);
            }

            SetControlText(NameEdit, GetItemName(customer));
            // The balance is converted to decimal for the spin editor.
            SetSpinEditValue(CreditLimitSpin, ToDecimal(GetCustomerBalance(customer)));
            SetControlText(AddressEdit, GetCompanyName(customer));
            SetControlText(FaxEdit, GetSalutation(customer));
            SetControlText(PhoneEdit, GetFirstName(customer));
            SetControlText(EmailEdit, GetMiddleName(customer));
            SetControlText(ContactEdit, GetLastName(customer));
            SetControlText(CompanyEdit, GetJobDescription(customer));
            SetControlText(ZipEdit, GetPhone(customer));
            SetControlText(StateEdit, GetAltPhone(customer));
            SetControlText(CityEdit, GetFax(customer));
            SetControlText(TaxIdEdit, GetEmail(customer));
            SetControlText(CountryEdit, GetAltContact(customer));
            SetControlText(NoteTextEdit, GetSalesTaxCode(customer));
            SetControlText(ShippingAddressEdit, GetSalesTaxCountry(customer));
            SetControlText(NotesSubjectEdit, GetSalesTaxNumber(customer));
            SetControlText(ContactPhoneEdit, GetCustomerType(customer));
            SetControlText(ContactNameEdit, GetSalesRep(customer));

            // Joins the five billing address lines with a GetNewLine value between each pair, so
            // four separators appear even when later lines are empty. For example, lines "A", "B",
            // "", "", "" give "A", a separator, "B", then three more separators.
            SetControlText(NotesMemo, ConcatStringArray(new string[]
            {
                (string)GetAddress1(GetBillingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress2(GetBillingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress3(GetBillingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress4(GetBillingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress5(GetBillingAddress(customer))
            }));
            // The remaining billing parts go into separate fields, and GetBillingAddress is called
            // again for each one.
            SetControlText(BillingAddressEdit, GetCity(GetBillingAddress(customer)));
            SetControlText(ShippingCountryEdit, GetCountry(GetBillingAddress(customer)));
            SetControlText(ShippingCityEdit, GetNote(GetBillingAddress(customer)));
            SetControlText(ShippingStateEdit, GetState(GetBillingAddress(customer)));
            SetControlText(ShippingZipEdit, GetPostalCode(GetBillingAddress(customer)));

            // Joins the shipping address lines the same way and writes the result into MemoEdit.
            SetControlText(MemoEdit, ConcatStringArray(new string[]
            {
                (string)GetAddress1(GetShippingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress2(GetShippingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress3(GetShippingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress4(GetShippingAddress(customer)), (string)GetNewLine(),
                (string)GetAddress5(GetShippingAddress(customer))
            }));
            // The shipping city, country, note, state and postal code go into ExtraEdit and the
            // Contact editors.
            SetControlText(ExtraEdit, GetCity(GetShippingAddress(customer)));
            SetControlText(ContactEmailEdit, GetCountry(GetShippingAddress(customer)));
            SetControlText(ContactTitleEdit, GetNote(GetShippingAddress(customer)));
            SetControlText(ContactMobileEdit, GetState(GetShippingAddress(customer)));
            SetControlText(ContactFaxEdit, GetPostalCode(GetShippingAddress(customer)));

            // The check box gets the inverse of the active flag, so it is checked when the
            // customer is not active.
            SetCheckEditChecked(IsActiveCheck, !IsCustomerActive(customer));
        }

        /// <summary>
        /// Blocking lookup called from FetchCustomer. The result is cast to Customer, so a non-null
        /// object of another type throws, and that exception is reported through e.Error.
        /// </summary>
        private void LoadCustomer()
        {
            customer = (Customer)LookupCustomer(apiClient, customerId);
        }

        /// <summary>
        /// Closes the form without saving anything from the edit fields.
        /// </summary>
        private void OnCancelClicked(object sender, EventArgs e)
        {
            CloseForm(this);
        }
    }
}

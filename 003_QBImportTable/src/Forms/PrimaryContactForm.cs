/*
 * Works through the current contact list one background pass at a time: each pass takes the next
 * name from GetNextCustomerName, looks up the matching contact rows, and marks the contact as
 * primary when exactly one row matches. Load sets up the lookup engine and the worker.
 * StartProcessing locks both groups and runs the worker. The completed handler then either starts
 * another pass, closes the form once every name is done, or stops and shows the customer's details
 * and lookup rows to the user. The worker writes customerEntity, dataTable and currentContactName,
 * and the completed handler reads them on the UI thread only after the pass ends.
 */
namespace QBImportTable.Forms
{
    using Act.Framework;
    using Act.Framework.Contacts;
    using Act.Framework.MutableEntities;
    using Act.Shared;
    using Act.Shared.Collections;
    using Act.UI;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraWaitForm;
    using QBImportTable.Classes;
    using QBImportTable.Properties;
    using DorleTro.API.Manager;
    using DorleTro.Shared.Customers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;

    public partial class PrimaryContactForm : RibbonForm
    {
        /// <summary>
        /// Taken from the helper's current contact list when the form loads; its count becomes
        /// expectedCount.
        /// </summary>
        private ContactList contactList;
        /// <summary>
        /// Starts at -1 in Load and is shown with expectedCount in the status label after every
        /// pass.
        /// </summary>
        private int progressCount;
        private int expectedCount;
        private int processedCount;
        private ActApplication actApp;
        private LookupEngine lookupEngine;
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Set only when a lookup does not produce exactly one row, so ShowCustomerDetails can fill
        /// the edit boxes for that customer.
        /// </summary>
        private Customer customerEntity;
        /// <summary>
        /// The first table of the last lookup result, bound to the grid when the run stops for the
        /// user.
        /// </summary>
        private DataTable dataTable;
        /// <summary>
        /// Makes the column reset in ShowCustomerDetails happen only on the first bind.
        /// </summary>
        private bool columnsInitialized;
        /// <summary>
        /// Name of the contact last marked primary, shown in the progress panel's description.
        /// </summary>
        private string currentContactName;
        private IContainer components;
        private FormAssistant formAssistant;
        private RibbonPage ribbonPage;
        private RibbonControl ribbonControl;
        private GroupControl groupControl1;
        private TextEdit stateEdit;
        private TextEdit countryEdit;
        private TextEdit cityEdit;
        private TextEdit postalCodeEdit;
        private TextEdit emailEdit;
        private TextEdit faxEdit;
        private TextEdit altPhoneEdit;
        private TextEdit phoneEdit;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private TextEdit lastNameEdit;
        private TextEdit firstNameEdit;
        private TextEdit companyNameEdit;
        private LabelControl labelControl9;
        private TextEdit customerNameEdit;
        private GroupControl groupControl2;
        public GridControl policiesDataGridView;
        public GridView gridView;
        private ProgressPanel progressPanel;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton3;
        private LabelControl statusLabel;

        public PrimaryContactForm()
        {
            this.actApp = (ActApplication)helper.ActApp;
            this.currentContactName = "";
            this.InitializeComponent();
        }

        private void PrimaryContactForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The lookup engine must be initialized against the Act framework before the
                // worker builds or runs any query.
                this.lookupEngine = new LookupEngine();
                this.lookupEngine.Initialize(this.actApp.ActFramework);
                this.contactList = (ContactList)helper.ActHelper.CurrentContactList;
                this.progressCount = -1;
                // With no list or an empty one there is nothing to process, so the form reports
                // this and closes instead of starting the worker.
                if ((this.contactList != null) && (this.contactList.Count != 0))
                {
                    this.expectedCount = this.contactList.Count;
                    this.backgroundWorker = new BackgroundWorker();
                    this.backgroundWorker.DoWork += new DoWorkEventHandler(this.PrimaryContact_DoWork);
                    this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.PrimaryContact_RunWorkerCompleted);
                    this.StartProcessing();
                }
                else
                {
                    MessageBox.Show(Resources.ID_NO_CONTACTS_SELECTED);
                    base.Close();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        /// <summary>
        /// Each pass locks both groups so the user cannot edit while the worker runs, and the
        /// completed handler unlocks them only when it stops for input.
        /// </summary>
        private void StartProcessing()
        {
            this.progressPanel.Show();
            this.groupControl1.Enabled = false;
            this.groupControl2.Enabled = false;
            this.backgroundWorker.RunWorkerAsync();
        }

        private void PrimaryContact_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Shows progressCount over expectedCount, for example "-1" and "5" for a five-contact
            // list, since this form never changes the count.
            this.statusLabel.Text = string.Format(Resources.ID_PROGRESS_FORMAT, this.progressCount, this.expectedCount);
            object result = e.Result;
            // A null result means the pass neither updated a contact nor ran out of names, and it
            // falls through to the last branch.
            string resultText = (result != null) ? result.ToString() : null;
            // A successful update loops straight into the next pass without user input, so the
            // worker runs again until no names remain.
            if (resultText == Resources.ID_NEW_PRIMARY_CONTACT)
            {
                this.progressPanel.Description = Resources.ID_CONTACT_PRIMARY_CONTACT_UPDATED + this.currentContactName;
                this.StartProcessing();
                return;
            }
            if (resultText == Resources.ID_ALL_CONTACTS_PROCESSED)
            {
                MessageBox.Show(Resources.ID_WIZARD_COMPLETE_TXT, Resources.ID_WIZARD_COMPLETE_CATTION, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                base.Close();
                return;
            }
            // Reached when the lookup did not yield exactly one contact or threw, so the panel is
            // hidden and the groups are enabled for the user.
            this.progressPanel.Description = Resources.ID_ERR_NO_PC_UPDATED;
            this.progressPanel.Hide();
            this.groupControl1.Enabled = true;
            this.groupControl2.Enabled = true;
            this.ShowCustomerDetails();
        }

        private void ShowCustomerDetails()
        {
            try
            {
                // Every field is blanked when customerEntity is null, which happens when no
                // customer details were found.
                this.customerNameEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.Name;
                this.companyNameEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.CompanyName;
                this.firstNameEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.FirstName;
                this.lastNameEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.LastName;
                this.phoneEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.Phone;
                this.altPhoneEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.AltPhone;
                this.faxEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.Fax;
                this.emailEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.Email;
                this.cityEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.BillingAddress.City;
                this.stateEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.BillingAddress.State;
                this.postalCodeEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.BillingAddress.PostalCode;
                this.countryEdit.Text = (this.customerEntity == null) ? null : this.customerEntity.BillingAddress.Country;
                // Rebinds the grid to whatever the last lookup returned, including a null table.
                this.policiesDataGridView.DataSource = this.dataTable;
                if (!this.columnsInitialized)
                {
                    this.columnsInitialized = true;
                    // Hides every generated column once, then ShowFieldColumns turns back on only
                    // the six standard contact fields.
                    foreach (GridColumn column in this.gridView.Columns)
                    {
                        column.Visible = false;
                    }
                    this.ShowFieldColumns(null);
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.ToString());
            }
        }

        private void PrimaryContact_DoWork(object sender, DoWorkEventArgs e)
        {
            // A null or empty name is the signal that every contact has been handled.
            string customerName = this.GetNextCustomerName();
            if (string.IsNullOrEmpty(customerName))
            {
                e.Result = Resources.ID_ALL_CONTACTS_PROCESSED;
            }
            else if (this.PrimaryContact_Update(customerName))
            {
                e.Result = Resources.ID_NEW_PRIMARY_CONTACT;
            }
        }

        /// <summary>
        /// Always shows first name, last name, title, company, department and phone, then any extra
        /// columns named in fieldNames; passing null adds no extras.
        /// </summary>
        private void ShowFieldColumns(List<string> fieldNames)
        {
            MutableEntityManager actContacts = this.actApp.ActFramework.Contacts;
            MutableEntityFieldDescriptor[] mutableEntityFieldDescriptors = actContacts.GetMutableEntityFieldDescriptors();
            this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                where x.FieldID == PropertyID.FirstName
                select x).FirstOrDefault<MutableEntityFieldDescriptor>());
            this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                where x.FieldID == PropertyID.LastName
                select x).FirstOrDefault<MutableEntityFieldDescriptor>());
            this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                where x.FieldID == PropertyID.Title
                select x).FirstOrDefault<MutableEntityFieldDescriptor>());
            this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                where x.FieldID == PropertyID.Company
                select x).FirstOrDefault<MutableEntityFieldDescriptor>());
            this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                where x.FieldID == PropertyID.Department
                select x).FirstOrDefault<MutableEntityFieldDescriptor>());
            this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                where x.FieldID == PropertyID.Phone
                select x).FirstOrDefault<MutableEntityFieldDescriptor>());
            // Each extra name is matched against the descriptors' ColumnName, not their FieldID.
            if (fieldNames != null)
            {
                foreach (string fieldName in fieldNames)
                {
                    this.ShowFieldColumn((from x in mutableEntityFieldDescriptors
                        where x.ColumnName == fieldName
                        select x).FirstOrDefault<MutableEntityFieldDescriptor>());
                }
            }
        }

        private void ShowFieldColumn(MutableEntityFieldDescriptor descriptor)
        {
            // A field missing from the descriptors gives null here and is skipped.
            if (descriptor == null)
            {
                return;
            }
            // Matches the grid column whose FieldName equals the descriptor's ColumnName; if the
            // grid has no such column, nothing changes.
            GridColumn column = this.gridView.Columns.FirstOrDefault<GridColumn>(c => c.FieldName == descriptor.ColumnName);
            if (column != null)
            {
                column.Visible = true;
            }
        }

        private bool PrimaryContact_Update(string customerName)
        {
            try
            {
                string query = this.lookupEngine.GetContactSelectQuery();
                // Single quotes in the name are doubled so it can sit inside a quoted literal
                // between the filter and suffix resources; for example O'Neil becomes O''Neil.
                query = string.Concat(query, Resources.ID_CONTACT_LOOKUP_FILTER, (customerName ?? string.Empty).Replace("'", "''"), Resources.ID_CONTACT_LOOKUP_SUFFIX);
                DataSet result = this.lookupEngine.ExecuteQuery(query);
                this.dataTable = (result == null) ? null : result.Tables[0];
                // Only a single matching row is updated automatically; zero or several rows drop
                // through to the customer-details lookup.
                if (this.dataTable.Rows.Count == 1)
                {
                    // The ContactID column of that row is read as a Guid and used to load the full
                    // contact with an empty sort.
                    Guid guid = this.dataTable.Rows[0].Field<Guid>("ContactID");
                    Act.Framework.Contacts.Contact contact = this.actApp.ActFramework.Contacts.GetContactsByID(new SortCriteria[0], new Guid[] { guid })[0];
                    // Kept so the completed handler can name this contact in the progress
                    // description.
                    this.currentContactName = contact.ToString();
                    ((ActHelper)helper.ActHelper).fd_PrimaryContact.SetValue(contact, true);
                    // Writes the primary-contact value set just above back to the contact; without
                    // this call the change is not saved.
                    contact.Update();
                    return true;
                }
                // Only reached when the lookup did not resolve to one contact, and the method then
                // returns false so the form stops for the user.
                this.customerEntity = QSync.Common.BL.Customers.FindCustomerDetails(customerName);
            }
            catch (Exception exception)
            {
                // Errors are shown and the method returns false, which also stops the run and
                // shows the details screen.
                MessageBox.Show(exception.ToString());
            }
            return false;
        }
    }
}

/*
 * Creates a QuickBooks customer from the current Act contact and links the two records. When the
 * form loads, the name box is filled with candidate names. The Create handler builds one
 * CustomerAdd request from the contact and the field mappings held in QBCore's static members,
 * using MappedValue for every mapped field. It sends the request over a QBFC session and takes the
 * ListID from the reply. It then writes that ListID to the contact and, when the company-link
 * preference is on, to the company and its contacts. Last, it can ask QuickBooks to display the
 * new customer, and it refreshes the Act view.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    /// <summary>
    /// Dialog that sends the current contact to QuickBooks as a new customer and writes the new
    /// ListID, record type and name back to the contact (and, with company linking on, to its
    /// company and all of its contacts). Opened from CreateLink; Cancel returns DialogResult.Cancel,
    /// a created customer returns OK. CreateQBVendor does the same for vendors.
    /// </summary>
    public class CreateQB : Form
    {
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.SimpleButton btn_Create;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Its Text is the customer name sent to QuickBooks. The Load handler fills both its list
        /// and its text.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit cmb_CustomerName;

        public CreateQB()
        {
            InitializeComponent();
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Reads a mapped contact field, or "" when the field is not mapped or cannot be read.
        /// </summary>
        private static string MappedValue(ContactFieldDescriptor field, Contact contact)
        {
            // Any failure while reading becomes "", including the NullReferenceException from an
            // unmapped (null) descriptor. Callers can then test only for "" to skip a field.
            try
            {
                object value = field.GetValue(contact);
                return value == null ? "" : value.ToString();
            }
            catch
            {
                return "";
            }
        }

        public void btn_Create_Click(object sender, EventArgs e)
        {
            // Only an empty name is rejected here. A name made only of spaces still goes to
            // QuickBooks, which decides whether to accept it.
            if (cmb_CustomerName.Text == "")
            {
                MessageBox.Show("Please enter a Customer Name.");
                return;
            }

            Contact contact = QBCore._act.ApplicationState.CurrentContact;
            string customerId = "";
            string status = "";
            try
            {
                QBSessionManager QBSession = new QBSessionManagerClass();
                // The empty first argument is the application ID. The file name passed to
                // BeginSession is also empty, so the session uses the company file open in
                // QuickBooks, in whatever mode it is open in.
                QBSession.OpenConnection("", "QBIntergrator");
                QBSession.BeginSession("", ENOpenMode.omDontCare);

                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(QBSession, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                ICustomerAdd AddQuery = (ICustomerAdd)requestMsgSet.AppendCustomerAddRq();
                AddQuery.Name.SetValue(cmb_CustomerName.Text);

                string companyName = MappedValue(QBCore.MapFD_BillA1, contact);
                if (companyName != "")
                {
                    AddQuery.CompanyName.SetValue(companyName);
                }
                // Each optional element is set only when it has a value, so the request never
                // carries empty elements.
                if (contact.FirstName != null && contact.FirstName != "")
                {
                    AddQuery.FirstName.SetValue(contact.FirstName);
                }
                if (contact.LastName != null && contact.LastName != "")
                {
                    AddQuery.LastName.SetValue(contact.LastName);
                }
                if (contact.FullName != null && contact.FullName != "")
                {
                    AddQuery.Contact.SetValue(contact.FullName);
                }

                // The bill address follows the mapping, as the vendor dialog lays it out.
                string[] lines = new string[] {
                    MappedValue(QBCore.MapFD_BillA1, contact), MappedValue(QBCore.MapFD_BillA2, contact),
                    MappedValue(QBCore.MapFD_BillA3, contact), MappedValue(QBCore.MapFD_BillA4, contact),
                    MappedValue(QBCore.MapFD_BillA5, contact) };
                if (lines[0] != "") AddQuery.BillAddress.Addr1.SetValue(lines[0]);
                if (lines[1] != "") AddQuery.BillAddress.Addr2.SetValue(lines[1]);
                if (lines[2] != "") AddQuery.BillAddress.Addr3.SetValue(lines[2]);
                if (lines[3] != "") AddQuery.BillAddress.Addr4.SetValue(lines[3]);
                if (lines[4] != "") AddQuery.BillAddress.Addr5.SetValue(lines[4]);
                string value = MappedValue(QBCore.MapFD_BillCity, contact);
                if (value != "") AddQuery.BillAddress.City.SetValue(value);
                value = MappedValue(QBCore.MapFD_BillState, contact);
                if (value != "") AddQuery.BillAddress.State.SetValue(value);
                value = MappedValue(QBCore.MapFD_BillZip, contact);
                if (value != "") AddQuery.BillAddress.PostalCode.SetValue(value);
                value = MappedValue(QBCore.MapFD_BillCountry, contact);
                if (value != "") AddQuery.BillAddress.Country.SetValue(value);
                value = MappedValue(QBCore.MapFD_Phone, contact);
                if (value != "") AddQuery.Phone.SetValue(value);
                value = MappedValue(QBCore.MapFD_AltPhone, contact);
                if (value != "") AddQuery.AltPhone.SetValue(value);
                value = MappedValue(QBCore.MapFD_Fax, contact);
                if (value != "") AddQuery.Fax.SetValue(value);
                value = MappedValue(QBCore.MapFD_Email, contact);
                if (value != "") AddQuery.Email.SetValue(value);
                value = MappedValue(QBCore.MapFD_AltContact, contact);
                if (value != "") AddQuery.AltContact.SetValue(value);

                // The session is closed before the reply is read. The code then reads the reply
                // only from responseMsgSet.
                IMsgSetResponse responseMsgSet = QBSession.DoRequests(requestMsgSet);
                QBSession.EndSession();
                QBSession.CloseConnection();

                // The request set holds one request, so its reply is at index 0. A nonzero
                // StatusCode leaves customerId as "", and the StatusMessage from QuickBooks is
                // kept for the error box.
                IResponse response = responseMsgSet.ResponseList.GetAt(0);
                status = response.StatusMessage;
                if (response.StatusCode == 0 && response.Detail != null)
                {
                    customerId = ((ICustomerRet)response.Detail).ListID.GetValue();
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the exchange replaces the QuickBooks status, so the
                // message box shows the exception text instead.
                status = ex.Message;
            }

            // An empty customerId covers both failure paths, an error reply and a thrown
            // exception. In either case nothing in Act is changed.
            if (customerId == "")
            {
                MessageBox.Show("The Customer could not be created in Quickbooks. " + status);
                return;
            }

            // The new customer is linked the way AdvancedLink links a picked one.
            try
            {
                // Each record is updated before and after its field writes, and the company and
                // its contacts follow the same pattern. The record-type and name writes have their
                // own catch blocks, so a failure in one does not skip the other.
                contact.Update();
                QBCore.fd_QBInternalID.SetValue(contact, customerId);
                try { QBCore.QB_RecordType.SetValue(contact, "Customer"); } catch { }
                try { QBCore.QB_CustomerName.SetValue(contact, cmb_CustomerName.Text); } catch { }
                contact.Update();
            }
            catch { }
            try
            {
                // The lookup passes one ID and takes element 0. Any exception in this block, from
                // the lookup onward, is swallowed, and records already written stay as they are.
                if (QBCore.pref_CompanyLink)
                {
                    Guid[] companyIds = new Guid[] { contact.CompanyID };
                    Company company = QBCore._act.ActFramework.Companies.GetCompaniesByID((SortCriteria[])null, companyIds)[0];
                    company.Update();
                    QBCore.fdC_QBInternalID.SetValue(company, customerId);
                    company.Update();
                    ContactList contacts = company.GetContacts((SortCriteria[])null);
                    for (int i = 0; i < contacts.Count; i++)
                    {
                        contacts[i].Update();
                        // The company's contacts get the ListID and record type, but not the
                        // customer name; only the current contact receives QB_CustomerName.
                        QBCore.fd_QBInternalID.SetValue(contacts[i], customerId);
                        try { QBCore.QB_RecordType.SetValue(contacts[i], "Customer"); } catch { }
                        contacts[i].Update();
                    }
                }
            }
            catch { }

            // Linking failures above are silent, so this success prompt appears whenever
            // QuickBooks returned a ListID.
            DialogResult Answer = MessageBox.Show(this, "The Customer has been created. Would you like to open it in Quickbooks?", "Create Customer", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (Answer == DialogResult.Yes)
            {
                try
                {
                    QBSessionManager QBSession = new QBSessionManagerClass();
                    QBSession.OpenConnection("", "QBIntergrator");
                    QBSession.BeginSession("", ENOpenMode.omDontCare);
                    // A second, separate session sends a ListDisplayMod for the new ListID as a
                    // customer, asking QuickBooks to show that record. Any error is ignored.
                    IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(QBSession, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                    IListDisplayMod CustomerListDisplayModRq = (IListDisplayMod)requestMsgSet.AppendListDisplayModRq();
                    CustomerListDisplayModRq.ListID.SetValue(customerId);
                    CustomerListDisplayModRq.ListDisplayModType.SetValue(ENListDisplayModType.ldmtCustomer);
                    QBSession.DoRequests(requestMsgSet);
                    QBSession.EndSession();
                    QBSession.CloseConnection();
                }
                catch { }
            }

            // The view is refreshed after the writes, so it shows the new link.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Pre-fills the customer name with the company (BillA1), else the contact name in the
        /// order pref_CustomerName asks for (0 = "First Last", other = "Last, First").
        /// </summary>
        public void CreateQB_Load(object sender, EventArgs e)
        {
            Contact contact = QBCore._act.ApplicationState.CurrentContact;
            if (contact == null)
                return;
            // With pref_CustomerName = 1, LastName "Smith" and FirstName "Ann", this gives "Smith,
            // Ann". With both names empty it gives ", ", which the trim below reduces to "" and
            // skips.
            string personName = QBCore.pref_CustomerName == 0
                ? contact.FullName
                : string.Format("{0}, {1}", contact.LastName, contact.FirstName);
            if (personName != null && personName.Trim(',', ' ') != "")
            {
                this.cmb_CustomerName.Properties.Items.Add(personName);
                this.cmb_CustomerName.Text = personName;
            }
            // The company is added after the person's name, so it overwrites Text when it is
            // mapped, and both names stay in the drop-down list.
            string companyName = MappedValue(QBCore.MapFD_BillA1, contact);
            if (companyName != "")
            {
                this.cmb_CustomerName.Properties.Items.Add(companyName);
                this.cmb_CustomerName.Text = companyName;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The Load handler is attached here, so the name pre-fill runs when the form is first
        /// shown.
        /// </summary>
        public void InitializeComponent()
        {
            this.btn_Create = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmb_CustomerName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SuspendLayout();
            // 
            // btn_Create
            // 
            this.btn_Create.Location = new System.Drawing.Point(46, 44);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(75, 23);
            this.btn_Create.TabIndex = 0;
            this.btn_Create.Text = "Create";
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(158, 44);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // cmb_CustomerName
            // 
            this.cmb_CustomerName.Location = new System.Drawing.Point(104, 9);
            this.cmb_CustomerName.Name = "cmb_CustomerName";
            this.cmb_CustomerName.Size = new System.Drawing.Size(163, 20);
            this.cmb_CustomerName.TabIndex = 4;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(86, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Customer Name";
            // 
            // CreateQB
            // 
            this.ClientSize = new System.Drawing.Size(279, 79);
            this.Controls.Add(this.cmb_CustomerName);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Create);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CreateQB";
            this.ShowIcon = false;
            this.Text = "Create Customer";
            this.Load += new System.EventHandler(this.CreateQB_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

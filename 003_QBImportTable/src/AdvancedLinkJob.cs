/*
 * Lets the user pick a QuickBooks customer entry and stores its ListID on the current Act contact
 * and that contact's opportunities, and, when a preference is set, on the contact's company and
 * every contact of that company. When the form loads it restores the checkbox from a one-line
 * preference file. It then runs up to three customer-name queries and puts the matches into the
 * single table of dataSet1, which the grid shows. The Search button clears that table and runs one
 * query on the typed text. Each query opens, uses and closes its own QuickBooks connection and
 * session, and linking reads the first selected grid row.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace QBImportTable
{
    public class AdvancedLinkJob : Form
    {
        /// <summary>
        /// The path is worked out again on every read and points to QBSalesPref.txt in the user's
        /// roaming application-data folder. checkBox1_CheckedChanged writes this file and
        /// AdvancedLink_Load reads its first line.
        /// </summary>
        public string LinkPrefPath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QBSalesPref.txt"); } }
        public AdvancedLinkJob()
        {
            // Only builds and wires the controls; the QuickBooks queries run later, in the Load
            // handler.
            InitializeComponent();
        }

        /// <summary>
        /// Runs one customer query for the typed text and refills the grid with the matches that
        /// carry a parent reference.
        /// </summary>
        public void simpleButton1_Click(object sender, EventArgs e)
        {
            // When the text is empty, the method stops here, before any connection is opened, and
            // the grid keeps its rows.
            if (txt_CustomerName.Text == "")
            {
                MessageBox.Show("No active QuickBooks Customers found.");
                return;
            }
            // Rows from earlier searches, including those added on load, are dropped so the grid
            // shows only this search.
            dataSet1.Tables[0].Rows.Clear();
            btn_Search.Text = "Searching...";
            string searchName = txt_CustomerName.Text;

            QBSessionManager sessionManager = new QBSessionManagerClass();
            IResponseList respList;
            try
            {
                // The session is ended and the connection closed in this same block, right after
                // DoRequests, so the response list below is read after the session is gone.
                sessionManager.OpenConnection("", "");
                sessionManager.BeginSession("", ENOpenMode.omDontCare);
                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                // roeContinue asks QuickBooks to go on with the message set after a failed request
                // instead of stopping it.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                ICustomerQuery customerQuery = requestMsgSet.AppendCustomerQueryRq();
                customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(searchName);
                // mcContains matches the text anywhere in the customer name, so "SMITH" also finds
                // "GOLDSMITH HOMES".
                customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                // When the box is checked, the query includes inactive customers as well (asAll)
                // and adds owner ID "0" to OwnerIDList. When it is unchecked, neither setting is
                // sent.
                if(checkBox1.Checked == true)
                {
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                    customerQuery.OwnerIDList.Add("0");
                }
                IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);
                respList = responseMsgSet.ResponseList;
                sessionManager.EndSession();
                sessionManager.CloseConnection();
            }
            catch (Exception ex)
            {
                // A connection, session or request that fails is ended and closed as far as it got,
                // and its reason is shown.
                QBCore.EndQBSessionQuietly(sessionManager);
                MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btn_Search.Text = "&Search";
                return;
            }

            // Only responses that carry a Detail and whose type value is 1015 are read as customer
            // lists; all others are passed over without a message.
            for (int i = 0; i < respList.Count; i++)
            {
                IResponse resp = respList.GetAt(i);
                if (resp.Detail != null && resp.Type.GetValue() == 1015)
                {
                    ICustomerRetList customerList;
                    customerList = (ICustomerRetList)resp.Detail;
                    for (int j = 0; j < customerList.Count; j++)
                    {
                        // A failure on one customer skips just that customer. This includes the
                        // exception the QBID primary key raises when the ListID is already in the
                        // table.
                        try
                        {
                            ICustomerRet returnCustomer = customerList.GetAt(j);
                            string OwnerID = "";
                            string customerName = "";
                            // Name and company name are read in separate tries, so an unset field
                            // leaves an empty string instead of dropping the row. The company name
                            // goes into OwnerID and then into the CompanyName column.
                            try
                            {
                                customerName = returnCustomer.Name.GetValue();
                            }
                            catch { }
                            try
                            {
                                OwnerID = returnCustomer.CompanyName.GetValue();
                            }
                            catch { }
                            try
                            {
                                // A customer with no parent reference, or with an empty parent
                                // ListID, is skipped, so only entries under another customer reach
                                // the grid. If reading the parent reference throws, the entry is
                                // kept.
                                bool RegularJob = (returnCustomer.ParentRef == null || returnCustomer.ParentRef.ListID.GetValue() == "");
                                if (RegularJob == true)
                                    continue;
                            }
                            catch { }
                            dataSet1.Tables[0].Rows.Add(new object[] { returnCustomer.ListID.GetValue(), customerName, OwnerID });
                        }
                        catch { }
                    }
                }
            }
            // The & makes S the button's access key again.
            btn_Search.Text = "&Search";
        }

        /// <summary>
        /// Fills the grid when the form loads. It restores the checkbox, then searches by the
        /// current contact's company, full name and reversed name, in that order, each only when
        /// its term has at least two characters. Rows from all three queries pile up without
        /// clearing, and the QBID primary key keeps a customer found twice to one row.
        /// </summary>
        public void AdvancedLink_Load(object sender, EventArgs e)
        {
            string QBName;
            string QBOwnerID;
            string contactName;
            string reversedName;
            QBSessionManager sessionManager;
            IMsgSetRequest requestMsgSet;
            ICustomerQuery customerQuery;
            IMsgSetResponse responseMsgSet;
            IResponseList respList;
            int i;

            try
            {
                StreamReader infile = new StreamReader(LinkPrefPath);
                try
                {
                    // The written value is "True" or "False", which the case-sensitive Replace
                    // leaves alone, so it converts as is. A lowercase "true" turns into "", fails
                    // to convert, and the box keeps its design-time state. An empty file gives a
                    // null line, which throws and is ignored. Setting Checked raises
                    // CheckedChanged, which rewrites this same file while the reader is still
                    // open; any failure there is caught.
                    checkBox1.Checked = Convert.ToBoolean(infile.ReadLine().Replace("true", ""));
                }
                catch { }
                infile.Close();
            }
            catch { }

            contactName = "";
            try
            {
                // Each contact value is read in its own try. With no current contact both stay
                // empty, and every query below is skipped by its length check.
                contactName = QBCore._act.ApplicationState.CurrentContact.FullName.ToUpper();
            }
            catch { }
            QBOwnerID = "";
            try
            {
                QBOwnerID = QBCore._act.ApplicationState.CurrentContact.Company.ToUpper();
            }
            catch { }
            reversedName = "";
            try
            {
                string firstName = "";
                string lastName = "";
                // Example: "SMITH, JOHN" has its comma at 5, so lastName is "SMITH" and firstName
                // is ", JOHN" with the comma and spaces removed, giving "JOHN SMITH". Spaces
                // inside parts are removed too: "VAN DYKE, MARY ANN" becomes "MARYANN VANDYKE".
                int commaPos = contactName.IndexOf(',');
                if (commaPos > 0)
                {
                    lastName = contactName.Substring(0, commaPos);
                    lastName = lastName.Replace(",", "").Replace(" ", "");
                    firstName = contactName.Substring(commaPos, contactName.Length - commaPos);
                    firstName = firstName.Replace(",", "").Replace(" ", "");
                }
                // With no comma, or a comma at index 0, both parts stay empty and the result is a
                // single space, which the length check rejects.
                reversedName = firstName + " " + lastName;
            }
            catch { }

            // This query uses the contact's company name, and its filter keeps only entries with a
            // parent reference, the same as the Search button.
            if (QBOwnerID.Length >= 2)
            {
                sessionManager = new QBSessionManagerClass();
                try
                {
                    sessionManager.OpenConnection("", "");
                    sessionManager.BeginSession("", ENOpenMode.omDontCare);
                    requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                    customerQuery = requestMsgSet.AppendCustomerQueryRq();
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(QBOwnerID);
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                    if (checkBox1.Checked == true)
                    {
                        customerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        customerQuery.OwnerIDList.Add("0");
                    }
                    responseMsgSet = sessionManager.DoRequests(requestMsgSet);
                    respList = responseMsgSet.ResponseList;
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
                catch (Exception ex)
                {
                    // A connection, session or request that fails is ended and closed as far as it got,
                    // and its reason is shown once: the lookups after it are not tried.
                    QBCore.EndQBSessionQuietly(sessionManager);
                    MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                for (i = 0; i < respList.Count; i++)
                {
                    IResponse resp = respList.GetAt(i);
                    if (resp.Detail != null && resp.Type.GetValue() == 1015)
                    {
                        ICustomerRetList customerList;
                        customerList = (ICustomerRetList)resp.Detail;
                        for (int j = 0; j < customerList.Count; j++)
                        {
                            try
                            {
                                ICustomerRet returnCustomer = customerList.GetAt(j);
                                string OwnerID = "";
                                QBName = "";
                                try
                                {
                                    QBName = returnCustomer.Name.GetValue();
                                }
                                catch { }
                                try
                                {
                                    OwnerID = returnCustomer.CompanyName.GetValue();
                                }
                                catch { }
                                try
                                {
                                    bool RegularJob = (returnCustomer.ParentRef == null || returnCustomer.ParentRef.ListID.GetValue() == "");
                                    if (RegularJob == true)
                                        continue;
                                }
                                catch { }
                                dataSet1.Tables[0].Rows.Add(new object[] { returnCustomer.ListID.GetValue(), QBName, OwnerID });
                            }
                            catch { }
                        }
                    }
                }
            }

            // This query uses the uppercased full name as the contact holds it, for example
            // "SMITH, JOHN", with the same contains match.
            if (contactName.Length >= 2)
            {
                sessionManager = new QBSessionManagerClass();
                try
                {
                    sessionManager.OpenConnection("", "");
                    sessionManager.BeginSession("", ENOpenMode.omDontCare);
                    requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                    customerQuery = requestMsgSet.AppendCustomerQueryRq();
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(contactName);
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                    if (checkBox1.Checked == true)
                    {
                        customerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        customerQuery.OwnerIDList.Add("0");
                    }
                    responseMsgSet = sessionManager.DoRequests(requestMsgSet);
                    respList = responseMsgSet.ResponseList;
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
                catch (Exception ex)
                {
                    QBCore.EndQBSessionQuietly(sessionManager);
                    MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                for (i = 0; i < respList.Count; i++)
                {
                    IResponse resp = respList.GetAt(i);
                    if (resp.Detail != null && resp.Type.GetValue() == 1015)
                    {
                        ICustomerRetList customerList;
                        customerList = (ICustomerRetList)resp.Detail;
                        for (int j = 0; j < customerList.Count; j++)
                        {
                            try
                            {
                                ICustomerRet returnCustomer = customerList.GetAt(j);
                                string OwnerID = "";
                                QBName = "";
                                try
                                {
                                    QBName = returnCustomer.Name.GetValue();
                                }
                                catch { }
                                try
                                {
                                    OwnerID = returnCustomer.CompanyName.GetValue();
                                }
                                catch { }
                                try
                                {
                                    // This test differs from the company query. An entry is
                                    // skipped when its parent ListID, turned into a string, is not
                                    // empty. When ParentRef is null, the exception is swallowed
                                    // and the entry is added.
                                    bool IsJob = (returnCustomer.ParentRef.ListID.ToString() != "");
                                    if (IsJob == true)
                                        continue;
                                }
                                catch { }
                                dataSet1.Tables[0].Rows.Add(new object[] { returnCustomer.ListID.GetValue(), QBName, OwnerID });
                            }
                            catch { }
                        }
                    }
                }
            }

            // This query uses the reversed name, for example "JOHN SMITH", and filters entries the
            // same way as the full-name query.
            if (reversedName.Length >= 2)
            {
                sessionManager = new QBSessionManagerClass();
                try
                {
                    sessionManager.OpenConnection("", "");
                    sessionManager.BeginSession("", ENOpenMode.omDontCare);
                    requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                    customerQuery = requestMsgSet.AppendCustomerQueryRq();
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(reversedName);
                    customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                    if (checkBox1.Checked == true)
                    {
                        customerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        customerQuery.OwnerIDList.Add("0");
                    }
                    responseMsgSet = sessionManager.DoRequests(requestMsgSet);
                    respList = responseMsgSet.ResponseList;
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
                catch (Exception ex)
                {
                    QBCore.EndQBSessionQuietly(sessionManager);
                    MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                for (i = 0; i < respList.Count; i++)
                {
                    IResponse resp = respList.GetAt(i);
                    if (resp.Detail != null && resp.Type.GetValue() == 1015)
                    {
                        ICustomerRetList customerList;
                        customerList = (ICustomerRetList)resp.Detail;
                        for (int j = 0; j < customerList.Count; j++)
                        {
                            try
                            {
                                ICustomerRet returnCustomer = customerList.GetAt(j);
                                string OwnerID = "";
                                QBName = "";
                                try
                                {
                                    QBName = returnCustomer.Name.GetValue();
                                }
                                catch { }
                                try
                                {
                                    OwnerID = returnCustomer.CompanyName.GetValue();
                                }
                                catch { }
                                try
                                {
                                    bool IsJob = (returnCustomer.ParentRef.ListID.ToString() != "");
                                    if (IsJob == true)
                                        continue;
                                }
                                catch { }
                                dataSet1.Tables[0].Rows.Add(new object[] { returnCustomer.ListID.GetValue(), QBName, OwnerID });
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the form without writing anything.
        /// </summary>
        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A double-click links the selected row exactly as the Link button does; btn_Link_Click
        /// does not use the sender.
        /// </summary>
        public void gridControl1_DoubleClick(object sender, EventArgs e)
        {
            btn_Link_Click(sender, e);
        }

        /// <summary>
        /// Writes the chosen ListID first to the current contact and its opportunities. It then
        /// writes it to either the company's contacts or the current contact again, each with its
        /// opportunities, and finally refreshes the view and closes the form.
        /// </summary>
        public void btn_Link_Click(object sender, EventArgs e)
        {
            int[] SelectedRows;
            string QBID;
            // With nothing selected, the user is told and nothing is written.
            if (gridView1.SelectedRowsCount <= 0)
            {
                MessageBox.Show("Please select a QuickBooks Customer to link.");
                return;
            }
            else
            {
                SelectedRows = new int[gridView1.SelectedRowsCount];
                SelectedRows = gridView1.GetSelectedRows();
            }
            // Only the first selected row is used. Its QBID cell holds the customer ListID;
            // colQBID is the one column not made visible.
            QBID = gridView1.GetRowCellValue(SelectedRows[0], "QBID").ToString();
            try
            {
                try
                {
                    // Update is called both before and after SetValue, and an exception from any
                    // of these three calls goes to the catch below.
                    QBCore._act.ApplicationState.CurrentContact.Update();
                    QBCore.fd_QBInternalID.SetValue(QBCore._act.ApplicationState.CurrentContact, QBID);
                    QBCore._act.ApplicationState.CurrentContact.Update();
                    try
                    {
                        // Every opportunity of the contact gets the same value in its fdO_QBID
                        // field. A failure here is ignored, so the contact step still counts as
                        // linked.
                        Act.Framework.Opportunities.OpportunityList ol = QBCore._act.ActFramework.Opportunities.GetOpportunitiesByContacts(QBCore._act.ActFramework.Contacts.GetContactAsContactList(QBCore._act.ApplicationState.CurrentContact), null, null);
                        for (int i = 0; i < ol.Count; i++)
                        {
                            ol[i].Fields[QBCore.fdO_QBID, true] = QBID;
                            ol[i].Update();
                        }
                    }
                    catch { }
                }
                catch
                {
                    // A contact that cannot be saved with the ID is not linked, and nothing else
                    // is written.
                    MessageBox.Show("Customer not linked.");
                    return;
                }
                try
                {
                    Act.Framework.Contacts.ContactList LinkContacts;
                    // With pref_CompanyLink set, the ID also goes on the contact's company and
                    // then on every contact of that company. Otherwise the list holds only the
                    // current contact, which is written a second time.
                    if (QBCore.pref_CompanyLink == true)
                    {
                        Guid[] CompanyID;
                        // CompanyID is turned into a string and parsed back as a Guid. If that
                        // step or the company lookup throws, the outer catch skips the whole
                        // company and contact pass.
                        CompanyID = new Guid[] { new Guid(Convert.ToString(QBCore._act.ApplicationState.CurrentContact.CompanyID)) };
                        Act.Framework.Companies.Company companies = (Act.Framework.Companies.Company)QBCore._act.ActFramework.Companies.GetCompaniesByID(null, CompanyID)[0];
                        companies.Update();
                        QBCore.fdC_QBInternalID.SetValue(companies, QBID);
                        companies.Update();
                        LinkContacts = (Act.Framework.Contacts.ContactList)companies.GetContacts(null);
                    }
                    else
                        LinkContacts = (Act.Framework.Contacts.ContactList)QBCore._act.ActFramework.Contacts.GetContactAsContactList(QBCore._act.ApplicationState.CurrentContact);
                    // A failure while saving contact j ends the loop, so the contacts after it are
                    // left unchanged. A failure on its opportunities is caught for that contact
                    // alone, and the loop goes on.
                    for (int j = 0; j < LinkContacts.Count; j++)
                    {
                        LinkContacts[j].Update();
                        QBCore.fd_QBInternalID.SetValue(LinkContacts[j], QBID);
                        LinkContacts[j].Update();
                        try
                        {
                            Act.Framework.Opportunities.OpportunityList ol = QBCore._act.ActFramework.Opportunities.GetOpportunitiesByContacts(QBCore._act.ActFramework.Contacts.GetContactAsContactList(LinkContacts[j]), null, null);
                            for (int PriOppNum = 0; PriOppNum < ol.Count; PriOppNum++)
                            {
                                ol[PriOppNum].Fields[QBCore.fdO_QBID, true] = QBID;
                                ol[PriOppNum].Update();
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            catch { }
            // This message is shown even when the company and contact step above failed, because
            // its failures are caught.
            MessageBox.Show("Opportunities updated.");
            // RefreshView receives the current view's ToString() value before the form closes.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());
            this.Close();
        }

        /// <summary>
        /// Writes "True" or "False" over the preference file on each toggle, including the toggle
        /// AdvancedLink_Load makes while restoring it. Any write failure is ignored.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter(LinkPrefPath, false);
                streamWriter.WriteLine(checkBox1.Checked.ToString());
                streamWriter.Close();
            }
            catch { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and binds gridControl1 to table "MyTable" of dataSet1. That table
        /// has a non-null QBID primary key plus CustomerName and CompanyName columns. It wires
        /// Search, Link, Cancel, the grid double-click, the checkbox toggle and Load to the
        /// handlers above.
        /// </summary>
        public void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colQBID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCustomerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCompanyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Search = new DevExpress.XtraEditors.SimpleButton();
            this.txt_CustomerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.DataMember = "MyTable";
            this.gridControl1.DataSource = this.dataSet1;
            this.gridControl1.Location = new System.Drawing.Point(12, 61);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(367, 106);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "MyDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3});
            this.dataTable1.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "QBID"}, true)});
            this.dataTable1.PrimaryKey = new System.Data.DataColumn[] {
        this.dataColumn1};
            this.dataTable1.TableName = "MyTable";
            // 
            // dataColumn1
            // 
            this.dataColumn1.AllowDBNull = false;
            this.dataColumn1.ColumnName = "QBID";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "CustomerName";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "CompanyName";
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colQBID,
            this.colCustomerName,
            this.colCompanyName});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // colQBID
            // 
            this.colQBID.FieldName = "QBID";
            this.colQBID.Name = "colQBID";
            // 
            // colCustomerName
            // 
            this.colCustomerName.FieldName = "CustomerName";
            this.colCustomerName.Name = "colCustomerName";
            this.colCustomerName.Visible = true;
            this.colCustomerName.VisibleIndex = 0;
            // 
            // colCompanyName
            // 
            this.colCompanyName.FieldName = "CompanyName";
            this.colCompanyName.Name = "colCompanyName";
            this.colCompanyName.Visible = true;
            this.colCompanyName.VisibleIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Search);
            this.groupBox1.Controls.Add(this.txt_CustomerName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(367, 43);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search";
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(278, 10);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(75, 23);
            this.btn_Search.TabIndex = 2;
            this.btn_Search.Text = "&Search";
            this.btn_Search.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // txt_CustomerName
            // 
            this.txt_CustomerName.Location = new System.Drawing.Point(112, 13);
            this.txt_CustomerName.Name = "txt_CustomerName";
            this.txt_CustomerName.Size = new System.Drawing.Size(150, 20);
            this.txt_CustomerName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Customer Name: ";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(290, 173);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Link
            // 
            this.btn_Link.Location = new System.Drawing.Point(199, 173);
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(75, 23);
            this.btn_Link.TabIndex = 4;
            this.btn_Link.Text = "&Link";
            this.btn_Link.Click += new System.EventHandler(this.btn_Link_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(12, 178);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(102, 17);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "Advanced Link";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // AdvancedLinkJob
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 208);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.btn_Link);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gridControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvancedLinkJob";
            this.ShowIcon = false;
            this.Text = "QuickBooks - Advanced Sales Opportunity Link";
            this.Load += new System.EventHandler(this.AdvancedLink_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public IContainer components;
        public DevExpress.XtraGrid.GridControl gridControl1;
        public DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        /// <summary>
        /// Its only table, dataTable1, is the Tables[0] that the search and load methods clear and
        /// fill.
        /// </summary>
        public System.Data.DataSet dataSet1;
        public System.Data.DataTable dataTable1;
        public System.Data.DataColumn dataColumn1;
        public System.Data.DataColumn dataColumn2;
        public System.Data.DataColumn dataColumn3;
        public DevExpress.XtraGrid.Columns.GridColumn colQBID;
        public DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        public DevExpress.XtraGrid.Columns.GridColumn colCompanyName;
        public System.Windows.Forms.GroupBox groupBox1;
        public DevExpress.XtraEditors.SimpleButton btn_Search;
        public System.Windows.Forms.TextBox txt_CustomerName;
        public System.Windows.Forms.Label label1;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public DevExpress.XtraEditors.SimpleButton btn_Link;
        /// <summary>
        /// Its state is saved to LinkPrefPath and decides whether the queries also ask for inactive
        /// customers.
        /// </summary>
        private CheckBox checkBox1;
    }
}

/*
 * Lets the user pick a QuickBooks customer in a dialog and writes its identifiers into the current
 * Act contact, that contact's opportunities and, optionally, its company and the company's other
 * contacts. On load the form restores a saved checkbox setting. It then runs up to three
 * contains-match customer queries (company text, full name, rebuilt "Last, First" name), each in
 * its own QuickBooks session, and adds the hits to one DataTable shown in a DevExpress grid. The
 * Search button clears that table and runs one query on the typed text. The table keys on its QBID
 * column, so a customer found by more than one query is listed once. Linking reads the first
 * selected row back by column name, so the grid's hidden QBID and parent_id columns must stay
 * bound.
 */
using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;
using Act.Framework.Opportunities;
using System.Data;
using System.IO;

namespace QBImportTable
{
#region CLASS: AdvancedLink
    /// <summary>
    /// The dialog holds the search results in dataTable1, and its controls are created in
    /// InitializeComponent. The Load, Search, Link and checkbox handlers all work on that table and
    /// on the shared QBCore state.
    /// </summary>
    public class AdvancedLink : Form
    {
        /// <summary>
        /// Path of the per-user preferences file in the roaming application data folder. It is
        /// rebuilt on every get, so the load step and the checkbox handler always point at the same
        /// file.
        /// </summary>
        public string LinkPrefPath
        {
            get
            {
                return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "CalviVex_LinkPreferences.txt");

            }
        }

    #region FIELDS
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.CheckBox chk_RememberOptions;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.GridControl gridControl1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView gridView1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataSet dataSet1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataTable dataTable1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataColumn dataColumn1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataColumn dataColumn2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataColumn dataColumn3;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Windows.Forms.GroupBox groupBox1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton btn_Search;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Windows.Forms.TextBox txt_CustomerName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Windows.Forms.Label label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraEditors.SimpleButton btn_Link;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataColumn dataColumn4;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.Data.DataColumn dataColumn5;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn colQBID;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn colCustomerName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn colCompanyName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn colParentID;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        public DevExpress.XtraGrid.Columns.GridColumn colType;
        #endregion

    #region CONSTRUCTORS
        /// <summary>
        /// Only builds and wires the controls. No QuickBooks or Act call happens until the Load
        /// event that InitializeComponent hooks up.
        /// </summary>
        public AdvancedLink()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion

    #region METHODS
        /// <summary>
        /// Runs one contains-match customer query on the typed text and replaces whatever the grid
        /// held, including the rows added at load time. Leading or trailing spaces in the text are
        /// sent as typed.
        /// </summary>
        public void simpleButton1_Click(object sender, System.EventArgs e)
        {
            // An empty box is refused before any session is opened. Because Search is the form's
            // AcceptButton, pressing Enter lands here too.
            if (txt_CustomerName.Text == "")
            {
                MessageBox.Show("Please enter a customer name to search for.");
                return;
            }

            // Clearing first means this search shows only its own hits. The load-time searches, by
            // contrast, add to the table without clearing it.
            dataSet1.Tables[0].Rows.Clear();

            // The caption is put back both on the error path and after all rows are added.
            btn_Search.Text = "Searching...";

            string tempCustomerName = txt_CustomerName.Text;

            // Create the session manager
            QBSessionManager sessionManager = new QBSessionManagerClass();
            // Assigned only inside the try. Every way out of the try without a value goes through
            // the catch, which returns, so the loop below always has a list to read.
            IResponseList responseList;

            try
            {
                // OpenConnection takes an application ID (empty here) and the application name
                // QuickBooks shows to the user. BeginSession with an empty path uses the company
                // file already open, and omDontCare accepts whichever open mode it is in.
                sessionManager.OpenConnection("", "CalviVex & Technology");

                sessionManager.BeginSession("", ENOpenMode.omDontCare);

                // Create the message set request object to hold our request
                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                // With roeContinue, an error in one request does not stop the rest of the set. The
                // set built here holds a single customer query.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                #region Create CustomerQuery

                ICustomerQuery CustomerQuery = requestMsgSet.AppendCustomerQueryRq();

                // When the checkbox is set, the query asks for customers of every active status
                // and adds owner ID "0" to the request. Otherwise neither value is set and the
                // query's defaults apply.
                if (chk_RememberOptions.Checked)
                {
                    CustomerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                    CustomerQuery.OwnerIDList.Add("0");
                }

                // A contains match on the customer name: for example, "Smith" matches both "Smith,
                // John" and "Jones & Smith".
                CustomerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(tempCustomerName);
                CustomerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

                #endregion

                // Submit the request and get a response from QuickBooks
                IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);

                // The response list is kept and read after EndSession and CloseConnection have
                // run.
                responseList = responseMsgSet.ResponseList;

                // The session is ended before the connection is closed, the same order used in
                // every search in this class.
                sessionManager.EndSession();

                // CloseConnection will shut down QuickBooks if it was instructed to start within BeginSession above.
                sessionManager.CloseConnection();
            }
            catch (Exception ex)
            {
                // A connection, session or request that fails is ended and closed as far as it got,
                // and its reason is shown.
                QBCore.EndQBSessionQuietly(sessionManager);
                MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                btn_Search.Text = "Search";
                return;
            }

            // Walks every response, but only one that has a detail object and a type value of 1015
            // is cast to a customer list. Any other response is passed over.
            for (int i = 0; i <= responseList.Count - 1; i++)
            {
                IResponse response = (IResponse)responseList.GetAt(i);

                if (response.Detail != null && response.Type.GetValue() == 1015)
                {
                    ICustomerRetList customer_ret_list = (ICustomerRetList)response.Detail;

                    // Each customer is handled inside its own try. A record whose ListID cannot be
                    // read is dropped, and so is one whose ListID is already in the table, because
                    // the unique QBID constraint throws. The remaining records still load.
                    for (int k = 0; k <= customer_ret_list.Count - 1; k++)
                    {
                        try
                        {
                            ICustomerRet customer_ret = (ICustomerRet)customer_ret_list.GetAt(k);

                            // These defaults stand for fields missing on the record. Reading an
                            // absent element throws, and the empty catch keeps the default.
                            string qb_name = "";
                            string qb_company = "";
                            string qb_type = "Customer";
                            string qb_parent_id = "";

                            try
                            {
                                qb_name = customer_ret.Name.GetValue();
                            }
                            catch { }

                            try
                            {
                                qb_company = customer_ret.CompanyName.GetValue();
                            }
                            catch { }

                            try
                            {
                                // A non-empty parent ListID marks a sub-customer and supplies the
                                // parent ID. A top-level customer's read throws or returns empty,
                                // so the row keeps type "Customer" and an empty parent ID.
                                if (customer_ret.ParentRef.ListID.GetValue() != "")
                                {
                                    qb_type = "Sub-Customer";
                                    qb_parent_id = customer_ret.ParentRef.ListID.GetValue();
                                }
                            }
                            catch { }

                            // Values must follow the table's column order: QBID, customer_name,
                            // company_name, parent_id, type. btn_Link_Click reads them back by
                            // these names.
                            dataTable1.Rows.Add(new object[]{
                        customer_ret.ListID.GetValue(), 
                        qb_name,
                        qb_company,
                        qb_parent_id,
                        qb_type});
                        }
                        catch
                        {
                            // Do Nothing
                        }
                    }
                }
            }

            btn_Search.Text = "Search";
        }

        /// <summary>
        /// Restores the checkbox from the preferences file and derives three search strings from
        /// the current Act contact. It then runs a query for each string of two or more characters,
        /// in this order: company, full name, "Last, First". Every result goes into the same table,
        /// and each query uses the restored checkbox setting because it is read first.
        /// </summary>
        public void AdvancedLink_Load(object sender, System.EventArgs e)
        {
            // CHECK LINK PREFERENCES
            try
            {
                // A missing or unreadable file throws here. The outer catch then leaves the
                // checkbox unchecked, as the designer creates it.
                StreamReader varreader = new StreamReader(LinkPrefPath);

                try
                {
                    // The first line is parsed as a boolean after any "<LinkExisting>" tag is
                    // removed. The change handler writes only "True" or "False", which parse
                    // directly. A null first line from an empty file, or any other text, throws
                    // and is ignored.
                    bool out_BOOL = Convert.ToBoolean(varreader.ReadLine().Replace("<LinkExisting>", ""));

                    if (out_BOOL)
                    {
                        chk_RememberOptions.Checked = true;
                    }
                    else
                    {
                        chk_RememberOptions.Checked = false;
                    }

                }
                catch { }

                varreader.Close();
            }
            catch { }

            // Parse the contact name
            string tempCon = "";

            try
            {
                // Upper-cased before parsing. If there is no current contact, the read throws, the
                // string stays empty, and the matching search is skipped.
                tempCon = QBCore._act.ApplicationState.CurrentContact.FullName.ToUpper();
            }
            catch { }

            string tempComp = "";

            try
            {
                // The contact's company text is used as a customer-name filter. An empty or
                // one-letter value skips the company search.
                tempComp = QBCore._act.ApplicationState.CurrentContact.Company.ToUpper();
            }
            catch { }

            // Stays empty if building it throws, which also skips the third search.
            string tempNewCustomerName = "";
            try
            {
                string firstname = "";
                string lastname = "";
                // Worked example: "SMITH, JOHN" has its comma at index 5. The part before it is
                // "SMITH". The part from the comma on is ", JOHN", and stripping commas and spaces
                // leaves "JOHN". The result is "SMITH, JOHN". Spaces inside a part are removed
                // too, so "VAN DYKE, MARY" becomes "VANDYKE, MARY".
                int commaIndex = tempCon.IndexOf(',');

                // A comma at index 0, or no comma at all, falls to the else branch. That branch
                // rebuilds the name from the contact's separate last and first name fields without
                // upper-casing: for example, first "John" and last "Smith" give "Smith, John".
                if (commaIndex > 0)
                {
                    lastname = tempCon.Substring(0, commaIndex);
                    lastname = lastname.Replace(",", "").Replace(" ", "");
                    firstname = tempCon.Substring(commaIndex, tempCon.Length - commaIndex);
                    firstname = firstname.Replace(",", "").Replace(" ", "");
                    // Placeholder {1} is the last name and {0} the first, so the output always
                    // puts the last name first.
                    tempNewCustomerName = string.Format("{1}, {0}", firstname, lastname);
                }
                else
                {
                    tempNewCustomerName = string.Format("{0}, {1}", QBCore._act.ApplicationState.CurrentContact.LastName, QBCore._act.ApplicationState.CurrentContact.FirstName);
                }
            }
            catch { }

            #region Programming Flow

            // COMPANY SEARCH
            if (tempComp.Length >= 2)
            {
                // Create the session manager
                QBSessionManager sessionManager = new QBSessionManagerClass();
                // The company search gets its own session manager and response list, and the
                // full-name and "Last, First" searches repeat this block with their own. No
                // session is shared between the three.
                IResponseList responseList;

                try
                {
                    sessionManager.OpenConnection("", "CalviVex & Technology");

                    sessionManager.BeginSession("", ENOpenMode.omDontCare);

                    // Create the message set request object to hold our request
                    IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                    ICustomerQuery CustomerQuery = requestMsgSet.AppendCustomerQueryRq();
                    // The contact's company text is matched against QuickBooks customer names,
                    // with the same contains match as the typed search.
                    CustomerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(tempComp);
                    CustomerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

                    // Applying the checkbox options after the name filter makes no difference. The
                    // full request is sent only at DoRequests.
                    if (chk_RememberOptions.Checked)
                    {
                        CustomerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        CustomerQuery.OwnerIDList.Add("0");
                    }

                    // Submit the request and get a response from QuickBooks
                    IMsgSetResponse responseMsgSet = sessionManager.DoRequests(requestMsgSet);

                    responseList = responseMsgSet.ResponseList;

                    sessionManager.EndSession();

                    // CloseConnection will shut down QuickBooks if it was instructed to start within BeginSession above.
                    sessionManager.CloseConnection();
                }
                catch (Exception ex)
                {
                    // A connection, session or request that fails is ended and closed as far as it got,
                    // and its reason is shown once: the searches after it are not tried.
                    QBCore.EndQBSessionQuietly(sessionManager);
                    MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Rows are added without clearing. A customer also returned by a later search is
                // rejected there by the QBID key, so it keeps the row from the first search that
                // found it.
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    IResponse response = (IResponse)responseList.GetAt(i);

                    if (response.Detail != null && response.Type.GetValue() == 1015)
                    {
                        ICustomerRetList customer_ret_list = (ICustomerRetList)response.Detail;

                        for (int k = 0; k <= customer_ret_list.Count - 1; k++)
                        {
                            try
                            {
                                ICustomerRet customer_ret = (ICustomerRet)customer_ret_list.GetAt(k);

                                string qb_name = "";
                                string qb_company = "";
                                string qb_type = "Customer";
                                string qb_parent_id = "";


                                try
                                {
                                    qb_name = customer_ret.Name.GetValue();
                                }
                                catch { }

                                try
                                {
                                    qb_company = customer_ret.CompanyName.GetValue();
                                }
                                catch { }


                                try
                                {
                                    if (customer_ret.ParentRef.ListID.GetValue() != "")
                                    {
                                        qb_type = "Sub-Customer";
                                        qb_parent_id = customer_ret.ParentRef.ListID.GetValue();
                                    }
                                }
                                catch { }


                                dataTable1.Rows.Add(new object[]{
                            customer_ret.ListID.GetValue(), 
                            qb_name,
                            qb_company,
                            qb_parent_id,
                            qb_type});
                            }
                            catch
                            {
                                // Do Nothing
                            }
                        }
                    }
                }
            }


            // CONTACT SEARCH
            if (tempCon.Length >= 2)
            {
                // Create the session manager
                QBSessionManager sessionManager1 = new QBSessionManagerClass();
                // The second search, on the upper-cased full name. It runs only if the company
                // search succeeded or was skipped.
                IResponseList responseList1;

                try
                {
                    sessionManager1.OpenConnection("", "CalviVex & Technology");

                    sessionManager1.BeginSession("", ENOpenMode.omDontCare);

                    // Create the message set request object to hold our request
                    IMsgSetRequest requestMsgSet1 = QBCore.NewQBMsgSetRequest(sessionManager1, 6);
                    requestMsgSet1.Attributes.OnError = ENRqOnError.roeContinue;

                    ICustomerQuery CustomerQuery1 = requestMsgSet1.AppendCustomerQueryRq();
                    // The raw full name is used here, not the rebuilt "Last, First" form, so it
                    // matches only customer names that contain that text as written on the
                    // contact.
                    CustomerQuery1.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(tempCon);
                    CustomerQuery1.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

                    if (chk_RememberOptions.Checked)
                    {
                        CustomerQuery1.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        CustomerQuery1.OwnerIDList.Add("0");
                    }

                    // Submit the request and get a response from QuickBooks
                    IMsgSetResponse responseMsgSet1 = sessionManager1.DoRequests(requestMsgSet1);

                    responseList1 = responseMsgSet1.ResponseList;

                    sessionManager1.EndSession();

                    // CloseConnection will shut down QuickBooks if it was instructed to start within BeginSession above.
                    sessionManager1.CloseConnection();
                }
                catch (Exception ex)
                {
                    // Same cleanup as the other searches. Returning here also skips the name
                    // search and the focus call at the end of the method.
                    QBCore.EndQBSessionQuietly(sessionManager1);
                    MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Same row-building steps as in the company search. Any row already present under
                // the same QBID is skipped.
                for (int i = 0; i <= responseList1.Count - 1; i++)
                {
                    IResponse response = (IResponse)responseList1.GetAt(i);

                    if (response.Detail != null && response.Type.GetValue() == 1015)
                    {
                        ICustomerRetList customer_ret_list = (ICustomerRetList)response.Detail;
                        for (int k = 0; k <= customer_ret_list.Count - 1; k++)
                        {
                            try
                            {
                                ICustomerRet customer_ret = (ICustomerRet)customer_ret_list.GetAt(k);

                                string qb_name = "";
                                string qb_company = "";
                                string qb_type = "Customer";
                                string qb_parent_id = "";


                                try
                                {
                                    qb_name = customer_ret.Name.GetValue();
                                }
                                catch { }

                                try
                                {
                                    qb_company = customer_ret.CompanyName.GetValue();
                                }
                                catch { }


                                try
                                {
                                    if (customer_ret.ParentRef.ListID.GetValue() != "")
                                    {
                                        qb_type = "Sub-Customer";
                                        qb_parent_id = customer_ret.ParentRef.ListID.GetValue();
                                    }
                                }
                                catch { }


                                dataTable1.Rows.Add(new object[]{
                            customer_ret.ListID.GetValue(), 
                            qb_name,
                            qb_company,
                            qb_parent_id,
                            qb_type});
                            }
                            catch
                            {
                                // Do Nothing
                            }
                        }
                    }
                }
            }


            // NAME SEARCH
            if (tempNewCustomerName.Length >= 2)
            {
                // Create the session manager
                QBSessionManager sessionManager2 = new QBSessionManagerClass();
                // The third search, on the "Last, First" string built above. For example, "SMITH,
                // JOHN" finds a customer named "Smith, John" in QuickBooks.
                IResponseList responseList2;

                try
                {
                    sessionManager2.OpenConnection("", "CalviVex & Technology");

                    sessionManager2.BeginSession("", ENOpenMode.omDontCare);

                    // Create the message set request object to hold our request
                    IMsgSetRequest requestMsgSet2 = QBCore.NewQBMsgSetRequest(sessionManager2, 6);
                    requestMsgSet2.Attributes.OnError = ENRqOnError.roeContinue;

                    #region Create CustomerQuery

                    ICustomerQuery CustomerQuery2 = requestMsgSet2.AppendCustomerQueryRq();
                    CustomerQuery2.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue(tempNewCustomerName);
                    CustomerQuery2.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);

                    if (chk_RememberOptions.Checked)
                    {
                        CustomerQuery2.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        CustomerQuery2.OwnerIDList.Add("0");
                    }
                    #endregion

                    // Submit the request and get a response from QuickBooks
                    IMsgSetResponse responseMsgSet2 = sessionManager2.DoRequests(requestMsgSet2);

                    responseList2 = responseMsgSet2.ResponseList;

                    sessionManager2.EndSession();

                    // CloseConnection will shut down QuickBooks if it was instructed to start within BeginSession above.
                    sessionManager2.CloseConnection();
                }
                catch (Exception ex)
                {
                    QBCore.EndQBSessionQuietly(sessionManager2);
                    MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // As above, each found customer becomes one row unless its QBID is already in the
                // table.
                for (int i = 0; i <= responseList2.Count - 1; i++)
                {
                    IResponse response = (IResponse)responseList2.GetAt(i);

                    if (response.Detail != null && response.Type.GetValue() == 1015)
                    {
                        ICustomerRetList customer_ret_list = (ICustomerRetList)response.Detail;
                        for (int k = 0; k <= customer_ret_list.Count - 1; k++)
                        {
                            try
                            {
                                ICustomerRet customer_ret = (ICustomerRet)customer_ret_list.GetAt(k);

                                string qb_name = "";
                                string qb_company = "";
                                string qb_type = "Customer";
                                string qb_parent_id = "";


                                try
                                {
                                    qb_name = customer_ret.Name.GetValue();
                                }
                                catch { }

                                try
                                {
                                    qb_company = customer_ret.CompanyName.GetValue();
                                }
                                catch { }


                                try
                                {
                                    if (customer_ret.ParentRef.ListID.GetValue() != "")
                                    {
                                        qb_type = "Sub-Customer";
                                        qb_parent_id = customer_ret.ParentRef.ListID.GetValue();
                                    }
                                }
                                catch { }


                                dataTable1.Rows.Add(new object[]{
                            customer_ret.ListID.GetValue(), 
                            qb_name,
                            qb_company,
                            qb_parent_id,
                            qb_type});
                            }
                            catch
                            {
                                // Do Nothing
                            }
                        }
                    }
                }
            }

            #endregion

            try
            {
                // Focus is also set in AdvancedLink_Shown, which runs after Load once the form is
                // visible.
                txt_CustomerName.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Closes without writing anything. Escape reaches this handler too, because this button is
        /// the form's CancelButton.
        /// </summary>
        public void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A double-click on the grid acts as the Link button, using the current selection. With
        /// nothing selected, it shows the same prompt.
        /// </summary>
        public void gridControl1_DoubleClick(object sender, System.EventArgs e)
        {
            btn_Link_Click(sender, e);
        }

        /// <summary>
        /// Writes the chosen customer's QuickBooks ID, parent ID, record type and name to the
        /// current Act contact and saves it. It then stamps the ID on that contact's opportunities.
        /// When company linking is on, it also writes the ID to the contact's company and to each
        /// contact of that company. The method then refreshes the Act view and closes the dialog.
        /// </summary>
        public void btn_Link_Click(object sender, System.EventArgs e)
        {
            if (gridView1.SelectedRowsCount <= 0)
            {
                MessageBox.Show("Please select a customer to link.");
                return;
            }

            // Only the first selected row is linked, even when several rows are selected.
            int[] selectedRows = gridView1.GetSelectedRows();
            // The QBID column does not allow nulls, so this read is not wrapped in a try. Each of
            // the other three reads is wrapped separately and falls back to an empty string.
            string qb_id = gridView1.GetRowCellValue(selectedRows[0], "QBID").ToString();
            string qb_type = "";
            string qb_parent_id = "";
            string qb_name = "";

            try
            {
                qb_type = gridView1.GetRowCellValue(selectedRows[0], "type").ToString();
            }
            catch { }

            try
            {
                qb_parent_id = gridView1.GetRowCellValue(selectedRows[0], "parent_id").ToString();
            }
            catch { }

            try
            {
                qb_name = gridView1.GetRowCellValue(selectedRows[0], "customer_name").ToString();
            }
            catch { }

            try
            {
                Contact currentContact = QBCore._act.ApplicationState.CurrentContact;

                try
                {
                    // Update is called both before and after the field writes. The call after the
                    // writes saves the QuickBooks values onto the contact.
                    currentContact.Update();
                    // If saving the contact or writing the ID fails, the user is told that it is
                    // not linked, and nothing else is written.
                    QBCore.fd_QBInternalID.SetValue(currentContact, qb_id);

                    try
                    {
                        // Parent ID, record type and customer name are each written in their own
                        // try, so one failing field does not stop the others or the save.
                        QBCore.QB_ParentQBID.SetValue(currentContact, qb_parent_id);
                    }
                    catch { }

                    try
                    {
                        QBCore.QB_RecordType.SetValue(currentContact, qb_type);
                    }
                    catch { }

                    try
                    {
                        QBCore.QB_CustomerName.SetValue(currentContact, qb_name);
                    }
                    catch { }

                    currentContact.Update();

                    try
                    {
                        // Every opportunity tied to this contact gets the same QuickBooks ID and
                        // is saved one by one. A failure here is swallowed, and the contact itself
                        // has already been saved by then.
                        OpportunityList opportunities = QBCore._act.ActFramework.Opportunities.GetOpportunitiesByContacts(QBCore._act.ActFramework.Contacts.GetContactAsContactList(currentContact), null, null);

                        for (int i = 0; i < opportunities.Count; i++)
                        {
                            opportunities[i].Fields[QBCore.fdO_QBID, true] = qb_id;
                            opportunities[i].Update();
                        }
                    }
                    catch { }
                }
                catch
                {
                    // Reached when an Update or the QBID write throws. The method returns before
                    // the completion message, the view refresh and the close, so the dialog stays
                    // open.
                    MessageBox.Show("Customer not linked.");
                    return;
                }

                try
                {
                    ContactList contacts;

                    // With company linking on, the list is every contact of the contact's company.
                    // Otherwise it holds only the current contact, which is then written a second
                    // time below.
                    if (QBCore.pref_CompanyLink)
                    {
                        Guid[] companyIds = new Guid[1];
                        // CompanyID is turned into a Guid through its string form to fill the
                        // one-element ID array.
                        companyIds[0] = new Guid(currentContact.CompanyID.ToString());

                        // The first company returned for that ID is used. If none is returned, the
                        // index throws, and the catch below skips the contact loop.
                        Company company = QBCore._act.ActFramework.Companies.GetCompaniesByID(null, companyIds)[0];
                        company.Update();
                        QBCore.fdC_QBInternalID.SetValue(company, qb_id);
                        company.Update();

                        contacts = company.GetContacts(null);
                    }
                    else
                    {
                        contacts = QBCore._act.ActFramework.Contacts.GetContactAsContactList(currentContact);
                    }

                    // Each contact in the list gets the QBID, parent ID and type, but not the
                    // customer name. The customer name is written only on the current contact.
                    for (int i = 0; i < contacts.Count; i++)
                    {
                        Contact linkedContact = contacts[i];

                        // Same update, write, update sequence as for the current contact. Here a
                        // failed QBID write throws straight to the catch below and ends the loop.
                        linkedContact.Update();
                        QBCore.fd_QBInternalID.SetValue(linkedContact, qb_id);

                        try
                        {
                            QBCore.QB_ParentQBID.SetValue(linkedContact, qb_parent_id);
                        }
                        catch { }

                        try
                        {
                            QBCore.QB_RecordType.SetValue(linkedContact, qb_type);
                        }
                        catch { }

                        linkedContact.Update();

                        try
                        {
                            // Each listed contact's opportunities get the QuickBooks ID as well. A
                            // failure here skips only that contact's remaining opportunities.
                            OpportunityList opportunities = QBCore._act.ActFramework.Opportunities.GetOpportunitiesByContacts(QBCore._act.ActFramework.Contacts.GetContactAsContactList(linkedContact), null, null);

                            for (int k = 0; k < opportunities.Count; k++)
                            {
                                opportunities[k].Fields[QBCore.fdO_QBID, true] = qb_id;
                                opportunities[k].Update();
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            catch { }

            // Errors in the company and colleague step are swallowed, so this message appears even
            // when some of its writes failed.
            MessageBox.Show("Link complete.");

            // Refreshes the Act view that is currently shown, by its name, so the new field values
            // appear.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());

            this.Close();
        }

        /// <summary>
        /// Rewrites the preferences file with "True" or "False" on its first line each time the box
        /// changes. A write error is ignored, which leaves the previous file in place.
        /// </summary>
        private void chk_RememberOptions_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                StreamWriter varwriter = new StreamWriter(LinkPrefPath, false);
                varwriter.WriteLine(chk_RememberOptions.Checked.ToString());
                varwriter.Close();
            }
            catch { }
        }

        /// <summary>
        /// Moves the cursor to the search box once the form is visible. Any error is ignored.
        /// </summary>
        private void AdvancedLink_Shown(object sender, System.EventArgs e)
        {
            try
            {
                txt_CustomerName.Focus();
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose, not
            // during finalization.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colQBID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCustomerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCompanyName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colParentID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_Search = new DevExpress.XtraEditors.SimpleButton();
            this.txt_CustomerName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.chk_RememberOptions = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.DataMember = "Data";
            this.gridControl1.DataSource = this.dataSet1;
            this.gridControl1.Location = new System.Drawing.Point(12, 61);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(480, 106);
            this.gridControl1.TabIndex = 14;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                    this.gridView1});
            this.gridControl1.DoubleClick += new System.EventHandler(this.gridControl1_DoubleClick);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
                    this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
                    this.dataColumn1,
                    this.dataColumn2,
                    this.dataColumn3,
                    this.dataColumn4,
                    this.dataColumn5});
            this.dataTable1.Constraints.AddRange(new System.Data.Constraint[] {
                    new System.Data.UniqueConstraint("Constraint1", new string[] {
                                "QBID"}, true)});
            this.dataTable1.PrimaryKey = new System.Data.DataColumn[] {
                    this.dataColumn1};
            this.dataTable1.TableName = "Data";
            // 
            // dataColumn1
            // 
            this.dataColumn1.AllowDBNull = false;
            this.dataColumn1.ColumnName = "QBID";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "customer_name";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "company_name";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "parent_id";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "type";
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                    this.colQBID,
                    this.colCustomerName,
                    this.colCompanyName,
                    this.colParentID,
                    this.colType});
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
            this.colCustomerName.FieldName = "customer_name";
            this.colCustomerName.Name = "colCustomerName";
            this.colCustomerName.Visible = true;
            this.colCustomerName.VisibleIndex = 0;
            // 
            // colCompanyName
            // 
            this.colCompanyName.FieldName = "company_name";
            this.colCompanyName.Name = "colCompanyName";
            this.colCompanyName.Visible = true;
            this.colCompanyName.VisibleIndex = 1;
            // 
            // colParentID
            // 
            this.colParentID.FieldName = "parent_id";
            this.colParentID.Name = "colParentID";
            // 
            // colType
            // 
            this.colType.FieldName = "type";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Search);
            this.groupBox1.Controls.Add(this.txt_CustomerName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 43);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Search";
            // 
            // btn_Search
            // 
            this.btn_Search.Location = new System.Drawing.Point(278, 10);
            this.btn_Search.Name = "btn_Search";
            this.btn_Search.Size = new System.Drawing.Size(75, 23);
            this.btn_Search.TabIndex = 1;
            this.btn_Search.Text = "Search";
            this.btn_Search.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // txt_CustomerName
            // 
            this.txt_CustomerName.Location = new System.Drawing.Point(112, 13);
            this.txt_CustomerName.Name = "txt_CustomerName";
            this.txt_CustomerName.Size = new System.Drawing.Size(150, 20);
            this.txt_CustomerName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Company Name";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(417, 173);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Link
            // 
            this.btn_Link.Location = new System.Drawing.Point(326, 173);
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(75, 23);
            this.btn_Link.TabIndex = 4;
            this.btn_Link.Text = "Data";
            this.btn_Link.Click += new System.EventHandler(this.btn_Link_Click);
            // 
            // chk_RememberOptions
            // 
            this.chk_RememberOptions.AutoSize = true;
            this.chk_RememberOptions.Location = new System.Drawing.Point(12, 179);
            this.chk_RememberOptions.Name = "chk_RememberOptions";
            this.chk_RememberOptions.Size = new System.Drawing.Size(102, 17);
            this.chk_RememberOptions.TabIndex = 3;
            this.chk_RememberOptions.Text = "Remember Options";
            this.chk_RememberOptions.UseVisualStyleBackColor = true;
            this.chk_RememberOptions.CheckedChanged += new System.EventHandler(this.chk_RememberOptions_CheckedChanged);
            // 
            // AdvancedLink
            // 
            this.AcceptButton = this.btn_Search;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(501, 208);
            this.Controls.Add(this.chk_RememberOptions);
            this.Controls.Add(this.btn_Link);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gridControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvancedLink";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.AdvancedLink_Load);
            this.Shown += new System.EventHandler(this.AdvancedLink_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    #endregion
    }
#endregion
}

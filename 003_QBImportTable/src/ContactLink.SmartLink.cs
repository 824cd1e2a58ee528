/*
 * Links contacts to accounting customer records by name, and lets the user pick a link by hand for
 * one grid row. The bulk handler walks a contact list and skips contacts that already carry an
 * accounting ID or have no company. For each remaining contact it opens a session, queries
 * customers whose name contains the company, and stores the first returned customer's list ID in
 * the contact's ID field. The picker handler finds the clicked grid row's contact by its GUID and
 * shows a modal picker. It then copies values from static fields on QBCore into that row of
 * ContactTable.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;
using Act.Framework.Lookups;



namespace QBImportTable
{
    public partial class ContactLink : DevExpress.XtraEditors.XtraForm
    {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void btn_SLLink_Click(object sender, EventArgs e)
        {
            ContactList matchList;
            int count, total, i;
            bool useparent;
            CriteriaColumn criteriacolumn;
            Criteria[] criterias;
            ContactLookup lookup;

            matchList = (ContactList)GetCurrentContactList(GetApplicationState(QBCore._act));

            // With "all contacts" checked, a lookup of contacts whose accounting ID is not blank
            // replaces the current lookup, and the list iterated is the result of that lookup.
            useparent = rad_AllContacts.Checked;
            if (useparent)
            {
                // The criteria column is the field named by QBCore.fd_QBInternalID, the same field
                // later read to skip linked contacts and written when a match is found.
                criteriacolumn = (CriteriaColumn)GetCriteriaColumn(GetFrameworkLookups(GetActFramework(QBCore._act)), QBCore.fd_QBInternalID);

                criterias = new[]
                                {
                                    new Criteria(LogicalOperator.And, 0, 0, criteriacolumn, OperatorEnum.IsNotEmpty, ValueEnum.NotEmpty),
                                };

                lookup = (ContactLookup)LookupContactsReplace(GetFrameworkLookups(GetActFramework(QBCore._act)), criterias, true, true);
                matchList = (ContactList)GetLookupContacts(lookup, null);
            }
            else
            {
                matchList = (ContactList)GetCurrentContactList(GetApplicationState(QBCore._act));
            }

            count = 0;
            total = 0;
            // The list count is re-read on each pass. Total counts contacts visited and count
            // counts contacts newly linked. The labels are set before the contact is processed, so
            // with 3 contacts the final total label shows 3 while the match label reflects only
            // links made for the first two.
            for (i = 0; i < GetDataListCount(matchList); i++)
            {
                total++;
                lbl_SLTotal.Text = total.ToString() + GetResourceString(22870) + GetDataListCount(matchList).ToString();
                lbl_SLMatch.Text = count.ToString() + GetResourceString(22882);

                // Any exception for this contact is caught, and the loop moves on to the next one
                // without reporting it.
                try
                {
                    UpdateMutableEntity(GetContactAt(matchList, i));

                    string qbId = "";
                    try
                    {
                        // A missing or unreadable value leaves qbId empty, so the contact is
                        // treated as unlinked.
                        qbId = GetPropertyValue(QBCore.fd_QBInternalID, GetContactAt(matchList, i)).ToString();
                    }
                    catch
                    {
                    }

                    // Contacts that already hold an ID are skipped, so running the link again does
                    // not overwrite earlier links.
                    if (qbId != "")
                    {
                        continue;
                    }

                    string listId = "";
                    string company = "";
                    try
                    {
                        // A company is read only when the match selector text equals resource
                        // string 20432. For any other choice company stays empty, and every
                        // contact is skipped at the next check.
                        if (cmb_SLActMatch.Text == (string)GetResourceString(20432))
                        {
                            company = (string)GetCompany(GetContactAt(matchList, i));
                        }
                    }
                    catch
                    {
                    }

                    if (company == "")
                    {
                        continue;
                    }

                    bool accept = true;
                    // A new connection and session are opened and closed for each contact that
                    // reaches this point. The response list is read after the session has ended.
                    QBSessionManager session = new QBSessionManagerClass();
                    OpenQBConnection(session, GetResourceString(542), GetResourceString(552));
                    BeginQBSession(session, "", ENOpenMode.omDontCare);

                    IMsgSetRequest request = (IMsgSetRequest)NewMsgSetRequest(session, 6);
                    // roeContinue asks the request set to keep processing after an error rather
                    // than stop.
                    SetOnError(GetRequestAttributes(request), ENRqOnError.roeContinue);

                    ICustomerQuery query = (ICustomerQuery)AppendCustomerQueryRequest(request);
                    // The name filter uses the contains criterion, so one company can match
                    // several customers. Only the first customer of the first qualifying response
                    // is used.
                    SetStringValue(GetNameFilterName(GetNameFilterValue(GetNameFilter(GetCustomerListFilter(GetCustomerQuery(query))))), company);
                    ((IQBENMatchCriterionType)GetNameMatchCriterion(GetNameFilterValue(GetNameFilter(GetCustomerListFilter(GetCustomerQuery(query)))))).SetValue(ENMatchCriterion.mcContains);

                    IMsgSetResponse response = (IMsgSetResponse)SendRequests(session, request);
                    IResponseList responseList = (IResponseList)GetResponseList(response);

                    EndQBSession(session);
                    session.CloseConnection();

                    // When the first response's status message contains resource string 22916,
                    // accept becomes false, no response is used, and the contact stays unlinked.
                    if (GetResponseCount(responseList) != 0 && StringContains(GetResponseStatusMessage(GetResponseAt(responseList, 0)), GetResourceString(22916)))
                    {
                        accept = false;
                    }

                    bool linked = false;
                    // The linked flag ends the scan once one customer list ID has been stored.
                    for (int r = 0; r <= GetResponseCount(responseList) - 1; r++)
                    {
                        if (linked) break;

                        IResponse resp = (IResponse)GetResponseAt(responseList, r);
                        if (GetResponseDetail(resp) != null)
                        {
                            int responseType = GetResponseTypeValue(GetResponseType(resp));
                            if (accept)
                            {
                                // Only responses whose type value is 1015 are read as customer
                                // lists.
                                if (responseType == 1015)
                                {
                                    ICustomerRetList customers = (ICustomerRetList)GetResponseDetail(resp);
                                    if (GetCustomerRetCount(customers) > 0)
                                    {
                                        ICustomerRet customer = (ICustomerRet)GetCustomerRetAt(customers, 0);
                                        listId = (string)GetIdValue(GetCustomerRetListId(customer));

                                        count++;
                                        // The list ID is written and the entity updated, and count
                                        // rises only on this path.
                                        SetPropertyValue(QBCore.fd_QBInternalID, GetContactAt(matchList, i), listId);
                                        UpdateMutableEntity(GetContactAt(matchList, i));

                                        linked = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public void grid_QBBuild_CellContentClick(object sender,
          DataGridViewCellEventArgs e)
        {



        }

        /// <summary>
        /// Runs the manual link for the grid row under the mouse pointer, then writes the picker's
        /// result into the matching ContactTable row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenLinkPicker(object sender, EventArgs e)
        {
            Point clientPoint;
            GridHitInfo hitInfo;
            string guidText;
            Guid[] ids;
            Contact contact;
            GridLinkPicker picker;
            int rowIndex;

            // The hit test uses the current mouse position converted to grid coordinates, not
            // event arguments, so it reflects where the pointer is when the handler runs.
            clientPoint = ContactGrid.PointToClient(Control.MousePosition);
            hitInfo = (GridHitInfo)ContactGridView.CalcHitInfo(clientPoint);

            if (!(hitInfo.InRow || hitInfo.InRowCell))
            {
                return;
            }

            // Only clicks on a row within LinkColumn go further.
            if (hitInfo.Column != LinkColumn)
            {
                return;
            }

            // Row handles are mapped to data-source indexes so that sorting in the view still
            // selects the right ContactTable row. Negative indexes return early.
            int dataIndex = ContactGridView.GetDataSourceRowIndex(hitInfo.RowHandle);
            if (dataIndex < 0)
            {
                return;
            }
            // Column 0 of ContactTable holds the contact GUID text, which is also kept in
            // tempCGuid for the row search after the dialog.
            object cell = ContactTable.Rows[dataIndex][0];
            guidText = cell == null ? null : cell.ToString();
            tempCGuid = guidText;

            ids = new Guid[1];
            ids[0] = new Guid(guidText);

            // The contact is fetched by that single ID, and the first result is used.
            contact = (Contact)GetContactAt(GetContactsById(GetContactManager(GetActFramework(QBCore._act)), null, ids), 0);

            // A failure reading the company or the full name blanks that label instead of stopping
            // the handler.
            try
            {
                lbl_ActCompany.Text = (string)GetCompany(contact);
            }
            catch
            {
                lbl_ActCompany.Text = "";
            }

            try
            {
                lbl_ActContact.Text = contact.FullName;
            }
            catch
            {
                lbl_ActContact.Text = "";
            }

            // The picker receives the label texts, so it gets empty strings for any read that
            // failed.
            GridLinkPicker GLP = new GridLinkPicker(lbl_ActContact.Text, lbl_ActCompany.Text);
            GLP.StartPosition = FormStartPosition.CenterScreen;
            picker = GLP;

            picker.ShowDialog();
            picker.Dispose();

            // An empty QBCore.LinkCallBack after the dialog closes means nothing is written.
            if (QBCore.LinkCallBack == "")
            {
                return;
            }

            rowIndex = 0;
            // The row is searched again by GUID. The last matching row wins, and if no row
            // matches, row 0 is written.
            for (int i = 0; i < ContactTable.Rows.Count; i++)
            {
                object value = ContactTable.Rows[i][0];
                string rowGuid = value == null ? null : value.ToString();
                if (rowGuid == tempCGuid)
                {
                    rowIndex = i;
                }
            }

            // Column 3 gets a resource string, while column 4 gets the customer value and column 6
            // the link value, both taken from QBCore static fields.
            ContactTable.Rows[rowIndex][3] = GetResourceString(1262);
            ContactTable.Rows[rowIndex][4] = QBCore.LinkCustomerCallBack;
            ContactTable.Rows[rowIndex][6] = QBCore.LinkCallBack;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GridMouseDown(object sender, MouseEventArgs e)
        {
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, that is, when
            // called from Dispose rather than from a finalizer, and the base form is disposed in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

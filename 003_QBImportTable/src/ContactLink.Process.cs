/*
 * Writes link values from the contact match table and the company match grid onto Act contact and
 * company records, and lets the user set those links by hand. ProcessLink takes each ContactTable
 * row marked "Customer" and writes columns 6, 7 and 8 into the QBCore fields. CompProcessLink
 * writes column 5 of each "Customer" row in grid_CompMatchData to that company and to every one of
 * its contacts. The double-click and link handlers find a ContactTable row by the GUID kept in
 * tempCGuid, mark it "Customer" and fill its id columns, so the next ProcessLink run writes them.
 * btn_CompLoadLinkData_Click_1 builds the company caches and grids that CompProcessLink later
 * reads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;

namespace QBImportTable
{
    public partial class ContactLink : DevExpress.XtraEditors.XtraForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ProcessLink()
        {
            int x;
            // The loop bound comes from CCache, but the rows are read from ContactTable, so
            // ContactTable needs at least CCache.Length rows or the indexer throws.
            for (x = 0; x < CCache.Length; x++)
            {                
                lbl_status.Text = "Processing : " + x.ToString();
                object cell = ContactTable.Rows[x][3];
                // A null cell gives a null recordType, which never equals "Customer", so that row
                // is skipped.
                string recordType = cell != null ? cell.ToString() : null;
                bool blah = recordType == "Customer";
                if (blah == true)
                {
                    Guid[] fra = new Guid[1];
                    // Column 0 holds the contact GUID; a null or badly formed value makes the Guid
                    // constructor throw, and nothing here catches it, so the whole run stops at
                    // that row.
                    fra[0] = new Guid(ContactTable.Rows[x][0]?.ToString());
                    Contact c = (Contact)QBCore._act.ActFramework.Contacts.GetContactsByID(null, fra)[0];
                    c.Update();

                    // Column 6 is written without a try, so a failure here ends the loop, while
                    // failures on columns 7 and 8 below are swallowed and the row still gets
                    // saved.
                    QBCore.setFDStr(QBCore.fd_QBInternalID, c, ContactTable.Rows[x][6]?.ToString());
                    try
                    {
                        QBCore.setFDStr(QBCore.QB_ParentQBID, c, ContactTable.Rows[x][7]?.ToString());
                    }
                    catch { }
                    try
                    {
                        QBCore.setFDStr(QBCore.QB_RecordType, c, ContactTable.Rows[x][8]?.ToString());
                    }
                    catch { }
                    // This second Update saves the field values set above.
                    c.Update();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CompProcessLink()
        {
            int x;

            for (x = 0; x < CompCache.Length; x++)
            {
                lbl_CompStatus.Text = "Processing : " + x.ToString();
                // Every step for a row is inside this try, so a null cell, a bad GUID or a failed
                // lookup skips only that row and the loop goes on.
                try
                {
                    if ((grid_CompMatchData.Rows[x].Cells[2].Value).ToString() == "Customer")
                    {
                        Guid[] fra = new Guid[1];
                        fra[0] = new Guid((grid_CompMatchData.Rows[x].Cells[0].Value).ToString());

                        Act.Framework.Companies.Company c = (Act.Framework.Companies.Company)QBCore._act.ActFramework.Companies.GetCompaniesByID(null, fra)[0];
                        c.Update();
                        // The column 5 value goes into the company's fdC_QBInternalID, and the
                        // same value is then copied into fd_QBInternalID on each of its contacts.
                        QBCore.setFDStr(QBCore.fdC_QBInternalID, c, grid_CompMatchData.Rows[x].Cells[5].Value.ToString());
                        c.Update();
                        try
                        {
                            // If one contact fails, the contacts after it are not updated, but the
                            // company value written above stays saved.
                            ContactList CL = (ContactList)c.GetContacts(null);
                            int y;
                            for (y = 0; y < CL.Count; y++)
                            {
                                CL[y].Update();
                                QBCore.setFDStr(QBCore.fd_QBInternalID, CL[y], grid_CompMatchData.Rows[x].Cells[5].Value.ToString());
                                CL[y].Update();
                            }
                        }
                        catch { }
                    }
                }
                catch { }
            }
            lbl_CompStatus.Text = "Processing complete";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_Process_Click(object sender, EventArgs e)
        {
            // "Ready" replaces the last "Processing : n" text once the loop has finished.
            ProcessLink();
            lbl_status.Text = "Ready";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void grid_MatchData_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A click on the header row gives a RowIndex of -1, which has no ContactTable row.
            if (e.RowIndex < 0)
            {
                return;
            }

            // The grid row index is used directly as the ContactTable row index.
            object blah2 = ContactTable.Rows[e.RowIndex][0];
            string blah3;
            if (blah2 != null)
            {
                blah3 = blah2.ToString();
            }
            else
            {
                blah3 = null;
            }

            string hang3 = blah3;
            // tempCGuid keeps this GUID for the row search below and for btn_Link_Click.
            tempCGuid = hang3;

            Guid[] fra = new Guid[1];
            fra[0] = new Guid(hang3);
            Contact c = (Contact)QBCore._act.ActFramework.Contacts.GetContactsByID(null, fra)[0];

            // If reading Company or FullName throws, the label is left empty and the picker is
            // still opened with that blank text.
            try
            {
                lbl_ActCompany.Text = c.Company;
            }
            catch
            {
                lbl_ActCompany.Text = "";
            }

            try
            {
                lbl_ActContact.Text = c.FullName;
            }
            catch
            {
                lbl_ActContact.Text = "";
            }

            // The dialog is modal; the user's choice comes back through QBCore.LinkCallBack and
            // QBCore.LinkCustomerCallBack.
            GridLinkPicker GLP = new GridLinkPicker(lbl_ActContact.Text, lbl_ActCompany.Text);
            GLP.StartPosition = FormStartPosition.CenterScreen;
            GLP.ShowDialog();
            GLP.Dispose();

            // An empty LinkCallBack means no record was picked, so the row is not changed.
            if (QBCore.LinkCallBack == "")
            {
                return;
            }

            int y = 0;
            int x2;
            // The scan covers every row and the last match wins; if no row matches, y stays 0 and
            // row 0 gets the values.
            for (x2 = 0; x2 < ContactTable.Rows.Count; x2++)
            {
                object blah4 = ContactTable.Rows[x2][0];
                string hang;
                if (blah4 != null)
                {
                    hang = blah4.ToString();
                }
                else
                {
                    hang = null;
                }
                if (hang == tempCGuid)
                {
                    y = x2;
                }
            }

            // Column 3 set to "Customer" is the marker ProcessLink checks; column 6 is what it
            // writes to fd_QBInternalID.
            ContactTable.Rows[y][3] = "Customer";
            ContactTable.Rows[y][4] = QBCore.LinkCustomerCallBack;
            ContactTable.Rows[y][6] = QBCore.LinkCallBack;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_Close_Click(object sender, EventArgs e)
        {
            // Hides the picker panel without changing ContactTable.
            panel_ContactPicker.Visible = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_Link_Click(object sender, EventArgs e)
        {
            // match starts at 0, so if no row holds tempCGuid, row 0 is overwritten.
            int match = 0;
            int y;

            for (y = 0; y < ContactTable.Rows.Count; y++)
            {
                object blah2 = ContactTable.Rows[y][0];
                string blah3;
                if (blah2 != null)
                {
                    blah3 = blah2.ToString();
                }
                else
                {
                    blah3 = null;
                }
                bool blah = blah3 == tempCGuid;
                if (blah == true)
                {
                    match = y;
                }
            }

            ContactTable.Rows[match][3] = "Customer";
            // Reads cells 0, 2 and 6 of the first selected row in grid_Contact into columns 4, 5
            // and 6; with no row selected, SelectedRows[0] throws.
            ContactTable.Rows[match][4] = grid_Contact.SelectedRows[0].Cells[0].Value.ToString();
            ContactTable.Rows[match][5] = grid_Contact.SelectedRows[0].Cells[2].Value.ToString();
            ContactTable.Rows[match][6] = grid_Contact.SelectedRows[0].Cells[6].Value.ToString();
            panel_ContactPicker.Visible = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void simpleButton13_Click(object sender, EventArgs e)
        {
            panel_Company.Visible = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_compco_Click(object sender, EventArgs e)
        {
            // Like simpleButton13_Click and btn_compco_Click_1, this only hides panel_Company.
            panel_Company.Visible = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_CompLoadLinkData_Click_1(object sender, EventArgs e)
        {
            try
            {
                // A null field and an exception while reading it both show the same message and
                // stop the load.
                if (QBCore.fd_QBInternalID == null)
                {
                    MessageBox.Show("No Link Converison field is specified to search for.");
                    return;
                }
            }
            catch
            {
                MessageBox.Show("No Link Converison field is specified to search for.");
                return;
            }

            grid_Company.Rows.Clear();
            grid_CompMatchData.Rows.Clear();
            // Layout is suspended and WM_SETREDRAW is off while the caches are built, the grid is
            // loaded, the rows are matched and column 1 is sorted, so the grids are not repainted
            // for each added row.
            grid_CompMatchData.SuspendLayout();
            grid_Company.SuspendLayout();
            SendMessage(grid_Company.Handle, WM_SETREDRAW, false, 0);
            SendMessage(grid_CompMatchData.Handle, WM_SETREDRAW, false, 0);
            CompCacheActData();
            CompCacheQBData();
            CompLoadGrid();
            CompMatchyMatch();
            grid_CompMatchData.Sort(grid_CompMatchData.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
            // Redraw is turned back on before Refresh so that the repaint shows the finished grid.
            SendMessage(grid_Company.Handle, WM_SETREDRAW, true, 0);
            SendMessage(grid_CompMatchData.Handle, WM_SETREDRAW, true, 0);
            grid_CompMatchData.Refresh();
            grid_CompMatchData.ResumeLayout();
            grid_Company.ResumeLayout();

            lbl_CompStatus.Text = "Ready";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_CompProcess_Click(object sender, EventArgs e)
        {
            CompProcessLink();            
            // This replaces the "Processing complete" text that CompProcessLink sets at its end.
            lbl_CompStatus.Text = "Ready.";
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void btn_compco_Click_1(object sender, EventArgs e)
        {
            panel_Company.Visible = false;
        }
    }
}

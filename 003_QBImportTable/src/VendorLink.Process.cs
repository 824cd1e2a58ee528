/*
 * Links Act companies and contacts to accounting vendor records through match grids. On the
 * company side, loading fills caches and the match grid, a picker sets a chosen record on a row,
 * and processing writes that row's ListID into the company and all its contacts. On the contact
 * side, double-clicking a row opens a picker built from the vendor results already held in
 * responses2, and Link copies the chosen vendor into that row. tempCGuid carries the GUID of the
 * row being picked from the moment the picker opens until the link click. Rows must be loaded and
 * then picked or skipped before processing.
 */
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using Act.UI;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;

namespace QBImportTable
{
    public partial class VendorLink : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Response type number that marks a vendor query result in the response list; only
        /// responses of this type are read as vendor lists when the picker is filled.
        /// </summary>
        private const int VendorQueryResponseType = 1110;

        #region "Company Methods"

        /// <summary>
        /// Walks the company match grid row by row, taking CompCache's length as the row count, and
        /// writes the ListID into each linked company and its contacts. A failing row, such as one
        /// with a null cell or an unknown GUID, is caught and passed over. A failure among the
        /// contacts does not undo the company write.
        /// </summary>
        public void CompProcessLink()
        {
            ContactFieldDescriptor act_fld2 = QBCore.fd_QBInternalID;
            CompanyFieldDescriptor act_fld = QBCore.fdC_QBInternalID;
            for (int i = 0; i < CompCache.Length; i++)
            {
                // The count shown is zero-based, so the first row reads "Processing 0"; DoEvents
                // lets the label repaint while the loop holds the UI thread.
                lbl_CompStatus.Text = "Processing " + i.ToString();
                Application.DoEvents();
                try
                {
                    // Rows the match marked "Link" and rows picked by hand ("✓") are both linked;
                    // "Skipped" rows and blank rows are left unchanged.
                    if (grid_CompMatchData.Rows[i].Cells[2].Value.ToString() == "✓" || grid_CompMatchData.Rows[i].Cells[2].Value.ToString() == "Link")
                    {
                        // Column 0 holds the Act company GUID as text; a malformed value makes the
                        // Guid constructor throw, which drops only this row.
                        Guid[] guid1 = { new Guid(grid_CompMatchData.Rows[i].Cells[0].Value.ToString()) };
                        Act.Framework.Companies.Company compA = (Act.Framework.Companies.Company)(QBCore._act.ActFramework.Companies.GetCompaniesByID(null, guid1)[0]);
                        compA.Update();
                        // Column 5 of the row is the accounting ListID that btn_CompLink_Click
                        // copied in. It goes into the company's QuickBooks internal ID field.
                        act_fld.SetValue(compA, grid_CompMatchData.Rows[i].Cells[5].Value.ToString());
                        compA.Update();

                        try
                        {
                            // Every contact of the linked company gets the same value in its own
                            // QuickBooks internal ID field.
                            ContactList cl = (ContactList)compA.GetContacts(null);
                            for (int j = 0; j < cl.Count; j++)
                            {
                                cl[j].Update();
                                act_fld2.SetValue(cl[j], grid_CompMatchData.Rows[i].Cells[5].Value.ToString());
                                cl[j].Update();
                            }
                        }
                        catch
                        {

                        }
                    }
                }
                catch
                {
                   
                }
            }
            lbl_CompStatus.Text = "Done!";
        }

        #endregion

        #region "Contact Methods"

        public void btn_Process_Click(object sender, EventArgs e)
        {
            ProcessLink();
            lbl_status.Text = "Processing complete.";
        }

        /// <summary>
        /// Opens the vendor picker for the double-clicked match row and keeps that row's contact
        /// GUID in tempCGuid, so btn_Link_Click can find the same row later.
        /// </summary>
        public void grid_MatchData_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            grid_Contact.Rows.Clear();
            try
            {
                string contKey = grid_MatchData.Rows[e.RowIndex].Cells[0].Value.ToString();
                tempCGuid = contKey;
                Guid[] contGuid = { new Guid(contKey) };
                var cont = (Contact)QBCore._act.ActFramework.Contacts.GetContactsByID(null, contGuid)[0];
                // Each label is filled on its own, so one unreadable property leaves only that
                // label blank and does not stop the picker.
                try
                {
                    lbl_ActCompany.Text = cont.Company;
                }
                catch
                {
                    lbl_ActCompany.Text = "";
                }
                try
                {
                    lbl_ActContact.Text = cont.FullName;
                }
                catch
                {
                    lbl_ActContact.Text = "";
                }


                // The picker is built from responses2, a response set the form already holds; no
                // new query is sent here.
                IResponseList res = responses2.ResponseList;
                for (int j = 0; j <= res.Count - 1; j++)
                {
                    IResponse response = res.GetAt(j);
                    if (response.Detail != null)
                    {
                        if ((int)response.ResponseType.GetValue() == VendorQueryResponseType)
                        {
                            IVendorRetList wal = (IVendorRetList)response.Detail;
                            for (int i = 0; i <= wal.Count - 1; i++)
                            {
                                IVendorRet wa = (IVendorRet)wal.GetAt(i);

                                // The seven cells follow picker order: name, company, contact,
                                // address line, city, state and ListID. A field whose read throws,
                                // as when the vendor has no address, stays blank instead of
                                // dropping the vendor.
                                string[] newRow = new string[7] { "", "", "", "", "", "", "" };
                                try { newRow[0] = (string)wa.Name.GetValue(); } catch { newRow[0] = ""; }
                                try { newRow[1] = (string)wa.CompanyName.GetValue(); } catch { newRow[1] = ""; }
                                try { newRow[2] = (string)wa.Contact.GetValue(); } catch { newRow[2] = ""; }
                                try { newRow[3] = (string)wa.VendorAddress.Addr1.GetValue(); } catch { newRow[3] = ""; }
                                try { newRow[4] = (string)wa.VendorAddress.City.GetValue(); } catch { newRow[4] = ""; }
                                try { newRow[5] = (string)wa.VendorAddress.State.GetValue(); } catch { newRow[5] = ""; }
                                try { newRow[6] = (string)wa.ListID.GetValue(); } catch { newRow[6] = ""; }

                                grid_Contact.Rows.Add(newRow);

                            }

                        }
                    }
                }
            }
            catch
            {
            }
            // Any exception above ends the fill early, but the rows added so far are still sorted
            // by name and the panel still opens.
            grid_Contact.Sort(grid_Contact.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            grid_Contact.Refresh();
            panel_ContactPicker.Visible = true;
        }
        public void btn_Close_Click(object sender, EventArgs e)
        {
            panel_ContactPicker.Visible = false;
        }

        /// <summary>
        /// Writes the vendor picked in the panel into the match row whose GUID equals tempCGuid.
        /// The search keeps the last matching row, and if none matches, row stays 0, so the first
        /// row is written. A row must be selected in the picker, since SelectedRows[0] is read.
        /// </summary>
        public void btn_Link_Click(object sender, EventArgs e)
        {
            int row = 0;
            int x = 0;
            bool y;
            for (x = 0; x <= grid_MatchData.Rows.Count - 1; x++)
            {
                y = (grid_MatchData.Rows[x].Cells[0].Value.ToString() == tempCGuid);
                if (y)
                {
                    row = x;
                }
            }
            // Column 3 "✓" marks a hand pick; picker columns 0, 2 and 6 (name, contact, ListID) go
            // to match columns 4, 5 and 6.
            grid_MatchData.Rows[row].Cells[3].Value = "✓";
            grid_MatchData.Rows[row].Cells[4].Value = grid_Contact.SelectedRows[0].Cells[0].Value.ToString();
            grid_MatchData.Rows[row].Cells[5].Value = grid_Contact.SelectedRows[0].Cells[2].Value.ToString();
            grid_MatchData.Rows[row].Cells[6].Value = grid_Contact.SelectedRows[0].Cells[6].Value.ToString();
            panel_ContactPicker.Visible = false;
        }

        #endregion

        /// <summary>
        /// Hides the company panel and leaves all grid data as it is.
        /// </summary>
        public void simpleButton13_Click(object sender, EventArgs e)
        {
            panel_Company.Visible = false;
        }

        public void btn_compco_Click(object sender, EventArgs e)
        {
            panel_Company.Visible = false;
        }

        /// <summary>
        /// Reloads the company link data. Redraw and layout are switched off for both grids while
        /// the caches are filled, the grid is loaded and matching runs, so rows are not painted one
        /// at a time.
        /// </summary>
        public void btn_CompLoadLinkData_Click_1(object sender, EventArgs e)
        {
            grid_Company.Rows.Clear();
            grid_CompMatchData.Rows.Clear();
            grid_CompMatchData.SuspendLayout();
            grid_Company.SuspendLayout();
            SendMessage(grid_Company.Handle, WM_SETREDRAW, false, 0);
            SendMessage(grid_CompMatchData.Handle, WM_SETREDRAW, false, 0);
            CompCacheActData();
            CompCacheQBData();
            CompLoadGrid();
            CompMatchyMatch();

            // Sorting by column 1 comes after matching, so rows carry their match marks with them.
            // Redraw is turned back on before Refresh, or the repaint would still be suppressed.
            grid_CompMatchData.Sort(grid_CompMatchData.Columns[1], System.ComponentModel.ListSortDirection.Ascending);
            SendMessage(grid_Company.Handle, WM_SETREDRAW, true, 0);
            SendMessage(grid_CompMatchData.Handle, WM_SETREDRAW, true, 0);
            grid_CompMatchData.Refresh();
            grid_CompMatchData.ResumeLayout();
            grid_Company.ResumeLayout();
            lbl_CompStatus.Text = "QuickBooks Customers";
            Application.DoEvents();
        }

        public void btn_CompProcess_Click(object sender, EventArgs e)
        {
            // CompProcessLink runs fully on the UI thread before the label below is set.
            CompProcessLink();
            lbl_CompStatus.Text = "Not Yet Designed";
            Application.DoEvents();
        }

        public void btn_compco_Click_1(object sender, EventArgs e)
        {
            panel_Company.Visible = false;
        }

        /// <summary>
        /// Company counterpart of btn_Link_Click. The match row found by tempCGuid gets "✓" in
        /// column 2, and the picked record's columns 0, 2 and 6 go into columns 3, 4 and 5. Column
        /// 5 is the value CompProcessLink later writes.
        /// </summary>
        public void btn_CompLink_Click(object sender, EventArgs e)
        {
            int row = 0;
            int x = 0;
            bool y;
            for (x = 0; x <= grid_CompMatchData.Rows.Count - 1; x++)
            {
                y = (grid_CompMatchData.Rows[x].Cells[0].Value.ToString() == tempCGuid);
                if (y)
                {
                    row = x;
                }
            }
            grid_CompMatchData.Rows[row].Cells[2].Value = "✓";
            grid_CompMatchData.Rows[row].Cells[3].Value = grid_Company.SelectedRows[0].Cells[0].Value.ToString();
            grid_CompMatchData.Rows[row].Cells[4].Value = grid_Company.SelectedRows[0].Cells[2].Value.ToString();
            grid_CompMatchData.Rows[row].Cells[5].Value = grid_Company.SelectedRows[0].Cells[6].Value.ToString();
            panel_Company.Visible = false;
        }

        /// <summary>
        /// Closes the form without processing, so no link shown in the grids is written to Act.
        /// </summary>
        public void btn_CompCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Marks every company match row "Skipped", overwriting both "Link" and "✓". A later
        /// CompProcessLink then changes no company unless rows are picked again.
        /// </summary>
        public void btn_Skip_Click(object sender, EventArgs e)
        {
            for (int i = 0; i <= grid_CompMatchData.RowCount - 1; i++)
            {
                grid_CompMatchData.Rows[i].Cells[2].Value = "Skipped";
            }
        }
    }
}

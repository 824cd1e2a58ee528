/*
 * Event handlers for a form that links Act companies and contacts to QuickBooks customers.
 * Double-clicking a row of grid_CompMatchData stores that row's company GUID in tempCGuid, shows
 * the Act company name, fills grid_Company with top-level customers from the already fetched
 * responses2, and shows panel_Company. The link button then uses tempCGuid to find the row again,
 * copies the chosen customer into it and hides the panel. Loading requires QBCore.fd_QBInternalID
 * and fills the field pickers, closing saves settings and releases the worker, and
 * BuildCacheActData keeps in CCache only contacts that have a QuickBooks ID.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Shared.Collections;
using Act.UI;
using Keystroke.InteropQBFC8;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Newtonsoft.Json;

namespace QBImportTable {
	public partial class ContactLink : DevExpress.XtraEditors.XtraForm {

		/// <summary>
		/// Scans every match row and keeps the index of the last one whose first cell equals
		/// tempCGuid; with no equal row i3 stays 0, so row 0 gets the link. grid_Company cells 0, 2
		/// and 6 hold full name, contact and ListID, in the order the double-click handler built
		/// each row. A selected row in grid_Company is required, or SelectedRows[0] throws.
		/// </summary>
		public void btn_CompLink_Click(object sender, EventArgs e) {
			int i3 = 0;
			int i2 = 0;
			while (i2 < grid_CompMatchData.Rows.Count) {
				if (grid_CompMatchData.Rows[i2].Cells[0].Value.ToString() == tempCGuid) {
					i3 = i2;
				}
				i2 += 1;
			}
			grid_CompMatchData.Rows[i3].Cells[2].Value = "match";
			grid_CompMatchData.Rows[i3].Cells[3].Value = grid_Company.SelectedRows[0].Cells[0].Value.ToString();
			grid_CompMatchData.Rows[i3].Cells[4].Value = grid_Company.SelectedRows[0].Cells[2].Value.ToString();
			grid_CompMatchData.Rows[i3].Cells[5].Value = grid_Company.SelectedRows[0].Cells[6].Value.ToString();
			panel_Company.Visible = false;
		}

		/// <summary>
		/// Closing raises FormClosing, which saves settings and releases the worker.
		/// </summary>
		public void btn_CompCancel_Click(object sender, EventArgs e) {
			base.Close();
		}

		public void btn_Cancel_Click(object sender, EventArgs e) {
			base.Close();
		}

		/// <summary>
		/// Sets the status column of every company match row to "skip", the same column the link
		/// button sets to "match".
		/// </summary>
		public void btn_Skip_Click(object sender, EventArgs e) {
			int i = 0;
			while (i < grid_CompMatchData.Rows.Count) {
				grid_CompMatchData.Rows[i].Cells[2].Value = "skip";
				i++;
			}
		}

		/// <summary>
		/// Marks every contact row as skipped by writing "skip" into column 3 of the ContactTable
		/// data table.
		/// </summary>
		public void simpleButton1_Click(object sender, EventArgs e) {
            for (int r = 0; r < ContactTable.Rows.Count; r++)
            {
                ContactTable.Rows[r][3] = "skip";
            };
		}

		public void grid_CompMatchData_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			var row_index = e.RowIndex;
            grid_Company.Sort(grid_Company.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            grid_Company.Rows.Clear();
            try
            {
                // The first cell must hold a GUID string; new Guid throws on anything else, and
                // the outer catch then leaves grid_Company empty while the panel is still shown.
                string str = grid_CompMatchData.Rows[row_index].Cells[0].Value.ToString();
                tempCGuid = str;
                // Asks for a single company by GUID and takes the first result.
                Act.Framework.Companies.Company company = QBCore._act.ActFramework.Companies.GetCompanies(null, new Guid[] { new Guid(str) })[0];
                try
                {
                    lbl_CompActCompany.Text = company.Name;
                }
                catch
                {
                    lbl_CompActCompany.Text = "";
                }
                IResponseList responseList = responses2.ResponseList;
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    IResponse response = responseList.GetAt(i);
                    // Only responses with a detail whose type value equals 1015 are cast to a
                    // customer list; all other responses are ignored.
                    if (response.Detail != null && (int)response.Type.GetValue() == 1015)
                    {
                        ICustomerRetList retList = (ICustomerRetList)response.Detail;
                        for (int j = 0; j <= retList.Count - 1; j++)
                        {
                            ICustomerRet customerRet = retList.GetAt(j);
                            // Seven slots, filled in the order of grid_Company's columns: full
                            // name, company, contact, street, city, state, ListID.
                            string[] strArrays = new string[7];
                            // Each field is read in its own try because a customer can lack any of
                            // them; calling GetValue through a null reference throws, and the slot
                            // becomes an empty string, so one missing field never drops the whole
                            // row.
                            try
                            {
                                strArrays[0] = (string)customerRet.FullName.GetValue();
                            }
                            catch
                            {
                                strArrays[0] = "";
                            }
                            try
                            {
                                strArrays[1] = (string)customerRet.CompanyName.GetValue();
                            }
                            catch
                            {
                                strArrays[1] = "";
                            }
                            try
                            {
                                strArrays[2] = (string)customerRet.Contact.GetValue();
                            }
                            catch
                            {
                                strArrays[2] = "";
                            }
                            try
                            {
                                strArrays[3] = (string)(customerRet.BillAddress.Addr1.GetValue());
                            }
                            catch
                            {
                                strArrays[3] = "";
                            }
                            try
                            {
                                strArrays[4] = (string)(customerRet.BillAddress.City.GetValue());
                            }
                            catch
                            {
                                strArrays[4] = "";
                            }
                            try
                            {
                                strArrays[5] = (string)customerRet.BillAddress.State.GetValue();
                            }
                            catch
                            {
                                strArrays[5] = "";
                            }
                            try
                            {
                                strArrays[6] = (string)(customerRet.ListID.GetValue());
                            }
                            catch
                            {
                                strArrays[6] = "";
                            }
                            try
                            {
                                // A customer with a non-empty parent ListID is a child entry and
                                // is skipped. When ParentRef is absent the read throws, the empty
                                // catch swallows it and the customer is added as top-level.
                                if (customerRet.ParentRef.ListID.GetValue().ToString() != "")
                                {
                                    continue;
                                }
                            }
                            catch
                            {
                            }
                            grid_Company.Rows.Add(strArrays);
                        }
                    }
                }
            }
            catch
            {
            }
            // Sorts again after the rows are added so the list is ordered by full name.
            grid_Company.Sort(grid_Company.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            grid_Company.Refresh();
            panel_Company.Visible = true;
        }

		public void ContactLink_Load(object sender, EventArgs e) {
			contactStatusLabel.Text = "";
			try {
				// Without the QuickBooks ID field descriptor, or if reading it throws, the form
				// shows the message and returns before settings or the field lists load.
				if (QBCore.fd_QBInternalID == null) {
					MessageBox.Show("You must link a contact to a QuickBooks Customer account for this screen to work");
					return;
				};
			} catch {
				MessageBox.Show("You must link a contact to a QuickBooks Customer account for this screen to work");
				return;
			}
			LoadSettings();
            Act.Framework.Contacts.ContactFieldDescriptor[] cFields;
            try
            {
                // Contact and company field names are loaded in separate try blocks, so a failure
                // in one still leaves the other list filled.
                cFields = QBCore._act.ActFramework.Contacts.GetContactFieldDescriptors();
                string[] cFieldNames = new string[cFields.Length];
                for (int i = 0; i < cFields.Length; i++)
                {
                    cFieldNames[i] = cFields[i].DisplayName;
                }
                cmb_ContactActField.Properties.Items.AddRange(cFieldNames);
                cmb_ContactActField.Properties.Sorted = true;
            }catch { };
            try
            {
                Act.Framework.Companies.CompanyFieldDescriptor[] cFieldsCompany = QBCore._act.ActFramework.Companies.GetCompanyFieldDescriptors();
                string[] cFieldNamesCompany = new string[cFieldsCompany.Length];
                for (int i = 0; i < cFieldsCompany.Length; i++)
                {
                    cFieldNamesCompany[i] = cFieldsCompany[i].DisplayName;
                }
                cmb_CompanyActField.Properties.Items.AddRange(cFieldNamesCompany);
                cmb_CompanyActField.Properties.Sorted = true;
            }catch { };
        }

		public void ContactLink_FormClosing(object sender, FormClosingEventArgs e) {
			// Settings are saved before the worker is disposed.
			StoreSettings();
			DisposeWorker();
		}

		private void DisposeWorker() {
			try {
				BackgroundWorker worker = contactWorker;
				if (worker == null) {
				} else worker.Dispose();
				// The field is cleared even when it was already null, so the worker is never
				// disposed twice.
				contactWorker = null;
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Clears the build grid, then rebuilds the Act cache before the QuickBooks cache.
		/// </summary>
		public void btn_QBBuildLoad_Click(object sender, EventArgs e) {
			grid_QBBuild.Rows.Clear();
			BuildCacheActData();
			BuildCacheQBData();
		}

		/// <summary>
		/// Two passes compact the contacts into CCache. The first pass reads each contact's
		/// QuickBooks ID, using "" when the read fails, and counts the non-empty ones. The second
		/// pass copies only those IDs. Example: five contacts, two of them with IDs, give found = 2
		/// and a two-element CCache.
		/// </summary>
		public void BuildCacheActData() {
            Act.Framework.Contacts.ContactList contactlist;
			contactlist = QBCore._act.ActFramework.Contacts.GetContacts(null);
			lbl_CreateStatus.Text = "Contacts found: " + contactlist.Count.ToString();
			ContactCache[] tempCache = new ContactCache[contactlist.Count];
			int count = contactlist.Count;
			int found = 0;
			int i = 0;
			while (i < count) {
				lbl_CreateStatus.Text = "step 1 of 3 - loaded account info, " + i.ToString() + " of " + count.ToString();
				try {
					tempCache[i].QBAccountNumber = QBCore.fd_QBInternalID.GetValue(contactlist[i]).ToString();
				} catch {
					tempCache[i].QBAccountNumber = "";
				}
				if (tempCache[i].QBAccountNumber != "") {
					found++;
				}
				i++;
			}
			// found is reset here and reused as the write index for the compacted array.
			CCache = new ContactCache[found];
			found = 0;
			int i2 = 0;
			while (i2 < count) {
				if (tempCache[i2].QBAccountNumber != "") {
					CCache[found].QBAccountNumber = tempCache[i2].QBAccountNumber;
					found++;
				}
				i2++;
			}
        }
    }
}

/*
 * Event handlers for a form that links QuickBooks vendors to Act! companies and contacts. Loading
 * the form restores saved settings and fills two combo boxes with Act! contact and company field
 * names, and closing it saves the settings again. Double-clicking a company match row shows that
 * company's name and lists every vendor from the QuickBooks responses held in responses2 in
 * grid_Company. The build button first checks two field mappings in QBCore, then caches Act! data
 * before QuickBooks data. BuildCacheActData fills CCache with only the contacts whose
 * account-number field has a value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI.Core;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Shared;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Runtime.Remoting.Messaging;
using QSalesForAct;
namespace QBImportTable
{
    public partial class VendorLink : XtraForm
    {
        public void simpleButton1_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < this.grid_MatchData.Rows.Count; i++)
            {
                // Every row of grid_MatchData gets the same lookup text in its fourth column.
                this.grid_MatchData.Rows[i].Cells[3].Value = GetLookupValue(21488);
            }

        }
        public void grid_CompMatchData_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            this.grid_Company.Sort(this.grid_Company.Columns[0], ListSortDirection.Ascending);
            this.grid_Company.Rows.Clear();
            try
            {
                // A header double-click (RowIndex -1), an empty cell or a malformed GUID throws
                // here and goes to the outer catch, so the vendor grid stays empty but the panel
                // is still shown.
                string matchGuid = this.grid_CompMatchData.Rows[e.RowIndex].Cells[0].Value.ToString();
                tempCGuid = matchGuid;
                Guid[] g = new Guid[1];
                g[0] = new Guid(matchGuid);
                // The company is fetched by a one-element ID array and the first result is taken,
                // so a GUID with no matching company also ends in the outer catch.
                Act.Framework.Companies.Company c = ((Act.Framework.Companies.Company)QBCore._act.ActFramework.Companies.GetCompaniesByID(null, g)[0]);
                try
                {
                    this.lbl_CompActCompany.Text = c.Name;
                }
                catch
                {
                    this.lbl_CompActCompany.Text = "";
                }
                // Only responses with a Detail of the vendor query type are parsed, and every
                // other response type is skipped by the default case.
                Keystroke.InteropQBFC8.IResponseList retlist = responses2.ResponseList;
                for (int i = 0; i <= retlist.Count - 1; i++)
                {
                    Keystroke.InteropQBFC8.IResponse resp = retlist.GetAt(i);
                    if (resp.Detail != null)
                    {
                        int id = resp.Type.GetValue();
                        switch (id)
                        {
                            case VendorQueryResponseType: //IVendorRet object
                                IVendorRetList vendorretlist = (IVendorRetList)resp.Detail;
                                for (int vendorIndex = 0; vendorIndex <= vendorretlist.Count - 1; vendorIndex++)
                                {
                                    IVendorRet vendorret = (IVendorRet)vendorretlist.GetAt(vendorIndex);
                                    //Have a vendorret...parse it out
                                    string[] vendorRow = new string[7];
                                    try { vendorRow[0] = vendorret.Name.GetValue(); } catch { vendorRow[0] = ""; }
                                    try { vendorRow[1] = vendorret.CompanyName.GetValue(); } catch { vendorRow[1] = ""; }
                                    try { vendorRow[2] = vendorret.Contact.GetValue(); } catch { vendorRow[2] = ""; }
                                    try { vendorRow[3] = vendorret.VendorAddress.Addr1.GetValue(); } catch { vendorRow[3] = ""; }
                                    try { vendorRow[4] = vendorret.VendorAddress.City.GetValue(); } catch { vendorRow[4] = ""; }
                                    try { vendorRow[5] = vendorret.VendorAddress.State.GetValue(); } catch { vendorRow[5] = ""; }
                                    try { vendorRow[6] = vendorret.ListID.GetValue(); } catch { vendorRow[6] = ""; }
                                    this.grid_Company.Rows.Add((object[])vendorRow);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch
            {
                //No Vendors Found
            }
            // Sorting again after the rows are added orders the vendors by name in the first
            // column.
            this.grid_Company.Sort(this.grid_Company.Columns[0], ListSortDirection.Ascending);
            this.grid_Company.Refresh();
            this.panel_Company.Visible = true;
        }
        public void ContactLink_Load(object sender, System.EventArgs e)
        {
            this.LoadSettings();
            try
            {
                // If reading the descriptors fails, the catch below leaves this combo empty
                // without a message, and the company combo is still filled.
                Act.Framework.Contacts.ContactFieldDescriptor[] ctcArr = (Act.Framework.Contacts.ContactFieldDescriptor[])QBCore._act.ActFramework.Contacts.GetContactFieldDescriptors();
                string[] ctArr = new string[ctcArr.Length];
                for (int s = 0; s < ctcArr.Length; s++)
                {
                    ctArr[s] = ctcArr[s].DisplayName;
                }
                this.cmb_ContactActField.Properties.Items.AddRange(ctArr);
                this.cmb_ContactActField.Properties.Sorted = true;
            }
            catch { }
            try
            {
                Act.Framework.Companies.CompanyFieldDescriptor[] companyFieldDesc = (Act.Framework.Companies.CompanyFieldDescriptor[])QBCore._act.ActFramework.Companies.GetCompanyFieldDescriptors();
                string[] companyArr = new string[companyFieldDesc.Length];
                for (int i = 0; i < companyFieldDesc.Length; i++)
                {
                    companyArr[i] = companyFieldDesc[i].DisplayName;
                }
                this.cmb_CompanyActField.Properties.Items.AddRange(companyArr);
                this.cmb_CompanyActField.Properties.Sorted = true;

            }
            catch { }
        }
        public void ContactLink_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The settings are saved here so that LoadSettings can restore them when the form
            // loads again.
            this.StoreSettings();
        }
        public void btn_QBBuildLoad_Click(object sender, System.EventArgs e)
        {
            // If either billing mapping is missing, the user gets a message and no cache is built.
            if (QBCore.MapFD_BillA3 == null || QBCore.MapFD_BillA4 == null)
            {
                MessageBox.Show(GetLookupValue(55626));
            }
            else
            {
                this.grid_QBBuild.Rows.Clear();
                // The Act! cache is built before the QuickBooks cache is read.
                this.BuildCacheActData();
                this.BuildCacheQBData();
            }
        }
        public void BuildCacheActData()
        {
            //return to field def
            ContactFieldDescriptor field_ctNum2 = (ContactFieldDescriptor)FindContactFieldByName(this.cmb_ContactActField.Text);
            ContactList contactList = QBCore._act.ActFramework.Contacts.GetContacts(null);
            this.lbl_CreateStatus.Text = GetLookupValue(22458) + contactList.Count.ToString();
            Application.DoEvents();
            // This uses two passes: first every contact's account number is read into allCache and
            // the non-empty ones are counted, then CCache is sized to that count and filled. For
            // example, 5 contacts of which 2 have values give a CCache of length 2.
            VendorLink.ContactCache[] allCache = new VendorLink.ContactCache[contactList.Count];
            int actCount = contactList.Count;
            ContactFieldDescriptor field_ctNum = (ContactFieldDescriptor)FindContactFieldByName(GetLookupValue(9726));
            int clientCount = 0;
            for (int i = 0; i < actCount; ++i)
            {
                // DoEvents after each status update lets the label repaint during a long loop, but
                // it also lets other UI events run before the loop finishes.
                this.lbl_CreateStatus.Text = string.Format(GetLookupValue(55478), i, actCount);
                Application.DoEvents();
                try
                {
                    // Any exception while reading the value, such as a missing field or a null
                    // value, stores an empty string, and empty values are left out of CCache.
                    string dynamicfield_string_from_Act = field_ctNum.GetValue(contactList.GetAt(i)).ToString(); //used to hold the value for caching of the Act data
                    allCache[i].QBAccountNumber = dynamicfield_string_from_Act;
                }
                catch
                {
                    allCache[i].QBAccountNumber = "";
                }
                if (allCache[i].QBAccountNumber != "")
                {
                    ++clientCount;
                }
            }
            this.CCache = new VendorLink.ContactCache[clientCount];
            // The counter is reset so it can serve as the next write index into CCache.
            clientCount = 0;
            for (int i = 0; i < actCount; i++)
            {
                if (allCache[i].QBAccountNumber != "")
                {
                    this.CCache[clientCount].QBAccountNumber = allCache[i].QBAccountNumber;
                    clientCount++;
                }
            }
        }
    }
}

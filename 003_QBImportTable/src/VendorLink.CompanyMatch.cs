/*
 * Pulls QuickBooks vendors into an in-memory cache, pairs them with Act company records by a field
 * the user picks, and writes linked QuickBooks values back onto Act contacts. CompCacheQBData
 * fills CompQBCache from a single QuickBooks request. CompLoadGrid adds one company-grid row per
 * CompCache entry, and CompMatchyMatch compares the two caches and marks the matching rows.
 * Matching and linking reach grid rows by the same index the loaders used, so row order must stay
 * aligned with cache order. LoadGrid and ProcessLink follow the same pattern for CCache and the
 * contact grid, where ProcessLink saves the marked rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;
using System.Runtime.InteropServices;

namespace QBImportTable
{
    public partial class VendorLink : DevExpress.XtraEditors.XtraForm
    {
        public void CompCacheQBData()
        {
            QBSessionManager _qbCompany;

            // DoEvents lets the label repaint before the blocking QuickBooks connection and query
            // run on the UI thread.
            lbl_CompStatus.Text = "Loading QuickBooks Vendors...";
            Application.DoEvents();

            _qbCompany = new QBSessionManagerClass();
            _qbCompany.OpenConnection("", "QSales Link");
            _qbCompany.BeginSession("", ENOpenMode.omDontCare);

            IMsgSetRequest requestSet = _qbCompany.CreateMsgSetRequest(6);
            // roeContinue tells QuickBooks to keep processing the message set when a request
            // fails.
            requestSet.Attributes.OnError = ENRqOnError.roeContinue;
            IVendorQuery VendorQuery = requestSet.AppendVendorQueryRq();
            // The modified-date range from 1900 to the current time asks for every vendor modified
            // up to the moment of the call.
            VendorQuery.ORVendorListQuery.VendorListFilter.FromModifiedDate.SetValue(DateTime.Parse("01/01/1900"), true);
            VendorQuery.ORVendorListQuery.VendorListFilter.ToModifiedDate.SetValue(DateTime.Now, false);

            // The response list is captured before the session ends and is only read afterwards;
            // responses2 is kept as form state.
            responses2 = _qbCompany.DoRequests(requestSet);
            IResponseList ResponseList = responses2.ResponseList;

            _qbCompany.EndSession();
            _qbCompany.CloseConnection();

            lbl_status.Text = "Matching Vendors...";
            Application.DoEvents();

            // The first pass only counts vendors so the array can be sized exactly. Responses with
            // no Detail, or of another type, are skipped. The second pass applies the same tests,
            // so k stops at _count. For example, vendor responses holding 3 and 5 vendors give an
            // array of 8.
            int _count = 0;
            for (int e = 0; e < ResponseList.Count; e++)
            {
                IResponse Response = ResponseList.GetAt(e);
                if (Response.Detail != null)
                {
                    int _responseType = (int)Response.Type.GetValue();
                    if (_responseType == VendorQueryResponseType)
                    {
                        IVendorRetList ci = (IVendorRetList)Response.Detail;
                        _count += ci.Count;
                    }
                }
            }

            CompQBCache = new QBAccountCache[_count];

            // k is a running index across all responses, not a per-response index.
            int k = 0;
            for (int e = 0; e < ResponseList.Count; e++)
            {
                IResponse Response = ResponseList.GetAt(e);
                if (Response.Detail != null)
                {
                    int _responseType = (int)Response.Type.GetValue();
                    if (_responseType == VendorQueryResponseType)
                    {
                        IVendorRetList ci = (IVendorRetList)Response.Detail;

                        for (int j = 0; j <= ci.Count - 1; j++)
                        {
                            IVendorRet cr = ci.GetAt(j);
                            // If reading a field throws, Company and Fullname fall back to an
                            // empty string, while QBAccountNumber is left as it was.
                            try
                            {
                                CompQBCache[k].Company = (string)cr.Name.GetValue();
                            }
                            catch
                            {
                                CompQBCache[k].Company = "";
                            }

                            try
                            {
                                CompQBCache[k].Fullname = (string)cr.Contact.GetValue();
                            }
                            catch
                            {
                                CompQBCache[k].Fullname = "";
                            }
                            try
                            {
                                CompQBCache[k].QBAccountNumber = (string)cr.ListID.GetValue();
                            }
                            catch
                            {
                            }
                            // SkipMe starts false for each cached vendor; CompMatchyMatch passes
                            // over any entry where it is set.
                            CompQBCache[k].SkipMe = false;

                            try
                            {
                                // MatchCrit takes the vendor field whose label is selected in
                                // cmb_CompanyQBField, compared as exact text. Any other text, or a
                                // read that throws, leaves MatchCrit unset. A null MatchCrit makes
                                // ToUpper throw in CompMatchyMatch, so that pair is silently
                                // skipped.
                                if (cmb_CompanyQBField.Text == "List ID")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.ListID.GetValue();
                                }
                                else if (cmb_CompanyQBField.Text == "Name")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.Name.GetValue();
                                }
                                else if (cmb_CompanyQBField.Text == "Company Name")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.CompanyName.GetValue();
                                }
                                else if (cmb_CompanyQBField.Text == "First Last")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.Contact.GetValue();
                                }
                                else if (cmb_CompanyQBField.Text == "Account Number")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.AccountNumber.GetValue();
                                }
                                else if (cmb_CompanyQBField.Text == "Business Phone Number")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.Phone.GetValue();
                                }
                                else if (cmb_CompanyQBField.Text == "Email Address")
                                {
                                    CompQBCache[k].MatchCrit = (string)cr.Email.GetValue();
                                }
                            }
                            catch
                            {
                            }
                            k++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares every company row with every QuickBooks vendor, ignoring case, and on a match
        /// fills row k of grid_CompMatchData, which CompLoadGrid built in CompCache order. When
        /// several vendors match one company, each later match overwrites the cells, so the last
        /// match in CompQBCache wins. An exception on one pair is swallowed and the scan moves on.
        /// </summary>
        public void CompMatchyMatch()
        {

            try
            {

                for (int k = 0; k < CompCache.Length; k++)
                {
                    for (int j = 0; j < CompQBCache.Length; j++)
                    {
                        if (CompQBCache[j].SkipMe)
                            continue;
                        try
                        {
                            string Source = CompCache[k].MatchCrit.ToUpper();
                            string Target = CompQBCache[j].MatchCrit.ToUpper();

                            // For phone matching, hyphens, dots, commas and spaces are stripped,
                            // so "555-010 2000" and "555.010.2000" both become "5550102000".
                            // Parentheses are kept, so "(555) 010-2000" becomes "(555)0102000" and
                            // still differs.
                            if (cmb_CompanyQBField.Text == "Business Phone Number")
                            {
                                Source = Source.Replace("-", "").Replace(".", "").Replace(",", "").Replace(" ", "");
                                Target = Target.Replace("-", "").Replace(".", "").Replace(",", "").Replace(" ", "");
                            }

                            if (Source == Target)
                            {
                                // Cell 2 carries the "Link" mark, cell 3 the vendor name, cell 4
                                // the vendor contact, and the QBAccountNumber column the vendor
                                // ListID.
                                this.grid_CompMatchData.Rows[k].Cells[2].Value = "Link";
                                this.grid_CompMatchData.Rows[k].Cells[4].Value = CompQBCache[j].Fullname;
                                this.grid_CompMatchData.Rows[k].Cells[3].Value = CompQBCache[j].Company;
                                this.grid_CompMatchData.Rows[k].Cells["QBAccountNumber"].Value = CompQBCache[j].QBAccountNumber;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Adds company-grid rows in CompCache order, so the n-th added row belongs to
        /// CompCache[n]. The mark and name cells start empty until CompMatchyMatch fills them.
        /// </summary>
        public void CompLoadGrid()
        {
            // One array is reused for every row; DataGridView Rows.Add copies the values into new
            // cells, so overwriting the array on the next pass leaves earlier rows intact.
            string[] Row3 = new string[6];
            int i = 0;

            while (i < CompCache.Length)
            {
                Row3[0] = (string)CompCache[i].Guid;
                Row3[1] = (string)CompCache[i].Company;
                Row3[2] = "";
                Row3[3] = "";
                Row3[4] = "";
                Row3[5] = "";
                this.grid_CompMatchData.Rows.Add((object[])Row3);
                i++;
            }
        }


        /// <summary>
        /// Builds grid_MatchData the same way from CCache, with an extra contact column.
        /// ProcessLink later relies on row j belonging to CCache[j] and on cell 3 holding the link
        /// mark.
        /// </summary>
        public void LoadGrid()
        {

            string[] Row2 = new string[7];

            int i = 0;
            while (i < CCache.Length)
            {
                Row2[0] = (string)CCache[i].Guid;
                Row2[1] = (string)CCache[i].Company;
                Row2[2] = (string)CCache[i].Contact;
                Row2[3] = "";
                Row2[4] = "";
                Row2[5] = "";
                Row2[6] = "";
                this.grid_MatchData.Rows.Add((object[])Row2);
                i++;
            }
        }

        /// <summary>
        /// Walks the contact grid in CCache order. For each row whose cell 3 reads "Link", it loads
        /// the Act contact by the GUID in cell 0 and stores the text of cell 6 in the QuickBooks ID
        /// field. Rows with any other mark are left untouched.
        /// </summary>
        public void ProcessLink()
        {
            // The contact field that holds the QuickBooks internal ID (ContactLink writes the same
            // one) receives the accounting reference.
            ContactFieldDescriptor field = QBCore.fd_QBInternalID;
            int j = 0;
            while (j < CCache.Length)
            {
                // The counter is zero-based and counts every row, linked or not; DoEvents keeps
                // the label repainting during the loop.
                lbl_status.Text = "Importing Vendor Information: " + j.ToString();
                Application.DoEvents();
                bool val = this.grid_MatchData.Rows[j].Cells[3].Value.ToString() == "Link";
                if (val)
                {
                    Guid[] g = new Guid[1];
                    // Cell 0 must hold a GUID string. GetContactsByID is given a one-element
                    // array, and the first contact returned is used.
                    g[0] = new Guid((string)this.grid_MatchData.Rows[j].Cells[0].Value.ToString());
                    Contact c = QBCore._act.ActFramework.Contacts.GetContactsByID(null, g)[0];
                    c.Update();
                    // The value is set on the contact and then saved by the Update call that
                    // follows.
                    field.SetValue(c, this.grid_MatchData.Rows[j].Cells[6].Value.ToString());
                    c.Update();
                }
                j++;
            }
        }
    }
}

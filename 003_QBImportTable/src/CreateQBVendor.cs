/*
 * Builds a QuickBooks vendor from the current Act contact through a small dialog. On load, several
 * name candidates taken from the contact's mapped fields are added to the name combo, and each
 * later successful step overwrites its text. On Create, contact values are read (mapped field
 * first, then a standard Act field), a VendorAdd request goes out in its own QBFC session, and a
 * second session queries vendors changed around now to find the new vendor's ListID by exact name.
 * That ListID is written into the contact, or into the linked company and all its contacts. The
 * user may then ask QuickBooks to display the vendor. The steps share the QBCore static state, the
 * Created flag and VendorID, and must run in this order because each later step depends on
 * VendorID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Act.UI;
using Act.Shared.Diagnostics;
using Act.Shared.Collections;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using PrivaNia;
using Keystroke.InteropQBFC8;
namespace QBImportTable
{
    /// <summary>
    /// Modal dialog whose only output is the QuickBooks vendor and the ID fields it writes into
    /// Act.
    /// </summary>
    public class CreateQBVendor : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.SimpleButton btn_Create;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Its text is sent as the vendor Name and NameOnCheck, and is later compared with each
        /// returned vendor's Name to pick out the new vendor.
        /// </summary>
        public DevExpress.XtraEditors.ComboBoxEdit cmb_CustomerName;

        public CreateQBVendor()
        {
            // Wires the Load event to CreateQB_Load and both buttons to their click handlers, so
            // the combo is filled before the user sees it.
            InitializeComponent();
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            // No QuickBooks call or Act write has happened yet, so cancelling leaves everything
            // unchanged.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        public void btn_Create_Click(object sender, EventArgs e)
        {
            // An empty name stops here before any session is opened.
            if (cmb_CustomerName.Text == "")
            {
                MessageBox.Show("Please enter a Vendor Name.");
                return;
            }
            // Only the two catch blocks below set this to true, on failure. When it is true, the
            // final prompt is skipped and the failure message is shown.
            Boolean Created = false;
            // Stays empty unless the vendor query finds a vendor whose name matches the combo text
            // exactly.
            string VendorID = "";
            // The ListID is written into the contact's QuickBooks internal ID field, on the contact
            // and on every contact updated further down.
            ContactFieldDescriptor cfd = QBCore.fd_QBInternalID;

            // Each value starts empty. A lookup that throws leaves the empty default, so the
            // request then sends empty strings for that field.
            string BillAddress1 = "";
            string BillAddress2 = "";
            string BillAddress3 = "";
            string BillAddress4 = "";
            string BillAddress5 = "";
            string BillCity = "";
            string BillState = "";
            string BillZip = "";
            string BillCountry = "";
            string Phone = "";
            string AltPhone = "";
            string Fax = "";
            string Email = "";

            // Pattern repeated for each value: read the mapped field and, if that throws, read the
            // standard Act field by its display name. If both throw, the value stays empty.
            try
            {
                BillAddress1 = QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillAddress1 = FieldFinder.FindContactField("Address 1").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            try
            {
                BillAddress2 = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillAddress2 = FieldFinder.FindContactField("Address 2").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            try
            {
                BillAddress3 = QBCore.MapFD_BillA3.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillAddress3 = "";
                }
                catch
                {
                }
            }
            try
            {
                BillAddress4 = QBCore.MapFD_BillA4.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillAddress4 = "";
                }
                catch
                {
                }
            }
            try
            {
                BillAddress5 = QBCore.MapFD_BillA5.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillAddress5 = "";
                }
                catch
                {
                }

            }
            try
            {
                BillCity = QBCore.MapFD_BillCity.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                // Each fallback is read separately, so a missing mapping for one value doesn't
                // affect the others.
                try
                {
                    BillCity = FieldFinder.FindContactField("City").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            try
            {
                BillState = QBCore.MapFD_BillState.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillState = FieldFinder.FindContactField("State").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            try
            {
                BillZip = QBCore.MapFD_BillZip.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                // "Zip" is tried first, then "ZIP Code". "Postal Code" is tried only if "ZIP Code"
                // throws. A found "ZIP Code" overwrites a "Zip" value. If "Zip" succeeds and the
                // other two both throw, the outer catch keeps the "Zip" value.
                try
                {
                    try
                    {
                        BillZip = FieldFinder.FindContactField("Zip").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    }
                    catch
                    {
                    }
                    try
                    {
                        BillZip = FieldFinder.FindContactField("ZIP Code").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    }
                    catch
                    {
                        BillZip = FieldFinder.FindContactField("Postal Code").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    }
                }
                catch
                {
                }
            }
            try
            {
                BillCountry = QBCore.MapFD_BillCountry.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    BillCountry = FieldFinder.FindContactField("Country").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            try
            {
                Phone = QBCore.MapFD_Phone.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    Phone = FieldFinder.FindContactField("Phone").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            // The alternate phone has no standard fallback field.
            try
            {
                AltPhone = QBCore.MapFD_AltPhone.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    AltPhone = "";
                }
                catch
                {
                }
            }
            try
            {
                Fax = QBCore.MapFD_Fax.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                // "Fax Phone" is tried before "Fax". If both throw, Fax stays empty.
                try
                {
                    try
                    {
                        Fax = FieldFinder.FindContactField("Fax Phone").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    }
                    catch
                    {
                        Fax = FieldFinder.FindContactField("Fax").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    }
                }
                catch
                {
                }
            }
            try
            {
                Email = QBCore.MapFD_Email.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
                try
                {
                    Email = FieldFinder.FindContactField("E-mail").GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
            }
            // Any exception from opening the session through DoRequests lands in the catch below.
            // Whether the add succeeded is judged later by the vendor query, not by this block's
            // response.
            try
            {
                QBSessionManager QBSession = new QBSessionManagerClass();
                QBSession.OpenConnection("", "QBIntergrator");
                // An empty company file name opens the file currently open in QuickBooks, in
                // whatever mode it is in.
                QBSession.BeginSession("", ENOpenMode.omDontCare);


                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(QBSession, 6);
                // With roeContinue, QuickBooks keeps processing the remaining requests in the set
                // after one fails instead of stopping.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                IVendorAdd AddQuery = (IVendorAdd)requestMsgSet.AppendVendorAddRq();


                try
                {
                    // NameOnCheck is set only if setting Name did not throw. Its own failure is
                    // ignored.
                    AddQuery.Name.SetValue(cmb_CustomerName.Text);
                    try
                    {
                        AddQuery.NameOnCheck.SetValue(cmb_CustomerName.Text);
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }

                try
                {
                    // The BillA1 mapping is sent as the vendor's company name only when it is not
                    // empty.
                    if (QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString() != "")
                    {
                        AddQuery.CompanyName.SetValue(QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString());
                    }
                }
                catch
                {
                }

                try
                {
                    // When the BillA2 mapping is the Contact field, the contact's own name
                    // properties are used. Otherwise its value is parsed as "Last, First" or
                    // "First Last".
                    if (QBCore.MapFD_BillA2.DisplayName == "Contact")
                    {
                        AddQuery.FirstName.SetValue(QBCore._act.ApplicationState.CurrentContact.FirstName);
                        AddQuery.LastName.SetValue(QBCore._act.ApplicationState.CurrentContact.LastName);
                        AddQuery.Contact.SetValue(QBCore._act.ApplicationState.CurrentContact.FullName);
                    }
                    else
                    {
                        string ContactName = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                        AddQuery.Contact.SetValue(ContactName);
                        string FirstName = "";
                        string LastName = "";
                        // Example "Smith, John": Comma is 5, LastName is "Smith", and the part
                        // from the comma on, ", John", loses commas and spaces to give "John". A
                        // comma at index 0 falls through to the space case.
                        int Comma = ContactName.IndexOf(',');
                        if (Comma > 0)
                        {
                            LastName = ContactName.Substring(0, Comma).Replace(",", "").Replace(" ", "");
                            FirstName = ContactName.Substring(Comma, ContactName.Length - Comma).Replace(",", "").Replace(" ", "");
                            AddQuery.FirstName.SetValue(FirstName);
                            AddQuery.LastName.SetValue(LastName);
                        }
                        else
                        {
                            // Example "John Smith": Space is 4, FirstName is "John" and LastName
                            // is taken from the space onward. A value with neither a comma nor a
                            // space sets only Contact.
                            int Space = ContactName.IndexOf(' ');
                            if (Space > 0)
                            {
                                FirstName = ContactName.Substring(0, Space);
                                LastName = ContactName.Substring(Space, ContactName.Length - Space);
                                AddQuery.FirstName.SetValue(FirstName);
                                AddQuery.LastName.SetValue(LastName);
                            }
                        }
                    }
                }
                catch
                {
                }

                string CompanyName = "";
                try
                {
                    CompanyName = QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                }
                catch
                {
                }
                if (CompanyName != "")
                {
                    try
                    {
                        // The mapped fields are read again here directly, not through the
                        // variables gathered above.
                        AddQuery.VendorAddress.Addr1.SetValue(QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr2.SetValue(QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr3.SetValue(BillAddress3);
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr4.SetValue(BillAddress4);
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr5.SetValue(BillAddress5);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        // Without a company, only four address lines are filled, so Addr5 is left
                        // unset.
                        AddQuery.VendorAddress.Addr1.SetValue(QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString());
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr2.SetValue(BillAddress3);
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr3.SetValue(BillAddress4);
                    }
                    catch
                    {
                    }
                    try
                    {
                        AddQuery.VendorAddress.Addr4.SetValue(BillAddress5);
                    }
                    catch
                    {
                    }
                }
                // City, state, postal code and country go out as gathered, empty strings included.
                try
                {
                    AddQuery.VendorAddress.City.SetValue(BillCity);
                }
                catch
                {
                }
                try
                {
                    AddQuery.VendorAddress.State.SetValue(BillState);
                }
                catch
                {
                }
                try
                {
                    AddQuery.VendorAddress.PostalCode.SetValue(BillZip);
                }
                catch
                {
                }
                try
                {
                    AddQuery.VendorAddress.Country.SetValue(BillCountry);
                }
                catch
                {
                }


                // The phone, fax and email values are each set in their own try, so one rejected
                // value doesn't stop the rest.
                try
                {
                    AddQuery.Phone.SetValue(Phone);
                }
                catch
                {
                }
                try
                {
                    AddQuery.AltPhone.SetValue(AltPhone);
                }
                catch
                {
                }
                try
                {
                    AddQuery.Fax.SetValue(Fax);
                }
                catch
                {
                }
                try
                {
                    AddQuery.Email.SetValue(Email);
                }
                catch
                {
                }
                try
                {
                    string alt = "";
                    alt = QBCore.MapFD_AltContact.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    // The alternate contact is added only when it is not empty, and a read failure
                    // skips it.
                    if (alt != "")
                    {
                        AddQuery.AltContact.SetValue(alt);
                    }
                }
                catch
                {
                }


                // Sends the single add request. Only after this returns are the session and
                // connection closed.
                IMsgSetResponse responseMsgSet = QBSession.DoRequests(requestMsgSet);

                QBSession.EndSession();
                QBSession.CloseConnection();

            }
            catch
            {
                // Reached when anything in the add block throws, including failing to connect to
                // QuickBooks. Created becomes true, so the final prompt is skipped.
                MessageBox.Show("This Contact is not allowed to be a Vendor inside of Quickbooks. There may already be a Vendor with this contacts Information");
                Created = true;

            }
            // A fresh session looks up the just-added vendor, because the add's response is not
            // read for its ListID.
            try
            {
                QBSessionManager QBSession = new QBSessionManagerClass();
                QBSession.OpenConnection("", "QBIntergrator");
                QBSession.BeginSession("", ENOpenMode.omDontCare);

                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(QBSession, 6);
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                IVendorQuery VendorQuery = (IVendorQuery)requestMsgSet.AppendVendorQueryRq();
                {
                    IORVendorListQuery ItemListQuery = VendorQuery.ORVendorListQuery;
                    {

                        // The filter covers vendors modified from 24 hours before now to 24 hours
                        // after, which includes a vendor added moments ago without listing every
                        // vendor.
                        DateTime day = DateTime.Now.AddDays(-1);
                        ItemListQuery.VendorListFilter.FromModifiedDate.SetValue(day, true);
                        day = DateTime.Now.AddDays(+1);
                        ItemListQuery.VendorListFilter.ToModifiedDate.SetValue(day, true);
                    }
                }
                IMsgSetResponse responseMsgSet = QBSession.DoRequests(requestMsgSet);

                IResponseList responseList = responseMsgSet.ResponseList;
                QBSession.EndSession();
                QBSession.CloseConnection();
                // Lets pending UI messages run before the response list is walked, since the
                // session is already closed.
                Application.DoEvents();
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    IResponse response = (IResponse)responseList.GetAt(i);
                    // Only responses with a Detail and the type code checked here are treated as
                    // vendor lists.
                    if (response.Detail != null && response.Type.GetValue() == 1110)
                    {
                        //Code to check to see if the vendor matches the one we just created

                        IVendorRetList vendorRetList = (IVendorRetList)response.Detail;
                        for (int j = 0; j <= vendorRetList.Count - 1; j++)
                        {
                            IVendorRet vendorRet = (IVendorRet)vendorRetList.GetAt(j);
                            // Exact, case-sensitive comparison with the combo text. If several
                            // vendors in the window share the name, each match is written to the
                            // contact, and the last one's ListID ends up in VendorID.
                            Boolean Match = (bool)(vendorRet.Name.GetValue() == cmb_CustomerName.Text);
                            if (Match)
                            {
                                string ID = vendorRet.ListID.GetValue();
                                VendorID = ID;

                                // The same Update, SetValue, Update sequence is used for the
                                // company and for each contact below.
                                QBCore._act.ApplicationState.CurrentContact.Update();
                                cfd.SetValue(QBCore._act.ApplicationState.CurrentContact, ID);
                                QBCore._act.ApplicationState.CurrentContact.Update();
                            }
                        }
                    }
                }

            }
            catch
            {
                // A failure here also sets Created, so the success prompt is skipped even if the
                // add itself went through.
                MessageBox.Show("Error, Could not Finalise  Vendor on File");
                Created = true;
            }
            // This step runs whether or not a ListID was found, so VendorID is written as it
            // stands, even when it is empty.
            try
            {
                ContactList contacts;
                // With company linking on, the ID goes into the company's QuickBooks ID field and
                // then into every contact of that company. Otherwise only the current contact,
                // wrapped in a list, is updated.
                if (QBCore.pref_CompanyLink)
                {
                    CompanyFieldDescriptor companyField = QBCore.fdC_QBInternalID;
                    Guid[] companyIds = new Guid[1];
                    companyIds[0] = QBCore._act.ApplicationState.CurrentContact.CompanyID;
                    // Exactly one company ID is requested and element 0 is used. If this lookup or
                    // any later write throws, the empty catch skips every remaining contact
                    // update, including the current contact's.
                    Company company = QBCore._act.ActFramework.Companies.GetCompaniesByID((SortCriteria[])null, companyIds)[0];
                    company.Update();
                    companyField.SetValue(company, VendorID);
                    company.Update();
                    contacts = company.GetContacts((SortCriteria[])null);
                }
                else
                {
                    contacts = QBCore._act.ActFramework.Contacts.GetContactAsContactList(QBCore._act.ApplicationState.CurrentContact);
                }
                for (int i = 0; i < contacts.Count; i++)
                {
                    contacts[i].Update();
                    cfd.SetValue(contacts[i], VendorID);
                    contacts[i].Update();
                }
            }
            catch
            {
            }
            // The offer to open the vendor needs the new vendor's ListID: when none was found, the
            // vendor was not created.
            if (!Created && VendorID != "")
            {
                // Reached only when neither step failed and a ListID was found. Answering Yes
                // opens a third session to display the vendor.
                DialogResult Answer = MessageBox.Show(this, "The Vendor has been created. Would you like to open it in Quickbooks?", "Create Vendor", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                if (Answer == System.Windows.Forms.DialogResult.Yes)
                {
                    QBSessionManager QBSession = new QBSessionManagerClass();
                    QBSession.OpenConnection("", "QBIntergrator");
                    QBSession.BeginSession("", ENOpenMode.omDontCare);

                    IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(QBSession, 6);
                    requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

                    // A ListDisplayMod request for a vendor ListID asks QuickBooks to open that
                    // vendor's record on screen. This block has no try, so an exception here
                    // leaves the click handler.
                    IListDisplayMod VendorListDisplayModRq = (IListDisplayMod)requestMsgSet.AppendListDisplayModRq();
                    {
                        VendorListDisplayModRq.ListID.SetValue(VendorID);
                        VendorListDisplayModRq.ListDisplayModType.SetValue(ENListDisplayModType.ldmtVendor);
                    }
                    IMsgSetResponse responseMsgSet = QBSession.DoRequests(requestMsgSet);

                    QBSession.EndSession();
                    QBSession.CloseConnection();
                }
            }
            else
            {
                // Shown whenever the prompt is skipped. After a caught failure, it follows the
                // message that catch already showed.
                MessageBox.Show("The Vendor could not be created in Quickbooks.");
            }
            // Refreshes the current Act view by name so the newly written ID fields show. The form
            // then closes without setting DialogResult, so a modal caller sees Cancel.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());
            this.Close();
        }

        /// <summary>
        /// Four independent steps run in order, and each one that doesn't throw may overwrite the
        /// combo text. The last step, the BillA1 value, wins whenever it can be read, even if it is
        /// empty, in which case Create asks for a name.
        /// </summary>
        public void CreateQB_Load(object sender, EventArgs e)
        {
            try
            {
                // The raw BillA2 value is always the first candidate item. Later steps may add the
                // same text again.
                this.cmb_CustomerName.Properties.Items.Add(QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString());
                this.cmb_CustomerName.Text = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
            }
            try
            {
                if (QBCore.MapFD_BillA2.DisplayName == "Contact")
                {
                    // Contact-field mapping gives "Last, First" from the contact's name
                    // properties.
                    string fullName = string.Format("{0}, {1}", QBCore._act.ApplicationState.CurrentContact.LastName, QBCore._act.ApplicationState.CurrentContact.FirstName);
                    this.cmb_CustomerName.Properties.Items.Add(fullName);
                    this.cmb_CustomerName.Text = fullName;
                }
                else
                {
                    string displayName = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                    // A value with a comma past index 0 is kept as is. A spaced value is turned
                    // around, so "John Smith" gives FirstName "John", LastName " Smith" without
                    // spaces, which is "Smith", and the item "Smith, John".
                    if (displayName.IndexOf(',') > 0)
                    {
                        this.cmb_CustomerName.Properties.Items.Add(displayName);
                        this.cmb_CustomerName.Text = displayName;
                    }
                    else
                    {
                        int Space = displayName.IndexOf(' ');
                        if (Space > 0)
                        {
                            string FirstName = displayName.Substring(0, Space).Replace(",", "").Replace(" ", "");
                            string LastName = displayName.Substring(Space, displayName.Length - Space).Replace(",", "").Replace(" ", "");
                            this.cmb_CustomerName.Properties.Items.Add(string.Format("{0}, {1}", LastName, FirstName));
                            this.cmb_CustomerName.Text = string.Format("{0}, {1}", LastName, FirstName);
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // A pref_CustomerName of 0 selects "First Last" text, and any other value selects
                // "Last, First". This step only sets the text and adds no items.
                if (QBCore.pref_CustomerName == 0)
                {
                    if (QBCore.MapFD_BillA2.DisplayName == "Contact")
                    {
                        this.cmb_CustomerName.Text = QBCore._act.ApplicationState.CurrentContact.FullName;
                    }
                    else
                    {
                        string displayName = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                        int Comma = displayName.IndexOf(',');
                        if (Comma > 0)
                        {
                            string LastName = displayName.Substring(0, Comma).Replace(",", "").Replace(" ", "");
                            // Example "Smith, John": LastName is "Smith", FirstName is ", John"
                            // without commas and spaces, which is "John", and the text becomes
                            // "John Smith".
                            string FirstName = displayName.Substring(Comma, displayName.Length - Comma).Replace(",", "").Replace(" ", "");
                            this.cmb_CustomerName.Text = string.Format("{0} {1}", FirstName, LastName);
                        }
                        else if (displayName.IndexOf(' ') > 0)
                        {
                            // A name with a space but no comma is already in "First Last" form. A
                            // name with neither keeps the earlier text.
                            this.cmb_CustomerName.Text = displayName;
                        }
                    }
                }
                else
                {
                    if (QBCore.MapFD_BillA2.DisplayName == "Contact")
                    {
                        this.cmb_CustomerName.Text = string.Format("{0}, {1}", QBCore._act.ApplicationState.CurrentContact.LastName, QBCore._act.ApplicationState.CurrentContact.FirstName);
                    }
                    else
                    {
                        string displayName = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                        if (displayName.IndexOf(',') > 0)
                        {
                            // In "Last, First" mode, a comma-separated value is used unchanged.
                            this.cmb_CustomerName.Text = displayName;
                        }
                        else
                        {
                            int Space = displayName.IndexOf(' ');
                            if (Space > 0)
                            {
                                string FirstName = displayName.Substring(0, Space).Replace(",", "").Replace(" ", "");
                                string LastName = displayName.Substring(Space, displayName.Length - Space).Replace(",", "").Replace(" ", "");
                                // "John Smith" becomes "Smith, John" by the same split used in the
                                // second step.
                                this.cmb_CustomerName.Text = string.Format("{0}, {1}", LastName, FirstName);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                // The BillA1 value is added last and replaces the text whenever reading it doesn't
                // throw, so a contact with a company mapping defaults to the company value.
                this.cmb_CustomerName.Properties.Items.Add(QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString());
                this.cmb_CustomerName.Text = QBCore.MapFD_BillA1.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer, and only if it was ever created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form releases its own handle and child controls whatever the flag is.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.btn_Create = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmb_CustomerName = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_CustomerName.Properties)).BeginInit();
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
            this.cmb_CustomerName.Location = new System.Drawing.Point(94, 9);
            this.cmb_CustomerName.Name = "cmb_CustomerName";
            this.cmb_CustomerName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmb_CustomerName.Size = new System.Drawing.Size(173, 20);
            this.cmb_CustomerName.TabIndex = 4;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(76, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = "Vendor Name";
            // 
            // CreateQBVendor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 79);
            this.Controls.Add(this.cmb_CustomerName);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Create);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CreateQBVendor";
            this.ShowIcon = false;
            this.Text = "Create Vendor";
            this.Load += new System.EventHandler(this.CreateQB_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cmb_CustomerName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

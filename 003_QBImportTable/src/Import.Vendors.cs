/*
 * Reads vendors from QuickBooks with one qbXML VendorQueryRq and copies each vendor's details onto
 * every Act contact whose QuickBooks Internal ID field equals the vendor's ListID, then saves that
 * contact. Date1 and Date2 are placed inside the query element as they are, so callers must pass
 * qbXML fragments. Read turns a value that cannot be reached into null, and SetVendorValue skips
 * nulls, so missing data leaves a contact's existing values unchanged. A failure on one vendor is
 * swallowed and the loop goes on, while failures outside the loop are logged.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class Import
    {
        /// <summary>
        /// The vendors QuickBooks changed in the contact window: each contact linked to one (by its
        /// QuickBooks Internal ID) gets the vendor's current name, address, phones, e-mail, terms
        /// and account number, in the fields the vendor link writes (VendorLink).
        /// </summary>
        public void SoloVendor(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, QBSessionManager sessionManager)
        {
            try
            {
                lbl_status.Text = "Importing vendors...";
                // Lets the label repaint while the import runs on the UI thread.
                Application.DoEvents();
                QBCore.NewQBMsgSetRequest(sessionManager, 6);
                string request = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + QBCore.QBXMLVersion
                    + "<QBXML><QBXMLMsgsRq onError=\"continueOnError\"><VendorQueryRq requestID=\"1\">"
                    + Date1 + Date2 + "</VendorQueryRq></QBXMLMsgsRq></QBXML>";
                IMsgSetResponse responseSet = sessionManager.DoRequestsFromXMLString(request);
                // The request holds a single query, so only the first response is read.
                IResponse response = responseSet.ResponseList.GetAt(0);
                IVendorRetList vendors = response.Detail as IVendorRetList;
                // If the response carries no vendor list, nothing is updated and nothing is
                // logged.
                if (vendors == null)
                    return;

                // The column is looked up once and reused in each vendor's criteria.
                CriteriaColumn idColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                for (int i = 0; i < vendors.Count; i++)
                {
                    IVendorRet vendor = vendors.GetAt(i);
                    lbl_status.Text = "Importing vendor " + (i + 1) + " of " + vendors.Count;
                    Application.DoEvents();
                    try
                    {
                        string listId = vendor.ListID.GetValue();
                        // There is one criterion, an exact match on ListID. A vendor with no
                        // linked contacts yields an empty list, and a vendor linked to several
                        // contacts updates all of them.
                        Criteria[] criteria = { new Criteria(LogicalOperator.And, 0, 0, idColumn, OperatorEnum.EqualTo, listId) };
                        ContactList contacts = actApplication.ActFramework.Lookups.LookupContactsReplace(criteria, true, true).GetContacts(null);
                        for (int c = 0; c < contacts.Count; c++)
                        {
                            Contact contact = contacts[c];
                            // Every matched contact is marked as a vendor, whatever its record
                            // type was before.
                            SetVendorValue(QBCore.QB_RecordType, contact, "Vendor");
                            // The vendor's name goes into the customer-name field.
                            SetVendorValue(QBCore.QB_CustomerName, contact, Read(() => vendor.Name.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillA1, contact, Read(() => vendor.VendorAddress.Addr1.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillA2, contact, Read(() => vendor.VendorAddress.Addr2.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillA3, contact, Read(() => vendor.VendorAddress.Addr3.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillCity, contact, Read(() => vendor.VendorAddress.City.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillState, contact, Read(() => vendor.VendorAddress.State.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillZip, contact, Read(() => vendor.VendorAddress.PostalCode.GetValue()));
                            SetVendorValue(QBCore.MapFD_BillCountry, contact, Read(() => vendor.VendorAddress.Country.GetValue()));
                            SetVendorValue(QBCore.MapFD_Phone, contact, Read(() => vendor.Phone.GetValue()));
                            SetVendorValue(QBCore.MapFD_AltPhone, contact, Read(() => vendor.AltPhone.GetValue()));
                            SetVendorValue(QBCore.MapFD_Fax, contact, Read(() => vendor.Fax.GetValue()));
                            SetVendorValue(QBCore.MapFD_Email, contact, Read(() => vendor.Email.GetValue()));
                            SetVendorValue(QBCore.MapFD_Terms, contact, Read(() => vendor.TermsRef.FullName.GetValue()));
                            SetVendorValue(QBCore.MapFD_AccountNumber, contact, Read(() => vendor.AccountNumber.GetValue()));
                            // Fields that failed to set are skipped, and the rest are still saved.
                            // If Update throws, the vendor-level catch skips any remaining
                            // contacts of this vendor.
                            contact.Update();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the per-vendor try, such as the request or
                // response lookup.
                MyEventLog.WriteEntry(QBCommon.logEventSource, "Vendor import: " + ex.Message, Classes.LogLevel.ERROR);
            }
        }

        // A value QuickBooks left out reads as null, and is not written.
        private static string Read(Func<string> value)
        {
            try
            {
                // The whole property chain runs inside the try. For example, a null VendorAddress
                // makes .Addr1 throw, Read returns null, and the address field is left as it was.
                return value();
            }
            catch
            {
                return null;
            }
        }

        private static void SetVendorValue(ContactFieldDescriptor field, Contact contact, string value)
        {
            // A null descriptor or value leaves the contact's field as it was.
            if (field == null || value == null)
                return;
            try
            {
                // Errors are swallowed so that one bad field does not stop the others from being
                // set.
                field.SetValue(contact, value);
            }
            catch
            {
            }
        }
    }
}

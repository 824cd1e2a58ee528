/*
 * Builds contacts from customer records by walking the rows of grid_QBBuild and, for each row
 * whose fourth cell matches the string looked up under key 2576, scanning every customer query
 * response in BuildresponseList for customers whose ListID equals the row's first cell. Each match
 * creates a new contact through actFramework. Name, company and the row's cells 4 and 5 are filled
 * first. Bill-address lines are then chosen for the name parts by comparing them with the
 * customer's name, contact and company, and the remaining values follow. grid_QBBuild and
 * BuildresponseList are only read here, so if either is empty no contact is made and only the
 * closing log line is written. Nearly every read and write sits in its own try with an empty
 * catch, so one missing value leaves one field unset and does not stop the contact or the loop.
 */
using System;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using System.ServiceProcess;
using System.Data;
using QBImportTable.Classes;

namespace QTransactionSync.Service
{
    public partial class Service1 : System.ServiceProcess.ServiceBase
    {
        /// <summary>
        /// Tells the JIT never to inline CreateQB into its callers, so it always runs as its own
        /// method with its own stack frame.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateQB()
        {
            Int32 iRow = 0;
            // Visits every row index from 0 to Count - 1; with zero rows the body never runs and
            // the method goes straight to the log call.
            for (iRow = 0; (iRow <= grid_QBBuild.Rows.Count - 1); iRow++)
            {
                try
                {
                    // Only rows whose fourth cell text equals string 2576 are processed. An empty
                    // cell makes ToString throw; the outer catch then skips only that row, and the
                    // loop carries on.
                    if ((grid_QBBuild.Rows[iRow].Cells[3].Value.ToString() == (string)LookupString(2576)))
                    {
                        // Cell 0 is the key compared with each customer's ListID below; C# string
                        // == is ordinal, so the match is exact and case-sensitive.
                        String MainAccount = grid_QBBuild.Rows[iRow].Cells[0].Value.ToString();
                        // The whole response list is rescanned for every qualifying row, so the
                        // work grows as qualifying rows times responses times customers.
                        for (Int32 iResponse = 0; (iResponse <= BuildresponseList.Count - 1); iResponse++)
                        {
                            IResponse response = (IResponse)BuildresponseList.GetAt(iResponse);
                            // A response with a null Detail carries no record list and is skipped
                            // without reading its Type.
                            if ((response.Detail != null))
                            {
                                Int32 responseType = (Int32)response.Type.GetValue();
                                // Only customer query responses are handled; their Detail is an
                                // ICustomerRetList, which makes the cast on the next line valid,
                                // and every other response type is passed over.
                                if ((responseType == (int)ENResponseType.rtCustomerQueryRs))
                                {
                                    ICustomerRetList customerRetList = (ICustomerRetList)response.Detail;
                                    // Each customer in the list is checked; an empty list simply
                                    // ends this inner loop.
                                    for (Int32 detailIndex1 = 0; (detailIndex1 <= customerRetList.Count - 1); detailIndex1++)
                                    {
                                        ICustomerRet customerRetX1 = (ICustomerRet)customerRetList.GetAt(detailIndex1);
                                        // If anything outside the inner tries throws, such as a
                                        // null ListID, CreateContact or either Update, only this
                                        // customer is dropped and the loop moves to the next one.
                                        try
                                        {
                                            String sMainAccount = (String)customerRetX1.ListID.GetValue();
                                            // Every matching customer yields a brand new contact,
                                            // so two customers with the same ListID, or a second
                                            // run over the same rows, each create another contact.
                                            if ((sMainAccount == MainAccount))
                                            {
                                                Act.Framework.Contacts.Contact contact = actFramework.Contacts.CreateContact();
                                                try
                                                {
                                                    // The full name comes from the customer's Contact
                                                    // value first; if that read throws, first and last
                                                    // name are joined with one space, so "Ann" and "Lee"
                                                    // give "Ann Lee", and if that also throws the name
                                                    // stays unset.
                                                    contact.FullName = customerRetX1.Contact.GetValue();
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        contact.FullName = String.Format("{0} {1}", customerRetX1.FirstName.GetValue(), customerRetX1.LastName.GetValue());
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                // This first save happens once the name is set,
                                                // before any other field; a later throw that escapes
                                                // the field tries therefore still leaves a saved
                                                // contact carrying at least its name.
                                                contact.Update();
                                                try
                                                {
                                                    contact.Company = customerRetX1.CompanyName.GetValue();
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    // Stores the row's ListID on the contact through
                                                    // MatchNameField.
                                                    MatchNameField.SetValue(contact, MainAccount);
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    // Cells 4 and 5 come from the grid row, not the
                                                    // customer; an empty cell makes ToString throw, and
                                                    // only that field is left unset.
                                                    ContactIdField.SetValue(contact, grid_QBBuild.Rows[iRow].Cells[4].Value.ToString());
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    CompanyField.SetValue(contact, grid_QBBuild.Rows[iRow].Cells[5].Value.ToString());
                                                }
                                                catch
                                                {
                                                }
                                                // nAddr1 selects which three bill-address lines feed
                                                // the first, middle and last name fields. It starts
                                                // at 0 and stays 0 if the classification block below
                                                // throws.
                                                Int32 nAddr1 = 0;
                                                try
                                                {
                                                    String sName = "";
                                                    String sContact = "";
                                                    String sCompany = "";
                                                    String sAddr1 = "";
                                                    String sAddr2 = "";
                                                    try
                                                    {
                                                        // Each value is upper-cased so the comparisons below
                                                        // ignore case; a missing value throws, is caught,
                                                        // and leaves the string empty.
                                                        sName = (String)customerRetX1.Name.GetValue().ToUpper();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        sContact = (String)customerRetX1.Contact.GetValue().ToUpper();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        sCompany = (String)customerRetX1.CompanyName.GetValue().ToUpper();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        sAddr1 = (String)customerRetX1.BillAddress.Addr1.GetValue().ToUpper();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        sAddr2 = (String)customerRetX1.BillAddress.Addr2.GetValue().ToUpper();
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    // SEmail and SEmail2 act as flags: "<NA>" means that
                                                    // address line differs from the name, contact and
                                                    // company, and "" means it repeats one of them.
                                                    String SEmail = "<NA>";
                                                    String SEmail2 = "<NA>";
                                                    // The condition reduces to sAddr1 equal to sCompany,
                                                    // sName or sContact. For example, company "Acme" and
                                                    // Addr1 "ACME" are both "ACME" after upper-casing,
                                                    // so SEmail becomes "". If both Addr1 and the
                                                    // company are missing, both strings are empty and
                                                    // also count as a match.
                                                    if (!(!(sAddr1 == sCompany) && !(sAddr1 == sName)) || (sAddr1 == sContact))
                                                        SEmail = "";
                                                    if (!(!(sAddr2 == sCompany) && !(sAddr2 == sName)) || (sAddr2 == sContact))
                                                        SEmail2 = "";
                                                    // Both lines repeat a name gives 0 (Addr3 to Addr5
                                                    // used), only Addr1 repeats gives 1 (Addr2 to
                                                    // Addr4), neither repeats gives 2 (Addr1 to Addr3).
                                                    // When only Addr2 repeats, none of the three
                                                    // branches is taken and nAddr1 keeps 0.
                                                    if ((SEmail == "" && SEmail2 == ""))
                                                        nAddr1 = 0;
                                                    else if ((SEmail == "" && SEmail2 != ""))
                                                        nAddr1 = 1;
                                                    else if ((SEmail != "" && SEmail2 != ""))
                                                        nAddr1 = 2;
                                                }
                                                catch
                                                {
                                                }
                                                // Skips the address lines that only repeat the name,
                                                // contact or company; each name part is set in its
                                                // own try, so a missing line leaves just that part
                                                // empty.
                                                if ((nAddr1 == 0))
                                                {
                                                    try
                                                    {
                                                        // BillAddress and its lines may be absent on the
                                                        // customer; a null BillAddress throws here and is
                                                        // caught like any other missing value.
                                                        FirstNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr3.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        MiddleNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr4.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        LastNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr5.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else if ((nAddr1 == 1))
                                                {
                                                    // Case 1: Addr1 repeated a name, so the name parts
                                                    // start one line later at Addr2.
                                                    try
                                                    {
                                                        FirstNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr2.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        MiddleNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr3.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        LastNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr4.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // Case 2, and any other value of nAddr1: neither
                                                    // line repeated a name, so the name parts start at
                                                    // Addr1.
                                                    try
                                                    {
                                                        FirstNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr1.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        MiddleNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr2.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                    try
                                                    {
                                                        LastNameField.SetValue(contact, ((String)customerRetX1.BillAddress.Addr3.GetValue()));
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                // Each remaining customer value is copied into one
                                                // contact field inside its own try, so a null
                                                // sub-record such as BillAddress, TermsRef or
                                                // SalesRepRef leaves only the fields that read from
                                                // it unset.
                                                try
                                                {
                                                    AddressField.SetValue(contact, ((String)customerRetX1.BillAddress.City.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    CityField.SetValue(contact, ((String)customerRetX1.BillAddress.State.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    StateField.SetValue(contact, ((String)customerRetX1.BillAddress.PostalCode.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    ZipField.SetValue(contact, ((String)customerRetX1.BillAddress.Country.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    CountryField.SetValue(contact, ((String)customerRetX1.Phone.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    AltPhoneField.SetValue(contact, ((String)customerRetX1.AltPhone.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    PhoneField.SetValue(contact, ((String)customerRetX1.Fax.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    FaxField.SetValue(contact, ((String)customerRetX1.Email.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    // TermsRef and SalesRepRef are references, so their
                                                    // FullName is read rather than the reference itself.
                                                    EmailField.SetValue(contact, ((String)customerRetX1.TermsRef.FullName.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    AltEmailField.SetValue(contact, ((String)customerRetX1.SalesRepRef.FullName.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                try
                                                {
                                                    // The customer's account number is the last value
                                                    // copied before the contact is saved again.
                                                    NoteField.SetValue(contact, ((String)customerRetX1.AccountNumber.GetValue()));
                                                }
                                                catch
                                                {
                                                }
                                                // This second save stores every field set since the
                                                // first Update; if it throws, the catch around this
                                                // customer swallows it and those later fields are
                                                // not saved.
                                                contact.Update();
                                            }
                                        }
                                        catch
                                        {
                                        }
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
            // Runs once after all rows, whether or not any contact was made, logging the string
            // looked up under key 22722 through logger.
            LogMessage(logger, LookupString(22722));
        }
    }
}

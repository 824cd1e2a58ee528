/*
 * Synchronizes the current Act! contact with its QuickBooks customer through QBFC sessions, in
 * either direction. Each sync method first rebuilds the shared static ContactEntries and
 * CompanyEntries arrays. It builds them from the current contact and from all companies. It then
 * queries QuickBooks for the customer whose ListID equals the first contact entry's. The pull
 * copies email, billing, phone, terms, rep and custom extension values onto the Act contact,
 * converting custom values through SetTypedValue. The push sends custom fields as data-extension
 * mods, compares the standard fields, re-reads the customer's EditSequence and sends one customer
 * mod with the changed values. Mappings and preferences come from static members of QBCore.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Shared.Collections;

using Keystroke.InteropQBFC8;
using PrivaNia;
using QBCore = QBImportTable.QBCore;

namespace ActQuickBooksSync
{
    /// <summary>
    /// Holds only static members, so the entry arrays are shared across calls: each run of either
    /// sync method replaces them. The other state these methods read, such as field descriptors,
    /// extension names and preference flags, lives on QBCore and is read fresh at every use.
    /// </summary>
    class QuickBooksSyncService
    {
        /// <summary>
        /// One entry per contact in the working list. ListId is the value of the contact's
        /// QuickBooks internal ID field and is matched against QuickBooks customer ListIDs.
        /// </summary>
        public struct ContactEntry
        {
            /// <summary>
            /// Parsed back with new Guid when a matched contact is loaded, so this text has to be
            /// in a form that constructor accepts; it is written before the QuickBooks ID is read,
            /// so it is set even when that read fails.
            /// </summary>
            public string EntityId;   // Act contact ID
            /// <summary>
            /// Left empty when reading the ID field throws. Both sync methods send entry 0's value,
            /// whatever it is, as the query filter, and then compare every returned ListID against
            /// every entry's value.
            /// </summary>
            public string ListId;     // QuickBooks list ID
        }

        /// <summary>
        /// One entry per Act! company. Name holds the company's QuickBooks internal ID value, not
        /// the company name.
        /// </summary>
        public struct CompanyEntry
        {
            /// <summary>
            /// Filled from each company's ID through ToString, in the same order as the company
            /// list the framework returned.
            /// </summary>
            public string EntityId;   // Act company ID
            /// <summary>
            /// Empty when the ID field cannot be read; the field is found through
            /// FieldFinder.CompFed using the same QBCore.fd_QB_Listid name that the contact side
            /// uses.
            /// </summary>
            public string Name;
            /// <summary>
            /// Both sync methods set it to false for every company before reading that company's
            /// other values, so a company whose ID read fails still has it false.
            /// </summary>
            public bool IsSynced;     // toggled
        }

        /// <summary>
        /// Declared as object and cast to ContactEntry[] at every use, so assigning any other array
        /// type here would surface as InvalidCastException at the first cast. Each sync call
        /// assigns a new array sized to the current contact list.
        /// </summary>
        public static object ContactEntries;  // ContactEntry[]
        /// <summary>
        /// Same object-typed pattern holding CompanyEntry[]; it is rebuilt from every company on
        /// each sync call, so its length follows the company count at that moment.
        /// </summary>
        public static object CompanyEntries;  // CompanyEntry[]

        /// <summary>
        /// Looks up a string-table entry by numeric id and casts the result to string; a null entry
        /// comes back as null, while a non-string entry throws InvalidCastException. Callers in
        /// this class call it again at every use instead of keeping the text.
        /// </summary>
        internal static string GetLocalizedString(int id)
        {
            return (string)StringResources.StringTable.Lookup(id);
        }

        /// <summary>
        /// Writes o into the Act field described by e on record g, choosing a conversion by the
        /// type name s. String and Boolean pass o unchanged; DateTime and three names read from the
        /// string table parse o as text into a DateTime, an Int32 or a decimal. Every failure is
        /// swallowed, so a bad value or an unknown type name leaves the field as it was. The pull
        /// calls it for each matched custom field with a MapFD_CustomN descriptor and its
        /// MapFD_CustomN_Type name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetTypedValue(object e, object g, object o, object s)
        {
            // The outer try also catches a failing cast of s to string and any exception from the
            // string-table lookups used as type names, both of which happen before a branch is
            // chosen.
            try
            {
                // Type names are compared with ordinal string equality, so case and spacing must
                // match exactly; a name such as string in lower case matches no branch and nothing
                // is written.
                if (((string)(s) == (string)("String")) || ((string)(s) == (string)("Boolean")))
                {
                    // Passing o unconverted means the descriptor receives whatever object the
                    // caller supplied; if SetValue rejects it, this inner catch leaves the field
                    // unchanged and the method returns normally.
                    try { ((PropertyDescriptor)e).SetValue(g, o); } catch { }
                }
                else if ((string)(s) == (string)("DateTime"))
                {
                    // The cast (string)o throws InvalidCastException when o is not a string, and
                    // Convert.ToDateTime parses with the current culture; text such as abc throws
                    // FormatException. Either failure is absorbed here and the field keeps its old
                    // value.
                    try { ((PropertyDescriptor)e).SetValue(g, Convert.ToDateTime((string)(o))); } catch { }
                }
                else if ((string)(s) == GetLocalizedString(1838))
                {
                    // For this string-table type name a value of 42 becomes the integer 42, but
                    // 42.5 throws FormatException and a value beyond the Int32 range throws
                    // OverflowException; both leave the field untouched.
                    try { ((PropertyDescriptor)e).SetValue(g, Convert.ToInt32((string)(o))); } catch { }
                }
                else if ((string)(s) == GetLocalizedString(55354) || (string)(s) == GetLocalizedString(55372))
                {
                    // Either of two string-table names leads to a decimal. Convert.ToDecimal uses
                    // the current culture's separators, so the same text can parse to different
                    // values on machines with different settings. A type name that matches none of
                    // the branches falls through and writes nothing.
                    try { ((PropertyDescriptor)e).SetValue(g, Convert.ToDecimal((string)(o))); } catch { }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the same conversion rules as SetTypedValue, branch for branch, with the same
        /// silent handling of every failure; a change to the type names or conversions in one of
        /// the two methods leaves them behaving differently unless both are edited.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ApplyTypedValue(object e, object g, object o, object s)
        {
            // Catches failures of the casts and string-table lookups that decide which branch
            // runs.
            try
            {
                // String and Boolean type names hand o over without any conversion.
                if (((string)(s) == (string)("String")) || ((string)(s) == (string)("Boolean")))
                {
                    // A rejected value is swallowed here, so the caller cannot tell a completed
                    // write from a skipped one.
                    try { ((PropertyDescriptor)e).SetValue(g, o); } catch { }
                }
                else if ((string)(s) == (string)("DateTime"))
                {
                    // Parses o as a current-culture date; unparsable text or a non-string o is
                    // ignored.
                    try { ((PropertyDescriptor)e).SetValue(g, Convert.ToDateTime((string)(o))); } catch { }
                }
                else if ((string)(s) == GetLocalizedString(1838))
                {
                    // Integer conversion; a fractional or out-of-range value throws and the field
                    // is left as it was.
                    try { ((PropertyDescriptor)e).SetValue(g, Convert.ToInt32((string)(o))); } catch { }
                }
                else if ((string)(s) == GetLocalizedString(55354) || (string)(s) == GetLocalizedString(55372))
                {
                    // Decimal conversion shared by two string-table type names; any other name
                    // writes nothing.
                    try { ((PropertyDescriptor)e).SetValue(g, Convert.ToDecimal((string)(o))); } catch { }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Pulls the QuickBooks customer linked to the current Act contact into that contact. It
        /// rebuilds the entry arrays, queries QuickBooks by the first contact entry's ListID and
        /// closes the session. Then, for every returned customer whose ListID matches a contact
        /// entry, it loads that contact and overwrites each mapped field that differs. Contacts
        /// whose email field cannot be read are skipped. Errors during the walk end it silently,
        /// while errors opening the session or building the query propagate to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PullCustomersFromQuickBooks()
        {
            // Working set for the contact side: the current contact wrapped as a list, its count
            // read once, and the descriptor of the field that holds each contact's QuickBooks ID.
            ContactList cntlist;
            Int32 cntCount;
            ContactFieldDescriptor c_CFid;

            // Company-side counterparts; the company pass covers every company that GetCompanies
            // returns, not only companies linked to the current contact.
            CompanyList complist;
            Int32 compCount;
            CompanyFieldDescriptor comp_CFid;

            // One session serves the single customer query; it is ended and closed before any
            // response is processed, so the update phase talks only to Act.
            QBSessionManager mysessmgr;

            // CONTACTS - the current contact as a contactlist
            cntlist = QBCore._act.ActFramework.Contacts.GetContactAsContactList(QBCore._act.ApplicationState.CurrentContact);
            // Count is read once; the loop bound and the array size both come from this same list,
            // so they agree.
            cntCount = cntlist.Count;
            // A fresh array replaces whatever the previous sync call left in the shared field.
            ContactEntries = new ContactEntry[cntlist.Count];

            // The QuickBooks ID field is resolved by the name held in QBCore.fd_QB_Listid; if the
            // lookup yields null, every GetValue call below throws and every ListId ends up empty.
            c_CFid = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Listid);

            // Entry i always describes cntlist[i], so the array keeps the list's order and
            // indices.
            for (int i = 0; i < cntCount; i++)
            {
                try
                {
                    // A ref to the array slot makes the EntityId write land in the stored struct;
                    // assigning through a plain local copy of the struct would change only the
                    // copy.
                    ref ContactEntry r_ContactEntry = ref ((ContactEntry[])ContactEntries)[i];
                    r_ContactEntry.EntityId = (cntlist[i].ID).ToString();
                    // If the QuickBooks internal ID is null, ToString throws. The catch then stores
                    // "" while keeping the EntityId already written above.
                    string valueAsString = c_CFid.GetValue(cntlist[i]).ToString();
                    ((ContactEntry[])ContactEntries)[i].ListId = valueAsString;
                }
                catch
                {
                    ((ContactEntry[])ContactEntries)[i].ListId = "";
                }
            }

            // COMPANY
            complist = QBCore._act.ActFramework.Companies.GetCompanies((SortCriteria[])null);
            // Null sort criteria are passed, so the array keeps whatever order the framework
            // returns the companies in.
            compCount = complist.Count;
            // The company ID field comes from a separate lookup, FieldFinder.CompFed, with the
            // same field name as the contact side; a failing cast here is not caught.
            comp_CFid = (CompanyFieldDescriptor)FieldFinder.CompFed(QBCore.fd_QB_Listid);
            // Sized from the list's own Count, matching compCount read just above.
            CompanyEntries = new CompanyEntry[complist.Count];
            // Per company: reset IsSynced, then record the company ID and its QuickBooks ID,
            // falling back to empty exactly as the contact loop does.
            for (int i = 0; i < compCount; i++)
            {
                ((CompanyEntry[])CompanyEntries)[i].IsSynced = false;

                // The try covers only the two ID reads; IsSynced was already set above it and is
                // unaffected by a failure here.
                try
                {
                    // The ref write again targets the array element itself rather than a copy of
                    // the struct.
                    ref CompanyEntry r_CompanyEntry = ref ((CompanyEntry[])CompanyEntries)[i];
                    r_CompanyEntry.EntityId = (complist[i].ID).ToString();
                    string valueAsString = comp_CFid.GetValue(complist[i]).ToString();
                    ((CompanyEntry[])CompanyEntries)[i].Name = valueAsString;
                }
                catch
                {
                    ((CompanyEntry[])CompanyEntries)[i].Name = "";
                }
            }

            // QUERY - setup session/msg/query
            mysessmgr = new QBSessionManagerClass();
            // Opens the QBFC connection with two string-table entries as its arguments; a failure
            // here is not caught, so the method exits with the entry arrays rebuilt but no contact
            // changed.
            mysessmgr.OpenConnection(GetLocalizedString(542), GetLocalizedString(552));
            // An empty file name asks QBFC for the company file already open in QuickBooks, and
            // omDontCare accepts whichever open mode QuickBooks is currently in.
            mysessmgr.BeginSession("", ENOpenMode.omDontCare);
            // The request set comes from the QBCore.NewQBMsgSetRequest helper bound to this
            // session; its second argument is passed through unchanged.
            IMsgSetRequest rqset = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(mysessmgr, 6);
            // roeContinue tells QuickBooks to keep processing later requests in the set when one
            // fails; this set holds one query.
            rqset.Attributes.OnError = ENRqOnError.roeContinue;
            // A customer query; with a ListID filter it returns only customers whose IDs are
            // listed.
            ICustomerQuery custQ = rqset.AppendCustomerQueryRq();
            // Adding an owner ID asks QuickBooks to include that owner's data extensions in each
            // returned customer; the custom-field loop further down reads DataExtRetList from
            // exactly these.
            custQ.OwnerIDList.Add(GetLocalizedString(968));
            // Only entry 0 is sent as a filter, which for the current-contact list is the contact
            // itself. An empty contact list makes this index throw IndexOutOfRangeException out of
            // the method, and an empty ListId is sent as it stands.
            custQ.ORCustomerListQuery.ListIDList.Add(((ContactEntry[])ContactEntries)[0].ListId);

            // DoRequests sends the whole set and returns the response set once QuickBooks has
            // processed it.
            IMsgSetResponse rset = mysessmgr.DoRequests(rqset);
            // The loop below reads this response list only after the session has been ended and
            // the connection closed.
            IResponseList rList = rset.ResponseList;
            mysessmgr.EndSession();
            mysessmgr.CloseConnection();

            // Any exception while walking the responses lands in the empty catch at the end and
            // ends the pull quietly; contacts already written before the failure keep those
            // writes.
            try
            {
                // Walks every response in the set; with a single query appended there is one
                // response per request.
                for (int i = 0; i <= (rList.Count - 1); i++)        // iter
                {
                    IResponse response = (IResponse)rList.GetAt(i);
                    // A response without Detail carries no customer list, for example when its
                    // request failed, and is skipped.
                    if (response.Detail != null)
                    {
                        // Only responses whose type code equals 1015 are treated as customer
                        // lists; responses of any other type are ignored.
                        if (response.Type.GetValue() == 1015)
                        {
                            ICustomerRetList retCust;
                            // The cast relies on the 1015 check; if it ever fails, the exception
                            // ends the walk through the outer catch.
                            retCust = (ICustomerRetList)response.Detail;

                                // Every returned customer is checked against every contact entry.
                                for (int j = 0; j <= (retCust.Count - 1); j++)      // iter2
                                {
                                    ICustomerRet ret_Cust = retCust.GetAt(j);
                                    // custName_stg receives the customer's ListID, which is the
                                    // value matched against ContactEntry.ListId.
                                    string custName_stg = (string)ret_Cust.ListID.GetValue();
                                    // Linear scan over all entries with no break: if several
                                    // entries share this ListID, each of their contacts is updated
                                    // in turn.
                                    for (int k = 0; k < ((ContactEntry[])ContactEntries).Length; k++)     // iter3 QS cntlist
                                    {
                                        // Ordinal string comparison, so IDs must match exactly,
                                        // including case and surrounding spaces.
                                        if ((string)(((ContactEntry[])ContactEntries)[k].ListId) == (string)(custName_stg))
                                        {
                                            // A one-element Guid array lets GetContactsByID fetch
                                            // exactly this contact.
                                            System.Guid[] guids = new System.Guid[1];
                                            // new Guid throws FormatException when EntityId is not
                                            // GUID text, and ArgumentNullException when it is
                                            // null; either one ends the whole walk through the
                                            // outer catch.
                                            guids[0] = new System.Guid(((ContactEntry[])ContactEntries)[k].EntityId);
                                            // Takes the first element of the lookup result as the
                                            // contact to update.
                                            Contact r_Cont = QBCore._act.ActFramework.Contacts.GetContactsByID((SortCriteria[])null, guids)[0];
                                            // Update is called here before any field is written
                                            // and again after the last write; a contact skipped by
                                            // the email check below gets only this first call.
                                            r_Cont.Update();

                                            // Set only when the email field can be read; it
                                            // decides whether this contact is synced at all.
                                            bool isEmailAvailable = false;
                                            try
                                            {
                                                // The email field is located by the name in
                                                // string-table entry 9628 on every match; a null
                                                // value makes ToString throw and leaves
                                                // isEmailAvailable false. The email string itself is
                                                // not used afterwards.
                                                string email = ((ContactFieldDescriptor)FieldFinder.FindContactField(GetLocalizedString(9628))).GetValue(r_Cont).ToString();
                                                isEmailAvailable = true;
                                            }
                                            catch
                                            {
                                            }

                                            if (!isEmailAvailable)
                                            {
                                                // continue moves on to the next contact entry, so
                                                // none of the fields below, custom ones included,
                                                // are written for this contact and the second Update
                                                // is skipped.
                                                continue;
                                            }

                                            // Email is copied only when the pref_CDSContactEmail
                                            // preference is set; the push uses the same flag to
                                            // gate email, company name and contact name.
                                            if (QBCore.pref_CDSContactEmail)
                                            {
                                                try
                                                {
                                                    // Read, compare, write: the Act value is read
                                                    // through the mapped descriptor and written only
                                                    // when it differs from QuickBooks, so a field that
                                                    // already matches is not written again.
                                                    string email = QBCore.MapFD_Email.GetValue(r_Cont).ToString();
                                                    // The QuickBooks value is cast to string for an
                                                    // ordinal comparison; a failing cast falls into the
                                                    // catch below.
                                                    if ((string)(email) != (string)(((ICustomerRet)ret_Cust).Email.GetValue()))
                                                    {
                                                        QBCore.MapFD_Email.SetValue(r_Cont, ((ICustomerRet)ret_Cust).Email.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    // Reached when the Act value is null or the read or
                                                    // comparison throws; the QuickBooks value is then
                                                    // written without comparing.
                                                    try
                                                    {
                                                        QBCore.MapFD_Email.SetValue(r_Cont, ((ICustomerRet)ret_Cust).Email.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        // Last step: when writing the QuickBooks value also
                                                        // fails, the Act field is cleared to empty; a
                                                        // failure of that write too is ignored.
                                                        try
                                                        {
                                                            QBCore.MapFD_Email.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }

                                            // name preference
                                            int pref_nameMethod = 0;
                                            // Chooses how the QuickBooks bill-to lines map onto
                                            // the Act address fields by checking whether Addr1 and
                                            // Addr2 repeat one of the customer's names. Any
                                            // exception inside this block leaves the mode at 0.
                                            try
                                            {
                                                // Every candidate starts empty, so a value
                                                // QuickBooks does not return still takes part in the
                                                // equality checks as an empty string.
                                                string temp_fName = "";
                                                string temp_lName = "";
                                                string temp_cName = "";
                                                string temp_bName = "";
                                                string temp_bCompanyName = "";

                                                // temp_fName takes the customer's Name and
                                                // temp_lName its Contact value; each read has its
                                                // own try, so one unreadable value does not stop the
                                                // others.
                                                try { temp_fName = (string)(((ICustomerRet)ret_Cust).Name.GetValue()); } catch { };
                                                try { temp_lName = (string)(((ICustomerRet)ret_Cust).Contact.GetValue()); } catch { };
                                                // CompanyName is the third value that Addr1 and
                                                // Addr2 are compared against.
                                                try { temp_cName = (string)(((ICustomerRet)ret_Cust).CompanyName.GetValue()); } catch { };
                                                // Addr1 goes into temp_bName and Addr2 into
                                                // temp_bCompanyName; these are the two lines tested
                                                // for being name lines.
                                                try { temp_bName = (string)(((ICustomerRet)ret_Cust).BillAddress.Addr1.GetValue()); } catch { };
                                                try { temp_bCompanyName = (string)(((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue()); } catch { };

                                                // Both markers start as the same string-table text
                                                // and are cleared below when their line repeats a
                                                // name; afterwards only whether each one is empty
                                                // matters.
                                                string sCompstg = GetLocalizedString(22764);
                                                string sContstg = GetLocalizedString(22764);

                                                // Addr1 equal to CompanyName, Name or Contact clears
                                                // sCompstg. Two empty values count as equal, so a
                                                // customer with neither an Addr1 nor a company name
                                                // also clears it.
                                                if ((temp_bName == temp_cName) || (temp_bName == temp_fName) || (temp_bName == temp_lName)) { sCompstg = ""; }
                                                // The same test on Addr2 clears sContstg; for
                                                // example, Addr2 equal to Contact while Addr1 is a
                                                // street line leaves sCompstg set, which gives mode
                                                // 2.
                                                if ((temp_bCompanyName == temp_cName) || (temp_bCompanyName == temp_fName) || (temp_bCompanyName == temp_lName)) { sContstg = ""; }

                                                // If both lines are name lines, the mode is 0. If
                                                // only Addr1 is a name line, the mode is 1. If
                                                // Addr1 is not a name line, the mode is 2, whether
                                                // or not Addr2 is. Example: Addr1 "Acme Ltd" equals
                                                // CompanyName and Addr2 "Jan Ek" equals Contact.
                                                // Both markers are cleared, the mode is 0, and only
                                                // Addr3 and Addr4 are copied.
                                                if (sCompstg == "" && sContstg == "") { pref_nameMethod = 0; }
                                                else if (sCompstg == "" && sContstg != "") { pref_nameMethod = 1; }
                                                else if (sCompstg != "") { pref_nameMethod = 2; }
                                            }
                                            catch
                                            {
                                            }


                                            // Mode 0: Addr1 and Addr2 are both name lines, so the
                                            // street lines start at Addr3. Addr3 goes to BillA3
                                            // and Addr4 to BillA4, and BillA5 is not touched in
                                            // this mode.
                                            if (pref_nameMethod == 0)
                                            {
                                                try
                                                {
                                                    // BillA3's current Act value is read for comparison;
                                                    // a null value throws and falls through to the
                                                    // unconditional write.
                                                    string valueAsString = QBCore.MapFD_BillA3.GetValue(r_Cont).ToString();
                                                    // Compared against Addr3, so an equal value is not
                                                    // written again.
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    // Writes Addr3 without comparing when the read or
                                                    // the comparison failed.
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        // Clears BillA3 when even the unconditional write
                                                        // fails.
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA3.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // Second line for mode 0: Addr4 into BillA4, with
                                                // the same three-step fallback.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA4.GetValue(r_Cont).ToString();
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr4.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr4.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr4.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA4.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            else if (pref_nameMethod == 1)
                                            {
                                                // Mode 1: only Addr1 is a name line, so each Act
                                                // line takes the QuickBooks line one number lower:
                                                // Addr2 into BillA3, Addr3 into BillA4 and Addr4
                                                // into BillA5.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA3.GetValue(r_Cont).ToString();
                                                    // Compared with Addr2 rather than Addr3 because of
                                                    // the one-line shift in this mode.
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    // Fallback write of Addr2 into BillA3.
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        // Clears BillA3 when both writes have failed.
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA3.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // Addr3 into BillA4, same read, compare, write,
                                                // clear sequence.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA4.GetValue(r_Cont).ToString();
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA4.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // Addr4 into BillA5; mode 0 leaves BillA5 alone,
                                                // while this mode and mode 2 write it.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA5.GetValue(r_Cont).ToString();
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr4.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr4.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr4.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA5.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Mode 2: Addr1 is not a name line, so the street
                                                // lines start at Addr1: Addr1 into BillA3, Addr2
                                                // into BillA4 and Addr3 into BillA5. Addr4 is not
                                                // copied in this mode.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA3.GetValue(r_Cont).ToString();
                                                    // Compared with Addr1 because in this mode that line
                                                    // holds address text rather than a name.
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr1.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr1.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA3.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr1.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA3.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // Addr2 into BillA4, with the usual fallback to a
                                                // direct write and then to empty.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA4.GetValue(r_Cont).ToString();
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA4.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr2.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA4.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // Addr3 into BillA5, the last address line this mode
                                                // copies.
                                                try
                                                {
                                                    string valueAsString = QBCore.MapFD_BillA5.GetValue(r_Cont).ToString();
                                                    if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue()))
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue());
                                                    }
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillA5.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Addr3.GetValue());
                                                    }
                                                    catch
                                                    {
                                                        try
                                                        {
                                                            QBCore.MapFD_BillA5.SetValue(r_Cont, (""));
                                                        }
                                                        catch { }
                                                    }
                                                }
                                            }

                                            // From here on every field is copied whatever the
                                            // mode. City follows the same read, compare, write,
                                            // clear sequence as the address lines.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillCity.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.City.GetValue()))
                                                {
                                                    QBCore.MapFD_BillCity.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.City.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillCity.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.City.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        // As for every mapped field, this clear runs only
                                                        // after both the compared write and the direct write
                                                        // have failed.
                                                        QBCore.MapFD_BillCity.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Billing state, same pattern.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillState.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.State.GetValue()))
                                                {
                                                    QBCore.MapFD_BillState.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.State.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillState.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.State.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillState.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // The postal code goes into the Act field mapped as
                                            // BillZip.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillZip.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.PostalCode.GetValue()))
                                                {
                                                    QBCore.MapFD_BillZip.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.PostalCode.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillZip.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.PostalCode.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillZip.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Billing country, same pattern.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillCountry.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).BillAddress.Country.GetValue()))
                                                {
                                                    QBCore.MapFD_BillCountry.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Country.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_BillCountry.SetValue(r_Cont, ((ICustomerRet)ret_Cust).BillAddress.Country.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_BillCountry.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Main phone number.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Phone.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).Phone.GetValue()))
                                                {
                                                    QBCore.MapFD_Phone.SetValue(r_Cont, ((ICustomerRet)ret_Cust).Phone.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Phone.SetValue(r_Cont, ((ICustomerRet)ret_Cust).Phone.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Phone.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Fax number.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Fax.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).Fax.GetValue()))
                                                {
                                                    QBCore.MapFD_Fax.SetValue(r_Cont, ((ICustomerRet)ret_Cust).Fax.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Fax.SetValue(r_Cont, ((ICustomerRet)ret_Cust).Fax.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Fax.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Alternate phone number.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_AltPhone.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).AltPhone.GetValue()))
                                                {
                                                    QBCore.MapFD_AltPhone.SetValue(r_Cont, ((ICustomerRet)ret_Cust).AltPhone.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_AltPhone.SetValue(r_Cont, ((ICustomerRet)ret_Cust).AltPhone.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_AltPhone.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Terms come from the nested TermsRef.FullName; if
                                            // reading it throws, both writes that use it fail too
                                            // and the Act field is cleared.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Terms.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).TermsRef.FullName.GetValue()))
                                                {
                                                    QBCore.MapFD_Terms.SetValue(r_Cont, ((ICustomerRet)ret_Cust).TermsRef.FullName.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Terms.SetValue(r_Cont, ((ICustomerRet)ret_Cust).TermsRef.FullName.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Terms.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Sales rep comes from SalesRepRef.FullName, with the
                                            // same outcome when that nested value cannot be read.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Rep.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).SalesRepRef.FullName.GetValue()))
                                                {
                                                    QBCore.MapFD_Rep.SetValue(r_Cont, ((ICustomerRet)ret_Cust).SalesRepRef.FullName.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_Rep.SetValue(r_Cont, ((ICustomerRet)ret_Cust).SalesRepRef.FullName.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_Rep.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // Alternate contact, the last standard field before
                                            // the custom fields.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_AltContact.GetValue(r_Cont).ToString();
                                                if ((string)(valueAsString) != (string)(((ICustomerRet)ret_Cust).AltContact.GetValue()))
                                                {
                                                    QBCore.MapFD_AltContact.SetValue(r_Cont, ((ICustomerRet)ret_Cust).AltContact.GetValue());
                                                }
                                            }
                                            catch
                                            {
                                                try
                                                {
                                                    QBCore.MapFD_AltContact.SetValue(r_Cont, ((ICustomerRet)ret_Cust).AltContact.GetValue());
                                                }
                                                catch
                                                {
                                                    try
                                                    {
                                                        QBCore.MapFD_AltContact.SetValue(r_Cont, (""));
                                                    }
                                                    catch { }
                                                }
                                            }

                                            // CUSTOM FIELDS
                                            if (QBCore.pref_QBACT)
                                            {
                                                // Custom fields run only when the pref_QBACT
                                                // preference is set; if DataExtRetList cannot be
                                                // read or counted, this outer catch skips every
                                                // custom field for the contact.
                                                try
                                                {
                                                    // DataExtRetList is cast and counted again on each
                                                    // iteration; every returned extension is compared
                                                    // against all ten configured names.
                                                    for (int p = 0; p < ((IDataExtRetList)ret_Cust.DataExtRetList).Count; p++)
                                                    {
                                                        // Per-extension try, so a failure on one extension
                                                        // does not stop the next one.
                                                        try
                                                        {
                                                            // Each of the ten name checks has its own try, so a
                                                            // failure matching or writing one custom field
                                                            // leaves the others to run.
                                                            try
                                                            {
                                                                // Matches an extension whose DataExtName equals the
                                                                // configured QBCore.FCustom1 name, compared
                                                                // ordinally.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom1))
                                                                {
                                                                    try
                                                                    {
                                                                        // The Act value is read as text and compared with
                                                                        // the extension's raw text; when they are equal
                                                                        // nothing is written.
                                                                        if ((string)(QBCore.MapFD_Custom1.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            // SetTypedValue converts the extension text
                                                                            // according to MapFD_Custom1_Type before writing it.
                                                                            SetTypedValue(QBCore.MapFD_Custom1, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        // When the Act value is null or the comparison
                                                                        // throws, the value is written without comparing;
                                                                        // unlike the standard fields there is no
                                                                        // clear-to-empty step.
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom1, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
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

                                                            try
                                                            {
                                                                // The checks are not chained with else: if FCustom2
                                                                // equals FCustom1, the same extension is written
                                                                // into both mapped fields.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom2))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom2.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            // Custom slot 2 uses its own descriptor and type
                                                                            // name; a type name that matches no branch in
                                                                            // SetTypedValue leaves this field unchanged.
                                                                            SetTypedValue(QBCore.MapFD_Custom2, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom2, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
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

                                                            try
                                                            {
                                                                // Third slot. An empty FCustom3 matches only an
                                                                // extension whose name is also empty, so an
                                                                // unconfigured slot writes only if such an extension
                                                                // is returned.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom3))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom3.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom3, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom3, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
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

                                                            try
                                                            {
                                                                // Fourth slot. The comparison is textual, so when a
                                                                // date field's formatted Act text differs from the
                                                                // extension text, the value is rewritten even if
                                                                // both denote the same date.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom4))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom4.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom4, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom4, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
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

                                                            try
                                                            {
                                                                // Fifth slot. If the same extension name appears
                                                                // twice in the list, the later occurrence is
                                                                // processed last and its value is the one that
                                                                // stays.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom5))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom5.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom5, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom5, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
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

                                                            try
                                                            {
                                                                // Sixth slot: matched by FCustom6 and written
                                                                // through MapFD_Custom6 with MapFD_Custom6_Type.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom6))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom6.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom6, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom6, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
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

                                                            try
                                                            {
                                                                // Seventh slot; a conversion failure inside
                                                                // SetTypedValue is silent, so the extension value is
                                                                // simply not applied.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom7))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom7.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom7, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom7, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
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

                                                            try
                                                            {
                                                                // Eighth slot, paired with MapFD_Custom8 and its
                                                                // type name.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom8))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom8.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom8, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom8, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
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

                                                            try
                                                            {
                                                                // Ninth slot; values written here are passed to
                                                                // Update together with the standard fields at the
                                                                // end.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom9))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom9.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom9, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom9, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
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

                                                            try
                                                            {
                                                                // Tenth and last slot; the push has a matching tenth
                                                                // slot in its data-extension section.
                                                                if ((string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtName.GetValue()) == (string)(QBCore.FCustom10))
                                                                {
                                                                    try
                                                                    {
                                                                        if ((string)(QBCore.MapFD_Custom10.GetValue(r_Cont).ToString()) != (string)(((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue()))
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom10, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
                                                                        }
                                                                    }
                                                                    catch
                                                                    {
                                                                        try
                                                                        {
                                                                            SetTypedValue(QBCore.MapFD_Custom10, r_Cont, ((IDataExtRet)(((IDataExtRetList)ret_Cust.DataExtRetList).GetAt(p))).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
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
                                                        catch
                                                        {
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }
                                            }

                                            // Second Update after all writes for this contact,
                                            // reached only when the email check passed.
                                            r_Cont.Update();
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

            // Explicit return; the QuickBooks session was already closed before the walk began.
            return;
        }

        /// <summary>
        /// Pushes the current Act contact's values into its QuickBooks customer. It rebuilds the
        /// entry arrays, queries QuickBooks by the first entry's ListID and keeps a second session
        /// open for customer mod requests. For each returned customer that matches a contact entry,
        /// it sends the configured custom fields as data-extension mods in their own session. It
        /// then compares the standard fields, re-queries the customer for its EditSequence and
        /// sends one mod with the changed values. Failures in the walk are swallowed, and the mod
        /// session is closed at the end.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PushContactChanges()
        {
            // Same working set as the pull: the current contact as a list, its count and the
            // QuickBooks ID descriptor.
            ContactList cntlist;
            Int32 cntCount;
            ContactFieldDescriptor c_CFid;

            CompanyList complist;
            Int32 compCount;
            CompanyFieldDescriptor comp_CFid;

            // Session for the initial customer query, closed before the walk begins.
            QBSessionManager mysessmgr;
            // Session kept open from before the walk until the end of the method; every customer
            // mod request is sent through it.
            QBSessionManager mysessmgrMod;
            // Scratch value shared by all ten custom-field date conversions.
            DateTime customDate;

            // CONTACTS - the current contact as a contactlist
            cntlist = QBCore._act.ActFramework.Contacts.GetContactAsContactList(QBCore._act.ApplicationState.CurrentContact);
            // The array is sized from Count before cntCount is read; both come from the same list,
            // so they agree.
            ContactEntries = new ContactEntry[cntlist.Count];
            cntCount = cntlist.Count;
            // Same descriptor lookup as the pull; every entry's ListId is read through it below.
            c_CFid = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Listid);

            // Fills EntityId and ListId per contact, keeping the list's index order.
            for (int i = 0; i < cntCount; i++)
            {
                try
                {
                    // The ref again writes into the array slot itself rather than into a copy.
                    ref ContactEntry r_ContactEntry = ref ((ContactEntry[])ContactEntries)[i];
                    r_ContactEntry.EntityId = (cntlist[i].ID).ToString();
                    string valueAsString = c_CFid.GetValue(cntlist[i]).ToString();
                    ((ContactEntry[])ContactEntries)[i].ListId = valueAsString;
                }
                catch
                {
                    ((ContactEntry[])ContactEntries)[i].ListId = "";
                }
            }

            // COMPANY
            complist = QBCore._act.ActFramework.Companies.GetCompanies((SortCriteria[])null);
            // Company entries are rebuilt exactly as in the pull, with IsSynced reset and the
            // QuickBooks ID stored in Name.
            CompanyEntries = new CompanyEntry[complist.Count];
            compCount = complist.Count;
            comp_CFid = (CompanyFieldDescriptor)FieldFinder.CompFed(QBCore.fd_QB_Listid);

            for (int i = 0; i < compCount; i++)
            {
                ((CompanyEntry[])CompanyEntries)[i].IsSynced = false;

                try
                {
                    ref CompanyEntry r_CompanyEntry = ref ((CompanyEntry[])CompanyEntries)[i];
                    r_CompanyEntry.EntityId = (complist[i].ID).ToString();
                    string valueAsString = comp_CFid.GetValue(complist[i]).ToString();
                    ((CompanyEntry[])CompanyEntries)[i].Name = valueAsString;
                }
                catch
                {
                    ((CompanyEntry[])CompanyEntries)[i].Name = "";
                }
            }

            // QUERY - setup session/msg/query
            mysessmgr = new QBSessionManagerClass();
            // Opens the query connection with the same two string-table arguments as the pull;
            // failures here propagate to the caller.
            mysessmgr.OpenConnection(GetLocalizedString(542), GetLocalizedString(552));
            // Same current-file, any-mode session as the pull uses.
            mysessmgr.BeginSession("", ENOpenMode.omDontCare);
            IMsgSetRequest rqset = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(mysessmgr, 6);
            rqset.Attributes.OnError = ENRqOnError.roeContinue;
            ICustomerQuery custQ = rqset.AppendCustomerQueryRq();
            // Queries by entry 0's ListID only. No owner ID is added here, and nothing below reads
            // data extensions from this response.
            custQ.ORCustomerListQuery.ListIDList.Add(((ContactEntry[])ContactEntries)[0].ListId);

            // Sent synchronously; the query session is closed right after, and the response list
            // is read later.
            IMsgSetResponse rset = mysessmgr.DoRequests(rqset);
            IResponseList rList = rset.ResponseList;
            mysessmgr.EndSession();
            mysessmgr.CloseConnection();

            // The mod session is opened before the walk and stays open across every matched
            // customer; it is ended and closed only after the outer catch, so an error in the walk
            // still reaches that close.
            mysessmgrMod = new QBSessionManagerClass();
            mysessmgrMod.OpenConnection(GetLocalizedString(542), GetLocalizedString(552));
            mysessmgrMod.BeginSession("", ENOpenMode.omDontCare);

            // Errors anywhere in the walk end it quietly, and the method then goes on to close the
            // mod session.
            try
            {
                for (int i = 0; i <= (rList.Count - 1); i++)
                {
                    IResponse response = (IResponse)rList.GetAt(i);
                    // Same response filter as the pull: responses without Detail, or with a type
                    // code other than 1015, are skipped.
                    if (response.Detail != null)
                    {
                        if (response.Type.GetValue() == 1015)
                        {
                            ICustomerRetList retCust = (ICustomerRetList)response.Detail;

                            for (int j = 0; j <= (retCust.Count - 1); j++)
                            {
                                ICustomerRet ret_Cust = retCust.GetAt(j);
                                // custListID holds the returned customer's ListID; it is the match
                                // key and the target of every request built below.
                                string custListID = (string)ret_Cust.ListID.GetValue();
                                // No break: each entry sharing this ListID triggers its own
                                // comparison and its own mod requests.
                                for (int k = 0; k < ((ContactEntry[])ContactEntries).Length; k++)
                                {
                                    // All change flags and values are reset for every contact
                                    // entry, matched or not, so nothing carries over between
                                    // entries.
                                    bool isChanged = false;
                                    // Each field has a mod flag and a value; the value is sent
                                    // only when its flag is set, so an unchanged field is left
                                    // untouched in QuickBooks.
                                    bool modCompanyName = false;
                                    string companyName = "";
                                    bool modContact = false;
                                    string contactName = "";
                                    // bill1 to bill5 hold the Act address lines BillA1 to BillA5
                                    // and may be shifted up one place before sending.
                                    bool modBill1 = false;
                                    string bill1 = "";
                                    bool modBill2 = false;
                                    string bill2 = "";
                                    bool modBill3 = false;
                                    string bill3 = "";
                                    bool modBill4 = false;
                                    string bill4 = "";
                                    bool modBill5 = false;
                                    string bill5 = "";
                                    bool modCity = false;
                                    string city = "";
                                    bool modState = false;
                                    string state = "";
                                    bool modZip = false;
                                    string zip = "";
                                    bool modCountry = false;
                                    string country = "";
                                    bool modPhone = false;
                                    string phone = "";
                                    bool modFax = false;
                                    string fax = "";
                                    bool modAltPhone = false;
                                    string altPhone = "";
                                    // Email, like company and contact name, is sent only when
                                    // pref_CDSContactEmail is set, even if modEmail is true.
                                    bool modEmail = false;
                                    string email = "";
                                    bool modAltContact = false;
                                    string altContact = "";

                                    // Ordinal comparison of the entry's ListId with the
                                    // customer's.
                                    if ((string)(((ContactEntry[])ContactEntries)[k].ListId) == (string)(custListID))
                                    {
                                        System.Guid[] guids = new System.Guid[1];
                                        // EntityId is parsed back into a Guid; text that is not a
                                        // GUID throws and ends the walk.
                                        guids[0] = new System.Guid(((ContactEntry[])ContactEntries)[k].EntityId);
                                        Contact r_Cont = QBCore._act.ActFramework.Contacts.GetContactsByID((SortCriteria[])null, guids)[0];
                                        // Update is called once here; no later Update follows in
                                        // this method, which only reads from the Act contact
                                        // afterwards.
                                        r_Cont.Update();

                                        // CUSTOM FIELDS
                                        if (QBCore.pref_QBACT)
                                        {
                                            // Custom fields are pushed first and only when
                                            // pref_QBACT is set; any failure in this section is
                                            // swallowed so the standard-field comparison still
                                            // runs.
                                            try
                                            {
                                                // A custom-field session is opened only if at least
                                                // one of the ten configured extension names is
                                                // non-empty.
                                                if (((string)(QBCore.FCustom1) != "") || ((string)(QBCore.FCustom2) != "") || ((string)(QBCore.FCustom3) != "") || ((string)(QBCore.FCustom4) != "") || ((string)(QBCore.FCustom5) != "") || ((string)(QBCore.FCustom6) != "") || ((string)(QBCore.FCustom7) != "") || ((string)(QBCore.FCustom8) != "") || ((string)(QBCore.FCustom9) != "") || ((string)(QBCore.FCustom10) != ""))
                                                {
                                                    // Each matched contact gets its own custom-field
                                                    // session, opened and closed within this block and
                                                    // separate from the mod session.
                                                    QBSessionManager mysessmgrCustom = new QBSessionManagerClass();
                                                    mysessmgrCustom.OpenConnection(GetLocalizedString(542), GetLocalizedString(552));
                                                    mysessmgrCustom.BeginSession("", ENOpenMode.omDontCare);
                                                    // The request set collects one data-extension mod
                                                    // for each custom field that has a value, and it is
                                                    // sent once after all ten slots.
                                                    IMsgSetRequest rqsetCustom = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(mysessmgrCustom, 6);
                                                    // With roeContinue, a rejected mod for one extension
                                                    // does not stop the other mods in the set.
                                                    rqsetCustom.Attributes.OnError = ENRqOnError.roeContinue;

                                                    try
                                                    {
                                                        // Slot 1 is processed only when its extension name
                                                        // is configured.
                                                        if ((string)(QBCore.FCustom1) != "")
                                                        {
                                                            // Starts empty; if reading the Act value throws,
                                                            // including on a null value, it stays empty and
                                                            // nothing is sent for this slot.
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom1.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                // Date values are normalized: the Act text is parsed
                                                                // and rewritten with ToShortDateString, which uses
                                                                // the current culture's short date pattern; a parse
                                                                // failure keeps the original text.
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom1_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            // An empty Act value sends no request, so clearing a
                                                            // custom field in Act does not clear the extension
                                                            // in QuickBooks.
                                                            if (customValue != "")
                                                            {
                                                                // Builds a DataExtMod that sets the extension named
                                                                // FCustom1 on the customer with this ListID; every
                                                                // value is sent as text.
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                // The owner ID comes from string-table entry 968,
                                                                // the same one the pull puts into its query, so
                                                                // values written here are the ones the pull reads
                                                                // back.
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom1);
                                                                // ldetCustomer marks the target list as customers,
                                                                // and ListObjRef.ListID then picks the customer.
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 2 repeats slot 1's steps with FCustom2,
                                                        // MapFD_Custom2 and its type name.
                                                        if ((string)(QBCore.FCustom2) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom2.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                // Only the exact type name DateTime triggers the
                                                                // date rewrite; values of every other type are sent
                                                                // as their ToString text.
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom2_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom2);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 3; the shared customDate variable is
                                                        // overwritten by each slot that converts a date.
                                                        if ((string)(QBCore.FCustom3) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom3.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom3_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom3);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 4; a failure inside this slot's outer try
                                                        // drops only this slot's request.
                                                        if ((string)(QBCore.FCustom4) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom4.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom4_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom4);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 5, with the same read, date normalization and
                                                        // append steps.
                                                        if ((string)(QBCore.FCustom5) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom5.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom5_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom5);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 6; every appended request targets the same
                                                        // custListID.
                                                        if ((string)(QBCore.FCustom6) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom6.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom6_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom6);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 7; its request is appended after those of
                                                        // lower slots, so the set is ordered by slot number.
                                                        if ((string)(QBCore.FCustom7) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom7.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom7_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom7);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 8, paired with MapFD_Custom8 and its type
                                                        // name.
                                                        if ((string)(QBCore.FCustom8) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom8.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom8_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom8);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 9, same steps.
                                                        if ((string)(QBCore.FCustom9) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom9.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom9_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom9);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    try
                                                    {
                                                        // Slot 10, the last configured extension name.
                                                        if ((string)(QBCore.FCustom10) != "")
                                                        {
                                                            string customValue = "";
                                                            try { customValue = QBCore.MapFD_Custom10.GetValue(r_Cont).ToString(); } catch { }
                                                            try
                                                            {
                                                                if (customValue != "" && (string)(QBCore.MapFD_Custom10_Type) == "DateTime")
                                                                {
                                                                    customDate = Convert.ToDateTime(customValue);
                                                                    customValue = customDate.ToShortDateString();
                                                                }
                                                            }
                                                            catch { }
                                                            if (customValue != "")
                                                            {
                                                                IDataExtMod dataExtMod = rqsetCustom.AppendDataExtModRq();
                                                                dataExtMod.OwnerID.SetValue(GetLocalizedString(968));
                                                                dataExtMod.DataExtName.SetValue(QBCore.FCustom10);
                                                                dataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(ENListDataExtType.ldetCustomer);
                                                                dataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(custListID);
                                                                dataExtMod.DataExtValue.SetValue(customValue);
                                                            }
                                                        }
                                                    }
                                                    catch { }

                                                    // Sends every appended extension mod in one call; if
                                                    // no slot appended a request, the set is sent with
                                                    // no requests in it. The responses are stored in
                                                    // rListCustom and not inspected further.
                                                    IMsgSetResponse rsetCustom = mysessmgrCustom.DoRequests(rqsetCustom);
                                                    IResponseList rListCustom = rsetCustom.ResponseList;
                                                    mysessmgrCustom.EndSession();
                                                    mysessmgrCustom.CloseConnection();
                                                }
                                            }
                                            catch
                                            {
                                            }
                                        }

                                        // COMPARE - collect changed values
                                        try
                                        {
                                            // BillA1 is compared with the QuickBooks CompanyName;
                                            // a difference marks the company name for sending with
                                            // the Act text.
                                            string valueAsString = QBCore.MapFD_BillA1.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.CompanyName.GetValue()))
                                            {
                                                modCompanyName = true;
                                                isChanged = true;
                                                companyName = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            // If the read or comparison throws, the company name
                                            // is marked changed before the read is retried, so a
                                            // second failure still leaves modCompanyName true with
                                            // an empty companyName.
                                            try
                                            {
                                                modCompanyName = true;
                                                isChanged = true;
                                                companyName = QBCore.MapFD_BillA1.GetValue(r_Cont).ToString();
                                            }
                                            catch { }
                                        }

                                        try
                                        {
                                            // BillA2 is compared with the QuickBooks Contact
                                            // field; the same Act text is compared with Addr2
                                            // further down.
                                            string valueAsString = QBCore.MapFD_BillA2.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.Contact.GetValue()))
                                            {
                                                modContact = true;
                                                isChanged = true;
                                                contactName = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            // Same mark-then-read fallback: a failed retry leaves
                                            // contactName empty but flagged for sending.
                                            try
                                            {
                                                modContact = true;
                                                isChanged = true;
                                                contactName = QBCore.MapFD_BillA2.GetValue(r_Cont).ToString();
                                            }
                                            catch { }
                                        }

                                        try
                                        {
                                            // AltContact in Act against AltContact in QuickBooks.
                                            string valueAsString = QBCore.MapFD_AltContact.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.AltContact.GetValue()))
                                            {
                                                modAltContact = true;
                                                isChanged = true;
                                                altContact = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                modAltContact = true;
                                                isChanged = true;
                                                altContact = QBCore.MapFD_AltContact.GetValue(r_Cont).ToString();
                                            }
                                            catch { }
                                        }

                                        try
                                        {
                                            // BillA1 is read again, this time against Addr1, so
                                            // the same Act line can update both CompanyName and
                                            // Addr1.
                                            string valueAsString = QBCore.MapFD_BillA1.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.Addr1.GetValue()))
                                            {
                                                modBill1 = true;
                                                isChanged = true;
                                                bill1 = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            // Fallback: when the comparison fails, the Act value
                                            // is sent as it is; when even the read fails, an empty
                                            // Addr1 is sent.
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillA1.GetValue(r_Cont).ToString();
                                                modBill1 = true;
                                                isChanged = true;
                                                bill1 = valueAsString;
                                            }
                                            catch
                                            {
                                                modBill1 = true;
                                                isChanged = true;
                                                bill1 = "";
                                            }
                                        }

                                        try
                                        {
                                            // BillA2 against Addr2, with the same fallbacks.
                                            string valueAsString = QBCore.MapFD_BillA2.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.Addr2.GetValue()))
                                            {
                                                modBill2 = true;
                                                isChanged = true;
                                                bill2 = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillA2.GetValue(r_Cont).ToString();
                                                modBill2 = true;
                                                isChanged = true;
                                                bill2 = valueAsString;
                                            }
                                            catch
                                            {
                                                modBill2 = true;
                                                isChanged = true;
                                                bill2 = "";
                                            }
                                        }

                                        try
                                        {
                                            // BillA3 against Addr3: in the push, BillA1 to BillA5
                                            // map straight onto Addr1 to Addr5, unlike the
                                            // mode-dependent mapping the pull uses.
                                            string valueAsString = QBCore.MapFD_BillA3.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.Addr3.GetValue()))
                                            {
                                                modBill3 = true;
                                                isChanged = true;
                                                bill3 = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillA3.GetValue(r_Cont).ToString();
                                                modBill3 = true;
                                                isChanged = true;
                                                bill3 = valueAsString;
                                            }
                                            catch
                                            {
                                                modBill3 = true;
                                                isChanged = true;
                                                bill3 = "";
                                            }
                                        }

                                        try
                                        {
                                            // BillA4 against Addr4.
                                            string valueAsString = QBCore.MapFD_BillA4.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.Addr4.GetValue()))
                                            {
                                                modBill4 = true;
                                                isChanged = true;
                                                bill4 = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillA4.GetValue(r_Cont).ToString();
                                                modBill4 = true;
                                                isChanged = true;
                                                bill4 = valueAsString;
                                            }
                                            catch
                                            {
                                                modBill4 = true;
                                                isChanged = true;
                                                bill4 = "";
                                            }
                                        }

                                        try
                                        {
                                            // BillA5 against Addr5, a line the pull never reads
                                            // back.
                                            string valueAsString = QBCore.MapFD_BillA5.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.Addr5.GetValue()))
                                            {
                                                modBill5 = true;
                                                isChanged = true;
                                                bill5 = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillA5.GetValue(r_Cont).ToString();
                                                modBill5 = true;
                                                isChanged = true;
                                                bill5 = valueAsString;
                                            }
                                            catch
                                            {
                                                modBill5 = true;
                                                isChanged = true;
                                                bill5 = "";
                                            }
                                        }

                                        try
                                        {
                                            // City; a failed Act read sends an empty city.
                                            string valueAsString = QBCore.MapFD_BillCity.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.City.GetValue()))
                                            {
                                                modCity = true;
                                                isChanged = true;
                                                city = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillCity.GetValue(r_Cont).ToString();
                                                modCity = true;
                                                isChanged = true;
                                                city = valueAsString;
                                            }
                                            catch
                                            {
                                                modCity = true;
                                                isChanged = true;
                                                city = "";
                                            }
                                        }

                                        try
                                        {
                                            // State, with the same three outcomes: differing text,
                                            // the raw Act text after a failed comparison, or empty
                                            // after a failed read.
                                            string valueAsString = QBCore.MapFD_BillState.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.State.GetValue()))
                                            {
                                                modState = true;
                                                isChanged = true;
                                                state = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillState.GetValue(r_Cont).ToString();
                                                modState = true;
                                                isChanged = true;
                                                state = valueAsString;
                                            }
                                            catch
                                            {
                                                modState = true;
                                                isChanged = true;
                                                state = "";
                                            }
                                        }

                                        try
                                        {
                                            // Act's BillZip against the QuickBooks PostalCode.
                                            string valueAsString = QBCore.MapFD_BillZip.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.PostalCode.GetValue()))
                                            {
                                                modZip = true;
                                                isChanged = true;
                                                zip = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillZip.GetValue(r_Cont).ToString();
                                                modZip = true;
                                                isChanged = true;
                                                zip = valueAsString;
                                            }
                                            catch
                                            {
                                                modZip = true;
                                                isChanged = true;
                                                zip = "";
                                            }
                                        }

                                        try
                                        {
                                            // Billing country.
                                            string valueAsString = QBCore.MapFD_BillCountry.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.BillAddress.Country.GetValue()))
                                            {
                                                modCountry = true;
                                                isChanged = true;
                                                country = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_BillCountry.GetValue(r_Cont).ToString();
                                                modCountry = true;
                                                isChanged = true;
                                                country = valueAsString;
                                            }
                                            catch
                                            {
                                                modCountry = true;
                                                isChanged = true;
                                                country = "";
                                            }
                                        }

                                        try
                                        {
                                            // Main phone.
                                            string valueAsString = QBCore.MapFD_Phone.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.Phone.GetValue()))
                                            {
                                                modPhone = true;
                                                isChanged = true;
                                                phone = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Phone.GetValue(r_Cont).ToString();
                                                modPhone = true;
                                                isChanged = true;
                                                phone = valueAsString;
                                            }
                                            catch
                                            {
                                                modPhone = true;
                                                isChanged = true;
                                                phone = "";
                                            }
                                        }

                                        try
                                        {
                                            // Fax.
                                            string valueAsString = QBCore.MapFD_Fax.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.Fax.GetValue()))
                                            {
                                                modFax = true;
                                                isChanged = true;
                                                fax = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Fax.GetValue(r_Cont).ToString();
                                                modFax = true;
                                                isChanged = true;
                                                fax = valueAsString;
                                            }
                                            catch
                                            {
                                                modFax = true;
                                                isChanged = true;
                                                fax = "";
                                            }
                                        }

                                        try
                                        {
                                            // Alternate phone.
                                            string valueAsString = QBCore.MapFD_AltPhone.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.AltPhone.GetValue()))
                                            {
                                                modAltPhone = true;
                                                isChanged = true;
                                                altPhone = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_AltPhone.GetValue(r_Cont).ToString();
                                                modAltPhone = true;
                                                isChanged = true;
                                                altPhone = valueAsString;
                                            }
                                            catch
                                            {
                                                // Here only modAltPhone is set: a failed read marks
                                                // the field for sending as empty but does not set
                                                // isChanged, so it goes out only if some other field
                                                // changed.
                                                modAltPhone = true;
                                                altPhone = "";
                                            }
                                        }

                                        try
                                        {
                                            // Email is compared even when pref_CDSContactEmail is
                                            // off; the flag is checked only when the mod is built.
                                            string valueAsString = QBCore.MapFD_Email.GetValue(r_Cont).ToString();
                                            if ((string)(valueAsString) != (string)(ret_Cust.Email.GetValue()))
                                            {
                                                modEmail = true;
                                                isChanged = true;
                                                email = valueAsString;
                                            }
                                        }
                                        catch
                                        {
                                            try
                                            {
                                                string valueAsString = QBCore.MapFD_Email.GetValue(r_Cont).ToString();
                                                modEmail = true;
                                                isChanged = true;
                                                email = valueAsString;
                                            }
                                            catch
                                            {
                                                modEmail = true;
                                                isChanged = true;
                                                email = "";
                                            }
                                        }

                                        // MODIFY - send changed values
                                        if (isChanged)
                                        {
                                            // A mod request is built only if at least one field
                                            // set isChanged; an exception before the request is
                                            // sent means nothing is sent for this contact, and it
                                            // is swallowed.
                                            try
                                            {
                                                // A separate short-lived session re-queries the
                                                // customer so the mod can carry the EditSequence as
                                                // read just before the change.
                                                QBSessionManager mysessmgrFind = new QBSessionManagerClass();
                                                mysessmgrFind.OpenConnection(GetLocalizedString(542), GetLocalizedString(552));
                                                mysessmgrFind.BeginSession("", ENOpenMode.omDontCare);
                                                IMsgSetRequest rqsetFind = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(mysessmgr, 6);
                                                rqsetFind.Attributes.OnError = ENRqOnError.roeContinue;
                                                ICustomerQuery custFindQ = rqsetFind.AppendCustomerQueryRq();
                                                // The lookup uses custListID alone, with no owner
                                                // ID.
                                                custFindQ.ORCustomerListQuery.ListIDList.Add(custListID);
                                                IMsgSetResponse rsetFind = mysessmgrFind.DoRequests(rqsetFind);
                                                IResponseList rListFind = rsetFind.ResponseList;
                                                mysessmgrFind.EndSession();
                                                mysessmgrFind.CloseConnection();

                                                // Stays null if the re-query returns no customer;
                                                // reading its EditSequence below then throws and the
                                                // catch drops the mod.
                                                ICustomerRet foundCust = null;
                                                try
                                                {
                                                    // If several customers came back, the loop leaves
                                                    // the last one in foundCust.
                                                    for (int f = 0; f <= (rListFind.Count - 1); f++)
                                                    {
                                                        IResponse findResponse = (IResponse)rListFind.GetAt(f);
                                                        if (findResponse.Detail != null)
                                                        {
                                                            if (findResponse.Type.GetValue() == 1015)
                                                            {
                                                                ICustomerRetList findList = (ICustomerRetList)findResponse.Detail;
                                                                for (int n = 0; n <= (findList.Count - 1); n++)
                                                                {
                                                                    foundCust = findList.GetAt(n);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                catch
                                                {
                                                }

                                                // The mod request set is built on the long-lived mod
                                                // session, not on the find session.
                                                IMsgSetRequest rqsetMod = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(mysessmgrMod, 6);
                                                rqsetMod.Attributes.OnError = ENRqOnError.roeContinue;
                                                ICustomerMod custMod = rqsetMod.AppendCustomerModRq();
                                                // ListID names the customer to change.
                                                custMod.ListID.SetValue(custListID);
                                                // QuickBooks accepts a customer mod only with the
                                                // record's current EditSequence, so the fresh value
                                                // read above is used; a stale one gets the request
                                                // rejected.
                                                custMod.EditSequence.SetValue(foundCust.EditSequence.GetValue());

                                                // Company name is sent only when
                                                // pref_CDSContactEmail is set.
                                                if (modCompanyName && (QBCore.pref_CDSContactEmail))
                                                {
                                                    custMod.CompanyName.SetValue(companyName);
                                                }

                                                // Contact name, under the same preference, also
                                                // drives the FirstName and LastName fields.
                                                if (modContact && (QBCore.pref_CDSContactEmail))
                                                {
                                                    custMod.Contact.SetValue(contactName);

                                                    try
                                                    {
                                                        // If BillA2's display name equals string-table entry
                                                        // 20450, the contact's own FirstName is used;
                                                        // otherwise the first name is cut out of BillA2's
                                                        // text.
                                                        if (QBCore.MapFD_BillA2.DisplayName == GetLocalizedString(20450))
                                                        {
                                                            custMod.FirstName.SetValue(r_Cont.FirstName);
                                                        }
                                                        else
                                                        {
                                                            // The full name is read from the application's
                                                            // current contact, the one the entry list was built
                                                            // from, rather than from r_Cont.
                                                            string fullName = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                                                            // Comma form, last name first: everything after the
                                                            // comma with all spaces and tabs removed. For Doe,
                                                            // Jane the comma sits at index 3 and the result is
                                                            // Jane; Doe, Mary Ann gives MaryAnn.
                                                            int commaPos = fullName.IndexOf(',');
                                                            if (commaPos > 0)
                                                            {
                                                                string fName = fullName.Substring(commaPos + 1, fullName.Length - commaPos - 1);
                                                                fName = fName.Replace(" ", "").Replace("\t", "");
                                                                custMod.FirstName.SetValue(fName);
                                                            }
                                                            else
                                                            {
                                                                // Otherwise first name first: everything before the
                                                                // first space, so Jane Doe gives Jane. With no
                                                                // space, or a space at index 0, FirstName is not
                                                                // set.
                                                                int spacePos = fullName.IndexOf(' ');
                                                                if (spacePos > 0)
                                                                {
                                                                    string fName = fullName.Substring(0, spacePos);
                                                                    custMod.FirstName.SetValue(fName);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // A failure anywhere above, such as a null name
                                                        // value, sends an empty FirstName instead.
                                                        try
                                                        {
                                                            custMod.FirstName.SetValue("");
                                                        }
                                                        catch { }
                                                    }

                                                    try
                                                    {
                                                        // Last name follows the same choice between the
                                                        // contact's own field and the split text.
                                                        if (QBCore.MapFD_BillA2.DisplayName == GetLocalizedString(20450))
                                                        {
                                                            custMod.LastName.SetValue(r_Cont.LastName);
                                                        }
                                                        else
                                                        {
                                                            string fullName = QBCore.MapFD_BillA2.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                                                            int commaPos = fullName.IndexOf(',');
                                                            if (commaPos > 0)
                                                            {
                                                                // Comma form: the text before the comma with spaces
                                                                // and tabs removed, so Doe, Jane gives Doe; a comma
                                                                // at index 0 falls through to the space rule.
                                                                string lName = fullName.Substring(0, commaPos);
                                                                lName = lName.Replace(" ", "").Replace("\t", "");
                                                                custMod.LastName.SetValue(lName);
                                                            }
                                                            else
                                                            {
                                                                // Space form: everything after the first space, so
                                                                // Jane van Doe gives van Doe; a name without a space
                                                                // leaves LastName unset.
                                                                int spacePos = fullName.IndexOf(' ');
                                                                if (spacePos > 0)
                                                                {
                                                                    string lName = fullName.Substring(spacePos + 1, fullName.Length - spacePos - 1);
                                                                    custMod.LastName.SetValue(lName);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        // As with FirstName, any failure sends an empty
                                                        // LastName.
                                                        try
                                                        {
                                                            custMod.LastName.SetValue("");
                                                        }
                                                        catch { }
                                                    }
                                                }

                                                // When Act's first address line is empty but
                                                // flagged, the other address lines move up one place
                                                // and bill5 keeps its value: empty, B, C, D, E
                                                // becomes B, C, D, E, E. Each shifted value is still
                                                // sent only where its own flag is set.
                                                if (modBill1 && bill1 == "") { bill1 = bill2; bill2 = bill3; bill3 = bill4; bill4 = bill5; }

                                                // Addr1 receives bill1, which after the shift may be
                                                // Act's second address line.
                                                if (modBill1)     // Bill #1
                                                {
                                                    custMod.BillAddress.Addr1.SetValue(bill1);
                                                }

                                                // Addr2 is sent only if BillA2 differed from Addr2,
                                                // even when the shift moved a new value into bill2.
                                                if (modBill2)     // Bill #2
                                                {
                                                    custMod.BillAddress.Addr2.SetValue(bill2);
                                                }

                                                if (modBill3)     // Bill #3
                                                {
                                                    custMod.BillAddress.Addr3.SetValue(bill3);
                                                }

                                                if (modBill4)     // Bill #4
                                                {
                                                    custMod.BillAddress.Addr4.SetValue(bill4);
                                                }

                                                // Addr5 receives BillA5's own text, since the shift
                                                // never overwrites bill5.
                                                if (modBill5)     // Bill #5
                                                {
                                                    custMod.BillAddress.Addr5.SetValue(bill5);
                                                }

                                                // City, state, postal code and country each go out
                                                // only when their own flag is set.
                                                if (modCity)     // Bill City
                                                {
                                                    custMod.BillAddress.City.SetValue(city);
                                                }

                                                if (modState)     // Bill State
                                                {
                                                    custMod.BillAddress.State.SetValue(state);
                                                }

                                                if (modZip)     // Bill Postal
                                                {
                                                    custMod.BillAddress.PostalCode.SetValue(zip);
                                                }

                                                if (modCountry)     // Bill Country
                                                {
                                                    custMod.BillAddress.Country.SetValue(country);
                                                }

                                                // Phone, fax and alternate phone are sent whenever
                                                // their flags are set, with no preference check.
                                                if (modPhone)     // Phone
                                                {
                                                    custMod.Phone.SetValue(phone);
                                                }

                                                if (modFax)     // Fax
                                                {
                                                    custMod.Fax.SetValue(fax);
                                                }

                                                if (modAltPhone)     // Alt Phone
                                                {
                                                    custMod.AltPhone.SetValue(altPhone);
                                                }

                                                // AltContact likewise has no preference gate.
                                                if (modAltContact)     // Alt Contact
                                                {
                                                    custMod.AltContact.SetValue(altContact);
                                                }

                                                // Email is the third value gated by
                                                // pref_CDSContactEmail.
                                                if (modEmail && (QBCore.pref_CDSContactEmail))       // email
                                                {
                                                    custMod.Email.SetValue(email);
                                                }

                                                // Sends the single customer mod through the
                                                // long-lived mod session.
                                                IMsgSetResponse rsetMod = mysessmgrMod.DoRequests(rqsetMod);
                                                // Only the first response is taken, and its status
                                                // is not examined further in this method.
                                                IResponse modResponse = (IResponse)rsetMod.ResponseList.GetAt(0);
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
                }
            }
            catch
            {
            }

            // Runs after the walk's catch, so the mod session opened before the walk is ended and
            // closed whether or not the walk failed.
            mysessmgrMod.EndSession();
            mysessmgrMod.CloseConnection();
        }
    }
}

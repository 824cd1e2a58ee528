/*
 * Builds two in-memory lists for the contact linking form and hands them to the matcher: one of
 * Act contacts that have no QuickBooks ID yet, and one of active QuickBooks customers, each entry
 * carrying a match value picked from the field chosen in a combo box. CacheActData fills the
 * CCache field from the Act side without touching QuickBooks. CacheQBData fills the QBCache field
 * by sending one customer query for each name range over a single QuickBooks session, then calls
 * MatchyMatch while that session is still open. CacheActData has no call into CacheQBData, so
 * CCache must be filled by an earlier call before CacheQBData runs if MatchyMatch reads it.
 */
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace QBImportTable
{
    public partial class ContactLink : XtraForm
    {
        /// <summary>
        /// Fills CCache with one entry per unlinked contact, in the sort order set below, using two
        /// passes: the first copies fields into a full-size scratch array and counts the unlinked
        /// contacts, the second packs just those into an array of exactly that size.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CacheActData()
        {
            // Looked up once before the loop; it is only used when the chosen Act field is neither
            // of the two names handled directly in the loop.
            ContactFieldDescriptor matchField = (ContactFieldDescriptor)FindContactFieldByName(cmb_ContactActField.Text);
            ContactList list;

            // The All Contacts radio button picks every contact; otherwise the contact list
            // currently shown in the application is used.
            if (rad_AllContacts.Checked)
                list = (ContactList)GetSortedContacts(GetContactManager(GetActFramework(QBCore._act)), null);
            else
                list = (ContactList)GetCurrentContactList(GetApplicationState(QBCore._act));

            // Sorts the list in place, ascending, on a single field, so the cache keeps that
            // order.
            SortDataList(list, new SortCriteria[]
            {
                new SortCriteria((PropertyDescriptor)GetContactFieldDescriptor(GetContactManager(GetActFramework(QBCore._act)), GetResourceString(20388), default(FieldNameType)), ListSortDirection.Ascending)
            });

            // Scratch array sized to the whole list; entries for linked contacts stay at their
            // default values and are dropped in the second pass.
            ContactCache[] CacheTemp = new ContactCache[list.Count];
            int count = list.Count;
            int c2 = 0;

            for (int b = 0; b < count; b++)
            {
                // A missing QuickBooks ID becomes the empty string, so the checks below only need
                // to compare against "".
                CacheTemp[b].QBAccountNumber = GetPropertyValue(QBCore.fd_QBInternalID, list[b])?.ToString() ?? "";

                // Contacts that already carry a QuickBooks ID are linked and are left out of the
                // cache.
                if (CacheTemp[b].QBAccountNumber != "")
                    continue;

                try
                {
                    // Two field names are read from dedicated contact properties; any other name
                    // goes through the generic field descriptor, which can leave MatchCrit null
                    // when the field has no value.
                    if (cmb_ContactActField.Text == (string)GetResourceString(20432))
                        CacheTemp[b].MatchCrit = (string)list[b].Company;
                    else if (cmb_ContactActField.Text == (string)GetResourceString(20450))
                        CacheTemp[b].MatchCrit = (string)list[b].FullName;
                    else
                        CacheTemp[b].MatchCrit = GetPropertyValue(matchField, list[b])?.ToString();
                }
                catch
                {
                    CacheTemp[b].MatchCrit = "";
                }

                // Counts only unlinked contacts. Example: 5 contacts of which 2 have an ID gives
                // c2 = 3, so CCache gets 3 entries.
                c2++;

                CacheTemp[b].Guid = list[b].ID.ToString();

                try
                {
                    CacheTemp[b].Company = (string)list[b].Company;
                }
                catch
                {
                    CacheTemp[b].Company = "";
                }

                try
                {
                    CacheTemp[b].Contact = (string)list[b].FullName;
                }
                catch
                {
                    CacheTemp[b].Contact = "";
                }
            }

            // Replaces any earlier cache; with every contact already linked this is an empty
            // array.
            CCache = new ContactCache[c2];

            int y1 = 0;
            // Same skip test as the first pass, so y1 ends equal to c2 and never runs past CCache.
            for (int z1 = 0; z1 < count; z1++)
            {
                if (CacheTemp[z1].QBAccountNumber != "")
                    continue;

                CCache[y1].QBAccountNumber = "";
                CCache[y1].MatchCrit = CacheTemp[z1].MatchCrit;
                CCache[y1].Contact = CacheTemp[z1].Contact;
                CCache[y1].Company = CacheTemp[z1].Company;
                CCache[y1].Guid = CacheTemp[z1].Guid;
                y1++;
            }
        }

        /// <summary>
        /// Queries active QuickBooks customers range by range and turns each returned record into a
        /// QBAccountCache entry in QBCache, then runs the matcher. Any exception along the way is
        /// shown in a message box and jumps past EndSession and CloseConnection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CacheQBData()
        {
            try
            {
                // One connection and one session serve all range queries below and the MatchyMatch
                // call.
                QBSessionManager sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection((string)GetResourceString(542), (string)GetResourceString(552));
                sessionManager.BeginSession("", ENOpenMode.omDontCare);

                // Range boundaries for the customer name filter; each query covers the names from
                // one entry to the next.
                string[] names =
                {
                    (string)GetResourceString(20468),
                    (string)GetResourceString(20474),
                    (string)GetResourceString(20480),
                    (string)GetResourceString(20486),
                    (string)GetResourceString(20492),
                    (string)GetResourceString(20498),
                    (string)GetResourceString(20504),
                    (string)GetResourceString(20510),
                    (string)GetResourceString(20516),
                    (string)GetResourceString(20522),
                    (string)GetResourceString(20528),
                    (string)GetResourceString(20534),
                    (string)GetResourceString(20540),
                    (string)GetResourceString(20546),
                    (string)GetResourceString(20552),
                    (string)GetResourceString(20558),
                    (string)GetResourceString(20564),
                    (string)GetResourceString(20570),
                    (string)GetResourceString(20576),
                    (string)GetResourceString(20582),
                    (string)GetResourceString(20588),
                    (string)GetResourceString(20594),
                    (string)GetResourceString(20600),
                    (string)GetResourceString(20606),
                    (string)GetResourceString(20612),
                    (string)GetResourceString(20618),
                    (string)GetResourceString(20624),
                    String.Empty
                };

                // Starts a new list on every call, so results from an earlier run are discarded.
                QBCache = new List<QBAccountCache>();

                // Runs j from 0 to names.Length - 2, which is 26 with these 28 entries, so 27
                // requests go out; the trailing String.Empty is never a start name and only keeps
                // names[j + 1] in range.
                for (int j = 0; j <= names.Length - 2; j++)
                {
                    var requestSet = (IMsgSetRequest)NewMsgSetRequest(sessionManager, 14);
                    // Asks QuickBooks to continue past a failing request rather than stopping the
                    // set.
                    requestSet.Attributes.OnError = ENRqOnError.roeContinue;
                    var customer = (ICustomerQuery)requestSet.AppendCustomerQueryRq();
                    // The start date is parsed from a resource string and the end date is the
                    // current time, so only customers modified in that window, and only active
                    // ones, come back.
                    customer.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(ParseDateTime(GetResourceString(20630)), true);
                    customer.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(GetCurrentDateTime(), false);
                    customer.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asActiveOnly);
                    customer.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameRangeFilter.FromName.SetValue(names[j]);
                    // At j = 26 the start name is resource 20624, so ToName is left unset and that
                    // range has no upper bound.
                    if (names[j] != (string)GetResourceString(20624))
                        customer.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameRangeFilter.ToName.SetValue(names[j + 1]);

                    // Limits each returned customer record to the listed elements; properties read
                    // below that are not in this list may come back unset.
                    customer.IncludeRetElementList.Add((string)GetResourceString(20654));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20670));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20692));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20716));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20450));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20742));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20772));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20786));
                    customer.IncludeRetElementList.Add((string)GetResourceString(13848));
                    customer.IncludeRetElementList.Add((string)GetResourceString(20800));

                    // The response set is stored in a field rather than a local, so it stays
                    // reachable after this method returns.
                    responses2 = (IMsgSetResponse)sessionManager.DoRequests(requestSet);
                    IResponseList responseList = (IResponseList)responses2.ResponseList;
                    // Started after DoRequests returns, so the logged time covers only reading the
                    // responses, not the QuickBooks request itself.
                    var _SWatch2 = new Stopwatch();
                    _SWatch2.Start();

                    for (int i = 0; i <= responseList.Count - 1; i++)
                    {
                        IResponse response = (IResponse)responseList.GetAt(i);

                        if (response.Detail != null)
                        {
                            int responseType = GetResponseTypeValue(response.Type);
                            // Only responses whose type maps to 1015 are read as customer lists;
                            // every other response is ignored.
                            if (responseType == 1015)
                            {
                                var retList = (ICustomerRetList)response.Detail;

                                for (int j3 = 0; j3 <= retList.Count - 1; j3++)
                                {
                                    var ret = (ICustomerRet)retList.GetAt(j3);
                                    QBAccountCache accountCache = new QBAccountCache();

                                    // A customer with an empty or unreadable ListID ends the loop
                                    // over this response, so it and any later customers in the
                                    // same list are not cached.
                                    try
                                    {
                                        string listId = (string)ret.ListID.GetValue();
                                        if (listId == "")
                                            break;
                                    }
                                    catch
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // With the job checkbox cleared, customers that have a
                                        // parent reference are still added but flagged SkipMe; if
                                        // reading the parent throws, the flag is set to false.
                                        if (!chk_LinkJob.Checked && !String.IsNullOrEmpty((string)(ret.ParentRef?.ListID?.GetValue())))
                                            accountCache.SkipMe = true;
                                    }
                                    catch
                                    {
                                        accountCache.SkipMe = false;
                                    }

                                    try
                                    {
                                        // ParentGuid is null when there is no parent reference and
                                        // "" only if reading it throws.
                                        accountCache.ParentGuid = (string)(ret.ParentRef?.ListID?.GetValue());
                                    }
                                    catch
                                    {
                                        accountCache.ParentGuid = "";
                                    }

                                    try
                                    {
                                        // Type is resource 994 whenever ParentGuid differs from ""
                                        // and resource 974 otherwise, including when that check
                                        // throws.
                                        accountCache.Type = (string)(accountCache.ParentGuid != "" ? GetResourceString(994) : GetResourceString(974));
                                    }
                                    catch
                                    {
                                        accountCache.Type = (string)GetResourceString(974);
                                    }

                                    try
                                    { 
                                        accountCache.Company = (string)ret.CompanyName?.GetValue();
                                    }
                                    catch
                                    {
                                        accountCache.Company = "";
                                    }

                                    try
                                    {
                                        accountCache.Fullname = (string)ret.FullName?.GetValue();
                                    }
                                    catch
                                    {
                                        accountCache.Fullname = "";
                                    }

                                    try
                                    {
                                        // A failed read leaves QBAccountNumber at its default; no
                                        // fallback is set.
                                        accountCache.QBAccountNumber = (string)(ret.ListID?.GetValue());
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        // The QuickBooks field named in the combo box decides
                                        // which customer property becomes the match value; when
                                        // none of the seven names match, MatchCrit keeps its
                                        // default, and a read error is logged while the entry is
                                        // still added.
                                        if (cmb_ContactQBField.Text == (string)GetResourceString(20812))
                                            accountCache.MatchCrit = (string)ret.ListID?.GetValue();
                                        else if (cmb_ContactQBField.Text == (string)GetResourceString(1192))
                                            accountCache.MatchCrit = (string)ret.Name?.GetValue();
                                        else if (cmb_ContactQBField.Text == (string)GetResourceString(1352))
                                            accountCache.MatchCrit = (string)ret.CompanyName?.GetValue();
                                        else if (cmb_ContactQBField.Text == (string)GetResourceString(20830))
                                            accountCache.MatchCrit = (string)ret.FullName?.GetValue();
                                        else if (cmb_ContactQBField.Text == (string)GetResourceString(20850))
                                            accountCache.MatchCrit = (string)ret.AccountNumber?.GetValue();
                                        else if (cmb_ContactQBField.Text == (string)GetResourceString(20882))
                                            accountCache.MatchCrit = (string)ret.Phone?.GetValue();
                                        else if (cmb_ContactQBField.Text == (string)GetResourceString(20910))
                                            accountCache.MatchCrit = (string)ret.Email?.GetValue();
                                    }
                                    catch (Exception ex1)
                                    {
                                        LogMessageWithLevel(GetLogger(), (string)GetResourceString(20926) + ex1.Message, LogLevel.ERROR);
                                    }

                                    // Every customer that got past the ListID check is added,
                                    // including SkipMe ones, so later code must check the flag.
                                    QBCache.Add(accountCache);
                                }
                            }
                        }
                    }

                    // Logs the elapsed milliseconds once per name range.
                    _SWatch2.Stop();
                    LogMessage(GetLogger(), (string)GetResourceString(20992) + _SWatch2.ElapsedMilliseconds.ToString());
                }

                // Runs after all 27 ranges are cached and before the session is closed.
                MatchyMatch();

                sessionManager.EndSession();
                sessionManager.CloseConnection();
            }
            catch (Exception focus)
            {
                // Shows the full exception text, including the stack trace.
                ShowMessageBox(focus.ToString());
            }
        }
    }
}

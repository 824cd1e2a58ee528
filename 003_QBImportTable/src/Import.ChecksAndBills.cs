/*
 * Imports QuickBooks checks and bills whose request covers the Date1/Date2 range into Act custom
 * sub-entities, each linked to the contacts that match the transaction's payee or vendor. Each
 * method sends a qbXML query through the open session and pages through the results with the
 * iterator ID the first response returns. For every transaction it finds contacts whose QuickBooks
 * internal ID matches, adding the parent's contact when vendor rollup is on. It then calls
 * CheckExistingEntrySolo and reads the shared ExistFlag field to decide whether to create an
 * entity, overwrite one, or only relink contacts. Failures are swallowed at every nesting level.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.CompilerServices;
using System.Xml.Xsl;
using System.Xml.Serialization;
using Act.Framework.Contacts;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Shared;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;
using Act.UI;
using Act.UI.Core;
using QBImportTable;
using Infragistics.Shared;
using Infragistics.Win;
using Act.Framework.Lookups;
using Keystroke.InteropQBFC8;
using System.Linq;
using System.Xml.Schema;
using Newtonsoft.Json;
using DevExpress.XtraGrid.Columns;

namespace QBImportTable
{
    public partial class Import : Form
    {
        #region Solo check import

        /// <summary>
        /// Imports checks into sub-entities of SOManager. sessionManager must already hold an open
        /// QuickBooks session. The method writes lbl_status and pumps messages, so it must run on
        /// the form's UI thread. It returns nothing and reports no errors: an exception in the
        /// first request or in building it ends the import silently with nothing written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloCheck(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, QBSessionManager sessionManager)
        {
            try
            {
                // The label is set before the first blocking request. DoEvents lets it repaint,
                // because the QuickBooks call below holds the thread until the response arrives.
                lbl_status.Text = StringResources.StringTable.GetString(87910);
                Application.DoEvents();
                // Creates a message set request with OnError set to continue. The query itself is
                // sent further down as a raw XML string.
                IMsgSetRequest msgSetRequest = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                msgSetRequest.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse responseSet;
                // The request text is built from a string-table prefix, the qbXML version in
                // QBCore.QBXMLVersion and a second fragment. Date1 and Date2 are placed directly
                // after that fragment.
                string xml =
                    /* 0 */ StringResources.StringTable.GetString(79984)
                    + QBCore.QBXMLVersion +
                    /* 1 */ StringResources.StringTable.GetString(87960)
                    ;
                // This suffix closes the request after the two date strings.
                string xml2 =
                    /* 2 */ StringResources.StringTable.GetString(88220)
                    ;
                // The order is fixed as prefix, Date1, Date2, suffix. The dates are spliced in
                // exactly as passed, with no escaping or formatting here, so the caller must
                // supply them in the form the surrounding request text expects.
                string output = xml + Date1 + Date2 + xml2;
                // This blocking call sends the whole query at once. If it throws, the outermost
                // catch ends the method before any record is touched.
                responseSet = sessionManager.DoRequestsFromXMLString(output);

                IResponseList respList = responseSet.ResponseList;
                // isFirst forces the while loop to run at least once for the first response,
                // whatever its remaining count. After that it switches every later pass to sending
                // a follow-up request. It is declared outside the for loop, so once cleared it
                // stays cleared for any further responses.
                bool isFirst = true;
                int records = 0;
                try
                {
                    // respList is replaced inside the loop by each follow-up's response list.
                    // Count is therefore re-read from whichever list was fetched last.
                    for (int ci = 0; ci <= respList.Count - 1; ++ci)
                    {
                        try
                        {
                            IResponse resp = respList.GetAt(ci);
                            // The iterator ID is taken once from the response that starts the
                            // loop, and every follow-up request for it reuses that ID.
                            string iteratorID = resp.iteratorID;
                            // Paging continues while QuickBooks reports records still waiting. For
                            // example, with 2 remaining after the first page and one taken per
                            // follow-up, the body runs three times. The last pass reads 0 and the
                            // loop stops.
                            while (isFirst || resp.iteratorRemainingCount > 0)
                            {
                                // On every pass after the first, a new request carrying the
                                // iterator ID fetches the next page before any records are
                                // processed.
                                if (!isFirst)
                                {
                                    // The follow-up request has the same prefix and version, then
                                    // a different fragment, the iterator ID and another fragment.
                                    // The dates and the suffix are appended in the same order as
                                    // the first request.
                                    xml =
                                        /* 0 */ StringResources.StringTable.GetString(79984)
                                        + QBCore.QBXMLVersion +
                                        /* 3 */ StringResources.StringTable.GetString(88414)
                                        + iteratorID +
                                        /* 4 */ StringResources.StringTable.GetString(80680)
                                        ;
                                    xml2 =
                                        /* 2 */ StringResources.StringTable.GetString(88220)
                                        ;
                                    output = xml + Date1 + Date2 + xml2;
                                    responseSet = sessionManager.DoRequestsFromXMLString(output);

                                    respList = responseSet.ResponseList;
                                    // Only the first response of each follow-up set is read. It
                                    // replaces resp, so the while condition checks the new
                                    // remaining count.
                                    resp = respList.GetAt(0);
                                }
                                // Cleared after the first pass so that later passes fetch instead
                                // of reprocessing the first page.
                                if (isFirst)
                                    isFirst = false;
                                // Shows how many records QuickBooks still holds for this iterator,
                                // so progress is visible during long imports.
                                lbl_status.Text =
                                    /* 5 */ StringResources.StringTable.GetString(88644)
                                    + resp.iteratorRemainingCount.ToString();
                                Application.DoEvents();

                                // A response without detail carries no records. Processing is
                                // skipped, but the while loop still decides on another page from
                                // the remaining count.
                                if (resp.Detail != null)
                                {
                                    int responseType = resp.Type.GetValue();
                                    // Only check query responses are processed. A response of any
                                    // other type is passed over.
                                    if (responseType == (int)ENResponseType.rtCheckQueryRs)
                                    {
                                        ICheckRetList chkRetList = (ICheckRetList)resp.Detail;
                                        for (int w = 0; w <= chkRetList.Count - 1; ++w)
                                        {
                                            // Messages are pumped for each record so the form
                                            // stays responsive. Other event handlers on the form
                                            // can therefore run in the middle of the import.
                                            Application.DoEvents();
                                            try
                                            {
                                                ICheckRet chk = chkRetList.GetAt(w);

                                                // Both dates start at the same string-table value.
                                                // They are compared with it again before being
                                                // written, so a date that could not be read is never
                                                // stored.
                                                DateTime TimeLastUpdated = Convert.ToDateTime(StringResources.StringTable.GetString(64630));
                                                DateTime TransactionDate = Convert.ToDateTime(StringResources.StringTable.GetString(64630));

                                                try
                                                {
                                                    // GetValue throws when the check lacks the element.
                                                    // The empty catch keeps the default date, and the
                                                    // same pattern guards every optional field below.
                                                    TimeLastUpdated = chk.TimeModified.GetValue();
                                                }
                                                catch
                                                { }
                                                try
                                                {
                                                    TransactionDate = chk.TxnDate.GetValue();
                                                }
                                                catch
                                                { }
                                                // Entity_QBID receives the payee's QuickBooks
                                                // ListID. list ends up holding every contact the
                                                // check will be linked to.
                                                string Entity_QBID = "";
                                                ContactList list = null;
                                                // With vendor rollup on, the contact list can also
                                                // include the contact of the payee's parent.
                                                // Otherwise only the payee's own contact is used.
                                                if (QBCore.pref_VendorRollup)
                                                {
                                                    string Parent_QBID = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // A check with no readable payee ID cannot be
                                                            // matched to anyone. continue skips to the next
                                                            // check; it leaves the try block but still targets
                                                            // the record loop.
                                                            Entity_QBID = chk.PayeeEntityRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            continue;
                                                        }

                                                        CriteriaColumn ThisColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                        // Contacts are matched on the field that holds their
                                                        // QuickBooks internal ID.
                                                        CriteriaColumn InternalColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                        // The first lookup finds contacts whose internal ID
                                                        // equals the payee's ListID.
                                                        ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None,
                        0, 0, InternalColumn, OperatorEnum.EqualTo, Entity_QBID) }, true, true);
                                                        list = lookup.GetContacts(null);

                                                        // The record-type check and the parent lookup only
                                                        // look at the first matching contact.
                                                        if (list.Count != 0)
                                                        {
                                                            try
                                                            {
                                                                // Reading the record type acts as a probe. If the
                                                                // value cannot be read, UpdateQBIDType is called
                                                                // with the payee ID and the found contacts, and a
                                                                // failure there is ignored. The value read is not
                                                                // used further.
                                                                string test = QBCore.QB_RecordType.GetValue(list[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    UpdateQBIDType(Entity_QBID, list);
                                                                }
                                                                catch
                                                                { }
                                                            }
                                                            try
                                                            {
                                                                // If the first contact's parent ID cannot be read,
                                                                // Parent_QBID keeps its initial value and no second
                                                                // lookup runs.
                                                                Parent_QBID = QBCore.QB_ParentQBID.GetValue(list[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        // When a parent ID was found, the list is replaced
                                                        // by one lookup matching either ID. The first
                                                        // criterion carries Or and the last carries None.
                                                        // For example, payee ID A with parent P yields the
                                                        // contacts with internal ID A or P, and the check is
                                                        // linked to both.
                                                        if (Parent_QBID != "")
                                                        {
                                                            lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[]{new Criteria(LogicalOperator.Or,
                0, 0, InternalColumn, OperatorEnum.EqualTo, Entity_QBID), new Criteria(LogicalOperator.None,
                0, 0, InternalColumn, OperatorEnum.EqualTo, Parent_QBID) } , true, true);
                                                            list = lookup.GetContacts(null);
                                                        }

                                                        // With no matching contact, the check is skipped
                                                        // entirely and no entity is created or changed.
                                                        if (list.Count == 0)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // Without rollup, the payee ID is still required. A
                                                    // check without one is skipped.
                                                    try
                                                    {
                                                        Entity_QBID = chk.PayeeEntityRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }

                                                    // Only the payee's own contact is looked up. If none
                                                    // matches, the check is skipped.
                                                    CriteriaColumn InternalColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                    ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None,
0, 0, InternalColumn, OperatorEnum.EqualTo, Entity_QBID) }, true, true);
                                                    list = lookup.GetContacts(null);
                                                    if (list.Count == 0)
                                                        continue;
                                                }

                                                #region Record
                                                // The check's type is read as text. It stays at its
                                                // initial value if it cannot be read.
                                                string Record_Type = "";
                                                try
                                                {
                                                    Record_Type = chk.Type.GetValue().ToString();
                                                }
                                                catch
                                                { }

                                                // One particular type value is replaced by a
                                                // different string-table value before storing. Any
                                                // other value is stored exactly as read.
                                                if (Record_Type == StringResources.StringTable.GetString(67878))
                                                    Record_Type = StringResources.StringTable.GetString(40890);

                                                // The reference number is used as the entity's
                                                // number. It stays at its initial value if the check
                                                // has none.
                                                string Number = "";
                                                try
                                                {
                                                    Number = chk.RefNumber.GetValue();
                                                }
                                                catch
                                                { }
                                                // The amount defaults to zero when the check has
                                                // none. It is converted to decimal when written.
                                                double Amt = Convert.ToDouble(0.00);
                                                try
                                                {
                                                    Amt = chk.Amount.GetValue();
                                                }
                                                catch
                                                { }
                                                // The payee's full name is stored as the entity's
                                                // customer name.
                                                string name = "";
                                                try
                                                {
                                                    name = chk.PayeeEntityRef.FullName.GetValue();
                                                }
                                                catch
                                                { }
                                                // For checks, the remaining balance written is
                                                // always zero; nothing is read from the check for
                                                // it.
                                                double BalanceRemaining = Convert.ToDouble(0.00);
                                                try
                                                {
                                                    BalanceRemaining = 0.00;
                                                }
                                                catch
                                                {
                                                    BalanceRemaining = Convert.ToDouble(0.00);
                                                }
                                                // Terms and ShipVia both get one fixed string-table
                                                // value. No field of the check feeds them.
                                                string Terms = /* 6 */StringResources.StringTable.GetString(1034);
                                                string ShipVia = /* 7 */ StringResources.StringTable.GetString(1034);
                                                string Is_Active = /* 8 */ StringResources.StringTable.GetString(1034);
                                                try
                                                {
                                                    Is_Active = chk.Memo.GetValue();
                                                }
                                                catch
                                                {
                                                    Is_Active = /* 8 */ StringResources.StringTable.GetString(1034);
                                                }
                                                // All six line-detail fields get the same
                                                // string-table value. No line data is read from the
                                                // check.
                                                string NchItem_Desc = /* 9 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Num = /* 10 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Qty = /* 11 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_PriceInit = /* 12 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Amt = /* 13 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Type = /* 14 */ StringResources.StringTable.GetString(64670);
                                                #endregion Record

                                                // ExistFlag is a field shared with
                                                // CheckExistingEntrySolo and read after the call as
                                                // its verdict. Starting at -1, a value none of the
                                                // branches handle, keeps the previous check's
                                                // verdict from being acted on if the call leaves the
                                                // field unchanged.
                                                ExistFlag = -1;
                                                try
                                                {
                                                    // CheckExistingEntrySolo receives the modification
                                                    // time, the check's TxnID, the found contacts and
                                                    // the manager. It returns the matching entity, if
                                                    // any. Verdicts 1, 2 and 3 are handled; any other
                                                    // value writes nothing for this check.
                                                    CustomSubEntity useEntity = CheckExistingEntrySolo(TimeLastUpdated, chk.TxnID.GetValue(), list, SOManager);
                                                    // Verdict 3 keeps the existing entity's fields as
                                                    // they are. Only its contact links are replaced, and
                                                    // only when the count differs: for example, the
                                                    // entity links one contact while rollup now finds
                                                    // payee and parent, 1 against 2.
                                                    if (ExistFlag == 3)
                                                    {
                                                        try
                                                        {
                                                            ContactList compare_contacts = useEntity.GetContacts(null);
                                                            if (list.Count != compare_contacts.Count)
                                                            {
                                                                useEntity.SetContacts(list);
                                                                useEntity.Update();
                                                            }
                                                        }
                                                        catch
                                                        {
                                                        }
                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        // Verdict 1 creates a new entity in SOManager.
                                                        // Verdict 2 overwrites the returned one. Both then
                                                        // receive the same links and field values.
                                                        CustomSubEntity entity;
                                                        if (ExistFlag == 1)
                                                            entity = SOManager.CreateCustomEntity();
                                                        else
                                                            entity = useEntity;
                                                        // Contacts are linked before any field is set. All
                                                        // field writes and Update sit in one try, so a throw
                                                        // at any field skips the remaining fields and
                                                        // Update, and the entity is not saved.
                                                        entity.SetContacts(list);

                                                        //Set amt coming in
                                                        try
                                                        {
                                                            entity.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining);
                                                            // The modification date is written only when it
                                                            // differs from the sentinel default, meaning
                                                            // QuickBooks supplied it. The same rule applies to
                                                            // the transaction date below.
                                                            if (TimeLastUpdated != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                                entity.Fields[QBCore.qb_s_DateModified, true] = TimeLastUpdated;
                                                            if (TransactionDate != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                                entity.Fields[QBCore.qb_s_Date, true] = TransactionDate;
                                                            entity.Fields[QBCore.qb_s_Type, true] = Record_Type;
                                                            entity.Fields[QBCore.qb_s_Number, true] = Number;
                                                            entity.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(Amt);
                                                            entity.Fields[QBCore.qb_s_Terms, true] = Terms;
                                                            entity.Fields[QBCore.qb_s_ShipVia, true] = ShipVia;
                                                            // The check's TxnID is stored in the InvoiceID
                                                            // field. It is also the ID CheckExistingEntrySolo
                                                            // receives when looking for an existing entry.
                                                            entity.Fields[QBCore.qb_s_InvoiceID, true] = chk.TxnID.GetValue();
                                                            entity.Fields[QBCore.qb_d_ItemDesc, true] = NchItem_Desc;
                                                            entity.Fields[QBCore.qb_d_ItemNum, true] = NchItem_Num;
                                                            entity.Fields[QBCore.qb_d_Qty, true] = NchItem_Qty;
                                                            entity.Fields[QBCore.qb_d_Price, true] = NchItem_PriceInit;
                                                            entity.Fields[QBCore.qb_d_Amount, true] = NchItem_Amt;
                                                            entity.Fields[QBCore.UnitOfMeasureField, true] = NchItem_Type;

                                                            // The payee name read earlier goes into the
                                                            // customer-name field, even when it stayed empty.
                                                            entity.Fields[QBCore.qb_s_CustomerName, true] = name;

                                                            // The memo is read again from the check inside its
                                                            // own try, so a check without a memo is still saved.
                                                            try
                                                            {
                                                                entity.Fields[QBCore.qb_Memo, true] = chk.Memo.GetValue();
                                                            }
                                                            catch
                                                            { }


                                                            records = records + 1;

                                                            // Update saves the links and fields. For a verdict-1
                                                            // entity this is its first save.
                                                            entity.Update();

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
                                            catch
                                            {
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
                }
                catch
                {
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Solo bill import

        /// <summary>
        /// Imports bills into sub-entities of SOManager, in the same steps as SoloCheck. The vendor
        /// replaces the payee, and paid state and open balance are also recorded. sessionManager
        /// must hold an open session and the call must run on the UI thread. All failures are
        /// swallowed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SoloBill(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, QBSessionManager sessionManager)
        {
            try
            {
                // The status text is shown before the first blocking request, and DoEvents lets it
                // paint.
                lbl_status.Text = StringResources.StringTable.GetString(88684);
                Application.DoEvents();
                // Creates a message set request with OnError set to continue; the query goes out
                // below as raw XML text.
                IMsgSetRequest msgSetRequest = QBCore.NewQBMsgSetRequest(sessionManager, 6);
                msgSetRequest.Attributes.OnError = ENRqOnError.roeContinue;

                IMsgSetResponse responseSet;
                // The bill query prefix is built the same way as the check query, but with its own
                // fragment after the qbXML version.
                string xml =
                    /* 0 */ StringResources.StringTable.GetString(79984)
                    + QBCore.QBXMLVersion +
                    /* 1 */ StringResources.StringTable.GetString(88732)
                    ;
                string xml2 =
                    /* 2 */ StringResources.StringTable.GetString(88990)
                    ;
                // Date1 and Date2 are inserted unchanged between prefix and suffix. The caller
                // must pass them in the form the request text expects.
                string output = xml + Date1 + Date2 + xml2;
                // If this first request throws, the import ends silently with nothing written.
                responseSet = sessionManager.DoRequestsFromXMLString(output);

                IResponseList respList = responseSet.ResponseList;
                // As in SoloCheck, isFirst runs the first pass without fetching and turns every
                // later pass into an iterator follow-up.
                bool isFirst = true;
                int records = 0;
                try
                {
                    for (int ci = 0; ci <= respList.Count - 1; ++ci)
                    {
                        try
                        {
                            // The iterator ID from the response that starts the loop is reused for
                            // all follow-up pages of the bill query.
                            IResponse resp = respList.GetAt(ci);
                            string iteratorID = resp.iteratorID;
                            // Pages are fetched until QuickBooks reports none remaining. For
                            // example, 3 remaining with one taken per follow-up means four passes
                            // in total.
                            while (isFirst || resp.iteratorRemainingCount > 0)
                            {
                                if (!isFirst)
                                {
                                    // The follow-up text puts the iterator ID between two
                                    // string-table fragments after the version. The dates and
                                    // suffix are appended as in the first request.
                                    xml =
                                        /* 0 */ StringResources.StringTable.GetString(79984)
                                        + QBCore.QBXMLVersion +
                                        /* 3 */ StringResources.StringTable.GetString(89182)
                                        + iteratorID +
                                        /* 4 */ StringResources.StringTable.GetString(80680)
                                        ;
                                    xml2 =
                                        /* 2 */ StringResources.StringTable.GetString(88990)
                                        ;
                                    output = xml + Date1 + Date2 + xml2;
                                    responseSet = sessionManager.DoRequestsFromXMLString(output);

                                    respList = responseSet.ResponseList;
                                    // Only the first response of each follow-up set is read, and
                                    // it becomes resp for the next remaining-count check.
                                    resp = respList.GetAt(0);
                                }
                                if (isFirst)
                                    isFirst = false;
                                // Shows how many bills remain to be fetched, so progress is
                                // visible.
                                lbl_status.Text =
                                    /* 5 */ StringResources.StringTable.GetString(89410)
                                    + resp.iteratorRemainingCount.ToString();
                                Application.DoEvents();

                                // A response without detail has no bills. Paging still continues
                                // by its remaining count.
                                if (resp.Detail != null)
                                {
                                    int responseType = resp.Type.GetValue();
                                    // Only bill query responses are processed.
                                    if (responseType == (int)ENResponseType.rtBillQueryRs)
                                    {
                                        IBillRetList invList = (IBillRetList)resp.Detail;
                                        for (int w = 0; w <= invList.Count - 1; ++w)
                                        {
                                            // Messages are pumped per bill, so other form handlers
                                            // can run in the middle of the import.
                                            Application.DoEvents();
                                            try
                                            {
                                                IBillRet inv = invList.GetAt(w);

                                                // Both dates start at the string-table sentinel.
                                                // They are stored later only if a real value
                                                // replaced it.
                                                DateTime TimeLastUpdated = Convert.ToDateTime(StringResources.StringTable.GetString(64630));
                                                DateTime TransactionDate = Convert.ToDateTime(StringResources.StringTable.GetString(64630));

                                                try
                                                {
                                                    // GetValue throws when the element is absent, and
                                                    // the empty catch keeps the sentinel.
                                                    TimeLastUpdated = inv.TimeModified.GetValue();
                                                }
                                                catch
                                                { }
                                                try
                                                {
                                                    TransactionDate = inv.TxnDate.GetValue();
                                                }
                                                catch
                                                { }
                                                string Entity_QBID = "";
                                                ContactList list = null;
                                                // With vendor rollup on, the bill can also be linked
                                                // to the contact of the vendor's parent.
                                                if (QBCore.pref_VendorRollup)
                                                {
                                                    string Parent_QBID = "";
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // A bill with no readable vendor ID is skipped.
                                                            // continue leaves the try and moves to the next
                                                            // bill.
                                                            Entity_QBID = inv.VendorRef.ListID.GetValue();
                                                        }
                                                        catch
                                                        {
                                                            continue;
                                                        }

                                                        CriteriaColumn ThisColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
                                                        // Contacts are matched on the field holding their
                                                        // QuickBooks internal ID.
                                                        CriteriaColumn InternalColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                        // The first lookup finds contacts whose internal ID
                                                        // equals the vendor's ListID.
                                                        ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None,
                        0, 0, InternalColumn, OperatorEnum.EqualTo, Entity_QBID) }, true, true);
                                                        list = lookup.GetContacts(null);

                                                        if (list.Count != 0)
                                                        {
                                                            try
                                                            {
                                                                // The record type of the first contact is read only
                                                                // as a probe. If it cannot be read, UpdateQBIDType
                                                                // is called with the vendor ID and the contacts, and
                                                                // its failure is ignored.
                                                                string test = QBCore.QB_RecordType.GetValue(list[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                                try
                                                                {
                                                                    UpdateQBIDType(Entity_QBID, list);
                                                                }
                                                                catch
                                                                { }
                                                            }

                                                            try
                                                            {
                                                                // The parent ID comes from the first matching
                                                                // contact only. If it cannot be read, no parent
                                                                // lookup follows.
                                                                Parent_QBID = QBCore.QB_ParentQBID.GetValue(list[0]).ToString();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                        }
                                                        // With a parent ID, one lookup matches the vendor's
                                                        // ID or the parent's. For example, vendor V with
                                                        // parent P links the bill to both contacts.
                                                        if (Parent_QBID != "")
                                                        {
                                                            lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[]{new Criteria(LogicalOperator.Or,
                0, 0, InternalColumn, OperatorEnum.EqualTo, Entity_QBID), new Criteria(LogicalOperator.None,
                0, 0, InternalColumn, OperatorEnum.EqualTo, Parent_QBID) } , true, true);
                                                            list = lookup.GetContacts(null);
                                                        }

                                                        // A bill with no matching contact is skipped, and
                                                        // nothing is created or changed for it.
                                                        if (list.Count == 0)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    catch
                                                    {
                                                    }
                                                }
                                                else
                                                {
                                                    // Without rollup, the vendor ID is still required,
                                                    // and a bill without one is skipped.
                                                    try
                                                    {
                                                        Entity_QBID = inv.VendorRef.ListID.GetValue();
                                                    }
                                                    catch
                                                    {
                                                        continue;
                                                    }

                                                    // Only the vendor's own contact is looked up. If
                                                    // none matches, the bill is skipped.
                                                    CriteriaColumn InternalColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);

                                                    ContactLookup lookup = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None,
0, 0, InternalColumn, OperatorEnum.EqualTo, Entity_QBID) }, true, true);
                                                    list = lookup.GetContacts(null);
                                                    if (list.Count == 0)
                                                        continue;
                                                }

                                                #region invord
                                                // The bill's type is read as text and defaults to
                                                // its initial value if unreadable.
                                                string Invord_Type = "";
                                                try
                                                {
                                                    Invord_Type = inv.Type.GetValue().ToString();
                                                }
                                                catch
                                                { }

                                                // One particular type value is replaced with another
                                                // string-table value before storing. Any other value
                                                // is stored as read.
                                                if (Invord_Type == StringResources.StringTable.GetString(68282))
                                                    Invord_Type = StringResources.StringTable.GetString(16544);

                                                // The reference number is used as the entity's
                                                // number. It stays at its initial value if the bill
                                                // has none.
                                                string Number = "";
                                                try
                                                {
                                                    Number = inv.RefNumber.GetValue();
                                                }
                                                catch
                                                { }
                                                // For bills, the stored amount is the amount due,
                                                // defaulting to zero when absent.
                                                double Amt = Convert.ToDouble(0.00);
                                                try
                                                {
                                                    Amt = inv.AmountDue.GetValue();
                                                }
                                                catch
                                                { }
                                                // The vendor's full name is stored in the
                                                // customer-name field.
                                                string name = "";
                                                try
                                                {
                                                    name = inv.VendorRef.FullName.GetValue();
                                                }
                                                catch
                                                { }
                                                // For bills, the stored balance is the open amount.
                                                // It stays zero when the element is missing.
                                                double BalanceRemaining = Convert.ToDouble(0.00);
                                                try
                                                {
                                                    BalanceRemaining = inv.OpenAmount.GetValue();
                                                }
                                                catch
                                                {
                                                    BalanceRemaining = Convert.ToDouble(0.00);
                                                }
                                                // Terms and ShipVia get one fixed string-table
                                                // value, not data from the bill.
                                                string Terms = /* 6 */StringResources.StringTable.GetString(1034);
                                                string ShipVia = /* 7 */ StringResources.StringTable.GetString(1034);
                                                // The paid flag is turned into one of two
                                                // string-table values. If IsPaid cannot be read, the
                                                // initial value is kept and written to the active
                                                // field as is.
                                                string Is_Active = "";
                                                try
                                                {
                                                    if (inv.IsPaid.GetValue())
                                                        Is_Active = StringResources.StringTable.GetString(68292);
                                                    else
                                                        Is_Active = StringResources.StringTable.GetString(68304);
                                                }
                                                catch
                                                {
                                                }
                                                // Is_Memo holds the bill's memo, or the fixed table
                                                // value if the bill has none.
                                                string Is_Memo = /* 8 */ StringResources.StringTable.GetString(1034);
                                                try
                                                {
                                                    Is_Memo = inv.Memo.GetValue();
                                                }
                                                catch
                                                {
                                                    Is_Memo = /* 8 */ StringResources.StringTable.GetString(1034);
                                                }
                                                // The six line-detail fields share one string-table
                                                // value, and no bill lines are read.
                                                string NchItem_Desc = /* 9 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Num = /* 10 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Qty = /* 11 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Amt = /* 12 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_PriceInit = /* 13 */ StringResources.StringTable.GetString(64670);
                                                string NchItem_Type = /* 14 */ StringResources.StringTable.GetString(64670);
                                                #endregion invord

                                                // Reset to -1, which no branch handles, so the
                                                // previous bill's verdict is not reused unless
                                                // CheckExistingEntrySolo changes the field.
                                                ExistFlag = -1;
                                                try
                                                {
                                                    // The bill's modification time, TxnID, contacts and
                                                    // manager go to CheckExistingEntrySolo. The returned
                                                    // entity and ExistFlag together decide what happens
                                                    // to the bill.
                                                    CustomSubEntity useEntity = CheckExistingEntrySolo(TimeLastUpdated, inv.TxnID.GetValue(), list, SOManager);
                                                    // Verdict 3 leaves the fields alone. It replaces the
                                                    // contact links only when their number differs from
                                                    // the current lookup, for example when a parent
                                                    // contact now adds a second link.
                                                    if (ExistFlag == 3)
                                                    {
                                                        try
                                                        {
                                                            ContactList compare_contacts = useEntity.GetContacts(null);
                                                            if (list.Count != compare_contacts.Count)
                                                            {
                                                                useEntity.SetContacts(list);
                                                                useEntity.Update();
                                                            }
                                                        } catch
                                                        {
                                                        }
                                                    }
                                                    else if (ExistFlag == 1 || ExistFlag == 2)
                                                    {
                                                        // Verdict 1 creates a new entity and verdict 2
                                                        // overwrites the returned one. Both receive the same
                                                        // data.
                                                        CustomSubEntity entity;
                                                        if (ExistFlag == 1)
                                                            entity = SOManager.CreateCustomEntity();
                                                        else
                                                            entity = useEntity;
                                                        // Contacts are linked first. One try covers all
                                                        // writes and Update, so a throw at any field leaves
                                                        // the entity unsaved.
                                                        entity.SetContacts(list);

                                                        //Set amt coming in
                                                        try
                                                        {
                                                            // The open balance goes into the balance field as a
                                                            // decimal.
                                                            entity.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(BalanceRemaining);
                                                            // The dates are stored only when QuickBooks supplied
                                                            // values different from the sentinel.
                                                            if (TimeLastUpdated != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                                entity.Fields[QBCore.qb_s_DateModified, true] = TimeLastUpdated;
                                                            if (TransactionDate != Convert.ToDateTime(StringResources.StringTable.GetString(64630)))
                                                                entity.Fields[QBCore.qb_s_Date, true] = TransactionDate;
                                                            entity.Fields[QBCore.qb_s_Type, true] = Invord_Type;
                                                            entity.Fields[QBCore.qb_s_Number, true] = Number;
                                                            entity.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(Amt);
                                                            entity.Fields[QBCore.qb_s_Terms, true] = Terms;
                                                            entity.Fields[QBCore.qb_s_ShipVia, true] = ShipVia;
                                                            // The bill's TxnID is stored in the InvoiceID field.
                                                            // It is the same ID passed to CheckExistingEntrySolo
                                                            // to find this entry.
                                                            entity.Fields[QBCore.qb_s_InvoiceID, true] = inv.TxnID.GetValue();
                                                            entity.Fields[QBCore.qb_d_ItemDesc, true] = NchItem_Desc;
                                                            entity.Fields[QBCore.qb_d_ItemNum, true] = NchItem_Num;
                                                            entity.Fields[QBCore.qb_d_Qty, true] = NchItem_Qty;
                                                            entity.Fields[QBCore.qb_d_Price, true] = NchItem_PriceInit;
                                                            entity.Fields[QBCore.qb_d_Amount, true] = NchItem_Amt;
                                                            entity.Fields[QBCore.UnitOfMeasureField, true] = NchItem_Type;

                                                            entity.Fields[QBCore.qb_s_CustomerName, true] = name;

                                                            // The paid state goes into the active field. A
                                                            // failure there is ignored, so the memo write and
                                                            // the save still run.
                                                            try
                                                            {
                                                                entity.Fields[QBCore.qb_d_isActive, true] = Is_Active;
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            // The memo is read again from the bill in its own
                                                            // try, so a bill without a memo is still saved.
                                                            try
                                                            {
                                                                entity.Fields[QBCore.qb_Memo, true] = inv.Memo.GetValue();
                                                            }
                                                            catch
                                                            { }


                                                            records = records + 1;
                                                            // Update saves everything set above. For verdict 1
                                                            // this is the entity's first save.
                                                            entity.Update();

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
                                            catch
                                            {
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
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}

/*
 * Turns an Act! opportunity into a QuickBooks sales receipt through the QBFC request API and
 * records the result back on the opportunity. The method first refreshes the item and class
 * caches, then takes the customer ListID from the opportunity's QBInvoiceID field, or from its
 * contacts if that read fails. It stops early when QBBillID shows a transaction already exists and
 * messages are enabled. Otherwise it opens a QuickBooks session and builds one SalesReceiptAdd,
 * with one line per opportunity product matched against the cached QuickBooks items. On success it
 * writes the new transaction id and a bill type code to the opportunity and marks it Won; each
 * outcome is returned as an integer code.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using Act.UI;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;
using System.Data.SqlClient;
using DevExpress.XtraEditors;
using System.Runtime.CompilerServices;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Policy;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Returns 1 when QuickBooks accepts the receipt, -4 for the NEGDATA customer value, -6
        /// when an existing transaction is reported to the user, -1 when QuickBooks rejects the
        /// request or the outer handler runs, and -5 for any exception inside the main block.
        /// HideMsg_ suppresses most dialogs, but the "not found" message for unmatched products is
        /// shown regardless. NoInlining keeps the JIT from inlining this method into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int SyncOpportunityToQuickBooks(Opportunity OppObj_, bool HideMsg_)
        {
            // Cache refresh failures are swallowed. Later steps then read whatever QBItemCache and
            // QBClassCache currently hold, which may be stale.
            try
            {
                CacheQBItems();
            }
            catch
            {
            }
            try
            {
                this.CacheClass();
            }
            catch
            {
            }
            // The cached item query result is read once here and reused for every product below.
            // If the cast yields null, the first Count access inside the product loop throws and
            // the method returns -5.
            IORItemRetList QBOListItems = ((IResponse)QBItemCache).Detail as IORItemRetList;
            try
            {
                // Declared outside the inner try so the catch handler can end a session opened at
                // 135. It is still null if the failure happens before that point.
                QBSessionManager sessionManager = null;
                try
                {
                    string QBInvoiceID = "";

                    // Reading QBInvoiceID throws if the field is absent or its value is null. That
                    // exception is what triggers the fallback lookup through the opportunity's
                    // contacts.
                    try
                    {
                        QBInvoiceID = OppObj_.Fields[OppFed("QBInvoiceID"), true].ToString();
                    }
                    catch
                    {
                        // Contacts are fetched without sort criteria, so "first" below means
                        // whatever order GetContacts returns.
                        ContactList cntList = (ContactList)OppObj_.GetContacts((SortCriteria[])null);
                        string QBCustomerListID = "";
                        // The first contact whose descriptor read succeeds supplies the value, and
                        // the loop stops there. If every read fails, QBCustomerListID stays empty
                        // and the empty string is written to the opportunity.
                        for (int ci = 0; ci < cntList.Count; ci++)
                        {
                            try
                            {
                                // Any exception from resolving the descriptor or reading the
                                // contact moves on to the next contact.
                                QBCustomerListID = ((PropertyDescriptor)ConnectToEds(LookupString(9726))).GetValue(cntList[ci]).ToString();
                                break;
                            }
                            catch
                            {

                            }
                        }
                        // The value found is persisted on the opportunity, so later calls take the
                        // direct read path at 52.
                        OppObj_.Fields[OppFed("QBInvoiceID"), true] = QBCustomerListID;
                        OppObj_.Update();
                        QBInvoiceID = QBCustomerListID;
                    }
                    // NEGDATA is a sentinel customer value that blocks syncing. It is checked
                    // after the fallback, so a value copied from a contact is screened too.
                    if (QBInvoiceID.Equals("NEGDATA"))
                    {
                        if (!HideMsg_) MessageBox.Show("Error");
                        return -4;
                    }

                    try
                    {
                        string QBBillID = OppObj_.Fields[OppFed("QBBillID"), true].ToString();
                        if (QBBillID != "")
                        {
                            // With HideMsg_ set, this whole block is skipped and execution
                            // continues to create another sales receipt, even though QBBillID is
                            // non-empty.
                            if (!HideMsg_)
                            {
                                DialogResult dialogResult = MessageBox.Show("Invoice has already been created in QuickBooks, want to update it?", "Act!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dialogResult == DialogResult.Yes)
                                {
                                    try
                                    {
                                        string TrID = OppObj_.Fields[OppFed(LookupString(16842)), true].ToString();
                                        // A separate short-lived session is used here. The main
                                        // sessionManager stays null, so the outer catch has
                                        // nothing of this session to close.
                                        QBSessionManager sessionManager1 = new QBSessionManager();
                                        sessionManager1.OpenConnection("", "Act");
                                        sessionManager1.BeginSession("", ENOpenMode.omDontCare);
                                        // The arguments select the US edition and qbXML version
                                        // 6.0, the same values as the main request at 138.
                                        IMsgSetRequest msgSetRequest1 = sessionManager1.CreateMsgSetRequest("US", 6, 0);
                                        // roeContinue tells QuickBooks to keep processing later
                                        // requests in the set after an error. The set here holds a
                                        // single request.
                                        msgSetRequest1.Attributes.OnError = ENRqOnError.roeContinue;
                                        // TxnDisplayMod asks QuickBooks to open the existing
                                        // transaction in its own window for editing. Nothing is
                                        // changed by this request itself.
                                        ITxnDisplayMod txn = msgSetRequest1.AppendTxnDisplayModRq();

                                        // The stored bill code picks the transaction type to open.
                                        // If no branch matches, no type is set and the request is
                                        // still sent with only the TxnID.
                                        if (QBBillID.Equals("10000"))
                                        {
                                            txn.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtInvoice);
                                        }
                                        else if (QBBillID.Equals("1000"))
                                        {
                                            txn.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtEstimate);
                                        }
                                        else if (QBBillID.Equals("3000"))
                                        {
                                            txn.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesOrder);
                                        }
                                        else if (QBBillID.Equals(LookupString(28772)))
                                        {
                                            txn.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesReceipt);
                                        }

                                        txn.TxnID.SetValue(TrID);
                                        // The response is not examined. Any failure in this block
                                        // is swallowed.
                                        IMsgSetResponse resp = sessionManager1.DoRequests(msgSetRequest1);
                                        sessionManager1.EndSession();
                                        sessionManager1.CloseConnection();
                                    }
                                    catch
                                    {

                                    }
                                }
                                // Returns -6 whether the user answered Yes or No; no new receipt
                                // is created on this path.
                                return -6;
                            }
                        }
                    }
                    catch
                    {
                    }

                    // The main session carries the SalesReceiptAdd. Every exit after this point
                    // ends the session: the status-failure return, the normal end at 490, and the
                    // catch handler.
                    sessionManager = new QBSessionManager();
                    sessionManager.OpenConnection("", "Act");
                    sessionManager.BeginSession("", ENOpenMode.omDontCare);
                    IMsgSetRequest msgSetRequest = sessionManager.CreateMsgSetRequest("US", 6, 0);
                    msgSetRequest.Attributes.OnError = ENRqOnError.roeContinue;
                    ISalesReceiptAdd SalesReceipt = msgSetRequest.AppendSalesReceiptAddRq();
                    // The QBInvoiceID value, possibly copied from a contact, is used as the
                    // QuickBooks customer ListID.
                    SalesReceipt.CustomerRef.ListID.SetValue(QBInvoiceID);

                    DateTime CloseDate = DateTime.Now;
                    try
                    {
                        // The cast throws when ActualCloseDate is null, and the catch falls back
                        // to the current time.
                        CloseDate = (DateTime)OppObj_.ActualCloseDate;
                    }
                    catch
                    {
                        CloseDate = DateTime.Now;
                    }
                    // A close date in year 9999 is treated as unset and replaced by now. Both the
                    // due date and the transaction date get the same value.
                    if (CloseDate.Year == 9999) CloseDate = DateTime.Now;
                    SalesReceipt.DueDate.SetValue(CloseDate);
                    SalesReceipt.TxnDate.SetValue(CloseDate);

                    string ContactID = "";
                    try
                    {
                        // The same QBInvoiceID field is read again. Its value is the key matched
                        // against class names below.
                        ContactID = OppObj_.Fields[OppFed("QBInvoiceID"), true].ToString();
                    }
                    catch
                    {

                    }

                    string ContactClass = "";
                    try
                    {
                        // The first cached class whose FullName equals that value supplies the
                        // ClassRef. A missing cache or no match leaves the receipt without a
                        // class.
                        IClassRetList classList = ((IResponse)QBClassCache).Detail as IClassRetList;
                        for (int ci = 0; ci < classList.Count; ci++)
                        {
                            if (ContactID.Equals(classList.GetAt(ci).FullName.GetValue()))
                            {
                                ContactClass = classList.GetAt(ci).ListID.GetValue();
                                break;
                            }
                        }
                    }
                    catch
                    {

                    }
                    if (ContactClass != "")
                    {
                        SalesReceipt.ClassRef.ListID.SetValue(ContactClass);
                    }

                    SortCriteria[] sc1 = new SortCriteria[1];
                    // Products are sorted ascending by the ProdServ property, and receipt lines
                    // are appended in that order.
                    sc1[0] = new SortCriteria((PropertyDescriptor)ProdServFed("ProdServ", (ActFramework)GetActFramework(_act)), ListSortDirection.Ascending);
                    CustomEntityList<OpportunityProduct> ProdList1 = OppObj_.GetProducts(sc1);
                    for (int i = 0; i < ProdList1.Count; i++)
                    {
                        // These flags are reset for every product. They record which item kind
                        // matched, because some kinds append their line inside the scan and others
                        // leave it to the block after the scan.
                        bool find = false, finddiscount = false, findgroup = false, findsubtotal = false;
                        string psID = "";
                        try
                        {
                            // ItemNumber is the key matched against QuickBooks item names. On
                            // failure psID stays empty and will only match an item whose name is
                            // empty.
                            psID = (string)ProdList1[i].ItemNumber;
                        }
                        catch
                        {

                        }
                        string ProdRef = "";
                        string ItemListID = "";
                        double qtyy = 0;
                        double Unitprice = 0;
                        try
                        {
                            // Quantity defaults to 0 when it cannot be read. It is used only for
                            // lines built at 427.
                            qtyy = (double)ProdList1[i].Quantity;
                        }
                        catch
                        {

                        }
                        // Each product scans the whole cached item list until the first name
                        // match. Names are cut to 64 characters before comparing, so a
                        // 70-character name matches an ItemNumber equal to its first 64
                        // characters.
                        for (int f = 0; f <= QBOListItems.Count - 1; f++)
                        {
                            IORItemRet OItem = QBOListItems.GetAt(f);
                            // The kind is identified by comparing the enum name text. Group,
                            // assembly, payment, sales tax, subtotal and sales tax group items
                            // compare Name; service, non-inventory, other charge, discount and
                            // inventory items compare FullName, which includes any parent path.
                            if (OItem.ortype.ToString() == "orirItemGroupRet")
                            {
                                IItemGroupRet GItem = OItem.ItemGroupRet;
                                string StrTemp = GItem.Name.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;

                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = GItem.ListID.GetValue();
                                    findgroup = true;
                                    // A group match appends its line here with only the group
                                    // reference, no quantity or price. findgroup then stops the
                                    // block after the scan from adding a second line.
                                    ISalesReceiptLineGroupAdd dG = SalesReceipt.ORSalesReceiptLineAddList.Append().SalesReceiptLineGroupAdd;
                                    dG.ItemGroupRef.ListID.SetValue(GItem.ListID.GetValue());
                                    break;
                                }

                            }
                            else if (OItem.ortype.ToString() == "orirItemInventoryAssemblyRet")
                            {
                                IItemInventoryAssemblyRet InvItem = OItem.ItemInventoryAssemblyRet;
                                string StrTemp = InvItem.Name.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = InvItem.ListID.GetValue();
                                    try
                                    {
                                        // For assembly, service, non-inventory and inventory
                                        // matches, the price is the product's DiscountPrice
                                        // rounded to two places. The line itself is built after
                                        // the scan at 427.
                                        Unitprice = (double)Math.Round(ProdList1[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {

                                    }
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemServiceRet")
                            {
                                IItemServiceRet ServItem = OItem.ItemServiceRet;
                                string StrTemp = ServItem.FullName.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = ServItem.ListID.GetValue();
                                    try
                                    {
                                        Unitprice = (double)Math.Round(ProdList1[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {

                                    }
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemNonInventoryRet")
                            {
                                IItemNonInventoryRet NonItem = OItem.ItemNonInventoryRet;
                                string StrTemp = NonItem.FullName.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = NonItem.ListID.GetValue();
                                    try
                                    {
                                        Unitprice = (double)Math.Round(ProdList1[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {

                                    }
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemPaymentRet")
                            {
                                IItemPaymentRet PaymItem = OItem.ItemPaymentRet;
                                string StrTemp = PaymItem.Name.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    // Payment, sales tax and sales tax group matches leave
                                    // Unitprice untouched. It stays 0 unless an earlier
                                    // other-charge or discount item in the scan already set it to
                                    // the product's rounded DiscountPrice.
                                    ItemListID = PaymItem.ListID.GetValue();
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemSalesTaxRet")
                            {
                                IItemSalesTaxRet SalesTaxItem = OItem.ItemSalesTaxRet;
                                string StrTemp = SalesTaxItem.Name.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = SalesTaxItem.ListID.GetValue();
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemOtherChargeRet")
                            {
                                IItemOtherChargeRet OClItem = OItem.ItemOtherChargeRet;
                                string StrTemp = OClItem.FullName.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                try
                                {
                                    // The price is set before the name check, so every scanned
                                    // other-charge item assigns it, whether or not that item
                                    // matches.
                                    Unitprice = (double)Math.Round(ProdList1[i].DiscountPrice, 2);
                                }
                                catch
                                {

                                }
                                if (ProdRef.Equals(psID))
                                {
                                    find = true;
                                    ItemListID = OClItem.ListID.GetValue();
                                    // An other-charge match appends its line immediately, with no
                                    // quantity or description. find then skips the block after the
                                    // scan.
                                    ISalesReceiptLineAdd dR = SalesReceipt.ORSalesReceiptLineAddList.Append().SalesReceiptLineAdd;
                                    dR.ItemRef.ListID.SetValue(ItemListID);
                                    // If the product name contains UseRetailPrice, the price is
                                    // sent as a percentage instead of an amount.
                                    if (((string)ProdList1[i].Name).Contains("UseRetailPrice"))
                                    {
                                        dR.ORRatePriceLevel.RatePercent.SetValue(Unitprice);
                                    }
                                    else
                                    {
                                        dR.ORRatePriceLevel.Rate.SetValue(Unitprice);
                                    }
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemDiscountRet")
                            {
                                // A failure while reading a discount item skips only that cached
                                // item; the scan continues with the next one.
                                try
                                {
                                    IItemDiscountRet DisItem = OItem.ItemDiscountRet;
                                    string StrTemp = DisItem.FullName.GetValue();
                                    if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                    try
                                    {
                                        Unitprice = (double)Math.Round(ProdList1[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {

                                    }
                                    if (ProdRef.Equals(psID))
                                    {
                                        // A discount line is built after the scan. It gets a
                                        // negated rate, so a DiscountPrice of 15.50 becomes a rate
                                        // of -15.5.
                                        finddiscount = true;
                                        ItemListID = DisItem.ListID.GetValue();
                                        break;
                                    }
                                }
                                catch
                                {

                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemSubtotalRet")
                            {
                                IItemSubtotalRet SubTotItem = OItem.ItemSubtotalRet;
                                string StrTemp = SubTotItem.Name.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    // A subtotal match appends its line immediately with only the
                                    // item reference. QuickBooks computes the amount.
                                    findsubtotal = true;
                                    ItemListID = SubTotItem.ListID.GetValue();
                                    ISalesReceiptLineAdd dR = SalesReceipt.ORSalesReceiptLineAddList.Append().SalesReceiptLineAdd;
                                    dR.ItemRef.ListID.SetValue(ItemListID);
                                    break;
                                }

                            }
                            else if (OItem.ortype.ToString() == "orirItemInventoryRet")
                            {
                                IItemInventoryRet InvItem = OItem.ItemInventoryRet;
                                string StrTemp = InvItem.FullName.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = InvItem.ListID.GetValue();
                                    try
                                    {
                                        Unitprice = (double)Math.Round(ProdList1[i].DiscountPrice, 2);
                                    }
                                    catch
                                    {

                                    }
                                    break;
                                }
                            }
                            else if (OItem.ortype.ToString() == "orirItemSalesTaxGroupRet")
                            {
                                IItemSalesTaxGroupRet NonItem = OItem.ItemSalesTaxGroupRet;
                                string StrTemp = NonItem.Name.GetValue();
                                if (StrTemp.Length > 64) ProdRef = StrTemp.Substring(0, 64); else ProdRef = StrTemp;
                                if (ProdRef.Equals(psID))
                                {
                                    ItemListID = NonItem.ListID.GetValue();
                                    break;
                                }
                            }
                        }
                        // With no match, the message is shown even when HideMsg_ is set, and the
                        // product is left off the receipt. The receipt is still sent with the
                        // remaining lines, and the method can still return 1.
                        if (ItemListID.Equals(""))
                        {
                            MessageBox.Show("Item " + (string)ProdList1[i].Name + " (" + (string)ProdList1[i].ItemNumber + ") not found!");

                        }
                        else if (!findsubtotal)
                        {
                            // Only kinds that did not append their own line reach 427: assembly,
                            // service, non-inventory, inventory, payment, sales tax, sales tax
                            // group and discount.
                            if (!find)
                            {
                                if (!findgroup)
                                {
                                    ISalesReceiptLineAdd dR = SalesReceipt.ORSalesReceiptLineAddList.Append().SalesReceiptLineAdd;
                                    dR.ItemRef.ListID.SetValue(ItemListID);
                                    if (!finddiscount)
                                    {
                                        // Regular items carry the product name as the description,
                                        // plus the rate and the quantity read at 209.
                                        dR.Desc.SetValue((string)ProdList1[i].Name);
                                        dR.ORRatePriceLevel.Rate.SetValue(Unitprice);
                                        dR.Quantity.SetValue(qtyy);
                                    }
                                    else
                                    {
                                        finddiscount = false;
                                        // Discount lines get no quantity or description.
                                        // UseRetailPrice sends a positive percentage; otherwise
                                        // the amount is negated.
                                        if (((string)ProdList1[i].Name).Contains("UseRetailPrice"))
                                        {
                                            dR.ORRatePriceLevel.RatePercent.SetValue(Unitprice);
                                        }
                                        else
                                        {
                                            dR.ORRatePriceLevel.Rate.SetValue(-Unitprice);
                                        }
                                    }
                                }
                                else
                                {
                                    findgroup = false;
                                }
                            }
                            else
                            {
                                find = false;
                            }
                        }
                        else
                        {
                            findsubtotal = false;
                        }

                    }
                    // All appended lines go to QuickBooks in a single SalesReceiptAdd request.
                    IMsgSetResponse response = sessionManager.DoRequests(msgSetRequest);

                    // Success is detected by the status text containing "STATUS OK", not by
                    // the numeric status code. On failure the session is ended before
                    // returning.
                    if (!response.ResponseList.GetAt(0).StatusMessage.ToUpper().Contains("STATUS OK"))
                    {
                        // Both dialogs are shown even when HideMsg_ is set.
                        MessageBox.Show("Error when adding the Invoice");
                        MessageBox.Show(response.ResponseList.GetAt(0).StatusMessage);
                        sessionManager.EndSession();
                        sessionManager.CloseConnection();
                        return -1;
                    }

                    // The new TxnID is read from the returned SalesReceiptRet. If the detail is
                    // missing or of another type, Trans stays empty.
                    string Trans = "";
                    try
                    {
                        IResponse Tmp1 = response.ResponseList.GetAt(0);
                        ISalesReceiptRet ReceiptTmp = (ISalesReceiptRet)Tmp1.Detail;
                        Trans = ReceiptTmp.TxnID.GetValue();
                    }
                    catch
                    {

                    }

                    // The session is closed before the Act! record is touched, so a failure while
                    // updating the opportunity does not leave QuickBooks open.
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();

                    // Without a TxnID, the opportunity is left unchanged, but the method still
                    // goes on to the prompt and returns 1.
                    if (Trans != "")
                    {
                        // The opportunity is saved before and after the new values are written.
                        // Only the second Update persists the transaction id, the bill type code
                        // and the Won status.
                        OppObj_.Update();
                        OppObj_.Fields[OppFed(LookupString(16842)), true] = Trans;
                        OppObj_.Fields[OppFed("QBBillID"), true] = LookupString(28772);
                        OppObj_.Status = OpportunityStatus.Won;
                        OppObj_.Update();
                    }

                    if (!HideMsg_)
                    {
                        // Accepting opens the new receipt in QuickBooks using a third session. If
                        // Trans is empty, the request is sent with an empty TxnID, and any error
                        // is swallowed.
                        DialogResult dialogResult = MessageBox.Show("Create the Invoice in your away?", "Act!", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dialogResult == DialogResult.Yes)
                        {
                            try
                            {
                                QBSessionManager sessionManagerr = new QBSessionManager();
                                sessionManagerr.OpenConnection("", "Act");
                                sessionManagerr.BeginSession("", ENOpenMode.omDontCare);
                                IMsgSetRequest m_QBMsgSetRequestr = sessionManagerr.CreateMsgSetRequest("US", 6, 0);
                                m_QBMsgSetRequestr.Attributes.OnError = ENRqOnError.roeContinue;
                                ITxnDisplayMod txn = m_QBMsgSetRequestr.AppendTxnDisplayModRq();
                                txn.TxnDisplayModType.SetValue(ENTxnDisplayModType.tdmtSalesReceipt);
                                txn.TxnID.SetValue(Trans);
                                IMsgSetResponse rrepp1 = sessionManagerr.DoRequests(m_QBMsgSetRequestr);
                                sessionManagerr.EndSession();
                                sessionManagerr.CloseConnection();
                            }
                            catch
                            {

                            }
                        }
                    }

                    // A return of 1 only means QuickBooks accepted the request. Products reported
                    // as not found are absent from the receipt.
                    return 1;
                }
                catch
                {
                    // Any exception between reading the fields and sending the requests ends up
                    // here. A session opened earlier in the method is closed first.
                    EndQBSessionQuietly(sessionManager);
                    // Returns -5, so callers can tell an exception here from a QuickBooks
                    // rejection, which returns -1.
                    if (!HideMsg_) MessageBox.Show("Error during connection to QuickBooks!");
                    return -5;
                }
            }
            catch
            {
                // The inner handler catches every exception from its try block. This outer handler
                // therefore runs only when the inner catch itself throws, and it returns the same
                // -1 as a rejected request.
                if (!HideMsg_) MessageBox.Show(LookupString(70790));
                return -1;
            }
        }

    }
}

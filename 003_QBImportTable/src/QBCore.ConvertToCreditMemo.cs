/*
 * Builds a QuickBooks credit memo from an Act! opportunity and its products through the QBFC
 * session API, then writes the returned transaction id back onto the opportunity. It first calls
 * CacheQBItems and CacheClass, whose cached responses (QBItemCache, QBClassCache) later steps
 * search. It then resolves the customer id from the opportunity or its contacts, and stops early
 * when the opportunity's Quickbooks.Code field is already filled. One session carries a single
 * credit memo add request, with lines for products matched by item number against the cached
 * items. On success the method stores the id and an "Invoiced" code, marks the opportunity won,
 * and can open the memo through a second session.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Opportunities;
using Act.UI;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Returns a status code: 1 when the memo request went through, -1 when the response status
        /// check fails or an error escapes the inner handler, -4 when no customer id can be found,
        /// -5 when the inner handler catches an exception, and -6 when the opportunity was already
        /// exported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ExportOpportunityToQuickBooks(Act.Framework.Opportunities.Opportunity opportunity, bool silent)
        {
            // Failures while filling the item cache are swallowed, so the lookup below works on
            // whatever QBItemCache holds at that point.
            try
            {
                CacheQBItems();
            }
            catch
            {
            }
            // The same applies to the class cache, which is used for the PO-to-class match further
            // down.
            try
            {
                CacheClass();
            }
            catch
            {
            }
            // allItemRetd is read once and searched for every product; this line sits outside the
            // try blocks, so an exception here leaves the method instead of becoming a status
            // code.
            IORItemRetList allItemRetd = GetResponseDetail(QBItemCache) as IORItemRetList;
            try
            {
                // Declared outside the inner try so that its catch handler can end a session
                // opened before a failure; it is still null if the failure happens before the
                // session is created.
                QBSessionManager sessionManager1 = null;
                try
                {
                    // _CustomerID is later compared with a fixed decrypted value to decide -4, and
                    // otherwise becomes the ListID of the memo's customer reference.
                    string _CustomerID = "";
                    try
                    {
                        // Any exception while reading this field or turning it into text sends
                        // control to the contact fallback instead of failing the export.
                        _CustomerID = GetMutableFieldByName(GetEntityFields(opportunity), OppFed("Quickbooks.CustomerID"), true).ToString();
                    }
                    catch
                    {
                        // Fallback: walk the opportunity's contacts in list order and take the
                        // first one whose property value can be read.
                        Act.Framework.Contacts.ContactList _cl3_ale = (Act.Framework.Contacts.ContactList)GetOpportunityContacts(opportunity, null);
                        string _email = ""; int _xp5 = 0;
                        while (_xp5 < GetDataListCount(_cl3_ale))
                        {
                            try
                            {
                                // The property descriptor comes from ConnectToEds on a decrypted
                                // name; when reading it throws for a contact, the next contact is
                                // tried, and the first success ends the loop.
                                _email = GetPropertyDescriptorValue(ConnectToEds(DecryptString(9726)), GetContactAt(_cl3_ale, _xp5)).ToString();
                                break;
                            }
                            catch
                            {
                            }
                            _xp5++;
                        }
                        // Whatever was found, including an empty string when no contact gave a
                        // value, is saved into Quickbooks.CustomerID and the opportunity is
                        // updated, so the next export reads the field directly.
                        SetEntityField(GetEntityFields(opportunity), OppFed("Quickbooks.CustomerID"), true, _email); UpdateEntity(opportunity);
                        _CustomerID = _email;
                    }
                    // A match with the fixed decrypted value stops the export with -4 before any
                    // QuickBooks session is opened.
                    if (AreStringsEqual(_CustomerID, DecryptString(70142)))
                    {
                        if (!silent) ShowMessage("Sorry. Cannot find Customer ID (QB)");
                        return -4;
                    }
                    // Success at the end of this method writes "Invoiced" into Quickbooks.Code, so
                    // a second call for the same opportunity stops at the check below with -6.
                    string _ratecardquote = "";
                    try
                    {
                        _ratecardquote = GetMutableFieldByName(GetEntityFields(opportunity), OppFed("Quickbooks.Code"), true).ToString();
                        // If reading Code throws, the empty catch further down swallows it and
                        // creation continues as if the field were empty; the same holds for any
                        // exception raised in this block before its return.
                        if (AreStringsNotEqual(_ratecardquote, ""))
                        {
                            if (!silent)
                            {
                                // This branch only asks the user and, on Yes, opens the
                                // transaction stored in DocID. It always ends with -6 and never
                                // creates a new memo. In silent mode nothing is asked and -6 is
                                // returned as well.
                                DialogResult w33 = MessageBox.Show("No RateCard has been defined. Create default Rate Card?", "Create Rate Card", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (w33 == DialogResult.Yes)
                                {
                                    try
                                    {
                                        string _e = "";
                                        // DocID holds the transaction id saved by an earlier
                                        // successful export; it becomes the TxnID of a credit memo
                                        // display request sent on its own short-lived session.
                                        _e = GetMutableFieldByName(GetEntityFields(opportunity), OppFed("Quickbooks.DocID"), true).ToString();
                                        QBSessionManager sessionManager = new QBSessionManagerClass();
                                        sessionManager.OpenConnection("", "Act! to Intuit QuickBooks Sales Uploader");
                                        sessionManager.BeginSession("", ENOpenMode.omDontCare);
                                        IMsgSetRequest msgsetRequest = (IMsgSetRequest)CreateMsgSetRequest(sessionManager, 6);
                                        SetRequestOnError(GetRequestAttributes(msgsetRequest), ENRqOnError.roeContinue);
                                        ITxnDisplayMod allTDRet = (ITxnDisplayMod)AppendTxnDisplayMod(msgsetRequest);
                                        SetTxnDisplayModTypeValue(GetTxnDisplayModType(allTDRet), ENTxnDisplayModType.tdmtCreditMemo);
                                        SetIdValue(GetTxnId(allTDRet), _e);
                                        IMsgSetResponse _res = (IMsgSetResponse)sessionManager.DoRequests(msgsetRequest);
                                        sessionManager.EndSession();
                                        sessionManager.CloseConnection();
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            return -6;
                        }
                    }
                    catch
                    {
                    }
                    // The main session must stay open until DoRequests and the TxnID read; it is
                    // closed on the status-failure path, after the TxnID read, or by
                    // EndQBSessionQuietly in the catch.
                    sessionManager1 = new QBSessionManagerClass();
                    sessionManager1.OpenConnection("", "Act! to Intuit QuickBooks Sales Uploader");
                    sessionManager1.BeginSession("", ENOpenMode.omDontCare);
                    IMsgSetRequest msgsetRequest2 = (IMsgSetRequest)CreateMsgSetRequest(sessionManager1, 6);
                    // With roeContinue QuickBooks keeps processing the request set after an error,
                    // so success is judged afterwards from the status message of response 0.
                    SetRequestOnError(GetRequestAttributes(msgsetRequest2), ENRqOnError.roeContinue);
                    ICreditMemoAdd _ia = (ICreditMemoAdd)AppendCreditMemoAddRequest(msgsetRequest2);
                    // The resolved id is used directly as the customer ListID.
                    SetIdValue(GetListId(GetCreditMemoAddCustomerRef(_ia)), _CustomerID);
                    // Due date and transaction date both receive this one value: the actual close
                    // date, or the current time when reading it fails.
                    DateTime _cpaa = GetCurrentDateTime();
                    try
                    {
                        _cpaa = GetOpportunityActualCloseDate(opportunity);
                    }
                    catch
                    {
                        _cpaa = GetCurrentDateTime();
                    }
                    // A close date in year 9999 is also replaced by the current time, e.g. 31 Dec
                    // 9999 becomes now.
                    if (_cpaa.Year == 9999) _cpaa = GetCurrentDateTime();
                    SetDateTypeValue(GetCreditMemoAddDueDate(_ia), _cpaa);
                    SetDateTypeValue(GetCreditMemoAddTxnDate(_ia), _cpaa);
                    string _pppo = "";
                    try
                    {
                        // The text from Invoicing.QuickbooksPO is not sent as a PO number; it is
                        // only matched against class full names below, and stays empty if reading
                        // fails.
                        _pppo = GetMutableFieldByName(GetEntityFields(opportunity), OppFed("Invoicing.QuickbooksPO"), true).ToString();
                    }
                    catch
                    {
                    }
                    string iitemConnectionID2 = "";
                    try
                    {
                        // Linear search of the cached class list for a class whose full name
                        // equals the PO text exactly; the first match supplies the ListID and ends
                        // the loop.
                        IClassRetList yy = GetResponseDetail(QBClassCache) as IClassRetList;
                        int _uy133 = 0;
                        while (_uy133 < GetClassRetCount(yy))
                        {
                            if (AreStringsEqual(_pppo, GetStringTypeValue(GetClassRetFullName(GetClassRetAt(yy, _uy133)))))
                            {
                                iitemConnectionID2 = (string)GetIdTypeValue(GetClassRetListId(GetClassRetAt(yy, _uy133)));
                                break;
                            }
                            _uy133++;
                        }
                    }
                    catch
                    {
                    }
                    // The class reference is set only on a match; otherwise the memo goes out
                    // without a class.
                    if (AreStringsNotEqual(iitemConnectionID2, ""))
                    {
                        SetIdValue(GetListId(GetCreditMemoAddClassRef(_ia)), iitemConnectionID2);
                    }
                    Act.Shared.Collections.SortCriteria[] a = new Act.Shared.Collections.SortCriteria[1];
                    // Products are fetched sorted ascending by the QuickBooks.ID product field, so
                    // memo lines follow that order.
                    a[0] = new Act.Shared.Collections.SortCriteria((System.ComponentModel.PropertyDescriptor)ProdServFed("QuickBooks.ID", (ActFramework)GetActFramework(_act)), System.ComponentModel.ListSortDirection.Ascending);
                    Act.Framework.CustomEntities.CustomEntityList<Act.Framework.Opportunities.OpportunityProduct> _opl = opportunity.GetProducts(a);
                    int _g = 0;
                    while (_g < GetOpportunityProductCount(_opl))
                    {
                        // Per product: _toskipg (group), _toskipd (other charge) and _toskipdgroup
                        // (subtotal) mean the line was already appended during the search;
                        // _toskipitem (discount) makes the generic line carry only a rate or
                        // percent.
                        bool _toskipd = false; bool _toskipitem = false; bool _toskipg = false; bool _toskipdgroup = false;
                        string quickBooksID = "";
                        try
                        {
                            // The product's item number is the key matched against QuickBooks item
                            // names; it stays empty if it cannot be read.
                            quickBooksID = (string)GetOpportunityProductItemNumber(_opl[_g]);
                        }
                        catch
                        {
                        }
                        string _elementtoadd = ""; string _elementdescription = ""; double itemQuantityV = 0; double _dvalue = 0;
                        try
                        {
                            // Quantity stays 0 if it cannot be read; it is written only on
                            // ordinary lines built after the search.
                            itemQuantityV = ConvertDecimalToDouble(GetOpportunityProductQuantity(_opl[_g]));
                        }
                        catch
                        {
                        }
                        // Linear search of all cached items: each branch reads the name field for
                        // its item type, cuts it to 64 characters and compares it with the item
                        // number, and the first match ends the loop. Item types without a branch
                        // are never matched.
                        for (int quickBooksIndex = 0; quickBooksIndex <= GetItemRetCount(allItemRetd) - 1; quickBooksIndex++)
                        {
                            IORItemRet itemRet = (IORItemRet)GetItemRetAt(allItemRetd, quickBooksIndex);
                            // The item type is found by comparing the enum value's name as text,
                            // e.g. "orirItemGroupRet".
                            if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemGroupRet"))
                            {
                                IItemGroupRet igi = (IItemGroupRet)GetItemRetItemGroup(itemRet);
                                // Truncation example: a 70-character name is compared only by its
                                // first 64 characters, so the item number must equal that prefix.
                                // Groups, assemblies, payments, sales tax, subtotals and sales tax
                                // groups use Name; the other types use FullName.
                                string _allItemRetd = (string)GetStringTypeValue(GetItemGroupRetName(igi)); if (GetStringLength(_allItemRetd) > 64) _elementtoadd = (string)SubstringText(_allItemRetd, 0, 64); else _elementtoadd = _allItemRetd;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetItemGroupRetListId(igi));
                                    _toskipg = true;
                                    // A group match appends a group line at once with only the
                                    // group's ListID, no quantity or price, and sets _toskipg so
                                    // no second line follows the search.
                                    ICreditMemoLineGroupAdd icmli = (ICreditMemoLineGroupAdd)GetCreditMemoLineAddGroupAdd(AppendCreditMemoLineAdd(GetCreditMemoAddLineAddList(_ia)));
                                    SetIdValue(GetListId(GetCreditMemoLineGroupItemGroupRef(icmli)), GetIdTypeValue(GetItemGroupRetListId(igi)));
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemInventoryAssemblyRet"))
                            {
                                IItemInventoryAssemblyRet itib = (IItemInventoryAssemblyRet)GetItemRetInventoryAssembly(itemRet);
                                string _elementtoadd1 = (string)GetStringTypeValue(GetInventoryAssemblyName(itib)); if (GetStringLength(_elementtoadd1) > 64) _elementtoadd = (string)SubstringText(_elementtoadd1, 0, 64); else _elementtoadd = _elementtoadd1;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetInventoryAssemblyListId(itib));
                                    try
                                    {
                                        // Rate for assembly, service, non-inventory and inventory
                                        // lines: the discount price rounded to 2 places, e.g.
                                        // 19.9951 becomes 20.00, or 0 if reading fails. Payment,
                                        // sales tax and sales tax group matches never set it, so
                                        // their lines carry rate 0.
                                        _dvalue = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(_opl[_g]), 2));
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemServiceRet"))
                            {
                                IItemServiceRet itis = (IItemServiceRet)GetItemRetService(itemRet);
                                string _elementtoadd2 = (string)GetStringTypeValue(GetItemServiceFullName(itis)); if (GetStringLength(_elementtoadd2) > 64) _elementtoadd = (string)SubstringText(_elementtoadd2, 0, 64); else _elementtoadd = _elementtoadd2;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetItemServiceListId(itis));
                                    try
                                    {
                                        _dvalue = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(_opl[_g]), 2));
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemNonInventoryRet"))
                            {
                                IItemNonInventoryRet itin = (IItemNonInventoryRet)GetItemRetNonInventory(itemRet);
                                string _elementtoadd3 = (string)GetStringTypeValue(GetNonInventoryFullName(itin)); if (GetStringLength(_elementtoadd3) > 64) _elementtoadd = (string)SubstringText(_elementtoadd3, 0, 64); else _elementtoadd = _elementtoadd3;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetNonInventoryListId(itin));
                                    try
                                    {
                                        _dvalue = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(_opl[_g]), 2));
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemPaymentRet"))
                            {
                                IItemPaymentRet itip = (IItemPaymentRet)GetItemRetPayment(itemRet);
                                string _elementtoadd4 = (string)GetStringTypeValue(GetPaymentName(itip)); if (GetStringLength(_elementtoadd4) > 64) _elementtoadd = (string)SubstringText(_elementtoadd4, 0, 64); else _elementtoadd = _elementtoadd4;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetPaymentListId(itip));
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemSalesTaxRet"))
                            {
                                IItemSalesTaxRet itst = (IItemSalesTaxRet)GetItemRetSalesTax(itemRet);
                                string _elementtoadd5 = (string)GetStringTypeValue(GetSalesTaxName(itst)); if (GetStringLength(_elementtoadd5) > 64) _elementtoadd = (string)SubstringText(_elementtoadd5, 0, 64); else _elementtoadd = _elementtoadd5;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetSalesTaxListId(itst));
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemOtherChargeRet"))
                            {
                                IItemOtherChargeRet itoc = (IItemOtherChargeRet)GetItemRetOtherCharge(itemRet);
                                string _elementtoadd6 = (string)GetStringTypeValue(GetOtherChargeFullName(itoc)); if (GetStringLength(_elementtoadd6) > 64) _elementtoadd = (string)SubstringText(_elementtoadd6, 0, 64); else _elementtoadd = _elementtoadd6;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    try
                                    {
                                        _dvalue = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(_opl[_g]), 2));
                                    }
                                    catch
                                    {
                                    }
                                    // An other-charge match appends its own line with the rounded
                                    // price and no description or quantity, and sets _toskipd so
                                    // the generic line is not added.
                                    _toskipd = true;
                                    _elementdescription = (string)GetIdTypeValue(GetOtherChargeListId(itoc));
                                    ICreditMemoLineAdd _oppc = (ICreditMemoLineAdd)GetCreditMemoLineAddLine(AppendCreditMemoLineAdd(GetCreditMemoAddLineAddList(_ia)));
                                    SetIdValue(GetListId(GetCreditMemoLineAddItemRef(_oppc)), _elementdescription);
                                    // When the product name contains "Import.Selling Product" the
                                    // value goes in as a percentage, otherwise as a positive rate.
                                    if (StringContains(GetOpportunityProductName(_opl[_g]), "Import.Selling Product"))
                                    {
                                        SetPercentValue(GetRatePriceLevelPercent(GetCreditMemoLineAddPriceLevelRef(_oppc)), _dvalue);
                                    }
                                    else
                                    {
                                        SetPriceValue(GetRatePriceLevelRate(GetCreditMemoLineAddPriceLevelRef(_oppc)), _dvalue);
                                    }
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemDiscountRet"))
                            {
                                try
                                {
                                    // This branch has its own try, so a failure while reading a
                                    // discount item just moves on to the next cached item.
                                    IItemDiscountRet itid = (IItemDiscountRet)GetItemRetDiscount(itemRet);
                                    string _elementtoadd7 = (string)GetStringTypeValue(GetDiscountFullName(itid)); if (GetStringLength(_elementtoadd7) > 64) _elementtoadd = (string)SubstringText(_elementtoadd7, 0, 64); else _elementtoadd = _elementtoadd7;
                                    if (AreStringsEqual(_elementtoadd, quickBooksID))
                                    {
                                        try
                                        {
                                            _dvalue = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(_opl[_g]), 2));
                                        }
                                        catch
                                        {
                                        }
                                        // A discount match adds no line here; _toskipitem makes
                                        // the generic line below carry a negated rate or a percent
                                        // instead of description, rate and quantity.
                                        _toskipitem = true;
                                        _elementdescription = (string)GetIdTypeValue(GetDiscountListId(itid));
                                        break;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemSubtotalRet"))
                            {
                                IItemSubtotalRet itit = (IItemSubtotalRet)GetItemRetSubtotal(itemRet);
                                string _elementtoadd8 = (string)GetStringTypeValue(GetSubtotalName(itit)); if (GetStringLength(_elementtoadd8) > 64) _elementtoadd = (string)SubstringText(_elementtoadd8, 0, 64); else _elementtoadd = _elementtoadd8;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    // A subtotal match appends a line with only the item reference
                                    // and sets _toskipdgroup so nothing else is added for this
                                    // product.
                                    _toskipdgroup = true;
                                    _elementdescription = (string)GetIdTypeValue(GetSubtotalListId(itit));
                                    ICreditMemoLineAdd oppc1 = (ICreditMemoLineAdd)GetCreditMemoLineAddLine(AppendCreditMemoLineAdd(GetCreditMemoAddLineAddList(_ia)));
                                    SetIdValue(GetListId(GetCreditMemoLineAddItemRef(oppc1)), _elementdescription);
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemInventoryRet"))
                            {
                                IItemInventoryRet itii = (IItemInventoryRet)GetItemRetInventory(itemRet);
                                string _elementtoadd9 = (string)GetStringTypeValue(GetInventoryFullName(itii)); if (GetStringLength(_elementtoadd9) > 64) _elementtoadd = (string)SubstringText(_elementtoadd9, 0, 64); else _elementtoadd = _elementtoadd9;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetInventoryListId(itii));
                                    try
                                    {
                                        _dvalue = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(_opl[_g]), 2));
                                    }
                                    catch
                                    {
                                    }
                                    break;
                                }
                            }
                            else if (AreStringsEqual(GetItemRetType(itemRet).ToString(), "orirItemSalesTaxGroupRet"))
                            {
                                IItemSalesTaxGroupRet ittg = (IItemSalesTaxGroupRet)GetItemRetSalesTaxGroup(itemRet);
                                string _elementtoadd10 = (string)GetStringTypeValue(GetSalesTaxGroupName(ittg)); if (GetStringLength(_elementtoadd10) > 64) _elementtoadd = (string)SubstringText(_elementtoadd10, 0, 64); else _elementtoadd = _elementtoadd10;
                                if (AreStringsEqual(_elementtoadd, quickBooksID))
                                {
                                    _elementdescription = (string)GetIdTypeValue(GetSalesTaxGroupListId(ittg));
                                    break;
                                }
                            }
                        }
                        // Without a match the product is reported through ShowMessage, which is
                        // called even when silent is true, no line is added, and the loop moves on
                        // to the next product.
                        if (AreStringsEqual(_elementdescription, ""))
                        {
                            ShowMessage(ConcatStrings(new string[] { "No Item: ", (string)GetOpportunityProductName(_opl[_g]), " in ", (string)GetOpportunityProductItemNumber(_opl[_g]), " in Quickbooks" }));
                        }
                        else
                        {
                            // Only assembly, service, non-inventory, inventory, payment, sales
                            // tax, sales tax group and discount matches reach the generic line;
                            // for the other cases the flag checks just reset the flag.
                            if (!_toskipdgroup)
                            {
                                if (!_toskipd)
                                {
                                    if (!_toskipg)
                                    {
                                        ICreditMemoLineAdd _oa4 = (ICreditMemoLineAdd)GetCreditMemoLineAddLine(AppendCreditMemoLineAdd(GetCreditMemoAddLineAddList(_ia)));
                                        SetIdValue(GetListId(GetCreditMemoLineAddItemRef(_oa4)), _elementdescription);
                                        if (!_toskipitem)
                                        {
                                            // Ordinary lines carry the product name, the rounded
                                            // rate and the quantity, e.g. quantity 3 with discount
                                            // price 19.9951 gives rate 20.00 and quantity 3.
                                            SetStringValue(GetCreditMemoLineAddDesc(_oa4), GetOpportunityProductName(_opl[_g]));
                                            SetPriceValue(GetRatePriceLevelRate(GetCreditMemoLineAddPriceLevelRef(_oa4)), ConvertDoubleToDouble(_dvalue));
                                            SetQuantityValue(GetCreditMemoLineAddQuantity(_oa4), ConvertDoubleToDouble(itemQuantityV));
                                        }
                                        else
                                        {
                                            _toskipitem = false;
                                            if (StringContains(GetOpportunityProductName(_opl[_g]), "Import.Selling Product"))
                                            {
                                                SetPercentValue(GetRatePriceLevelPercent(GetCreditMemoLineAddPriceLevelRef(_oa4)), _dvalue);
                                            }
                                            else
                                            {
                                                // Discount lines get the rate negated, e.g. discount
                                                // price 5.00 becomes rate -5.00; with
                                                // "Import.Selling Product" in the name the unnegated
                                                // value goes in as a percent.
                                                SetPriceValue(GetRatePriceLevelRate(GetCreditMemoLineAddPriceLevelRef(_oa4)), -_dvalue);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _toskipg = false;
                                    }
                                }
                                else
                                {
                                    _toskipd = false;
                                }
                            }
                            else
                            {
                                _toskipdgroup = false;
                            }
                        }
                        _g++;
                    }
                    // All appended lines go out in this one DoRequests call; nothing reaches
                    // QuickBooks before this point.
                    IMsgSetResponse responseSet = (IMsgSetResponse)sessionManager1.DoRequests(msgsetRequest2);
                    // Success is judged only by the first response's status message, upper-cased
                    // and searched for "STATUS OK".
                    if (!StringContains(ToUpperText(GetResponseStatusMessage(GetResponseAt(GetResponseList(responseSet), 0))), "STATUS OK"))
                    {
                        ShowMessage("No response for ");
                        ShowMessage(GetResponseStatusMessage(GetResponseAt(GetResponseList(responseSet), 0)));
                        // On this path the session and connection are closed and the opportunity is
                        // left unchanged.
                        sessionManager1.EndSession();
                        sessionManager1.CloseConnection();
                        return -1;
                    }
                    // _lival stays empty if the response detail is not a credit memo or reading
                    // its TxnID throws.
                    string _lival = "";
                    try
                    {
                        IResponse rep = (IResponse)GetResponseAt(GetResponseList(responseSet), 0);
                        ICreditMemoRet creditMemoRet = (ICreditMemoRet)GetResponseDetail(rep);
                        _lival = (string)GetIdTypeValue(GetCreditMemoRetTxnId(creditMemoRet));
                    }
                    catch
                    {
                    }
                    sessionManager1.EndSession();
                    sessionManager1.CloseConnection();
                    // The opportunity changes only when a transaction id came back; its non-empty
                    // Code then makes later calls return -6.
                    if (AreStringsNotEqual(_lival, ""))
                    {
                        UpdateEntity(opportunity);
                        SetEntityField(GetEntityFields(opportunity), OppFed("Quickbooks.DocID"), true, _lival);
                        SetEntityField(GetEntityFields(opportunity), OppFed("Quickbooks.Code"), true, "Invoiced");
                        // Won status, DocID and the "Invoiced" code are stored together by the
                        // final UpdateEntity.
                        SetOpportunityStatus(opportunity, OpportunityStatus.Won);
                        UpdateEntity(opportunity);
                    }
                    if (!silent)
                    {
                        // The main session is already closed, so opening the memo uses a separate
                        // session with a display request for the new TxnID; any failure there is
                        // swallowed.
                        DialogResult openAnswer = MessageBox.Show("Credit Memo added in Quickbooks. Want to open it?", "Add CreditMemo", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        if (openAnswer == DialogResult.Yes)
                        {
                            try
                            {
                                QBSessionManager sessionManager999 = new QBSessionManagerClass();
                                sessionManager999.OpenConnection("", "Act! to Intuit QuickBooks Sales Uploader");
                                sessionManager999.BeginSession("", ENOpenMode.omDontCare);
                                IMsgSetRequest msgsetRequest999 = (IMsgSetRequest)CreateMsgSetRequest(sessionManager999, 6);
                                SetRequestOnError(GetRequestAttributes(msgsetRequest999), ENRqOnError.roeContinue);
                                ITxnDisplayMod allowTDisplay = (ITxnDisplayMod)AppendTxnDisplayMod(msgsetRequest999);
                                SetTxnDisplayModTypeValue(GetTxnDisplayModType(allowTDisplay), ENTxnDisplayModType.tdmtCreditMemo);
                                SetIdValue(GetTxnId(allowTDisplay), _lival);
                                IMsgSetResponse responseSet999 = (IMsgSetResponse)sessionManager999.DoRequests(msgsetRequest999);
                                sessionManager999.EndSession();
                                sessionManager999.CloseConnection();
                            }
                            catch
                            {
                            }
                        }
                    }
                    // 1 is returned once the status check has passed, whether or not a TxnID was
                    // read or the memo could be opened.
                    return 1;
                }
                catch (Exception _luga98)
                {
                    // sessionManager1 is still null if the exception came before the session was
                    // created; the full exception text is shown regardless of silent, "Error" only
                    // when not silent.
                    EndQBSessionQuietly(sessionManager1);
                    ShowMessage(_luga98.ToString());
                    if (!silent) ShowMessage("Error");
                    return -5;
                }
            }
            catch
            {
                // Exceptions from the inner try body are all caught by the handler above, so this
                // one receives what that handler itself throws, e.g. from EndQBSessionQuietly or
                // ShowMessage.
                if (!silent) ShowMessage("Errorxx");
                return -1;
            }
        }
    }
}

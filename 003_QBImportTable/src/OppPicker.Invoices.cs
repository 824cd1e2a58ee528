/*
 * Turns one opportunity's products into an accounting invoice for each contact in a list. Each
 * contact gets its own invoice-add request. Products are matched to accounting items by comparing
 * each product's item number with entry names in a shared item cache, which is refreshed once at
 * the start. The kind of item matched decides whether the product becomes a line group, a rate or
 * percent line, a discount line, a subtotal line or an ordinary priced line. The form supplies the
 * header fields: the date picker sets both the transaction and due dates, and a radio button
 * chooses emailing over printing. Progress goes to the status label, and problems are reported
 * through ShowMessage.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class OppPicker : System.Windows.Forms.Form
    {   
        /// <summary>
        /// Builds one invoice per contact from a single opportunity. Contacts without an accounting
        /// customer id are skipped. Each contact gets its own session. A rejected response or a
        /// failure stops the whole run after showing the status message or the error, so later
        /// contacts are not invoiced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		private void ImportOpportunity2(Act.Framework.Contacts.ContactList contacts, string opportunityId)
		{
			// Filled once before the contact loop and reused for every contact and product, so
			// every lookup sees the cache as it stood after the refresh.
			IORItemRetList lastItemCache = null;
			ContactFieldDescriptor qbIdDescriptor = null;
			try
			{
				// A failed refresh is ignored, and the lookups then use whatever
				// QBCore.QBItemCache already holds.
				RefreshItemCache();
			}
			catch
			{
			}
			lastItemCache = GetResponseDetail(QBCore.QBItemCache) as IORItemRetList;
			// Descriptor for the contact field that is read below as the customer id.
			qbIdDescriptor = (ContactFieldDescriptor)ConvertStringValue(LookupString(9726));
			try
			{
				for(int i = 0; i < GetDataListCount(contacts); i++)
				{
					// The status shows a 1-based position: the third contact (i = 2) shows the
					// LookupString(41378) text followed by 3.
					SetControlText(statusLabel, ConcatTwoStrings(LookupString(41378), Convert.ToString(i + 1)));
					ProcessPendingEvents();
					// Declared outside the try so the catch can pass it to EndQBSessionQuietly. It
					// is still null there if the failure comes before the manager is created.
					QBSessionManager sessionManager = null;
					try
					{
						// Stays empty if reading the field throws, so a contact whose field can't
						// be read is skipped just like one with a blank id.
						string s = "";
						try
						{
							UpdateMutableEntity(GetContactAt(contacts, i));
							s = GetPropertyValue(qbIdDescriptor, GetContactAt(contacts, i)).ToString();
							UpdateMutableEntity(GetContactAt(contacts, i));
						}
						catch
						{
						}
						// The skip happens before any session is opened, so contacts with a blank
						// id never open a connection.
						if (AreStringsEqual(s, "")) continue;
						sessionManager = new QBSessionManagerClass();
						OpenSessionConnection(sessionManager, LookupString(542), LookupString(552));
						// The session must be open before the request set is built and executed.
						// Every exit path below ends the session and closes the connection.
						BeginQbSession(sessionManager, "", ENOpenMode.omDontCare);
						IMsgSetRequest requestMsgSet = CreateMsgSetRequest3(sessionManager, 6);
						// The error mode is set on the request attributes before the invoice-add
						// request is appended to the set.
						SetAttributesOnError(GetRequestAttributes(requestMsgSet), ENRqOnError.roeContinue);
						IInvoiceAdd InvoiceAddRq = (IInvoiceAdd)AppendInvoiceAddRequest(requestMsgSet);
						// The customer reference is the contact's field value as read; it is not
						// looked up in or checked against the item cache.
						SetIdValue(GetBaseRefListId(GetInvoiceCustomerRef(InvoiceAddRq)), s);
						SetDateValue(GetInvoiceDueDate(InvoiceAddRq), GetDateEditValue(DatePicker));
						SetDateValue(GetInvoiceTxnDate(InvoiceAddRq), GetDateEditValue(DatePicker));
						// The same opportunity is fetched again for each contact. opportunityId
						// must parse as a Guid, or the Guid constructor throws and the catch below
						// ends the run.
						Guid[] guids = new Guid[1];
						guids[0] = new Guid(opportunityId);
						OpportunityList opps = (OpportunityList)FetchOpportunitiesById(GetOpportunityCollection(GetActFramework(QBCore._act)), null, guids);
						SortCriteria[] descriptor = new SortCriteria[1];
						descriptor[0] = new SortCriteria((PropertyDescriptor)FindFieldDescriptor((string)LookupString(16866), (ActFramework)GetActFramework(QBCore._act)), ListSortDirection.Ascending);
						// Only the first opportunity in the fetched list is used. Its products
						// come back sorted ascending by the field that LookupString(16866) names.
						CustomEntityList<OpportunityProduct> products = ((Opportunity)GetOpportunityAt(opps, 0)).GetProducts(descriptor);
						try
						{
							// If the field is missing or the read fails, the invoice's Other field
							// is left unset.
							SetStringValue(GetInvoiceOther(InvoiceAddRq), GetEntityFieldByName(GetEntityFields(GetOpportunityAt(opps, 0)), FindMutableFieldName((string)LookupString(41420)), true).ToString());
						}
						catch
						{
						}
						for(int j = 0; j < GetOpportunityProductCount(products); j++)
						{
							// These flags record which kind of item matched, so the step after the
							// scan knows whether a line was already added during the search. They
							// start fresh for each product.
							bool colD = false;
							bool discountLine = false;
							bool groupLine = false;
							bool subtotalLine = false;
							string productCode = "";
							try
							{
								// An unreadable item number leaves productCode empty, and the
								// empty code is still compared with item names.
								productCode = GetProductItemNumber(products[j]).ToString();
							}
							catch
							{
							}
							string itemCode = "";
							string itemId = "";
							// Both default to 0 when the product's quantity or price can't be
							// read. The price is read only in the branches whose item kind uses
							// it.
							double qty = 0;
							double itemPrice = 0;
							try
							{
								qty = Convert.ToDouble(GetProductQuantity(products[j]));
							}
							catch
							{
							}
							// Linear scan over the cache. The condition is the same as k < count,
							// so a count of 3 visits k = 0, 1 and 2. Each branch is chosen by
							// comparing the entry's type string with a looked-up text, and the
							// first name that matches ends the scan with break.
							for(int k = 0; !(k > GetOrItemRetCount(lastItemCache) - 1); k++)
							{
								IORItemRet itemRet = (IORItemRet)GetItemRetAt(lastItemCache, k);
								if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41442)))
								{
									IItemGroupRet itemGroupRet = (IItemGroupRet)GetItemGroupRet(itemRet);
									string tempItemCode = GetStringValue(GetItemGroupName(itemGroupRet)).ToString();
									// Names longer than 64 characters are cut before matching, so
									// a 70-character name is compared using only its first 64
									// characters.
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetItemGroupListId(itemGroupRet)).ToString();
										groupLine = true;
										// A group match adds a line group right away, with no
										// quantity, description or price. groupLine then keeps a
										// second line from being added after the scan.
										IInvoiceLineGroupAdd invoiceLineGroupAdd = (IInvoiceLineGroupAdd)GetInvoiceLineGroupAdd(AppendInvoiceLineAdd(GetInvoiceLineAddList(InvoiceAddRq)));
										SetIdValue(GetBaseRefListId(GetLineGroupItemRef(invoiceLineGroupAdd)), GetIdValue(GetItemGroupListId(itemGroupRet)).ToString());
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41478)))
								{
									IItemInventoryAssemblyRet itemInventoryAssemblyRet = (IItemInventoryAssemblyRet)GetItemInventoryAssemblyRet(itemRet);
									string tempItemCode = GetStringValue(GetInventoryAssemblyName(itemInventoryAssemblyRet)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetInventoryAssemblyListId(itemInventoryAssemblyRet)).ToString();
										try
										{
											// The price goes through its string form into a
											// double. If that fails, itemPrice stays 0 or keeps
											// the same product's price read by an earlier entry in
											// this scan.
											decimal price = GetProductPrice(products[j]);
											itemPrice = ConvertStringToDouble(price.ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41538)))
								{
									IItemServiceRet itemServiceRet = (IItemServiceRet)GetItemServiceRet(itemRet);
									string tempItemCode = GetStringValue(GetServiceFullName(itemServiceRet)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetServiceListId(itemServiceRet)).ToString();
										try
										{
											decimal price = GetProductPrice(products[j]);
											itemPrice = ConvertStringToDouble(price.ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41578)))
								{
									IItemNonInventoryRet itemNonInv = (IItemNonInventoryRet)GetItemNonInventoryRet(itemRet);
									string tempItemCode = GetStringValue(GetNonInventoryFullName(itemNonInv)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetNonInventoryListId(itemNonInv)).ToString();
										try
										{
											decimal price = GetProductPrice(products[j]);
											itemPrice = ConvertStringToDouble(price.ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41628)))
								{
									IItemPaymentRet itemPaymentRet = (IItemPaymentRet)GetItemPaymentRet(itemRet);
									string tempItemCode = GetStringValue(GetPaymentName(itemPaymentRet)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									// Payment and sales-tax matches set only itemId. The line
									// added after the scan therefore gets an itemPrice of 0,
									// unless an earlier entry in the scan already read the price.
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetPaymentListId(itemPaymentRet)).ToString();
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41668)))
								{
									IItemSalesTaxRet itemSalesTax = (IItemSalesTaxRet)GetItemSalesTaxRet(itemRet);
									string tempItemCode = GetStringValue(GetSalesTaxName(itemSalesTax)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetSalesTaxListId(itemSalesTax)).ToString();
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41710)))
								{
									IItemOtherChargeRet itemOther = (IItemOtherChargeRet)GetItemOtherChargeRet(itemRet);
									string tempItemCode = GetStringValue(GetOtherChargeFullName(itemOther)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									// Unlike most branches, this one reads the price before the
									// name comparison, so itemPrice is set even when this entry
									// doesn't match.
									try
									{
										decimal price = GetProductPrice(products[j]);
										itemPrice = ConvertStringToDouble(price.ToString());
									}
									catch
									{
									}
									if(AreStringsEqual(itemCode, productCode))
									{
										colD = true;
										itemId = GetIdValue(GetOtherChargeListId(itemOther)).ToString();
										IInvoiceLineAdd invoiceLineAdd = (IInvoiceLineAdd)GetInvoiceLineAdd(AppendInvoiceLineAdd(GetInvoiceLineAddList(InvoiceAddRq)));
										SetIdValue(GetBaseRefListId(GetInvoiceLineItemRef(invoiceLineAdd)), itemId);
										// A product name containing the LookupString(41758) text
										// makes the price a percentage rate; otherwise it is used
										// as a fixed rate.
										if(ContainsText(GetOpportunityProductName(products[j]).ToString(), LookupString(41758)))
										{
											SetPercentValue(GetRatePercent(GetRatePriceLevel(invoiceLineAdd)), itemPrice);
										}
										else
										{
											SetPriceValue(GetRate(GetRatePriceLevel(invoiceLineAdd)), itemPrice);
										}
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41764)))
								{
									try
									{
										// Any failure in this branch, including the cast, is
										// swallowed and the scan moves on to the next entry.
										IItemDiscountRet itemDiscount = (IItemDiscountRet)GetOrItemDiscountRet(itemRet);
										string tempItemCode = GetStringValue(GetItemDiscountFullName(itemDiscount)).ToString();
										if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
										try
										{
											decimal price = GetProductPrice(products[j]);
											itemPrice = ConvertStringToDouble(price.ToString());
										}
										catch
										{
										}
										if(AreStringsEqual(itemCode, productCode))
										{
											// A discount match adds no line yet. The line is built
											// after the scan, where the sign or percentage is
											// handled.
											discountLine = true;
											itemId = GetIdValue(GetItemDiscountListId(itemDiscount)).ToString();
											break;
										}
									}
									catch
									{
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41806)))
								{
									IItemSubtotalRet itemSubtotal = (IItemSubtotalRet)GetOrItemSubtotalRet(itemRet);
									string tempItemCode = GetStringValue(GetItemSubtotalName(itemSubtotal)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										// A subtotal line carries only the item reference; nothing
										// else is set on it.
										subtotalLine = true;
										itemId = GetIdValue(GetItemSubtotalListId(itemSubtotal)).ToString();
										IInvoiceLineAdd invoiceLineAdd = (IInvoiceLineAdd)GetInvoiceLineAdd(AppendInvoiceLineAdd(GetInvoiceLineAddList(InvoiceAddRq)));
										SetIdValue(GetBaseRefListId(GetInvoiceLineItemRef(invoiceLineAdd)), itemId);
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41848)))
								{
									IItemInventoryRet itemIventRet = (IItemInventoryRet)GetItemInventoryRet(itemRet);
									string tempItemCode = GetStringValue(GetItemInventoryFullName(itemIventRet)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetItemInventoryListId(itemIventRet)).ToString();
										try
										{
											decimal price = GetProductPrice(products[j]);
											itemPrice = ConvertStringToDouble(price.ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if(AreStringsEqual(GetItemRetType(itemRet).ToString(), LookupString(41892)))
								{
									IItemSalesTaxGroupRet itemSaleTaxGroup = (IItemSalesTaxGroupRet)GetOrItemSalesTaxGroupRet(itemRet);
									string tempItemCode = GetStringValue(GetItemSalesTaxGroupName(itemSaleTaxGroup)).ToString();
									if(GetStringLength(tempItemCode) > 64) itemCode = (string)GetSubstring(tempItemCode, 0, 64); else itemCode = tempItemCode.ToString();
									if(AreStringsEqual(itemCode, productCode))
									{
										itemId = GetIdValue(GetItemSalesTaxGroupListId(itemSaleTaxGroup)).ToString();
										break;
									}
								}
							}
							// No cache entry matched, so the product is reported through
							// ShowMessage and left off the invoice. The invoice is still sent with
							// its remaining lines.
							if(AreStringsEqual(itemId, ""))
							{
								ShowMessage(JoinStringParts(new string[] { (string)LookupString(41944), GetOpportunityProductName(products[j]).ToString(), (string)LookupString(41986), GetProductItemNumber(products[j]).ToString(), (string)LookupString(41996) }));
							}
							else if (!subtotalLine)
							{
								// Lines for subtotal, other-charge and group matches were already
								// added during the scan, so only the remaining kinds get a line
								// here.
								if (!colD)
								{
									if (!groupLine)
									{
										IInvoiceLineAdd invoiceLineAdd = (IInvoiceLineAdd)GetInvoiceLineAdd(AppendInvoiceLineAdd(GetInvoiceLineAddList(InvoiceAddRq)));
										SetIdValue(GetBaseRefListId(GetInvoiceLineItemRef(invoiceLineAdd)), itemId);
										// Ordinary items get the product name as the description,
										// the price as the rate, and the quantity.
										if (!discountLine)
										{
											SetStringValue(GetInvoiceLineDesc(invoiceLineAdd), GetOpportunityProductName(products[j]).ToString());
											SetPriceValue(GetRate(GetRatePriceLevel(invoiceLineAdd)), itemPrice);
											// Quantity is the opportunity product's, fractional
											// part included.
											SetQuanTypeValue(GetInvoiceLineQuantity(invoiceLineAdd), qty);
										}
										else
										{
											// A discount line gets no description or quantity. A
											// percent discount keeps the price as it is, while a
											// fixed discount is negated: a price of 25 becomes a
											// rate of -25.
											discountLine = false;
											if (ContainsText(GetOpportunityProductName(products[j]).ToString(), LookupString(41758)))
											{
												SetPercentValue(GetRatePercent(GetRatePriceLevel(invoiceLineAdd)), itemPrice);
											}
											else
											{
												SetPriceValue(GetRate(GetRatePriceLevel(invoiceLineAdd)), -itemPrice);
											}
										}
									}
									else
									{
										groupLine = false;
									}
								}
								else
								{
									colD = false;
								}
							}
							else
							{
								subtotalLine = false;
							}
						}
						// Exactly one of the two flags is set, so each invoice is marked either
						// for emailing or for printing.
						if(IsRadioChecked(SecondOption))
						{
							SetQBBoolValue(GetInvoiceIsToBeEmailed(InvoiceAddRq), true);
						}
						else
						{
							SetQBBoolValue(GetInvoiceIsToBePrinted(InvoiceAddRq), true);
						}
						// All lines go out in one request set through the open session.
						IMsgSetResponse responseMsgSet = (IMsgSetResponse)ExecuteRequests(sessionManager, requestMsgSet);
						// Only the first response's status message is checked, after upper-casing
						// it, for the LookupString(42062) text. If the text is missing, two
						// messages are shown and the run stops.
						if(!ContainsText(ToUpperText(GetResponseStatusMessage(GetResponseAt(GetResponseList(responseMsgSet), 0)).ToString()), LookupString(42062)))
						{
							ShowMessage(LookupString(42070));
							ShowMessage(GetResponseStatusMessage(GetResponseAt(GetResponseList(responseMsgSet), 0)).ToString());
							// The session is ended before the connection is closed, the same order
							// used on success.
							EndQbSession(sessionManager);
							CloseQbConnection(sessionManager);
							return;
						}
						EndQbSession(sessionManager);
						CloseQbConnection(sessionManager);
					}
					catch (Exception ex)
					{
						// sessionManager may still be null here if the failure came before the
						// manager was created.
						QBCore.EndQBSessionQuietly(sessionManager);
						ShowMessage(ex.Message);
						return;
					}
				}
				// This completion text is reached only when no contact's response was rejected or
				// failed. An exception escaping the loop is swallowed and skips it too.
				SetControlText(statusLabel, LookupString(19408));
			}
			catch
			{
			}
		}
	}
}

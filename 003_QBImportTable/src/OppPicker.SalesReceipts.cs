/*
 * Turns one Act! opportunity into QuickBooks sales receipts, one receipt per contact that carries
 * a customer reference, using QBFC request sets. ImportOpportunity loads the shared item cache
 * held in QBCore and opens a separate QuickBooks session for each contact. For each product on the
 * opportunity it finds the matching cached item by name, then appends the receipt line the item
 * type calls for. TruncateItemName shortens cached item names before they are compared with
 * product item numbers. The form's status label and message boxes report progress and any products
 * that could not be matched.
 */
using System;
using System.ComponentModel;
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
		/// opportunityId must parse as a Guid; otherwise new Guid throws inside the per-contact
		/// try, and that contact gets no receipt. The same opportunity is fetched again for every
		/// contact, so every receipt carries the same product lines.
		/// </summary>
		private void ImportOpportunity(ContactList contacts, string opportunityId)
		{
			IORItemRetList items;
			ContactFieldDescriptor customerField;
			try
			{
				// A failed cache load is ignored, and the item list is then read from
				// QBCore.QBItemCache in whatever state it is in.
				LoadItemCache();
			}
			catch
			{
			}
			// The as cast gives null when the cached response detail is not an item list.
			items = GetResponseDetail(QBCore.QBItemCache) as IORItemRetList;
			// The value of this descriptor on each contact is later used as the QuickBooks
			// customer ListID.
			customerField = (ContactFieldDescriptor)ConvertStringValue(LookupString(9726));
			// Any exception that escapes the per-contact handling, such as one from counting the
			// contacts, ends the whole import silently.
			try
			{
				for (int x = 0; x < GetDataListCount(contacts); x++)
				{
					// The status text ends with a 1-based contact number, so the third contact
					// shows 3. ProcessPendingEvents lets the form repaint during the long loop.
					SetControlText(statusLabel, ConcatTwoStrings(LookupString(41378), (x + 1).ToString()));
					ProcessPendingEvents();
					QBSessionManager sessionManager = null;
					try
					{
						string customerListId = "";
						try
						{
							// The contact's customer-reference field is read between two
							// mutable-entity updates; any failure leaves customerListId empty, and
							// the contact is skipped below.
							UpdateMutableEntity(GetContactAt(contacts, x));
							customerListId = GetPropertyValue(customerField, GetContactAt(contacts, x)).ToString();
							UpdateMutableEntity(GetContactAt(contacts, x));
						}
						catch
						{
						}
						// A contact with no customer id is skipped before any session is opened,
						// so it never reaches the per-contact catch.
						if (AreStringsEqual(customerListId, ""))
						{
							continue;
						}
						// Each contact gets its own session manager and connection, which is
						// closed again at the end of the iteration.
						sessionManager = new QBSessionManagerClass();
						OpenSessionConnection(sessionManager, LookupString(542), LookupString(552));
						BeginQbSession(sessionManager, "", ENOpenMode.omDontCare);
						IMsgSetRequest request = CreateMsgSetRequest3(sessionManager, 6);
						// roeContinue asks the processor to continue on error; only the first
						// response's status is checked.
						SetAttributesOnError(GetRequestAttributes(request), ENRqOnError.roeContinue);
						ISalesReceiptAdd salesReceiptAdd = (ISalesReceiptAdd)AppendSalesReceiptAddRequest(request);
						SetIdValue(GetBaseRefListId(GetSalesReceiptCustomerRef(salesReceiptAdd)), customerListId);
						// The due date and the transaction date both come from the same DatePicker
						// value.
						SetDateValue(GetSalesReceiptDueDate(salesReceiptAdd), GetDateEditValue(DatePicker));
						SetDateValue(GetSalesReceiptTxnDate(salesReceiptAdd), GetDateEditValue(DatePicker));
						Guid[] guids = new Guid[1]
						{
							new Guid(opportunityId)
						};
						OpportunityList opportunityList = (OpportunityList)FetchOpportunitiesById(GetOpportunityCollection(GetActFramework(QBCore._act)), null, guids);
						// Products are sorted ascending by the looked-up field. Lines are appended
						// in loop order, so this order is the order of the receipt lines.
						SortCriteria[] orderBy = new SortCriteria[1]
						{
							new SortCriteria((PropertyDescriptor)FindFieldDescriptor((string)LookupString(16866), (ActFramework)GetActFramework(QBCore._act)), ListSortDirection.Ascending)
						};
						CustomEntityList<OpportunityProduct> products = ((Opportunity)GetOpportunityAt(opportunityList, 0)).GetProducts(orderBy);
						try
						{
							// If the opportunity field is missing or unreadable, the receipt's
							// Other field is simply left unset.
							SetStringValue(GetSalesReceiptOther(salesReceiptAdd), GetEntityFieldByName(GetEntityFields(GetOpportunityAt(opportunityList, 0)), FindMutableFieldName((string)LookupString(41420)), true).ToString());
						}
						catch
						{
						}
						int num = 0;
						// Nothing in the body skips num++, so each product is visited exactly
						// once.
						while (num < GetOpportunityProductCount(products))
						{
							// These flags decide what happens after the scan. Group, other-charge
							// and subtotal lines are appended inside the scan, while discounts and
							// plain items are appended afterwards.
							bool isOtherCharge = false;
							bool isDiscount = false;
							bool isGroup = false;
							bool isSubtotal = false;
							string itemNumber = "";
							try
							{
								// If the item number cannot be read it stays empty. It can then
								// match only a cached name that is itself empty.
								itemNumber = GetProductItemNumber(products[num]).ToString();
							}
							catch
							{
							}
							string itemName = "";
							string itemListId = "";
							double quantity = 0;
							double price = 0.0;
							try
							{
								// A quantity that cannot be converted stays 0 and is still written
								// on the line.
								quantity = Convert.ToDouble(GetProductQuantity(products[num]));
							}
							catch
							{
							}
							// This is a linear scan of the whole cache for every product. The
							// first entry whose type matches and whose truncated name equals the
							// item number wins, because each match breaks out of the loop. Entries
							// of other types are passed over.
							for (int i = 0; i < GetOrItemRetCount(items); i++)
							{
								IORItemRet iORItemRet = (IORItemRet)GetItemRetAt(items, i);
								string itemType = GetItemRetType(iORItemRet).ToString();
								if (AreStringsEqual(itemType, LookupString(41442)))
								{
									IItemGroupRet itemGroupRet = (IItemGroupRet)GetItemGroupRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetItemGroupName(itemGroupRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetItemGroupListId(itemGroupRet)).ToString();
										isGroup = true;
										// A group line gets only its item reference; no
										// description, rate or quantity is set here.
										ISalesReceiptLineGroupAdd lineGroupAdd = (ISalesReceiptLineGroupAdd)GetSalesReceiptLineGroupAdd(AppendSalesReceiptLine(GetSalesReceiptLineAddList(salesReceiptAdd)));
										SetIdValue(GetBaseRefListId(GetSalesReceiptLineGroupItemRef(lineGroupAdd)), GetIdValue(GetItemGroupListId(itemGroupRet)).ToString());
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41478)))
								{
									IItemInventoryAssemblyRet itemInventoryAssemblyRet = (IItemInventoryAssemblyRet)GetItemInventoryAssemblyRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetInventoryAssemblyName(itemInventoryAssemblyRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetInventoryAssemblyListId(itemInventoryAssemblyRet)).ToString();
										try
										{
											price = ConvertStringToDouble(GetProductPrice(products[num]).ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41538)))
								{
									IItemServiceRet itemServiceRet = (IItemServiceRet)GetItemServiceRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetServiceFullName(itemServiceRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetServiceListId(itemServiceRet)).ToString();
										try
										{
											price = ConvertStringToDouble(GetProductPrice(products[num]).ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41578)))
								{
									IItemNonInventoryRet itemNonInventoryRet = (IItemNonInventoryRet)GetItemNonInventoryRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetNonInventoryFullName(itemNonInventoryRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetNonInventoryListId(itemNonInventoryRet)).ToString();
										try
										{
											price = ConvertStringToDouble(GetProductPrice(products[num]).ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41628)))
								{
									IItemPaymentRet itemPaymentRet = (IItemPaymentRet)GetItemPaymentRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetPaymentName(itemPaymentRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(itemPaymentRet.ListID).ToString();
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41668)))
								{
									IItemSalesTaxRet itemSalesTaxRet = (IItemSalesTaxRet)GetItemSalesTaxRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetSalesTaxName(itemSalesTaxRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetSalesTaxListId(itemSalesTaxRet)).ToString();
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41710)))
								{
									IItemOtherChargeRet itemOtherChargeRet = iORItemRet.ItemOtherChargeRet;
									itemName = TruncateItemName(GetStringValue(GetOtherChargeFullName(itemOtherChargeRet)).ToString());
									// The price is read before the name comparison. Each
									// non-matching other-charge entry therefore rereads the same
									// product price, which leaves the value unchanged.
									try
									{
										price = ConvertStringToDouble(GetProductPrice(products[num]).ToString());
									}
									catch
									{
									}
									if (AreStringsEqual(itemName, itemNumber))
									{
										isOtherCharge = true;
										itemListId = GetIdValue(GetOtherChargeListId(itemOtherChargeRet)).ToString();
										ISalesReceiptLineAdd chargeLineAdd = (ISalesReceiptLineAdd)GetSalesReceiptLineAdd(AppendSalesReceiptLine(GetSalesReceiptLineAddList(salesReceiptAdd)));
										SetIdValue(GetBaseRefListId(GetSalesReceiptLineItemRef(chargeLineAdd)), itemListId);
										// A product name containing the looked-up text makes the
										// price a percentage, so 10 becomes a rate of 10 percent;
										// otherwise 10 is a fixed rate.
										if (ContainsText(GetOpportunityProductName(products[num]).ToString(), LookupString(41758)))
										{
											SetPercentValue(GetRatePercent(GetSalesReceiptLineRatePriceLevel(chargeLineAdd)), price);
										}
										else
										{
											SetPriceValue(GetRate(GetSalesReceiptLineRatePriceLevel(chargeLineAdd)), price);
										}
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41764)))
								{
									// A failure while reading a discount entry skips only that
									// entry, and the scan goes on with the next cached item.
									try
									{
										IItemDiscountRet itemDiscountRet = (IItemDiscountRet)GetOrItemDiscountRet(iORItemRet);
										itemName = TruncateItemName(GetStringValue(GetItemDiscountFullName(itemDiscountRet)).ToString());
										try
										{
											price = ConvertStringToDouble(GetProductPrice(products[num]).ToString());
										}
										catch
										{
										}
										if (AreStringsEqual(itemName, itemNumber))
										{
											isDiscount = true;
											itemListId = GetIdValue(GetItemDiscountListId(itemDiscountRet)).ToString();
											break;
										}
									}
									catch
									{
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41806)))
								{
									IItemSubtotalRet itemSubtotalRet = (IItemSubtotalRet)GetOrItemSubtotalRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetItemSubtotalName(itemSubtotalRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										isSubtotal = true;
										itemListId = GetIdValue(GetItemSubtotalListId(itemSubtotalRet)).ToString();
										ISalesReceiptLineAdd subtotalLineAdd = (ISalesReceiptLineAdd)GetSalesReceiptLineAdd(AppendSalesReceiptLine(GetSalesReceiptLineAddList(salesReceiptAdd)));
										SetIdValue(GetBaseRefListId(GetSalesReceiptLineItemRef(subtotalLineAdd)), itemListId);
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41848)))
								{
									IItemInventoryRet itemInventoryRet = iORItemRet.ItemInventoryRet;
									itemName = TruncateItemName(GetStringValue(GetItemInventoryFullName(itemInventoryRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetItemInventoryListId(itemInventoryRet)).ToString();
										try
										{
											price = ConvertStringToDouble(GetProductPrice(products[num]).ToString());
										}
										catch
										{
										}
										break;
									}
								}
								else if (AreStringsEqual(itemType, LookupString(41892)))
								{
									IItemSalesTaxGroupRet itemSalesTaxGroupRet = (IItemSalesTaxGroupRet)GetOrItemSalesTaxGroupRet(iORItemRet);
									itemName = TruncateItemName(GetStringValue(GetItemSalesTaxGroupName(itemSalesTaxGroupRet)).ToString());
									if (AreStringsEqual(itemName, itemNumber))
									{
										itemListId = GetIdValue(GetItemSalesTaxGroupListId(itemSalesTaxGroupRet)).ToString();
										break;
									}
								}
							}
							// With no match, the message names the product and its item number. No
							// line is added, and the receipt is still sent with the remaining
							// lines.
							if (AreStringsEqual(itemListId, ""))
							{
								ShowMessage(JoinStringParts(new string[5]
								{
									(string)LookupString(41944),
									GetOpportunityProductName(products[num]).ToString(),
									(string)LookupString(41986),
									GetProductItemNumber(products[num]).ToString(),
									(string)LookupString(41996)
								}));
							}
							else if (!isSubtotal && !isOtherCharge && !isGroup)
							{
								// This path covers matched items that are not a group, subtotal or
								// other charge, namely plain priced items, payments, tax items,
								// tax groups and discounts.
								ISalesReceiptLineAdd salesReceiptLineAdd = (ISalesReceiptLineAdd)GetSalesReceiptLineAdd(AppendSalesReceiptLine(GetSalesReceiptLineAddList(salesReceiptAdd)));
								SetIdValue(GetBaseRefListId(GetSalesReceiptLineItemRef(salesReceiptLineAdd)), itemListId);
								// Ordinary items get description, rate and quantity; the quantity
								// keeps its fractional part, such as 2.5.
								if (!isDiscount)
								{
									SetStringValue(GetSalesReceiptLineDesc(salesReceiptLineAdd), GetOpportunityProductName(products[num]).ToString());
									SetPriceValue(GetRate(GetSalesReceiptLineRatePriceLevel(salesReceiptLineAdd)), price);
									SetQuanTypeValue(GetSalesReceiptLineQuantity(salesReceiptLineAdd), quantity);
								}
								else if (ContainsText(GetOpportunityProductName(products[num]).ToString(), LookupString(41758)))
								{
									SetPercentValue(GetRatePercent(GetSalesReceiptLineRatePriceLevel(salesReceiptLineAdd)), price);
								}
								else
								{
									SetPriceValue(GetRate(GetSalesReceiptLineRatePriceLevel(salesReceiptLineAdd)), -price);
								}
							}
							num++;
						}
						// Exactly one delivery flag is set: emailed when SecondOption is checked,
						// printed otherwise.
						if (IsRadioChecked(SecondOption))
						{
							SetQBBoolValue(GetSalesReceiptIsToBeEmailed(salesReceiptAdd), true);
						}
						else
						{
							SetQBBoolValue(GetSalesReceiptIsToBePrinted(salesReceiptAdd), true);
						}
						// All requests built for this contact are sent in one batch.
						IMsgSetResponse iMsgSetResponse = (IMsgSetResponse)ExecuteRequests(sessionManager, request);
						// Success is judged by whether the uppercased status message of the first
						// response contains the looked-up text. A failure shows two messages,
						// closes the session and returns. Any remaining contacts are then left
						// unprocessed, and the final status text is never set.
						if (!ContainsText(ToUpperText(GetResponseStatusMessage(GetResponseAt(GetResponseList(iMsgSetResponse), 0)).ToString()), LookupString(42062)))
						{
							ShowMessage(LookupString(42070));
							ShowMessage(GetResponseStatusMessage(GetResponseAt(GetResponseList(iMsgSetResponse), 0)).ToString());
							try
							{
								EndQbSession(sessionManager);
								CloseQbConnection(sessionManager);
							}
							catch
							{
							}
							return;
						}
						// Exceptions from the sends or session calls are swallowed by the
						// per-contact catch, which closes the session, and the loop continues
						// with the next contact.
						EndQbSession(sessionManager);
						CloseQbConnection(sessionManager);
					}
					catch
					{
						// Reached for any failure after the customer id was read, including a bad
						// opportunityId or a failed send. The loop then moves on to the next
						// contact.
						QBCore.EndQBSessionQuietly(sessionManager);
					}
				}
				// This status text appears only after every contact has been handled without an
				// early return.
				SetControlText(statusLabel, LookupString(19408));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Cached item names are cut to 64 characters before comparison. A 70-character name
		/// therefore matches only an item number equal to its first 64 characters, and a shorter
		/// name is compared unchanged.
		/// </summary>
		private string TruncateItemName(string name)
		{
			if (GetStringLength(name) > 64)
			{
				return (string)GetSubstring(name, 0, 64);
			}
			return name;
		}

		/// <summary>
		/// The form's components container is disposed only on an explicit Dispose, when disposing
		/// is true. The base Form cleanup always runs afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

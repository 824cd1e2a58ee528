/*
 * Exports one Act opportunity to QuickBooks as a new sales order and returns a status code. It
 * first fills the QB item and class caches, then resolves the customer list ID from the
 * opportunity or its contacts. If the opportunity already records an order, it can only reopen
 * that order for display. Otherwise it builds one SalesOrderAdd request, with one line per product
 * matched by name against the item cache. On success it writes the new transaction ID back to the
 * opportunity and marks it Won, reading and writing opportunity fields through the OppFed lookups.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using Act.Shared.Collections;
using Act.UI;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;

using Keystroke.InteropQBFC8;


namespace QBImportTable
{
	public partial class QBCore : IPlugin
	{

		/// <summary>
		/// Return codes: 1 means exported; -1 means QB rejected the request or an outer exception
		/// occurred; -4 means the customer ID equals a resource value; -5 means the export body
		/// threw; -6 means an order was already recorded and the user was asked about it.
		/// WithoutInteraction suppresses every prompt except the unmatched-product message.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int ExportSalesForAct(Opportunity SalesSettings, bool WithoutInteraction)
		{
			#region Create items cache
			// Each cache call is wrapped separately, so a failure in one does not stop the other.
			// The export then goes on with whatever QBItemCache and QBClassCache hold at that
			// point.
			try
			{
				CacheQBItems(); // Cache QB Item List
			}
			catch
			{ }
			try
			{
				CacheClass(); // Cache QB Class List
			}
			catch
			{ }
			// The item cache is unpacked once here and scanned again for every product in the loop
			// below.
			IORItemRetList ItemCache = GetResponseDetail(QBItemCache) as IORItemRetList;
			#endregion
			try
			{
				// Declared outside the inner try so the catch handler can end this session if the
				// export fails partway.
				QBSessionManager QBSessionInvokeReq = null;
				try
				{
					#region Needs to be Added is QB as customer.

					string QBCustomerId = "";
					try
					{
						// The customer list ID comes from an opportunity field. If reading it
						// throws, the catch block derives the ID from the opportunity's contacts
						// instead.
						QBCustomerId = GetMutableFieldByName(GetEntityFields(SalesSettings), OppFed(GetString(16824)), true).ToString();
					}
					catch
					{
						// Fallback: take the first contact whose property read succeeds. Failing
						// contacts are skipped by the empty catch.
						ContactList CusID = (ContactList)GetOpportunityContacts(SalesSettings, null);
						string ActCustomerID = "";

						for (int contactIndex = 0; contactIndex < GetDataListCount(CusID); contactIndex++)
						{
							try
							{
								ActCustomerID = GetPropertyDescriptorValue(ConnectToEds(GetString(9726)), GetContactAt(CusID, contactIndex)).ToString();
								break;
							}
							catch
							{ }
						}

						// The derived ID is saved back to the opportunity so later exports read it
						// directly. If no contact yielded a value, an empty string is stored.
						SetEntityField(GetEntityFields(SalesSettings), OppFed(GetString(16824)), true, ActCustomerID);
						UpdateEntity(SalesSettings);
						QBCustomerId = ActCustomerID;
					}
					#endregion
					// A customer ID equal to this resource string stops the export before any QB
					// session is opened.
					if (AreStringsEqual(QBCustomerId, GetString(70142)))
					{
						if (!WithoutInteraction) ShowMessage(GetString(70154));
						return -4;
					}
					try
					{
						string QBSalesOrderNum = "";
						try
						{
							// A non-empty value in this field shows the opportunity was exported
							// before. After a successful export the field is set to the
							// sales-order resource string.
							QBSalesOrderNum = GetMutableFieldByName(GetEntityFields(SalesSettings), OppFed(GetString(9218)), true).ToString();
						}
						catch { }
						if (QBSalesOrderNum != "")
						{
							// When WithoutInteraction is true, this whole block is skipped and a
							// new order is created even though one is recorded.
							if (!WithoutInteraction)
							{
								// Whatever the user answers, this branch ends with -6, so no
								// second order is created interactively. Yes only opens the
								// existing transaction in QB.
								DialogResult showOpenExisting = ShowMessageBox(GetString(70340), GetString(71300), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
								if (showOpenExisting == DialogResult.Yes)
								{
									try
									{
										string txnID = "";
										// This field holds the TxnID written after a successful
										// export, so it is the ID of the earlier order.
										txnID = GetMutableFieldByName(GetEntityFields(SalesSettings), OppFed(GetString(16842)), true).ToString();
										QBSessionManager QBSession1 = new QBSessionManager();
										OpenQBConnection(QBSession1, GetString(542), GetString(552));
										BeginQBSession(QBSession1, "", ENOpenMode.omDontCare);
										IMsgSetRequest RqSession = (IMsgSetRequest)CreateMsgSetRequest(QBSession1, 6);
										// roeContinue tells QB to keep processing the request set
										// when one request fails.
										SetRequestOnError(GetRequestAttributes(RqSession), ENRqOnError.roeContinue);
										ITxnDisplayMod DisplayMod = (ITxnDisplayMod)AppendTxnDisplayMod(RqSession);
										// The stored type string picks the display form. If it
										// matches none of the four, no display type is set and the
										// request is still sent.
										if (AreStringsEqual(QBSalesOrderNum, GetString(28754)))
										{
											SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisplayMod), ENTxnDisplayModType.tdmtInvoice);
										}
										else if (AreStringsEqual(QBSalesOrderNum, GetString(40844)))
										{
											SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisplayMod), ENTxnDisplayModType.tdmtEstimate);
										}
										else if (AreStringsEqual(QBSalesOrderNum, GetString(40864)))
										{
											SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisplayMod), ENTxnDisplayModType.tdmtSalesOrder);
										}
										else if (AreStringsEqual(QBSalesOrderNum, GetString(28772)))
										{
											SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisplayMod), ENTxnDisplayModType.tdmtSalesReceipt);
										}
										SetIdValue(GetTxnId(DisplayMod), txnID);
										SendRequests(QBSession1, RqSession);
										EndQBSession(QBSession1);
										CloseQBConnection(QBSession1);
									}
									catch
									{ }
								}
								// Reached on both Yes and No. Exceptions from the display session
								// are swallowed, so a failed reopen also returns -6.
								return -6;
							}
						}
					}
					catch
					{ }

					//Export to QuickBooks
					QBSessionInvokeReq = new QBSessionManager();
					OpenQBConnection(QBSessionInvokeReq, GetString(542), GetString(552));
					BeginQBSession(QBSessionInvokeReq, "", ENOpenMode.omDontCare);
					IMsgSetRequest RqSessionInvoke = (IMsgSetRequest)CreateMsgSetRequest(QBSessionInvokeReq, 6);
					SetRequestOnError(GetRequestAttributes(RqSessionInvoke), ENRqOnError.roeContinue);
					ISalesOrderAdd SCMReq = (ISalesOrderAdd)AppendSalesOrderAddRequest(RqSessionInvoke);

					// The customer is referenced by list ID, not by name.
					SetIdValue(GetListId(GetSalesOrderCustomerRef(SCMReq)), QBCustomerId);
					DateTime txnDate = GetCurrentDateTime();
					try
					{
						// The actual close date is used for both the transaction date and the due
						// date. If reading it throws, the current time is used instead.
						txnDate = GetOpportunityActualCloseDate(SalesSettings);
					}
					catch
					{
						txnDate = GetCurrentDateTime();
					}
					// A close date in year 9999 is replaced with the current time. For example, an
					// unset close date of DateTime.MaxValue becomes today.
					if (txnDate.Year == 9999) txnDate = GetCurrentDateTime();
					SetDateTypeValue(GetSalesOrderDueDate(SCMReq), txnDate);
					SetDateTypeValue(GetSalesOrderTxnDate(SCMReq), txnDate);
					string slp_ClassQB = "";
					try
					{
						// The class name is read from an opportunity field and resolved below to a
						// QB class list ID by exact full-name match.
						slp_ClassQB = GetMutableFieldByName(GetEntityFields(SalesSettings), OppFed(GetString(70552)), true).ToString();
					}
					catch { }
					string proItemClassName = "";
					try
					{
						IClassRetList ClassQBList = GetResponseDetail(QBClassCache) as IClassRetList;
						for (int classIndex = 0; classIndex < GetClassRetCount(ClassQBList); classIndex++)
						{
							if (AreStringsEqual(slp_ClassQB, GetStringTypeValue(GetClassRetFullName(GetClassRetAt(ClassQBList, classIndex)))))
							{
								proItemClassName = (string)GetIdTypeValue(GetClassRetListId(GetClassRetAt(ClassQBList, classIndex)));
								break;
							}
						}//End For
					}
					catch { }
					// ClassRef is set only when a matching class was found. An unknown or empty
					// class name leaves the order without a class.
					if (AreStringsNotEqual(proItemClassName, "")) SetIdValue(GetListId(GetSalesOrderClassRef(SCMReq)), proItemClassName);
					SortCriteria[] Sortings = new SortCriteria[1];
					// Products are sorted ascending by this product field, so line order on the
					// order is stable across exports.
					Sortings[0] = new SortCriteria((PropertyDescriptor)ProdServFed(GetString(16866), (ActFramework)GetActFramework(_act)), ListSortDirection.Ascending);
					var prodsCore = SalesSettings.GetProducts(Sortings);
					for (int productIndex = 0; productIndex < GetOpportunityProductCount(prodsCore); productIndex++)
					{
						// These flags are declared inside the loop and start false for each
						// product. They record which kind of line the item scan appended, or still
						// needs to append.
						bool isOtherCharge = false;
						bool isDiscount = false;
						bool isGroup = false;
						bool isSubtotal = false;
						string productItemNumber = "";
						try
						{
							// The product's item number is the key compared against QB item names.
							// If it cannot be read, it stays empty and only an empty-named item
							// could match.
							productItemNumber = (string)GetOpportunityProductItemNumber(prodsCore[productIndex]);
						}
						catch { }
						string itemGrouplist = "";
						string itemListId = "";

						double lineAmount = 0;
						double lineRate = 0;
						try
						{
							// Quantity is used only for regular lines. Discount, group, subtotal
							// and other-charge lines are never given a quantity.
							lineAmount = ConvertDecimalToDouble(GetOpportunityProductQuantity(prodsCore[productIndex]));
						}
						catch { }
						// Linear scan of the cached items. The first item whose name, after
						// truncation, equals the item number wins, and the loop breaks.
						for (int itemIndex = 0; itemIndex <= GetItemRetCount(ItemCache) - 1; itemIndex++)
						{
							IORItemRet CsResp = (IORItemRet)GetItemRetAt(ItemCache, itemIndex);
							if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41442)))
							{
								IItemGroupRet IgroupResp = (IItemGroupRet)GetItemRetItemGroup(CsResp);
								string itemName = (string)GetStringTypeValue(GetItemGroupRetName(IgroupResp));
								// QB names are cut to their first 64 characters before comparing.
								// For example, a 70-character group name matches an item number
								// equal to its first 64 characters.
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetItemGroupRetListId(IgroupResp));
									isGroup = true;
									// A group line is appended right away with only its group
									// reference. isGroup then keeps the code after the scan from
									// appending another line.
									ISalesOrderLineGroupAdd agSOLGAdd = (ISalesOrderLineGroupAdd)GetSalesOrderLineGroupAdd(AppendSalesOrderLine(GetSalesOrderLineAddList(SCMReq)));
									SetIdValue(GetListId(GetSalesOrderLineGroupItemGroupRef(agSOLGAdd)), GetIdTypeValue(GetItemGroupRetListId(IgroupResp)));
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41538)))
							{
								IItemServiceRet IsiResp = (IItemServiceRet)GetItemRetService(CsResp);
								string itemName = (string)GetStringTypeValue(GetItemServiceFullName(IsiResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetItemServiceListId(IsiResp));
									try
									{
										// Service, non-inventory, assembly and inventory items
										// take the product's discount price as the line rate.
										lineRate = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(prodsCore[productIndex]), 2));
									}
									catch { }
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41578)))
							{
								IItemNonInventoryRet InnInvResp = (IItemNonInventoryRet)GetItemRetNonInventory(CsResp);
								string itemName = (string)GetStringTypeValue(GetNonInventoryFullName(InnInvResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetNonInventoryListId(InnInvResp));
									try
									{
										lineRate = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(prodsCore[productIndex]), 2));
									}
									catch { }
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41478)))
							{
								IItemInventoryAssemblyRet AssemblyResp = (IItemInventoryAssemblyRet)GetItemRetInventoryAssembly(CsResp);
								string itemName = (string)GetStringTypeValue(GetInventoryAssemblyName(AssemblyResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetInventoryAssemblyListId(AssemblyResp));
									try
									{
										lineRate = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(prodsCore[productIndex]), 2));
									}
									catch { }
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41628)))
							{
								IItemPaymentRet PaymentResp = (IItemPaymentRet)GetItemRetPayment(CsResp);
								string itemName = (string)GetStringTypeValue(GetPaymentName(PaymentResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetPaymentListId(PaymentResp));
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41668)))
							{
								IItemSalesTaxRet SalesTaxResp = (IItemSalesTaxRet)GetItemRetSalesTax(CsResp);
								string itemName = (string)GetStringTypeValue(GetSalesTaxName(SalesTaxResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetSalesTaxListId(SalesTaxResp));
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41710)))
							{
								IItemOtherChargeRet OtherChrgResp = (IItemOtherChargeRet)GetItemRetOtherCharge(CsResp);
								string itemName = (string)GetStringTypeValue(GetOtherChargeFullName(OtherChrgResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								// For other-charge and discount items, the rate is read before the
								// name test, so it is assigned even for non-matching items of
								// these types.
								try
								{
									lineRate = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(prodsCore[productIndex]), 2));
								}
								catch { }
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									isOtherCharge = true;
									itemListId = (string)GetIdTypeValue(GetOtherChargeListId(OtherChrgResp));
									// Other-charge lines are appended during the scan. The rate is
									// a percent when the product name contains the resource
									// string, otherwise a fixed price.
									ISalesOrderLineAdd fld_salesOrderLine = (ISalesOrderLineAdd)GetSalesOrderLineAdd(AppendSalesOrderLine(GetSalesOrderLineAddList(SCMReq)));
									SetIdValue(GetListId(GetSalesOrderLineItemRef(fld_salesOrderLine)), itemListId);
									if (StringContains(GetOpportunityProductName(prodsCore[productIndex]), GetString(41758)))
									{
										SetPercentValue(GetRatePriceLevelPercent(GetSalesOrderLineRatePriceLevel(fld_salesOrderLine)), lineRate);
									}
									else
									{
										SetPriceValue(GetRatePriceLevelRate(GetSalesOrderLineRatePriceLevel(fld_salesOrderLine)), lineRate);
									}
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41764)))
							{
								// The whole discount branch is in a try, so an error reading one
								// discount item skips that item and the scan goes on.
								try
								{
									IItemDiscountRet gluDiscResp = (IItemDiscountRet)GetItemRetDiscount(CsResp);
									string itemName = (string)GetStringTypeValue(GetDiscountFullName(gluDiscResp));
									if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
									try
									{
										lineRate = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(prodsCore[productIndex]), 2));
									}
									catch { }
									if (AreStringsEqual(itemGrouplist, productItemNumber))
									{
										isDiscount = true;
										itemListId = (string)GetIdTypeValue(GetDiscountListId(gluDiscResp));
										break;
									}
								}
								catch { }

							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41806)))
							{
								IItemSubtotalRet gluSubResp = (IItemSubtotalRet)GetItemRetSubtotal(CsResp);
								string itemName = (string)GetStringTypeValue(GetSubtotalName(gluSubResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									isSubtotal = true;
									itemListId = (string)GetIdTypeValue(GetSubtotalListId(gluSubResp));
									// Subtotal lines carry only the item reference, with no rate,
									// quantity or description.
									ISalesOrderLineAdd fld_salesOrderLine = (ISalesOrderLineAdd)GetSalesOrderLineAdd(AppendSalesOrderLine(GetSalesOrderLineAddList(SCMReq)));
									SetIdValue(GetListId(GetSalesOrderLineItemRef(fld_salesOrderLine)), itemListId);
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41848)))
							{
								IItemInventoryRet StockResp = (IItemInventoryRet)GetItemRetInventory(CsResp);
								string itemName = (string)GetStringTypeValue(GetInventoryFullName(StockResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetInventoryListId(StockResp));
									try
									{
										lineRate = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(prodsCore[productIndex]), 2));
									}
									catch { }
									break;
								}
							}
							else if (AreStringsEqual(GetItemRetType(CsResp).ToString(), GetString(41892)))
							{
								IItemSalesTaxGroupRet TaxGroupResp = (IItemSalesTaxGroupRet)GetItemRetSalesTaxGroup(CsResp);
								string itemName = (string)GetStringTypeValue(GetSalesTaxGroupName(TaxGroupResp));
								if (GetStringLength(itemName) > 64) itemGrouplist = (string)SubstringText(itemName, 0, 64); else itemGrouplist = itemName;
								if (AreStringsEqual(itemGrouplist, productItemNumber))
								{
									itemListId = (string)GetIdTypeValue(GetSalesTaxGroupListId(TaxGroupResp));
									break;
								}
							}
						}
						// An unmatched product is reported and left off the order, and the export
						// continues with the next product.
						if (AreStringsEqual(itemListId, ""))
						{
							ShowMessage(ConcatStrings(new string[] { GetString(41944), (string)GetOpportunityProductName(prodsCore[productIndex]), GetString(41986), (string)GetOpportunityProductItemNumber(prodsCore[productIndex]), GetString(41996) }));
						}
						else if (!isSubtotal)
						{
							if (!isOtherCharge)
							{
								if (!isGroup)
								{
									// Lines for every other matched kind are appended here, after
									// the scan.
									ISalesOrderLineAdd fld_salesOrderLine = (ISalesOrderLineAdd)GetSalesOrderLineAdd(AppendSalesOrderLine(GetSalesOrderLineAddList(SCMReq)));
									SetIdValue(GetListId(GetSalesOrderLineItemRef(fld_salesOrderLine)), itemListId);
									if (!isDiscount)
									{
										SetStringValue(GetSalesOrderLineDesc(fld_salesOrderLine), GetOpportunityProductName(prodsCore[productIndex]));
										SetPriceValue(GetRatePriceLevelRate(GetSalesOrderLineRatePriceLevel(fld_salesOrderLine)), lineRate);
										// A regular line gets the product name as its description,
										// the discount price as its rate and the opportunity
										// quantity.
										SetQuantityValue(GetSalesOrderLineQuantity(fld_salesOrderLine), ConvertDoubleToDouble(lineAmount));
									}
									else
									{
										isDiscount = false;
										// A discount line gets a percent when the product name
										// contains the resource string. Otherwise it gets the rate
										// negated, so a discount price of 5 becomes a rate of -5.
										if (StringContains(GetOpportunityProductName(prodsCore[productIndex]), GetString(41758)))
										{
											SetPercentValue(GetRatePriceLevelPercent(GetSalesOrderLineRatePriceLevel(fld_salesOrderLine)), lineRate);
										}
										else
										{
											SetPriceValue(GetRatePriceLevelRate(GetSalesOrderLineRatePriceLevel(fld_salesOrderLine)), -lineRate);
										}
									}
								}
								else
								{
									isGroup = false;
								}
							}
							else
							{
								isOtherCharge = false;
							}
						}
						else
						{
							isSubtotal = false;
						}
					}
					// All lines go out in one request set, so QB creates the whole order or
					// reports failure on the first response.
					IMsgSetResponse ResponseInvoke = (IMsgSetResponse)SendRequests(QBSessionInvokeReq, RqSessionInvoke);
					// Success is judged by the first response's status message, upper-cased and
					// checked for this text. On failure both messages are shown, the session is
					// closed and -1 is returned.
					if (!StringContains(ToUpperText(GetResponseStatusMessage(GetResponseAt(GetResponseList(ResponseInvoke), 0))), GetString(42062)))
					{
						ShowMessage(GetString(71354));
						ShowMessage(GetResponseStatusMessage(GetResponseAt(GetResponseList(ResponseInvoke), 0)));
						EndQBSession(QBSessionInvokeReq);
						CloseQBConnection(QBSessionInvokeReq);
						return -1;
					}
					string qbSalesOrder = "";
					try
					{
						// The new order's TxnID is read from the first response. If this throws,
						// qbSalesOrder stays empty and the opportunity is not updated.
						IResponse ResponseXML = (IResponse)GetResponseAt(GetResponseList(ResponseInvoke), 0);
						ISalesOrderRet objSalesOrder = (ISalesOrderRet)GetResponseDetail(ResponseXML);
						qbSalesOrder = (string)GetIdTypeValue(GetSalesOrderTxnId(objSalesOrder));
					}
					catch { }
					// The session is closed before the Act updates, so an Act failure after this
					// point does not leave it open.
					EndQBSession(QBSessionInvokeReq);
					CloseQBConnection(QBSessionInvokeReq);
					// The TxnID, the sales-order type string and the Won status are stored only
					// when an ID came back. That makes the next export take the existing-order
					// branch above.
					if (AreStringsNotEqual(qbSalesOrder, ""))
					{
						UpdateEntity(SalesSettings);
						SetEntityField(GetEntityFields(SalesSettings), OppFed(GetString(16842)), true, qbSalesOrder);
						SetEntityField(GetEntityFields(SalesSettings), OppFed(GetString(9218)), true, GetString(40864));
						SetOpportunityStatus(SalesSettings, OpportunityStatus.Won);
						UpdateEntity(SalesSettings);
					}

					if (!WithoutInteraction)
					{
						// Optionally opens the newly created order in QB. Errors here are
						// swallowed, and the result stays 1.
						DialogResult showPerniciousKnowledgeExport = ShowMessageBox(GetString(71662), GetString(71754), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (showPerniciousKnowledgeExport == DialogResult.Yes)
						{
							try
							{
								QBSessionManager QBSessionsManager2 = new QBSessionManager();
								OpenQBConnection(QBSessionsManager2, GetString(542), GetString(552));
								BeginQBSession(QBSessionsManager2, "", ENOpenMode.omDontCare);
								IMsgSetRequest RequestAdd = (IMsgSetRequest)CreateMsgSetRequest(QBSessionsManager2, 6);
								SetRequestOnError(GetRequestAttributes(RequestAdd), ENRqOnError.roeContinue);
								ITxnDisplayMod DisplayAdd = (ITxnDisplayMod)AppendTxnDisplayMod(RequestAdd);
								SetTxnDisplayModTypeValue(GetTxnDisplayModType(DisplayAdd), ENTxnDisplayModType.tdmtSalesOrder);
								SetIdValue(GetTxnId(DisplayAdd), qbSalesOrder);
								SendRequests(QBSessionsManager2, RequestAdd);
								EndQBSession(QBSessionsManager2);
								CloseQBConnection(QBSessionsManager2);
							}
							catch { }
						}
					}
					return 1;
				}
				catch
				{
					// Any exception in the export body ends the session, shows a message and
					// returns -5 instead of propagating.
					EndQBSessionQuietly(QBSessionInvokeReq);
					if (!WithoutInteraction) ShowMessage(GetString(70656));
					return -5;
				}
			}
			catch
			{
				// Reached when the inner handler itself throws, for example while ending the
				// session or showing the message.
				if (!WithoutInteraction) ShowMessage(GetString(70790));
				return -1;
			}
		}
	}//end class
}//end namespace

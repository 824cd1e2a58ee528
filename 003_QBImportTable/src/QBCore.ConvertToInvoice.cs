/*
 * Turns an opportunity's product list into a new QuickBooks invoice and records the resulting
 * transaction ID back on the opportunity. The customer comes from a stored document number, which
 * is filled from a related contact if it is not yet set. An optional class comes from the cached
 * QuickBooks class list. Each product is matched by name against the cached QuickBooks item list
 * to build invoice lines. A single request set is sent in a session that is opened and closed
 * around each exchange. The opportunity is then marked Won, and the user may be offered a chance
 * to open the existing or new transaction in QuickBooks.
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
using Act.UI;

using Keystroke.InteropQBFC8;

namespace QBImportTable
{
	public partial class QBCore : IPlugin
	{

		#region Quickbooks Code

		/// <summary>
		/// Returns 1 when the invoice is created, -4 when the document number matches a configured
		/// value, -6 when an invoice value is already stored, -1 when QuickBooks rejects the
		/// request or the outer handler runs, and -5 on any other failure. When bSilent is true
		/// most prompts and messages are suppressed, but the unmatched-product and rejection
		/// messages are still shown.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int SyncOpportunityInvoice(Opportunity opportunity, bool bSilent)
		{
			// Shared by the display branches and the main add path, so the final catch can end
			// whichever session is currently open.
			QBSessionManager sessionMgr = null;
			IMsgSetRequest msgRequestSet = null;
			ITxnDisplayMod displayModule = null;
			// Only the existing-transaction display branch sets these type flags; the main invoice
			// path ignores them.
			bool bIsInvoice = false;
			bool bIsEstimate = false;
			bool bIsSalesOrder = false;
			bool bIsSalesReceipt = false;

			// Errors from both caching calls are swallowed, so the lookups below work from
			// whatever QBItemCache and QBClassCache hold at this point.
			try
			{
				CacheQBItems();
			}
			catch
			{
			}

			try
			{
				CacheClass();
			}
			catch
			{
			}

			// This runs outside the try blocks, so an exception here propagates to the caller
			// instead of becoming a return code.
			IORItemRetList prod = GetResponseDetail(QBItemCache) as IORItemRetList;

			try
			{
				try
				{
					string sDocNum = "";

					// The document number becomes the invoice's customer ListID. If the field
					// cannot be read, it is filled from the first contact whose property yields a
					// value.
					try
					{
						sDocNum = GetMutableFieldByName(GetEntityFields(opportunity), OppFed(GetString(16824)), true).ToString();
					}
					catch
					{
						// The loop breaks at the first contact whose property read succeeds. If
						// none succeeds, an empty string is stored and used.
						ContactList contacts = (ContactList)GetOpportunityContacts(opportunity, null);
						string sTempContact = "";
						for (int iContactIndex = 0; iContactIndex < GetDataListCount(contacts); iContactIndex++)
						{
							try
							{
								sTempContact = GetPropertyDescriptorValue(ConnectToEds(GetString(9726)), GetContactAt(contacts, iContactIndex)).ToString();
								break;
							}
							catch
							{
							}
						}
						// The derived value is written back and saved, so later syncs read it
						// directly without searching contacts again.
						SetEntityField(GetEntityFields(opportunity), OppFed(GetString(16824)), true, sTempContact);

						UpdateEntity(opportunity);

						sDocNum = sTempContact;
					}

					// A document number equal to this configured value stops the sync before any
					// QuickBooks connection is made.
					if (AreStringsEqual(sDocNum, GetString(70142)))
					{
						if (bSilent == false) ShowMessage(GetString(70154));
						return -4;
					}

					string sInvoiceNum = "";

					// A non-empty value in this field means a transaction already exists. The
					// method then returns -6 instead of creating a duplicate, whether the user
					// answers Yes, No, or bSilent skips the question.
					try
					{
						sInvoiceNum = "";
						sInvoiceNum = GetMutableFieldByName(GetEntityFields(opportunity), OppFed(GetString(9218)), true).ToString();
						// If the field read throws, the catch below skips this guard and the
						// method goes on to create a new invoice.
						if (AreStringsNotEqual(sInvoiceNum, ""))
						{
							if (bSilent == false)
							{
								// A Yes answer opens the stored transaction in QuickBooks. Errors
								// during that display are swallowed, and the method still returns
								// -6.
								DialogResult dr = AskQuestion(GetString(70340),
									GetString(70504),
									MessageBoxButtons.YesNo,
									MessageBoxIcon.Question);
								if (dr == DialogResult.Yes)
								{
									try
									{
										// The same field receives sTxnId after a successful add,
										// so it links the opportunity to the transaction to be
										// displayed.
										string sExistingTxnId = GetMutableFieldByName(GetEntityFields(opportunity), OppFed(GetString(16842)), true).ToString();

										sessionMgr = new QBSessionManagerClass();

										OpenQBConnection(sessionMgr, GetString(542), GetString(552));

										BeginQBSession(sessionMgr, "", ENOpenMode.omDontCare);

										msgRequestSet = (IMsgSetRequest)CreateMsgSetRequest(sessionMgr, 6);

										// With roeRollback, an error in one request rolls back the
										// whole request set instead of applying part of it.
										SetRequestOnError(GetRequestAttributes(msgRequestSet), ENRqOnError.roeRollback);

										//
										// SET UP TxnDisplayMode to open the QB transaction
										//

										displayModule = (ITxnDisplayMod)AppendTxnDisplayMod(msgRequestSet);

										// The stored value selects the display type. After a
										// successful add, this method stores GetString(28754),
										// which maps to the invoice type here. A value matching
										// none of the four types leaves the display type unset.
										bIsInvoice = AreStringsEqual(sInvoiceNum, GetString(28754));
										if (bIsInvoice)
										{
											SetTxnDisplayModTypeValue(GetTxnDisplayModType(displayModule), ENTxnDisplayModType.tdmtInvoice);
										}
										else
										{
											bIsEstimate = AreStringsEqual(sInvoiceNum, GetString(40844));
											if (bIsEstimate)
											{
												SetTxnDisplayModTypeValue(GetTxnDisplayModType(displayModule), ENTxnDisplayModType.tdmtEstimate);
											}
											else
											{
												bIsSalesOrder = AreStringsEqual(sInvoiceNum, GetString(40864));
												if (bIsSalesOrder)
												{
													SetTxnDisplayModTypeValue(GetTxnDisplayModType(displayModule), ENTxnDisplayModType.tdmtSalesOrder);
												}
												else
												{
													bIsSalesReceipt = AreStringsEqual(sInvoiceNum, GetString(28772));
													if (bIsSalesReceipt)
													{
														SetTxnDisplayModTypeValue(GetTxnDisplayModType(displayModule), ENTxnDisplayModType.tdmtSalesReceipt);
													}
												}
											}
										}

										SetIdValue(GetTxnId(displayModule), sExistingTxnId);

										IMsgSetResponse displayResponse = (IMsgSetResponse)SendRequests(sessionMgr, msgRequestSet);

										//
										// CLOSE UP QB Communications
										//

										EndQBSession(sessionMgr);

										CloseQBConnection(sessionMgr);
									}
									catch
									{
									}
								}
							}
							// The return is reached only when the stored value is non-empty. An
							// empty value falls through to the new-invoice path.
							return -6;
						}
					}
					catch
					{
					}

					// The session opens before the request is built, because the request set is
					// created from this session manager.
					sessionMgr = new QBSessionManagerClass();

					OpenQBConnection(sessionMgr, GetString(542), GetString(552));

					BeginQBSession(sessionMgr, "", ENOpenMode.omDontCare);

					msgRequestSet = (IMsgSetRequest)CreateMsgSetRequest(sessionMgr, 6);

					SetRequestOnError(GetRequestAttributes(msgRequestSet), ENRqOnError.roeRollback);

					IInvoiceAdd invoice = (IInvoiceAdd)AppendInvoiceAdd(msgRequestSet);

					// The document number from above is used directly as the customer ListID, with
					// no lookup.
					SetIdValue(GetListId(GetInvoiceCustomerRef(invoice)), sDocNum);

					DateTime dtDueDate = GetCurrentDateTime();

					// Due date and transaction date both use the actual close date. The current
					// time is used instead when reading the close date throws or its year is 9999.
					try
					{
						dtDueDate = GetOpportunityActualCloseDate(opportunity);
					}
					catch
					{
						dtDueDate = GetCurrentDateTime();
					}

					if (dtDueDate.Year == 9999) dtDueDate = GetCurrentDateTime();

					SetDateTypeValue(GetInvoiceDueDate(invoice), dtDueDate);

					SetDateTypeValue(GetInvoiceTxnDate(invoice), dtDueDate);

					string sTermRef = "";

					// The value read here is compared against QuickBooks class full names, not
					// term names. A read failure leaves it empty.
					try
					{
						sTermRef = GetMutableFieldByName(GetEntityFields(opportunity), OppFed(GetString(70552)), true).ToString();
					}
					catch
					{
					}

					string sClassListId = "";
					// This scans the cached class list for an exact full-name match and keeps the
					// first match's ListID. No match or any error leaves sClassListId empty, so
					// the invoice gets no class reference.
					try
					{
						IClassRetList classList = GetResponseDetail(QBClassCache) as IClassRetList;

						for (int iClassIndex = 0; iClassIndex < GetClassRetCount(classList); iClassIndex++)
						{
							bool bClassFound = AreStringsEqual(sTermRef, GetStringTypeValue(GetClassRetFullName(GetClassRetAt(classList, iClassIndex))));

							if (bClassFound)
							{
								sClassListId = (string)GetIdTypeValue(GetClassRetListId(GetClassRetAt(classList, iClassIndex)));
								break;
							}
						}
					}
					catch
					{
					}

					if (AreStringsNotEqual(sClassListId, ""))
					{
						SetIdValue(GetListId(GetInvoiceClassRef(invoice)), sClassListId);
					}

					// Products are fetched in ascending order of this field, so invoice lines are
					// appended in that order.
					SortCriteria[] criteria = new SortCriteria[] {
						new SortCriteria((PropertyDescriptor)ProdServFed(GetString(16866), (ActFramework)GetActFramework(_act)), ListSortDirection.Ascending)};
					CustomEntityList<OpportunityProduct> op = opportunity.GetProducts(criteria);

					for (int iOpIndex = 0; iOpIndex < GetOpportunityProductCount(op); iOpIndex++)
					{
						// These flags are re-declared for every product. They record whether a
						// group, subtotal or other-charge line was already appended inside the
						// item search, so the generic line after the loop is skipped for that
						// product.
						bool bAddChargeAsLineItem = false;
						bool bDiscountFound = false;
						bool bGroupFound = false;
						bool bSubTotalFound = false;
						string sProduct = "";
						try
						{
							sProduct = (string)GetOpportunityProductItemNumber(op[iOpIndex]);
						}
						catch
						{
						}

						string sItem = "";

						string sItemListId = "";

						double dQuantity = 0d;

						double dTotalPrice = 0d;

						// If reading the quantity fails, dQuantity stays 0.
						try
						{
							dQuantity = ConvertDecimalToDouble(GetOpportunityProductQuantity(op[iOpIndex]));
						}
						catch
						{
						}

						// This is a linear search over the cached items for each product, so cost
						// grows as products times items. The first item of a handled type whose
						// name matches wins.
						for (int lItemCount = 0; lItemCount < GetItemRetCount(prod); lItemCount++)
						{
							IORItemRet item = (IORItemRet)GetItemRetAt(prod, lItemCount);

							// Every branch compares the item name after cutting it to 64
							// characters. For example, a 70-character QuickBooks name matches only
							// an item number equal to its first 64 characters.
							if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41442)))
							{
								IItemGroupRet itemGroup = (IItemGroupRet)GetItemRetItemGroup(item);

								string sItemGroupRetName = (string)GetStringTypeValue(GetItemGroupRetName(itemGroup));

								if (GetStringLength(sItemGroupRetName) > 64)
									sItem = (string)SubstringText(sItemGroupRetName, 0, 64);
								else
									sItem = sItemGroupRetName;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetItemGroupRetListId(itemGroup));
									bGroupFound = true;

									// A group item gets its own group line here, with only the
									// group reference and no price or quantity.
									IInvoiceLineGroupAdd gAdd = (IInvoiceLineGroupAdd)GetInvoiceLineGroupAdd(AppendInvoiceLine(GetInvoiceLineAddList(invoice)));

									SetIdValue(GetListId(GetInvoiceLineGroupItemRef(gAdd)), GetIdTypeValue(GetItemGroupRetListId(itemGroup)));

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41478)))
							{
								IItemInventoryAssemblyRet itemAssemblyRet = (IItemInventoryAssemblyRet)GetItemRetInventoryAssembly(item);

								string sItemAssemblyRetName = (string)GetStringTypeValue(GetInventoryAssemblyName(itemAssemblyRet));

								if (GetStringLength(sItemAssemblyRetName) > 64)
									sItem = (string)SubstringText(sItemAssemblyRetName, 0, 64);
								else
									sItem = sItemAssemblyRetName;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetInventoryAssemblyListId(itemAssemblyRet));

									try
									{
										// The price is the product's discount price, rounded to
										// two places. If that fails, the line is priced at 0.
										dTotalPrice = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(op[iOpIndex]), 2));
									}
									catch
									{
									}

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41538)))
							{
								IItemServiceRet itemServiceRet = (IItemServiceRet)GetItemRetService(item);

								string sItemServiceRetName = (string)GetStringTypeValue(GetItemServiceFullName(itemServiceRet));

								if (GetStringLength(sItemServiceRetName) > 64)
									sItem = (string)SubstringText(sItemServiceRetName, 0, 64);
								else
									sItem = sItemServiceRetName;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetItemServiceListId(itemServiceRet));

									try
									{
										dTotalPrice = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(op[iOpIndex]), 2));
									}
									catch
									{
									}

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41578)))
							{
								IItemNonInventoryRet itemNonInventoryRet = (IItemNonInventoryRet)GetItemRetNonInventory(item);

								string sItemNonInventoryRetName = (string)GetStringTypeValue(GetNonInventoryFullName(itemNonInventoryRet));

								if (GetStringLength(sItemNonInventoryRetName) > 64)
									sItem = (string)SubstringText(sItemNonInventoryRetName, 0, 64);
								else
									sItem = sItemNonInventoryRetName;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetNonInventoryListId(itemNonInventoryRet));

									try
									{
										dTotalPrice = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(op[iOpIndex]), 2));
									}
									catch
									{
									}

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41628)))
							{
								IItemPaymentRet itemPayment = (IItemPaymentRet)GetItemRetPayment(item);

								string sItemPayment = (string)GetStringTypeValue(GetPaymentName(itemPayment));

								if (GetStringLength(sItemPayment) > 64)
									sItem = (string)SubstringText(sItemPayment, 0, 64);
								else
									sItem = sItemPayment;

								// Payment, sales tax and sales tax group matches do not set a
								// price. Their generic line uses whatever dTotalPrice holds for
								// this product when the loop ends, which is 0 unless an
								// other-charge or discount branch ran earlier in the scan.
								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetPaymentListId(itemPayment));
									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41668)))
							{
								IItemSalesTaxRet itemSalesTaxRet = (IItemSalesTaxRet)GetItemRetSalesTax(item);

								string sItemSalesTaxRet = (string)GetStringTypeValue(GetSalesTaxName(itemSalesTaxRet));

								if (GetStringLength(sItemSalesTaxRet) > 64)
									sItem = (string)SubstringText(sItemSalesTaxRet, 0, 64);
								else
									sItem = sItemSalesTaxRet;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetSalesTaxListId(itemSalesTaxRet));
									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41710)))
							{
								IItemOtherChargeRet otherChargeRet = (IItemOtherChargeRet)GetItemRetOtherCharge(item);

								string sOtherChargeRet = (string)GetStringTypeValue(GetOtherChargeFullName(otherChargeRet));

								if (GetStringLength(sOtherChargeRet) > 64)
									sItem = (string)SubstringText(sOtherChargeRet, 0, 64);
								else
									sItem = sOtherChargeRet;

								// This runs before the name check, so dTotalPrice takes the
								// product's price whenever an other-charge item is visited, even
								// if that item does not match.
								try
								{
									dTotalPrice = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(op[iOpIndex]), 2));
								}
								catch
								{
								}

								// A matching other-charge line is built in full here, with its
								// reference, quantity and either a percent or a rate. It is not
								// built again after the loop.
								if (AreStringsEqual(sItem, sProduct))
								{
									bAddChargeAsLineItem = true;
									sItemListId = (string)GetIdTypeValue(GetOtherChargeListId(otherChargeRet));

									IInvoiceLineAdd lineAdd = (IInvoiceLineAdd)GetInvoiceLineAdd(AppendInvoiceLine(GetInvoiceLineAddList(invoice)));

									SetIdValue(GetListId(GetInvoiceLineItemRef(lineAdd)), sItemListId);

									try
									{
										SetQuantityValue(GetInvoiceLineQuantity(lineAdd), ConvertToDouble(GetOpportunityProductQuantity(op[iOpIndex]).ToString()));
									}
									catch
									{
									}

									// If the product name contains this configured text, the price
									// is sent as a percentage; otherwise it is sent as a rate.
									if (StringContains(GetOpportunityProductName(op[iOpIndex]), GetString(41758)))
									{
										SetPercentValue(GetRatePriceLevelPercent(GetInvoiceLineRatePriceLevel(lineAdd)), dTotalPrice);
									}
									else
									{
										SetPriceValue(GetRatePriceLevelRate(GetInvoiceLineRatePriceLevel(lineAdd)), dTotalPrice);
									}

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41764)))
							{
								// As with other charges, the price is read before the name check.
								// Any error in this branch is swallowed, and the scan moves to the
								// next item.
								try
								{
									IItemDiscountRet itemDiscountRet = (IItemDiscountRet)GetItemRetDiscount(item);

									string sDiscountName = (string)GetStringTypeValue(GetDiscountFullName(itemDiscountRet));

									if (GetStringLength(sDiscountName) > 64)
										sItem = (string)SubstringText(sDiscountName, 0, 64);
									else
										sItem = sDiscountName;

									try
									{
										dTotalPrice = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(op[iOpIndex]), 2));
									}
									catch
									{
									}

									// A discount match appends no line here. The generic line
									// after the loop is built with the discount pricing.
									if (AreStringsEqual(sItem, sProduct))
									{
										bDiscountFound = true;
										sItemListId = (string)GetIdTypeValue(GetDiscountListId(itemDiscountRet));

										break;
									}
								}
								catch
								{
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41806)))
							{
								IItemSubtotalRet subtotal = (IItemSubtotalRet)GetItemRetSubtotal(item);

								string sSubtotalName = (string)GetStringTypeValue(GetSubtotalName(subtotal));

								if (GetStringLength(sSubtotalName) > 64)
									sItem = (string)SubstringText(sSubtotalName, 0, 64);
								else
									sItem = sSubtotalName;

								// A subtotal line carries only its item reference, because
								// QuickBooks computes the amount.
								if (AreStringsEqual(sItem, sProduct))
								{
									bSubTotalFound = true;
									sItemListId = (string)GetIdTypeValue(GetSubtotalListId(subtotal));

									IInvoiceLineAdd lineAdd = (IInvoiceLineAdd)GetInvoiceLineAdd(AppendInvoiceLine(GetInvoiceLineAddList(invoice)));

									SetIdValue(GetListId(GetInvoiceLineItemRef(lineAdd)), sItemListId);

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41848)))
							{
								IItemInventoryRet invRet = (IItemInventoryRet)GetItemRetInventory(item);

								string sInvRet = (string)GetStringTypeValue(GetInventoryFullName(invRet));

								if (GetStringLength(sInvRet) > 64)
									sItem = (string)SubstringText(sInvRet, 0, 64);
								else
									sItem = sInvRet;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetInventoryListId(invRet));

									try
									{
										dTotalPrice = ConvertDecimalToDouble(RoundDecimal(GetOpportunityProductDiscountPrice(op[iOpIndex]), 2));
									}
									catch
									{
									}

									break;
								}
							}

							else if (AreStringsEqual(GetItemRetType(item).ToString(), GetString(41892)))
							{
								IItemSalesTaxGroupRet itemSalesTaxGroupRet = (IItemSalesTaxGroupRet)GetItemRetSalesTaxGroup(item);

								string sItemSalesTaxGroupRetName = (string)GetStringTypeValue(GetSalesTaxGroupName(itemSalesTaxGroupRet));

								if (GetStringLength(sItemSalesTaxGroupRetName) > 64)
									sItem = (string)SubstringText(sItemSalesTaxGroupRetName, 0, 64);
								else
									sItem = sItemSalesTaxGroupRetName;

								if (AreStringsEqual(sItem, sProduct))
								{
									sItemListId = (string)GetIdTypeValue(GetSalesTaxGroupListId(itemSalesTaxGroupRet));
									break;
								}
							}
						}

						// If no cached item matched, the product is skipped with a message naming
						// it and its item number. This message is shown even when bSilent is true.
						if (AreStringsEqual(sItemListId, ""))
						{
							ShowMessage(ConcatStrings(new string[] { GetString(41944), (string)GetOpportunityProductName(op[iOpIndex]), GetString(41986), (string)GetOpportunityProductItemNumber(op[iOpIndex]), GetString(41996) }));
						}
						else
						{
							// Only products whose line was not already appended during the search
							// get a line added here.
							if (!bSubTotalFound)
							{
								if (!bAddChargeAsLineItem)
								{
									if (!bGroupFound)
									{
										IInvoiceLineAdd lineAdd = (IInvoiceLineAdd)GetInvoiceLineAdd(AppendInvoiceLine(GetInvoiceLineAddList(invoice)));

										SetIdValue(GetListId(GetInvoiceLineItemRef(lineAdd)), sItemListId);

										// A regular item gets a description, rate and quantity. A
										// discount gets either a percent or a negated rate and no
										// quantity. For example, a discount price of 15 becomes a
										// rate of -15.
										if (!bDiscountFound)
										{
											SetStringValue(GetInvoiceLineDesc(lineAdd), GetOpportunityProductName(op[iOpIndex]));
											SetPriceValue(GetRatePriceLevelRate(GetInvoiceLineRatePriceLevel(lineAdd)), ConvertDoubleToDouble(dTotalPrice));
											SetQuantityValue(GetInvoiceLineQuantity(lineAdd), ConvertDoubleToDouble(dQuantity));
										}
										else
										{
											bDiscountFound = false;

											if (StringContains(GetOpportunityProductName(op[iOpIndex]), GetString(41758)))
											{
												SetPercentValue(GetRatePriceLevelPercent(GetInvoiceLineRatePriceLevel(lineAdd)), dTotalPrice);
											}
											else
											{
												SetPriceValue(GetRatePriceLevelRate(GetInvoiceLineRatePriceLevel(lineAdd)), -dTotalPrice);
											}
										}
									}
									else
									{
										bGroupFound = false;
									}
								}
								else
								{
									bAddChargeAsLineItem = false;
								}
							}
							else
							{
								bSubTotalFound = false;
							}
						}
					}

					// All invoice lines and the header go to QuickBooks in one request set,
					// through the session opened before the invoice was built.
					IMsgSetResponse responce = (IMsgSetResponse)SendRequests(sessionMgr, msgRequestSet);

					// The first response's status message is uppercased and must contain this
					// configured text. Otherwise the user sees two messages, the session is
					// closed, and the method returns -1.
					if (!StringContains(ToUpperText(GetResponseStatusMessage(GetResponseAt(GetResponseList(responce), 0))), GetString(42062)))
					{
						ShowMessage(GetString(42070));
						ShowMessage(GetResponseStatusMessage(GetResponseAt(GetResponseList(responce), 0)));
						EndQBSession(sessionMgr);
						CloseQBConnection(sessionMgr);
						return -1;
					}

					string sTxnId = "";

					try
					{
						// The transaction ID is read from the first response's detail. If that
						// fails, sTxnId stays empty and the opportunity is left unchanged.
						IResponse v = (IResponse)GetResponseAt(GetResponseList(responce), 0);

						IInvoiceRet ret = (IInvoiceRet)GetResponseDetail(v);

						sTxnId = (string)GetIdTypeValue(GetInvoiceTxnId(ret));
					}
					catch
					{
					}

					EndQBSession(sessionMgr);

					CloseQBConnection(sessionMgr);

					// The session is already closed at this point, so only the Act opportunity is
					// updated. The transaction ID and invoice marker written here are what the
					// existing-transaction guard checks on the next call.
					if (AreStringsNotEqual(sTxnId, ""))
					{
						UpdateEntity(opportunity);

						SetEntityField(GetEntityFields(opportunity), OppFed(GetString(16842)), true, sTxnId);
						SetEntityField(GetEntityFields(opportunity), OppFed(GetString(9218)), true, GetString(28754));
						if (!(GetOpportunityStatus(opportunity) == OpportunityStatus.Won))
							SetOpportunityStatus(opportunity, OpportunityStatus.Won);
						UpdateEntity(opportunity);
					}

					// Even when sTxnId is empty, a Yes answer still attempts to display the
					// invoice by that ID. Display errors are swallowed, so the method still
					// returns 1.
					if (bSilent == false)
					{
						DialogResult dr = AskQuestion(GetString(70572),
							GetString(70504),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question);
						if (dr == DialogResult.Yes)
						{
							try
							{
								sessionMgr = new QBSessionManagerClass();

								OpenQBConnection(sessionMgr, GetString(542), GetString(552));

								BeginQBSession(sessionMgr, "", ENOpenMode.omDontCare);

								msgRequestSet = (IMsgSetRequest)CreateMsgSetRequest(sessionMgr, 6);

								SetRequestOnError(GetRequestAttributes(msgRequestSet), ENRqOnError.roeRollback);

								//
								// SET UP TxnDisplayMode to open QB Invoice
								//

								displayModule = (ITxnDisplayMod)AppendTxnDisplayMod(msgRequestSet);

								SetTxnDisplayModTypeValue(GetTxnDisplayModType(displayModule), ENTxnDisplayModType.tdmtInvoice);

								SetIdValue(GetTxnId(displayModule), sTxnId);

								IMsgSetResponse responce2 = (IMsgSetResponse)SendRequests(sessionMgr, msgRequestSet);

								//
								// CLOSE UP QB Communications
								//

								EndQBSession(sessionMgr);

								CloseQBConnection(sessionMgr);
							}
							catch
							{
							}
						}
					}

					// Success is returned whenever the request was accepted, even if no
					// transaction ID could be read.
					return 1;
				}
				catch
				{
					// EndQBSessionQuietly receives whichever session manager was last assigned,
					// which may be null if the failure happened before any session opened.
					EndQBSessionQuietly(sessionMgr);
					if (bSilent == false) ShowMessage(GetString(70656));
					return -5;
				}
			}
			catch
			{
				// This outer handler runs only for exceptions raised inside the inner catch
				// itself, because everything else is inside the inner try.
				if (bSilent == false) ShowMessage(GetString(70790));

				return -1;
			}
		}

		#endregion
	}
}

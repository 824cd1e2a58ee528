/*
 * Pulls the item list through one QBFC request and flattens each recognised item kind into a
 * four-column DataTable of name, description, cost and price. It then pushes those rows into the
 * Act framework product list. The first phase runs inside a QBFC session, and its response is kept
 * in the QBItemCache2 field. The second phase reads only the table and the product list, so it
 * still runs after the first phase fails part way, using whatever rows were added. A row whose
 * name matches a product's item number updates that product, and any other row creates a new
 * product.
 */
using Act.Framework.Opportunities;
using Keystroke.InteropQBFC8;
using System;
using System.Data;
using System.Windows.Forms;

namespace QBImportTable
{
	public partial class Import : Form
	{
		/// <summary>
		/// Both phases swallow per-item errors, so a failing item or product is skipped without
		/// notice. Only a failure in the first phase outside the per-item handlers is shown in a
		/// message box.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SyncQBItemsNoDesc()
		{
			SetText(lbl_status, DecodeResourceString(92544));
			PumpMessages();
			DataTable itemTable = new DataTable();
			// Column 0 holds the item name and is made the primary key below, so names are
			// expected to be unique within the table. A second item with the same truncated name
			// breaks that key, and the per-item catch drops it.
			AddColumnByName(GetTableColumns(itemTable), DecodeResourceString(13848));
			DataColumn[] primaryKey = new DataColumn[1];
			primaryKey[0] = (DataColumn)GetColumnAt(GetTableColumns(itemTable), 0);
			SetTablePrimaryKey(itemTable, primaryKey);
			// Column 1 is the description. Columns 2 and 3 receive the cost and price doubles, in
			// that order, as the rows built below show.
			AddColumnByName(GetTableColumns(itemTable), DecodeResourceString(45804));
			AddDataColumn(GetTableColumns(itemTable), DecodeResourceString(92598), ResolveType(DecodeResourceString(92610)));
			AddDataColumn(GetTableColumns(itemTable), DecodeResourceString(14160), ResolveType(DecodeResourceString(92610)));

			QBSessionManager sessionManager = new QBSessionManagerClass();
			// useCache is fixed at false, so the query branch always runs and the item list always
			// comes from a fresh response.
			bool useCache = false;
			// Set only after the response has been stored. It decides whether EndQBSession and
			// CloseQBConnection are called on either exit path.
			bool sessionBegun = false;
			SetText(lbl_status, DecodeResourceString(92640));
			PumpMessages();

			try
			{
				IORItemRetList itemList;
				if (!useCache)
				{
					OpenQBConnection(sessionManager, DecodeResourceString(542), DecodeResourceString(552));
					BeginQBSession(sessionManager, "", ENOpenMode.omDontCare);
					IMsgSetRequest request = (IMsgSetRequest)CreateMsgSetRequest(sessionManager, 6);
					// roeContinue keeps QBFC processing the rest of the message set when one
					// request fails, instead of stopping at the first error.
					SetOnError(GetRequestAttributes(request), ENRqOnError.roeContinue);
					BuildItemQueryRequest(request);
					IMsgSetResponse response = (IMsgSetResponse)SendRequests(sessionManager, request);
					// Only the first response of the set is read. It is kept in the QBItemCache2
					// field, and the next statement takes its detail list from there.
					QBItemCache2 = (IResponse)GetResponseAt(GetResponseList(response), 0);
					sessionBegun = true;
				}
				itemList = GetResponseDetail(QBItemCache2) as IORItemRetList;
				// A zero count skips the loop and leaves the table empty, so the product phase
				// below has no rows to process.
				if (GetItemRetCount(itemList) != 0)
				{
					for (int i = 0; i <= GetItemRetCount(itemList) - 1; i++)
					{
						// The status shows the zero-based index against the last index, so 120
						// items display as 0 through 119 of 119.
						SetText(lbl_status, ConcatStringArray(new string[] { (string)DecodeResourceString(92702), i.ToString(), (string)DecodeResourceString(22870), (GetItemRetCount(itemList) - 1).ToString(), (string)DecodeResourceString(92732) }));
						PumpMessages();
						// Reset for every item. Kinds that never set cost or price, such as groups
						// and subtotals, store 0 for them.
						string name = "";
						string desc = "";
						double cost = 0d;
						double price = 0d;
						try
						{
							IORItemRet itemRet = (IORItemRet)GetItemRetAt(itemList, i);
							// The item kind is found by comparing the text of its type value with
							// resource strings. A kind that matches no branch adds no row.
							if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41538)))
							{
								IItemServiceRet service = (IItemServiceRet)GetItemServiceRet(itemRet);
								// Each field is read in its own try, so a missing or failing field
								// leaves that value at its default instead of dropping the whole
								// item.
								try
								{
									name = (string)GetStringValue(GetItemServiceFullName(service));
									// Names are cut to 64 characters and descriptions to 255
									// throughout; a 70-character name keeps its first 64.
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									try
									{
										// The expense account id is read and discarded. Its only
										// effect is to throw when the sales-and-purchase block or
										// its account cannot be read, which sends control to the
										// catch and its sales-or-purchase fallback.
										GetIdTypeValue(GetBaseRefListId(GetExpenseAccountRef(GetSalesAndPurchase(GetItemServiceSalesPurchase(service)))));
										desc = (string)GetStringValue(GetSalesDesc(GetSalesAndPurchase(GetItemServiceSalesPurchase(service))));
										if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
									}
									catch
									{
										// If this fallback also throws, the outer catch leaves
										// desc empty, and it is later filled with the name.
										desc = (string)GetStringValue(GetPurchaseDesc(GetSalesOrPurchase(GetItemServiceSalesPurchase(service))));
										if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
									}
								}
								catch
								{
								}
								try
								{
									// The cost comes only from the sales-and-purchase block; when
									// that block cannot be read, cost is 0.
									cost = GetPriceTypeValue(GetPurchaseCost(GetSalesAndPurchase(GetItemServiceSalesPurchase(service))));
								}
								catch
								{
									cost = 0d;
								}
								try
								{
									try
									{
										GetIdTypeValue(GetBaseRefListId(GetExpenseAccountRef(GetSalesAndPurchase(GetItemServiceSalesPurchase(service)))));
										// The same probe as for the description decides between
										// the sales price and the sales-or-purchase price.
										price = GetPriceTypeValue(GetSalesPrice(GetSalesAndPurchase(GetItemServiceSalesPurchase(service))));
									}
									catch
									{
										price = GetPriceTypeValue(GetOrPriceValue(GetOrPrice(GetSalesOrPurchase(GetItemServiceSalesPurchase(service)))));
									}
								}
								catch
								{
								}
								// An empty description is replaced by the name, so the description
								// column is blank only when the name could not be read either.
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41442)))
							{
								// Groups supply only a name and description, so cost and price
								// stay 0.
								IItemGroupRet group = (IItemGroupRet)GetItemGroupRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetItemGroupName(group));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									desc = (string)GetStringValue(GetItemGroupDesc(group));
									if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
								}
								catch
								{
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41478)))
							{
								// Assembly items read description, price and cost directly,
								// without the account probe.
								IItemInventoryAssemblyRet assembly = (IItemInventoryAssemblyRet)GetItemInventoryAssemblyRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetInventoryAssemblyName(assembly));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									desc = (string)GetStringValue(GetInventoryAssemblySalesDesc(assembly));
									if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
								}
								catch
								{
								}
								try
								{
									price = GetPriceTypeValue(GetInventoryAssemblySalesPrice(assembly));
								}
								catch
								{
								}
								try
								{
									cost = GetPriceTypeValue(GetInventoryAssemblyPurchaseCost(assembly));
								}
								catch
								{
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41806)))
							{
								// Subtotals, like groups, supply only a name and description.
								IItemSubtotalRet subtotal = (IItemSubtotalRet)GetItemSubtotalRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetItemSubtotalName(subtotal));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									desc = (string)GetStringValue(GetItemSubtotalDesc(subtotal));
									if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
								}
								catch
								{
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41764)))
							{
								IItemDiscountRet discount = (IItemDiscountRet)GetItemDiscountRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetItemDiscountFullName(discount));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									desc = (string)GetStringValue(GetItemDiscountDesc(discount));
									if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
								}
								catch
								{
								}
								try
								{
									// A fixed-amount discount is stored as a negative price, so a
									// discount of 10.00 becomes -10.
									price = -GetPriceTypeValue(GetDiscountRateValue(GetItemDiscountRate(discount)));
								}
								catch
								{
									try
									{
										// When the rate is a percentage instead, the value's text
										// has a resource string removed and is parsed back, so the
										// price holds the unsigned percent value. The same string
										// is appended to the description.
										double percent = GetPercentTypeValue(GetDiscountRatePercent(GetItemDiscountRate(discount)));
										price = ParseDouble(ReplaceString(percent.ToString(), DecodeResourceString(41758), ""));
										desc = (string)ConcatTwoStrings(desc, DecodeResourceString(41758));
									}
									catch
									{
									}
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41578)))
							{
								IItemNonInventoryRet nonInventory = (IItemNonInventoryRet)GetItemNonInventoryRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetNonInventoryFullName(nonInventory));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									try
									{
										// Non-inventory items use the same probe-and-fallback as
										// service items for both description and price.
										GetIdTypeValue(GetBaseRefListId(GetExpenseAccountRef(GetSalesAndPurchase(GetNonInventorySalesPurchase(nonInventory)))));
										desc = (string)GetStringValue(GetSalesDesc(GetSalesAndPurchase(GetNonInventorySalesPurchase(nonInventory))));
										if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
									}
									catch
									{
										desc = (string)GetStringValue(GetPurchaseDesc(GetSalesOrPurchase(GetNonInventorySalesPurchase(nonInventory))));
										if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
									}
								}
								catch
								{
								}
								try
								{
									// There is no fallback here, so cost stays 0 when the
									// sales-and-purchase block cannot be read.
									cost = GetPriceTypeValue(GetPurchaseCost(GetSalesAndPurchase(GetNonInventorySalesPurchase(nonInventory))));
								}
								catch
								{
								}
								try
								{
									try
									{
										GetIdTypeValue(GetBaseRefListId(GetExpenseAccountRef(GetSalesAndPurchase(GetNonInventorySalesPurchase(nonInventory)))));
										price = GetPriceTypeValue(GetSalesPrice(GetSalesAndPurchase(GetNonInventorySalesPurchase(nonInventory))));
									}
									catch
									{
										price = GetPriceTypeValue(GetOrPriceValue(GetOrPrice(GetSalesOrPurchase(GetNonInventorySalesPurchase(nonInventory)))));
									}
								}
								catch
								{
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41710)))
							{
								IItemOtherChargeRet otherCharge = (IItemOtherChargeRet)GetItemOtherChargeRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetOtherChargeFullName(otherCharge));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									// Other-charge descriptions come only from the
									// sales-or-purchase block.
									desc = (string)GetStringValue(GetPurchaseDesc(GetSalesOrPurchase(GetOtherChargeSalesPurchase(otherCharge))));
									if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
								}
								catch
								{
								}
								// Other charges always get cost 0.
								cost = 0d;
								try
								{
									price = GetPriceTypeValue(GetOrPriceValue(GetOrPrice(GetSalesOrPurchase(GetOtherChargeSalesPurchase(otherCharge)))));
								}
								catch
								{
									try
									{
										// As with discounts, a percentage price falls back to the
										// unsigned percent value and marks the description with
										// the same string.
										double percent = GetPercentTypeValue(GetPricePercent(GetOrPrice(GetSalesOrPurchase(GetOtherChargeSalesPurchase(otherCharge)))));
										price = ParseDouble(ReplaceString(percent.ToString(), DecodeResourceString(41758), ""));
										desc = (string)ConcatTwoStrings(desc, DecodeResourceString(41758));
									}
									catch
									{
									}
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
							else if (StringEquals(GetItemRetType(itemRet).ToString(), DecodeResourceString(41848)))
							{
								IItemInventoryRet inventory = (IItemInventoryRet)GetItemInventoryRet(itemRet);
								try
								{
									name = (string)GetStringValue(GetInventoryFullName(inventory));
									if (GetLength(name) > 64) name = (string)SubstringOf(name, 0, 64);
								}
								catch
								{
								}
								try
								{
									// Inventory items read their sales description, cost and price
									// directly.
									desc = (string)GetStringValue(GetInventorySalesDesc(inventory));
									if (GetLength(desc) > 255) desc = (string)SubstringOf(desc, 0, 255);
								}
								catch
								{
								}
								try
								{
									cost = GetPriceTypeValue(GetInventoryPurchaseCost(inventory));
								}
								catch
								{
								}
								try
								{
									price = GetPriceTypeValue(GetInventorySalesPrice(inventory));
								}
								catch
								{
								}
								if (StringEquals(desc, "")) desc = name;
								AddRowValues(GetTableRows(itemTable), new object[] { name, desc, cost, price });
							}
						}
						catch
						{
						}
					}
				}
				// Reached only when every step above succeeded. The catch below repeats the
				// shutdown but swallows any error from it.
				if (sessionBegun)
				{
					EndQBSession(sessionManager);
					CloseQBConnection(sessionManager);
				}
			}
			catch (Exception ex)
			{
				// Shows the full exception text, then continues to the product phase with the rows
				// added before the failure.
				ShowMessage(ex.ToString());
				if (sessionBegun)
				{
					try
					{
						EndQBSession(sessionManager);
						CloseQBConnection(sessionManager);
					}
					catch
					{
					}
				}
			}

			try
			{
				// The sorted product list is fetched once, before the loop, and every row is
				// matched against this same list.
				ProductList products = (ProductList)FetchSortedProducts(GetFrameworkProducts(GetActFramework(actApplication)), null);
				for (int row = 0; row < GetDataCollectionCount(GetTableRows(itemTable)); row++)
				{
					SetText(lbl_status, ConcatFourStrings(DecodeResourceString(92768), row.ToString(), DecodeResourceString(22870), GetDataCollectionCount(GetTableRows(itemTable)).ToString()));
					PumpMessages();
					// Stays -1 unless a match sets found, and is used only on the found branch.
					int matchIndex = -1;
					try
					{
						bool found = false;
						string productName, productDesc;
						// This is a linear scan over all products for every row. The first product
						// whose item number matches the name exactly is the one updated.
						for (int p = 0; p < GetDataListCount(products); p++)
						{
							string rowName = GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 0).ToString();
							try
							{
								// The comparison is exact. A product whose item number cannot be
								// read is skipped rather than ending the scan.
								bool matches = StringEquals(rowName, ((Act.Framework.Opportunities.Product)GetProductAt(products, p)).ItemNumber);
								if (matches)
								{
									found = true;
									matchIndex = p;
									break;
								}
							}
							catch
							{
							}
						}
						// The name and description are truncated again to 64 and 255 characters
						// before they are passed to the framework.
						if (GetLength(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 0).ToString()) > 64) productName = (string)SubstringOf(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 0).ToString(), 0, 64); else productName = GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 0).ToString();
						if (GetLength(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 1).ToString()) > 255) productDesc = (string)SubstringOf(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 1).ToString(), 0, 255); else productDesc = GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 1).ToString();
						if (!found)
						{
							bool created = false;
							// Each failed CreateProduct appends a resource string to the
							// description and counts an attempt. Once attempts exceeds 20 the loop
							// breaks, which allows at most 21 calls.
							int attempts = 0;
							while (!created)
							{
								try
								{
									try
									{
										if (attempts > 20)
										{
											break;
										}
										int descLength = GetLength(productDesc);
										int nameLength = GetLength(productName);
										// Keeps the name plus the description within 252
										// characters. A 64-character name with a 255-character
										// description leaves room for 188 characters of
										// description.
										int maxDescLength = 252 - nameLength;
										if (descLength + nameLength > 252)
										{
											productDesc = (string)SubstringOf(productDesc, 0, maxDescLength);
										}
										// After the description and name, the call passes column 3
										// (price) and then column 2 (cost).
										CreateProduct(GetFrameworkProducts(GetActFramework(actApplication)), productDesc, productName, ParseDecimal(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 3)), ParseDecimal(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 2)));
										created = true;
									}
									catch
									{
										productDesc = (string)ConcatTwoStrings(productDesc, DecodeResourceString(1034));
										attempts++;
									}
								}
								catch
								{
								}
							}
						}
						else
						{
							bool changed = false;
							// Cost (column 2) and price (column 3) are compared with the matched
							// product's values. If either differs, both are written back.
							if (AreDecimalsDifferent(ParseDecimal(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 2)), GetProductCost(GetProductAt(products, matchIndex))))
							{
								changed = true;
							}
							if (AreDecimalsDifferent(ParseDecimal(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 3)), GetProductPrice(GetProductAt(products, matchIndex))))
							{
								changed = true;
							}
							if (changed)
							{
								SetProductPrice(GetProductAt(products, matchIndex), ParseDecimal(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 3)));
								SetProductCost(GetProductAt(products, matchIndex), ParseDecimal(GetRowValueAt(GetRowAt(GetTableRows(itemTable), row), 2)));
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
			// The final status is set whether or not either phase succeeded, since both phases end
			// in catch-all handlers.
			SetText(lbl_status, DecodeResourceString(92822));
			PumpMessages();
		}
	}
}

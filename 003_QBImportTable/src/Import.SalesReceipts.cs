/*
 * Downloads sales receipts through a qbXML query bounded by the caller's date filters, pages
 * through the results with an iterator, and stores each receipt as a custom sub-entity linked to
 * the matching Act contacts. For every receipt it finds the contacts by the customer's internal
 * ID, optionally widening to a parent record, then flattens the line items into newline-separated
 * text columns. CheckExistingEntrySolo sets the shared ExistFlag field, which decides whether a
 * record is created, overwritten, or only relinked. The status label is refreshed with
 * Application.DoEvents so the form stays responsive while this runs on the UI thread. Errors are
 * swallowed at each level, so a failing receipt, page or lookup is skipped and the method returns
 * normally.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Keystroke.InteropQBFC8;
using Infragistics.Win;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.CustomEntities;

namespace QBImportTable
{
	public partial class Import : System.Windows.Forms.Form
	{
		#region Public Methods


		/// <summary>
		/// NoInlining keeps the JIT from inlining this method, so it always runs as its own stack
		/// frame. SOManager creates the stored records, and sessionManager must already have an
		/// open session because requests are sent through it directly.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void SoloSalesReceipt(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, Keystroke.InteropQBFC8.QBSessionManager sessionManager)
		{
			// Any exception not caught further in ends the import silently, and the caller gets no
			// signal that it stopped early.
			try
			{
				lbl_status.Text = "Querying for Sales Receipts. This many take a few minutes.";
				// The import runs on the UI thread, so DoEvents is needed for the new label text
				// to paint before the long query blocks.
				Application.DoEvents();

				IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
				requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

			

				IMsgSetResponse responseMsgSet;
				// Date1 and Date2 are spliced in verbatim after ActiveStatus, so callers must pass
				// ready-made filter elements or empty strings. QBXMLVersion sits between the XML
				// declaration and the QBXML root, so it must hold the version declaration markup.
				string str = "<?xml version=\"1.0\"?>" + QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\"><SalesReceiptQueryRq " +
					"requestID=\"1\"><ActiveStatus>All</ActiveStatus>" + Date1 + "" + Date2 + "</SalesReceiptQueryRq></QBXMLMsgsRq></QBXML>";

				responseMsgSet = sessionManager.DoRequestsFromXMLString(str);
				IResponseList responseList = responseMsgSet.ResponseList;
				// first makes the paging loop run once for the initial response even when no items
				// remain after it; it is then cleared and never set again.
				bool first = true;

				int cnt = 0;

				try
				{
					// Count is read again on each pass because the paging loop replaces
					// responseList with each continuation page's list.
					for (int i = 0;i < responseList.Count;i++)
					{
						// A failure while reading or paging one response abandons the rest of that
						// response but not the outer loop.
						try
						{
							IResponse response = responseList.GetAt(i);
							// The iterator ID from the first response is reused in every
							// continuation request, so all pages come from the same server-side
							// result set.
							string iterator = response.iteratorID;
							// After the first pass, the loop continues only while the most
							// recently fetched page reports remaining items. For example, a page
							// reporting 0 remaining ends the loop once that page has been
							// processed.
							while (first || response.iteratorRemainingCount > 0)
							{
								if (!first)
								{
									// The continuation request repeats the same filters and adds
									// the iterator attributes. Each page's answer holds a single
									// query response, which is why it is read from index 0.
									str = "<?xml version=\"1.0\"?>" + QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\">" + 
										"<SalesReceiptQueryRq iterator=\"" + ((iterator)) + "\" iteratorID=\"" + ((((iterator)))) 
										+ "\"><ActiveStatus>All</ActiveStatus>" + Date1 + "" + Date2 + "</SalesReceiptQueryRq></QBXMLMsgsRq></QBXML>";
									responseMsgSet = sessionManager.DoRequestsFromXMLString(str);
									responseList = responseMsgSet.ResponseList;
									response = responseList.GetAt(0);
								}
								if (first)
									first = false;

								lbl_status.Text =  "Sales Receipts remaining to download " + response.iteratorRemainingCount.ToString();
								Application.DoEvents();

								// A page with no Detail carries no receipts to read, so it is
								// skipped. The loop still checks its remaining count.
								if (!(response.Detail == null))
								{
									ENResponseType type = response.Type.GetValue();
									// Only sales receipt query responses are cast to
									// ISalesReceiptRetList. Any other response type is skipped to
									// avoid an invalid cast.
									if (type == ENResponseType.rtSalesReceiptQueryRs)
									{
										ISalesReceiptRetList invList = (ISalesReceiptRetList) response.Detail;
										for (int j = 0;j <= invList.Count - 1;j++)
										{
											Application.DoEvents();
											// Each receipt has its own try block, so one bad
											// receipt is dropped while the rest of the page is
											// still imported.
											try
											{
												ISalesReceiptRet inv = invList.GetAt(j);

												// 1/1/1900 marks a date as not provided. It parses
												// the same whether the culture reads day or month
												// first, and it is compared against again before any
												// date field is written.
												DateTime modDate = Convert.ToDateTime("1/1/1900");
												DateTime invDate = Convert.ToDateTime("1/1/1900");
												DateTime dueDate = Convert.ToDateTime("1/1/1900");

												// Each getter can throw when the element is absent
												// from the receipt, so each date is read separately
												// and keeps the marker if its read fails.
												try
												{
													modDate = inv.TimeModified.GetValue();
												}
												catch
												{
												}
												try
												{
													invDate = inv.TxnDate.GetValue();
												}
												catch
												{
												}
												try
												{
													dueDate = inv.DueDate.GetValue();
												}
												catch
												{}

												string QBCustomer = "";
												ContactList c = null;
												// With vendor rollup on, the customer's contacts can
												// be widened to include the parent record named on
												// the matched contact.
												if (QBCore.pref_VendorRollup)
												{
													string QBParentID = "";
													try
													{
														try
														{
															QBCustomer = inv.CustomerRef.ListID.GetValue();
														}
														catch
														{
															// A receipt with no readable customer ListID cannot
															// be linked to a contact, so continue skips to the
															// next receipt. Continue is allowed from a catch
															// block inside the loop.
															continue;
														}

														CriteriaColumn PColumn;
														CriteriaColumn column = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);
														PColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
														Criteria[] criteriaArray1 = new Criteria[1];
														// This finds the contacts whose internal-ID field
														// equals the receipt's customer ListID.
														criteriaArray1[0] = new Act.Framework.Lookups.Criteria(LogicalOperator.None, 0, 0, PColumn, OperatorEnum.EqualTo, QBCustomer);
														ContactLookup contactlookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteriaArray1, true, true);
														c = contactlookup.GetContacts(null);

														if (c.Count != 0)
														{
															try
															{
																// Reading the record-type field works as a probe. If
																// the read throws, UpdateQBIDType is called with the
																// customer ID and the found contacts.
																string s = QBCore.QB_RecordType.GetValue(c[0]).ToString();
															}
															catch
															{
																try
																{
																	UpdateQBIDType(QBCustomer, c);
																}
																catch  
																{
																	
																}
															}
															try
															{
																// QBParentID stays empty when the matched contact
																// has no readable parent ID, and in that case the
																// lookup is not widened.
																QBParentID = QBCore.QB_ParentQBID.GetValue(c[0]).ToString();
															}
															catch  
															{
																
															}

														}



														// With a parent ID present, the lookup is redone
														// with an OR of both IDs. For example, customer A
														// with parent P yields contacts whose internal ID is
														// A or P.
														if (QBParentID != "")
														{
															criteriaArray1 = new Act.Framework.Lookups.Criteria[2];
															criteriaArray1[0] = new Act.Framework.Lookups.Criteria(LogicalOperator.Or, 0, 0, PColumn, OperatorEnum.EqualTo, QBCustomer);
															criteriaArray1[1] = new Act.Framework.Lookups.Criteria(LogicalOperator.None, 0, 0, PColumn, OperatorEnum.EqualTo, QBParentID);
															contactlookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteriaArray1, true, true);
															c = contactlookup.GetContacts(null);
														}

														// These are fallbacks when nothing matched.
														// Multi-level jobs use QBListBrokenChild; otherwise
														// the ID is resolved through QBCustomerLookupByID
														// and that result is looked up in Act. The receipt
														// is skipped if both still find nothing or if either
														// fallback throws.
														if (c.Count == 0)
														{
															try
															{
																if (QBCore.pref_MultiLevelJobs)
																{
																	c = QBListBrokenChild(QBCustomer);
																}
																else
																{
																	string tmpCustomer = "";
																	tmpCustomer = QBCustomerLookupByID(QBCustomer);
																	c = ActCustomerLookupByID(tmpCustomer);
																}
																if (c.Count == 0)
																{
																	continue;
																}
															}
															catch
															{
																continue;
															}
														}

													}
													catch  
													{
														
													}
												}
												else
												{
													// Without rollup, the receipt is linked only to
													// contacts whose internal ID equals the customer
													// ListID. With no match, the receipt is skipped.
													try
													{
														QBCustomer = inv.CustomerRef.ListID.GetValue();
													}
													catch
													{
														continue;
													}

													CriteriaColumn PColumn;
													PColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
													Criteria[] criteriaArray1 = new Criteria[1];
													criteriaArray1[0] = new Act.Framework.Lookups.Criteria(LogicalOperator.None, 0, 0, PColumn, OperatorEnum.EqualTo, QBCustomer);
													ContactLookup contactlookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteriaArray1, true, true);
													c = contactlookup.GetContacts(null);

													if (c.Count == 0)
													{
														continue;
													}
												}

												// Check, credit card, cash and online receipt types
												// all map to ActInvoice. Any other type keeps its
												// own text.
												string strInvType = inv.Type.GetValue().ToString();
												if (strInvType == QBCore.qb_s_check)
													strInvType = QBCore.ActInvoice;
												else if (strInvType == QBCore.qb_s_creditcard)
													strInvType = QBCore.ActInvoice;
												else if (strInvType == QBCore.qb_s_cash)
													strInvType = QBCore.ActInvoice;			
												else if (strInvType == QBCore.qb_s_online)
													strInvType = QBCore.ActInvoice;


												string RefNumber = "";
												try
												{
													RefNumber = inv.RefNumber.GetValue();
												}
												catch
												{}
												// The amount is the subtotal plus sales tax, for
												// example 100 + 8.25 = 108.25. If the tax cannot be
												// read, the subtotal alone is used. If the subtotal
												// also throws, the per-receipt catch drops the
												// receipt.
												double BalanceRemaining = 0;
												try
												{
													BalanceRemaining = inv.Subtotal.GetValue() + inv.SalesTaxTotal.GetValue(); 
												}
												catch
												{
													BalanceRemaining = inv.Subtotal.GetValue(); 
												}


												string CustomerName = "";
												try
												{
													CustomerName = inv.CustomerRef.FullName.GetValue();
												}
												catch
												{
												}
												// SalesTax, Terms, ShipVia and PO hold fixed zero or
												// empty values here. SalesTax is passed to
												// CheckExistingEntrySolo and written to the balance
												// field.
												double SalesTax = 0;
												try
												{
													SalesTax = 0;
												}
												catch
												{
													SalesTax = 0;
												}
												string Terms = "";
												try
												{
													Terms = "";
												}
												catch
												{
													Terms = "";
												}
												string ShipVia = "";
												try
												{
													ShipVia = "";
												}
												catch
												{
													ShipVia = "";
												}

												string Rep = "";
												try
												{
													Rep = inv.SalesRepRef.FullName.GetValue();
												}
												catch
												{
													Rep = "";
												}
												string PO = "";
												try
												{
													PO = "";
												}
												catch
												{
													PO = "";
												}


												string ActClass = "";
												try
												{
													ActClass = inv.ClassRef.FullName.GetValue();
												}
												catch
												{
													ActClass = "";
												}

												string Memo = "";
												try
												{
													Memo = inv.Memo.GetValue();
												}
												catch
												{
													Memo = "";
												}

												// Each of these strings is a column with one
												// newline-terminated row per line or sub-line. Row n
												// of every column therefore describes the same line,
												// and a failed read still adds an empty row to keep
												// the rows aligned.
												string itemdesc = "";
												string itemnum = "";
												string itemqty = "";
												string itemamt = "";
												string itemprice = "";
												string itemum = "";
												string custom1 = "";
												string custom2 = "";
												string custom3 = "";
												string custom4 = "";
												string custom5 = "";
												IORSalesReceiptLineRetList ILine = inv.ORSalesReceiptLineRetList;
												// Class names from the lines are concatenated with
												// no separator and appended to the header class when
												// the record is saved.
												string classnames = "";
												if (ILine != null)
												{
													for (int l = 0;l <= ILine.Count -1;l++)
													{
														// ie is the plain line at position l. Group
														// sub-lines are handled first, and then ie
														// contributes its own row.
														ISalesReceiptLineRet ie = ILine.GetAt(l).SalesReceiptLineRet;
														string linedesc = "";
														double lineqty = 0;
														string lineitem = "";
														double lineprice = 0;
														double lineamt = 0;
														string lineum = "";
														try
														{
															// If reading the group's sub-line list fails, the
															// empty catch adds no sub-line rows and processing
															// moves on to ie.
															ISalesReceiptLineRetList ISubLine = ILine.GetAt(l).SalesReceiptLineGroupRet.SalesReceiptLineRetList;

															for (int k = 0;k <= ISubLine.Count - 1 ;k++)
															{
																ISalesReceiptLineRet iD = ISubLine.GetAt(k);

																try
																{
																	bool hasCustom1=false;
																	bool hasCustom2=false;
																	bool hasCustom3=false;
																	bool hasCustom4=false;
																	bool hasCustom5=false;
																	try
																	{
																		// Every data-extension entry is compared with all
																		// five custom names. A match appends that value as a
																		// row and sets the flag for that column.
																		for (int i1 = 0;i1 < iD.DataExtRetList.Count;i1++)
																		{
																			try
																			{
																				try
																				{
																					if (iD.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom1Name)
																					{
																						custom1 = custom1 + iD.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																						hasCustom1  = true;
																					}
																				}
																				catch
																				{
																					custom1 = custom1 + "" + Environment.NewLine;
																				}
																				try
																				{
																					if (iD.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom2Name)
																					{
																						custom2 = custom2 + iD.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																						hasCustom2  = true;
																					}
																				}
																				catch
																				{
																					custom2 = custom2 + "" + Environment.NewLine;
																				}
																				try
																				{
																					if (iD.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom3Name)
																					{
																						custom3 = custom3 + iD.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																						hasCustom3  = true;
																					}
																				}
																				catch
																				{
																					custom3 = custom3 + "" + Environment.NewLine;
																				}
																				try
																				{
																					if (iD.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom4Name)
																					{
																						custom4 = custom4 + iD.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																						hasCustom4  = true;
																					}
																				}
																				catch
																				{
																					custom4 = custom4 + "" + Environment.NewLine;
																				}
																				try
																				{
																					if (iD.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom5Name)
																					{
																						custom5 = custom5 + iD.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																						hasCustom5  = true;
																					}
																				}
																				catch
																				{
																					custom5 = custom5 + "" + Environment.NewLine;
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
																	// When no entry matched a custom name, an empty row
																	// is appended, so that column still gains a row for
																	// this sub-line.
																	if (!hasCustom1)
																		custom1 = custom1 + "" + Environment.NewLine;
																	if (!hasCustom2)
																		custom2 = custom2 + "" + Environment.NewLine;
																	if (!hasCustom3)
																		custom3 = custom3 + "" + Environment.NewLine;
																	if (!hasCustom4)
																		custom4 = custom4 + "" + Environment.NewLine;
																	if (!hasCustom5)
																		custom5 = custom5 + "" + Environment.NewLine;
																}
																catch  
																{
																	
																}

																// Sub-line fields are appended in the same column
																// order as plain lines, and each read that fails
																// appends only the newline.
																try
																{
																	linedesc = iD.Desc.GetValue();
																	itemdesc = itemdesc + linedesc + Environment.NewLine;
																}
																catch
																{
																	itemdesc = itemdesc + Environment.NewLine;
																}
																try
																{
																	lineitem = iD.ItemRef.FullName.GetValue();
																	itemnum = itemnum + lineitem + Environment.NewLine;
																}
																catch
																{
																	itemnum = itemnum + Environment.NewLine;
																}
																try
																{
																	lineqty = iD.Quantity.GetValue();
																	itemqty = itemqty + lineqty.ToString() + Environment.NewLine;
																}
																catch
																{
																	itemqty = itemqty + Environment.NewLine;
																}
																try
																{
																	lineamt = iD.Amount.GetValue();
																	itemamt = itemamt + lineamt.ToString() + Environment.NewLine;
																}
																catch
																{
																	itemamt = itemamt + Environment.NewLine;
																}
																try
																{
																	lineprice = iD.ORRate.Rate.GetValue();
																	itemprice = itemprice + lineprice.ToString() + Environment.NewLine;
																}
																catch
																{
																	itemprice = itemprice + Environment.NewLine;

																}
																try
																{
																	lineum = iD.UnitOfMeasure.GetValue();
																	itemum = itemum + lineum + Environment.NewLine;
																}
																catch
																{
																	itemum = itemum + Environment.NewLine;
																}
																try
																{
																	string strClassName = "";
																	strClassName = iD.ClassRef.FullName.GetValue();
																	// Class names are appended only when present. No row
																	// or separator is added, so this string is not
																	// aligned with the item columns.
																	classnames = classnames + strClassName;
																}
																catch
																{
																}															
															}
														}
														catch
														{
														}

														// These are the custom columns for the line itself,
														// using the same matching and empty-row rule as for
														// sub-lines. If ie cannot be read, every flag stays
														// false and each column gets one empty row.
														try
														{
															bool hasCustom1=false;
															bool hasCustom2=false;
															bool hasCustom3=false;
															bool hasCustom4=false;
															bool hasCustom5=false;
															try
															{
																for (int i1 = 0;i1 < ie.DataExtRetList.Count;i1++)
																{
																	try
																	{
																		try
																		{
																			if (ie.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom1Name)
																			{
																				custom1 = custom1 + ie.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																				hasCustom1  = true;
																			}
																		}
																		catch
																		{
																			custom1 = custom1 + "" + Environment.NewLine;
																		}
																		try
																		{
																			if (ie.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom2Name)
																			{
																				custom2 = custom2 + ie.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																				hasCustom2  = true;
																			}
																		}
																		catch
																		{
																			custom2 = custom2 + "" + Environment.NewLine;
																		}
																		try
																		{
																			if (ie.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom3Name)
																			{
																				custom3 = custom3 + ie.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																				hasCustom3  = true;
																			}
																		}
																		catch
																		{
																			custom3 = custom3 + "" + Environment.NewLine;
																		}
																		try
																		{
																			if (ie.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom4Name)
																			{
																				custom4 = custom4 + ie.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																				hasCustom4  = true;
																			}
																		}
																		catch
																		{
																			custom4 = custom4 + "" + Environment.NewLine;
																		}
																		try
																		{
																			if (ie.DataExtRetList.GetAt(i1).DataExtName.GetValue() == QBCore.Custom5Name)
																			{
																				custom5 = custom5 + ie.DataExtRetList.GetAt(i1).DataExtValue.GetValue() + Environment.NewLine;
																				hasCustom5  = true;
																			}
																		}
																		catch
																		{
																			custom5 = custom5 + "" + Environment.NewLine;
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
															if (!hasCustom1)
																custom1 = custom1 + "" + Environment.NewLine;
															if (!hasCustom2)
																custom2 = custom2 + "" + Environment.NewLine;
															if (!hasCustom3)
																custom3 = custom3 + "" + Environment.NewLine;
															if (!hasCustom4)
																custom4 = custom4 + "" + Environment.NewLine;
															if (!hasCustom5)
																custom5 = custom5 + "" + Environment.NewLine;
														}
														catch  
														{
															
														}

														// These are the line's own item fields. If ie cannot
														// be read, each column gains an empty row through
														// its catch.
														try
														{
															linedesc = ie.Desc.GetValue();
															itemdesc = itemdesc + linedesc + Environment.NewLine;
														}
														catch
														{
															itemdesc = itemdesc + Environment.NewLine;
														}
														try
														{
															lineitem = ie.ItemRef.FullName.GetValue();
															itemnum = itemnum + lineitem + Environment.NewLine;
														}
														catch
														{
															itemnum = itemnum + Environment.NewLine;
														}
														try
														{
															lineqty = ie.Quantity.GetValue();
															itemqty = itemqty + lineqty.ToString() + Environment.NewLine;
														}
														catch
														{
															itemqty = itemqty + Environment.NewLine;
														}
														try
														{
															lineamt = ie.Amount.GetValue();
															itemamt = itemamt + lineamt.ToString() + Environment.NewLine;
														}
														catch
														{
															itemamt = itemamt + Environment.NewLine;
														}
														try
														{
															lineprice = ie.ORRate.Rate.GetValue();
															itemprice = itemprice + lineprice.ToString() + Environment.NewLine;
														}
														catch
														{
															itemprice = itemprice + Environment.NewLine;

														}
														try
														{
															lineum = ie.UnitOfMeasure.GetValue();
															itemum = itemum + lineum + Environment.NewLine;
														}
														catch
														{
															itemum = itemum + Environment.NewLine;
														}
														try
														{
															string strClassName = "";
															strClassName = ie.ClassRef.FullName.GetValue();
															classnames = classnames + strClassName;
														}
														catch
														{
														}															
													}
												}

												// ExistFlag is shared state and must be reset before
												// CheckExistingEntrySolo sets it. Any value other
												// than 1, 2 or 3 leaves the receipt unsaved.
												ExistFlag = -1;
												Act.Framework.CustomEntities.CustomSubEntity sal;
												try
												{
													// The receipt's TxnID and modification date are
													// passed along with the contacts, and the call sets
													// ExistFlag for the branches below.
													sal = CheckExistingEntrySolo(Convert.ToString(SalesTax), modDate, inv.TxnID.GetValue(), c, SOManager);
													// Flag 3 keeps the existing record's fields and only
													// relinks it when the contact count differs. For
													// example, a record linked to one contact is
													// relinked when the rollup lookup found two.
													if (ExistFlag == 3)
													{
														try
														{
															Act.Framework.Contacts.ContactList check = sal.GetContacts(null);
															if (!(c.Count == check.Count))
															{
																sal.SetContacts(c);
																sal.Update();
															}
														}
														catch  
														{
															
														}
													}
    
													// Flag 1 creates a new record. Flag 2 reuses the
													// returned record, and every field below is
													// overwritten in the same way.
													if ((ExistFlag == 1) || (ExistFlag == 2))
													{
														//new entry
														CustomSubEntity emp;
														if (ExistFlag == 1)
														{
															emp = SOManager.CreateCustomEntity();
														}
														else
															emp = sal;

														// The contacts are set before the fields, so both
														// new and reused records end up linked to the
														// contacts from this lookup.
														emp.SetContacts(c);
														try
														{
															// The sales tax field is taken directly from the
															// receipt's SalesTaxTotal and is left unset if that
															// read fails. The balance field is written from
															// SalesTax.
															try { emp.Fields[QBCore.qb_s_SalesTax, true] = Convert.ToDecimal(inv.SalesTaxTotal.GetValue()); } catch { }
															emp.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(SalesTax);
															// Date fields are written only when their read
															// succeeded, so on an overwrite a missing date keeps
															// the record's stored value.
															if (dueDate != Convert.ToDateTime("1/1/1900"))
																emp.Fields[QBCore.qb_s_DueDate, true] = dueDate;
															if (modDate != Convert.ToDateTime("1/1/1900"))
															emp.Fields[QBCore.qb_s_DateModified, true] = modDate;
															if (invDate != Convert.ToDateTime("1/1/1900"))
															emp.Fields[QBCore.qb_s_Date, true] = invDate;
															emp.Fields[QBCore.qb_s_Type, true] = strInvType;
															emp.Fields[QBCore.qb_s_Number, true] = RefNumber;
															// Amount is the subtotal plus tax computed above.
															emp.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(BalanceRemaining);
															emp.Fields[QBCore.qb_s_Terms, true] = Terms;
															emp.Fields[QBCore.qb_s_ShipVia, true] = "";
															emp.Fields[QBCore.qb_s_Rep, true] = Rep;
															emp.Fields[QBCore.qb_s_PO, true] = PO;
															try
															{
																// The header class and the line class names are
																// joined with no separator. For example, header
																// Retail with lines East and West gives
																// RetailEastWest.
																ActClass = ActClass + classnames;
																emp.Fields[QBCore.qb_s_Class, true] = ActClass;
															}
															catch  
															{
																
															}

															// The transaction ID is stored on the record
															// alongside the value passed to
															// CheckExistingEntrySolo.
															emp.Fields[QBCore.qb_s_InvoiceID, true] = inv.TxnID.GetValue();

															emp.Fields[QBCore.qb_d_ItemDesc, true] = itemdesc;
															emp.Fields[QBCore.qb_d_ItemNum, true] = itemnum;
															emp.Fields[QBCore.qb_d_Qty, true] = itemqty;
															emp.Fields[QBCore.qb_d_Price, true] = itemprice;
															emp.Fields[QBCore.qb_d_Amount, true] = itemamt;
															emp.Fields[QBCore.UnitOfMeasureField, true] = itemum;
															emp.Fields[QBCore.qb_s_CustomerName, true] = CustomerName;
															// The custom columns have their own try block, so a
															// failure here does not stop the count or the save
															// below.
															try
															{
																emp.Fields[QBCore.qb_d_Custom1, true] = custom1;
																emp.Fields[QBCore.qb_d_Custom2, true] = custom2;
																emp.Fields[QBCore.qb_d_Custom3, true] = custom3;
																emp.Fields[QBCore.qb_d_Custom4, true] = custom4;
																emp.Fields[QBCore.qb_d_Custom5, true] = custom5;
															}
															catch  
															{
																
															}
															// cnt is incremented before Update, so it also
															// counts records whose save throws.
															cnt = cnt + 1;
															// Update persists the fields and contact links. If
															// it throws, the surrounding catch drops only this
															// receipt.
															emp.Update();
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

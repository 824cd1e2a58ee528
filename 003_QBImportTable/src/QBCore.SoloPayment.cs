/*
 * Pulls received payments from QuickBooks through a QBFC session for a date range and a QBID, and
 * copies each one into an Act! custom sub-entity record kept by SOManager. One request string is
 * built from lookup strings and sent in a single call. Each payment in the receive-payment
 * responses is matched to Act! contacts, either directly or through a parent ID when
 * pref_VendorRollup is on. CheckExistingEntrySolo then sets ExistFlag, which decides whether to
 * relink contacts, create a record or overwrite an existing one. Every failure is caught silently,
 * so a bad payment or response is skipped and the caller is told of no error.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.CompilerServices;


namespace QBImportTable
{
	public partial class QBCore : Act.UI.IPlugin
	{
        /// <summary>
        /// Writes into SOManager and, through contact lookups, replaces CList; CustomerName and
        /// Status are taken but not read by this body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void SoloPayment(Act.Framework.CustomEntities.CustomSubEntityManager<Policy> SOManager, string Date1, string Date2, Keystroke.InteropQBFC8.QBSessionManager sessionManager, string QBID, Act.Framework.Contacts.ContactList CList, string CustomerName, string Status)
		{
			try
			{
				// Lookup string 63722 is formatted with Date1 and Date2 as its first two
				// arguments, and the result becomes part of the request sent below.
				string itemRetxmlTxt = string.Format(StringResources.StringTable.GetLookupString(63722), Date1, Date2);

				Keystroke.InteropQBFC8.IMsgSetRequest msgSetRequest = NewQBMsgSetRequest(sessionManager, 6);
				// With roeContinue, QuickBooks keeps processing later requests in a set when an
				// earlier one fails, instead of stopping at the first error.
				msgSetRequest.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;

				Keystroke.InteropQBFC8.IMsgSetResponse msgSetResponse;
				string requestid = "";
				string details = "";
				// Every string joined into the request comes from the lookup table, so the request
				// content is set there and not in this method.
				details = StringResources.StringTable.GetLookupString(66356);
				requestid = StringResources.StringTable.GetLookupString(64234);
				string itemQueryxmlTxt = string.Format(StringResources.StringTable.GetLookupString(64266), QBID);
				string s_OwnerID = StringResources.StringTable.GetLookupString(66624);
				string itemQueryxmlTxt2 = string.Format(StringResources.StringTable.GetLookupString(64586), QBID);
				string xmlFileRequests2 = "";
				// Both query pieces are formatted with QBID; lookup 64266 is used when vendor
				// rollup is on and 64586 when it is off, and the other pieces stay in the same
				// order either way.
				if (!QBImportTable.QBCore.pref_VendorRollup)
				{
					xmlFileRequests2 = details + itemRetxmlTxt + requestid + itemQueryxmlTxt2 + s_OwnerID;
				}
				else
				{
					xmlFileRequests2 = details + itemRetxmlTxt + requestid + itemQueryxmlTxt + s_OwnerID;
				}
				// The whole concatenated string goes out in one DoRequestsFromXMLString call, and
				// every response comes back together in msgSetResponse.
				msgSetResponse = ((Keystroke.InteropQBFC8.IQBSessionManager)sessionManager).DoRequestsFromXMLString(xmlFileRequests2);

				Keystroke.InteropQBFC8.IResponseList responseList = msgSetResponse.ResponseList;
				try
				{
					// Each response has its own try, so an exception on one response does not stop
					// the ones after it.
					for (int i = 0; i <= responseList.Count - 1; i++)
					{
						try
						{
							Keystroke.InteropQBFC8.IResponse response = responseList.GetAt(i);

							if (response.Detail != null)
							{
								Keystroke.InteropQBFC8.ENResponseType type = response.Type.GetValue();
								// Only receive-payment query responses are read; any other
								// response type in the set is ignored.
								if (type == Keystroke.InteropQBFC8.ENResponseType.rtReceivePaymentQueryRs)
								{
									Keystroke.InteropQBFC8.IReceivePaymentRetList invoiceRetList = (Keystroke.InteropQBFC8.IReceivePaymentRetList)response.Detail;
									for (int j = 0; j <= invoiceRetList.Count - 1; j++)
									{
										try
										{
											Keystroke.InteropQBFC8.IReceivePaymentRet invoice = invoiceRetList.GetAt(j);
											// The lookup 64630 date is a default that is kept when
											// QuickBooks gives no value; it is compared again
											// before the date fields are written.
											DateTime timemodified = Convert.ToDateTime(StringResources.StringTable.GetLookupString(64630));
											DateTime date = Convert.ToDateTime(StringResources.StringTable.GetLookupString(64630));
											try
											{
												timemodified = (DateTime)invoice.TimeModified.GetValue();
											}
											catch { }
											try
											{
												date = (DateTime)invoice.TxnDate.GetValue();
											}
											catch { }

											string CRef = "";
											string Type1;
											string RefNum;
											double TC;
											string CName;
											double Balance;
											string Terms;
											string ShipVia;
											string Rep;
											string PONum;
											string QBClass;
											string Memo;
											string ItemDesc;
											string ItemNum;
											string Qty;
											string Price;
											string Amt;
											string UM;
											Act.Framework.CustomEntities.CustomSubEntity Entry;
											Act.Framework.CustomEntities.CustomSubEntity Entry3;

											// Rollup matching finds the contact whose QB internal
											// ID equals the payment's customer, reads that
											// contact's parent ID and, if there is one, widens the
											// match to both IDs; if nothing matches, it falls back
											// to the current contact's ID.
											if (QBImportTable.QBCore.pref_VendorRollup)
											{
												string parentQBID = "";
												try
												{
													try
													{
														// A payment with no readable customer reference
														// cannot be matched, so the loop moves on to the
														// next payment.
														CRef = invoice.CustomerRef.ListID.GetValue();
													}
													catch
													{
														continue;
													}

													Act.Framework.Lookups.CriteriaColumn ccQBID = QBImportTable.QBCore._act.ActFramework.Lookups.GetCriteriaColumn(QBImportTable.QBCore.QB_ParentQBID);
													Act.Framework.Lookups.CriteriaColumn ccQBID2 = QBImportTable.QBCore._act.ActFramework.Lookups.GetCriteriaColumn(QBImportTable.QBCore.fd_QBInternalID);
													Act.Framework.Lookups.Criteria[] critArray = new Act.Framework.Lookups.Criteria[1]
													{
													new Act.Framework.Lookups.Criteria( Act.Framework.Lookups.LogicalOperator.None, 0, 0, ccQBID2, Act.Framework.Lookups.OperatorEnum.EqualTo, CRef)
													};
													Act.Framework.Lookups.ContactLookup tblpol2Lookup = QBImportTable.QBCore._act.ActFramework.Lookups.LookupContactsReplace(critArray, true, true);
													CList = tblpol2Lookup.GetContacts(null);
													if (CList.Count != 0)
													{
														try
														{
															// The value read here is not kept; if reading the
															// record type throws, UpdateQBIDType is called for
															// this customer and its contacts.
															string RType = QBImportTable.QBCore.QB_RecordType.GetValue(CList[0]).ToString();
														}
														catch
														{
															try
															{
																this.UpdateQBIDType(CRef, CList);
															}
															catch { }
														}
														try
														{
															// parentQBID stays empty when the read fails, and
															// that empty value skips the widened lookup below.
															parentQBID = QBImportTable.QBCore.QB_ParentQBID.GetValue(CList[0]).ToString();
														}
														catch { }
													}
													if (parentQBID != "")
													{
														// The Or between the two criteria matches contacts
														// with either ID; for example, customer X with
														// parent P links the payment to the contacts of both
														// X and P.
														critArray = new Act.Framework.Lookups.Criteria[2]
														{
														new Act.Framework.Lookups.Criteria( Act.Framework.Lookups.LogicalOperator.Or, 0, 0, ccQBID2, Act.Framework.Lookups.OperatorEnum.EqualTo, CRef),
														new Act.Framework.Lookups.Criteria( Act.Framework.Lookups.LogicalOperator.None, 0, 0, ccQBID2, Act.Framework.Lookups.OperatorEnum.EqualTo, parentQBID)
														};
														tblpol2Lookup = QBImportTable.QBCore._act.ActFramework.Lookups.LookupContactsReplace(critArray, true, true);
														CList = tblpol2Lookup.GetContacts(null);
													}
													// If the earlier lookups found nothing, the current
													// contact's internal ID is tried; if that also finds
													// nothing, the payment is skipped.
													if (CList.Count == 0)
													{
														try
														{
															critArray = new Act.Framework.Lookups.Criteria[1]
															{
															new Act.Framework.Lookups.Criteria( Act.Framework.Lookups.LogicalOperator.None, 0, 0, ccQBID2, Act.Framework.Lookups.OperatorEnum.EqualTo, QBImportTable.QBCore.fd_QBInternalID.GetValue(QBImportTable.QBCore._act.ApplicationState.CurrentContact).ToString())
															};
															tblpol2Lookup = QBImportTable.QBCore._act.ActFramework.Lookups.LookupContactsReplace(critArray, true, true);
															CList = tblpol2Lookup.GetContacts(null);
														}
														catch
														{
														}
														if (CList.Count == 0)
														{
															continue;
														}
													}
												}
												catch
												{
													// Any other failure during rollup matching skips
													// this payment, not the whole response.
													continue;
												}
											}
											else
											{
												// Without rollup, only contacts whose internal ID
												// equals the customer reference are linked, and
												// there is no fallback to the current contact.
												try
												{
													CRef = invoice.CustomerRef.ListID.GetValue();
												}
												catch
												{
													continue;
												}
												Act.Framework.Lookups.CriteriaColumn ccQBID3 = QBImportTable.QBCore._act.ActFramework.Lookups.GetCriteriaColumn(QBImportTable.QBCore.fd_QBInternalID);
												Act.Framework.Lookups.Criteria[] critArray2 = new Act.Framework.Lookups.Criteria[1]
												{
												new Act.Framework.Lookups.Criteria( Act.Framework.Lookups.LogicalOperator.None, 0, 0, ccQBID3, Act.Framework.Lookups.OperatorEnum.EqualTo, CRef)
												};
												Act.Framework.Lookups.ContactLookup tblpol2Lookup2 = QBImportTable.QBCore._act.ActFramework.Lookups.LookupContactsReplace(critArray2, true, true);
												CList = tblpol2Lookup2.GetContacts(null);
												if (CList.Count == 0)
												{
													continue;
												}
											}
											// Five lookup-string comparisons map the QuickBooks
											// type text to another lookup string; a type that
											// matches none of them is stored unchanged.
											Type1 = invoice.Type.GetValue().ToString();
											if (Type1 == StringResources.StringTable.GetLookupString(64650))
											{
												Type1 = StringResources.StringTable.GetLookupString(28754);
											}
											else
											{
												if (Type1 == StringResources.StringTable.GetLookupString(64660))
												{
													Type1 = StringResources.StringTable.GetLookupString(42754);
												}
												else
												{
													if (Type1 == StringResources.StringTable.GetLookupString(65814))
													{
														Type1 = StringResources.StringTable.GetLookupString(40844);
													}
													else
													{
														if (Type1 == StringResources.StringTable.GetLookupString(66346))
														{
															Type1 = StringResources.StringTable.GetLookupString(28772);
														}
														else
														{
															if (Type1 == StringResources.StringTable.GetLookupString(66866))
															{
																Type1 = StringResources.StringTable.GetLookupString(14232);
															}
														}
													}
												}
											}
											RefNum = "";
											try
											{
												RefNum = invoice.RefNumber.GetValue();
											}
											catch
											{
											}
											TC = 0.0;
											try
											{
												TC = invoice.TotalAmount.GetValue();
											}
											catch
											{
                                                TC = 0.0;
											}
											CName = "";
											try
											{
												CName = invoice.CustomerRef.FullName.GetValue();
											}
											catch
											{
											}
											Balance = 0.0;
											try
											{
                                                // UnusedPayment is stored negated, so an unused
                                                // amount of 25.00 becomes a balance of -25.00; a
                                                // missing value gives 0.
                                                Balance = -invoice.UnusedPayment.GetValue();
											}
											catch
											{
                                                Balance = 0.0;
											}
											// Terms, ShipVia, Rep, PONum, QBClass and Amt all get
											// lookup 1034, and the item fields get lookup 64670,
											// whatever the payment holds; only Memo is read from
											// the payment.
											Terms = StringResources.StringTable.GetLookupString(1034);
											try
											{
                                                Terms = StringResources.StringTable.GetLookupString(1034);
											}
											catch
											{
												Terms = StringResources.StringTable.GetLookupString(1034);
											}
											ShipVia = StringResources.StringTable.GetLookupString(1034);
											Rep = StringResources.StringTable.GetLookupString(1034);
											try
											{
												Rep = StringResources.StringTable.GetLookupString(1034);
											}
											catch
											{
												Rep = StringResources.StringTable.GetLookupString(1034);
											}
											PONum = StringResources.StringTable.GetLookupString(1034);
											try
											{
												PONum = StringResources.StringTable.GetLookupString(1034);
											}
											catch
											{
												PONum = StringResources.StringTable.GetLookupString(1034);
											}
											QBClass = StringResources.StringTable.GetLookupString(1034);
											try
											{
												QBClass = StringResources.StringTable.GetLookupString(1034);
											}
											catch
											{
												QBClass = StringResources.StringTable.GetLookupString(1034);
											}
											Memo = StringResources.StringTable.GetLookupString(1034);
											try
											{
												Memo = invoice.Memo.GetValue();
											}
											catch
											{
												Memo = StringResources.StringTable.GetLookupString(1034);
											}
											ItemDesc = StringResources.StringTable.GetLookupString(64670);
											ItemNum = StringResources.StringTable.GetLookupString(64670);
											Qty = StringResources.StringTable.GetLookupString(64670);
											Price = StringResources.StringTable.GetLookupString(64670);
											Amt = StringResources.StringTable.GetLookupString(1034);
											UM = StringResources.StringTable.GetLookupString(64670);
											// ExistFlag is reset first, so a value left from the
											// previous payment cannot choose the branch when the
											// check does not set it.
											this.ExistFlag = -1;
											try { 
												// The balance goes in as text, so -25 is passed as
												// "-25", together with TimeModified, the transaction
												// ID and the matched contacts.
												Entry = CheckExistingEntrySolo(Convert.ToString(Balance), timemodified, invoice.TxnID.GetValue(), CList, SOManager);
												// With flag 3, the fields are left alone, and
												// contacts are reset only when their number differs
												// from CList; for example, an entry linked to 1
												// contact with 2 now matched is relinked.
												if (this.ExistFlag == 3)
												{
													try
													{
														Act.Framework.Contacts.ContactList tblpol2List = Entry.GetContacts(null);
														if (CList.Count != tblpol2List.Count)
														{
															Entry.SetContacts(CList);
															Entry.Update();
														}
													}
													catch
													{
													}
												}
												else
												{
													// Flag 1 creates a new entity, flag 2 overwrites the
													// one returned by the check, and any other value,
													// including -1, writes nothing.
													if (this.ExistFlag == 1 || this.ExistFlag == 2)
													{
														if (this.ExistFlag == 1)
														{
															Entry3 = SOManager.CreateCustomEntity();
														}
														else
														{
															Entry3 = Entry;
														}
														Entry3.SetContacts(CList);

														try
														{
															Entry3.Fields[qb_s_SalesTax, true] = Convert.ToDecimal(0);
															Entry3.Fields[qb_s_BalanceRemaining, true] = Convert.ToDecimal(Balance);

															// A date field is written only when QuickBooks
															// supplied a value; otherwise, on a reused entry,
															// the stored date stays as it was.
															if (timemodified != Convert.ToDateTime(StringResources.StringTable.GetLookupString(64630)))
                                                                    Entry3.Fields[qb_s_DateModified, true] = timemodified;
															if (date != Convert.ToDateTime(StringResources.StringTable.GetLookupString(64630)))
                                                               Entry3.Fields[qb_s_Date, true] = date;
															Entry3.Fields[qb_s_Type, true] = Type1;
															Entry3.Fields[qb_s_Number, true] = RefNum;
															Entry3.Fields[qb_s_Amount, true] = Convert.ToDecimal(TC);
															Entry3.Fields[qb_s_Terms, true] = Terms;
															Entry3.Fields[qb_s_ShipVia, true] = ShipVia;
															Entry3.Fields[qb_s_Rep, true] = Rep;
															Entry3.Fields[qb_s_PO, true] = PONum;
															Entry3.Fields[qb_s_Class, true] = QBClass;
															// InvoiceID stores the payment's transaction ID, the
															// same value passed to CheckExistingEntrySolo.
															Entry3.Fields[qb_s_InvoiceID, true] = invoice.TxnID.GetValue();
															Entry3.Fields[qb_d_ItemDesc, true] = ItemDesc;
															Entry3.Fields[qb_d_ItemNum, true] = ItemNum;
															Entry3.Fields[qb_d_Qty, true] = Qty;
															Entry3.Fields[qb_d_Price, true] = Price;
															Entry3.Fields[qb_d_Amount, true] = Amt;
															Entry3.Fields[UnitOfMeasureField, true] = UM;
															Entry3.Fields[qb_s_CustomerName, true] = CName;
															try
															{
                                                                // The memo is read again here; if that fails, the
                                                                // memo field is left as it is and the save below
                                                                // still happens.
                                                                Entry3.Fields[qb_Memo, true] = invoice.Memo.GetValue();
															}
															catch
															{
															}
															// Update runs only if every field assignment above
															// succeeded; an exception in any of them skips the
															// save for this payment without an error reaching
															// the caller.
															Entry3.Update();
														}
														catch { }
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

/*
 * Copies QuickBooks sales orders into Act! custom sub-entities linked to the matching contacts.
 * One qbXML request text is sent on the caller's session, and its responses are read page by page
 * while QuickBooks reports remaining items. For each order, the Act! contacts are found by the
 * stored QuickBooks internal ID, optionally through a parent or job fallback. Header values and
 * the line-item columns are then gathered as newline-separated texts. CheckExistingEntrySolo and
 * the shared ExistFlag decide whether the entry is created, rewritten or only relinked, and
 * failures at every level are swallowed, so a bad order is skipped silently.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Lookups;
using Act.Shared.Collections;
using Act.Framework.Contacts;
using Act.Framework.MutableEntities;
using Act.Framework.CustomEntities;
using StringResources;

namespace QBImportTable
{
    /// <summary>
    /// The sales orders of the import window into the QuickBooks table, in the same way as
    /// SoloEstimate brings the estimates (Import.Estimates); the request is built from the look-ups of the
    /// plug-in's own sales-order query (QBCore.SoloSalesOrder).
    /// </summary>
    public partial class Import : Form
    {
        /// <summary>
        /// sessionManager is used as passed: this method opens and ends no session. SOManager
        /// creates the new sub-entities, and Date1 and Date2 go into the request text unchanged.
        /// </summary>
        public void SoloSalesOrder(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, QBSessionManager sessionManager)
        {
			// The outermost catch swallows every failure, so the method returns without a message
			// and the status label keeps its last text.
			try {
			lbl_status.Text = "Importing sales orders...";
	        // DoEvents lets the label repaint before the blocking QuickBooks call.
	        Application.DoEvents();
	        IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
	        requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
	        IMsgSetResponse responseMsgSet;
			// The request text is made of string-table pieces with Date1 and Date2 placed between
			// them as given, with no escaping or formatting here.
			string qbVers = StringTable.GetString(66876);
			string qbEnd = StringTable.GetString(64234) + StringTable.GetString(67136);
			string qbRequestXML = qbVers + Date1 + Date2 + qbEnd;
			// The text is sent as qbXML, so the attributes set on requestMsgSet above do not shape
			// this request.
			responseMsgSet = sessionManager.DoRequestsFromXMLString(qbRequestXML);

	        IResponseList responseList = responseMsgSet.ResponseList;
			// list1 is true only for the first pass of the while loop, so the first response is
			// processed without sending the request again.
			bool list1 = true;

			int CreatedCounter = 0;

			try
			{
	        // The bound reads responseList.Count on each pass, and responseList can be replaced
	        // inside the while loop.
	        for (int i = 0; i < responseList.Count; i++)
	        {
				try
				{
	        	IResponse response = responseList.GetAt(i);

				if (response.Detail != null)
				{
					// The response type is read once here and is also used for the responses
					// fetched in later passes.
					int responseTypeGetValue = response.Type.GetValue();
					string iteratorID = response.iteratorID;

					// The loop runs once, then runs again while the current response reports a
					// remaining count above zero.
					while (list1 || (response.iteratorRemainingCount > 0))
					{
						if (!list1)
						{
							// On later passes, the same request text is rebuilt and sent again,
							// and the first response of the new list replaces response.
							qbVers = StringTable.GetString(66876);
							qbEnd = StringTable.GetString(64234) + StringTable.GetString(67136);
							qbRequestXML = qbVers + Date1 + Date2 + qbEnd;
							responseMsgSet = sessionManager.DoRequestsFromXMLString(qbRequestXML);
							responseList = responseMsgSet.ResponseList;
							response = responseList.GetAt(0);
						}
						if (list1) list1 = false;

						// The count shown is the current response's remaining count; for example,
						// it shows 0 on the last page.
						lbl_status.Text = "Importing sales orders, remaining: " + response.iteratorRemainingCount.ToString();
						Application.DoEvents();

						// Responses of any other type go through the loop without writing
						// anything.
						if (responseTypeGetValue == (int)ENResponseType.rtSalesOrderQueryRs)
		                {
		                    ISalesOrderRetList InvoiceRetList = (ISalesOrderRetList)response.Detail;

		                    for (int j = 0; j <= InvoiceRetList.Count - 1; j++)
		                    {
								Application.DoEvents();
		                        // Each order has its own try, so an order that fails is skipped
		                        // and the next one is processed.
		                        try
		                        {
		                            ISalesOrderRet InvoiceRet = InvoiceRetList.GetAt(j);
									#region AssignVariables
									// All three dates start at a fixed date from the string table,
									// which marks "not read". The writes further down skip a date
									// field that still equals it.
									DateTime EditDate = Convert.ToDateTime(StringTable.Decode(64630));
									DateTime TxnDate = Convert.ToDateTime(StringTable.Decode(64630));
									DateTime DueDate = Convert.ToDateTime(StringTable.Decode(64630));
									try { EditDate = InvoiceRet.TimeModified.GetValue(); } catch { }
									try { TxnDate = InvoiceRet.TxnDate.GetValue(); } catch { }
									try { DueDate = InvoiceRet.DueDate.GetValue(); } catch { }
									string CustomerID = "";
									ContactList qbContact = null;

									// With vendor rollup, the customer's parent contacts are also
									// looked up, with a job fallback when nothing matches
									// directly.
									if (QBCore.pref_VendorRollup)
									{
										string ParentID = "";
										try
										{
											// An order whose customer ListID cannot be read is
											// skipped; continue moves to the next order.
											try { CustomerID = InvoiceRet.CustomerRef.ListID.GetValue(); } catch { if (DebugTime) { }; continue; }
											CriteriaColumn crit_qbValue = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.QB_ParentQBID);

											CriteriaColumn crit_QBID;
											crit_QBID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
											// Matches contacts whose fd_QBInternalID field equals
											// the order's customer ListID.
											Criteria[] criteriaArray = { new Criteria(LogicalOperator.And, 0, 0, crit_QBID, OperatorEnum.EqualTo, CustomerID) };
											ContactLookup qbLookup;
											qbLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteriaArray, true, true);
											qbContact = qbLookup.GetContacts(null);
											if (qbContact.Count != 0)
											{
												// When the first match's QB_RecordType cannot be
												// read, UpdateQBIDType is called with the customer
												// ID and the matches, and its errors are ignored.
												try { string test = QBCore.QB_RecordType.GetValue(qbContact[0]).ToString(); }
												catch
												{
													try {UpdateQBIDType(CustomerID,qbContact);} catch { };
												}
												try { ParentID = QBCore.QB_ParentQBID.GetValue(qbContact[0]).ToString(); } catch { }
											}
											// When a parent ID was found, the lookup is repeated
											// with criteria on both the customer ID and the parent
											// ID, and its result replaces qbContact.
											if (ParentID != "")
											{
												criteriaArray = new Criteria[] { new Criteria(LogicalOperator.Or, 0, 0, crit_QBID, OperatorEnum.EqualTo, CustomerID), new Criteria(LogicalOperator.And, 0, 0, crit_QBID, OperatorEnum.EqualTo, ParentID) };
												qbLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteriaArray, true, true);
												qbContact = qbLookup.GetContacts(null);
											}
											// With no contact, the fallback depends on
											// pref_MultiLevelJobs. When it is on,
											// QBListBrokenChild is used; otherwise the QuickBooks
											// name from QBCustomerLookupByID is looked up in Act!.
											// An empty result or an exception skips the order.
											if (qbContact.Count == 0)
											{
												try
												{
													if (QBCore.pref_MultiLevelJobs)
													    qbContact = QBListBrokenChild(CustomerID);
													else
												    {
												    	string jobName = "";
				        								jobName = QBCustomerLookupByID(CustomerID);
														qbContact = ActCustomerLookupByID(jobName);
												    }
													if (qbContact.Count == 0)
														continue;
												}
												catch
												{
													//no sub account found
													continue;
												}
											}
										}
										catch { }
									}
									else
                                    {
                                    	// Without rollup, only a direct match on the internal ID
                                    	// counts, and an order with no matching contact is
                                    	// skipped.
                                    	try { CustomerID = InvoiceRet.CustomerRef.ListID.GetValue(); } catch { if (DebugTime) { }; continue; }
				        				CriteriaColumn crit_QBID = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
										Criteria[] criteriaArray = { new Criteria(LogicalOperator.And, 0, 0, crit_QBID, OperatorEnum.EqualTo, CustomerID) };
										ContactLookup qbLookup;
										qbLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(criteriaArray, true, true);
										qbContact = qbLookup.GetContacts(null);
										if (qbContact.Count == 0)
											continue;
                                    }

									// The QuickBooks type text is mapped through three
									// string-table pairs, and any other value is kept as it is.
									string Type = InvoiceRet.Type.GetValue().ToString();
									if (Type == StringTable.Decode(64650)) Type = StringTable.Decode(28754);
									else if (Type == StringTable.Decode(64660)) Type = StringTable.Decode(42754);
									else if (Type == StringTable.Decode(65814)) Type = StringTable.Decode(40844);

									string Number = "";
									try { Number = InvoiceRet.RefNumber.GetValue(); } catch { }

									double Amount = 0;
									// Amount is the subtotal plus the sales tax, for example 100
									// plus 8 gives 108. When either read throws, the subtotal
									// alone is used.
									try { Amount = InvoiceRet.Subtotal.GetValue() + InvoiceRet.SalesTaxTotal.GetValue(); } catch { Amount = InvoiceRet.Subtotal.GetValue(); }
									string Customer = "";
									try { Customer = InvoiceRet.CustomerRef.FullName.GetValue(); } catch { }

									double Balance = 0;
									// Balance stays 0, so CheckExistingEntrySolo gets "0" and
									// BalanceRemaining is written as 0.
									try { Balance = 0; } catch { Balance = 0; }
									// Terms, Rep, PO, Class and Memo fall back to the same
									// string-table text when QuickBooks has no value.
									string Terms = StringTable.Decode(1034);
									try { Terms = InvoiceRet.TermsRef.FullName.GetValue(); } catch { Terms = StringTable.Decode(1034); }
									bool Status = false;
									try { Status = InvoiceRet.IsActive.GetValue(); } catch { }
									string Rep = StringTable.Decode(1034);
									try { Rep = InvoiceRet.SalesRepRef.FullName.GetValue(); } catch { Rep = StringTable.Decode(1034); }
									string PO = StringTable.Decode(1034);
									try { PO = InvoiceRet.PONumber.GetValue(); } catch { PO = StringTable.Decode(1034); }
									string Class = StringTable.Decode(1034);
									try { Class = InvoiceRet.ClassRef.FullName.GetValue(); } catch { Class = StringTable.Decode(1034); }
									string Memo = StringTable.Decode(1034);
									try { Memo = InvoiceRet.Memo.GetValue(); } catch { Memo = StringTable.Decode(1034); }
									// Each line-item column starts from the same string-table text
									// and gains lines per order line, so row n of every column
									// describes the same item.
									string ItemDesc = StringTable.Decode(64670);
									string ItemNum = StringTable.Decode(64670);
									string Qty = StringTable.Decode(64670);
									string ItemPrice = StringTable.Decode(64670);
									string ItemAmount = StringTable.Decode(64670);
									string UM = StringTable.Decode(64670);
									string Custom1 = StringTable.Decode(64670);
									string Custom2 = StringTable.Decode(64670);
									string Custom3 = StringTable.Decode(64670);
									string Custom4 = StringTable.Decode(64670);
									string Custom5 = StringTable.Decode(64670);

									// With no line list, every column keeps only its starting
									// text.
									IORSalesOrderLineRetList obj = InvoiceRet.ORSalesOrderLineRetList;

									if (obj != null)
									{
										for (int l = 0; l <= obj.Count - 1; l++)
										{
											// Each entry holds either a plain line, read below as
											// InvoiceLineRet, or a group whose sub-lines are read
											// first.
											ISalesOrderLineRet InvoiceLineRet = obj.GetAt(l).SalesOrderLineRet;
											{
												string s_ItemDesc = StringTable.Decode(64670);
												double s_Qty = 0;
												string s_ItemNum = StringTable.Decode(64670);
												double s_Amount = 0;
												double s_ItemPrice = 0;
												string s_UM = StringTable.Decode(64670);

												// When the entry has no group or it cannot be read,
												// the catch moves on to the plain-line handling;
												// otherwise each sub-line is added like a plain
												// line.
												try
												{
													ISalesOrderLineRetList salesOrderList = obj.GetAt(l).SalesOrderLineGroupRet.SalesOrderLineRetList;
													for (int g = 0; g < salesOrderList.Count; g++)
													{
														ISalesOrderLineRet salesOrderGroup = salesOrderList.GetAt(g);
														#region Custom Fields
														try
														{
															// cs1 to cs5 record whether a DataExt with that
															// custom name was found on this line. A name that is
															// not found adds one placeholder line, and a DataExt
															// that fails to read adds a placeholder line in the
															// catch for each column. For example, one DataExt
															// named Custom1Name gives Custom1 its value and
															// Custom2 to Custom5 a placeholder each.
															bool cs1 = false, cs2 = false, cs3 = false, cs4 = false, cs5 = false;
															try
															{
																for (int iDataExt = 0; iDataExt < salesOrderGroup.DataExtRetList.Count; iDataExt++)
																{
																	try
																	{
																		try {
																			if (salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom1Name)
						    												{
						    													Custom1 = Custom1 + salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
						    													cs1 = true;
						    												}
						    											}
						    											catch
						    											{
						    												Custom1 = Custom1 + StringTable.Decode(64670) + Environment.NewLine;
						    											}
																		try {
																			if (salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom2Name)
						    												{
						    													Custom2 = Custom2 + salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
						    													cs2 = true;
						    												}
						    											}
						    											catch
						    											{
						    												Custom2 = Custom2 + StringTable.Decode(64670) + Environment.NewLine;
						    											}
																		try {
																			if (salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom3Name)
						    												{
						    													Custom3 = Custom3 + salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
						    													cs3 = true;
						    												}
						    											}
						    											catch
						    											{
						    												Custom3 = Custom3 + StringTable.Decode(64670) + Environment.NewLine;
						    											}
																		try {
																			if (salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom4Name)
						    												{
						    													Custom4 = Custom4 + salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
						    													cs4 = true;
						    												}
						    											}
						    											catch
						    											{
						    												Custom4 = Custom4 + StringTable.Decode(64670) + Environment.NewLine;
						    											}
																		try {
																			if (salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom5Name)
						    												{
						    													Custom5 = Custom5 + salesOrderGroup.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
						    													cs5 = true;
						    												}
						    											}
						    											catch
						    											{
						    												Custom5 = Custom5 + StringTable.Decode(64670) + Environment.NewLine;
						    											}
																	}
																	catch { }
																}
															}
															catch { }
															if (!cs1) Custom1 = Custom1 + StringTable.Decode(64670) + Environment.NewLine;
															if (!cs2) Custom2 = Custom2 + StringTable.Decode(64670) + Environment.NewLine;
															if (!cs3) Custom3 = Custom3 + StringTable.Decode(64670) + Environment.NewLine;
															if (!cs4) Custom4 = Custom4 + StringTable.Decode(64670) + Environment.NewLine;
															if (!cs5) Custom5 = Custom5 + StringTable.Decode(64670) + Environment.NewLine;
														}
														catch { }
														#endregion
														#region Non-Custom Fields
														// Each column gains either the value and a newline
														// or just a newline, so a sub-line adds one row to
														// each of these six columns; for example, a missing
														// unit of measure leaves an empty row in UM.
														try { s_ItemDesc = salesOrderGroup.Desc.GetValue(); ItemDesc = ItemDesc + s_ItemDesc + Environment.NewLine; } catch { ItemDesc += Environment.NewLine; }
														try { s_ItemNum = salesOrderGroup.ItemRef.FullName.GetValue(); ItemNum = ItemNum + s_ItemNum + Environment.NewLine; } catch { ItemNum += Environment.NewLine; }
														try { s_Qty = salesOrderGroup.Quantity.GetValue(); Qty = Qty + s_Qty.ToString() + Environment.NewLine; } catch { Qty += Environment.NewLine; }
														try { s_Amount = salesOrderGroup.Amount.GetValue(); ItemAmount = ItemAmount + s_Amount.ToString() + Environment.NewLine; } catch { ItemAmount += Environment.NewLine; }
														try { s_ItemPrice = salesOrderGroup.ORRate.Rate.GetValue(); ItemPrice = ItemPrice + s_ItemPrice.ToString() + Environment.NewLine; } catch { ItemPrice += Environment.NewLine; }
														try { s_UM = salesOrderGroup.UnitOfMeasure.GetValue(); UM = UM + s_UM + Environment.NewLine; } catch { UM += Environment.NewLine; }
														#endregion
													}
												}
												catch { }

												#region Custom Fields
												try
												{
													// Same custom-field rule as for group sub-lines,
													// applied to the plain line.
													bool cs1 = false, cs2 = false, cs3 = false, cs4 = false, cs5 = false;
													try
													{
														for (int iDataExt = 0; iDataExt < InvoiceLineRet.DataExtRetList.Count; iDataExt++)
														{
															try
															{
																try {
																	if (InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom1Name)
				    												{
				    													Custom1 = Custom1 + InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
				    													cs1 = true;
				    												}
				    											}
				    											catch
				    											{
				    												Custom1 = Custom1 + StringTable.Decode(64670) + Environment.NewLine;
				    											}
																try {
																	if (InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom2Name)
				    												{
				    													Custom2 = Custom2 + InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
				    													cs2 = true;
				    												}
				    											}
				    											catch
				    											{
				    												Custom2 = Custom2 + StringTable.Decode(64670) + Environment.NewLine;
				    											}
																try {
																	if (InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom3Name)
				    												{
				    													Custom3 = Custom3 + InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
				    													cs3 = true;
				    												}
				    											}
				    											catch
				    											{
				    												Custom3 = Custom3 + StringTable.Decode(64670) + Environment.NewLine;
				    											}
																try {
																	if (InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom4Name)
				    												{
				    													Custom4 = Custom4 + InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
				    													cs4 = true;
				    												}
				    											}
				    											catch
				    											{
				    												Custom4 = Custom4 + StringTable.Decode(64670) + Environment.NewLine;
				    											}
																try {
																	if (InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtName.GetValue() == QBCore.Custom5Name)
				    												{
				    													Custom5 = Custom5 + InvoiceLineRet.DataExtRetList.GetAt(iDataExt).DataExtValue.GetValue() + Environment.NewLine;
				    													cs5 = true;
				    												}
				    											}
				    											catch
				    											{
				    												Custom5 = Custom5 + StringTable.Decode(64670) + Environment.NewLine;
				    											}
															}
															catch { }
														}
													}
													catch { }
													if (!cs1) Custom1 = Custom1 + StringTable.Decode(64670) + Environment.NewLine;
													if (!cs2) Custom2 = Custom2 + StringTable.Decode(64670) + Environment.NewLine;
													if (!cs3) Custom3 = Custom3 + StringTable.Decode(64670) + Environment.NewLine;
													if (!cs4) Custom4 = Custom4 + StringTable.Decode(64670) + Environment.NewLine;
													if (!cs5) Custom5 = Custom5 + StringTable.Decode(64670) + Environment.NewLine;
												}
												catch { }
												#endregion
												#region Non-Custom Fields
												// When InvoiceLineRet cannot be read, as for a group
												// entry, each catch still appends a newline, so
												// these columns gain an empty row.
												try { s_ItemDesc = InvoiceLineRet.Desc.GetValue(); ItemDesc = ItemDesc + s_ItemDesc + Environment.NewLine; } catch { ItemDesc = ItemDesc + Environment.NewLine; }
												try { s_ItemNum = InvoiceLineRet.ItemRef.FullName.GetValue(); ItemNum = ItemNum + s_ItemNum + Environment.NewLine; } catch { ItemNum = ItemNum + Environment.NewLine; }
												try { s_Qty = InvoiceLineRet.Quantity.GetValue(); Qty = Qty + s_Qty.ToString() + Environment.NewLine; } catch { Qty = Qty + Environment.NewLine; }
												try { s_Amount = InvoiceLineRet.Amount.GetValue(); ItemAmount = ItemAmount + s_Amount.ToString() + Environment.NewLine; } catch { ItemAmount = ItemAmount + Environment.NewLine; }
												try { s_ItemPrice = InvoiceLineRet.ORRate.Rate.GetValue(); ItemPrice = ItemPrice + s_ItemPrice.ToString() + Environment.NewLine; } catch { ItemPrice = ItemPrice + Environment.NewLine; }
												try { s_UM = InvoiceLineRet.UnitOfMeasure.GetValue(); UM = UM + s_UM + Environment.NewLine; } catch { UM = UM + Environment.NewLine; }
												#endregion
											}
										}
									}
									#endregion
									#region CheckFlag
									// ExistFlag is reset so that a value from the previous order
									// is not reused. It is read after CheckExistingEntrySolo, and
									// any value other than 1, 2 or 3 writes nothing.
									ExistFlag = -1;
									try
									{

										// The order's TxnID is passed here and is also written to
										// qb_s_InvoiceID below.
										CustomSubEntity qbSO = CheckExistingEntrySolo(Convert.ToString(Balance), EditDate, InvoiceRet.TxnID.GetValue(), qbContact, SOManager);
										// For 3 the entry is kept, and its contacts are reset and
										// saved only when their count differs from qbContact's.
										if (ExistFlag == 3)
										{
											try
											{
												ContactList ctError = qbSO.GetContacts(null);
												if(!(qbContact.Count==ctError.Count))
												{
	                                                qbSO.SetContacts(qbContact);
	                                                qbSO.Update();
												}
											}
											catch
											{
											}
										}
										else if (ExistFlag == 1 || ExistFlag == 2)
										{
											CustomSubEntity qbData;
											// For 1 a new entity is created from SOManager; for 2
											// the found entry is rewritten.
											if (ExistFlag == 1)
												qbData = SOManager.CreateCustomEntity();
											else
												qbData = qbSO;


											// Contacts are set before the fields, so even a
											// rewritten entry links to the current matches.
											qbData.SetContacts(qbContact);
											try
											{
											try { qbData.Fields[QBCore.qb_s_SalesTax, true] = Convert.ToDecimal(InvoiceRet.SalesTaxTotal.GetValue()); } catch { }
											qbData.Fields[QBCore.qb_s_BalanceRemaining, true] = Convert.ToDecimal(Balance);
											// Each date is written only when it was read from
											// QuickBooks, that is, when it no longer equals the
											// marker date.
											if (DueDate != Convert.ToDateTime(StringTable.Decode(64630))) qbData.Fields[QBCore.qb_s_DueDate, true] = DueDate;
											if (EditDate != Convert.ToDateTime(StringTable.Decode(64630))) qbData.Fields[QBCore.qb_s_DateModified, true] = EditDate;
											if (TxnDate != Convert.ToDateTime(StringTable.Decode(64630))) qbData.Fields[QBCore.qb_s_Date, true] = TxnDate;
											qbData.Fields[QBCore.qb_s_Type, true] = Type;
											qbData.Fields[QBCore.qb_s_Number, true] = Number;
											qbData.Fields[QBCore.qb_s_Amount, true] = Convert.ToDecimal(Amount);
											qbData.Fields[QBCore.qb_s_Terms, true] = Terms;
											// ShipVia is always the fixed string-table text,
											// because the sales order's value is not read.
											qbData.Fields[QBCore.qb_s_ShipVia, true] = StringTable.Decode(1034);
											qbData.Fields[QBCore.qb_s_Rep, true] = Rep;
											qbData.Fields[QBCore.qb_s_PO, true] = PO;
											qbData.Fields[QBCore.qb_s_Class, true] = Class;
											qbData.Fields[QBCore.qb_s_InvoiceID, true] = InvoiceRet.TxnID.GetValue();
											qbData.Fields[QBCore.qb_d_ItemDesc, true] = ItemDesc;
                        					qbData.Fields[QBCore.qb_d_ItemNum, true] = ItemNum;
                        					qbData.Fields[QBCore.qb_d_Qty, true] = Qty;
                        					qbData.Fields[QBCore.qb_d_Price, true] = ItemPrice;
                        					qbData.Fields[QBCore.qb_d_Amount, true] = ItemAmount;
											qbData.Fields[QBCore.UnitOfMeasureField, true] = UM;
											qbData.Fields[QBCore.qb_s_CustomerName, true] = Customer;
											// The custom columns have their own try, so a failure
											// there does not stop the remaining fields or the
											// Update.
											try
											{
                        						qbData.Fields[QBCore.qb_d_Custom1, true] = Custom1;
                        						qbData.Fields[QBCore.qb_d_Custom2, true] = Custom2;
                        						qbData.Fields[QBCore.qb_d_Custom3, true] = Custom3;
                        						qbData.Fields[QBCore.qb_d_Custom4, true] = Custom4;
                        						qbData.Fields[QBCore.qb_d_Custom5, true] = Custom5;
											} catch { }
											try
				    						{
					    						// Active status is stored as one of two string-table
					    						// texts.
					    						if (Status) qbData.Fields[QBCore.qb_d_isActive, true] = StringTable.Decode(63318);
					    						else		qbData.Fields[QBCore.qb_d_isActive, true] = StringTable.Decode(65824);
				    						} catch { }
											try { qbData.Fields[QBCore.qb_Memo, true] = InvoiceRet.Memo.GetValue(); } catch { }

											// The bill address is written only when a city was
											// read. Addr1 to Addr3 go on separate lines, then
											// city, state and postal code on one line joined by
											// string-table separators, then the country.
											try
		        							{
		        								string BillAddress1 = "";
								                try { BillAddress1 = InvoiceRet.BillAddress.Addr1.GetValue(); } catch { }
								                string BillAddress2 = "";
								                try { BillAddress2 = InvoiceRet.BillAddress.Addr2.GetValue(); } catch { }
								                string BillAddress3 = "";
								                try { BillAddress3 = InvoiceRet.BillAddress.Addr3.GetValue(); } catch { }
								                string BillAddress4 = "";
								                try { BillAddress4 = InvoiceRet.BillAddress.Addr4.GetValue(); } catch { }
								                string BillCity = "";
								                try { BillCity = InvoiceRet.BillAddress.City.GetValue(); } catch { }
								                string BillState = "";
								                try { BillState = InvoiceRet.BillAddress.State.GetValue(); } catch { }
								                string BillPostalCode = "";
								                try { BillPostalCode = InvoiceRet.BillAddress.PostalCode.GetValue(); } catch { }
								                string BillCountry = "";
								                try { BillCountry = InvoiceRet.BillAddress.Country.GetValue(); } catch { }
												if (BillCity != "") qbData.Fields[QBCore.qb_d_Bill, true] = BillAddress1 + Environment.NewLine + BillAddress2 + Environment.NewLine + BillAddress3 + Environment.NewLine + BillCity + StringTable.Decode(56638) + BillState + StringTable.Decode(1034) + BillPostalCode + Environment.NewLine + BillCountry;
											} catch { }
											// The ship address follows the same rule and layout as
											// the bill address.
											try
		        							{
		        								string ShipAddress1 = "";
								                try { ShipAddress1 = InvoiceRet.ShipAddress.Addr1.GetValue(); } catch { }
								                string ShipAddress2 = "";
								                try { ShipAddress2 = InvoiceRet.ShipAddress.Addr2.GetValue(); } catch { }
								                string ShipAddress3 = "";
								                try { ShipAddress3 = InvoiceRet.ShipAddress.Addr3.GetValue(); } catch { }
								                string ShipAddress4 = "";
								                try { ShipAddress4 = InvoiceRet.ShipAddress.Addr4.GetValue(); } catch { }
								                string ShipCity = "";
								                try { ShipCity = InvoiceRet.ShipAddress.City.GetValue(); } catch { }
								                string ShipState = "";
								                try { ShipState = InvoiceRet.ShipAddress.State.GetValue(); } catch { }
								                string ShipPostalCode = "";
								                try { ShipPostalCode = InvoiceRet.ShipAddress.PostalCode.GetValue(); } catch { }
								                string ShipCountry = "";
								                try { ShipCountry = InvoiceRet.ShipAddress.Country.GetValue(); } catch { }
												if (ShipCity != "") qbData.Fields[QBCore.qb_d_Ship, true] = ShipAddress1 + Environment.NewLine + ShipAddress2 + Environment.NewLine + ShipAddress3 + Environment.NewLine + ShipCity + StringTable.Decode(56638) + ShipState + StringTable.Decode(1034) + ShipPostalCode + Environment.NewLine + ShipCountry;
											} catch { }
				        					// The counter goes up for each order that reaches
				        					// Update.
				        					CreatedCounter++;
				        					// Saves the entity; an exception anywhere in this
				        					// block skips the save for this order only.
				        					qbData.Update();
											}
											catch { }
										}
									}
									catch { }
									#endregion
								} catch{}
		                    }//End For J
		                }
					}//end while
				}//end if
				}
				catch { }
	        }//End For i
			}
			catch { }
			} catch {}
		}
    }
}

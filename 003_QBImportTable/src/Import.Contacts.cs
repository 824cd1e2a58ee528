/*
 * Copies customer and job records from an accounting company file, read through a QBXML session,
 * into matching contact records and, optionally, their linked company records. SoloContact sends
 * an iterator-based customer query, then keeps sending Continue requests until the iterator
 * reports nothing left. For each returned customer it finds every contact whose QB internal ID
 * field equals the customer's ListID. It then writes each mapped value only when the stored text
 * differs. All failures are caught and swallowed at several levels, so one bad field, contact or
 * customer is skipped without stopping the run. Status text and DoEvents calls keep the form
 * responsive during the long loop.
 */
using System;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;

using Keystroke.InteropQBFC8;

namespace QBImportTable
{
	public partial class Import : System.Windows.Forms.Form
	{
		/// <summary>
		/// Date1 and Date2 are pasted as raw text into the query XML between the request's opening
		/// tag and the closing ToModifiedDate tag. Callers must therefore pass XML fragments that
		/// together open the date filter elements and supply their values, not bare dates. The
		/// method returns nothing; its effect is the field writes on existing contacts and
		/// companies. It never creates a record.
		/// </summary>
		public void SoloContact(CustomSubEntityManager<CustomSubEntity> SOManager, string Date1, string Date2, QBSessionManager sessionManager)
		{
			// These descriptors stay null if the lookups below fail. Every later use of them sits
			// inside its own try block, so a missing field only skips that one write.
			ContactFieldDescriptor fd_Contact = null;
			ContactFieldDescriptor fd_Notes = null;
			CompanyFieldDescriptor fdC_Notes = null;
			ContactFieldDescriptor fd_Address2 = null;
			CompanyFieldDescriptor fdC_Address2 = null;

			// Each lookup has its own try, so a field that cannot be found does not stop the
			// lookups after it.
			try { fd_Contact = PrivaNia.FieldFinder.FindContactField("Contact"); }
			catch { }
			try { fd_Notes = PrivaNia.FieldFinder.FindContactField("Notes"); }
			catch { }
			try { fdC_Notes = PrivaNia.FieldFinder.CompFed("Notes"); }
			catch { }
			try { fd_Address2 = PrivaNia.FieldFinder.FindContactField("Address2"); }
			catch { }
			try { fdC_Address2 = PrivaNia.FieldFinder.CompFed("Address2"); }
			catch { }

			// Both outer try blocks have empty catches, so any failure in the session request or
			// the response walk ends the import silently with the status label left at its last
			// text.
			try
			{

				lbl_status.Text = "Writing to Action.....";
				try
				{

					// Lets the form repaint the status label before the blocking request to the
					// session below.
					System.Windows.Forms.Application.DoEvents();
					IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(sessionManager, 6);
					requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;

					IMsgSetResponse responseMsgSet;
					string query;
					string aa;
					// The first request opens an iterator with iterator="Start"; the iteratorID in
					// the response is what later Continue requests must echo back.
					aa = "" + QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\"><CustomerQueryRq  iterator=\"Start\"  iteratorID=\"12\" requestID=\"1\">";
					string tail = "</ToModifiedDate><ORCustomerListQuery></ORCustomerListQuery></CustomerQueryRq></QBXMLMsgsRq></QBXML>";
					// The tail closes ToModifiedDate, so Date1 + Date2 must end inside that
					// element for the XML to be well formed.
					query = aa + Date1 + Date2 + tail;

					// The XML string is sent as is; the onError attribute inside it governs this
					// request.
					responseMsgSet = ((IQBSessionManager)sessionManager).DoRequestsFromXMLString(query);

					IResponseList responses = responseMsgSet.ResponseList;

					// yyy marks the first pass of the while loop, which processes the response
					// already fetched by the Start request instead of sending a Continue.
					bool yyy = true;

					int startingC = 1;
					try
					{
						// responses is reassigned inside the while loop, so after paging it holds
						// the last Continue response list rather than the first one.
						for (int i = 0; i <= responses.Count - 1; i++)
						{
							try
							{

								IResponse response = responses.GetAt(i);
								// The iterator ID from the first response is kept and reused for
								// every Continue request in this loop.
								string iter = response.iteratorID;
								// The first pass always runs because yyy is true. Later passes run
								// while the previous response still reports records left. For
								// example, 250 remaining sends another Continue, and 0 ends the
								// loop after that page is written.
								while (yyy || response.iteratorRemainingCount > 0)
								{
									if (yyy == false)
									{
										startingC = startingC + 1;
										// A Continue request repeats the same date filter and
										// names the saved iterator, so the session returns the
										// next page of the same query.
										aa = "" + QBCore.QBXMLVersion + "<QBXML><QBXMLMsgsRq onError=\"stopOnError\"><CustomerQueryRq  iterator=\"Continue\"  iteratorID=\"" + iter + "\" requestID=\"1\">";
										tail = "</ToModifiedDate><ORCustomerListQuery></ORCustomerListQuery></CustomerQueryRq></QBXMLMsgsRq></QBXML>";
										query = aa + Date1 + Date2 + tail;

										responseMsgSet = ((IQBSessionManager)sessionManager).DoRequestsFromXMLString(query);
										responses = responseMsgSet.ResponseList;
										// Only the first response in each Continue reply is read,
										// since each request carries one CustomerQueryRq.
										response = responses.GetAt(0);
									}

									// Cleared after the first check, so every later pass takes the
									// Continue branch above.
									if (yyy == true)
										yyy = false;

									// Shows the remaining count reported with the current page,
									// before that page is written.
									lbl_status.Text = "Customer and Jobs Remaining: " + response.iteratorRemainingCount.ToString();

									System.Windows.Forms.Application.DoEvents();

									// A page with no Detail, for example an error or empty result,
									// is skipped, but the loop still checks its remaining count.
									if (response.Detail != null)
									{
										int responseType = response.Type.GetValue();
										// Only customer query responses are cast to a customer
										// list; any other response type is ignored.
										if (responseType == (int)ENResponseType.rtCustomerQueryRs)
										{
											ICustomerRetList customerItemRet = (ICustomerRetList)response.Detail;


											for (int j = 0; j <= customerItemRet.Count - 1; j++)
											{

												System.Windows.Forms.Application.DoEvents();
												// Per-customer try: a failure anywhere in one
												// customer, including the contact lookup, skips to
												// the next customer in the page.
												try
												{
													ICustomerRet customerLine = customerItemRet.GetAt(j);

													string Display = "";
													try { Display = customerLine.Name.GetValue(); } catch { }
													try { if (customerLine.ParentRef?.ListID?.GetValue() != "") { } }
													catch { }

													bool ab = true;
													double ac = 0;
													string ad = "";
													string ae = "";
													double af = 0;
													double ag = 0;
													string ah = "";
													string ai = "";
													string aj = "";
													string ak = "";
													string al = "";
													string am = "";
													string an = "";
													string ao = "";
													string ap = "";
													string shippingAddress = "";

													// The null-conditional reads give null for any
													// element the response omits. Those nulls are
													// compared and written as they are further down.
													ap = customerLine.Contact?.GetValue();
													an = customerLine.SalesTaxCodeRef?.FullName?.GetValue();
													ao = customerLine.ItemSalesTaxRef?.FullName?.GetValue();

													// al is the parent customer's ListID and is only set
													// for jobs; it is also written to the parent QB ID
													// fields.
													al = customerLine.ParentRef?.ListID?.GetValue();
													// ak marks a job ("1") against a top-level customer
													// ("0"). A null or empty parent ListID gives "0", and
													// any other value gives "1".
													if (!string.IsNullOrEmpty(al))
														ak = "1";
													else
														ak = "0";
													am = customerLine.Name?.GetValue();

													Display = customerLine.Name?.GetValue();


													// Numeric values missing from the response default
													// to 0, so an absent balance is written as 0.
													ac = customerLine.TotalBalance?.GetValue() ?? 0;

													ad = customerLine.SalesRepRef?.FullName?.GetValue();
													ae = customerLine.CustomerTypeRef?.FullName?.GetValue();
													af = customerLine.Balance?.GetValue() ?? 0;
													ag = customerLine.CreditLimit?.GetValue() ?? 0;
													ah = customerLine.TermsRef?.FullName?.GetValue();
													ai = customerLine.PriceLevelRef?.FullName?.GetValue();
													aj = customerLine.AccountNumber?.GetValue();

													bool alreadyFound = false;
													string deliveryMethod = "";
													string secSales = "";
													string sJobStatus = "";
													string sJobStart = "";
													string sJobEnd = "";
													string sJobProjEnd = "";
													string sJobDesc = "";
													string sJobType = "";

													// Enum and date values are turned into text here, so
													// all later change checks compare strings.
													deliveryMethod = customerLine.DeliveryMethod?.GetValue().ToString();
													secSales = customerLine.ResaleNumber?.GetValue();
													// The enum's ToString is prefixed to build a name
													// such as "QBENJobStatusType.jsAwarded". The checks
													// below then shorten that name.
													sJobStatus = customerLine.JobStatus == null ? null : "QBENJobStatusType." + customerLine.JobStatus.GetValue().ToString();
													sJobStart = customerLine.JobStartDate?.GetValue().ToShortDateString();
													sJobEnd = customerLine.JobEndDate?.GetValue().ToShortDateString();
													sJobProjEnd = customerLine.JobProjectedEndDate?.GetValue().ToShortDateString();
													sJobDesc = customerLine.JobDesc?.GetValue();
													sJobType = customerLine.JobTypeRef?.FullName?.GetValue();

													// Maps each of the six known status names to a short
													// label, for example "QBENJobStatusType.jsClosed"
													// becomes "Closed". Any other value keeps its
													// prefixed form, and a missing status stays null.
													if (sJobStatus == "QBENJobStatusType.jsAwarded")
													{
														sJobStatus = "Awarded";
													}
													if (sJobStatus == "QBENJobStatusType.jsClosed")
													{
														sJobStatus = "Closed";
													}
													if (sJobStatus == "QBENJobStatusType.jsInProgress")
													{
														sJobStatus = "InProgress";
													}
													if (sJobStatus == "QBENJobStatusType.jsNone")
													{
														sJobStatus = "None";
													}
													if (sJobStatus == "QBENJobStatusType.jsNotAwarded")
													{
														sJobStatus = "NotAwarded";
													}
													if (sJobStatus == "QBENJobStatusType.jsPending")
													{
														sJobStatus = "Pending";
													}


													// The notes text is kept raw here. The "&#x0D;" to
													// newline replacement is applied only when writing,
													// so the compare before each write uses the
													// unreplaced text.
													var varL = "";

													varL = customerLine.Notes?.GetValue();

													////////////SHIP TO CODE
													string az1 = "";
													string az2 = "";
													string az3 = "";
													string az4 = "";
													string az5 = "";

													// The five ship-to lines are read separately and
													// joined below.
													az1 = customerLine.ShipAddressBlock?.Addr1?.GetValue();
													az2 = customerLine.ShipAddressBlock?.Addr2?.GetValue();
													az3 = customerLine.ShipAddressBlock?.Addr3?.GetValue();
													az4 = customerLine.ShipAddressBlock?.Addr4?.GetValue();
													az5 = customerLine.ShipAddressBlock?.Addr5?.GetValue();

													// Lines are joined with newlines up to, but not
													// including, the first line that is an empty string.
													// For example, Addr1 "A", Addr2 "B" and Addr3 ""
													// give "A", a newline and "B". A null line is not
													// equal to "", so it counts as present and adds an
													// empty segment.
													if (az1 != "" && az2 != "" && az3 != "" && az4 != "" && az5 != "")
													{
														shippingAddress = az1 + Environment.NewLine + az2 + Environment.NewLine + az3 + Environment.NewLine + az4 + Environment.NewLine + az5;

													}
													else if (az1 != "" && az2 != "" && az3 != "" && az4 != "")
													{
														shippingAddress = az1 + Environment.NewLine + az2 + Environment.NewLine + az3 + Environment.NewLine + az4;

													}
													else if (az1 != "" && az2 != "" && az3 != "")
													{
														shippingAddress = az1 + Environment.NewLine + az2 + Environment.NewLine + az3;

													}
													else if (az1 != "" && az2 != "")
													{
														shippingAddress = az1 + Environment.NewLine + az2;

													}
													else if (az1 != "")
													{
														// If Addr1 is the empty string, no branch matches
														// and shippingAddress keeps its initial "".
														shippingAddress = az1;
													}

													////////////SHIP TO CODE end
													CriteriaColumn cc = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
													ContactList dd;

													// ListID is read without a null check, so a customer
													// lacking one throws and is skipped by the
													// per-customer catch.
													string qbcompanyid = customerLine.ListID.GetValue();
													// One EqualTo criterion on the internal ID column;
													// the result can hold several contacts that share
													// the same ListID.
													ContactLookup eez = actApplication.ActFramework.Lookups.LookupContactsReplace(new Criteria[] { new Criteria(LogicalOperator.None, 0, 0, cc, OperatorEnum.EqualTo, qbcompanyid) }, true, true);

													dd = eez.GetContacts(null);

													// No matching contact means nothing is written for
													// this customer; this method never adds contacts.
													if (dd.Count != 0)
													{
														try
														{
															// Every matching contact gets the same values, so
															// duplicates stay in step with each other.
															for (int i3 = 0; i3 < dd.Count; i3++)
															{
																// kk is reset for each contact, so a company found
																// for one contact never carries over to the next.
																Company kk = null;
																// Per-contact try: a failure here skips only this
																// contact's remaining writes and its closing Update.
																try
																{
																	dd[i3].Update();

																	try
																	{
																		try
																		{
																			// The contact's CompanyID is looked up as a
																			// one-element array. If that throws, for example on
																			// an empty result, kk stays null and all company
																			// writes are skipped.
																			Guid[] g = new Guid[1];
																			g[0] = dd[i3].CompanyID;
																			kk = actApplication.ActFramework.Companies.GetCompaniesByID(null, g)[0];
																		}
																		catch { }

																		// Company-level writes need a linked company. The
																		// contact-level writes further down run either way.
																		if (alreadyFound == false && kk != null)
																		{

																			// The company-link preference gates all company
																			// writes in this method, including the custom fields
																			// and the later company Updates.
																			if (QBCore.pref_CompanyLink == true)
																			{
																				// Stamps this customer's ListID on every contact of
																				// the linked company. The next run's lookup then
																				// finds all of them. For example, a company with
																				// three contacts where only one matched will have
																				// all three matched next time.
																				ContactList cl = kk.GetContacts(null);
																				for (int ii = 0; ii < cl.Count; ii++)
																				{
																					cl[ii].Update();
																					// The compare uses ?. so an empty internal ID on a
																					// contact compares as null and is written.
																					if (QBCore.fd_QBInternalID?.GetValue(cl[ii])?.ToString() != qbcompanyid)
																					{
																						QBCore.fd_QBInternalID.SetValue(cl[ii], qbcompanyid);
																					}
																					cl[ii].Update();
																				}


																				kk.Update();


																				// Company compares use ?. on the read value, so an
																				// empty company field compares as null. A write then
																				// happens only when the incoming value is non-null.
																				if (fdC_Notes.GetValue(kk)?.ToString() != varL)
																				{
																					// The "&#x0D;" sequence is replaced only when
																					// writing. Null notes become "" here, so the company
																					// write cannot throw.
																					fdC_Notes.SetValue(kk, (varL ?? "").Replace("&#x0D;", Environment.NewLine));
																				}
																				if (fdC_Address2.GetValue(kk)?.ToString() != varL)
																				{
																					// Company Address2 receives the joined ship-to block
																					// built above.
																					fdC_Address2.SetValue(kk, shippingAddress.Replace("&#x0D;", Environment.NewLine));
																				}
																				if (QBCore.fdC_ResaleNum.GetValue(kk)?.ToString() != secSales)
																				{
																					QBCore.fdC_ResaleNum.SetValue(kk, secSales);
																				}
																				if (QBCore.fdC_TaxCode.GetValue(kk)?.ToString() != an)
																				{
																					QBCore.fdC_TaxCode.SetValue(kk, an);
																				}
																				if (QBCore.fdC_TaxItem.GetValue(kk)?.ToString() != ao)
																				{
																					QBCore.fdC_TaxItem.SetValue(kk, ao);
																				}
																				// The shortened status label is what gets stored, so
																				// an enum value outside the six mapped ones is
																				// stored with its "QBENJobStatusType." prefix.
																				if (QBCore.fdC_JobStatus.GetValue(kk)?.ToString() != sJobStatus)
																				{
																					QBCore.fdC_JobStatus.SetValue(kk, sJobStatus);
																				}
																				if (QBCore.fdC_JobStartDate.GetValue(kk)?.ToString() != sJobStart)
																				{
																					// Convert.ToDateTime of a null string gives
																					// DateTime.MinValue, so a job with no start date is
																					// written as null instead. The same applies to
																					// both end dates.
																					QBCore.fdC_JobStartDate.SetValue(kk, sJobStart == null ? (object)null : Convert.ToDateTime(sJobStart));
																				}
																				if (QBCore.fdC_JobProjectedEndDate.GetValue(kk)?.ToString() != sJobProjEnd)
																				{
																					QBCore.fdC_JobProjectedEndDate.SetValue(kk, sJobProjEnd == null ? (object)null : Convert.ToDateTime(sJobProjEnd));
																				}
																				if (QBCore.fdC_JobEndDate.GetValue(kk)?.ToString() != sJobEnd)
																				{
																					QBCore.fdC_JobEndDate.SetValue(kk, sJobEnd == null ? (object)null : Convert.ToDateTime(sJobEnd));
																				}
																				if (QBCore.fdC_JobDesc.GetValue(kk)?.ToString() != sJobDesc)
																				{
																					QBCore.fdC_JobDesc.SetValue(kk, sJobDesc);
																				}
																				if (QBCore.fdC_JobType.GetValue(kk)?.ToString() != sJobType)
																				{
																					QBCore.fdC_JobType.SetValue(kk, sJobType);
																				}
																				// Record type holds "1" for a job and "0" for a
																				// top-level customer, as set above.
																				if (QBCore.QBC_RecordType.GetValue(kk)?.ToString() != ak)
																				{
																					QBCore.QBC_RecordType.SetValue(kk, ak);
																				}
																				if (QBCore.QBC_CustomerName.GetValue(kk)?.ToString() != am)
																				{
																					QBCore.QBC_CustomerName.SetValue(kk, am);
																				}
																				if (QBCore.QBC_ParentQBID.GetValue(kk)?.ToString() != al)
																				{
																					QBCore.QBC_ParentQBID.SetValue(kk, al);
																				}
																				if (QBCore.fdC_QBAccount.GetValue(kk)?.ToString() != aj)
																				{
																					QBCore.fdC_QBAccount.SetValue(kk, aj);
																				}
																				if (QBCore.fdC_PriceLevel.GetValue(kk)?.ToString() != ai)
																				{
																					QBCore.fdC_PriceLevel.SetValue(kk, ai);
																				}
																				if (QBCore.fdC_Rep.GetValue(kk)?.ToString() != ad)
																				{
																					QBCore.fdC_Rep.SetValue(kk, ad);
																				}
																				if (QBCore.QBC_Type.GetValue(kk)?.ToString() != ae)
																					QBCore.QBC_Type.SetValue(kk, ae);
																				if (Convert.ToDouble(QBCore.fdC_TotalBalance.GetValue(kk)?.ToString()) != ac)
																				{
																					QBCore.fdC_TotalBalance.SetValue(kk, Convert.ToDecimal(ac));
																				}
																				if (Convert.ToDouble(QBCore.fdC_CreditLimit.GetValue(kk)?.ToString()) != ag)
																				{
																					QBCore.fdC_CreditLimit.SetValue(kk, Convert.ToDecimal(ag));
																				}
																				if (QBCore.fdC_Terms.GetValue(kk)?.ToString() != ah)
																				{
																					QBCore.fdC_Terms.SetValue(kk, ah);
																				}

																				// This company Update follows all the standard
																				// company writes for this contact.
																				kk.Update();
																			}

																		}
																		try
																		{
																			// Runs for every matched contact when the preference
																			// is on, even when the block above wrote nothing.
																			if (QBCore.pref_CompanyLink == true)
																			{
																				if (kk != null)
																					kk.Update();
																			}
																		}
																		catch { }

																		// Walks the customer's data extension entries, the
																		// custom fields, by index.
																		int i11 = 0;

																		// Comparing against a null Count gives false, so a
																		// customer with no extension list skips the loop
																		// entirely.
																		while (i11 < customerLine.DataExtRetList?.Count)
																		{
																			try
																			{
																				// Ten blocks follow, each checking whether this
																				// entry's name equals one configured custom field
																				// name, FCustom1 to FCustom10. Each block writes the
																				// value to the mapped contact field and, when
																				// linked, to the mapped company field.
																				try
																				{
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom1)
																					{
																						try
																						{
																							// The read is not null-safe, so an empty contact
																							// field throws here and the catch below writes the
																							// value unconditionally.
																							if (QBCore.MapFD_Custom1.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								// SetValue and SetCValue take the configured field
																								// type, which is shared by the contact and company
																								// mappings of the same custom slot.
																								SetValue(QBCore.MapFD_Custom1, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										// The company copy is written only when the contact
																										// value differed or could not be read; the company's
																										// own current value is never checked.
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom1, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							// Fallback when the read or compare above failed:
																							// write the value without comparing.
																							try
																							{
																								SetValue(QBCore.MapFD_Custom1, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom1, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom1_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Same pattern for the second custom slot. An entry
																					// whose name matches more than one configured slot
																					// is written to each of them.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom2)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom2.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom2, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom2, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom2, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom2, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom2_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Third custom slot, same compare-then-write and
																					// fallback as above.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom3)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom3.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom3, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom3, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom3, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom3, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom3_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Fourth custom slot.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom4)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom4.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom4, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom4, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom4, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom4, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom4_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Fifth custom slot.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom5)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom5.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom5, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom5, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom5, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom5, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom5_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Sixth custom slot.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom6)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom6.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom6, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom6, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom6, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom6, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom6_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Seventh custom slot.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom7)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom7.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom7, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom7, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom7, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom7, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom7_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Eighth custom slot.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom8)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom8.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom8, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom8, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom8, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom8, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom8_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Ninth custom slot.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom9)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom9.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom9, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom9, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom9, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom9, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom9_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																				try
																				{

																					// Tenth custom slot. An entry whose name matches no
																					// configured slot is ignored.
																					if (customerLine.DataExtRetList.GetAt(i11).DataExtName.GetValue() == QBCore.FCustom10)
																					{
																						try
																						{
																							if (QBCore.MapFD_Custom10.GetValue(dd[i3]).ToString() != customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue())
																							{
																								SetValue(QBCore.MapFD_Custom10, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom10, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
																									}
																								}
																								catch { }
																							}
																						}
																						catch
																						{
																							try
																							{
																								SetValue(QBCore.MapFD_Custom10, dd[i3], customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
																								try
																								{
																									if (QBCore.pref_CompanyLink == true)
																									{
																										if (kk != null)
																											SetCValue(QBCore.MapCFD_Custom10, kk, customerLine.DataExtRetList.GetAt(i11).DataExtValue.GetValue(), QBCore.MapFD_Custom10_Type);
																									}
																								}
																								catch { }
																							}
																							catch { }
																						}
																					}
																				}
																				catch { }
																			}
																			catch { }
																			// The index advances outside the per-entry try, so a
																			// failing entry cannot stall the loop.
																			i11 = i11 + 1;
																		}

																		try
																		{
																			// This company Update follows the custom-field
																			// writes to the company made through SetCValue.
																			if (QBCore.pref_CompanyLink == true)
																			{
																				if (kk != null)
																					kk.Update();
																			}
																		}
																		catch { }
																	}
																	catch { }

																	// Contact-level writes begin here and run whether or
																	// not a company was found. Each read is not
																	// null-safe, so an empty field throws and its catch
																	// writes the value unconditionally.
																	try
																	{
																		if (fd_Contact.GetValue(dd[i3]).ToString() != ap)
																		{
																			fd_Contact.SetValue(dd[i3], ap);
																		}
																	}
																	catch
																	{
																		try
																		{
																			fd_Contact.SetValue(dd[i3], ap);
																		}
																		catch { }
																	}
																	try
																	{
																		// The compare uses the raw notes text while the
																		// write uses the replaced text. If the notes are
																		// null, Replace throws in both branches and the
																		// contact's notes stay as they are.
																		if (fd_Notes.GetValue(dd[i3]).ToString() != varL)
																		{
																			fd_Notes.SetValue(dd[i3], varL.Replace("&#x0D;", Environment.NewLine));
																		}
																	}
																	catch
																	{
																		try
																		{
																			fd_Notes.SetValue(dd[i3], varL.Replace("&#x0D;", Environment.NewLine));
																		}
																		catch { }
																	}
																	try
																	{
																		if (fd_Address2.GetValue(dd[i3]).ToString() != varL)
																		{
																			// Contact Address2 receives the same joined ship-to
																			// block as the company.
																			fd_Address2.SetValue(dd[i3], shippingAddress.Replace("&#x0D;", Environment.NewLine));
																		}
																	}
																	catch
																	{
																		try
																		{
																			fd_Address2.SetValue(dd[i3], shippingAddress.Replace("&#x0D;", Environment.NewLine));
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_ResaleNum.GetValue(dd[i3]).ToString() != secSales)
																		{
																			QBCore.fd_ResaleNum.SetValue(dd[i3], secSales);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_ResaleNum.SetValue(dd[i3], secSales);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_TaxCode.GetValue(dd[i3]).ToString() != an)
																		{
																			QBCore.fd_TaxCode.SetValue(dd[i3], an);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_TaxCode.SetValue(dd[i3], an);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_TaxItem.GetValue(dd[i3]).ToString() != ao)
																		{
																			QBCore.fd_TaxItem.SetValue(dd[i3], ao);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_TaxItem.SetValue(dd[i3], ao);
																		}
																		catch { }
																	}
																	try
																	{
																		// The stored job status is the shortened label built
																		// above, so a change in the label mapping would
																		// rewrite every contact's status.
																		if (QBCore.fd_JobStatus.GetValue(dd[i3]).ToString() != sJobStatus)
																		{
																			QBCore.fd_JobStatus.SetValue(dd[i3], sJobStatus);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_JobStatus.SetValue(dd[i3], sJobStatus);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_JobStartDate.GetValue(dd[i3]).ToString() != sJobStart)
																		{
																			// A null date string is written as null, since
																			// Convert.ToDateTime of null would give
																			// DateTime.MinValue.
																			QBCore.fd_JobStartDate.SetValue(dd[i3], sJobStart == null ? (object)null : Convert.ToDateTime(sJobStart));
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_JobStartDate.SetValue(dd[i3], sJobStart == null ? (object)null : Convert.ToDateTime(sJobStart));
																		}
																		catch { }
																	}

																	try
																	{
																		if (QBCore.fd_JobProjectedEndDate.GetValue(dd[i3]).ToString() != sJobProjEnd)
																		{
																			QBCore.fd_JobProjectedEndDate.SetValue(dd[i3], sJobProjEnd == null ? (object)null : Convert.ToDateTime(sJobProjEnd));
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_JobProjectedEndDate.SetValue(dd[i3], sJobProjEnd == null ? (object)null : Convert.ToDateTime(sJobProjEnd));
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_JobEndDate.GetValue(dd[i3]).ToString() != sJobEnd)
																		{
																			QBCore.fd_JobEndDate.SetValue(dd[i3], sJobEnd == null ? (object)null : Convert.ToDateTime(sJobEnd));
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_JobEndDate.SetValue(dd[i3], sJobEnd == null ? (object)null : Convert.ToDateTime(sJobEnd));
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_JobDesc.GetValue(dd[i3]).ToString() != sJobDesc)
																		{
																			QBCore.fd_JobDesc.SetValue(dd[i3], sJobDesc);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_JobDesc.SetValue(dd[i3], sJobDesc);
																		}
																		catch { }
																	}

																	try
																	{
																		if (QBCore.fd_JobType.GetValue(dd[i3]).ToString() != sJobType)
																		{
																			QBCore.fd_JobType.SetValue(dd[i3], sJobType);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_JobType.SetValue(dd[i3], sJobType);
																		}
																		catch { }
																	}
																	try
																	{
																		// Contact record type follows the same "1" for job
																		// and "0" for customer rule as the company field.
																		if (QBCore.QB_RecordType.GetValue(dd[i3]).ToString() != ak)
																		{
																			QBCore.QB_RecordType.SetValue(dd[i3], ak);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.QB_RecordType.SetValue(dd[i3], ak);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.QB_CustomerName.GetValue(dd[i3]).ToString() != am)
																		{
																			QBCore.QB_CustomerName.SetValue(dd[i3], am);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.QB_CustomerName.SetValue(dd[i3], am);
																		}
																		catch { }
																	}
																	try
																	{
																		// Parent QB ID is null for top-level customers, so a
																		// stored parent ID on a former job is replaced only
																		// through the catch path.
																		if (QBCore.QB_ParentQBID.GetValue(dd[i3]).ToString() != al)
																		{
																			QBCore.QB_ParentQBID.SetValue(dd[i3], al);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.QB_ParentQBID.SetValue(dd[i3], al);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_QBAccount.GetValue(dd[i3]).ToString() != aj)
																		{
																			QBCore.fd_QBAccount.SetValue(dd[i3], aj);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_QBAccount.SetValue(dd[i3], aj);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_PriceLevel.GetValue(dd[i3]).ToString() != ai)
																		{
																			QBCore.fd_PriceLevel.SetValue(dd[i3], ai);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_PriceLevel.SetValue(dd[i3], ai);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_Rep.GetValue(dd[i3]).ToString() != ad)
																		{
																			QBCore.fd_Rep.SetValue(dd[i3], ad);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_Rep.SetValue(dd[i3], ad);
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.QB_Type.GetValue(dd[i3]).ToString() != ae)
																			QBCore.QB_Type.SetValue(dd[i3], ae);
																	}
																	catch
																	{
																		try
																		{
																			QBCore.QB_Type.SetValue(dd[i3], ae);
																		}
																		catch { }
																	}
																	try
																	{
																		// The read is converted to text and then to double
																		// before comparing. A read that throws or cannot be
																		// parsed falls into the catch, which writes the
																		// balance as decimal.
																		if (Convert.ToDouble(QBCore.fd_TotalBalance.GetValue(dd[i3]).ToString()) != ac)
																		{
																			QBCore.fd_TotalBalance.SetValue(dd[i3], Convert.ToDecimal(ac));
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_TotalBalance.SetValue(dd[i3], Convert.ToDecimal(ac));
																		}
																		catch { }
																	}
																	try
																	{
																		// Credit limit uses the same double compare and
																		// decimal write as the total balance.
																		if (Convert.ToDouble(QBCore.fd_CreditLimit.GetValue(dd[i3]).ToString()) != ag)
																		{
																			QBCore.fd_CreditLimit.SetValue(dd[i3], Convert.ToDecimal(ag));
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_CreditLimit.SetValue(dd[i3], Convert.ToDecimal(ag));
																		}
																		catch { }
																	}
																	try
																	{
																		if (QBCore.fd_Terms.GetValue(dd[i3]).ToString() != ah)
																		{
																			QBCore.fd_Terms.SetValue(dd[i3], ah);
																		}
																	}
																	catch
																	{
																		try
																		{
																			QBCore.fd_Terms.SetValue(dd[i3], ah);
																		}
																		catch { }
																	}

																	// The closing Update follows every field write for
																	// this contact, so a new field write must be placed
																	// before it.
																	dd[i3].Update();
																}
																catch { }
															}
														}
														catch { }
													}

												}
												catch { }
											}
										}
									}
								}
							}
							catch { }
						}
					}
					catch { }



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

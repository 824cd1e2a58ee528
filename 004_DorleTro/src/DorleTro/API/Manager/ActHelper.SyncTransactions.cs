/*
 * Pulls transactions of one type for one QuickBooks customer or vendor in pages through the shared
 * ApiManager instance and stores each as a custom sub-entity in Act. It also copies a record's
 * main/sub type, name and parent id onto the matching Act contacts and their companies.
 * SyncTransactions passes an iterator id between fetches through ApiManager and picks the customer
 * or vendor query helper for each page. It resets the shared ExistFlag field to -1 before each
 * lookup and reads it afterwards to choose between creating a new entity and reusing an existing
 * one. UpdateQBIDType and CustomEntityFieldName stand apart from this path and recover from errors
 * silently.
 */
using Act.Framework.Companies;
using Act.Framework.CustomEntities;
using DorleTro.Shared;
using DorleTro.Shared.Customers;
using System;
using System.Collections.Generic;

namespace DorleTro.API.Manager
{
	public sealed partial class ActHelper
	{

		//##########################################################################
		//### Methods ##############################################################
		//##########################################################################

		#region Methods

		#region SyncTransactions

		/// <summary>
		/// Loads the transactions of the given type for the given QuickBooks id
		/// page by page and stores them as custom sub-entities in Act.
		/// </summary>
		public void SyncTransactions(
				CustomerType cType,
				Act.Framework.Contacts.ContactList lstContacts,
				DateTime Date1,
				DateTime Date2,
				string QBID,
				Shared.Payments.TransactionType transactionType,
				bool forceRefresh = false)
		{
			CustomSubEntity transactionEntity = null;
			Act.Framework.Companies.CompanyList lstCompany = null;
			try
			{
				// Both iterator ids are cleared first so the first fetch does not continue from an
				// iterator id left behind by an earlier call.
				SetReturnedIteratorId(ApiManager.GetInstance, "");
				SetIteratorId(ApiManager.GetInstance, "");
				ActHelper.ProgressMessageEventHandler events = this.progressMessageHandler;
				if (events != null) RaiseProgressMessage(events, "Loading " + transactionType + "s...");

				int Index = 0;

				System.Collections.Generic.List<Shared.Payments.Transaction> transactions = null;
				int max;

				// Paging loop. It ends only when a fetch returns no transactions, whether the list
				// is empty or null. A null list comes back for a customer type other than Customer
				// or Vendor, or for a transaction type with no query, so those cases end after one
				// pass.
				do
				{
					// On the first pass both ids are empty. Afterwards, a non-empty returned
					// iterator id becomes the iterator id for the next fetch, which moves the
					// query on to the following page.
					if (!IsTextEmpty(ReadReturnedIteratorId(ApiManager.GetInstance)))
					{
						SetIteratorId(ApiManager.GetInstance, ReadReturnedIteratorId(ApiManager.GetInstance));
					}
					// Reset so that a customer type matching neither branch leaves the list null,
					// giving max 0 and ending the loop.
					transactions = null;
					if (cType == CustomerType.Customer)
					{
						transactions = GetTransactionsForCustomer(Date1, Date2, QBID, transactionType);

					}
					else if (cType == CustomerType.Vendor)
					{
						transactions = GetTransactionsForVendor(Date1, Date2, QBID, transactionType);
					}
					// Index runs across all pages while count restarts on each page. For example,
					// the first item of a second 50-item page reports "Invoice 51/1 of 50".
					int count = 1;
					max = (transactions != null ? transactions.Count : 0);
					if (transactions != null)
						foreach (Shared.Payments.Transaction transaction in transactions)
						{
							Index++;
							ActHelper.ProgressMessageEventHandler events2 = this.progressMessageHandler;
							if (events2 != null) RaiseProgressMessage(events2, string.Format("Processing {0} {1}/{2} of {3}", transactionType, Index, count, max));
							count++;
							try
							{
								// Pending transactions are skipped unless chk_AllInvoices is set.
								// They have already been counted in the progress numbers above.
								if (GetTransactionIsPending(transaction) && chk_AllInvoices == false)
									continue;
								DateTime created = Convert.ToDateTime("1900-01-01");

								// The modified time, converted to local time, is used together
								// with the list id as the lookup key.
								created = GetTransactionTimeModified(transaction).LocalDateTime;

								// Reset so that a flag left by the previous transaction cannot
								// carry over. Only 1 or 2 after the lookup, or forceRefresh, lead
								// to a write; any other value is logged and the transaction is
								// skipped.
								ExistFlag = -1;

								CustomSubEntity exists;
								bool DeletedFlag = false;
								try
								{
									exists = GetTransactionById(created, (string)GetQbItemListId(transaction));

									if (ExistFlag == 1 || ExistFlag == 2 || forceRefresh)
									{
										// With forceRefresh, the found entity is taken even when
										// ExistFlag is neither 1 nor 2, and DeletedFlag is set.
										if (forceRefresh)
										{
											LogMessage(logger, GetLocalizedString(14862));
											transactionEntity = exists;
											DeletedFlag = true;
										}

										// A flag of 1 creates a new entity linked to the given
										// contacts. Otherwise the found entity is reused and
										// Transaction2Act receives DeletedFlag as true.
										if (ExistFlag == 1)
										{
											LogMessage(logger, GetLocalizedString(14896));
											transactionEntity = QSalesDataTable.CreateCustomEntity();
											LogMessage(logger, "lstContants = " + lstContacts?.Count.ToString());
											AssignCustomSubEntityContacts(transactionEntity, lstContacts);
										}
										else
										{
											LogMessage(logger, GetLocalizedString(14972));
											transactionEntity = exists;
											DeletedFlag = true;
										}

										// The company comes from the first contact only. A null or
										// empty contact list throws here; the catch below logs it,
										// and this transaction is not written.
										if (pref_LinkCompanies)
										{
											lstCompany = (Act.Framework.Companies.CompanyList)GetContactLinkedCompany(lstContacts[0]);
											if (lstCompany != null)
											{
												if (lstCompany.Count > 0)
												{
													SetCustomSubEntityCompanies(transactionEntity, lstCompany);
												}
											}
										}

										Transaction2Act(transaction, transactionEntity, transactionType, DeletedFlag);
									}
									else
									{
										LogMessage(logger, GetLocalizedString(15042));
									}
								}
								catch (Exception ex)
								{
									LogWithLevel(logger, "" + ex.ToString(), ApiLogLevel.ERROR);
								}
							}
							catch (Exception ex)
							{
								LogWithLevel(logger, "Sync transaction failed:" + ex.ToString(), ApiLogLevel.ERROR);
							}
						}
				} while (max != 0);
				// Cleared after the last page so that a later sync starts without a leftover
				// iterator id.
				SetReturnedIteratorId(ApiManager.GetInstance, "");
			}
			catch (Exception ex) { LogMessage(logger, "Sync transaction failed:" + ex.ToString()); }
		}

		/// <summary>
		/// Marks the contacts in CL_Temp, and optionally their companies and the company's other
		/// contacts, with the record type, name and parent id of the QuickBooks customer or vendor
		/// QBIDv. A failure on one contact skips the rest of that contact but not the others.
		/// </summary>
		public void UpdateQBIDType(string QBIDv, Act.Framework.Contacts.ContactList CL_Temp)
		{
			string strRecType = "";
			string strQBIDType = "";
			string strQBIDName = "";

			// The customer lookup is tried first, and the vendor lookup only when no customer is
			// found. If neither is found, the method returns without touching any contact.
			DorleTro.Shared.Customers.Customer C = (DorleTro.Shared.Customers.Customer)FetchCustomerById(ApiManager.GetInstance, QBIDv);

			if (C != null)
			{
				strRecType = C.ParentId;
				// A non-empty ParentId marks a sub record. For example, ParentId "" gives "Main"
				// and an empty stored parent id.
				if (strRecType != "")
				{
					strQBIDType = "Sub";

				}
				else
				{
					strQBIDType = "Main";
				}

				strQBIDName = C.Name;
			}
			else
			{
				// For a vendor, strRecType stays "", so the parent id fields are written as empty
				// strings.
				C = (DorleTro.Shared.Customers.Customer)FetchVendorById(ApiManager.GetInstance, QBIDv);
				if (C == null)
					return;

				strQBIDType = GetLocalizedString(14670);
				strQBIDName = C.Name;
			}

			try
			{
				for (int ind = 0; ind < CL_Temp.Count; ind++)
				{
					Act.Framework.Companies.Company oCompany;
					oCompany = null;
					try
					{
						UpdateEntity(CL_Temp[ind]);
						try
						{
							try
							{
								// Only the first company matching the contact's company id is
								// used. Any failure leaves oCompany null, which skips all company
								// updates.
								oCompany = (Act.Framework.Companies.Company)GetCompanyAt(FetchCompaniesById(ReadCompanies(ActFwk), null, new Guid[] { ReadContactCompanyId(CL_Temp[ind]) }), 0);
							}
							catch
							{ }

							// Company updates, and the QuickBooks id on every contact of that
							// company, happen only when pref_CompanyLink is set.
							if (oCompany != null && pref_CompanyLink)
							{
								try
								{
									Act.Framework.Contacts.ContactList CAll = (Act.Framework.Contacts.ContactList)FetchCompanyContacts(oCompany, null);
									for (int j = 0; j < CAll.Count; j++)
									{
										UpdateEntity(CAll[j]);
										try
										{
											// The value is read, compared and written only if it
											// differs. If the read throws, for example when
											// ToString is called on a null value, the catch writes
											// the value anyway.
											if (fd_QBInternalID.GetValue(CAll[j]).ToString() != QBIDv)
												fd_QBInternalID.SetValue(CAll[j], QBIDv);
										}
										catch
										{
											fd_QBInternalID.SetValue(CAll[j], QBIDv);
										}
										UpdateEntity(CAll[j]);
									}
								}
								catch
								{ }
								UpdateEntity(oCompany);
								try
								{
									// The same read-compare-write pattern is applied to the
									// company fields. The nested try means a failed write is
									// ignored and the next field is still attempted.
									if (QBC_RecordType.GetValue(oCompany).ToString() != strQBIDType)
										QBC_RecordType.SetValue(oCompany, strQBIDType);
								}
								catch
								{
									try
									{
										QBC_RecordType.SetValue(oCompany, strQBIDType);
									}
									catch
									{ }
								}
								try
								{
									if (QBC_CustomerName.GetValue(oCompany).ToString() != strQBIDName)
										QBC_CustomerName.SetValue(oCompany, strQBIDName);
								}
								catch
								{
									try
									{
										QBC_CustomerName.SetValue(oCompany, strQBIDName);
									}
									catch
									{ }
								}
								try
								{
									if (QBC_ParentQBID.GetValue(oCompany).ToString() != strRecType)
										QBC_ParentQBID.SetValue(oCompany, strRecType);
								}
								catch
								{
									try
									{
										QBC_ParentQBID.SetValue(oCompany, strRecType);
									}
									catch
									{ }
								}
								UpdateEntity(oCompany);
							}
						}
						catch
						{ }
						try
						{
							try
							{
								if (oCompany != null)
								{
									UpdateEntity(oCompany);
								}
							}
							catch
							{ }
							try
							{
								if (oCompany != null)
								{
									if (pref_CompanyLink)
									{
										UpdateEntity(oCompany);
									}
								}
							}
							catch
							{ }
						}
						catch { }
						try
						{
							// The contact itself gets the same three values as its company.
							if (QB_RecordType.GetValue(CL_Temp[ind]).ToString() != strQBIDType)
								QB_RecordType.SetValue(CL_Temp[ind], strQBIDType);
						}
						catch
						{
							try
							{
								QB_RecordType.SetValue(CL_Temp[ind], strQBIDType);
							}
							catch
							{ }
						}
						try
						{
							if (QB_CustomerName.GetValue(CL_Temp[ind]).ToString() != strQBIDName)
								QB_CustomerName.SetValue(CL_Temp[ind], strQBIDName);
						}
						catch
						{
							try
							{
								QB_CustomerName.SetValue(CL_Temp[ind], strQBIDName);
							}
							catch
							{ }
						}
						try
						{
							// The null-conditional here makes a null stored value compare as null
							// and be overwritten directly, without going through the catch.
							if (QB_ParentQBID.GetValue(CL_Temp[ind])?.ToString() != strRecType)
								QB_ParentQBID.SetValue(CL_Temp[ind], strRecType);
						}
						catch
						{
							try
							{
								QB_ParentQBID.SetValue(CL_Temp[ind], strRecType);
							}
							catch
							{ }
						}
						UpdateEntity(CL_Temp[ind]);
					}
					catch
					{ }
				}
			}
			catch { }
		}

		#endregion

		#region Custom Entity Mapping

		/// <summary>
		/// Returns the name of the transaction entity field that has the given
		/// display name, or null if there is none.
		/// </summary>
		/// <param name="DisplayName"></param>
		public string CustomEntityFieldName(string DisplayName)
		{
			// Returns the descriptor name of the first field whose display name matches, as judged
			// by AreStringsEqual. Any exception, such as a failed descriptor read, returns null,
			// the same as no match.
			try
			{
				var Desc = (CustomEntityFieldDescriptor[])ListCustomEntityFieldDescriptors(QSalesDataTable);
				for (int i = 0; i < Desc.Length; i++)
				{
					if (AreStringsEqual(ReadDisplayName(Desc[i]), DisplayName))
					{
						return (string)ReadDescriptorName(Desc[i]);
					}
				}
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		#endregion

		#region Transaction Queries

		/// <summary>
		/// Maps each of eleven transaction types to its customer query, all with the same date
		/// filter and customer id. Any other type returns null, which ends the paging loop in
		/// SyncTransactions after one pass.
		/// </summary>
		private System.Collections.Generic.List<Shared.Payments.Transaction> GetTransactionsForCustomer(DateTime DateS, DateTime DateE, string CID, Shared.Payments.TransactionType Type)
		{
			System.Collections.Generic.List<Shared.Payments.Transaction> transactions = null;
			if (Type == Shared.Payments.TransactionType.Invoice)
				transactions = ApiManager.GetInstance.GetInvoicesForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.Payment)
				transactions = ApiManager.GetInstance.GetPaymentsForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.Estimate)
				transactions = ApiManager.GetInstance.GetEstimatesForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.CreditMemo)
				transactions = ApiManager.GetInstance.GetCreditMemosForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.SalesReceipt)
				transactions = ApiManager.GetInstance.GetSalesReceiptsForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.SalesOrder)
				transactions = ApiManager.GetInstance.GetSalesOrdersForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.Check)
				transactions = ApiManager.GetInstance.GetChecksForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.Bill)
				transactions = ApiManager.GetInstance.GetBillsForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.CreditCardCharge)
				transactions = ApiManager.GetInstance.GetCreditCardChargesForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.VendorCredit)
				transactions = ApiManager.GetInstance.GetVendorCreditsForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			else if (Type == Shared.Payments.TransactionType.PurchaseOrder)
				transactions = ApiManager.GetInstance.GetPurchaseOrdersForCustomer(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			return transactions;

		}
		/// <summary>
		/// Only bills have a vendor query. Every other type returns null, so a vendor sync for it
		/// stops after one empty pass.
		/// </summary>
		private System.Collections.Generic.List<Shared.Payments.Transaction> GetTransactionsForVendor(DateTime DateS, DateTime DateE, string CID, Shared.Payments.TransactionType Type)
		{
			System.Collections.Generic.List<Shared.Payments.Transaction> transactions = null;

			if (Type == DorleTro.Shared.Payments.TransactionType.Bill)
				transactions = ApiManager.GetInstance.GetBillsForVendor(new Shared.Payments.QueryFilter() { FromDate = DateS, EndDate = DateE }, CID);
			return transactions;

		}

		#endregion

		#endregion
	}
}

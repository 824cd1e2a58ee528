/*
 * Pulls active customers from QuickBooks through a QBFC session and lists, in grid_QBBuild, those
 * whose ListID is not already in CCache. BuildCacheQBData first sends one customer query shaped by
 * the form's filter controls, then ends the session and closes the connection before reading any
 * results. It copies each returned customer into QBCache and decides per entry whether to skip it.
 * A second pass turns each kept entry with a usable name and ListID into a grid row, so CCache
 * must be filled before this runs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
	public partial class ContactLink : XtraForm
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void BuildCacheQBData()
		{
			QBSessionManager qBSessionManager;
			IMsgSetRequest request;
			ICustomerQuery customerQuery;
			lbl_CreateStatus.Text = (string)GetResourceString(21340);
			qBSessionManager = new QBSessionManagerClass();
			qBSessionManager.OpenConnection((string)GetResourceString(542), (string)GetResourceString(552));
			qBSessionManager.BeginSession("", ENOpenMode.omDontCare);
			request = (IMsgSetRequest)NewMsgSetRequest(qBSessionManager, 6);
			request.Attributes.OnError = ENRqOnError.roeContinue;

			customerQuery = request.AppendCustomerQueryRq();
			customerQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asActiveOnly);
			// When FilterTotal is set, FilterAmount caps how many customers QuickBooks returns.
			if (FilterTotal)
			{
				customerQuery.ORCustomerListQuery.CustomerListFilter.MaxReturned.SetValue(FilterAmount);
			}
			// Without a chosen date range, the query covers every modification from a date parsed
			// from a resource string up to now.
			if (!FilterDate)
			{
				customerQuery.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(ParseDateTime(GetResourceString(20630)), true);
				customerQuery.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DateTime.Now, false);
			}
			else
			{
				customerQuery.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(DStart, true);
				customerQuery.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DEnd, true);
			}
			if (chk_Chunk.Checked)
			{
				customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameRangeFilter.FromName.SetValue(txt_from.Text);
				// An empty upper name leaves the name range open-ended above txt_from.
				if (txt_To.Text != "")
				{
					customerQuery.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameRangeFilter.ToName.SetValue(txt_To.Text);
				}
			}
			// The whole response list is kept in fields, so the session can be closed before any
			// parsing.
			responses2 = qBSessionManager.DoRequests(request);
			BuildresponseList = responses2.ResponseList;
			qBSessionManager.EndSession();
			qBSessionManager.CloseConnection();
			lbl_CreateStatus.Text = (string)GetResourceString(21414);
			QBCache = new List<ContactLink.QBAccountCache>();

			for (int i = 0; i <= BuildresponseList.Count - 1; i++)
			{
				IResponse response = BuildresponseList.GetAt(i);
				// Only responses of this type that carry a detail are read; others, such as failed
				// requests without data, are passed over.
				if (response.Detail != null && response.Type.GetValue() == 1015)
				{
					ICustomerRetList customerRetList = (ICustomerRetList)response.Detail;
					for (int j = 0; j <= customerRetList.Count - 1; j++)
					{
						ICustomerRet customerRet = customerRetList.GetAt(j);
						ContactLink.QBAccountCache qBAccountCache = default(ContactLink.QBAccountCache);
						// A customer with a parent ListID is skipped unless jobs are included; if
						// reading the parent throws, the entry is kept.
						try
						{
							if (!chk_Jobs.Checked && customerRet.ParentRef.ListID.GetValue() != "")
							{
								qBAccountCache.SkipMe = true;
							}
						}
						catch (Exception)
						{
							qBAccountCache.SkipMe = false;
						}
						// The type filter replaces the earlier decision: a matching type keeps
						// even a job, a missing type skips the entry, and an empty type name
						// leaves SkipMe unchanged.
						if (chk_FilterType.Checked)
						{
							try
							{
								string customerType = customerRet.CustomerTypeRef.FullName.GetValue().ToUpper();
								if (customerType != "")
								{
									if (customerType.Contains(txt_FilterType.Text.ToUpper()))
									{
										qBAccountCache.SkipMe = false;
									}
									else
									{
										qBAccountCache.SkipMe = true;
									}
								}
							}
							catch (Exception)
							{
								qBAccountCache.SkipMe = true;
							}
						}
						try
						{
							qBAccountCache.ParentGuid = customerRet.ParentRef.ListID.GetValue();
						}
						catch (Exception)
						{
							qBAccountCache.ParentGuid = "";
						}
						try
						{
							// Entries with a parent get one type label, top-level entries another.
							qBAccountCache.Type = (string)((qBAccountCache.ParentGuid != "") ? GetResourceString(994) : GetResourceString(974));
						}
						catch (Exception)
						{
							qBAccountCache.Type = (string)GetResourceString(974);
						}
						try
						{
							qBAccountCache.Company = (string)GetStringValue(GetCustomerName(customerRet));
						}
						catch (Exception)
						{
							qBAccountCache.Company = "";
						}
						try
						{
							qBAccountCache.Fullname = (string)GetStringValue(GetContactRef(customerRet));
						}
						catch (Exception)
						{
							// If the contact name cannot be read, the name falls back to first
							// name, separator and last name.
							try
							{
								qBAccountCache.Fullname = customerRet.FirstName.GetValue() + (string)GetResourceString(1034) + customerRet.LastName.GetValue();
							}
							catch (Exception)
							{
								qBAccountCache.Fullname = "";
							}
						}
						try
						{
							qBAccountCache.QBAccountNumber = customerRet.ListID.GetValue();
						}
						catch (Exception)
						{
							qBAccountCache.QBAccountNumber = "";
						}
						QBCache.Add(qBAccountCache);
					}
				}
			}

			// A row is added only when the entry is not skipped, its ListID is not in CCache, and
			// it has a name and a ListID.
			for (int i = 0; i < QBCache.Count; i++)
			{
				if (QBCache[i].SkipMe)
				{
					continue;
				}
				bool isNew = true;
				string accountNumber = QBCache[i].QBAccountNumber;
				// Linear search, so each entry scans all of CCache; an exception on one entry is
				// ignored and the scan goes on.
				for (int k = 0; k < CCache.Length; k++)
				{
					try
					{
						if (accountNumber == CCache[k].QBAccountNumber)
						{
							isNew = false;
							break;
						}
					}
					catch (Exception)
					{
					}
				}
				if (!isNew)
				{
					continue;
				}
				if (QBCache[i].Company == "" && QBCache[i].Fullname == "")
				{
					continue;
				}
				// A fallback name built from empty first and last names is just the separator, so
				// an entry where both Company and Fullname equal it is dropped.
				string separator = (string)GetResourceString(1034);
				if (QBCache[i].Company == separator && QBCache[i].Fullname == separator)
				{
					continue;
				}
				if (QBCache[i].QBAccountNumber == "")
				{
					continue;
				}
				// Grid columns are ListID, company, full name, a fixed resource string, type and
				// parent ListID.
				string[] array = new string[6];
				array[0] = QBCache[i].QBAccountNumber;
				array[1] = QBCache[i].Company;
				array[2] = QBCache[i].Fullname;
				array[3] = (string)GetResourceString(764);
				array[4] = QBCache[i].Type;
				array[5] = QBCache[i].ParentGuid;
				grid_QBBuild.Rows.Add(array);
			}
			lbl_CreateStatus.Text = (string)GetResourceString(22592);
		}
	}
}

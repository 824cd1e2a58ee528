/*
 * Creates contact records from customer data already held in BuildresponseList, driven by the rows
 * of grid_QBBuild. The create handler walks each grid row and keeps only rows whose column 3
 * matches a resource marker. It then searches every customer response for customers whose list ID
 * equals the row's column 0 value. Each match becomes a new contact, filled field by field with
 * its name, QB-specific fields, billing and shipping address, phones, email, terms, rep and
 * account number. The other handlers close the form, overwrite every row's column 3 marker, or
 * show the query filter dialog.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;

namespace QBImportTable
{
	public partial class ContactLink : XtraForm
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void simpleButton3_Click(object sender, EventArgs e)
		{
			// The button is disabled before the loop starts, and nothing in this method enables it
			// again.
			SetControlEnabled(simpleButton3, false);
			// The row count is read again on every pass, so the loop follows the grid's current
			// size.
			for (int rowIndex = 0; rowIndex < GetGridRowCount(GetGridRows(grid_QBBuild)); rowIndex++)
			{
				// The status label shows the current zero-based row index while the row is
				// processed.
				SetControlText(lbl_CreateStatus, ConcatStrings(GetResourceString(21752), rowIndex.ToString()));
				try
				{
					// Column 3 holds the per-row marker; rows whose value differs from resource
					// string 764 are skipped. A null cell makes ToString throw, and the outer
					// catch then skips that row silently.
					if (!StringEquals(GetGridCellValue(GetGridCellAt(GetGridRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 3)).ToString(), GetResourceString(764)))
					{
						continue;
					}
					// Column 0 holds the internal ID that each customer's list ID is matched
					// against.
					string qbInternalId = GetGridCellValue(GetGridCellAt(GetGridRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 0)).ToString();
					// Every response in the list is scanned for every selected row, so a customer
					// appearing in more than one response yields one contact per match.
					for (int responseIndex = 0; responseIndex < GetResponseCount(BuildresponseList); responseIndex++)
					{
						IResponse response = (IResponse)GetResponseAt(BuildresponseList, responseIndex);
						// Responses with no detail carry no customer list and are passed over.
						if (GetResponseDetail(response) == null)
						{
							continue;
						}
						int responseType = GetResponseTypeValue(GetResponseType(response));
						// Only responses whose type value equals 1015 are cast to a customer list
						// below.
						if (responseType != 1015)
						{
							continue;
						}
						ICustomerRetList customerList = (ICustomerRetList)GetResponseDetail(response);
						for (int customerIndex = 0; customerIndex < GetCustomerRetCount(customerList); customerIndex++)
						{
							ICustomerRet customer = (ICustomerRet)GetCustomerRetAt(customerList, customerIndex);
							try
							{
								// Customers whose list ID differs from the row's ID are skipped,
								// so one grid row may produce zero, one or several contacts.
								string listId = (string)GetIdValue(GetCustomerRetListId(customer));
								if (!StringEquals(listId, qbInternalId))
								{
									continue;
								}
								// A fresh contact is created for each match; no existing contact
								// is looked up first.
								Act.Framework.Contacts.Contact contact = (Act.Framework.Contacts.Contact)CreateContactRecord(GetContactManager(GetActFramework(QBCore._act)));
								try
								{
									// The full name comes from the contact reference. If reading
									// it throws, the fallback joins first name, resource separator
									// 1034 and last name. If that also throws, the contact keeps
									// no name.
									SetContactFullName(contact, GetStringValue(GetContactRef(customer)));
								}
								catch
								{
									try
									{
										SetContactFullName(contact, ConcatThreeStrings(GetStringValue(GetCustomerFirstName(customer)), GetResourceString(1034), GetStringValue(GetCustomerLastName(customer))));
									}
									catch
									{
									}
								}
								// The contact is saved once here with only its name, and again at
								// the end after all other fields are set.
								UpdateMutableEntity(contact);
								try
								{
									SetContactCompany(contact, GetStringValue(GetCompanyName(customer)));
								}
								catch
								{
								}
								try
								{
									// Columns 0, 4 and 5 of the same grid row feed the internal
									// ID, record type and parent ID fields.
									SetFieldValue(QBCore.fd_QBInternalID, contact, qbInternalId);
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.QB_RecordType, contact, GetGridCellValue(GetGridCellAt(GetGridRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 4)).ToString());
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.QB_ParentQBID, contact, GetGridCellValue(GetGridCellAt(GetGridRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 5)).ToString());
								}
								catch
								{
								}
								// Starts at 0 and keeps that value if anything in the block below
								// throws before a layout is chosen.
								int addressLayout = 0;
								try
								{
									// Each string defaults to empty and stays empty when its
									// source field throws, so a missing value still takes part in
									// the comparisons below.
									string customerName = "";
									string contactName = "";
									string companyName = "";
									string personName = "";
									string billLine1 = "";
									string billLine2 = "";
									try
									{
										// The names and bill lines are all upper-cased, so the
										// comparisons that choose the layout ignore case.
										customerName = (string)ToUpperText(GetStringValue(GetCustomerName(customer)));
									}
									catch
									{
									}
									try
									{
										contactName = (string)ToUpperText(GetStringValue(GetContactRef(customer)));
									}
									catch
									{
									}
									try
									{
										object companyRef = GetCompanyName(customer);
										object companyValue = companyRef != null ? GetStringValue(companyRef) : null;
										// A missing company reference leaves companyName null
										// rather than empty.
										companyName = (string)(companyValue != null ? ToUpperCase(companyValue) : null);
									}
									catch
									{
									}
									try
									{
										// The customer-name field receives the customer name.
										SetFieldValue(QBCore.QB_CustomerName, contact, GetStringValue(GetCustomerName(customer)));
									}
									catch (Exception ex)
									{
										LogMessageWithLevel(GetLogger(), ConcatStrings(GetResourceString(22638), GetExceptionMessage(ex)), LogLevel.ERROR);
									}
									try
									{
										billLine1 = (string)ToUpperText(GetStringValue(GetAddressLine1(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										billLine2 = (string)ToUpperText(GetStringValue(GetAddressLine2(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										personName = (string)ConcatThreeStrings(ToUpperText(GetStringValue(GetCustomerFirstName(customer))), GetResourceString(1034), ToUpperText(GetStringValue(GetCustomerLastName(customer))));
									}
									catch
									{
									}
									try
									{
										// Five ship-to lines alternate with four newline strings
										// in a nine-slot array, then are joined into one text
										// value.
										string[] shipToParts = new string[9];
										object shipAddress = GetShipAddressBlock(customer);
										// A missing ship address block leaves a null in the slot
										// instead of throwing, so the other lines are still
										// written.
										object shipLine = shipAddress == null ? null : GetAddressBlockLine1(shipAddress);
										shipToParts[0] = (string)(shipLine == null ? null : GetStringValue(shipLine));
										shipToParts[1] = (string)GetNewLineText();
										shipAddress = GetShipAddressBlock(customer);
										shipLine = shipAddress == null ? null : GetAddressBlockLine2(shipAddress);
										shipToParts[2] = (string)(shipLine == null ? null : GetStringValue(shipLine));
										shipToParts[3] = (string)GetNewLineText();
										shipAddress = GetShipAddressBlock(customer);
										shipLine = shipAddress == null ? null : GetAddressBlockLine3(shipAddress);
										shipToParts[4] = (string)(shipLine == null ? null : GetStringValue(shipLine));
										shipToParts[5] = (string)GetNewLineText();
										shipAddress = GetShipAddressBlock(customer);
										shipLine = shipAddress == null ? null : GetAddressBlockLine4(shipAddress);
										shipToParts[6] = (string)(shipLine == null ? null : GetStringValue(shipLine));
										shipToParts[7] = (string)GetNewLineText();
										shipAddress = GetShipAddressBlock(customer);
										shipLine = shipAddress == null ? null : GetAddressBlockLine5(shipAddress);
										shipToParts[8] = (string)(shipLine == null ? null : GetStringValue(shipLine));
										string shipTo = (string)ConcatStringArray(shipToParts);
										SetFieldValue(QBCore.QB_DefaultShipTo, contact, shipTo);
									}
									catch (Exception ex)
									{
										// A ship-to failure is logged and does not stop the
										// address layout logic that follows.
										LogMessageWithLevel(GetLogger(), ConcatStrings(GetResourceString(22700), GetExceptionMessage(ex)), LogLevel.ERROR);
									}
									string line1Text = (string)GetResourceString(22764);
									string line2Text = (string)GetResourceString(22764);
									// A bill line that equals the company, customer, contact or
									// person name is treated as a name line rather than a street
									// line, and its marker is cleared.
									if (StringEquals(billLine1, companyName) || StringEquals(billLine1, customerName) || StringEquals(billLine1, contactName) || StringEquals(billLine1, personName))
									{
										line1Text = "";
									}
									if (StringEquals(billLine2, companyName) || StringEquals(billLine2, customerName) || StringEquals(billLine2, contactName) || StringEquals(billLine2, personName))
									{
										line2Text = "";
									}
									// Layout 0 means both lines repeat a name, 1 means only line 1
									// does, and 2 means line 1 is kept.
									if (StringEquals(line1Text, "") && StringEquals(line2Text, ""))
									{
										addressLayout = 0;
									}
									else if (StringEquals(line1Text, "") && StringNotEquals(line2Text, ""))
									{
										addressLayout = 1;
									}
									else if (StringNotEquals(line1Text, ""))
									{
										addressLayout = 2;
									}
								}
								catch (Exception ex)
								{
									LogMessageWithLevel(GetLogger(), ConcatStrings(GetResourceString(22770), GetExceptionMessage(ex)), LogLevel.ERROR);
								}
								if (addressLayout == 0)
								{
									try
									{
										SetFieldValue(QBCore.MapFD_BillA3, contact, GetStringValue(GetAddressLine3(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										SetFieldValue(QBCore.MapFD_BillA4, contact, GetStringValue(GetAddressLine4(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										SetFieldValue(QBCore.MapFD_BillA5, contact, GetStringValue(GetAddressLine5(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
								}
								else if (addressLayout == 1)
								{
									try
									{
										SetFieldValue(QBCore.MapFD_BillA3, contact, GetStringValue(GetAddressLine2(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										SetFieldValue(QBCore.MapFD_BillA4, contact, GetStringValue(GetAddressLine3(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										SetFieldValue(QBCore.MapFD_BillA5, contact, GetStringValue(GetAddressLine4(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
								}
								else
								{
									try
									{
										SetFieldValue(QBCore.MapFD_BillA3, contact, GetStringValue(GetAddressLine1(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										SetFieldValue(QBCore.MapFD_BillA4, contact, GetStringValue(GetAddressLine2(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
									try
									{
										SetFieldValue(QBCore.MapFD_BillA5, contact, GetStringValue(GetAddressLine3(GetCustomerBillAddress(customer))));
									}
									catch
									{
									}
								}
								try
								{
									// City, state, zip and country are copied whatever the layout,
									// each in its own try, so one missing part does not block the
									// rest.
									SetFieldValue(QBCore.MapFD_BillCity, contact, GetStringValue(GetAddressCity(GetCustomerBillAddress(customer))));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_BillState, contact, GetStringValue(GetAddressState(GetCustomerBillAddress(customer))));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_BillZip, contact, GetStringValue(GetAddressPostalCode(GetCustomerBillAddress(customer))));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_BillCountry, contact, GetStringValue(GetAddressCountry(GetCustomerBillAddress(customer))));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_Phone, contact, GetStringValue(GetPhone(customer)));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_AltPhone, contact, GetStringValue(GetCustomerAltPhone(customer)));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_Fax, contact, GetStringValue(GetCustomerFax(customer)));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_Email, contact, GetStringValue(GetEmail(customer)));
								}
								catch
								{
								}
								try
								{
									// Terms and sales rep are stored as the full name of the
									// referenced record.
									SetFieldValue(QBCore.MapFD_Terms, contact, GetStringValue(GetBaseRefFullName(GetCustomerTermsRef(customer))));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_Rep, contact, GetStringValue(GetBaseRefFullName(GetCustomerSalesRepRef(customer))));
								}
								catch
								{
								}
								try
								{
									SetFieldValue(QBCore.MapFD_AccountNumber, contact, GetStringValue(GetAccountNumber(customer)));
								}
								catch
								{
								}
								// This second save writes every field set since the first save. If
								// it throws, the message box below reports it and the contact
								// keeps only what the first save stored.
								UpdateMutableEntity(contact);
							}
							catch (Exception ex)
							{
								// A contact that cannot be created or saved is reported, and the
								// loop moves to the next customer.
								ShowMessageBox(ex.Message);
							}
						}
					}
				}
				catch
				{
				}
			}
			// The completion text is written after all rows, whether or not any contact was
			// created.
			SetControlText(lbl_CreateStatus, GetResourceString(22820));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void simpleButton2_Click(object sender, EventArgs e)
		{
			// Closes this form; nothing created so far is undone.
			CloseForm(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_SkipCreate_Click(object sender, EventArgs e)
		{
			try
			{
				for (int rowIndex = 0; rowIndex < GetGridRowCount(GetGridRows(grid_QBBuild)); rowIndex++)
				{
					// Overwrites column 3 of every row with resource string 21488, the column the
					// create loop compares against resource 764. If any row throws, the remaining
					// rows keep their old value and no error is shown.
					SetGridCellValue(GetGridCellAt(GetGridRowCells(GetGridRowAt(GetGridRows(grid_QBBuild), rowIndex)), 3), GetResourceString(21488));
				}
			}
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void btn_QueryFilter_Click(object sender, EventArgs e)
		{
			QueryFilter queryFilter = new QueryFilter();
			// The filter dialog is shown modally, so disposal happens only after it closes.
			ShowFormDialog(queryFilter);
			DisposeComponent(queryFilter);
		}
	}
}

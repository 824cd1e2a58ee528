/*
 * Maps transaction types to plural labels, and copies a customer's terms, credit limit, account,
 * name, record type, rep, price level and type onto every contact in a list. Each contact is
 * reloaded by ID, written field by field, then saved with Update.
 */
using System;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Payments;

namespace DorleTro.API.Manager
{
	public sealed partial class ActHelper
	{
		public string GetTransactionTypeString(TransactionType type)
		{
			switch (type)
			{
				case TransactionType.Invoice        : return "Invoices";
				// PaymentMade falls through to share the "Payments" label with Payment.
				case TransactionType.PaymentMade    :
				case TransactionType.Payment        : return "Payments";
				case TransactionType.Journal        : return "Journals";
				case TransactionType.BankDeposite   : return "Deposits";
				case TransactionType.Bill           : return "Bills";
				// None and any unlisted value yield an empty string.
				case TransactionType.None:
				default                             : return "";
			}
		}
		
		
		private void SyncCustomerContacts(Customer cstm, ContactList li)
		{
			logger.Log("Found " + li.Count + " custome(s) with QB ID " + cstm.QBClientId);
			
			foreach (Contact c in li)
			{
				try
				{
					logger.Log("Internal contact ID: " + c);
					
					// The contact is re-fetched by ID with no sort criteria, and the first result
					// is the record that is written and saved.
					Contact      cR = ActFwk.Contacts.GetContactsByID(new SortCriteria[] { }, new Guid[] { c.ID })[0];
					string       rType;

					// The null-conditional call skips this field when its descriptor is null, as
					// on the next line too.
					MapFD_Terms?.SetValue(cR, cstm.QBTerms);
					
					MapFD_CreditLimit?.SetValue(cR, (decimal)cstm.QBCeditLimit);

					fd_QBAccount.SetValue(cR, cstm.QBAccountNumber);
					
					// A customer with no ParentId becomes "Contact", one with a parent "Lead".
					if (string.IsNullOrEmpty(cstm.ParentId))
					{
						rType = "Contact";
					}
					else
					{
						rType = "Lead";
					}

					QB_CustomerName.SetValue(cR, cstm.QBCompanyName);

					QB_RecordType.SetValue(cR, rType);
					
					RepFieldDescriptor.SetValue(cR, cstm.RepName);

					fd_PriceLevel.SetValue(cR, cstm.PriceLevel);

					QB_Type.SetValue(cR, cstm.Type);
					
					cR.Update();
				}
				catch (Exception e)
				{
					logger.Log("Error adding/updating customer with id " + c + " , " + e.Message, ApiLogLevel.ERROR);
				}
			}
		}
	}
}

/*
 * Walks up to four levels of a cached customer hierarchy from a given customer id, then looks up
 * contacts whose match-name field equals any of the ancestor ids it found. Each pass scans the
 * cached list for the id the previous pass produced, so the passes must run in order, and a miss
 * leaves every later id empty. The lookup tries the longest complete chain first and falls back to
 * shorter ones, returning the first result it gets. Every step swallows its own exceptions, so a
 * failed read looks the same as a missing level.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using Keystroke.InteropQBFC8;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Lookups;

namespace QTransactionSync.Service
{
	public partial class Service1 : ServiceBase
	{
		public ContactList QBListBrokenChild(string ID)
		{
			string customerId = ID;
			// The ancestor ids start empty because the lookup branches test each one against the
			// empty string to decide how long the chain is.
			string parentId = "";
			string grandparentId = "";
			string greatGrandparentId = "";
			string topAncestorId = "";
			string customerName = "";
			string parentName = "";
			string grandparentName = "";
			string greatGrandparentName = "";
			ContactList result;

			// Walk up the customer hierarchy: each pass finds the current id and takes its parent.
			try
			{
				// The customer list is read from the cache again on each pass, and the first
				// customer whose list id matches is used.
				ICustomerRetList customers = (ICustomerRetList)GetResponseDetail(QBCustomerCache);
				for (int i = 0; i < GetCustomerRetCount(customers); i++)
				{
					ICustomerRet customer = (ICustomerRet)GetCustomerRetAt(customers, i);
					if (AreStringsEqual(GetIdTypeValue(GetCustomerListId(customer)), customerId))
					{
						// If reading the parent reference throws, the catch leaves parentId empty,
						// so the chain stops at this level.
						parentId = (string)GetIdTypeValue(GetBaseRefListId(GetParentRef(customer)));
						customerName = (string)GetStringTypeValue(GetCustomerName(customer));
						break;
					}
				}
			}
			catch
			{
			}
			try
			{
				ICustomerRetList customers2 = (ICustomerRetList)GetResponseDetail(QBCustomerCache);
				for (int i2 = 0; i2 < GetCustomerRetCount(customers2); i2++)
				{
					ICustomerRet customer2 = (ICustomerRet)GetCustomerRetAt(customers2, i2);
					// This pass searches for the id found by the previous pass. For example, if
					// customer C has parent P, and P has parent G with no parent above it, the
					// passes give parentId = P and grandparentId = G, and the last two ids stay
					// empty.
					if (AreStringsEqual(GetIdTypeValue(GetCustomerListId(customer2)), parentId))
					{
						grandparentId = (string)GetIdTypeValue(GetBaseRefListId(GetParentRef(customer2)));
						parentName = (string)GetStringTypeValue(GetCustomerName(customer2));
						break;
					}
				}
			}
			catch
			{
			}
			try
			{
				ICustomerRetList customers3 = (ICustomerRetList)GetResponseDetail(QBCustomerCache);
				for (int i3 = 0; i3 < GetCustomerRetCount(customers3); i3++)
				{
					ICustomerRet customer3 = (ICustomerRet)GetCustomerRetAt(customers3, i3);
					if (AreStringsEqual(GetIdTypeValue(GetCustomerListId(customer3)), grandparentId))
					{
						greatGrandparentId = (string)GetIdTypeValue(GetBaseRefListId(GetParentRef(customer3)));
						grandparentName = (string)GetStringTypeValue(GetCustomerName(customer3));
						break;
					}
				}
			}
			catch
			{
			}
			try
			{
				ICustomerRetList customers4 = (ICustomerRetList)GetResponseDetail(QBCustomerCache);
				for (int i4 = 0; i4 < GetCustomerRetCount(customers4); i4++)
				{
					ICustomerRet customer4 = (ICustomerRet)GetCustomerRetAt(customers4, i4);
					if (AreStringsEqual(GetIdTypeValue(GetCustomerListId(customer4)), greatGrandparentId))
					{
						topAncestorId = (string)GetIdTypeValue(GetBaseRefListId(GetParentRef(customer4)));
						greatGrandparentName = (string)GetStringTypeValue(GetCustomerName(customer4));
						break;
					}
				}
			}
			catch
			{
			}

			// Look up contacts by the longest available ancestor chain first.
			try
			{
				// This branch runs only when all four ancestor ids are present. In the C, P, G
				// example it is skipped, as is the three-id branch, and the two-id branch matches
				// P or G.
				if (AreStringsDifferent(parentId, "") && AreStringsDifferent(grandparentId, "") && AreStringsDifferent(greatGrandparentId, "") && AreStringsDifferent(topAncestorId, ""))
				{
					CriteriaColumn column = (CriteriaColumn)GetLookupCriteriaColumn(GetLookups(actFramework), MatchNameField);
					// The criteria are joined with Or, and the last one ends with End to close the
					// chain.
					Criteria[] conditions = new Criteria[]
					{
						new Criteria(LogicalOperator.Or, 0, 0, column, OperatorEnum.EqualTo, parentId),
						new Criteria(LogicalOperator.Or, 0, 0, column, OperatorEnum.EqualTo, grandparentId),
						new Criteria(LogicalOperator.Or, 0, 0, column, OperatorEnum.EqualTo, greatGrandparentId),
						new Criteria(LogicalOperator.End, 0, 0, column, OperatorEnum.EqualTo, topAncestorId)
					};
					ContactLookup contactLookup = (ContactLookup)ReplaceContactLookups(GetLookups(actFramework), conditions, true, true);
					// The method returns at once on success. If anything in this block throws,
					// control falls through to the next, shorter chain.
					return (ContactList)GetLookupContacts(contactLookup, null);
				}
			}
			catch
			{
			}
			try
			{
				// This branch needs only the first three ids, so it also covers a chain whose
				// fourth level is missing.
				if (AreStringsDifferent(parentId, "") && AreStringsDifferent(grandparentId, "") && AreStringsDifferent(greatGrandparentId, ""))
				{
					CriteriaColumn column2 = (CriteriaColumn)GetLookupCriteriaColumn(GetLookups(actFramework), MatchNameField);
					Criteria[] conditions2 = new Criteria[]
					{
						new Criteria(LogicalOperator.Or, 0, 0, column2, OperatorEnum.EqualTo, parentId),
						new Criteria(LogicalOperator.Or, 0, 0, column2, OperatorEnum.EqualTo, grandparentId),
						new Criteria(LogicalOperator.End, 0, 0, column2, OperatorEnum.EqualTo, greatGrandparentId)
					};
					ContactLookup contactLookup2 = (ContactLookup)ReplaceContactLookups(GetLookups(actFramework), conditions2, true, true);
					return (ContactList)GetLookupContacts(contactLookup2, null);
				}
			}
			catch
			{
			}
			try
			{
				if (AreStringsDifferent(parentId, "") && AreStringsDifferent(grandparentId, ""))
				{
					CriteriaColumn column3 = (CriteriaColumn)GetLookupCriteriaColumn(GetLookups(actFramework), MatchNameField);
					Criteria[] conditions3 = new Criteria[]
					{
						new Criteria(LogicalOperator.Or, 0, 0, column3, OperatorEnum.EqualTo, parentId),
						new Criteria(LogicalOperator.End, 0, 0, column3, OperatorEnum.EqualTo, grandparentId)
					};
					ContactLookup contactLookup3 = (ContactLookup)ReplaceContactLookups(GetLookups(actFramework), conditions3, true, true);
					return (ContactList)GetLookupContacts(contactLookup3, null);
				}
			}
			catch
			{
			}
			try
			{
				if (AreStringsDifferent(parentId, ""))
				{
					CriteriaColumn column4 = (CriteriaColumn)GetLookupCriteriaColumn(GetLookups(actFramework), MatchNameField);
					// A single criterion closes with End, because no Or chain comes before it.
					Criteria[] conditions4 = new Criteria[]
					{
						new Criteria(LogicalOperator.End, 0, 0, column4, OperatorEnum.EqualTo, parentId)
					};
					ContactLookup contactLookup4 = (ContactLookup)ReplaceContactLookups(GetLookups(actFramework), conditions4, true, true);
					return (ContactList)GetLookupContacts(contactLookup4, null);
				}
			}
			catch
			{
			}
			// The method returns null when the first pass found no parent id or when every
			// applicable lookup threw.
			result = null;
			return result;
		}
	}
}

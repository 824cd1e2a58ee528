/*
 * Finds the Act framework contacts whose column named by MatchNameField equals the given id and
 * returns them as a contact list.
 */
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using System.ServiceProcess;

namespace QTransactionSync.Service
{
    public partial class Service1 : ServiceBase
    {
        private ContactList LookupContacts(string id)
        {
            CriteriaColumn cc_DataVauleType = actFramework.Lookups.GetCriteriaColumn(MatchNameField);
            // Matching uses one equality criterion, so only exact values of that column count as
            // matches.
            Criteria[] criteria = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, cc_DataVauleType, OperatorEnum.EqualTo, id) };
            ContactLookup lookup = actFramework.Lookups.LookupContactsReplace(criteria, true, true);
            ContactList contactList = lookup.GetContacts(null);
            return contactList;
        }
    }
}

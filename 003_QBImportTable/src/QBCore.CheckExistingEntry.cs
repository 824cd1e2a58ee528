/*
 * Finds the first policy of the first contact in CList whose qb_s_InvoiceID equals accountid,
 * returns it or null, and sets the shared ExistFlag: 1 for none or any exception, 2 if its
 * qb_s_DateModified is older than dtms, 3 otherwise. OppFed maps an opportunity field's display
 * name to its internal name.
 */
using System;
using System.Windows.Forms;
using Act.Framework;
using System.Runtime.CompilerServices;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Shared.Collections;


namespace QBImportTable
{
    public partial class QBCore : Act.UI.IPlugin
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CustomSubEntity CheckExistingEntrySolo(DateTime dtms, string accountid, ContactList CList, CustomSubEntityManager<Policy> sopolicy)
        {
            ExistFlag = 1;
            try
            {
                // Only CList[0] is searched; an empty list throws into the catch, giving null and
                // flag 1.
                CustomEntityList<Policy> policies = sopolicy.GetCustomSubEntities(CList[0], (SortCriteria[])null);
                for (int i = 0; i < policies.Count; i++)
                {
                    // The first match is returned, so later policies with the same ID are ignored.
                    if (policies[i].Fields[qb_s_InvoiceID, true].ToString() == accountid)
                    {
                        // An unparsable date also lands in the catch.
                        if (Convert.ToDateTime(policies[i].Fields[qb_s_DateModified, true].ToString()) < dtms)
                        {
                            ExistFlag = 2;
                            return policies[i];
                        }
                        ExistFlag = 3;
                        return policies[i];
                    }
                }
                ExistFlag = 1;
                return null;
            }
            catch
            {
                ExistFlag = 1;
                return null;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public string OppFed(string OppAlias)
        {
            MutableEntityFieldDescriptor[] descriptors = (MutableEntityFieldDescriptor[])GetMutableFieldDescriptors(GetOpportunities(GetActFramework(_act)));
            for (int i = 0; i < descriptors.Length; i++)
            {
                // A display name matching no descriptor makes the method return null.
                if (AreStringsEqual(GetMemberDisplayName(descriptors[i]), OppAlias))
                {
                    return (string)GetMemberName(descriptors[i]);
                }
            }
            return null;
        }

    }

}

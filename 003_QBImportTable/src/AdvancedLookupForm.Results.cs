/*
 * Turns the outcome of a lookup into the contact, company or group list shown in the Act framework
 * UI, and keeps the form's InternalKeys in step across successive lookups. LookupFinalize picks a
 * branch by mode string and RecordType. The "Conflict" mode replaces InternalKeys and shows the
 * given records. The second mode narrows InternalKeys to matching keys and shows the contacts
 * linked to those policies. The third mode widens both InternalKeys and the shown contact list,
 * and the remaining handlers load fields, close the form and release its components.
 */
using Act.Framework;
using Act.Framework.Groups;
using Act.Framework.CustomEntities;
using System.Windows.Forms;
using System;
using Act.Framework.Contacts;
using Act.Framework.Companies;

namespace QBImportTable
{
    public partial class AdvancedLookupForm : Form
    {
        /// <summary>
        /// Copies the first len entries into a new array of exactly that length, so a partly filled
        /// buffer can be passed on without its unused tail. If len exceeds the source length or the
        /// source is null, the catch reports an error and the caller gets null.
        /// </summary>
        public Guid[] TrimGuids(Guid[] IncGS, int len)
        {
            try
            {
                Guid[] RTN = new Guid[len];
                for (int c = 0; c < len; ++c)
                {
                    RTN[c] = IncGS[c];
                }
                return RTN;
            }
            catch
            {
                QBCore.ErrorMessage("Error Trimming Guids");
                return null;
            }
        }

        public void LookupFinalize(string LookupMode, Guid[] Guids, Guid[] EntityGuids)
        {
            // Conflict mode stores the entity keys as the baseline for the later modes, then shows
            // the records whose IDs are in Guids. Record types other than these three only update
            // InternalKeys.
            bool C = LookupMode == "Conflict";
            if (C)
            {
                InternalKeys = EntityGuids;
                bool CCon = RType == RecordType.Contacts;
                if (CCon)
                {
                    ContactList Present = QBCore._act.ActFramework.Contacts.GetContactsByID(null, Guids);
                    QBCore._act.UIContactManager.ShowContactList(Present);
                    return;
                }
                bool CC = RType == RecordType.Companies;
                if (CC)
                {
                    CompanyList Present = QBCore._act.ActFramework.Companies.GetCompaniesByID(null, Guids);
                    // When ComponentsContained is set, the company list goes to LookupConC instead
                    // of being shown here.
                    if (ComponentsContained)
                    {
                        LookupConC(Present);
                        return;
                    }
                    QBCore._act.ActFramework.Lookups.LookupCompanies(Present);
                    QBCore._act.UICompanyManager.ShowCompanyList();
                    return;
                }
                bool CG = RType == RecordType.Groups;
                if (CG)
                {
                    GroupList Present = QBCore._act.ActFramework.Groups.GetGroupsByID(null, Guids);
                    QBCore._act.ActFramework.Lookups.LookupGroups(Present);
                    QBCore._act.UIGroupManager.ShowGroupList();
                }
                return;
            }

            bool P = LookupMode == "<unreadable 2>";
            if (P)
            {
                bool CP = RType == RecordType.Contacts;
                if (!CP)
                {
                    return;
                }
                // TempKeys is sized to InternalKeys because the break lets each entity key match
                // at most once. For example, InternalKeys {a,b,c} and EntityGuids {c,x,a} give
                // TempKeys {c,a,empty} with Found 2, which is trimmed to {c,a}. If repeated entity
                // keys push Found past that size, the exception ends the scan and keeps the
                // matches so far.
                TempKeys = new Guid[InternalKeys.Length];
                int Found = 0;
                try
                {
                    for (int n = 0; n < EntityGuids.Length; ++n)
                    {
                        for (int k = 0; k < InternalKeys.Length; ++k)
                        {
                            if (EntityGuids[n] == InternalKeys[k])
                            {
                                TempKeys[Found] = EntityGuids[n];
                                Found++;
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
                CustomEntityManager CEManager = QBCore._act.ActFramework.CustomEntities;
                CustomSubEntityManager<Policy> PolicyManager = CEManager.GetSubEntityManager<Policy>(descriptor);
                // InternalKeys is narrowed to the matches, so a later lookup in this mode matches
                // only within this smaller set. IDs gets one slot per remaining key.
                InternalKeys = TrimGuids(TempKeys, Found);
                Guid[] IDs = new Guid[InternalKeys.Length];
                CustomEntityList<Policy> Policies = PolicyManager.GetCustomEntitiesByID(null, InternalKeys);
                try
                {
                    // Takes the first contact linked to each policy. A policy with no contact, or
                    // fewer policies returned than keys, leaves that ID as Guid.Empty and the
                    // loop carries on with the next policy.
                    for (int t = 0; t < InternalKeys.Length; ++t)
                    {
                        try
                        {
                            IDs[t] = Policies[t].GetContacts(null)[0].ID;
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                ContactList New = QBCore._act.ActFramework.Contacts.GetContactsByID(null, IDs);
                QBCore._act.UIContactManager.ShowContactList(New);
                return;
            }

            bool A = LookupMode == "<unreadable 3>";
            if (!A)
            {
                return;
            }
            bool AC = RType == RecordType.Contacts;
            if (AC)
            {
                // This mode grows the stored keys rather than replacing them, with the existing
                // InternalKeys first and the new entity keys after them.
                TempKeys = new Guid[InternalKeys.Length + EntityGuids.Length];
                int w = 0;
                for (int i = 0; i < InternalKeys.Length; ++i)
                {
                    TempKeys[w] = InternalKeys[i];
                    w++;
                }
                for (int i = 0; i < EntityGuids.Length; ++i)
                {
                    TempKeys[w] = EntityGuids[i];
                    w++;
                }
                InternalKeys = TempKeys;
                ContactList Current = QBCore._act.ApplicationState.CurrentContactList;
                // The new list is the current contact list followed by Guids. With 3 contacts
                // showing and 2 new Guids, IDs holds 5 entries in that order.
                Guid[] IDs = new Guid[Guids.Length + Current.Count];
                int z = 0;
                for (int f = 0; f < Current.Count; ++f)
                {
                    IDs[z] = Current[f].ID;
                    z++;
                }
                for (int h = 0; h < Guids.Length; ++h)
                {
                    IDs[z] = Guids[h];
                    z++;
                }
                ContactList New = QBCore._act.ActFramework.Contacts.GetContactsByID(null, IDs);
                QBCore._act.UIContactManager.ShowContactList(New);
            }
        }

        public void LookupForm_Load(object sender, EventArgs e)
        {
            FillLookupFields();
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the form's component container before the base form disposes itself.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

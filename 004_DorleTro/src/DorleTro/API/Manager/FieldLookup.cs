/*
 * Resolves user-facing display names to field metadata in the Act framework, reached through the
 * ActHelper.Instance singleton, for opportunity, contact, company and custom-table fields. Each
 * method fetches the full descriptor array again on every call and scans it in order, so the first
 * descriptor whose display name matches wins and null is returned when none matches. Only
 * GetOppField ignores case; the others compare strings exactly. OppFed and ConFedTab return the
 * internal field Name, while the rest return the descriptor itself.
 */
using System;
using Act.Shared;

namespace DorleTro.API.Manager
{
    public class FieldLookup
    {
        public static Act.Framework.MutableEntities.MutableEntityFieldDescriptor GetOppField(string displayName)
        {
            Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] fieldDescriptors = ActHelper.Instance.ActFwk.Opportunities.GetMutableEntityFieldDescriptors();
            for (int i = 0; i < fieldDescriptors.Length; i++)
            {
                // Both sides are lowercased with the current culture, so "Stage" matches "stage";
                // a null displayName throws here instead of returning null.
                if (fieldDescriptors[i].DisplayName.ToLower() == displayName.ToLower())
                    return fieldDescriptors[i];
            }
            return null;
        }

        public static string OppFed(string OppAlias)
        {
            Act.Framework.MutableEntities.MutableEntityFieldDescriptor[] fieldDescriptors = ActHelper.Instance.ActFwk.Opportunities.GetMutableEntityFieldDescriptors();
            for (int i = 0; i < fieldDescriptors.Length; i++)
            {
                // This is an exact, case-sensitive match, so "stage" will not find a field shown
                // as "Stage".
                if (fieldDescriptors[i].DisplayName == OppAlias)
                    return fieldDescriptors[i].Name;
            }
            return null;
        }

        public static Act.Framework.Contacts.ContactFieldDescriptor ConFed(string F)
        {
            Act.Framework.Contacts.ContactFieldDescriptor[] fieldDescriptors = ActHelper.Instance.ActFwk.Contacts.GetContactFieldDescriptors();
            for (int i = 0; i < fieldDescriptors.Length; i++)
            {
                if (fieldDescriptors[i].DisplayName == F)
                    return fieldDescriptors[i];
            }
            return null;
        }

        public static Act.Framework.Companies.CompanyFieldDescriptor CompFed(string F)
        {
            Act.Framework.Companies.CompanyFieldDescriptor[] fieldDescriptors = ActHelper.Instance.ActFwk.Companies.GetCompanyFieldDescriptors();
            for (int i = 0; i < fieldDescriptors.Length; i++)
            {
                if (fieldDescriptors[i].DisplayName == F)
                    return fieldDescriptors[i];
            }
            return null;
        }

        public static string ConFedTab(string DisplayName)
        {
            // Descriptors come from the QSalesDataTable custom entity rather than from one of the
            // built-in entities.
            Act.Framework.CustomEntities.CustomEntityFieldDescriptor[] customEntityFieldDescriptor = ActHelper.Instance.QSalesDataTable.GetCustomEntityFieldDescriptors();
            for (int i = 0; i < customEntityFieldDescriptor.Length; i++)
            {
                if (customEntityFieldDescriptor[i].DisplayName == DisplayName)
                    return customEntityFieldDescriptor[i].Name;
            }
            return null;
        }
    }
}

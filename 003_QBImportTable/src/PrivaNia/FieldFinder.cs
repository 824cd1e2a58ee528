/*
 * Each method maps a display name, as users see it, to the matching field of opportunities,
 * contacts, companies or the custom sales table. Each fetches its descriptor list from QBCore on
 * every call and scans it in order. It stops at the first descriptor whose DisplayName equals the
 * input exactly and case-sensitively. If nothing matches it returns null. QBCore's framework and
 * table must be set up before any call.
 */
using System;
using System.Windows.Forms;
using Act.Framework.MutableEntities;
using Act.UI;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using QBImportTable;


namespace PrivaNia
{
    public class FieldFinder
    {
        /// <summary>
        /// Returns the internal Name rather than the descriptor, so callers get a name they can
        /// pass on to other framework calls.
        /// </summary>
        public static string FindOpportunityFieldName(string OppAlias)
        {
            MutableEntityFieldDescriptor[] Opp_FeldDesc;
            int i;
            bool IsMatch;
            string FieldNameO;
            // The list is fetched anew on each call, so every lookup costs one framework query
            // plus a linear scan.
            Opp_FeldDesc = QBCore._act.ActFramework.Opportunities.GetMutableEntityFieldDescriptors();
            FieldNameO = null;

            for (i = 0; i < Opp_FeldDesc.Length; i++)
            {
                IsMatch = Opp_FeldDesc[i].DisplayName == OppAlias;

                if (IsMatch == true)
                {
                    FieldNameO = Opp_FeldDesc[i].Name;
                    break;
                }
            }

            return FieldNameO;
        }

        /// <summary>
        /// Returns the whole contact descriptor so callers can use its other members, or null when
        /// no display name matches.
        /// </summary>
        public static ContactFieldDescriptor FindContactField(string F)
        {
            var CO_FeldDesc = QBCore._act.ActFramework.Contacts.GetContactFieldDescriptors();
            int i;
            bool IsMatch;
            ContactFieldDescriptor FieldNameCO = null;

            for (i = 0; i < CO_FeldDesc.Length; i++)
            {
                IsMatch = CO_FeldDesc[i].DisplayName == F;
                if (IsMatch)
                {
                    FieldNameCO = CO_FeldDesc[i];
                    break;
                }
            }

            return FieldNameCO;
        }

        public static CompanyFieldDescriptor CompFed(String F)
        {
            var Comp_FeldDesc = QBCore._act.ActFramework.Companies.GetCompanyFieldDescriptors();
            int i;
            CompanyFieldDescriptor FieldNameComp = null;

            for (i = 0; i < Comp_FeldDesc.Length; i++)
            {
                // The break keeps the first company field when two share a display name.
                if (Comp_FeldDesc[i].DisplayName == F)
                {
                    FieldNameComp = Comp_FeldDesc[i];
                    break;
                }
            }
            return FieldNameComp;
        }

        public static string ConFedTab(string DisplayName)
        {
            // Reads the custom table held in QBCore.QSalesDataTable, so it needs that table
            // assigned first.
            var Custom_FeldDesc = QBCore.QSalesDataTable.GetCustomEntityFieldDescriptors();
            int i;
            bool IsMatch;
            string FieldNameCusttabi = null;

            for (i = 0; i < Custom_FeldDesc.Length; i++)
            {
                IsMatch = Custom_FeldDesc[i].DisplayName == DisplayName;
                if (IsMatch)
                {
                    FieldNameCusttabi = Custom_FeldDesc[i].Name;
                    break;
                }
            }

            return FieldNameCusttabi;
        }
    }
}

/*
 * Resolves, in one pass, the framework objects the rest of QBCore reads and writes during
 * QuickBooks import, and stores each in a shared field of the partial class. These objects are a
 * contact custom sub-entity, two pick lists, a set of name strings, and many contact, company and
 * opportunity field descriptors. Some lookups are wrapped in empty catch blocks so setup carries
 * on past them; the rest run unguarded and let any exception reach the caller. The method returns
 * false only when the custom sub-entity cannot be resolved or probed. Otherwise it checks two
 * descriptors, may offer a configuration dialog, and returns true. Until this method runs, code
 * reading these fields sees their default or earlier values.
 */
using System;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;
using Act.Framework.CustomEntities;
using System.Windows.Forms;
using QBImportTable.Services;

namespace QBImportTable
{
    public partial class QBCore : Act.UI.IPlugin
    {
        /// <summary>
        /// Runs in a fixed order: the two loaders, the year-five probe, the custom sub-entity
        /// lookup, the pick lists, the name strings, the field descriptors, and last the
        /// missing-field check and prompt. NoInlining stops the JIT from inlining this method into
        /// its callers. There are only two false exits, both in the sub-entity section. An
        /// exception from an unguarded lookup or cast leaves the method as an exception, not as
        /// false, and any fields assigned before it keep their new values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SetupDescriptor()
        {
            #region SetupDescriptor
            // Set only by the mapping validation near the end. It stays false when both checked
            // descriptors resolve to non-null values.
            bool missingFields = false;
            // Stays null unless the user answers Yes to the configuration prompt at the end.
            BuildFields dlg = null;
            try
            {
                // Both loader calls run first and have their exceptions swallowed. Setup continues
                // whether or not either one succeeded, and nothing later checks their outcome.
                LoadQBRefresh();
            }
            catch { }
            // Swallowed the same way as LoadQBRefresh, so a failure here leaves no trace in the
            // return value.
            try {
                LoadCMapper();
            }
            catch {  }

            try
            {
                // Probes the four-years-ago total field on its own so year5 can record that it
                // exists. This block only ever sets year5 to true and never clears it, and a throw
                // from the lookup leaves year5 unchanged.
                bool yearFlag5 = ConnectToEds("QuickBooks Total Four Years Ago Total") != null;
                if (yearFlag5) { year5 = true; }
            }
            catch { }

            #region Custom entity lookup
            // Takes the contact sub-entities from the framework's custom entity collection. The
            // cast to CustomEntityDescriptor[] throws InvalidCastException if another type comes
            // back, and nothing here catches that.
            CustomEntityDescriptor[] coll = (CustomEntityDescriptor[])GetCustomSubEntities(GetCustomEntities(GetActFramework(_act)), Act.Framework.RecordType.Contact);
            // The loop never breaks, so when several descriptors share the display name, the last
            // match is kept. With no match, descriptor is not assigned here and keeps whatever
            // value it held before this call.
            for (int i = 0; i < coll.Length; i++)
            {
                if (AreStringsEqual(GetCustomEntityDisplayName(coll[i]), "CustomEntityName"))
                {
                    descriptor = coll[i];
                }
            }

            // Requests a Policy sub-entity manager purely as a probe of the chosen descriptor. The
            // result is discarded, and any exception ends setup with false before the pick-list
            // and field-descriptor lookups run.
            try
            {
                ((CustomEntityManager)GetCustomEntities(GetActFramework(_act))).GetSubEntityManager<Policy>(descriptor);
            }
            catch
            {
                return false;
            }
            // Covers the case where the probe above did not throw but no descriptor is set. This
            // and the catch above are the only false returns.
            if (descriptor == null)
            {
                return false;
            }
            #endregion

            try
            {
                #region Sales Totals bypass for filters
                // The first item of the sales-total pick list supplies two values: its Value,
                // converted with ParseInt, becomes SalesTotalIndex, and its Description becomes
                // SalesTotalSearch.
                SalesModPL = (Act.Framework.PickLists.PickList)GetPickList(GetPickLists(GetActFramework(_act)), "Sales Total Modifications");
                SalesTotalIndex = ParseInt(GetPickListItemValue(GetPickListItemAt(GetPickListItems(SalesModPL), 0)).ToString());
                SalesTotalSearch = GetPickListItemDescription(GetPickListItemAt(GetPickListItems(SalesModPL), 0)).ToString();
                // Set last, so the flag is true only when every step above completed without an
                // exception.
                SalesTotalBypass = true;
                #endregion
            }
            catch
            {
                // Reached on any throw in the block above. SalesModPL, SalesTotalIndex or
                // SalesTotalSearch may already hold new values assigned before the failure, so
                // read them only when SalesTotalBypass is true.
                SalesTotalBypass = false;
            }
            try
            {
                #region Custom fields as union
                // Each of the ten slots finds the item whose Value is the literal "Custom Field N"
                // and keeps its Description as the display name. All ten share one try, so the
                // first failing lookup stops the rest: earlier slots keep their new names and
                // later slots keep their prior values, with no flag recording which.
                Act.Framework.PickLists.PickList Custom = (Act.Framework.PickLists.PickList)GetPickList(GetPickLists(GetActFramework(_act)), "QuickBooks Custom Fields");
                Custom1Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 1"));
                Custom2Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 2"));
                Custom3Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 3"));
                Custom4Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 4"));
                Custom5Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 5"));
                Custom6Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 6"));
                Custom7Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 7"));
                Custom8Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 8"));
                Custom9Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 9"));
                Custom10Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(Custom), "Custom Field 10"));
                #endregion
            }
            catch{}

            #region QuickBooks sales order
            #region QuickBooks Sales order names
            // The QB_s_ and QB_d_ names are fetched as strings through FindEdsTable with no try.
            // An exception, or a non-string result failing the cast, ends setup with an exception
            // rather than false. A null result is stored as null.
            qb_s_ShipDate = (string)FindEdsTable("QB_s_ShipDate");
            qb_s_SalesTax = (string)FindEdsTable("QB_s_SalesTax");
            qb_s_BalanceRemaining = (string)FindEdsTable("QB_s_BalanceRemaining");
            qb_s_DueDate = (string)FindEdsTable("QB_s_DueDate");
            qb_s_DateModified = (string)FindEdsTable("QB_s_DateModified");
            qb_s_Date = (string)FindEdsTable("QB_s_Date");
            qb_s_Type = (string)FindEdsTable("QB_s_Type");
            qb_s_Number = (string)FindEdsTable("QB_s_Number");
            qb_s_Amount = (string)FindEdsTable("QB_s_Amount");
            qb_s_Terms = (string)FindEdsTable("QB_s_Terms");
            qb_s_ShipVia = (string)FindEdsTable("QB_s_ShipVia");
            qb_s_Rep = (string)FindEdsTable("QB_s_Rep");
            qb_s_PO = (string)FindEdsTable("QB_s_PO");
            qb_s_Class = (string)FindEdsTable("QB_s_Class");
            qb_s_InvoiceID = (string)FindEdsTable("QB_s_InvoiceID");
            qb_s_CustomerName = (string)FindEdsTable("QB_s_CustomerName");
            // The QB_d_ names are read in the same way as the QB_s_ names above; the keys are
            // passed exactly as written, so renaming a key here changes which entry is found.
            qb_d_ItemDesc = (string)FindEdsTable("QB_d_ItemDesc");
            qb_d_ItemNum = (string)FindEdsTable("QB_d_ItemNum");
            qb_d_Qty = (string)FindEdsTable("QB_d_Qty");
            qb_d_Price = (string)FindEdsTable("QB_d_Price");
            qb_d_Amount = (string)FindEdsTable("QB_d_Amount");
            // The QB_d_UM key is stored in UnitOfMeasureField rather than in a qb_d_ field, so
            // code looking for this name must read that field.
            UnitOfMeasureField = (string)FindEdsTable("QB_d_UM");
            qb_d_isActive = (string)FindEdsTable("QB_d_isActive");
            qb_d_Bill = (string)FindEdsTable("QB_d_Bill");
            qb_d_Ship = (string)FindEdsTable("QB_d_Ship");
            // The QB_s_Memo key fills qb_Memo, whose name drops the s_ part, even though it is
            // grouped with the QB_s_ entries.
            qb_Memo = (string)FindEdsTable("QB_s_Memo");
            #endregion
            #region QuickBooks Sales order Custom Field Names
            // Five detail custom-field names, unguarded, unlike the ten pick-list display names
            // above, which sit inside a try.
            qb_d_Custom1 = (string)FindEdsTable("QB_d_Custom1");
            qb_d_Custom2 = (string)FindEdsTable("QB_d_Custom2");
            qb_d_Custom3 = (string)FindEdsTable("QB_d_Custom3");
            qb_d_Custom4 = (string)FindEdsTable("QB_d_Custom4");
            qb_d_Custom5 = (string)FindEdsTable("QB_d_Custom5");
            #endregion
            #endregion

            #region QB Field descriptors
            #region QuickBooks ToDo Stuff
            // Contact descriptors come from ConnectToEds and company descriptors from
            // ResolveCompanyFile, each with an explicit cast. A cast of null gives null, so a
            // lookup returning null leaves the field null without stopping setup. Only the two
            // checks in the mapping validation act on such nulls.
            fd_030 = (ContactFieldDescriptor)ConnectToEds("QuickBooks 030");
            fd_3160 = (ContactFieldDescriptor)ConnectToEds("QuickBooks 3160");
            fd_6190 = (ContactFieldDescriptor)ConnectToEds("QuickBooks 61-90");
            fd_91 = (ContactFieldDescriptor)ConnectToEds("QuickBooks 90");
            fd_120 = (ContactFieldDescriptor)ConnectToEds("QuickBooks 120");
            fd_PDT = (ContactFieldDescriptor)ConnectToEds("QuickBooks PDT");
            fd_QBAccount = (ContactFieldDescriptor)ConnectToEds("QuickBooks Account");
            fd_Rep = (ContactFieldDescriptor)ConnectToEds("QuickBooks Rep");
            // Most contact descriptors in this method have a company twin looked up under the
            // identical name and held in an fdC_, cf, cd or QBC_ field. A change to one name
            // usually needs the matching change on the other side.
            fdC_QBAccount = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Account");
            fdC_Rep = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Rep");
            fdC_030 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks 030");
            fdC_3160 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks 3160");
            fdC_6190 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks 61-90");
            fdC_91 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks 90");
            fdC_120 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks 120");
            fdC_PDT = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks PDT");
            fdC_CreditLimit = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Credit Limit");
            fdC_Terms = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Terms");
            // The credit-limit and terms contact descriptors are looked up after their company
            // twins, but nothing here depends on that order.
            fd_CreditLimit = (ContactFieldDescriptor)ConnectToEds("QuickBooks Credit Limit");
            fd_Terms = (ContactFieldDescriptor)ConnectToEds("QuickBooks Terms");
            dLastOrderDate = (ContactFieldDescriptor)ConnectToEds("QuickBooks Last Order Date");
            #endregion
            #region QuickBooks Four Years Ago
            // Each year block resolves twelve monthly descriptors plus YTD and Total, from four
            // years ago down to the current year. The field suffixes run 01 to 12 in calendar
            // order from Jan to Dec.
            fSTprev4_01 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Jan");
            fSTprev4_02 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Feb");
            fSTprev4_03 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Mar");
            fSTprev4_04 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Apr");
            fSTprev4_05 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago May");
            fSTprev4_06 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Jun");
            fSTprev4_07 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Jul");
            fSTprev4_08 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Aug");
            fSTprev4_09 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Sep");
            fSTprev4_10 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Oct");
            fSTprev4_11 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Nov");
            fSTprev4_12 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Dec");
            fSTprev4_YTD = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago YTD");
            // This is the same name the year5 probe used at the start, now stored as a descriptor.
            // Unlike that probe, it sits outside a try.
            fSTprev4_Total = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Four Years Ago Total");
            #endregion
            #region QuickBooks Three Years Ago
            // Same twelve-month-plus-YTD-plus-Total shape as the block above, shifted to the
            // three-years-ago names.
            fSTprev3_01 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Jan");
            fSTprev3_02 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Feb");
            fSTprev3_03 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Mar");
            fSTprev3_04 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Apr");
            fSTprev3_05 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago May");
            fSTprev3_06 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Jun");
            fSTprev3_07 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Jul");
            fSTprev3_08 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Aug");
            fSTprev3_09 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Sep");
            fSTprev3_10 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Oct");
            fSTprev3_11 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Nov");
            fSTprev3_12 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Dec");
            fSTprev3_YTD = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago YTD");
            fSTprev3_Total = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Three Years Ago Total");
            #endregion
            #region QuickBooks Two Years Ago
            // Same shape again for the two-years-ago names; every lookup is unguarded.
            fSTprev2_01 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Jan");
            fSTprev2_02 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Feb");
            fSTprev2_03 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Mar");
            fSTprev2_04 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Apr");
            fSTprev2_05 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago May");
            fSTprev2_06 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Jun");
            fSTprev2_07 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Jul");
            fSTprev2_08 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Aug");
            fSTprev2_09 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Sep");
            fSTprev2_10 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Oct");
            fSTprev2_11 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Nov");
            fSTprev2_12 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Dec");
            fSTprev2_YTD = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago YTD");
            fSTprev2_Total = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Two Years Ago Total");
            #endregion
            #region QuickBooks Last Year
            // Same shape for last year's names, except that the YTD name differs, as noted below.
            fSTprev_01 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Jan");
            fSTprev_02 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Feb");
            fSTprev_03 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Mar");
            fSTprev_04 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Apr");
            fSTprev_05 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year May");
            fSTprev_06 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Jun");
            fSTprev_07 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Jul");
            fSTprev_08 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Aug");
            fSTprev_09 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Sep");
            fSTprev_10 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Oct");
            fSTprev_11 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Nov");
            fSTprev_12 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Dec");
            // The last-year YTD descriptor is looked up under the literal name "QuickBooks Total
            // Last Year 2", not a YTD suffix. The company block repeats this string, so both must
            // change together.
            fSTprev_YTD = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year 2");
            fSTprev_Total = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Last Year Total");
            #endregion
            #region QuickBooks Current Year
            // The current-year block has monthly and YTD descriptors but no Total descriptor,
            // unlike the four earlier years.
            fSTcur_01 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Jan");
            fSTcur_02 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Feb");
            fSTcur_03 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Mar");
            fSTcur_04 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Apr");
            fSTcur_05 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year May");
            fSTcur_06 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Jun");
            fSTcur_07 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Jul");
            fSTcur_08 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Aug");
            fSTcur_09 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Sep");
            fSTcur_10 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Oct");
            fSTcur_11 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Nov");
            fSTcur_12 = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This Year Dec");
            // The current-year YTD name is the literal "QuickBooks Total This YTD", shorter than
            // the monthly names. The company block below uses the same string.
            fSTcur_YTD = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total This YTD");
            #endregion
            #endregion
            #region Company Field descriptors
            // The company last-order-date descriptor pairs with dLastOrderDate on the contact
            // side.
            cdLastOrderDate = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Last Order Date");
            #region QuickBooks Four Years Ago
            // Company-side year blocks mirror the contact blocks name for name, including the odd
            // YTD names and the missing current-year Total.
            cfSTprev4_01 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Jan");
            cfSTprev4_02 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Feb");
            cfSTprev4_03 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Mar");
            cfSTprev4_04 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Apr");
            cfSTprev4_05 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago May");
            cfSTprev4_06 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Jun");
            cfSTprev4_07 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Jul");
            cfSTprev4_08 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Aug");
            cfSTprev4_09 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Sep");
            cfSTprev4_10 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Oct");
            cfSTprev4_11 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Nov");
            cfSTprev4_12 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Dec");
            cfSTprev4_YTD = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago YTD");
            cfSTprev4_Total = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Four Years Ago Total");
            #endregion
            #region QuickBooks Three Years Ago
            cfSTprev3_01 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Jan");
            cfSTprev3_02 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Feb");
            cfSTprev3_03 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Mar");
            cfSTprev3_04 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Apr");
            cfSTprev3_05 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago May");
            cfSTprev3_06 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Jun");
            cfSTprev3_07 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Jul");
            cfSTprev3_08 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Aug");
            cfSTprev3_09 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Sep");
            cfSTprev3_10 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Oct");
            cfSTprev3_11 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Nov");
            cfSTprev3_12 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Dec");
            cfSTprev3_YTD = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago YTD");
            cfSTprev3_Total = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Three Years Ago Total");
            #endregion
            #region QuickBooks Two Years Ago
            cfSTprev2_01 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Jan");
            cfSTprev2_02 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Feb");
            cfSTprev2_03 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Mar");
            cfSTprev2_04 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Apr");
            cfSTprev2_05 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago May");
            cfSTprev2_06 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Jun");
            cfSTprev2_07 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Jul");
            cfSTprev2_08 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Aug");
            cfSTprev2_09 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Sep");
            cfSTprev2_10 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Oct");
            cfSTprev2_11 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Nov");
            cfSTprev2_12 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Dec");
            cfSTprev2_YTD = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago YTD");
            cfSTprev2_Total = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Two Years Ago Total");
            #endregion
            #region QuickBooks Last Year
            cfSTprev_01 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Jan");
            cfSTprev_02 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Feb");
            cfSTprev_03 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Mar");
            cfSTprev_04 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Apr");
            cfSTprev_05 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year May");
            cfSTprev_06 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Jun");
            cfSTprev_07 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Jul");
            cfSTprev_08 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Aug");
            cfSTprev_09 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Sep");
            cfSTprev_10 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Oct");
            cfSTprev_11 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Nov");
            cfSTprev_12 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Dec");
            // Same literal last-year YTD name as the contact lookup above.
            cfSTprev_YTD = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year 2");
            cfSTprev_Total = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Last Year Total");
            #endregion
            #region QuickBooks Current Year
            cfSTcur_01 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Jan");
            cfSTcur_02 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Feb");
            cfSTcur_03 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Mar");
            cfSTcur_04 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Apr");
            cfSTcur_05 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year May");
            cfSTcur_06 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Jun");
            cfSTcur_07 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Jul");
            cfSTcur_08 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Aug");
            cfSTcur_09 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Sep");
            cfSTcur_10 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Oct");
            cfSTcur_11 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Nov");
            cfSTcur_12 = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This Year Dec");
            cfSTcur_YTD = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total This YTD");
            #endregion
            #endregion
            #region Customer descriptors
            // Customer-level totals, billing, type, parent, payment, pricing, tax and job
            // descriptors, resolved in contact and company pairs with no try.
            fdC_TotalSales = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Sales");
            fdC_FirstInvoiceDate = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks First Invoice Date");
            fdC_AvgSaleAmt = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Avg. Sale Amt.");
            fd_TotalSales = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Sales");
            fd_FirstInvoiceDate = (ContactFieldDescriptor)ConnectToEds("QuickBooks First Invoice Date");
            fd_AvgSaleAmt = (ContactFieldDescriptor)ConnectToEds("QuickBooks Avg. Sale Amt.");
            // The billing-contact name lands in QB_CustomerName and QBC_CustomerName, not in fd_
            // or fdC_ fields.
            QB_CustomerName = (ContactFieldDescriptor)ConnectToEds("QuickBooks Billing Contact");
            QB_RecordType = (ContactFieldDescriptor)ConnectToEds("QuickBooks Type");
            QB_ParentQBID = (ContactFieldDescriptor)ConnectToEds("QuickBooks Parent Internal ID");
            QBC_CustomerName = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Billing Contact");
            QBC_RecordType = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Type");
            QBC_ParentQBID = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Parent Internal ID");
            QB_LastPaymentDate = (ContactFieldDescriptor)ConnectToEds("QuickBooks Last Payment Date");
            QB_LastPaymentAmount = (ContactFieldDescriptor)ConnectToEds("QuickBooks Last Payment Amount");
            QBC_LastPaymentDate = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Last Payment Date");
            QBC_LastPaymentAmount = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Last Payment Amount");
            try
            {
                // Of the descriptor lookups in this method, only this one is wrapped in a try. Its
                // failure leaves QB_DefaultShipTo at its prior value without stopping setup, and
                // there is no company twin. The name's spelling is passed exactly as written.
                QB_DefaultShipTo = (ContactFieldDescriptor)ConnectToEds("Quickbooks Ship to Contact");
            }
            catch { }
            // The contact internal-ID descriptor resolved here also gates the configuration prompt
            // below.
            fd_QBInternalID = (ContactFieldDescriptor)ConnectToEds("QuickBooks Internal ID");
            fdC_QBInternalID = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Internal ID");
            // Price-level and total-balance descriptors, resolved in contact and company pairs
            // like the rest.
            fd_PriceLevel = (ContactFieldDescriptor)ConnectToEds("QuickBooks Price Level");
            fd_TotalBalance = (ContactFieldDescriptor)ConnectToEds("QuickBooks Total Balance");
            fdC_PriceLevel = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Price Level");
            fdC_TotalBalance = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Total Balance");
            // The resale-number contact descriptor is one of the two values tested in the mapping
            // validation.
            fd_ResaleNum = (ContactFieldDescriptor)ConnectToEds("QuickBooks Resale Number");
            fd_JobStatus = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job Status");
            fd_JobStartDate = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job Start Date");
            fd_JobProjectedEndDate = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job Projected End Date");
            fd_JobEndDate = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job End Date");
            fd_JobDesc = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job Description");
            fd_JobType = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job Type");
            fdC_ResaleNum = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Resale Number");
            fdC_JobStatus = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job Status");
            fdC_JobStartDate = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job Start Date");
            fdC_JobProjectedEndDate = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job Projected End Date");
            fdC_JobEndDate = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job End Date");
            fdC_JobDesc = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job Description");
            fdC_JobType = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job Type");
            // QB_Type and QBC_Type use the same "QuickBooks Job Type" name as fd_JobType and
            // fdC_JobType, so each side holds two fields resolved from one name.
            QB_Type = (ContactFieldDescriptor)ConnectToEds("QuickBooks Job Type");
            QBC_Type = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Job Type");
            // The tax-code contact descriptor is the second value tested in the mapping
            // validation.
            fd_TaxCode = (ContactFieldDescriptor)ConnectToEds("QuickBooks Tax Code");
            fd_TaxItem = (ContactFieldDescriptor)ConnectToEds("QuickBooks Tax Item");
            fdC_TaxCode = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Tax Code");
            fdC_TaxItem = (CompanyFieldDescriptor)ResolveCompanyFile("QuickBooks Tax Item");
            #endregion

            #region Mapping Validation
            // Only the resale-number and tax-code contact descriptors are checked. A null in
            // either marks setup as needing configuration, while nulls in any other field pass
            // without effect here.
            if (fd_ResaleNum == null)
            {
                missingFields = true;
            }
            if (fd_TaxCode == null)
            {
                missingFields = true;
            }
            // The opportunity internal-ID name is fetched as a string at this point but plays no
            // part in the missing-field test. Like the other string lookups, it runs unguarded.
            fdO_QBID = (string)LookupEdsOpportunity("QuickBooks Opportunity Internal ID");
            #endregion

            #region WarningDialog
            // The prompt appears only when all three conditions hold: the internal-ID contact
            // descriptor is non-null, a checked descriptor is null, and
            // CanLaunchAdminSilently(_act) returns true. For example, an internal ID present with
            // the tax code null and the admin check true shows the prompt; with the internal ID
            // null, no prompt appears however many fields are missing.
            if (fd_QBInternalID != null && missingFields && CanLaunchAdminSilently(_act))
            {
                DialogResult result = DialogBox.Show("Action needed", "There are some settings specific to your setup that require updating in order to use this version. \r\n Begin configuration of QBSalesForAct?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Only an explicit Yes opens the form; No leaves setup as it is, and the method
                // still returns true.
                bool b = result == DialogResult.Yes;
                if (b)
                {
                    // The form is shown through ShowFormDialog and then passed to
                    // DisposeComponent2. The lookups above are not repeated afterwards, so
                    // descriptors that were null stay null for the rest of this call.
                    dlg = new BuildFields();
                    ShowFormDialog(dlg);
                    DisposeComponent2(dlg);
                }
            }
            #endregion

            // Reached whether or not fields were missing or the dialog was accepted. True means
            // only that the custom sub-entity resolved and no unguarded lookup threw.
            return true;
            #endregion
        }
    }
}

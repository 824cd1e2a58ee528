/*
 * Looks up the Act framework field descriptors and column names that the rest of ActHelper works
 * with, and stores each one in an instance field of this partial class. SetupDescriptor first
 * probes one totals field to set year5. It then finds the sales custom entity by display name and
 * checks that a sub-entity manager can be built for it, returning false if that fails. Next it
 * reads an optional pick list into the sales-total settings and picks three fields out of the
 * sales tables. It then converts a long series of keys into contact, company, table and
 * opportunity descriptors, with the contact and company lookups sharing the same keys. A true
 * result means every unguarded assignment after the entity check has run.
 */
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// Returns false only when the sales custom entity is not found or its sub-entity manager
        /// cannot be created, and returns true once every descriptor below has been assigned.
        /// Exceptions from the unguarded conversions propagate to the caller rather than becoming
        /// false. NoInlining stops the JIT from inlining this method into its callers. Fields
        /// assigned before a failure keep their new values. Fields whose lookup is skipped or
        /// throws keep whatever they held before, so a repeated call does not reset them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetupDescriptor()
        {
            // The probe uses the same key that later fills fSTprev4_Total, so year5 tracks whether
            // that totals field resolves. This method only ever sets year5 to true; a null result
            // or an exception leaves its earlier value in place.
            try
            {
                if (ConvertFromFed(GetLocalizedString(9352)) != null)
                    year5 = true;
            }
            catch
            {
                // ignored
            }

            // Lists the custom entity descriptors from the framework's custom entity manager. The
            // cast assumes the helper returns a CustomEntityDescriptor array, and the loop below
            // needs that array to be non-null.
            var customEntitiesResult =
                (CustomEntityDescriptor[]) GetCustomEntityDescriptors(ReadCustomEntities(ActFwk), default(RecordType));
            // Every descriptor is checked without breaking out, so if two entities share the
            // matching display name, the last one in the array wins. With no match,
            // QSalesDataDescriptor is not touched and keeps any value from an earlier call.
            for (var i = 0; i < customEntitiesResult.Length; i++)
            {
                if (AreStringsEqual(GetCustomEntityDisplayName(customEntitiesResult[i]), GetLocalizedString(9382)))
                    QSalesDataDescriptor = customEntitiesResult[i];
            }

            // The returned manager is discarded; the call only checks that the framework accepts
            // the descriptor for sub-entities. It runs before the null check, so for a null
            // descriptor the method returns false whether or not this call throws.
            try
            {
                ((CustomEntityManager) ReadCustomEntities(ActFwk)).GetSubEntityManager<CustomSubEntity>(QSalesDataDescriptor);
            }
            catch
            {
                // No descriptor below is assigned on this path; year5 and QSalesDataDescriptor
                // keep what the steps above gave them.
                return false;
            }

            // This check is reached only when the sub-entity probe did not throw.
            if (QSalesDataDescriptor == null)
                return false;
            // The pick list is optional. A null lookup skips the two reads but still counts as
            // success, so SalesTotalBypass becomes true both when the list is read and when it is
            // absent.
            try
            {
                // The pick list is looked up by name in the framework's pick list collection and
                // cast to PickList before the null test.
                SalesModPL = (PickList) GetPickList(GetPickLists(ActFwk), GetLocalizedString(9408));
                if (SalesModPL != null)
                {
                    // Only the item at index 0 is read. Its value goes through ToString and then
                    // ConvertToInt, so if a helper throws on a value that cannot be converted or
                    // on an empty list, control lands in the catch.
                    SalesTotalIndex = ConvertToInt(GetPickListItemValue(GetPickListItemAt(GetPickListItems(SalesModPL), 0)).ToString());
                    // The description of that same first item is stored here. It is read after the
                    // index, so a failure while reading the index leaves this field unchanged.
                    SalesTotalSearch = GetPickListItemDescription(GetPickListItemAt(GetPickListItems(SalesModPL), 0)).ToString();
                }

                SalesTotalBypass = true;
            }
            catch
            {
                // A failure anywhere in the block lands here. SalesModPL may already hold the new
                // list, while SalesTotalIndex and SalesTotalSearch keep their previous values.
                SalesTotalBypass = false;
            }

            // QSalesDataTable and QSalesItemsTable are not set in this method. When either is
            // null, its descriptor array is null and the matching searches below yield null
            // through the ?. operator.
            var qSalesFD =
                (MutableEntityFieldDescriptor[]) (QSalesDataTable != null ? GetMutableFieldDescriptors(QSalesDataTable) : null);
            var qSalesIFD =
                (MutableEntityFieldDescriptor[]) (QSalesItemsTable != null ? GetMutableFieldDescriptors(QSalesItemsTable) : null);
            // Each search lowercases the field's display name before comparing it with the
            // resolved key. FirstOrDefault takes the first matching field in array order, or null
            // when none matches. The helpers are called through PredicateCache rather than through
            // the instance methods used elsewhere in this method.
            qbfd_InvoiceId = qSalesFD?.FirstOrDefault(x => PredicateCache.AreStringsEqual(PredicateCache.LowerCaseText(PredicateCache.GetDisplayName(x)), PredicateCache.ResolveString(23866)));
            qbfd_DateModified = qSalesFD?.FirstOrDefault(x => PredicateCache.AreStringsEqual(PredicateCache.LowerCaseText(PredicateCache.GetDisplayName(x)), PredicateCache.ResolveString(23890)));
            // This search runs over the items table array, not the sales data array, so it depends
            // only on QSalesItemsTable.
            qbfdi_QbSalesData = qSalesIFD?.FirstOrDefault(x => PredicateCache.AreStringsEqual(PredicateCache.LowerCaseText(PredicateCache.GetDisplayName(x)), PredicateCache.ResolveString(23920)));

            // From here through the custom columns, each key is turned into a column name by the
            // table conversion and cast to string. None of these calls is guarded, so an exception
            // stops the method with no return value and leaves the later fields as they were.
            qb_s_ShipDate = (string) ConvertTableFromFed(GetLocalizedString(9444));
            // Unlike its neighbours, this is a contact field descriptor, not a column name. It
            // uses the same key and conversion as fd_TotalBalance further down.
            fSTTotal = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(9466));
            qb_s_SalesTax = (string) ConvertTableFromFed(GetLocalizedString(9502));
            qb_s_BalanceRemaining = (string) ConvertTableFromFed(GetLocalizedString(9524));
            qb_s_DueDate = (string) ConvertTableFromFed(GetLocalizedString(9562));
            qb_s_DateModified = (string) ConvertTableFromFed(GetLocalizedString(9582));
            qb_s_Date = (string) ConvertTableFromFed(GetLocalizedString(9612));
            qb_s_Type = (string) ConvertTableFromFed(GetLocalizedString(9624));
            qb_s_Number = (string) ConvertTableFromFed(GetLocalizedString(9636));
            qb_s_Amount = (string) ConvertTableFromFed(GetLocalizedString(9652));
            qb_s_Terms = (string) ConvertTableFromFed(GetLocalizedString(9668));
            qb_s_ShipVia = (string) ConvertTableFromFed(GetLocalizedString(9682));
            qb_s_Rep = (string) ConvertTableFromFed(GetLocalizedString(9702));
            qb_s_PO = (string) ConvertTableFromFed(GetLocalizedString(9712));
            qb_s_Class = (string) ConvertTableFromFed(GetLocalizedString(9720));
            qb_s_InvoiceID = (string) ConvertTableFromFed(GetLocalizedString(9734));
            qb_s_Net_Total = (string) ConvertTableFromFed(GetLocalizedString(14462));
            qb_s_CustomerName = (string) ConvertTableFromFed(GetLocalizedString(9758));
            // The qb_d_ names take their columns from the same table conversion as the qb_s_ ones;
            // the prefix alone does not change which conversion is used.
            qb_d_ItemDesc = (string) ConvertTableFromFed(GetLocalizedString(9788));
            qb_d_ItemNum = (string) ConvertTableFromFed(GetLocalizedString(9814));
            qb_d_Qty = (string) ConvertTableFromFed(GetLocalizedString(9838));
            qb_d_Price = (string) ConvertTableFromFed(GetLocalizedString(9852));
            qb_d_Amount = (string) ConvertTableFromFed(GetLocalizedString(9870));
            qb_d_UM = (string) ConvertTableFromFed(GetLocalizedString(9890));
            qb_d_isActive = (string) ConvertTableFromFed(GetLocalizedString(9902));
            qb_d_Bill = (string) ConvertTableFromFed(GetLocalizedString(9918));
            qb_d_Ship = (string) ConvertTableFromFed(GetLocalizedString(9930));
            // qb_Memo has neither prefix but goes through the same conversion.
            qb_Memo = (string) ConvertTableFromFed(GetLocalizedString(9942));
            // The five custom columns are resolved in order from one to five, each from its own
            // key, independently of the others.
            qb_d_Custom1 = (string) ConvertTableFromFed(GetLocalizedString(9954));
            qb_d_Custom2 = (string) ConvertTableFromFed(GetLocalizedString(9976));
            qb_d_Custom3 = (string) ConvertTableFromFed(GetLocalizedString(9998));
            qb_d_Custom4 = (string) ConvertTableFromFed(GetLocalizedString(10020));
            qb_d_Custom5 = (string) ConvertTableFromFed(GetLocalizedString(10042));

            // Contact descriptors and their company counterparts are built from the same keys. For
            // example, the key behind fd_QBAccount is also passed to ConvertCompanyFromFed for
            // fdC_QBAccount, so changing a key means changing both places.
            fd_030 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10064));
            fd_3160 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10082));
            fd_6190 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10102));
            fd_91 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10122));
            fd_120 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10136));
            fd_PDT = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10152));
            fd_QBAccount = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10190));
            // RepFieldDescriptor breaks the fd_ naming but pairs with fdC_Rep, which uses the same
            // key.
            RepFieldDescriptor = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10228));
            fd_PrimaryContact = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10244));
            fdC_QBAccount = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10190));
            fdC_Rep = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10228));
            fdC_030 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10064));
            fdC_3160 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10082));
            fdC_6190 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10102));
            fdC_91 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10122));
            fdC_120 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10136));
            fdC_PDT = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10152));
            // fdC_CreditLimit and fd_CreditLimit share a key, as do fdC_Terms and fd_Terms.
            fdC_CreditLimit = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10282));
            fdC_Terms = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10316));
            fd_CreditLimit = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10282));
            fd_Terms = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10316));
            // dLastOrderDate shares its key with cdLastOrderDate in the company block.
            dLastOrderDate = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10336));

            // Each sales period gets twelve monthly fields, then a YTD field, then a Total field.
            // The prev4, prev3, prev2 and prev groups all have the full set, while the cur group
            // stops at YTD.
            fSTprev4_01 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10374));
            fSTprev4_02 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10398));
            fSTprev4_03 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10422));
            fSTprev4_04 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10446));
            fSTprev4_05 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10470));
            fSTprev4_06 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10494));
            fSTprev4_07 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10518));
            fSTprev4_08 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10542));
            fSTprev4_09 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10566));
            fSTprev4_10 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10590));
            fSTprev4_11 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10614));
            fSTprev4_12 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10638));
            fSTprev4_YTD = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10662));
            // This Total field uses the same key as the year5 probe at the top. So any call that
            // sets year5 is one where this same conversion gave a non-null descriptor.
            fSTprev4_Total = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(9352));
            // The prev3, prev2 and prev groups repeat the same pattern, each with its own set of
            // month, YTD and Total keys.
            fSTprev3_01 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10688));
            fSTprev3_02 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10712));
            fSTprev3_03 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10736));
            fSTprev3_04 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10760));
            fSTprev3_05 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10784));
            fSTprev3_06 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10808));
            fSTprev3_07 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10832));
            fSTprev3_08 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10856));
            fSTprev3_09 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10880));
            fSTprev3_10 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10904));
            fSTprev3_11 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10928));
            fSTprev3_12 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10952));
            fSTprev3_YTD = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(10976));
            fSTprev3_Total = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11002));
            fSTprev2_01 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11032));
            fSTprev2_02 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11056));
            fSTprev2_03 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11080));
            fSTprev2_04 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11104));
            fSTprev2_05 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11128));
            fSTprev2_06 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11152));
            fSTprev2_07 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11176));
            fSTprev2_08 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11200));
            fSTprev2_09 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11224));
            fSTprev2_10 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11248));
            fSTprev2_11 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11272));
            fSTprev2_12 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11296));
            fSTprev2_YTD = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11320));
            fSTprev2_Total = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11346));
            fSTprev_01 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11376));
            fSTprev_02 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11398));
            fSTprev_03 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11420));
            fSTprev_04 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11442));
            fSTprev_05 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11464));
            fSTprev_06 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11486));
            fSTprev_07 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11508));
            fSTprev_08 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11530));
            fSTprev_09 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11552));
            fSTprev_10 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11574));
            fSTprev_11 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11596));
            fSTprev_12 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11618));
            fSTprev_YTD = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11640));
            fSTprev_Total = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11664));
            // The current-period group has no Total field here; only its monthly and YTD fields
            // are resolved.
            fSTcur_01 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11692));
            fSTcur_02 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11712));
            fSTcur_03 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11732));
            fSTcur_04 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11752));
            fSTcur_05 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11772));
            fSTcur_06 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11792));
            fSTcur_07 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11812));
            fSTcur_08 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11832));
            fSTcur_09 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11852));
            fSTcur_10 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11872));
            fSTcur_11 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11892));
            fSTcur_12 = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11912));
            fSTcur_YTD = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11932));

            // The company block mirrors the contact block key for key: first the last order date,
            // then the same period groups in the same order. Adding or removing a period field
            // means changing both blocks.
            cdLastOrderDate = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10336));
            cfSTprev4_01 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10374));
            cfSTprev4_02 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10398));
            cfSTprev4_03 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10422));
            cfSTprev4_04 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10446));
            cfSTprev4_05 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10470));
            cfSTprev4_06 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10494));
            cfSTprev4_07 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10518));
            cfSTprev4_08 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10542));
            cfSTprev4_09 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10566));
            cfSTprev4_10 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10590));
            cfSTprev4_11 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10614));
            cfSTprev4_12 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10638));
            cfSTprev4_YTD = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10662));
            // As on the contact side, this company Total reuses the year5 probe key, though year5
            // itself is decided only by the contact conversion.
            cfSTprev4_Total = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(9352));
            cfSTprev3_01 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10688));
            cfSTprev3_02 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10712));
            cfSTprev3_03 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10736));
            cfSTprev3_04 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10760));
            cfSTprev3_05 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10784));
            cfSTprev3_06 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10808));
            cfSTprev3_07 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10832));
            cfSTprev3_08 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10856));
            cfSTprev3_09 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10880));
            cfSTprev3_10 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10904));
            cfSTprev3_11 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10928));
            cfSTprev3_12 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10952));
            cfSTprev3_YTD = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(10976));
            cfSTprev3_Total = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11002));
            cfSTprev2_01 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11032));
            cfSTprev2_02 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11056));
            cfSTprev2_03 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11080));
            cfSTprev2_04 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11104));
            cfSTprev2_05 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11128));
            cfSTprev2_06 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11152));
            cfSTprev2_07 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11176));
            cfSTprev2_08 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11200));
            cfSTprev2_09 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11224));
            cfSTprev2_10 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11248));
            cfSTprev2_11 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11272));
            cfSTprev2_12 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11296));
            cfSTprev2_YTD = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11320));
            cfSTprev2_Total = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11346));
            cfSTprev_01 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11376));
            cfSTprev_02 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11398));
            cfSTprev_03 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11420));
            cfSTprev_04 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11442));
            cfSTprev_05 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11464));
            cfSTprev_06 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11486));
            cfSTprev_07 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11508));
            cfSTprev_08 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11530));
            cfSTprev_09 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11552));
            cfSTprev_10 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11574));
            cfSTprev_11 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11596));
            cfSTprev_12 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11618));
            cfSTprev_YTD = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11640));
            cfSTprev_Total = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11664));
            // The company cur group also ends at YTD, matching the contact side.
            cfSTcur_01 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11692));
            cfSTcur_02 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11712));
            cfSTcur_03 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11732));
            cfSTcur_04 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11752));
            cfSTcur_05 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11772));
            cfSTcur_06 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11792));
            cfSTcur_07 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11812));
            cfSTcur_08 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11832));
            cfSTcur_09 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11852));
            cfSTcur_10 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11872));
            cfSTcur_11 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11892));
            cfSTcur_12 = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11912));
            cfSTcur_YTD = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11932));

            // Total sales, first invoice date and average sale amount are each resolved for both
            // company and contact, with one shared key per pair.
            fdC_TotalSales = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11954));
            fdC_FirstInvoiceDate = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(11972));
            fdC_AvgSaleAmt = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12012));
            fd_TotalSales = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11954));
            fd_FirstInvoiceDate = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(11972));
            fd_AvgSaleAmt = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12012));
            // QB_ names hold contact descriptors and QBC_ names hold company descriptors for the
            // same keys.
            QB_CustomerName = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12040));
            QB_RecordType = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12076));
            QB_ParentQBID = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12108));
            QBC_CustomerName = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12040));
            QBC_RecordType = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12076));
            QBC_ParentQBID = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12108));
            // Last payment date and amount follow the same contact-then-company pairing and are
            // not guarded.
            QB_LastPaymentDate = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12140));
            QB_LastPaymentAmount = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12184));
            QBC_LastPaymentDate = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12140));
            QBC_LastPaymentAmount = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12184));
            // From here on, some lookups have their own try blocks and others do not. A failure in
            // a wrapped lookup is swallowed and leaves that field at its prior value, while a
            // failure in an unwrapped one ends the method.
            try
            {
                // QB_DefaultShipTo and the later QB_DefaultShipto differ only in the case of one
                // letter. They are separate C# fields with different keys and are set
                // independently.
                QB_DefaultShipTo = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12232));
            }
            catch
            {
                // ignored
            }

            // fd_QBInternalID and fdC_QBInternalID share a key and are not guarded.
            fd_QBInternalID = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12268));
            fdC_QBInternalID = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12268));
            fd_PriceLevel = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12298));
            // This key was already used for fSTTotal, so fd_TotalBalance goes through the same
            // conversion; fdC_TotalBalance is its company counterpart.
            fd_TotalBalance = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(9466));
            fdC_PriceLevel = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12298));
            fdC_TotalBalance = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(9466));
            // The resale number and job fields are resolved for contacts first, then the company
            // side repeats the same keys in the same order.
            fd_ResaleNum = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12330));
            fd_JobStatus = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12358));
            fd_JobStartDate = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12386));
            fd_JobProjectedEndDate = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12420));
            fd_JobEndDate = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12458));
            fd_JobDesc = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12488));
            fd_JobType = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12512));
            fdC_ResaleNum = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12330));
            fdC_JobStatus = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12358));
            fdC_JobStartDate = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12386));
            fdC_JobProjectedEndDate = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12420));
            fdC_JobEndDate = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12458));
            fdC_JobDesc = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12488));
            fdC_JobType = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12512));
            // QB_Type and QBC_Type share one key and are not guarded.
            QB_Type = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12536));
            QBC_Type = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12536));
            // Tax code and tax item fields pair the same way, with contact and company sharing
            // each key.
            fd_TaxCode = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12554));
            fd_TaxItem = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12578));
            fdC_TaxCode = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12554));
            fdC_TaxItem = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12578));
            // Each of the remaining optional lookups has its own try, so a failure in one does not
            // stop the next.
            try
            {
                fd_QBContact = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12602));
            }
            catch
            {
                // ignored
            }

            try
            {
                // QB_Notes and QBc_Notes share a key but are guarded separately, so one can be
                // updated while the other keeps an earlier value.
                QB_Notes = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12626));
            }
            catch
            {
                // ignored
            }

            try
            {
                QBc_Notes = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12626));
            }
            catch
            {
                // ignored
            }

            try
            {
                // This uses a different key from QB_DefaultShipTo above; a failure here leaves
                // only this field unchanged.
                QB_DefaultShipto = (Act.Framework.Contacts.ContactFieldDescriptor) ConvertFromFed(GetLocalizedString(12646));
            }
            catch
            {
                // ignored
            }

            try
            {
                // QBc_DefaultShipto is the company counterpart and uses the same key as
                // QB_DefaultShipto.
                QBc_DefaultShipto = (Act.Framework.Companies.CompanyFieldDescriptor) ConvertCompanyFromFed(GetLocalizedString(12646));
            }
            catch
            {
                // ignored
            }

            // Like the table conversions, the opportunity conversion yields a string that is cast
            // directly. It is unguarded, so the return below is reached only after it succeeds.
            fdO_QBID = (string) ConvertOpportunityFromFed(GetLocalizedString(12682));
            // Reaching this return means every unguarded assignment above succeeded; the guarded
            // optional fields may still hold earlier values.
            return true;
        }
    }
}

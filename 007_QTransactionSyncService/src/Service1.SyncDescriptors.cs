/*
 * Looks up, at each call, the Act framework objects that the sync works with, and stores them in
 * Service1 fields that the rest of the partial class shares. These are a sales picklist setting,
 * the contact sub-entity descriptor, ten custom display names, the sub-entity's custom fields, a
 * large set of contact and company fields, and contact fields named by a mapping picklist. Control
 * runs top to bottom through SyncDescriptors. The method returns false only when the descriptor
 * cannot be found or its sub-entity manager cannot be obtained. Several of the optional lookups
 * swallow their own errors and leave the affected fields unchanged. Because results go into shared
 * fields, this must run before any code that reads them, and running it again overwrites them.
 */
using System.ServiceProcess;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.CustomEntities;
using Act.Shared.Collections;
using Act.Framework.PickLists;
using QSales.Lic;


namespace QTransactionSync.Service
{
     public partial class Service1 : ServiceBase
    {
         /// <summary>
         /// Returns false only when the contact sub-entity descriptor is missing or its sub-entity
         /// manager cannot be obtained. Otherwise it returns true, even when many of the field
         /// lookups below find nothing. An exception thrown by a lookup that sits outside a try
         /// leaves the method instead of becoming false. Examples are the custom entity list, the
         /// sub-entity field lookups and the field-map picklist.
         /// </summary>
         bool SyncDescriptors ()
         {
             // Holds every custom sub-entity descriptor attached to contacts. The one wanted is
             // picked out by display name and kept in the shared descriptor field.
             Act.Framework.CustomEntities.CustomEntityDescriptor[] descriptors;
             // Holds the picklist whose items pair a key (the item value) with a contact field
             // name (the item description). It is read near the end of the method.
             Act.Framework.PickLists.PickList fieldMapList;
             // Holds the picklist from which the ten custom display names are taken by key.
             Act.Framework.PickLists.PickList customNameList;

             // If any step in this block throws, SalesTotalBypass is set to false. Steps that ran
             // before the failure keep what they assigned. For example, SalesModPL can be replaced
             // while SalesTotalIndex keeps its old value.
             try
             {
                 // The picklist is found by name among all the picklists of the framework
                 // connection.
                 SalesModPL = (Act.Framework.PickLists.PickList)GetPickListByName(GetPickLists(actFramework), LookupString(22772));
                 // Only the first item of that picklist is read. Its value is converted to text
                 // and parsed as an integer to give SalesTotalIndex, and its description gives
                 // SalesTotalSearch.
                 SalesTotalIndex = ParseInt(GetPickListItemValue(GetPickListItemAt(GetPickListItems(SalesModPL), 0)).ToString());
                 SalesTotalSearch = GetPickListItemDescription(GetPickListItemAt(GetPickListItems(SalesModPL), 0)).ToString();
                 // Reached only when the picklist lookup and both reads of its first item
                 // succeeded.
                 SalesTotalBypass = true;
             }
             catch
             {
                 SalesTotalBypass = false;
             }

             // year5 records whether this contact field lookup returned something. fd_Field22808
             // further down is looked up with the same id.
             year5 = FindContactField((string)LookupString(22808)) != null;

             // Only sub-entities attached to contact records are searched. Company or other record
             // types are not considered here.
             descriptors = (Act.Framework.CustomEntities.CustomEntityDescriptor[])GetCustomSubEntitiesByType(GetCustomEntities(actFramework), Act.Framework.RecordType.Contact);

             // The loop has no break, so if several descriptors carry the matching display name,
             // the last one wins. If none matches, descriptor keeps whatever value it held before
             // this call, because nothing here resets it.
             for (int descriptorIndex = 0; descriptorIndex < descriptors.Length; descriptorIndex++)
             {
                 if (AreStringsEqual(GetCustomEntityDisplayName(descriptors[descriptorIndex]), LookupString(22838)))
                 {
                     // Stored in the shared field so that the FindCustomFieldName calls below and
                     // later code use this descriptor.
                     descriptor = descriptors[descriptorIndex];
                 }
             }

             // The sub-entity manager is requested only as a probe, and its result is discarded.
             // If obtaining it throws, the descriptor is treated as unusable.
             try
             {
                 ((Act.Framework.CustomEntities.CustomEntityManager)GetCustomEntities(actFramework)).GetSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity>(descriptor);
             }
             catch
             {
                 // This test comes before the null check, so an unusable descriptor and a missing
                 // one both end the method with false.
                 return false;
             }

             // If no matching descriptor was ever stored and the probe did not throw, the method
             // stops here. Every FindCustomFieldName call below depends on descriptor.
             if (descriptor == null)
             {
                 return false;
             }

             // The ten names are read in order inside one try. The first lookup that throws
             // silently ends the block, leaving that name and every later one at its previous
             // value, while earlier names keep their new values.
             try
             {
                 // If this picklist lookup throws, none of the ten names is updated.
                 customNameList = (Act.Framework.PickLists.PickList)GetPickListByName(GetPickLists(actFramework), LookupString(16958));
                 // Each name is the description of the item whose value matches a fixed key.
                 // Custom1Name through Custom10Name each use their own key.
                 Custom1Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22864)));
                 Custom2Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22882)));
                 Custom3Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22900)));
                 Custom4Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22918)));
                 Custom5Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22936)));
                 Custom6Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22954)));
                 Custom7Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22972)));
                 Custom8Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(22990)));
                 Custom9Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(23008)));
                 Custom10Name = (string)GetPickListItemDescription(FindPickListItemByValue(GetPickListItems(customNameList), LookupString(23026)));
             }
             catch
             {
             }

             /*************************************************************
             * Transaction Entity Fields
             * **********************************************************/

             qb_s_SalesTax = FindCustomFieldName(descriptor, (string)LookupString(23046));
             // Every field of the transaction sub-entity, including qb_s_SalesTax just above, is
             // resolved by name against the chosen descriptor. Nothing checks these results here,
             // so code that uses them must allow for a lookup that found nothing.
             qb_s_BalanceRemaining = FindCustomFieldName(descriptor, (string)LookupString(23068));
             qb_s_DueDate = FindCustomFieldName(descriptor, (string)LookupString(23106));
             qb_s_DateModified = FindCustomFieldName(descriptor, (string)LookupString(23126));
             qb_s_Date = FindCustomFieldName(descriptor, (string)LookupString(2128));
             qb_s_Type = FindCustomFieldName(descriptor, (string)LookupString(18252));
             qb_s_Number = FindCustomFieldName(descriptor, (string)LookupString(2140));
             qb_s_Amount = FindCustomFieldName(descriptor, (string)LookupString(23156));
             qb_s_Terms = FindCustomFieldName(descriptor, (string)LookupString(23172));
             qb_s_ShipVia = FindCustomFieldName(descriptor, (string)LookupString(23186));
             qb_s_Rep = FindCustomFieldName(descriptor, (string)LookupString(23206));
             qb_s_PO = FindCustomFieldName(descriptor, (string)LookupString(13932));
             qb_s_Class = FindCustomFieldName(descriptor, (string)LookupString(23216));
             qb_s_InvoiceID = FindCustomFieldName(descriptor, (string)LookupString(23230));
             qb_s_CustomerName = FindCustomFieldName(descriptor, (string)LookupString(23254));
             // The qb_d_ fields are looked up on the same descriptor and in the same way as the
             // qb_s_ fields.
             qb_d_ItemDesc = FindCustomFieldName(descriptor, (string)LookupString(18264));
             qb_d_ItemNum = FindCustomFieldName(descriptor, (string)LookupString(18290));
             qb_d_Qty = FindCustomFieldName(descriptor, (string)LookupString(18314));
             qb_d_Price = FindCustomFieldName(descriptor, (string)LookupString(18348));
             qb_d_Amount = FindCustomFieldName(descriptor, (string)LookupString(18328));
             qb_d_Cost = FindCustomFieldName(descriptor, (string)LookupString(23284));
             qb_d_UM = FindCustomFieldName(descriptor, (string)LookupString(23300));
             qb_d_Bill = FindCustomFieldName(descriptor, (string)LookupString(10214));
             qb_d_Ship = FindCustomFieldName(descriptor, (string)LookupString(23312));
             qb_Memo = FindCustomFieldName(descriptor, (string)LookupString(2116));
             qb_d_isActive = FindCustomFieldName(descriptor, (string)LookupString(23324));
             // qb_d_Custom1 to qb_d_Custom5 use their own ids, separate from the keys used above
             // for Custom1Name onward.
             qb_d_Custom1 = FindCustomFieldName(descriptor, (string)LookupString(18366));
             qb_d_Custom2 = FindCustomFieldName(descriptor, (string)LookupString(18388));
             qb_d_Custom3 = FindCustomFieldName(descriptor, (string)LookupString(18410));
             qb_d_Custom4 = FindCustomFieldName(descriptor, (string)LookupString(18432));
             qb_d_Custom5 = FindCustomFieldName(descriptor, (string)LookupString(18454));

             // From here, most ids are looked up twice. FindContactField stores the result in an
             // fd_ field and FindCompanyField stores it in the fdC_ field with the same suffix, so
             // contact and company records each get their own handle for one name. The pairs are
             // not next to each other; for example, fd_Field23340 here pairs with fdC_Field23340
             // further down.
             fd_Field23340 = FindContactField((string)LookupString(23340));
             fd_Field23358 = FindContactField((string)LookupString(23358));
             fd_Field23378 = FindContactField((string)LookupString(23378));
             fd_Field23398 = FindContactField((string)LookupString(23398));
             fd_Field23412 = FindContactField((string)LookupString(23412));
             fd_Field23428 = FindContactField((string)LookupString(23428));
             fd_Field16796 = FindContactField((string)LookupString(16796));
             fd_Field16834 = FindContactField((string)LookupString(16834));
             fd_Field16850 = FindContactField((string)LookupString(16850));
             // These fdC_ lookups reuse the three ids just used for fd_Field16796, fd_Field16834
             // and fd_Field16850, searching company fields instead.
             fdC_Field16796 = FindCompanyField((string)LookupString(16796));
             fdC_Field16834 = FindCompanyField((string)LookupString(16834));
             fdC_Field16850 = FindCompanyField((string)LookupString(16850));
             fdC_Field23340 = FindCompanyField((string)LookupString(23340));
             fdC_Field23358 = FindCompanyField((string)LookupString(23358));
             fdC_Field23378 = FindCompanyField((string)LookupString(23378));
             fdC_Field23398 = FindCompanyField((string)LookupString(23398));
             fdC_Field23412 = FindCompanyField((string)LookupString(23412));
             fdC_Field23428 = FindCompanyField((string)LookupString(23428));
             // fdC_Field16904 and fdC_Field16938 come before their contact twins; order between
             // the two lookups of a pair does not matter, since each writes its own field.
             fdC_Field16904 = FindCompanyField((string)LookupString(16904));
             fdC_Field16938 = FindCompanyField((string)LookupString(16938));
             fd_Field16904 = FindContactField((string)LookupString(16904));
             fd_Field16938 = FindContactField((string)LookupString(16938));
             fd_Field23466 = FindContactField((string)LookupString(23466));
             fd_Field23504 = FindContactField((string)LookupString(23504));
             fd_Field23528 = FindContactField((string)LookupString(23528));
             fd_Field23552 = FindContactField((string)LookupString(23552));
             fd_Field23576 = FindContactField((string)LookupString(23576));
             fd_Field23600 = FindContactField((string)LookupString(23600));
             fd_Field23624 = FindContactField((string)LookupString(23624));
             fd_Field23648 = FindContactField((string)LookupString(23648));
             fd_Field23672 = FindContactField((string)LookupString(23672));
             fd_Field23696 = FindContactField((string)LookupString(23696));
             fd_Field23720 = FindContactField((string)LookupString(23720));
             fd_Field23744 = FindContactField((string)LookupString(23744));
             fd_Field23768 = FindContactField((string)LookupString(23768));
             fd_Field23792 = FindContactField((string)LookupString(23792));
             fd_Field23818 = FindContactField((string)LookupString(23818));
             fd_Field23848 = FindContactField((string)LookupString(23848));
             fd_Field23872 = FindContactField((string)LookupString(23872));
             fd_Field23896 = FindContactField((string)LookupString(23896));
             fd_Field23920 = FindContactField((string)LookupString(23920));
             fd_Field23944 = FindContactField((string)LookupString(23944));
             fd_Field23968 = FindContactField((string)LookupString(23968));
             fd_Field23992 = FindContactField((string)LookupString(23992));
             fd_Field24016 = FindContactField((string)LookupString(24016));
             fd_Field24040 = FindContactField((string)LookupString(24040));
             fd_Field24064 = FindContactField((string)LookupString(24064));
             fd_Field24088 = FindContactField((string)LookupString(24088));
             fd_Field24112 = FindContactField((string)LookupString(24112));
             fd_Field24136 = FindContactField((string)LookupString(24136));
             // Uses the same id as the year5 test near the top.
             fd_Field22808 = FindContactField((string)LookupString(22808));
             // fd_Field23412 and fdC_Field23412 were already assigned from these same ids above.
             // These later assignments are the ones that stand, so editing only the earlier pair
             // has no lasting effect.
             fd_Field23412 = FindContactField((string)LookupString(23412));
             fdC_Field23412 = FindCompanyField((string)LookupString(23412));
             fd_Field24162 = FindContactField((string)LookupString(24162));
             fd_Field24186 = FindContactField((string)LookupString(24186));
             fd_Field24210 = FindContactField((string)LookupString(24210));
             fd_Field24234 = FindContactField((string)LookupString(24234));
             fd_Field24258 = FindContactField((string)LookupString(24258));
             fd_Field24282 = FindContactField((string)LookupString(24282));
             fd_Field24306 = FindContactField((string)LookupString(24306));
             fd_Field24330 = FindContactField((string)LookupString(24330));
             fd_Field24354 = FindContactField((string)LookupString(24354));
             fd_Field24378 = FindContactField((string)LookupString(24378));
             fd_Field24402 = FindContactField((string)LookupString(24402));
             fd_Field24426 = FindContactField((string)LookupString(24426));
             fd_Field24450 = FindContactField((string)LookupString(24450));
             fd_Field24476 = FindContactField((string)LookupString(24476));
             fd_Field24506 = FindContactField((string)LookupString(24506));
             fd_Field24528 = FindContactField((string)LookupString(24528));
             fd_Field24550 = FindContactField((string)LookupString(24550));
             fd_Field24572 = FindContactField((string)LookupString(24572));
             fd_Field24594 = FindContactField((string)LookupString(24594));
             fd_Field24616 = FindContactField((string)LookupString(24616));
             fd_Field24638 = FindContactField((string)LookupString(24638));
             fd_Field24660 = FindContactField((string)LookupString(24660));
             fd_Field24682 = FindContactField((string)LookupString(24682));
             fd_Field24704 = FindContactField((string)LookupString(24704));
             fd_Field24726 = FindContactField((string)LookupString(24726));
             fd_Field24748 = FindContactField((string)LookupString(24748));
             fd_Field24770 = FindContactField((string)LookupString(24770));
             fd_Field24794 = FindContactField((string)LookupString(24794));
             fd_Field24822 = FindContactField((string)LookupString(24822));
             fd_Field24842 = FindContactField((string)LookupString(24842));
             fd_Field24862 = FindContactField((string)LookupString(24862));
             fd_Field24882 = FindContactField((string)LookupString(24882));
             fd_Field24902 = FindContactField((string)LookupString(24902));
             fd_Field24922 = FindContactField((string)LookupString(24922));
             fd_Field24942 = FindContactField((string)LookupString(24942));
             fd_Field24962 = FindContactField((string)LookupString(24962));
             fd_Field24982 = FindContactField((string)LookupString(24982));
             fd_Field25002 = FindContactField((string)LookupString(25002));
             fd_Field25022 = FindContactField((string)LookupString(25022));
             fd_Field25042 = FindContactField((string)LookupString(25042));
             fd_Field25062 = FindContactField((string)LookupString(25062));
             // Company twins of the contact fields above, in a different order; each uses the same
             // id as its fd_ counterpart.
             fdC_Field23466 = FindCompanyField((string)LookupString(23466));
             fdC_Field23848 = FindCompanyField((string)LookupString(23848));
             fdC_Field23872 = FindCompanyField((string)LookupString(23872));
             fdC_Field23896 = FindCompanyField((string)LookupString(23896));
             fdC_Field23920 = FindCompanyField((string)LookupString(23920));
             fdC_Field23944 = FindCompanyField((string)LookupString(23944));
             fdC_Field23968 = FindCompanyField((string)LookupString(23968));
             fdC_Field23992 = FindCompanyField((string)LookupString(23992));
             fdC_Field24016 = FindCompanyField((string)LookupString(24016));
             fdC_Field24040 = FindCompanyField((string)LookupString(24040));
             fdC_Field24064 = FindCompanyField((string)LookupString(24064));
             fdC_Field24088 = FindCompanyField((string)LookupString(24088));
             fdC_Field24112 = FindCompanyField((string)LookupString(24112));
             fdC_Field24136 = FindCompanyField((string)LookupString(24136));
             fdC_Field22808 = FindCompanyField((string)LookupString(22808));
             fdC_Field24162 = FindCompanyField((string)LookupString(24162));
             fdC_Field24186 = FindCompanyField((string)LookupString(24186));
             fdC_Field24210 = FindCompanyField((string)LookupString(24210));
             fdC_Field24234 = FindCompanyField((string)LookupString(24234));
             fdC_Field24258 = FindCompanyField((string)LookupString(24258));
             fdC_Field24282 = FindCompanyField((string)LookupString(24282));
             fdC_Field24306 = FindCompanyField((string)LookupString(24306));
             fdC_Field24330 = FindCompanyField((string)LookupString(24330));
             fdC_Field24354 = FindCompanyField((string)LookupString(24354));
             fdC_Field24378 = FindCompanyField((string)LookupString(24378));
             fdC_Field24402 = FindCompanyField((string)LookupString(24402));
             fdC_Field24426 = FindCompanyField((string)LookupString(24426));
             fdC_Field24450 = FindCompanyField((string)LookupString(24450));
             fdC_Field24476 = FindCompanyField((string)LookupString(24476));
             fdC_Field23504 = FindCompanyField((string)LookupString(23504));
             fdC_Field23528 = FindCompanyField((string)LookupString(23528));
             fdC_Field23552 = FindCompanyField((string)LookupString(23552));
             fdC_Field23576 = FindCompanyField((string)LookupString(23576));
             fdC_Field23600 = FindCompanyField((string)LookupString(23600));
             fdC_Field23624 = FindCompanyField((string)LookupString(23624));
             fdC_Field23648 = FindCompanyField((string)LookupString(23648));
             fdC_Field23672 = FindCompanyField((string)LookupString(23672));
             fdC_Field23696 = FindCompanyField((string)LookupString(23696));
             fdC_Field23720 = FindCompanyField((string)LookupString(23720));
             fdC_Field23744 = FindCompanyField((string)LookupString(23744));
             fdC_Field23768 = FindCompanyField((string)LookupString(23768));
             fdC_Field23792 = FindCompanyField((string)LookupString(23792));
             fdC_Field23818 = FindCompanyField((string)LookupString(23818));
             fdC_Field24506 = FindCompanyField((string)LookupString(24506));
             fdC_Field24528 = FindCompanyField((string)LookupString(24528));
             fdC_Field24550 = FindCompanyField((string)LookupString(24550));
             fdC_Field24572 = FindCompanyField((string)LookupString(24572));
             fdC_Field24594 = FindCompanyField((string)LookupString(24594));
             fdC_Field24616 = FindCompanyField((string)LookupString(24616));
             fdC_Field24638 = FindCompanyField((string)LookupString(24638));
             fdC_Field24660 = FindCompanyField((string)LookupString(24660));
             fdC_Field24682 = FindCompanyField((string)LookupString(24682));
             fdC_Field24704 = FindCompanyField((string)LookupString(24704));
             fdC_Field24726 = FindCompanyField((string)LookupString(24726));
             fdC_Field24748 = FindCompanyField((string)LookupString(24748));
             fdC_Field24770 = FindCompanyField((string)LookupString(24770));
             fdC_Field24794 = FindCompanyField((string)LookupString(24794));
             fdC_Field24822 = FindCompanyField((string)LookupString(24822));
             fdC_Field24842 = FindCompanyField((string)LookupString(24842));
             fdC_Field24862 = FindCompanyField((string)LookupString(24862));
             fdC_Field24882 = FindCompanyField((string)LookupString(24882));
             fdC_Field24902 = FindCompanyField((string)LookupString(24902));
             fdC_Field24922 = FindCompanyField((string)LookupString(24922));
             fdC_Field24942 = FindCompanyField((string)LookupString(24942));
             fdC_Field24962 = FindCompanyField((string)LookupString(24962));
             fdC_Field24982 = FindCompanyField((string)LookupString(24982));
             fdC_Field25002 = FindCompanyField((string)LookupString(25002));
             fdC_Field25022 = FindCompanyField((string)LookupString(25022));
             fdC_Field25042 = FindCompanyField((string)LookupString(25042));
             fdC_Field25062 = FindCompanyField((string)LookupString(25062));
             // The ids 25084, 25102 and 25142 are looked up for companies first, then for contacts
             // in the following lines.
             fdC_Field25084 = FindCompanyField((string)LookupString(25084));
             fdC_Field25102 = FindCompanyField((string)LookupString(25102));
             fdC_Field25142 = FindCompanyField((string)LookupString(25142));
             fd_Field25084 = FindContactField((string)LookupString(25084));
             fd_Field25102 = FindContactField((string)LookupString(25102));
             fd_Field25142 = FindContactField((string)LookupString(25142));
             fd_Field25170 = FindContactField((string)LookupString(25170));
             // ContactIdField and CompanyField are both found among contact fields. Their ids are
             // reused below for fdC_Field25206 and fdC_Field25238, which are found among company
             // fields.
             ContactIdField = FindContactField((string)LookupString(25206));
             CompanyField = FindContactField((string)LookupString(25238));
             fdC_Field25170 = FindCompanyField((string)LookupString(25170));
             fdC_Field25206 = FindCompanyField((string)LookupString(25206));
             fdC_Field25238 = FindCompanyField((string)LookupString(25238));
             fd_Field25270 = FindContactField((string)LookupString(25270));
             fd_Field25314 = FindContactField((string)LookupString(25314));
             fdC_Field25270 = FindCompanyField((string)LookupString(25270));
             fdC_Field25314 = FindCompanyField((string)LookupString(25314));
             // MatchNameField is looked up only as a contact field; no company field is looked up
             // with its id.
             MatchNameField = FindContactField((string)LookupString(6722));

             // The resale and job fields follow the same pairing: each id is looked up once as a
             // contact field (fd_) and once as a company field (fdC_).
             fd_ResaleNum = FindContactField((string)LookupString(25362));
             fd_JobStatus = FindContactField((string)LookupString(25390));
             fd_JobStartDate = FindContactField((string)LookupString(25418));
             fd_JobProjectedEndDate = FindContactField((string)LookupString(25452));
             fd_JobEndDate = FindContactField((string)LookupString(25490));
             fd_JobDesc = FindContactField((string)LookupString(25520));
             fd_JobType = FindContactField((string)LookupString(25544));
             fdC_ResaleNum = FindCompanyField((string)LookupString(25362));
             fdC_JobStatus = FindCompanyField((string)LookupString(25390));
             fdC_JobStartDate = FindCompanyField((string)LookupString(25418));
             fdC_JobProjectedEndDate = FindCompanyField((string)LookupString(25452));
             fdC_JobEndDate = FindCompanyField((string)LookupString(25490));
             fdC_JobDesc = FindCompanyField((string)LookupString(25520));
             fdC_JobType = FindCompanyField((string)LookupString(25544));
             // QB_Type and QBC_Type use the same id as fd_Field16850 and fdC_Field16850 above, so
             // each is looked up by the same name as that pair.
             QB_Type = FindContactField((string)LookupString(16850));
             QBC_Type = FindCompanyField((string)LookupString(16850));
             // The tax code and tax item fields are paired as contact and company fields in the
             // same way.
             fd_TaxCode = FindContactField((string)LookupString(25568));
             fd_TaxItem = FindContactField((string)LookupString(25592));
             fdC_TaxCode = FindCompanyField((string)LookupString(25568));
             fdC_TaxItem = FindCompanyField((string)LookupString(25592));

             // This is the last transaction sub-entity field, resolved against the same descriptor
             // as the qb_ fields above.
             qb_s_ShipDate = FindCustomFieldName(descriptor, (string)LookupString(25616));

             // This picklist is fetched outside any try, unlike the sales and custom-name
             // picklists. A failure here leaves the method with an exception instead of a result.
             fieldMapList = (Act.Framework.PickLists.PickList)GetPickListByName(GetPickLists(actFramework), LookupString(25638));

             // The item count is read again on every pass. Each item is handled inside its own
             // try, so a failing item is skipped without stopping the rest.
             for (int itemIndex = 0; itemIndex < GetCollectionCount(GetPickListItems(fieldMapList)); itemIndex++)
             {
                 // This try also covers the FindContactField calls below, so a lookup that throws
                 // drops only the current item.
                 try
                 {
                     // Both start empty so that a failed read below leaves a known value instead
                     // of ending the item.
                     var itemValue = "";
                     var itemDescription = "";

                     try
                     {
                         // The value is converted with ToString, so it is compared as text against
                         // the keys below whatever its stored type.
                         itemValue = GetPickListItemValue(GetPickListItemAt(GetPickListItems(fieldMapList), itemIndex)).ToString();
                     }
                     catch
                     {
                     }
                     try
                     {
                         // The description holds the name of the contact field that the item's key
                         // maps to.
                         itemDescription = (string)GetPickListItemDescription(GetPickListItemAt(GetPickListItems(fieldMapList), itemIndex));
                     }
                     catch
                     {
                     }

                     // The checks are separate if statements, not else-if, so every key is tested
                     // against each item. A match also needs a non-empty description, and the
                     // contact field found under that description is stored in the key's target
                     // field. An item whose value matches none of the eighteen keys changes
                     // nothing.
                     if (AreStringsEqual(itemValue, LookupString(25662)) && AreStringsDifferent(itemDescription, ""))
                         MappedField25662 = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25684)) && AreStringsDifferent(itemDescription, ""))
                         MappedField25684 = FindContactField(itemDescription);
                     // Worked case: for an item whose value equals LookupString(25706) and whose
                     // description is non-empty, FirstNameField becomes FindContactField of that
                     // description. A later item with the same key replaces it, and an item with
                     // an empty description leaves FirstNameField at its earlier value.
                     if (AreStringsEqual(itemValue, LookupString(25706)) && AreStringsDifferent(itemDescription, ""))
                         FirstNameField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25728)) && AreStringsDifferent(itemDescription, ""))
                         MiddleNameField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25750)) && AreStringsDifferent(itemDescription, ""))
                         LastNameField = FindContactField(itemDescription);
                     // The address parts (address, city, state, zip, country) are each bound
                     // separately, so a mapping may name any contact field for each part.
                     if (AreStringsEqual(itemValue, LookupString(25772)) && AreStringsDifferent(itemDescription, ""))
                         AddressField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25798)) && AreStringsDifferent(itemDescription, ""))
                         CityField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25826)) && AreStringsDifferent(itemDescription, ""))
                         StateField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25850)) && AreStringsDifferent(itemDescription, ""))
                         ZipField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25882)) && AreStringsDifferent(itemDescription, ""))
                         CountryField = FindContactField(itemDescription);
                     // The phone, alternate phone and fax targets follow the same rule. Only the
                     // key each one compares against differs.
                     if (AreStringsEqual(itemValue, LookupString(25902)) && AreStringsDifferent(itemDescription, ""))
                         PhoneField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25918)) && AreStringsDifferent(itemDescription, ""))
                         AltPhoneField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(25944)) && AreStringsDifferent(itemDescription, ""))
                         FaxField = FindContactField(itemDescription);
                     // MappedField25964 is set by the same rule as MappedField25662,
                     // MappedField25684 and MappedField26066; only the key differs.
                     if (AreStringsEqual(itemValue, LookupString(25964)) && AreStringsDifferent(itemDescription, ""))
                         MappedField25964 = FindContactField(itemDescription);
                     // EmailField and AltEmailField each take the contact field named by their own
                     // mapping item.
                     if (AreStringsEqual(itemValue, LookupString(25994)) && AreStringsDifferent(itemDescription, ""))
                         EmailField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(26014)) && AreStringsDifferent(itemDescription, ""))
                         AltEmailField = FindContactField(itemDescription);
                     if (AreStringsEqual(itemValue, LookupString(26030)) && AreStringsDifferent(itemDescription, ""))
                         NoteField = FindContactField(itemDescription);
                     // The final key. No target has a fallback, so a key that has no item, or
                     // whose item has an empty description, keeps its target's previous value.
                     if (AreStringsEqual(itemValue, LookupString(26066)) && AreStringsDifferent(itemDescription, ""))
                         MappedField26066 = FindContactField(itemDescription);
                 }
                 catch
                 {
                 }
             }

              // Reached whenever the descriptor checks passed. Lookups that found nothing and
              // mapping items that failed do not change this result.
              return true;


        }
    }
}

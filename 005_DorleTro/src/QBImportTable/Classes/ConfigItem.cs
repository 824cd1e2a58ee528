/*
 * Holds one configuration: connection values (Url, Password, MasterRDB, the IsQbo and ForcePending
 * flags), four settings groups and a map of PermissionItem entries keyed by Guid. The constructor
 * creates every settings group and an empty permission map, so a new instance has no null groups.
 * GetPermissions and SetPermissions read and write that shared map.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace QBImportTable.Classes
{
    public partial class ConfigItem
    {
        public bool IsQbo { get; set; }
        public string Url { get; set; }
        public string Password { get; set; }
        public string MasterRDB { get; set; }
        public bool ForcePending { get; set; }
        public Dictionary<Guid, PermissionItem> Permissions { get; set; }
        public GeneralSettings GeneralSettings { get; set; }
        public SyncSettings SyncSettings { get; set; }
        public QBillingSettings QBillingSettings { get; set; }
        public MappingSettings MappingSettings { get; set; }
        public ConfigItem()
        {
            // MappingSettings and QBillingSettings start with their own constructor defaults; only
            // GeneralSettings and SyncSettings get explicit values here.
            this.MappingSettings = new MappingSettings();
            this.QBillingSettings = new QBillingSettings();
            Permissions = new Dictionary<Guid, PermissionItem>();
            // A bare GeneralSettings has PastDueValue 0, so the default of 50 exists only when
            // built through ConfigItem; GroupByDesc stays false.
            GeneralSettings gs = new GeneralSettings
            {
                PastDueValue = 50,
            };
            this.GeneralSettings = gs;
            // Every sync switch starts true except MultiLevelJobs, which is false, and QBDays
            // starts at 1825.
            SyncSettings ss = new SyncSettings()
            {
                SyncInvoices = true,
                IncludeSalesTaxInTotals = true,
                Link2Companies = true,
                QBDays = 1825,
                SyncAllnvoices = true,
                SyncBills = true,
                SyncChecks = true,
                SyncCreditCardCharges = true,
                SyncCreditMemos = true,
                SyncCredits = true,
                SyncEstimates = true,
                SyncSalesOrders = true,
                SyncPayments = true,
                SyncPurchaseOrders = true,
                SyncSalesReceipts = true,
                AutoLinkCompanies = true,
                AutoLinkJobs = true,
                ContactNameNormal = true,
                IncludeContactEmails = true,
                IncludeCustomFields = true,
                IncludeItemNamesInDesc = true,
                MultiLevelJobs = false
            };
            this.SyncSettings = ss;
        }
        public PermissionItem GetPermissions(Guid id)
        {
            // An unknown id yields null rather than an exception, so callers must check the
            // result.
            if (Permissions.ContainsKey(id)) return Permissions[id];
            else return null;
        }
        public void SetPermissions(Guid id, PermissionItem Perms)
        {
            // Adds a new id or replaces the existing entry, so repeated calls for one id keep only
            // the last PermissionItem.
            if (!Permissions.ContainsKey(id))
            {
                Permissions.Add(id, Perms);
            }
            else
            {
                Permissions[id] = Perms;
            }
        }
    }
}

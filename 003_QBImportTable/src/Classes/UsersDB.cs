/*
 * Plain data holders for configuration: a URL with permission entries keyed by Guid, a permission
 * entry with integer codes and an all-permissions flag, and a set of metadata lists. Each
 * collection is created empty in its constructor, so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace QBImportTable.Classes
{
    public class ConfigItem
    {
        public string Url { get; set; }
        public Dictionary<Guid, PermissionItem> Permissions { get; set; }
        public ConfigItem()
        {
            Permissions = new Dictionary<Guid, PermissionItem>();
        }
        /// <summary>
        /// Returns null rather than throwing when id has no entry, so callers must check the
        /// result.
        /// </summary>
        public PermissionItem GetPermissions(Guid id)
        {
            if (Permissions.ContainsKey(id))
                return Permissions[id];
            return null;
        }
        /// <summary>
        /// Inserts or replaces, so a second call with the same id overwrites the first and each id
        /// holds at most one entry.
        /// </summary>
        public void SetPermissions(Guid id, PermissionItem Perms)
        {
            if (Permissions.ContainsKey(id)) Permissions[id] = Perms;
            else Permissions.Add(id, Perms);
        }
    }
    public class PermissionItem
    {
        public List<int> Permissions { get; set; }
        public bool AllPermissions { get; set; }

        /// <summary>
        /// A new entry has the flag set to true and an empty code list, so it reports
        /// AllPermissions even with no codes listed.
        /// </summary>
        public PermissionItem()
        {
            Permissions = new List<int>();
            AllPermissions = true;
        }
    }

    public class MetadataConfigItem
    {
        public List<DorleTro.Shared.Metadata.PaymentMethod> PaymentMethods { get; set; }
        public List<DorleTro.Shared.Metadata.Class> Classes { get; set; }
        public List<DorleTro.Shared.Metadata.ArAccount> ArAccounts { get; set; }
        public List<DorleTro.Shared.Items.TransactionItem> TransactionItems { get; set; }
        public List<DorleTro.Shared.Metadata.ItemSalesTax> ItemSalesTaxes { get; set; }
        public List<DorleTro.Shared.Metadata.TaxCode> TaxCodes { get; set; }
        public List<DorleTro.Shared.Metadata.SalesRep> SalesRep { get; set; }
        public List<DorleTro.Shared.Metadata.QBTerm> Terms { get; set; }
        public List<DorleTro.Shared.Metadata.CustomerMessage> CustomerMessages { get; set; }
        /// <summary>
        /// All nine lists start empty rather than null, so callers can enumerate or add to them
        /// straight away.
        /// </summary>
        public MetadataConfigItem()
        {
            PaymentMethods = new List<DorleTro.Shared.Metadata.PaymentMethod>();
            Classes = new List<DorleTro.Shared.Metadata.Class>();
            ArAccounts = new List<DorleTro.Shared.Metadata.ArAccount>();
            TransactionItems = new List<DorleTro.Shared.Items.TransactionItem>();
            ItemSalesTaxes = new List<DorleTro.Shared.Metadata.ItemSalesTax>();
            TaxCodes = new List<DorleTro.Shared.Metadata.TaxCode>();
            SalesRep = new List<DorleTro.Shared.Metadata.SalesRep>();
            Terms = new List<DorleTro.Shared.Metadata.QBTerm>();
            CustomerMessages = new List<DorleTro.Shared.Metadata.CustomerMessage>();
        }
    }
}

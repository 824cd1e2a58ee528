using System.Linq;
using DorleTro.API.Manager;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Metadata;

namespace QSync.Common.BL
{
    /// <summary>
    /// QuickBooks customers looked up by name: the name is found among the customers of the
    /// session's metadata (ListId and Name), and the customer's details are read from the sync API
    /// by that ListId. An unknown name gives null.
    /// </summary>
    public static class Customers
    {
        public static Customer FindCustomerDetails(string customerName)
        {
            MetadataConfigItem metadata = new MetaDataConfigManager(ActHelper.Instance.ActFwk).GetConfigItem() ?? new MetadataConfigItem();
            CustomerDto found = metadata.Customers?.FirstOrDefault(c => c.Name == customerName);
            if (found == null)
                return null;
            return ApiManager.GetInstance.GetCustomer(found.ListId);
        }
    }
}

/*
 * Marks a party as customer or vendor; Customer is zero, Vendor one.
 */
namespace DorleTro.Shared
{
    public enum CustomerType
    {
        Customer,
        Vendor
    }
}

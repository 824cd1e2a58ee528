/*
 * Holds string settings for billing address lines, city, state, zip, country, phones, fax, email
 * and alternate contact. The empty constructor leaves every property null, and ConfigItem sets
 * none of them, so code reading a new instance must handle null values.
 */
namespace QBImportTable.Classes
{
    public class MappingSettings
    {
        public string BillAddress1 { get; set; }
        public string BillAddress2 { get; set; }
        public string BillAddress3 { get; set; }
        public string BillAddress4 { get; set; }
        public string BillAddress5 { get; set; }
        public string BillCity { get; set; }
        public string BillState { get; set; }
        public string BillZip { get; set; }
        public string BillCountry { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string AltPhone { get; set; }
        public string Email { get; set; }
        public string AltContact { get; set; }
        public MappingSettings()
        {
        }
    }
}

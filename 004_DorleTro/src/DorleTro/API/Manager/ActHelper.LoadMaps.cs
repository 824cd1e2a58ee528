/*
 * Fills the MapFD_ properties with contact field descriptors taken from the Act framework's
 * descriptor list. Most billing, phone and email mappings depend on a mapping setting: when its
 * text is empty a fixed alias picks the field, otherwise a matching predicate does. Terms and rep
 * always use a fixed alias, and account number and credit limit use the display name. Any lookup
 * that finds no match leaves its property null.
 */
using System;
using System.Linq;
using Act.Framework;
using Act.Framework.Contacts;

namespace DorleTro.API.Manager
{
    public sealed partial class ActHelper
    {
        /// <summary>
        /// Each call reassigns all seventeen MapFD_ properties, so a descriptor found by an earlier
        /// call is replaced, possibly by null.
        /// </summary>
        public void Load_Maps()
        {
            // ToArray reads the descriptors once, so every FirstOrDefault below scans the same
            // list instead of querying again.
            var fieldList = this.ActFwk.Contacts.GetContactFieldDescriptors().ToArray();

            // This lookup compares the upper-cased display name rather than the alias, as the
            // credit limit lookup does.
            this.MapFD_AccountNumber = fieldList.FirstOrDefault(x => x.DisplayName.ToUpper() == "FIELD.24504");

            this.MapFD_BillA1 = IsTextEmpty(ReadBillAddressLine1(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "HOME.ADDRESS.ADDRESSLINE1") : fieldList.FirstOrDefault(IsPrimaryContactFieldMatch);
            this.MapFD_BillA2 = IsTextEmpty(ReadBillAddressLine2(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "HOME.ADDRESS.ADDRESSLINE2") : fieldList.FirstOrDefault(IsSecondaryContactFieldMatch);
            this.MapFD_BillA3 = IsTextEmpty(ReadBillAddressLine3(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24298") : fieldList.FirstOrDefault(IsTertiaryContactFieldMatch);
            this.MapFD_BillA4 = IsTextEmpty(ReadBillAddressLine4(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24320") : fieldList.FirstOrDefault(IsQuaternaryContactFieldMatch);
            this.MapFD_BillA5 = IsTextEmpty(ReadBillAddressLine5(ReadMappingSettings(GetSettings()))) ? null : fieldList.FirstOrDefault(IsQuinaryContactFieldMatch);
            this.MapFD_BillCity = IsTextEmpty(ReadBillCity(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24342") : fieldList.FirstOrDefault(IsSenaryContactFieldMatch);
            this.MapFD_BillState = IsTextEmpty(ReadBillState(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24354") : fieldList.FirstOrDefault(IsSeptenaryContactFieldMatch);
            this.MapFD_BillZip = IsTextEmpty(ReadBillZip(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24368") : fieldList.FirstOrDefault(IsOctonaryContactFieldMatch);
            this.MapFD_BillCountry = IsTextEmpty(ReadBillCountry(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24388") : fieldList.FirstOrDefault(IsNonaryContactFieldMatch);
            this.MapFD_Phone = IsTextEmpty(ReadPhone(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24406") : fieldList.FirstOrDefault(IsDenaryContactFieldMatch);
            this.MapFD_Fax = IsTextEmpty(ReadFax(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24420") : fieldList.FirstOrDefault(IsUndenaryContactFieldMatch);
            this.MapFD_AltPhone = IsTextEmpty(ReadAltPhone(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24442") : fieldList.FirstOrDefault(IsDuodenaryContactFieldMatch);

            this.MapFD_Email = IsTextEmpty(ReadEmail(ReadMappingSettings(GetSettings()))) ? fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.24476") : fieldList.FirstOrDefault(IsTredenaryContactFieldMatch);

            // Terms and rep ignore the mapping settings and always use their fixed aliases.
            this.MapFD_Terms = fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.15742");

            this.MapFD_Rep = fieldList.FirstOrDefault(x => x.Alias?.ToUpper() == "FIELD.15572");

            this.MapFD_CreditLimit = fieldList.FirstOrDefault(x => x.DisplayName.ToUpper() == "FIELD.24530");
        }
    }
}

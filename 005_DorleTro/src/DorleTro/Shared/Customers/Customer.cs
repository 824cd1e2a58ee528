/*
 * Carries one QuickBooks customer or vendor between the sync API's JSON and the code that reads
 * it. Newtonsoft.Json maps only the plain auto-properties. Each [JsonIgnore] member stores nothing
 * and reads and writes its target, so setting InternalID to "A" makes ListId and QBClientId both
 * read "A". Those members are skipped both ways, so a JSON key named QBClientId never fills
 * ListId.
 */
using System;
using Newtonsoft.Json;

namespace DorleTro.Shared.Customers
{
    /// <summary>
    /// A QuickBooks customer or vendor as the sync API returns it; ListId, Name and EditSequence
    /// come from the base type. The QB-prefixed and other second names that the API manager reads
    /// are views of the same values and are not sent or read as JSON.
    /// </summary>
    public partial class Customer : QbItemBase
    {
        public string FullName { get; set; }
        /// <summary>
        /// Holds the parent's list id; ParentRefListID reads and writes this same value.
        /// </summary>
        public string ParentId { get; set; }
        public string CompanyName { get; set; }
        public string Salutation { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Contact { get; set; }
        public string AltContact { get; set; }
        public string Phone { get; set; }
        public string AltPhone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public Address BillingAddress { get; set; }
        public Address ShippingAddress { get; set; }
        /// <summary>
        /// Non-nullable doubles: a value absent from the JSON leaves 0, indistinguishable from a
        /// real zero.
        /// </summary>
        public double Balance { get; set; }
        public double TotalBalance { get; set; }
        public double CreditLimit { get; set; }
        public string Terms { get; set; }
        public string SalesRep { get; set; }
        public string PriceLevel { get; set; }
        public string AccountNumber { get; set; }
        public string CustomerType { get; set; }
        public string Notes { get; set; }
        public string SalesTaxCode { get; set; }
        public string SalesTaxCountry { get; set; }
        public string SalesTaxNumber { get; set; }
        public string ResaleNumber { get; set; }
        public string JobStatus { get; set; }
        /// <summary>
        /// Non-nullable dates: with no JSON value they stay at default(DateTimeOffset), year 1 with
        /// zero offset.
        /// </summary>
        public DateTimeOffset JobStartDate { get; set; }
        public DateTimeOffset JobProjectedEndDate { get; set; }
        public DateTimeOffset JobEndDate { get; set; }
        public string JobDesc { get; set; }
        public string JobType { get; set; }
        /// <summary>
        /// A missing value leaves false, the bool default.
        /// </summary>
        public bool IsActive { get; set; }

        [JsonIgnore]
        public string QBClientId { get => ListId; set => ListId = value; }
        [JsonIgnore]
        public string InternalID { get => ListId; set => ListId = value; }
        [JsonIgnore]
        public string ParentRefListID { get => ParentId; set => ParentId = value; }
        [JsonIgnore]
        public string QBCompanyName { get => CompanyName; set => CompanyName = value; }
        [JsonIgnore]
        public string QBTerms { get => Terms; set => Terms = value; }
        /// <summary>
        /// Same double as CreditLimit, so it also reads 0 when no limit came back.
        /// </summary>
        [JsonIgnore]
        public double QBCeditLimit { get => CreditLimit; set => CreditLimit = value; }
        [JsonIgnore]
        public string QBAccountNumber { get => AccountNumber; set => AccountNumber = value; }
        [JsonIgnore]
        public string RepName { get => SalesRep; set => SalesRep = value; }
        [JsonIgnore]
        public string Type { get => CustomerType; set => CustomerType = value; }
    }
}

/*
 * Wraps single member reads, writes and calls on settings, the logger, the sync API client, the
 * QuickBooks customer and transaction models and the Act! framework as static methods that take
 * and return object, casting each argument to the expected type at the moment of use. A value of
 * the wrong type therefore fails with InvalidCastException inside the helper, not at the caller.
 * Set_Config must run before the sync API helpers are used, since ApiManager only creates its
 * HttpClient in Configure. Apart from the lookup engine setup, no helper catches an exception;
 * each failure passes straight to the caller.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.PickLists;
using Act.Shared.Collections;
using DorleTro.Shared.Customers;
using DorleTro.Shared.Items;
using DorleTro.Shared.Payments;
using DorleTro.Shared.Transactions;
using QBImportTable.Classes;

namespace DorleTro.API.Manager
{
    /// <summary>
    /// The one-line helpers the other ActHelper parts call in place of direct member access.
    /// </summary>
    public sealed partial class ActHelper
    {
        #region Settings, logging and text
        /// <summary>
        /// NoInlining keeps Set_Config as a separate method frame in stack traces instead of being
        /// folded into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Set_Config(ConfigItem config)
        {
            // Config is assigned first because the next line reads it; a null Config hands
            // Configure a null URL, which it turns into the base "/", and each call builds a new
            // HttpClient.
            Config = config;
            // The sync API is the service the plug-in's settings name; requests carry the Act!
            // user's id as their key, as the plug-in's own client does.
            ApiManager.GetInstance.Configure(Config?.Url, ActFwk?.CurrentUser?.ID ?? Guid.Empty);
        }

        /// <summary>
        /// Returns whatever Set_Config last stored, null before the first call.
        /// </summary>
        private ConfigItem GetSettings() => Config;
        /// <summary>
        /// Each mapping reader casts its argument and returns the named MappingSettings member
        /// unchanged; the wrong object type throws InvalidCastException, and a null argument throws
        /// NullReferenceException on the member access.
        /// </summary>
        internal static object ReadMappingSettings(object config) => ((ConfigItem)config).MappingSettings;
        /// <summary>
        /// BillAddress1 to BillAddress5 each get their own reader; none of them joins or trims
        /// lines.
        /// </summary>
        internal static object ReadBillAddressLine1(object m) => ((MappingSettings)m).BillAddress1;
        internal static object ReadBillAddressLine2(object m) => ((MappingSettings)m).BillAddress2;
        internal static object ReadBillAddressLine3(object m) => ((MappingSettings)m).BillAddress3;
        internal static object ReadBillAddressLine4(object m) => ((MappingSettings)m).BillAddress4;
        internal static object ReadBillAddressLine5(object m) => ((MappingSettings)m).BillAddress5;
        internal static object ReadBillCity(object m) => ((MappingSettings)m).BillCity;
        internal static object ReadBillState(object m) => ((MappingSettings)m).BillState;
        internal static object ReadBillZip(object m) => ((MappingSettings)m).BillZip;
        internal static object ReadBillCountry(object m) => ((MappingSettings)m).BillCountry;
        internal static object ReadPhone(object m) => ((MappingSettings)m).Phone;
        internal static object ReadFax(object m) => ((MappingSettings)m).Fax;
        internal static object ReadAltPhone(object m) => ((MappingSettings)m).AltPhone;
        internal static object ReadEmail(object m) => ((MappingSettings)m).Email;

        /// <summary>
        /// Returns the shared ApiLogger; LogMessage and LogWithLevel cast it back, so the object
        /// handed around must be that logger.
        /// </summary>
        internal static object GetLoggerInstance() => ApiLogger.GetInstance;
        /// <summary>
        /// The text is cast to string, so null is passed on as null and a non-string value throws
        /// InvalidCastException rather than being converted.
        /// </summary>
        internal static void LogMessage(object logger, object text) => ((ApiLogger)logger).Log((string)text);
        internal static void LogWithLevel(object logger, object text, ApiLogLevel level) => ((ApiLogger)logger).Log((string)text, level);
        /// <summary>
        /// Only the outer exception's Message is read; inner exceptions are not walked.
        /// </summary>
        internal static object ReadExceptionMessage(object ex) => ((Exception)ex).Message;
        /// <summary>
        /// The handler is invoked directly, so a null handler throws NullReferenceException.
        /// </summary>
        internal static void RaiseProgressMessage(object handler, object text) => ((ProgressMessageEventHandler)handler)((string)text);

        /// <summary>
        /// Looks the text up by numeric id through PredicateCache.ResolveString and returns it as
        /// given.
        /// </summary>
        internal static string GetLocalizedString(int id) => PredicateCache.ResolveString(id);
        /// <summary>
        /// Both sides are cast to string before ==, so the comparison is by value and ordinal:
        /// "Net" equals "Net" even as different instances, "net" does not, and two nulls are equal;
        /// comparing as object would test references instead.
        /// </summary>
        internal static bool AreStringsEqual(object a, object b) => (string)a == (string)b;
        /// <summary>
        /// Treats null and "" alike; a string of spaces is not empty.
        /// </summary>
        internal static bool IsTextEmpty(object text) => string.IsNullOrEmpty((string)text);
        /// <summary>
        /// Concatenation reads null as empty: null joined with "ABC" gives "ABC", and two nulls
        /// give "".
        /// </summary>
        internal static object JoinTwoStrings(object a, object b) => (string)a + (string)b;
        /// <summary>
        /// Contains is ordinal and case-sensitive; an empty part always matches, and a null text or
        /// part throws.
        /// </summary>
        internal static bool StringContains(object text, object part) => ((string)text).Contains((string)part);
        /// <summary>
        /// Replaces every occurrence; a null or empty oldValue throws, while a null newValue
        /// deletes the matches.
        /// </summary>
        internal static object ReplaceText(object text, object oldValue, object newValue) => ((string)text).Replace((string)oldValue, (string)newValue);
        /// <summary>
        /// double.Parse and decimal.Parse use the current culture, so "1.5" reads as 1.5 only where
        /// the period is the decimal separator; null throws ArgumentNullException and other bad
        /// text throws FormatException.
        /// </summary>
        internal static double ParseDouble(object text) => double.Parse((string)text);
        internal static decimal ParseDecimal(object text) => decimal.Parse((string)text);
        /// <summary>
        /// Convert.ToInt32 on an object returns 0 for null, parses strings, and rounds fractional
        /// numbers to even: a boxed 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        internal static int ConvertToInt(object text) => Convert.ToInt32(text);
        /// <summary>
        /// Both double to decimal helpers throw OverflowException for NaN, infinity or a value
        /// outside decimal's range.
        /// </summary>
        internal static decimal CastDoubleToDecimal(double value) => (decimal)value;
        internal static decimal ConvertDoubleToDecimal(double value) => Convert.ToDecimal(value);
        /// <summary>
        /// A double holds about 15 to 17 significant digits, so a decimal with more comes back
        /// rounded.
        /// </summary>
        internal static double DecimalToDouble(decimal value) => (double)value;
        internal static bool IsDecimalNotEqual(decimal a, decimal b) => a != b;
        /// <summary>
        /// DateTime equality compares ticks only and ignores Kind, so a UTC and a local value with
        /// the same clock reading count as equal.
        /// </summary>
        internal static bool IsDateEqual(DateTime a, DateTime b) => a == b;
        /// <summary>
        /// Local clock time, not UTC.
        /// </summary>
        internal static DateTime GetCurrentTime() => DateTime.Now;
        /// <summary>
        /// The offset comes from the value's Kind: a Utc value gets offset zero, Local and
        /// Unspecified values get the machine's local offset for that date.
        /// </summary>
        internal static DateTimeOffset ToDateTimeOffset(DateTime value) => new DateTimeOffset(value);
        #endregion

        #region Sync API
        /// <summary>
        /// The same ApiManager the helpers below cast back; its URL and key come only from
        /// Set_Config.
        /// </summary>
        internal static object GetApiManagerInstance() => ApiManager.GetInstance;
        /// <summary>
        /// Per ApiManager.Get, an id the service does not hold returns null, a 401 throws
        /// UnauthorizedAccessException and other failures throw with status and body; a null id is
        /// sent as an empty id.
        /// </summary>
        internal static object FetchCustomerById(object api, object id) => ((ApiManager)api).GetCustomer((string)id);
        /// <summary>
        /// Vendors come back in the same Customer model as customers.
        /// </summary>
        internal static object FetchVendorById(object api, object id) => ((ApiManager)api).GetVendor((string)id);
        /// <summary>
        /// ApiManager.CreateInvoice clears IteratorId before posting, so a paging id left from an
        /// earlier query is not sent with the invoice.
        /// </summary>
        internal static object CreateInvoice(object api, object customerId, object transaction) => ((ApiManager)api).CreateInvoice((string)customerId, (Transaction)transaction);
        /// <summary>
        /// IteratorId is sent as a header only when not empty; ReturnedIteratorId is overwritten by
        /// every request, so it must be read right after the query whose page it belongs to, and a
        /// value set here lasts only until the next request.
        /// </summary>
        internal static void SetIteratorId(object api, object id) => ((ApiManager)api).IteratorId = (string)id;
        internal static void SetReturnedIteratorId(object api, object id) => ((ApiManager)api).ReturnedIteratorId = (string)id;
        internal static object ReadReturnedIteratorId(object api) => ((ApiManager)api).ReturnedIteratorId;
        #endregion

        #region Customer
        /// <summary>
        /// Reads the name from the shared QuickBooks item base, so it serves any item type derived
        /// from it.
        /// </summary>
        internal static object ReadItemName(object item) => ((DorleTro.Shared.QbItemBase)item).Name;
        /// <summary>
        /// Customer readers return the model's members as they are, with no defaults filled in for
        /// missing values.
        /// </summary>
        internal static object ReadCustomerContact(object c) => ((Customer)c).Contact;
        internal static object ReadShippingAddress(object c) => ((Customer)c).ShippingAddress;
        internal static object ReadAddressLine1(object a) => ((Address)a).Address1;
        internal static object ReadAddressLine2(object a) => ((Address)a).Address2;
        internal static object ReadAddressLine3(object a) => ((Address)a).Address3;
        internal static object ReadAddressLine4(object a) => ((Address)a).Address4;
        internal static object ReadAddressLine5(object a) => ((Address)a).Address5;
        internal static object ReadParentId(object c) => ((Customer)c).ParentId;
        /// <summary>
        /// TotalBalance and CreditLimit come out as double; CastDoubleToDecimal or
        /// ConvertDoubleToDecimal turn them into decimal.
        /// </summary>
        internal static double ReadTotalBalance(object c) => ((Customer)c).TotalBalance;
        internal static object ReadSalesRep(object c) => ((Customer)c).SalesRep;
        internal static object ReadCustomerType(object c) => ((Customer)c).CustomerType;
        internal static double ReadCreditLimit(object c) => ((Customer)c).CreditLimit;
        internal static object ReadTerms(object c) => ((Customer)c).Terms;
        internal static object ReadPriceLevel(object c) => ((Customer)c).PriceLevel;
        internal static object ReadAccountNumber(object c) => ((Customer)c).AccountNumber;
        internal static object ReadCustomerNotes(object c) => ((Customer)c).Notes;
        internal static object ReadSalesTaxCode(object c) => ((Customer)c).SalesTaxCode;
        internal static object ReadSalesTaxNumber(object c) => ((Customer)c).SalesTaxNumber;
        internal static object ReadResaleNumber(object c) => ((Customer)c).ResaleNumber;
        internal static object ReadJobStatus(object c) => ((Customer)c).JobStatus;
        internal static DateTimeOffset ReadJobStartDate(object c) => ((Customer)c).JobStartDate;
        internal static DateTimeOffset ReadJobProjectedEndDate(object c) => ((Customer)c).JobProjectedEndDate;
        internal static DateTimeOffset ReadJobEndDate(object c) => ((Customer)c).JobEndDate;
        internal static object ReadJobDescription(object c) => ((Customer)c).JobDesc;
        internal static object ReadJobType(object c) => ((Customer)c).JobType;
        #endregion

        #region Transaction
        /// <summary>
        /// The setter casts the id to string, so a Guid or number must be turned into text first or
        /// the cast throws.
        /// </summary>
        internal static object GetQbItemListId(object item) => ((DorleTro.Shared.QbItemBase)item).ListId;
        internal static void SetQbItemListId(object item, object id) => ((DorleTro.Shared.QbItemBase)item).ListId = (string)id;
        /// <summary>
        /// Most transaction members come as a getter and setter pair; Subtotal and AdvanceDays are
        /// read-only here and CustomerId write-only, and the string setters store null as null and
        /// throw InvalidCastException for any non-string.
        /// </summary>
        internal static DateTimeOffset GetTransactionDate(object t) => ((Transaction)t).Date;
        internal static void SetTransactionDate(object t, DateTimeOffset value) => ((Transaction)t).Date = value;
        internal static DateTimeOffset GetTransactionDueDate(object t) => ((Transaction)t).DueDate;
        internal static void SetTransactionDueDate(object t, DateTimeOffset value) => ((Transaction)t).DueDate = value;
        internal static DateTimeOffset GetTransactionTimeModified(object t) => ((Transaction)t).TimeModified;
        internal static void SetTransactionTimeModified(object t, DateTimeOffset value) => ((Transaction)t).TimeModified = value;
        internal static double GetTransactionAmount(object t) => ((Transaction)t).Amount;
        internal static void SetTransactionAmount(object t, double value) => ((Transaction)t).Amount = value;
        internal static double GetTransactionSubtotal(object t) => ((Transaction)t).Subtotal;
        internal static double GetTransactionSalesTax(object t) => ((Transaction)t).SalesTax;
        internal static void SetTransactionSalesTax(object t, double value) => ((Transaction)t).SalesTax = value;
        internal static double GetTransactionBalanceRemaining(object t) => ((Transaction)t).BalanceRemaining;
        internal static void SetTransactionBalanceRemaining(object t, double value) => ((Transaction)t).BalanceRemaining = value;
        internal static object GetTransactionPoNumber(object t) => ((Transaction)t).PoNumber;
        internal static void SetTransactionPoNumber(object t, object value) => ((Transaction)t).PoNumber = (string)value;
        internal static object GetTransactionClass(object t) => ((Transaction)t).Class;
        internal static void SetTransactionClass(object t, object value) => ((Transaction)t).Class = (string)value;
        internal static object GetTransactionRefNumber(object t) => ((Transaction)t).RefNumber;
        internal static void SetTransactionRefNumber(object t, object value) => ((Transaction)t).RefNumber = (string)value;
        internal static object GetTransactionSalesRep(object t) => ((Transaction)t).SalesRep;
        internal static void SetTransactionSalesRep(object t, object value) => ((Transaction)t).SalesRep = (string)value;
        internal static object GetTransactionPaymentMethod(object t) => ((Transaction)t).PaymentMethod;
        internal static void SetTransactionPaymentMethod(object t, object value) => ((Transaction)t).PaymentMethod = (string)value;
        internal static bool GetTransactionIsPending(object t) => ((Transaction)t).IsPending;
        internal static void SetTransactionIsPending(object t, bool value) => ((Transaction)t).IsPending = value;
        internal static bool GetTransactionIsPaid(object t) => ((Transaction)t).IsPaid;
        internal static void SetTransactionIsPaid(object t, bool value) => ((Transaction)t).IsPaid = value;
        internal static bool GetTransactionIsAutoRenewalEnabled(object t) => ((Transaction)t).IsAutoRenewalEnabled;
        internal static void SetTransactionIsAutoRenewalEnabled(object t, bool value) => ((Transaction)t).IsAutoRenewalEnabled = value;
        internal static RenewalInterval GetTransactionRenewalInterval(object t) => ((Transaction)t).RenewalInterval;
        internal static void SetTransactionRenewalInterval(object t, RenewalInterval value) => ((Transaction)t).RenewalInterval = value;
        /// <summary>
        /// AdvanceDays is nullable, so an unset value comes back as null rather than 0.
        /// </summary>
        internal static int? GetTransactionAdvanceDays(object t) => ((Transaction)t).AdvanceDays;
        internal static object GetTransactionTerm(object t) => ((Transaction)t).Term;
        internal static void SetTransactionTerm(object t, object value) => ((Transaction)t).Term = (string)value;
        internal static object GetTransactionCustomerMessage(object t) => ((Transaction)t).CustomerMessage;
        internal static void SetTransactionCustomerMessage(object t, object value) => ((Transaction)t).CustomerMessage = (string)value;
        internal static object GetTransactionSalesTaxCode(object t) => ((Transaction)t).SalesTaxCode;
        internal static void SetTransactionSalesTaxCode(object t, object value) => ((Transaction)t).SalesTaxCode = (string)value;
        internal static object GetTransactionStatus(object t) => ((Transaction)t).Status;
        internal static void SetTransactionStatus(object t, object value) => ((Transaction)t).Status = (string)value;
        internal static object GetTransactionShippingAddressBlock(object t) => ((Transaction)t).ShippingAddressBlock;
        internal static void SetTransactionShippingAddressBlock(object t, object value) => ((Transaction)t).ShippingAddressBlock = (string)value;
        internal static object GetTransactionBillingAddressBlock(object t) => ((Transaction)t).BillingAddressBlock;
        internal static void SetTransactionBillingAddressBlock(object t, object value) => ((Transaction)t).BillingAddressBlock = (string)value;
        internal static void SetTransactionCustomerId(object t, object value) => ((Transaction)t).CustomerId = (string)value;
        #endregion

        #region Transaction items and expense lines
        /// <summary>
        /// Price, discount percent and amount are separate doubles; none of these helpers derives
        /// one from another.
        /// </summary>
        internal static double GetItemPrice(object i) => ((TransactionItem)i).Price;
        internal static void SetItemPrice(object i, double value) => ((TransactionItem)i).Price = value;
        internal static double GetItemDiscountPercent(object i) => ((TransactionItem)i).DiscountPercent;
        internal static void SetItemDiscountPercent(object i, double value) => ((TransactionItem)i).DiscountPercent = value;
        internal static object GetItemDescription(object i) => ((TransactionItem)i).Description;
        internal static void SetItemDescription(object i, object value) => ((TransactionItem)i).Description = (string)value;
        internal static object GetItemFullName(object i) => ((TransactionItem)i).FullName;
        internal static void SetItemFullName(object i, object value) => ((TransactionItem)i).FullName = (string)value;
        internal static double GetItemQuantity(object i) => ((TransactionItem)i).Quantity;
        /// <summary>
        /// SetQuantity casts to int before storing, truncating toward zero: 2.9 is stored as 2 and
        /// -2.9 as -2, so GetItemQuantity then returns 2.0.
        /// </summary>
        internal static void SetQuantity(object i, double value) => ((TransactionItem)i).Quantity = (int)value;
        internal static double GetItemAmount(object i) => ((TransactionItem)i).Amount;
        internal static void SetAmount(object i, double value) => ((TransactionItem)i).Amount = value;
        internal static object GetItemTaxCode(object i) => ((TransactionItem)i).TaxCode;
        internal static void SetTaxCode(object i, object value) => ((TransactionItem)i).TaxCode = (string)value;
        internal static object GetItemCustomerName(object i) => ((TransactionItem)i).CustomerName;
        internal static bool GetItemIsBillable(object i) => ((TransactionItem)i).IsBillable;
        internal static object GetQbItemRowId(object i) => ((TransactionItem)i).RowId;
        /// <summary>
        /// SetIndex writes the item's position; no helper here reads it back.
        /// </summary>
        internal static void SetIndex(object i, int value) => ((TransactionItem)i).Index = value;
        /// <summary>
        /// Expense lines have only readers here; their tax code, customer and account come as
        /// names, not ids.
        /// </summary>
        internal static object GetExpenseLineMemo(object e) => ((ExpenseLineItem)e).Memo;
        internal static object GetExpenseLineId(object e) => ((ExpenseLineItem)e).Id;
        internal static double GetExpenseLineAmount(object e) => ((ExpenseLineItem)e).Amount;
        internal static object GetExpenseLineSalesTaxCodeName(object e) => ((ExpenseLineItem)e).SalesTaxCodeName;
        internal static object GetExpenseLineCustomerName(object e) => ((ExpenseLineItem)e).CustomerName;
        internal static object GetExpenseLineAccountName(object e) => ((ExpenseLineItem)e).AccountName;
        internal static bool GetExpenseLineIsBillable(object e) => ((ExpenseLineItem)e).Billable;
        #endregion

        #region Act! framework
        /// <summary>
        /// Any exception from Initialize, a cast of a wrong-typed argument included, is logged at
        /// ERROR with the LookupEngine.Initialize prefix and swallowed, so the method returns
        /// normally whether or not the engine was bound.
        /// </summary>
        internal static void InitializeLookupEngine(object engine, object actFwk)
        {
            // The direct SQL link serves only the item clean-up and recurring-invoice queries; a
            // database server that cannot be reached is logged and the framework work goes on.
            try { ((LookupEngine)engine).Initialize((ActFramework)actFwk); }
            catch (Exception ex) { ApiLogger.GetInstance.Log("LookupEngine.Initialize: " + ex.Message, ApiLogLevel.ERROR); }
        }

        /// <summary>
        /// The four framework readers return the Contacts, Companies, CustomEntities and PickLists
        /// managers of the given session.
        /// </summary>
        internal static object ReadContacts(object fwk) => ((ActFramework)fwk).Contacts;
        internal static object ReadCompanies(object fwk) => ((ActFramework)fwk).Companies;
        internal static object ReadCustomEntities(object fwk) => ((ActFramework)fwk).CustomEntities;
        internal static object GetPickLists(object fwk) => ((ActFramework)fwk).PickLists;
        /// <summary>
        /// Picks a named pick list from the manager GetPickLists returns; its items are then read
        /// by position, each giving its Value and Description.
        /// </summary>
        internal static object GetPickList(object manager, object name) => ((PickListManager)manager).GetPickList((string)name);
        internal static object GetPickListItems(object pickList) => ((PickList)pickList).Items;
        internal static object GetPickListItemAt(object items, int index) => ((PickListItemCollection)items)[index];
        internal static object GetPickListItemValue(object item) => ((PickListItem)item).Value;
        internal static object GetPickListItemDescription(object item) => ((PickListItem)item).Description;
        /// <summary>
        /// Lists the custom entity descriptors of one record type; each one's DisplayName is read
        /// through GetCustomEntityDisplayName.
        /// </summary>
        internal static object GetCustomEntityDescriptors(object manager, RecordType recordType) => ((CustomEntityManager)manager).GetCustomEntityDescriptors(recordType);
        internal static object GetCustomEntityDisplayName(object descriptor) => ((CustomEntityDescriptor)descriptor).DisplayName;
        /// <summary>
        /// Both field descriptor helpers need the table to be a
        /// CustomSubEntityManager&lt;CustomSubEntity&gt;; a manager with another type argument
        /// fails the cast.
        /// </summary>
        internal static MutableEntityFieldDescriptor[] GetMutableFieldDescriptors(object table) => ((CustomSubEntityManager<CustomSubEntity>)table).GetMutableEntityFieldDescriptors();
        internal static object ListCustomEntityFieldDescriptors(object table) => ((CustomSubEntityManager<CustomSubEntity>)table).GetCustomEntityFieldDescriptors();
        internal static object ReadDisplayName(object descriptor) => ((MutableEntityFieldDescriptor)descriptor).DisplayName;
        internal static object ReadDescriptorName(object descriptor) => ((MutableEntityFieldDescriptor)descriptor).Name;

        /// <summary>
        /// Each passes a display name to one FieldLookup method (ConFed, CompFed, ConFedTab,
        /// OppFed) and returns its answer unchanged.
        /// </summary>
        internal static object ConvertFromFed(object displayName) => FieldLookup.ConFed((string)displayName);
        internal static object ConvertCompanyFromFed(object displayName) => FieldLookup.CompFed((string)displayName);
        internal static object ConvertTableFromFed(object displayName) => FieldLookup.ConFedTab((string)displayName);
        internal static object ConvertOpportunityFromFed(object displayName) => FieldLookup.OppFed((string)displayName);

        internal static object ReadEntityFields(object entity) => ((MutableEntity)entity).Fields;
        /// <summary>
        /// Fields are looked up by name through two indexer forms: one with a bool telling whether
        /// the name is the real name, one with a FieldNameType.
        /// </summary>
        internal static object GetFieldByName(object fields, object name, bool isRealName) => ((EntityFieldCollection)fields)[(string)name, isRealName];
        internal static object GetFieldByNameType(object fields, object name, FieldNameType nameType) => ((EntityFieldCollection)fields)[(string)name, nameType];
        /// <summary>
        /// Writes go through the FieldNameType indexer; UpdateEntity is the helper that then calls
        /// the entity's Update.
        /// </summary>
        internal static void SetEntityFieldValue(object fields, object name, FieldNameType nameType, object value) => ((EntityFieldCollection)fields)[(string)name, nameType] = value;
        /// <summary>
        /// Descriptor reads and writes take the entity as a MutableEntity, so any entity type
        /// derived from it works.
        /// </summary>
        internal static object GetDescriptorValue(object descriptor, object entity) => ((MutableEntityFieldDescriptor)descriptor).GetValue((MutableEntity)entity);
        internal static void SetDescriptorValue(object descriptor, object entity, object value) => ((MutableEntityFieldDescriptor)descriptor).SetValue((MutableEntity)entity, value);
        internal static void UpdateEntity(object entity) => ((MutableEntity)entity).Update();
        internal static Guid ReadEntityId(object entity) => ((MutableEntity)entity).ID;

        /// <summary>
        /// CreateContact returns a new contact from the manager; its full name is set with
        /// SetContactFullName.
        /// </summary>
        internal static object NewContact(object contacts) => ((ContactManager)contacts).CreateContact();
        internal static void SetContactFullName(object contact, object name) => ((Contact)contact).FullName = (string)name;
        /// <summary>
        /// Re-reads the contact by its own ID with no sort, giving a ContactList for that one
        /// contact, the form AssignCustomSubEntityContacts takes.
        /// </summary>
        internal static object ResolveContactList(object contacts, object contact) => ((ContactManager)contacts).GetContactsByID(null, new Guid[] { ((Contact)contact).ID });
        internal static object FetchContactsById(object contacts, SortCriteria[] sort, Guid[] ids) => ((ContactManager)contacts).GetContactsByID(sort, ids);
        /// <summary>
        /// Both counting helpers return the same ContactList.Count.
        /// </summary>
        internal static object GetContactAt(object list, int index) => ((ContactList)list)[index];
        internal static int CountDataItems(object list) => ((ContactList)list).Count;
        internal static int CountDataRecords(object list) => ((ContactList)list).Count;
        /// <summary>
        /// ReadContactCompanyId returns the contact's single CompanyID, while
        /// GetContactLinkedCompany asks the contact for its companies with a null sort.
        /// </summary>
        internal static Guid ReadContactCompanyId(object contact) => ((Contact)contact).CompanyID;
        internal static object GetContactLinkedCompany(object contact) => ((Contact)contact).GetCompanies(null);
        /// <summary>
        /// Companies are fetched by ID and read by index; a company's contacts come back in the
        /// given sort.
        /// </summary>
        internal static object FetchCompaniesById(object companies, SortCriteria[] sort, Guid[] ids) => ((CompanyManager)companies).GetCompaniesByID(sort, ids);
        internal static object GetCompanyAt(object list, int index) => ((CompanyList)list)[index];
        internal static object FetchCompanyContacts(object company, SortCriteria[] sort) => ((Company)company).GetContacts(sort);

        /// <summary>
        /// Both return the same CustomEntityList count.
        /// </summary>
        internal static int CountCustomSubEntities(object list) => ((CustomEntityList<CustomSubEntity>)list).Count;
        internal static int CountCustomSubEntityRecords(object list) => ((CustomEntityList<CustomSubEntity>)list).Count;
        /// <summary>
        /// A custom sub-entity's contacts are read with a sort, and its links are set from a
        /// ContactList or CompanyList, such as ResolveContactList and FetchCompaniesById return.
        /// </summary>
        internal static object FetchCustomSubEntityContacts(object entity, SortCriteria[] sort) => ((CustomSubEntity)entity).GetContacts(sort);
        internal static void AssignCustomSubEntityContacts(object entity, object contacts) => ((CustomSubEntity)entity).SetContacts((ContactList)contacts);
        internal static void SetCustomSubEntityCompanies(object entity, object companies) => ((CustomSubEntity)entity).SetCompanies((CompanyList)companies);
        #endregion
    }
}

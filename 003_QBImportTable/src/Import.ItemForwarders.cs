/*
 * Static forwarders that each take an untyped object, cast it to one specific type or interface,
 * and return a single property, the result of one call, or perform one assignment or call. They
 * cover the customer, custom-field and item types from the Keystroke.InteropQBFC8 namespace,
 * product records and the product manager from Act.Framework, logging, process launch, type
 * lookup, data columns and numeric conversion. None of them keeps state between calls or needs
 * calls in a set order, so each can be called on its own. A cast to the wrong type throws
 * InvalidCastException. A null argument passes a reference cast but fails at the member access
 * that follows. The two small structs near the end hold matching records as values.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Act.Framework.Opportunities;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Shared.Collections;
using Act.Shared;
using Act.Shared.Diagnostics;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Keystroke.InteropQBFC8;
using QSales.Lic;
using DorleTro.Shared;
using QBImportTable.Classes;
using DevExpress.LookAndFeel;

namespace QBImportTable
{
    public partial class Import : Form
    {
        internal static object GetCustomerModFirstName(object customer) => ((ICustomerMod)customer).FirstName;

        internal static object GetContactFirstName(object contact) => ((Contact)contact).FirstName;

        internal static object GetCurrentContact(object state) => ((ActApplicationState)state).CurrentContact;

        /// <summary>
        /// Returns -1 when the character is absent; for "Smith, John" and ',' it returns 5. A null
        /// text throws at the IndexOf call.
        /// </summary>
        internal static int FindCharIndex(object text, char value) => ((string)text).IndexOf(value);

        internal static object GetCustomerModLastName(object customer) => ((ICustomerMod)customer).LastName;

        internal static object GetContactLastName(object contact) => ((Contact)contact).LastName;

        internal static object GetCustomerModBillAddress(object customer) => ((ICustomerMod)customer).BillAddress;

        internal static object GetCustomerModPhone(object customer) => ((ICustomerMod)customer).Phone;

        internal static object GetCustomerModFax(object customer) => ((ICustomerMod)customer).Fax;

        internal static object GetCustomerModAltPhone(object customer) => ((ICustomerMod)customer).AltPhone;

        internal static object GetCustomerModAltContact(object customer) => ((ICustomerMod)customer).AltContact;

        internal static object GetCustomerModEmail(object customer) => ((ICustomerMod)customer).Email;

        internal static object GetCustomerModTermsRef(object customer) => ((ICustomerMod)customer).TermsRef;

        /// <summary>
        /// Serves any reference object that exposes FullName through this interface, such as the
        /// terms and sales-rep references that the neighbouring accessors return.
        /// </summary>
        internal static object GetBaseRefFullName(object baseRef) => ((IQBBaseRef)baseRef).FullName;

        internal static object GetCustomerModSalesRepRef(object customer) => ((ICustomerMod)customer).SalesRepRef;

        internal static object GetLogger()
        {
            // Returns whatever the static GetInstance member yields, so every caller gets the same
            // value that member provides.
            return QBImportTable.Classes.Logger.GetInstance;
        }

        internal static object GetExceptionMessage(object exception) => ((Exception)exception).Message;

        /// <summary>
        /// The message is cast to string before logging, so a non-string message throws
        /// InvalidCastException here rather than being converted.
        /// </summary>
        internal static void WriteLog(object logger, object message, QBImportTable.Classes.LogLevel level) => ((QBImportTable.Classes.Logger)logger).Log((string)message, level);

        internal static object GetDataExtRetList(object customer) => ((ICustomerRet)customer).DataExtRetList;

        /// <summary>
        /// The index runs from 0 to Count-1, with Count taken from GetDataExtRetCount on the same
        /// list.
        /// </summary>
        internal static object GetDataExtRetAt(object list, int index) => ((IDataExtRetList)list).GetAt(index);

        internal static object GetDataExtRetName(object dataExt) => ((IDataExtRet)dataExt).DataExtName;

        internal static object GetDataExtRetValue(object dataExt) => ((IDataExtRet)dataExt).DataExtValue;

        internal static int GetDataExtRetCount(object list) => ((IDataExtRetList)list).Count;

        internal static object GetCustomerTermsRef(object customer) => ((ICustomerRet)customer).TermsRef;

        internal static object GetCustomerSalesRepRef(object customer) => ((ICustomerRet)customer).SalesRepRef;

        internal static object StartShellProcess(object fileName)
        {
            // Hands the path or command straight to Process.Start, which can return null when no
            // new process is started.
            return System.Diagnostics.Process.Start((string)fileName);
        }

        internal static object GetFrameworkProducts(object framework) => ((ActFramework)framework).Products;

        /// <summary>
        /// The criteria must be a real SortCriteria array (null passes the cast); the manager
        /// normally comes from GetFrameworkProducts.
        /// </summary>
        internal static object FetchSortedProducts(object manager, object sortCriteria) => ((Act.Framework.Opportunities.ProductManager)manager).GetProducts((SortCriteria[])sortCriteria);

        internal static object GetProductAt(object list, int index) => ((Act.Framework.Opportunities.ProductList)list)[index];

        /// <summary>
        /// Needs an actual Product array: a ProductList or other collection fails the cast even
        /// when it holds products.
        /// </summary>
        internal static void RemoveProducts(object manager, object products) => ((Act.Framework.Opportunities.ProductManager)manager).DeleteProducts((Act.Framework.Opportunities.Product[])products);

        internal static Type ResolveType(object typeName)
        {
            // The single-argument Type.GetType returns null for an unknown name instead of
            // throwing. A type outside the calling assembly and the core library needs its
            // assembly-qualified name.
            return Type.GetType((string)typeName);
        }

        /// <summary>
        /// Returns the new DataColumn; adding a name the table already has throws
        /// DuplicateNameException.
        /// </summary>
        internal static object AddDataColumn(object columns, object columnName, Type columnType) => ((DataColumnCollection)columns).Add((string)columnName, columnType);

        /// <summary>
        /// Appends one item query to the message set and returns it for further setup; each call
        /// adds another request.
        /// </summary>
        internal static object BuildItemQueryRequest(object request) => ((IMsgSetRequest)request).AppendItemQueryRq();

        internal static int GetItemRetCount(object list) => ((IORItemRetList)list).Count;

        /// <summary>
        /// Like the custom-field list, items are read by position from 0 to Count-1.
        /// </summary>
        internal static object GetItemRetAt(object list, int index) => ((IORItemRetList)list).GetAt(index);

        /// <summary>
        /// The returned choice tells which one of the variant accessors below (service, group,
        /// assembly, subtotal, discount, non-inventory, other charge, inventory) is populated for
        /// this entry.
        /// </summary>
        internal static ENORItemRet GetItemRetType(object item) => ((IORItemRet)item).ortype;

        internal static object GetItemServiceRet(object item) => ((IORItemRet)item).ItemServiceRet;

        internal static object GetItemServiceFullName(object item) => ((IItemServiceRet)item).FullName;

        internal static object GetItemServiceSalesPurchase(object item) => ((IItemServiceRet)item).ORSalesPurchase;

        /// <summary>
        /// The sales-and-purchase and sales-or-purchase readers are alternatives; the one that does
        /// not apply to the item has no value.
        /// </summary>
        internal static object GetSalesAndPurchase(object salesPurchase) => ((IORSalesPurchase)salesPurchase).SalesAndPurchase;

        internal static object GetExpenseAccountRef(object salesAndPurchase) => ((ISalesAndPurchase)salesAndPurchase).ExpenseAccountRef;

        internal static object GetSalesDesc(object salesAndPurchase) => ((ISalesAndPurchase)salesAndPurchase).SalesDesc;

        internal static object GetSalesOrPurchase(object salesPurchase) => ((IORSalesPurchase)salesPurchase).SalesOrPurchase;

        internal static object GetPurchaseDesc(object salesOrPurchase) => ((ISalesOrPurchase)salesOrPurchase).Desc;

        internal static object GetPurchaseCost(object salesAndPurchase) => ((ISalesAndPurchase)salesAndPurchase).PurchaseCost;

        /// <summary>
        /// Turns a price-typed wrapper, such as a cost or sales price, into a double for
        /// arithmetic.
        /// </summary>
        internal static double GetPriceTypeValue(object price) => ((IQBPriceType)price).GetValue();

        internal static object GetSalesPrice(object salesAndPurchase) => ((ISalesAndPurchase)salesAndPurchase).SalesPrice;

        internal static object GetOrPrice(object salesOrPurchase) => ((ISalesOrPurchase)salesOrPurchase).ORPrice;

        /// <summary>
        /// An IORPrice holds either this fixed price or the percentage read by GetPricePercent.
        /// </summary>
        internal static object GetOrPriceValue(object orPrice) => ((IORPrice)orPrice).Price;

        internal static object GetItemGroupRet(object item) => ((IORItemRet)item).ItemGroupRet;

        internal static object GetItemGroupName(object item) => ((IItemGroupRet)item).Name;

        internal static object GetItemGroupDesc(object item) => ((IItemGroupRet)item).ItemDesc;

        internal static object GetItemInventoryAssemblyRet(object item) => ((IORItemRet)item).ItemInventoryAssemblyRet;

        internal static object GetInventoryAssemblyName(object item) => ((IItemInventoryAssemblyRet)item).Name;

        internal static object GetInventoryAssemblySalesDesc(object item) => ((IItemInventoryAssemblyRet)item).SalesDesc;

        internal static object GetInventoryAssemblySalesPrice(object item) => ((IItemInventoryAssemblyRet)item).SalesPrice;

        internal static object GetInventoryAssemblyPurchaseCost(object item) => ((IItemInventoryAssemblyRet)item).PurchaseCost;

        internal static object GetItemSubtotalRet(object item) => ((IORItemRet)item).ItemSubtotalRet;

        internal static object GetItemSubtotalName(object item) => ((IItemSubtotalRet)item).Name;

        internal static object GetItemSubtotalDesc(object item) => ((IItemSubtotalRet)item).ItemDesc;

        internal static object GetItemDiscountRet(object item) => ((IORItemRet)item).ItemDiscountRet;

        internal static object GetItemDiscountFullName(object item) => ((IItemDiscountRet)item).FullName;

        internal static object GetItemDiscountDesc(object item) => ((IItemDiscountRet)item).ItemDesc;

        internal static object GetItemDiscountRate(object item) => ((IItemDiscountRet)item).ORDiscountRate;

        /// <summary>
        /// A discount holds either this fixed rate or the percentage from GetDiscountRatePercent,
        /// whose value GetPercentTypeValue then reads.
        /// </summary>
        internal static object GetDiscountRateValue(object discountRate) => ((IORDiscountRate)discountRate).DiscountRate;

        internal static object GetDiscountRatePercent(object discountRate) => ((IORDiscountRate)discountRate).DiscountRatePercent;

        internal static double GetPercentTypeValue(object percent) => ((IQBPercentType)percent).GetValue();

        internal static double ParseDouble(object text)
        {
            // Parsing uses the current culture: "12.5" gives 12.5 where '.' is the decimal mark.
            // Text that is not a number throws FormatException, and null yields 0.
            return Convert.ToDouble((string)text);
        }

        internal static object GetItemNonInventoryRet(object item) => ((IORItemRet)item).ItemNonInventoryRet;

        internal static object GetNonInventoryFullName(object item) => ((IItemNonInventoryRet)item).FullName;

        internal static object GetNonInventorySalesPurchase(object item) => ((IItemNonInventoryRet)item).ORSalesPurchase;

        internal static object GetItemOtherChargeRet(object item) => ((IORItemRet)item).ItemOtherChargeRet;

        internal static object GetOtherChargeFullName(object item) => ((IItemOtherChargeRet)item).FullName;

        internal static object GetOtherChargeSalesPurchase(object item) => ((IItemOtherChargeRet)item).ORSalesPurchase;

        internal static object GetPricePercent(object orPrice) => ((IORPrice)orPrice).PricePercent;

        internal static object GetItemInventoryRet(object item) => ((IORItemRet)item).ItemInventoryRet;

        internal static object GetInventoryFullName(object item) => ((IItemInventoryRet)item).FullName;

        internal static object GetInventorySalesDesc(object item) => ((IItemInventoryRet)item).SalesDesc;

        internal static object GetInventoryPurchaseCost(object item) => ((IItemInventoryRet)item).PurchaseCost;

        internal static object GetInventorySalesPrice(object item) => ((IItemInventoryRet)item).SalesPrice;

        internal static object GetProductName(object product) => ((Act.Framework.Opportunities.Product)product).Name;

        internal static decimal ParseDecimal(object value)
        {
            // A null value yields 0, while DBNull or non-numeric text throws. The result feeds
            // CreateProduct and the cost and price comparisons.
            return Convert.ToDecimal(value);
        }

        /// <summary>
        /// Creates the product in the manager's store and returns it, with cost and price already
        /// converted to decimal.
        /// </summary>
        internal static object CreateProduct(object manager, object name, object itemNumber, decimal cost, decimal price) => ((Act.Framework.Opportunities.ProductManager)manager).CreateProduct((string)name, (string)itemNumber, cost, price);

        internal static decimal GetProductCost(object product) => ((Act.Framework.Opportunities.Product)product).Cost;

        internal static bool AreDecimalsDifferent(decimal first, decimal second)
        {
            // Decimal equality ignores scale, so 1.0m and 1.00m count as equal and only a real
            // change in value returns true.
            return first != second;
        }

        internal static decimal GetProductPrice(object product) => ((Act.Framework.Opportunities.Product)product).Price;

        /// <summary>
        /// Only changes the in-memory Price property; nothing shown here saves it.
        /// </summary>
        internal static void SetProductPrice(object product, decimal price) => ((Act.Framework.Opportunities.Product)product).Price = price;

        internal static void SetProductCost(object product, decimal cost) => ((Act.Framework.Opportunities.Product)product).Cost = cost;

        /// <summary>
        /// Pairs a record identifier with an account number plus an update flag. Being a struct, a
        /// copy taken from a collection must be stored back for a change to UpdateMe to stick.
        /// </summary>
        public struct CompanyCache
        {
            public string Guid;
            public string AccountNumber;
            public bool UpdateMe;
        }

        /// <summary>
        /// Same pairing as CompanyCache without the update flag; all fields start as null when the
        /// struct is default-constructed.
        /// </summary>
        public struct ContactCache
        {
            public string Guid;
            public string AccountNumber;
        }
    }
}

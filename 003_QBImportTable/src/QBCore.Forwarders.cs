/*
 * Casts loosely typed arguments to the QBFC interfaces, Act! types or strings they must hold, then
 * reads, sets or calls one member. This lets code that holds these objects as object reach item
 * lists, invoice add requests and lines, opportunity products and message boxes. A reference of
 * the wrong type throws InvalidCastException at the cast, and no method here checks for null
 * before using a member.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Database;
using Act.Framework.Entities;
using Act.Framework.Groups;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.PickLists;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Framework;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.Shared;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using DorleTro.Shared.Customers;
using DorleTro.Shared;
using Import2;
using Keystroke.InteropQBFC8;
using PrivaNia;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class QBCore
    {
        /// <summary>
        /// Append adds a new entry to the invoice's line list (from GetInvoiceLineAddList) and
        /// returns it. The caller then fills either its InvoiceLineAdd or its InvoiceLineGroupAdd,
        /// reached through GetInvoiceLineAdd and GetInvoiceLineGroupAdd.
        /// </summary>
        internal static object AppendInvoiceLine(object e) => ((IORInvoiceLineAddList)e).Append();

        internal static object GetDiscountListId(object e) => ((IItemDiscountRet)e).ListID;

        internal static object GetInventoryAssemblyListId(object item)
        {
        	return ((IItemInventoryAssemblyRet)item).ListID;
        }

        internal static object GetInventoryAssemblyName(object item)
        {
        	return ((IItemInventoryAssemblyRet)item).Name;
        }

        internal static object GetInventoryFullName(object e) => ((IItemInventoryRet)e).FullName;

        internal static object GetInventoryListId(object e) => ((IItemInventoryRet)e).ListID;

        internal static object GetInvoiceLineAdd(object e) => ((IORInvoiceLineAdd)e).InvoiceLineAdd;

        internal static object GetInvoiceLineAddList(object invoice) => ((IInvoiceAdd)invoice).ORInvoiceLineAddList;

        internal static object GetInvoiceLineGroupAdd(object line)
        {
        	return ((IORInvoiceLineAdd)line).InvoiceLineGroupAdd;
        }

        internal static object GetInvoiceLineItemRef(object line)
        {
        	return ((IInvoiceLineAdd)line).ItemRef;
        }

        internal static object GetInvoiceTxnDate(object invoice) => ((IInvoiceAdd)invoice).TxnDate;

        /// <summary>
        /// GetAt is zero-based: when GetItemRetCount returns 3, the valid indexes are 0, 1 and 2,
        /// so a loop runs while index &lt; count.
        /// </summary>
        internal static object GetItemRetAt(object list, int index) => ((IORItemRetList)list).GetAt(index);

        internal static int GetItemRetCount(object list) => ((IORItemRetList)list).Count;

        /// <summary>
        /// ortype names which kind of item the entry holds. The matching branch getter in
        /// QBCore.Helpers gives the item whose ListID and name the getters here read.
        /// </summary>
        internal static ENORItemRet GetItemRetType(object item) => ((IORItemRet)item).ortype;

        internal static object GetItemServiceFullName(object item) => ((IItemServiceRet)item).FullName;

        internal static object GetItemServiceListId(object e) => ((IItemServiceRet)e).ListID;

        /// <summary>
        /// Returns the OR object rather than a price; GetSalesPurchase, GetSalesAndPurchaseCost and
        /// GetPriceValue read its purchase cost down to a double.
        /// </summary>
        internal static object GetItemServiceSalesPurchase(object e) => ((IItemServiceRet)e).ORSalesPurchase;

        internal static object GetNonInventoryFullName(object item) => ((IItemNonInventoryRet)item).FullName;

        internal static object GetNonInventoryListId(object e) => ((IItemNonInventoryRet)e).ListID;

        /// <summary>
        /// An opportunity with no products gives 0, so a loop over its products runs no times.
        /// </summary>
        internal static int GetOpportunityProductCount(object products)
        {
            return ((CustomEntityList<OpportunityProduct>)products).Count;
        }

        internal static object GetOpportunityProductName(object product)
        {
        	return ((OpportunityProduct)product).Name;
        }

        /// <summary>
        /// Quantity is a decimal while SetQuantityValue takes a double; ConvertDecimalToDouble
        /// bridges them, e.g. 2.5m becomes 2.5.
        /// </summary>
        internal static decimal GetOpportunityProductQuantity(object product)
        {
            return ((OpportunityProduct)product).Quantity;
        }

        internal static object GetOtherChargeFullName(object item)
        {
        	return ((IItemOtherChargeRet)item).FullName;
        }

        internal static object GetOtherChargeListId(object e) => ((IItemOtherChargeRet)e).ListID;

        internal static object GetPaymentListId(object e) => ((IItemPaymentRet)e).ListID;

        internal static object GetPaymentName(object item)
        {
        	return ((IItemPaymentRet)item).Name;
        }

        internal static object GetSalesTaxGroupListId(object e) => ((IItemSalesTaxGroupRet)e).ListID;

        internal static object GetSalesTaxGroupName(object item) => ((IItemSalesTaxGroupRet)item).Name;

        internal static object GetSalesTaxListId(object item)
        {
        	return ((IItemSalesTaxRet)item).ListID;
        }

        internal static object GetSalesTaxName(object item)
        {
        	return ((IItemSalesTaxRet)item).Name;
        }

        internal static object GetSubtotalListId(object e) => ((IItemSubtotalRet)e).ListID;

        internal static object GetSubtotalName(object item) => ((IItemSubtotalRet)item).Name;

        internal static object GetUILookupManager(object target)
        {
            return ((ActApplication)target).UILookupManager;
        }

        /// <summary>
        /// The QBFC value types are written through SetValue on the cast wrapper, not by
        /// assignment, and the numeric setters take a double.
        /// </summary>
        internal static void SetPercentValue(object percent, double value)
        {
            ((IQBPercentType)percent).SetValue(value);
        }

        internal static void SetPriceValue(object price, double value)
        {
            ((IQBPriceType)price).SetValue(value);
        }

        internal static void SetQuantityValue(object e, double g) => ((IQBQuanType)e).SetValue(g);

        /// <summary>
        /// g is cast to string, so a non-string argument throws InvalidCastException before
        /// SetValue is reached, while null passes the cast.
        /// </summary>
        internal static void SetStringValue(object e, object g)
        {
          ((IQBStringType)e).SetValue((string)g);
        }

        /// <summary>
        /// Shows a modal box and returns the button pressed, e.g. DialogResult.No when No is
        /// clicked with MessageBoxButtons.YesNo.
        /// </summary>
        internal static DialogResult ShowMessageBox(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show((string)text, (string)caption, buttons, icon);
        }

        /// <summary>
        /// ToUpper follows the current culture's casing rules; a null text passes the cast and then
        /// throws NullReferenceException.
        /// </summary>
        internal static object ToUpperText(object text) => ((string)text).ToUpper();

    }
}

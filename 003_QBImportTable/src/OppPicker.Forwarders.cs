/*
 * Static forwarders that each cast an untyped argument to one QuickBooks or Act! interface and
 * read a single member. An argument of any other type throws InvalidCastException.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using Act.Framework.Users;
using Act.Framework;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.Shared;
using Act.UI;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using DorleTro.Shared;
using Keystroke.InteropQBFC8;
using PrivaNia;
using QBImportTable.Classes;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class OppPicker
    {
        internal static object GetItemDiscountFullName(object item) => ((IItemDiscountRet)item).FullName;

        /// <summary>
        /// Returns the inventory branch of the item union; which branch is filled depends on the
        /// item's kind in QuickBooks.
        /// </summary>
        internal static object GetItemInventoryRet(object item) => ((IORItemRet)item).ItemInventoryRet;

        internal static object GetItemSubtotalName(object item) => ((IItemSubtotalRet)item).Name;

        internal static int GetOpportunityProductCount(object products)
        {
            // The cast has to match the list type exactly, as a CustomEntityList of
            // OpportunityProduct.
            return ((Act.Framework.CustomEntities.CustomEntityList<OpportunityProduct>)products).Count;
        }

        internal static object GetResponseStatusMessage(object response) => ((IResponse)response).StatusMessage;

        /// <summary>
        /// ToUpper uses the current culture. Casting null to string succeeds, but ToUpper on null
        /// throws NullReferenceException.
        /// </summary>
        internal static object ToUpperText(object text) => ((string)text).ToUpper();

    }
}

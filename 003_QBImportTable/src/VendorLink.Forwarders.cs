/*
 * Lets callers pass QuickBooks address and vendor objects typed as object and read one field from
 * each, by casting to the Keystroke.InteropQBFC8 interface and returning that property as object.
 * A wrong type throws InvalidCastException, and a null argument throws NullReferenceException.
 */
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Lookups;
using Act.Framework.MutableEntities;
using Act.Framework;
using Act.Shared.Collections;
using Act.Shared.Diagnostics;
using Act.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Keystroke.InteropQBFC8;
using PrivaNia;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Windows.Forms;
using System;

namespace QBImportTable
{
    // One-line forwarders the class calls, in the shape of the same-named ones in the other classes.
    partial class VendorLink
    {
        internal static object GetAddressCountry(object address) => ((IAddress)address).Country;

        internal static object GetAddressLine3(object address) => ((IAddress)address).Addr3;

        internal static object GetAddressLine4(object address) => ((IAddress)address).Addr4;

        internal static object GetAddressLine5(object address) => ((IAddress)address).Addr5;

        internal static object GetAddressPostalCode(object address) => ((IAddress)address).PostalCode;

        /// <summary>
        /// TermsRef is handed back as the reference object the property holds, not as a name or ID
        /// string, so callers read its fields themselves.
        /// </summary>
        internal static object GetVendorTermsRef(object vendor) => ((IVendorRet)vendor).TermsRef;

    }
}

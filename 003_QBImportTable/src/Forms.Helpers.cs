using System;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.PickLists;
using Act.UI;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    // One-line forwarders the forms call and no file held, in the shape of the same-named ones elsewhere.
    public partial class ContactLink
    {
        internal static void SetFieldValue(object field, object contact, object value) => ((ContactFieldDescriptor)field).SetValue((Contact)contact, value);
    }

    public partial class VendorLink
    {
        internal static object GetVendorAltPhone(object vendor) => ((IVendorRet)vendor).AltPhone;

        internal static object GetVendorFax(object vendor) => ((IVendorRet)vendor).Fax;

        internal static object GetRefFullName(object reference) => ((IQBBaseRef)reference).FullName;
    }

    public partial class CreateJob
    {
        internal static object LookupConfig(object displayName) => PrivaNia.FieldFinder.FindContactField((string)displayName);

        internal static void RefreshView3(object application, object viewName) => ((ActApplication)application).RefreshView((string)viewName);
    }

    public partial class CreateInvoice
    {
        // The application name the QuickBooks connections of the plug-in open with.
        private static string ApplicationName => QBCore.appName;

        internal static void LayoutControl(object control) => ((Control)control).PerformLayout();

        internal static void RestoreFormLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);

        internal static void ReapplyControlLayout(object control) => ((Control)control).PerformLayout();
    }

    public partial class EditCustomerForm
    {
        internal static string GetErrorCaption() => "Error";
    }

    public partial class SetMapping
    {
        private static void RunDeferredStartup() => Startup.Bootstrapper.WarmUp();

        internal static void ClearPickListItems(object items) => ((PickListItemCollection)items).Clear();
    }

    public partial class AdvancedLinkVendor
    {
        // Runs before InitializeComponent, as SetMapping's start does.
        private static void PrepareForm(object form) => Startup.Bootstrapper.WarmUp();
    }
}

namespace QBImportTable
{
    /// <summary>
    /// Locks a form's controls while a lookup runs: a control is usable only when its flag is set.
    /// </summary>
    internal static class _AFT_UI
    {
        public static void SetLockdownControl(object control, bool enabled)
        {
            if (control is System.Windows.Forms.Control)
                ((System.Windows.Forms.Control)control).Enabled = enabled;
            else if (control is System.Windows.Forms.ToolStripItem)
                ((System.Windows.Forms.ToolStripItem)control).Enabled = enabled;
        }
    }
}

namespace AssemblyInfo
{
    /// <summary>
    /// The plug-in's name, as its message boxes are captioned.
    /// </summary>
    internal static class AssemblyHelper
    {
        public static string GetLabelA()
        {
            return "QSales for Act!";
        }
    }
}

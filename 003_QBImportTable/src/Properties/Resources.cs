using System.Text;

namespace QBImportTable.Properties
{
    /// <summary>
    /// The plug-in's resources, as the code reads them: the layout templates TabInstallForm puts
    /// into an Act! layout, the permission names, PrimaryContactForm's texts, the mail merge
    /// template and the explorer-bar group image (no image ships with the code: a blank one).
    /// </summary>
    internal static class Resources
    {
        // The QuickBooks tab block goes in front of each of these lines of a layout file.
        internal static string LayoutAnchorLines = "</TabPages>" + System.Environment.NewLine + "</Tabs>";

        internal static string LayoutFieldTemplate =
            "<TabPage Name=\"tabQuickBooks\" Text=\"QuickBooks\" RecordType=\"Contact\" />";

        internal static string LayoutOpportunityFieldTemplate =
            "<TabPage Name=\"tabQuickBooks\" Text=\"QuickBooks\" RecordType=\"Opportunity\" />";

        internal static string strQSaleBasePointsLayoutDialogMsg =
            "The layout has no place to insert the QuickBooks tab. Choose a layout with tabs.";

        internal static string strLayoutSaveDialogFilter = "Act! Layout (*.cly)|*.cly|All files (*.*)|*.*";

        // Permission names (PermissionEnum 1 and 2).
        internal static string HardCopyAccessName = "Create Transaction";
        internal static string JetAccessName = "Edit Transaction";

        // PrimaryContactForm.
        internal static string ID_NO_CONTACTS_SELECTED = "No contacts are selected.";
        internal static string ID_PROGRESS_FORMAT = "Processed {0} of {1}";
        internal static string ID_NEW_PRIMARY_CONTACT = "NewPrimaryContact";
        internal static string ID_CONTACT_PRIMARY_CONTACT_UPDATED = "Primary contact updated: ";
        internal static string ID_ALL_CONTACTS_PROCESSED = "AllContactsProcessed";
        internal static string ID_WIZARD_COMPLETE_TXT = "All contacts have been processed.";
        internal static string ID_WIZARD_COMPLETE_CATTION = "Primary Contact";
        internal static string ID_ERR_NO_PC_UPDATED = "No primary contact was updated.";
        internal static string ID_CONTACT_LOOKUP_FILTER = " AND COMPANY = '";
        internal static string ID_CONTACT_LOOKUP_SUFFIX = "'";

        // The mail merge template MergeHelper writes when none is on disk: the transaction fields
        // it fills in.
        internal static byte[] QB_Import = Encoding.UTF8.GetBytes(
            "<html><body><h2>{TYPE} {REF}</h2><p>Date: {DATE}<br/>Terms: {TERMS}<br/>Sales rep: {SALES_REP}<br/>" +
            "Location: {LOCATION}<br/>Category: {CAT}<br/>Total: {TRANS}<br/>FOB: {FOB}<br/>Debit: {EMP}</p><p>{MEMO}</p></body></html>");

        internal static System.Drawing.Image ExplorerGroupImage()
        {
            return new System.Drawing.Bitmap(16, 16);
        }
    }
}

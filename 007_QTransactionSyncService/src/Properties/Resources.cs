namespace QTransactionSync.Service
{
    /// <summary>
    /// The service's named strings used by the vendor sync (Service1.Vendors.cs): the qbXML envelope of
    /// the vendor query, the Act! field and pick-list names it writes to, and its log text.
    /// </summary>
    internal static class Resources
    {
        // qbXML vendor query: header (first page), header (next page, {1} = iterator id), footer.
        // The day window and options the caller passes go between header and footer.
        internal static string QBXML_Header => "<?xml version=\"1.0\" ?><?qbxml version=\"{0}\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><VendorQueryRq requestID =\"1\" iterator=\"Start\"><MaxReturned>100</MaxReturned>";
        internal static string QBXML_Header_iterations => "<?xml version=\"1.0\" ?><?qbxml version=\"{0}\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><VendorQueryRq requestID =\"1\" iterator=\"Continue\" iteratorID=\"{1}\"><MaxReturned>100</MaxReturned>";
        internal static string QBXML_Footer => "<OwnerID>0</OwnerID></VendorQueryRq></QBXMLMsgsRq></QBXML>";
        internal static string QBStatusMessage_s => "status code = 0";

        // Log and report text
        internal static string Vendor_Enter => "Processing Sync Vendors..";
        internal static string Vendor_Error => "Vendors: ";
        internal static string Status => "Vendors: {0} ";
        internal static string Successful => "No vendors modified in the date range";
        internal static string RemainingRecordCount => "Vendors remaining: ";
        internal static string _Vendor_ => "Vendor {0} has no Act! contact.";
        // Stored as such in the record-type field of a vendor's contacts and company (the field that
        // holds Customer / Job / Vendor, Service1.ContactLinks.cs).
        internal static string CompleteDatetimeFormat => "Vendor";

        // Act! fields (contacts and companies) and pick lists. The vendor fields are named after the
        // vendor values the sync writes into them (active status, account number, type, balance, ...).
        internal static string Field_UniqueId => "Account";
        internal static string Field_Vendorfilter => "QB Vendor Map";
        internal static string Field_QuickBooks_BillingAddress => "QB Vendor Status";
        internal static string Field_QuickBooks_CollectionsContact => "QB Vendor Account";
        internal static string Field_QuickBooks_OpenInvoices => "QB Vendor Type";
        internal static string Field_QuickBooks_InvoiceContact => "QB Vendor Type Name";
        internal static string Field_QuickBooks_ShippingAddress => "QB Vendor Balance";
        internal static string Field_QuickBooks_LastSyncedtimestamp => "QB Vendor Credit Limit";
        internal static string Field_QuickBooks_Notes => "QB Vendor Terms";

        // Markers of the vendor custom-field map: a pick-list value is the marker followed by
        // the QuickBooks custom field (DataExt) name, its description the Act! field name.
        internal static string CFCustom1_ => "V1_";
        internal static string CFCustom2_ => "V2_";
        internal static string CFCustom3_ => "V3_";
        internal static string CFCustom4_ => "V4_";
        internal static string CFCustom5_ => "V5_";
        internal static string CFCustom6_ => "V6_";
        internal static string CFCustom7_ => "V7_";
        internal static string CFCustom8_ => "V8_";
        internal static string CFCustom9_ => "V9_";
        internal static string CFCustom10_ => "V10_";
    }
}

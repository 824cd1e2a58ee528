using System.Windows.Forms;

// The report wizard's own types, in the namespaces its files name.
namespace QBImportTable
{
    /// <summary>The table a report's rows come from.</summary>
    public enum ReportTableType
    {
        Contacts,
        SalesItems,
        SalesData,
        Customers
    }
}

namespace QBImportTable.Enums
{
    /// <summary>The kind of record the wizard reports on.</summary>
    public enum PolicyType
    {
        All
    }
}

namespace QBImportTable.Classes
{

    public static partial class ConstantCodes
    {
        /// <summary>The report tables by the names the column layouts use.</summary>
        public static class DTTypes
        {
            public const ReportTableType ContactsTable = ReportTableType.Contacts;
            public const ReportTableType ItemsTable = ReportTableType.SalesItems;
            public const ReportTableType CustomersTable = ReportTableType.Customers;
        }

        /// <summary>The customer columns of the customers report (field names).</summary>
        public static class QRCODES
        {
            public const string Attachment = "Attachment";
            public const string Id = "ID";
            public const string Name = "Name";
            public const string Address1 = "Address1";
            public const string Address2 = "Address2";
            public const string City = "City";
            public const string State = "State";
            public const string ZipCode = "ZipCode";
            public const string Country = "Country";
            public const string CategoryID = "CategoryID";
            public const string ClassID = "ClassID";
            public const string CorpID = "CorpID";
            public const string UserAccountID = "UserAccountID";
            public const string Telephone = "Telephone";
            public const string FAX = "FAX";
            public const string Sales = "Sales";
            public const string EMail = "EMail";
        }
    }
}

namespace QBImportTable.Classes.Results
{
    /// <summary>Messages the report wizard shows the user.</summary>
    public static class UserMsg
    {
        public static void Error(string message)
        {
            MessageBox.Show(message, "Report Wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

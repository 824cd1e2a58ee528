using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;

namespace QBImportTable
{
    // The look-ups and steps the field builder calls and no file held, joined to the searches of
    // BuildFields.Opportunity (fields are created with their name as alias, then found by it).
    public partial class BuildFields
    {
        // Lets the status label repaint before the next, slower schema call.
        private static void PumpMessages()
        {
            Application.DoEvents();
        }

        private static ContactFieldDescriptor FindField(string name)
        {
            return FindContactField(name);
        }

        private static CompanyFieldDescriptor GetField(string name)
        {
            return CompFed(name);
        }

        private static CompanyFieldDescriptor GetCompField(string name)
        {
            return CompFed(name);
        }

        // A field of the QuickBooks transaction table by alias.
        private static CustomEntityFieldDescriptor SOFed(string alias)
        {
            foreach (CustomEntityFieldDescriptor field in QBCore.QSalesDataTable.GetFields())
            {
                if (field.Alias.Equals(alias))
                    return field;
            }
            return null;
        }

        // An opportunity field by alias, in the given session's database.
        private static MutableEntityFieldDescriptor OppFed(string alias, ActFramework framework)
        {
            foreach (MutableEntityFieldDescriptor field in framework.Opportunities.GetOpportunityFieldDescriptors())
            {
                if (field.Alias.Equals(alias))
                    return field;
            }
            return null;
        }

        private static void LogErrorMessage(string message)
        {
            QBImportTable.Classes.Logger.GetInstance.Log(message, QBImportTable.Classes.LogLevel.ERROR);
        }

        /// <summary>
        /// The contact's monthly sales totals of the years before last (two to four years ago),
        /// which SetupDescriptor reads with the others: a decimal field each where missing.
        /// </summary>
        public void Build5Contact()
        {
            lbl_status.Text = "Building five-year contact fields.";
            Application.DoEvents();
            Framework.Database.LockDatabase(DatabaseLockReason.SchemaChange);
            string[] years = { "Four Years Ago", "Three Years Ago", "Two Years Ago" };
            string[] parts = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec", "YTD", "Total" };
            foreach (string year in years)
            {
                foreach (string part in parts)
                {
                    string name = "QuickBooks Total " + year + " " + part;
                    try
                    {
                        if (FindField(name) == null)
                        {
                            lbl_status.Text = "Creating " + name + " Field.";
                            PumpMessages();
                            CreateField(name);
                        }
                    }
                    catch (Exception ex)
                    {
                        LogErrorMessage("Five-year field " + name + ": " + ex.Message);
                    }
                }
            }
            Framework.Database.UnlockDatabase();
            Framework.LogOff();
        }
    }

    /// <summary>
    /// Names of the QuickBooks company fields the builder creates (Build5Company).
    /// </summary>
    internal static class TableHelp
    {
        internal static class Company
        {
            public const string ListID = "QBook ListID";
            public const string CompanyName = "QBook Company Name";
            public const string LegalCompanyName = "QBook Legal Company Name";
            public const string CompanyAddressAddressee1 = "QBook Company Addressee 1";
            public const string CompanyAddressAddressee2 = "QBook Company Addressee 2";
            public const string CompanyAddressAddressee3 = "QBook Company Addressee 3";
            public const string CompanyAddressAddressee4 = "QBook Company Addressee 4";
            public const string CompanyAddressAddressee5 = "QBook Company Addressee 5";
            public const string CompanyAddressAddr1 = "QBook Company Address 1";
            public const string CompanyAddressAddr2 = "QBook Company Address 2";
            public const string CompanyAddressAddr3 = "QBook Company Address 3";
            public const string CompanyAddressAddr4 = "QBook Company Address 4";
            public const string CompanyAddressAddr5 = "QBook Company Address 5";
            public const string CompanyAddressCity = "QBook Company City";
            public const string CompanyAddressState = "QBook Company State";
            public const string CompanyAddressPostalCode = "QBook Company Postal Code";
            public const string CompanyAddressCountry = "QBook Company Country";
            public const string CompanyAddressNote = "QBook Company Address Note";
            public const string LegalAddressAddr1 = "QBook Legal Address 1";
            public const string LegalAddressAddr2 = "QBook Legal Address 2";
            public const string LegalAddressAddr3 = "QBook Legal Address 3";
            public const string LegalAddressAddr4 = "QBook Legal Address 4";
            public const string LegalAddressAddr5 = "QBook Legal Address 5";
            public const string LegalAddressCity = "QBook Legal City";
            public const string LegalAddressState = "QBook Legal State";
            public const string LegalAddressPostalCode = "QBook Legal Postal Code";
            public const string LegalAddressCountry = "QBook Legal Country";
            public const string LegalAddressNote = "QBook Legal Address Note";
        }
    }

    /// <summary>
    /// Brings the builder's new fields into a session's cached schema.
    /// </summary>
    internal sealed class DataManager
    {
        public static readonly DataManager Instance = new DataManager();

        public void RefreshRecord(ActFramework framework)
        {
            framework.Refresh();
        }
    }
}

namespace QBImportTable
{
    /// <summary>
    /// The builder's status line: the text shown at once, before the next slow schema call.
    /// </summary>
    internal static class StatusLabelExtensions
    {
        public static void SetText(this System.Windows.Forms.Control label, string text)
        {
            label.Text = text;
            label.Refresh();
        }
    }
}

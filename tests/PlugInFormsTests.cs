/*
 * Tests drive the plug-in's screens against a throwaway copy of an XML database. Database copies
 * the test database into a fresh temp folder and lets each test append Record elements, and Row
 * builds records linked to a contact. Each test then starts the plug-in on that file, sets the
 * application's current company or contact, and opens the screen. It calls the screen's handler
 * directly and checks the grid, the lookup result or the customer written to the company file.
 * JaneId, SamId, Start and WithMessageBoxes come through the using static directive for
 * PlugInTests, and each test creates and disposes its own ActApplication.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.UI;
using QBImportTable;
using Xunit;
using static Enterprise.Tests.PlugInTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The plug-in's (003) screens, run from where the plug-in opens them, on the
    /// plug-in's test database (tests/data/003) with a company, its contact and rows of the
    /// plug-in's tables added for each test.
    /// </summary>
    [Collection("ApiManager")]
    public class PlugInFormsTests
    {
        [Fact]
        public void CompanyDetailViewGetsTheQuickBooksTabsWithTheCompanysItemLines()
        {
            // A company record is added, and the existing JaneId contact record gets a Link to it,
            // which makes that contact the company's; Single throws unless the base database holds
            // exactly one record with that id.
            string db = Database(records =>
            {
                records.Add(new XElement("Record", new XAttribute("table", "Company"), new XAttribute("id", "acme"),
                    new XElement("Value", new XAttribute("column", "NAME"), new XAttribute("type", "String"), "Acme")));
                records.Elements("Record").Single(r => (string)r.Attribute("id") == JaneId.ToString())
                    .Add(new XElement("Link", new XAttribute("table", "Company"), new XAttribute("id", "acme")));
                // Two QBDATA rows are linked to the JaneId contact and one to SamId, so only two
                // rows belong to the company's contact.
                records.Add(Row("QBDATA", "line1", JaneId));
                records.Add(Row("QBDATA", "line2", JaneId));
                records.Add(Row("QBDATA", "line3", SamId));
            });
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            Contact jane = app.ActFramework.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            // The current company is the contact's first company, which is the one linked above;
            // the view is shown before the tabs are added, and the asserts read the tabs from this
            // same view instance.
            app.ApplicationState.CurrentCompany = jane.GetCompanies(null)[0];
            CompanyDetailView view = new CompanyDetailView(app);
            app.ShowView(view);

            plugin.AddCompanyTabToDetailView();

            TabPage[] pages = view.Tabs.TabPages.Cast<TabPage>().ToArray();
            Assert.Contains("QuickBooks", pages.Select(p => p.Text));
            // Single throws unless exactly one tab has this text and it holds exactly one
            // QBCItemTab; the grid is loaded by hand, and its DataSource is expected to be a
            // DataTable with a Contact column.
            QBCItemTab itemTab = pages.Single(p => p.Text == "QuickBooks Item").Controls.OfType<QBCItemTab>().Single();
            itemTab.LoadGridData();
            DataTable lines = (DataTable)itemTab.itemsGrid.DataSource;
            // Two rows both name the linked contact; the SamId row is absent because that contact
            // is not linked to the company.
            Assert.Equal(new[] { "Jane Doe", "Jane Doe" }, lines.Rows.Cast<DataRow>().Select(r => (string)r["Contact"]).ToArray());
            app.Dispose();
        }

        [Fact]
        public void AdvancedLookupShowsTheContactsOfTheMatchingSalesRows()
        {
            string db = Database(records =>
            {
                // Both rows set column QS_009, one to a value beginning "Widget" for JaneId and
                // one to "Gadget" for SamId, so the lookup text "widg" is expected to match only
                // the first.
                records.Add(Row("QSalesData", "widget", JaneId, "QS_009", "Widget"));
                records.Add(Row("QSalesData", "gadget", SamId, "QS_009", "Gadget"));
            });
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            CustomEntityDescriptor sales = app.ActFramework.CustomEntities.GetEntityDescriptor("QSalesData");
            // The ID of the first sales sub-entity attached to the JaneId contact, which is the
            // widget row because only that row links to this contact.
            Guid widgetRow = app.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(sales)
                .GetCustomSubEntities(app.ActFramework.Contacts.GetContactsByID(null, new[] { JaneId })[0], null)[0].ID;

            // The form starts with no keys; the click handler is called directly, and its results
            // land in the static QBCore.TempKeys and the application's current contact list, which
            // are checked after the form is disposed.
            using (AdvancedLookupForm lookup = new AdvancedLookupForm(new Guid[0], sales))
            {
                lookup.Show();
                Assert.Contains("QB_d_ItemNum", lookup.LookupField_Line1.Properties.Items.Cast<object>().Select(i => i.ToString()));
                lookup.LookupField_Line1.Text = "QB_d_ItemNum";
                lookup.LookupValue1.Text = "widg";
                lookup.btn_Lookup_Click(lookup, EventArgs.Empty);
            }

            Assert.Equal(new[] { widgetRow }, QBCore.TempKeys);
            Assert.Equal(new[] { JaneId }, app.ApplicationState.CurrentContactList.Cast<Contact>().Select(c => c.ID).ToArray());
            app.Dispose();
        }

        [Fact]
        public void CreateQBAddsTheContactAsACustomerAndLinksIt()
        {
            string db = Database(records => { });
            // The company file sits beside the copied database and is named through the
            // QBFC_OPEN_COMPANY_FILE environment variable before the application starts; the new
            // customer is later read back from this file.
            string company = Path.Combine(Path.GetDirectoryName(db), "Company.qbw");
            File.WriteAllText(company, "<?xml version=\"1.0\" encoding=\"utf-8\"?><QBCompany name=\"Books\"/>");
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", company);
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            plugin.SetupDescriptor();
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { SamId })[0];
            app.ShowView(new ContactDetailView(app));

            List<string> shown;
            DialogResult result;
            // Once the form is shown, the combo box must already hold the current contact's name;
            // WithMessageBoxes, given DialogResult.No, returns the texts of the boxes shown, and
            // DialogResult is read before the form is disposed.
            using (CreateQB create = new CreateQB())
            {
                create.Show();
                Assert.Equal("Sam Standard", create.cmb_CustomerName.Text);
                shown = WithMessageBoxes(() => create.btn_Create_Click(create, EventArgs.Empty), DialogResult.No);
                result = create.DialogResult;
            }

            Assert.Equal(new[] { "The Customer has been created. Would you like to open it in Quickbooks?" }, shown);
            Assert.Equal(DialogResult.OK, result);
            // Single requires exactly one CustomerRet in the company file, and its ListID must
            // equal the value stored in the contact's fd_QBInternalID field, which is the link
            // being checked.
            XElement customer = XDocument.Load(company).Root.Elements("CustomerRet").Single();
            Assert.Equal("Sam Standard", (string)customer.Element("Name"));
            Contact sam = app.ActFramework.Contacts.GetContactsByID(null, new[] { SamId })[0];
            Assert.Equal((string)customer.Element("ListID"), QBCore.fd_QBInternalID.GetValue(sam));
            app.Dispose();
        }

        /// <summary>A row of a custom table linked to a contact, with one value.</summary>
        private static XElement Row(string table, string id, Guid contact, string column = null, string value = null)
        {
            // A Value element is added only when a column is given; the Link names the contact by
            // its Guid string, the same form used as the id attribute of contact records.
            XElement row = new XElement("Record", new XAttribute("table", table), new XAttribute("id", id));
            if (column != null)
                row.Add(new XElement("Value", new XAttribute("column", column), new XAttribute("type", "String"), value));
            row.Add(new XElement("Link", new XAttribute("table", "Contact"), new XAttribute("id", contact.ToString())));
            return row;
        }

        /// <summary>The plug-in's test database copied to a new folder, with records added.</summary>
        private static string Database(Action<XElement> addRecords)
        {
            // Each call gets a new GUID-named folder, so tests never share a database file.
            string folder = Path.Combine(Path.GetTempPath(), "plugin-forms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string source = AppDomain.CurrentDomain.BaseDirectory;
            // The search walks up from the test binary's folder until a data/003 folder exists;
            // TrimEnd drops a trailing separator so GetDirectoryName yields the parent rather than
            // the same folder, and if no folder matches, it reaches null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(source, "data", "003")))
            {
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            XDocument doc = XDocument.Load(Path.Combine(source, "data", "003", "ActDatabase.xml"));
            // New records go under the root's Records element before the copy is saved as
            // QSales.xml, the path Start is given.
            addRecords(doc.Root.Element("Records"));
            string db = Path.Combine(folder, "QSales.xml");
            doc.Save(db);
            return db;
        }
    }
}

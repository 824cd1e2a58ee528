/*
 * Tests that link Act! contacts and companies to QuickBooks customers, jobs and vendors by driving
 * the plug-in's forms as a user would. Each test copies the link data to a new folder. Open sets
 * QBFC_OPEN_COMPANY_FILE to the copied company file, starts the plug-in and shows the chosen
 * contact in a view whose Name the plug-in checks. Drive runs the first action, and each Step acts
 * on a form of its type when one opens, while WithMessageBoxes gathers the text of every message
 * box, answering with the given result. Close disposes the application and clears the variable.
 * The asserts then read the database through a fresh log-on and read the company file's elements
 * through Rets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.UI;
using QBImportTable;
using Xunit;
using static Enterprise.Tests.PlugInTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The plug-in's (003) jobs that link Act! records to QuickBooks customers, jobs and vendors, run
    /// from the plug-in's toolbar on a database and a company file made for them (tests/data/003/link).
    /// </summary>
    [Collection("ApiManager")]
    public class PlugInLinkTests
    {
        /// <summary>
        /// Declared in this class, these ids are found before any of the same name brought in by
        /// the using static directive.
        /// </summary>
        private static readonly Guid JaneId = new Guid("2b7e4c10-8f2a-4d61-b0c4-5e6f7a8b9c02");
        private static readonly Guid BobId = new Guid("3c8f5d21-9b4a-4e72-a1d5-6f7a8b9c0d03");
        /// <summary>
        /// A company in the link data, the one the vendor wizard should match by name to V1.
        /// </summary>
        private static readonly Guid PaperCoId = new Guid("7a0c5e2b-1d3f-4a6b-8c9d-0e1f2a3b4c11");

        /// <summary>
        /// Jane already has a link, so linking her again asks to overwrite, and then the chosen job
        /// replaces her old link.
        /// </summary>
        [Fact]
        public void CreateLinkClearsTheOldLinkAndLinksTheContactToTheChosenJob()
        {
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                // The toolbar button opens CreateLink, whose Link opens AdvancedLink; the steps
                // act on each form in that order.
                shown = WithMessageBoxes(() => Drive(() => plugin.btn_CreateLink.PerformButtonClick(),
                    Step<CreateLink>(f => f.btn_Link.PerformClick()),
                    Step<AdvancedLink>(f =>
                    {
                        // The selection is cleared first so that this Link click, with no row
                        // chosen, gives the "Please select a customer" message.
                        f.gridView1.ClearSelection();
                        f.btn_Link.PerformClick();
                        f.txt_CustomerName.Text = "Acme";
                        f.btn_Search.PerformClick();
                        f.gridView1.ClearSelection();
                        // Lets the grid take in the search results before its rows are counted and
                        // read.
                        Application.DoEvents();
                        // The row is found by its QBID cell; Single fails if the search did not
                        // list C2 exactly once.
                        f.gridView1.SelectRow(Enumerable.Range(0, f.gridView1.RowCount).Single(r => Convert.ToString(f.gridView1.GetRowCellValue(r, "QBID")) == "C2"));
                        f.btn_Link.PerformClick();
                    })), DialogResult.Yes);
            }
            finally
            {
                Close(app);
            }

            // The three boxes in order: the overwrite question (answered Yes), the
            // missing-selection prompt and the completion message.
            Assert.Equal(new[] { "This record already has the match key. Would you like to overwrite this link?", "Please select a customer to link.", "Link complete." }, shown);
            ActFramework check = LogOn(db);
            Contact jane = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            // C2 is a job under C1, so Jane takes C2 as her id, C1 as her parent id and the
            // Sub-Customer type.
            Assert.Equal("C2", Field(check, jane, "QuickBooks Internal ID"));
            Assert.Equal("C1", Field(check, jane, "QuickBooks Parent Internal ID"));
            Assert.Equal("Sub-Customer", Field(check, jane, "QuickBooks Type"));
            Assert.Equal("Roof", Field(check, jane, "QuickBooks Billing Contact"));
        }

        [Fact]
        public void CreateLinkWhileQuickBooksHasNoCompanyFileOpenSaysSoOnOpeningAndOnSearch()
        {
            // The same setup as a working link, except that no company file is open once the forms
            // run.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            string caption = null;
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                // Cleared after Open, so the plug-in starts normally but finds no open company
                // file when the link runs.
                Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", null);
                shown = WithMessageBoxes(() => Drive(() => plugin.btn_CreateLink.PerformButtonClick(),
                    Step<CreateLink>(f => f.btn_Link.PerformClick()),
                    Step<AdvancedLink>(f =>
                    {
                        f.txt_CustomerName.Text = "Acme";
                        f.btn_Search.PerformClick();
                        // Read after the failed search, to check that the button's caption has
                        // been put back.
                        caption = f.btn_Search.Text;
                        f.btn_Cancel.PerformClick();
                    })), DialogResult.Yes);
            }
            finally
            {
                Close(app);
            }

            string noFile = "Could not start QuickBooks: no company file is open in QuickBooks.";
            // The no-file message appears twice: once as AdvancedLink opens and once for the
            // search.
            Assert.Equal(new[] { "This record already has the match key. Would you like to overwrite this link?", noFile, noFile }, shown);
            Assert.Equal("Search", caption);
        }

        [Fact]
        public void CreateLinkThatCannotSaveTheContactSaysItIsNotLinked()
        {
            // Saving Jane fails while the database cannot be written, which must lead to the
            // not-linked message.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                shown = WithMessageBoxes(() => Drive(() => plugin.btn_CreateLink.PerformButtonClick(),
                    Step<CreateLink>(f => f.btn_Link.PerformClick()),
                    Step<AdvancedLink>(f =>
                    {
                        f.txt_CustomerName.Text = "Acme";
                        f.btn_Search.PerformClick();
                        // Lets the grid show the search results before a row is picked.
                        Application.DoEvents();
                        f.gridView1.ClearSelection();
                        f.gridView1.SelectRow(Enumerable.Range(0, f.gridView1.RowCount).Single(r => Convert.ToString(f.gridView1.GetRowCellValue(r, "QBID")) == "C2"));
                        // Only the Link click runs while the file cannot be written; the search
                        // before it reads the database normally.
                        WhileTheDatabaseCannotBeSaved(db, () => f.btn_Link.PerformClick());
                        // Closed here so that the dialog returns and Drive can finish.
                        f.Close();
                    })), DialogResult.Yes);
            }
            finally
            {
                Close(app);
            }

            // After the overwrite question, the one further box is the not-linked message.
            Assert.Equal(new[] { "This record already has the match key. Would you like to overwrite this link?", "Customer not linked." }, shown);
        }

        [Fact]
        public void JobLinkWhileQuickBooksCannotBeReachedSaysSoOnOpeningAndOnSearch()
        {
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            string caption = null;
            try
            {
                // The job form below is opened directly, so the returned plug-in is not needed.
                Open(app, db, JaneId);
                Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", null);
                // AdvancedLinkJob is shown as a dialog here, without the toolbar, and disposed
                // when it closes.
                shown = WithMessageBoxes(() => Drive(() => { using (AdvancedLinkJob link = new AdvancedLinkJob()) link.ShowDialog(); },
                    Step<AdvancedLinkJob>(f =>
                    {
                        f.txt_CustomerName.Text = "Roof";
                        f.btn_Search.PerformClick();
                        caption = f.btn_Search.Text;
                        f.btn_Cancel.PerformClick();
                    })));
            }
            finally
            {
                Close(app);
            }

            // Two boxes, one on opening and one on the search; their texts are not checked here.
            Assert.Equal(2, shown.Count);
            // This form's caption keeps its mnemonic ampersand, unlike AdvancedLink's "Search".
            Assert.Equal("&Search", caption);
        }

        [Fact]
        public void JobLinkThatCannotSaveTheContactSaysItIsNotLinked()
        {
            // The job's row is put straight into the form's table, so no search reaches the
            // company file.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                Open(app, db, JaneId);
                shown = WithMessageBoxes(() => Drive(() => { using (AdvancedLinkJob link = new AdvancedLinkJob()) link.ShowDialog(); },
                    Step<AdvancedLinkJob>(f =>
                    {
                        // The job as a search lists it.
                        f.dataTable1.Rows.Add("C2", "Roof", "Acme Inc");
                        // Lets the grid show the added row before it is selected.
                        Application.DoEvents();
                        f.gridView1.ClearSelection();
                        f.gridView1.SelectRow(0);
                        // Linking writes Jane's record, which fails while the database cannot be
                        // saved.
                        WhileTheDatabaseCannotBeSaved(db, () => f.btn_Link.PerformClick());
                        f.Close();
                    })));
            }
            finally
            {
                Close(app);
            }

            // Only the last box is checked, and a failed save must not go on to report updated
            // opportunities.
            Assert.Equal("Customer not linked.", shown.Last());
            Assert.DoesNotContain("Opportunities updated.", shown);
        }

        [Fact]
        public void CreateJobUnderANameInUseLinksNoContactToIt()
        {
            // A new job given the customer name "Acme" is refused by QuickBooks, so no job is
            // added and Jane stays unlinked.
            string db = LinkData(out string company);
            // Acme was edited in QuickBooks today, so the search for the new job's name finds it.
            XDocument books = XDocument.Load(company);
            // TimeModified is written in the file's "yyyy-MM-ddTHH:mm:ss" form with the invariant
            // culture, so the date reads the same on any machine.
            books.Root.Elements("CustomerRet").Single(c => (string)c.Element("ListID") == "C1").Element("TimeModified").Value = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            books.Save(company);
            // The number of contacts before the run, compared after it to show that no contact was
            // added.
            int contacts = LogOn(db).Contacts.GetContacts(null).Count;
            // Built under the user's application data folder and deleted in the finally block,
            // whatever the outcome.
            string preference = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\QBImportTableJobPref.txt";
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                shown = WithMessageBoxes(() => Drive(() => plugin.btn_CreateLink.PerformButtonClick(),
                    Step<CreateLink>(f => f.btn_CreateJob.PerformClick()),
                    Step<CreateJob>(f =>
                    {
                        f.txt_JobName.Text = "Acme";
                        // Controls.Find with true searches all nested controls; Single needs
                        // exactly one check box of that name.
                        f.Controls.Find("defaultCheckBox", true).OfType<CheckBox>().Single().Checked = true;
                        f.btn_Ok.PerformClick();
                    })));
            }
            finally
            {
                File.Delete(preference);
                Close(app);
            }

            // Only the first box is checked: QuickBooks' name-in-use error.
            Assert.Equal("The name \"Acme\" of the list element is already in use.", shown.First());
            // The file holds three customer elements after the refused create.
            Assert.Equal(3, Rets(company, "Customer").Length);
            ActFramework check = LogOn(db);
            Assert.Equal(contacts, check.Contacts.GetContacts(null).Count);
            // Jane's QuickBooks Type is still null, so she was not linked to anything.
            Assert.Null(Field(check, check.Contacts.GetContactsByID(null, new[] { JaneId })[0], "QuickBooks Type"));
        }

        [Fact]
        public void CreateLinkOnTheJobFieldsViewSaysSoAndLinksNothing()
        {
            // Links nothing when the shown view's Name is "Job Fields", the view name the plug-in
            // refuses.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                // The view is still a ContactDetailView; only its Name is "Job Fields".
                QBCore plugin = Open(app, db, JaneId, "Job Fields");
                shown = WithMessageBoxes(() => plugin.btn_CreateLink.PerformButtonClick());
            }
            finally
            {
                Close(app);
            }

            // The refusal is the only box, so no link form opened.
            Assert.Equal(new[] { "This action cannot be execute on this page. Please select a contact and try again." }, shown);
        }

        [Fact]
        public void CreateLinkVendorLinksTheContactToTheChosenVendor()
        {
            // Bob is shown in a view named "Job", where the vendor link runs.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, BobId, "Job");
                shown = WithMessageBoxes(() => Drive(() => plugin.tsmi_CreateLinkVendor.PerformClick(),
                    Step<CreateLinkVendor>(f => f.btn_Link.PerformClick()),
                    Step<AdvancedLinkVendor>(f =>
                    {
                        // The first Link click has no row chosen and yields "Select Vendor".
                        f.gridView1.ClearSelection();
                        f.btn_Link.PerformClick();
                        f.txt_CustomerName.Text = "Supply";
                        f.btn_Search.PerformClick();
                        Application.DoEvents();
                        f.gridView1.ClearSelection();
                        // The row is found by its QBID cell; Single fails unless V2 was listed
                        // exactly once.
                        f.gridView1.SelectRow(Enumerable.Range(0, f.gridView1.RowCount).Single(r => Convert.ToString(f.gridView1.GetRowCellValue(r, "QBID")) == "V2"));
                        f.btn_Link.PerformClick();
                    })));
            }
            finally
            {
                Close(app);
            }

            // The missing-selection prompt, then the vendor-linked message.
            Assert.Equal(new[] { "Select Vendor", "Vendor linked." }, shown);
            ActFramework check = LogOn(db);
            // Bob now carries V2 as his QuickBooks Internal ID.
            Assert.Equal("V2", Field(check, check.Contacts.GetContactsByID(null, new[] { BobId })[0], "QuickBooks Internal ID"));
        }

        [Fact]
        public void CreateQBVendorAddsTheContactAsAVendorAndLinksIt()
        {
            // The vendor is created from Jane's name, after a first attempt with no name is turned
            // away.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, JaneId, "Job");
                shown = WithMessageBoxes(() => Drive(() => plugin.tsmi_CreateLinkVendor.PerformClick(),
                    Step<CreateLinkVendor>(f => f.btn_Create.PerformClick()),
                    Step<CreateQBVendor>(f =>
                    {
                        // An empty name gives "Please enter a Vendor Name." and no vendor is
                        // created.
                        f.cmb_CustomerName.Text = "";
                        f.btn_Create.PerformClick();
                        // A name not yet in use, so the vendor is created and the open-it question
                        // is answered Yes.
                        f.cmb_CustomerName.Text = "Jane Doe";
                        f.btn_Create.PerformClick();
                    })), DialogResult.Yes);
            }
            finally
            {
                Close(app);
            }

            Assert.Equal(new[] { "Please enter a Vendor Name.", "The Vendor has been created. Would you like to open it in Quickbooks?" }, shown);
            // Single checks that exactly one vendor has that name.
            XElement vendor = Rets(company, "Vendor").Single(v => (string)v.Element("Name") == "Jane Doe");
            // Three vendors: the two in the link data plus the new one.
            Assert.Equal(3, Rets(company, "Vendor").Length);
            ActFramework check = LogOn(db);
            // Jane's internal id is the ListID QuickBooks gave the new vendor.
            Assert.Equal((string)vendor.Element("ListID"), Field(check, check.Contacts.GetContactsByID(null, new[] { JaneId })[0], "QuickBooks Internal ID"));
        }

        [Fact]
        public void CreateQBVendorUnderANameInUseSaysItWasNotCreated()
        {
            // "Paper Co" is a vendor name already in the link data, so the create must fail.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, BobId, "Job");
                shown = WithMessageBoxes(() => Drive(() => plugin.tsmi_CreateLinkVendor.PerformClick(),
                    Step<CreateLinkVendor>(f => f.btn_Create.PerformClick()),
                    Step<CreateQBVendor>(f =>
                    {
                        f.cmb_CustomerName.Text = "Paper Co";
                        f.btn_Create.PerformClick();
                    })), DialogResult.Yes);
            }
            finally
            {
                Close(app);
            }

            // The only box is the failure message; with Yes passed as the answer, no open-it
            // question is shown.
            Assert.Equal(new[] { "The Vendor could not be created in Quickbooks." }, shown);
            // Still the two vendors of the link data; nothing was added.
            Assert.Equal(2, Rets(company, "Vendor").Length);
        }

        [Fact]
        public void LinkWizardCreatesActContactsForTheCustomersMarkedToCreate()
        {
            // The wizard's QuickBooks-to-Act build tab lists customers in the date range, and only
            // rows left marked to create become new contacts.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                shown = WithMessageBoxes(() => Drive(() => plugin.LinkWizard(""),
                    Step<ContactLink>(f =>
                    {
                        // The third tab page holds the build grid; DoEvents lets it settle before
                        // the buttons are clicked.
                        f.xtraTabControl1.SelectedTabPage = f.xtraTabPage3;
                        Application.DoEvents();
                        // Opens the query filter form, which the CustomersModifiedSince2019 step
                        // fills in and closes.
                        f.btn_QueryFilter.PerformClick();
                        // Jobs are included, so the grid lists the job C2 beside the customer C1.
                        f.chk_Jobs.Checked = true;
                        f.btn_QBBuildLoad.PerformClick();
                        DataGridViewRow[] rows = f.grid_QBBuild.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).ToArray();
                        // Sorted, so the check does not depend on the grid's row order.
                        Assert.Equal(new[] { "C1", "C2" }, rows.Select(r => Convert.ToString(r.Cells[0].Value)).OrderBy(x => x).ToArray());
                        DataGridViewRow acme = rows.Single(r => Convert.ToString(r.Cells[0].Value) == "C1");
                        // Acme's create mark in column 3 is saved before Skip Create is clicked,
                        // then given back, so Acme is the only row the run could create; the
                        // Single assert below confirms one contact was made.
                        object create = acme.Cells[3].Value;
                        f.btn_SkipCreate.PerformClick();
                        acme.Cells[3].Value = create;
                        // After this click the contact for C1 is expected in the database.
                        f.simpleButton3.PerformClick();
                        // Closed here so that the wizard returns and Drive can finish.
                        f.Close();
                    }),
                    CustomersModifiedSince2019()));
            }
            finally
            {
                // FilterDate is static on ContactLink, so it is reset here; otherwise a later
                // wizard would start with the date filter still on.
                ContactLink.FilterDate = false;
                Close(app);
            }

            Assert.Empty(shown);
            ActFramework check = LogOn(db);
            // New contacts are those whose internal id starts with "C", apart from Jane and "Ada
            // Admin"; as string ?? "" turns a missing id into an empty string so the check does
            // not throw.
            Contact[] created = check.Contacts.GetContacts(null).Cast<Contact>().Where(c => (Field(check, c, "QuickBooks Internal ID") as string ?? "").StartsWith("C")).Where(c => c.ID != JaneId && c.FullName != "Ada Admin").ToArray();
            Contact al = Assert.Single(created);
            Assert.Equal("Al Acme", al.FullName);
            Assert.Equal("Acme Inc", al.Company);
            Assert.Equal("C1", Field(check, al, "QuickBooks Internal ID"));
        }

        [Fact]
        public void LinkWizardSaysWhyAContactItCreatesCannotBeSaved()
        {
            // The same build as the create test, with the processing click made while the database
            // cannot be saved.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            List<string> shown;
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                shown = WithMessageBoxes(() => Drive(() => plugin.LinkWizard(""),
                    Step<ContactLink>(f =>
                    {
                        f.xtraTabControl1.SelectedTabPage = f.xtraTabPage3;
                        Application.DoEvents();
                        f.btn_QueryFilter.PerformClick();
                        f.btn_QBBuildLoad.PerformClick();
                        DataGridViewRow acme = f.grid_QBBuild.Rows.Cast<DataGridViewRow>().Single(r => !r.IsNewRow && Convert.ToString(r.Cells[0].Value) == "C1");
                        object create = acme.Cells[3].Value;
                        f.btn_SkipCreate.PerformClick();
                        acme.Cells[3].Value = create;
                        // The run tries to save the contact it creates while the file cannot be
                        // written.
                        WhileTheDatabaseCannotBeSaved(db, () => f.simpleButton3.PerformClick());
                        f.Close();
                    }),
                    CustomersModifiedSince2019()));
            }
            finally
            {
                ContactLink.FilterDate = false;
                Close(app);
            }

            // One box, the reason for the failed save; its text is not checked.
            Assert.Single(shown);
        }

        [Fact]
        public void LinkWizardWritesTheCustomersNameIntoTheContactsItCreates()
        {
            // With no rows skipped, the run creates a contact for Acme, and its billing contact
            // field must hold the customer's name.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                // The boxes are gathered but not checked; the outcome is read from the database.
                WithMessageBoxes(() => Drive(() => plugin.LinkWizard(""),
                    Step<ContactLink>(f =>
                    {
                        f.xtraTabControl1.SelectedTabPage = f.xtraTabPage3;
                        Application.DoEvents();
                        f.btn_QueryFilter.PerformClick();
                        f.btn_QBBuildLoad.PerformClick();
                        f.simpleButton3.PerformClick();
                        f.Close();
                    }),
                    CustomersModifiedSince2019()));
            }
            finally
            {
                ContactLink.FilterDate = false;
                Close(app);
            }

            ActFramework check = LogOn(db);
            Contact al = check.Contacts.GetContacts(null).Cast<Contact>().Single(c => c.FullName == "Al Acme");
            // Al Acme's billing contact is "Acme", the customer's name.
            Assert.Equal("Acme", Field(check, al, "QuickBooks Billing Contact"));
        }

        [Fact]
        public void LinkWizardKeepsItsMatchSettings()
        {
            // The wizard saves its match choices to LinkSettings.ini under application data and
            // reads them when it opens again.
            string db = LinkData(out string company);
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LinkSettings.ini");
            ActApplication app = new ActApplication();
            string chosen = null;
            string[] loaded = null;
            try
            {
                // Deleted first, so the first run starts from the wizard's defaults rather than an
                // earlier test's file.
                File.Delete(settings);
                QBCore plugin = Open(app, db, JaneId);
                Drive(() => plugin.LinkWizard(""), Step<ContactLink>(f =>
                {
                    f.rad_CurrentLookup.Checked = true;
                    // Items[2] is the third entry in the QuickBooks field list, whatever it is;
                    // its text is kept to compare later.
                    chosen = (string)f.cmb_ContactQBField.Properties.Items[2];
                    f.cmb_ContactQBField.Text = chosen;
                    f.cmb_ContactActField.Text = "Company";
                    // Closing the form is the only step, so whatever saves the choices runs as the
                    // form closes.
                    f.Close();
                }));
                Drive(() => plugin.LinkWizard(""), Step<ContactLink>(f =>
                {
                    // Read as the second wizard opens, so the values can only come from what the
                    // first run saved.
                    loaded = new[] { f.rad_CurrentLookup.Checked.ToString(), f.cmb_ContactQBField.Text, f.cmb_ContactActField.Text };
                    f.Close();
                }));
            }
            finally
            {
                File.Delete(settings);
                Close(app);
            }

            // The lookup option, the QuickBooks field and the Act! field come back as they were
            // set.
            Assert.Equal(new[] { "True", chosen, "Company" }, loaded);
        }

        [Fact]
        public void LinkVendorWizardLinksMatchedAndPickedCompaniesToVendors()
        {
            // The vendor wizard links companies matched by name to vendors, and also a company
            // whose vendor was picked by hand.
            string db = LinkData(out string company);
            ActApplication app = new ActApplication();
            try
            {
                QBCore plugin = Open(app, db, JaneId);
                Drive(() => plugin.LinkVendorWizard(""), Step<VendorLink>(f =>
                {
                    // The second tab page holds the company match; DoEvents lets it settle first.
                    f.xtraTabControl1.SelectedTabPage = f.xtraTabPage2;
                    Application.DoEvents();
                    f.cmb_CompanyActField.Text = "Company";
                    f.cmb_CompanyQBField.Text = "Company Name";
                    // Loads the match rows for Act! Company against QuickBooks Company Name.
                    f.btn_CompLoadLinkData.PerformClick();
                    DataGridViewRow nobody = f.grid_CompMatchData.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "Nobody Ltd");
                    // The double-click handler is called directly on Nobody Ltd's cell (column 1,
                    // its row index), standing in for the user's pick.
                    f.grid_CompMatchData_CellDoubleClick(f.grid_CompMatchData, new DataGridViewCellEventArgs(1, nobody.Index));
                    Application.DoEvents();
                    f.grid_Company.ClearSelection();
                    // The vendor for the picked company is the row whose column 6 holds V2.
                    f.grid_Company.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[6].Value == "V2").Selected = true;
                    f.btn_CompLink.PerformClick();
                    // Linking and then processing writes every match to the database.
                    f.btn_CompProcess.PerformClick();
                    f.Close();
                }));
            }
            finally
            {
                Close(app);
            }

            ActFramework check = LogOn(db);
            Company paper = check.Companies.GetCompaniesByID(null, new[] { PaperCoId })[0];
            // Paper Co is matched by name to V1.
            Assert.Equal("V1", QBCoreField(check, paper));
            // Bob also carries V1 as his internal id.
            Assert.Equal("V1", Field(check, check.Contacts.GetContactsByID(null, new[] { BobId })[0], "QuickBooks Internal ID"));
            Company[] others = check.Companies.GetCompanies(null).Cast<Company>().Where(c => c.ID != PaperCoId).OrderBy(c => c.Name).ToArray();
            // Sorted by name, one other company has no id and the other has V2, the vendor picked
            // by hand.
            Assert.Equal(new[] { "", "V2" }, others.Select(c => QBCoreField(check, c) ?? "").ToArray());
        }

        private static string QBCoreField(ActFramework fwk, Company company)
        {
            // The value is read through the company field whose display name is "QuickBooks
            // Internal ID"; Single fails if there is none or more than one such field.
            return (string)fwk.Companies.GetCompanyFieldDescriptors().Single(f => f.DisplayName == "QuickBooks Internal ID").GetValue(company);
        }

        // ---- helpers ----

        /// <summary>The plug-in started on the database, the company file open in QuickBooks and
        /// the contact shown in a view of the given name (the vendor link runs in a job view).</summary>
        private static QBCore Open(ActApplication app, string db, Guid contact, string view = "ContactDetailView")
        {
            // The variable points at Company.qbw beside the database, where LinkData copied it.
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", Path.Combine(Path.GetDirectoryName(db), "Company.qbw"));
            QBCore plugin = Start(app, db);
            // The descriptors are set up after Start and before any link form opens.
            plugin.SetupDescriptor();
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { contact })[0];
            // The view class is always ContactDetailView; only its Name changes, and that is what
            // the plug-in checks.
            app.ShowView(new ContactDetailView(app) { Name = view });
            return plugin;
        }

        private static void Close(ActApplication app)
        {
            // Disposed before the variable is cleared, and called from each test's finally block.
            app.Dispose();
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", null);
        }

        /// <summary>The link test data (tests/data/003/link) copied to a new folder; returns the
        /// database file, and the company file beside it.</summary>
        private static string LinkData(out string company)
        {
            // Every call gets a new folder, so tests never share a database or a company file.
            string folder = NewFolder();
            string source = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the build folder until a data/003/link folder is found; at the drive
            // root GetDirectoryName returns null, and Path.Combine then throws.
            while (!Directory.Exists(Path.Combine(source, "data", "003", "link")))
            {
                // TrimEnd removes the trailing separator; without it GetDirectoryName would return
                // the same folder and the loop would never move up.
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            source = Path.Combine(source, "data", "003", "link");
            // The database is copied under the name QSales.xml.
            string db = Path.Combine(folder, "QSales.xml");
            File.Copy(Path.Combine(source, "ActDatabase.xml"), db);
            company = Path.Combine(folder, "Company.qbw");
            File.Copy(Path.Combine(source, "Company.qbw"), company);
            return db;
        }

        /// <summary>Runs action while the database file cannot be written: the file the Act! stand-in saves
        /// through first is taken by a folder of that name.</summary>
        /// <summary>The wizard's date filter: customers modified from 2019 to tomorrow.</summary>
        private static KeyValuePair<Type, Action<Form>> CustomersModifiedSince2019()
        {
            // Step pairs the QueryFilter form type with what to do once it opens.
            return Step<QueryFilter>(f =>
            {
                f.chk_DateFilter.Checked = true;
                f.dtm_Start.DateTime = new DateTime(2019, 1, 1);
                // The end date is tomorrow, so a customer changed today still falls inside the
                // range.
                f.dtm_End.DateTime = DateTime.Now.AddDays(1);
                f.btn_OK.PerformClick();
            });
        }

        private static void WhileTheDatabaseCannotBeSaved(string db, Action action)
        {
            // A folder at db + ".tmp" blocks the file the save goes through first, so any save
            // during the action fails.
            Directory.CreateDirectory(db + ".tmp");
            try
            {
                action();
            }
            finally
            {
                // Removed even if the action throws; Directory.Delete without recursion succeeds
                // only while the folder is empty.
                Directory.Delete(db + ".tmp");
            }
        }

        private static XElement[] Rets(string company, string kind)
        {
            // kind is the element name without its Ret ending: "Vendor" reads every VendorRet
            // element under the root.
            return XDocument.Load(company).Root.Elements(kind + "Ret").ToArray();
        }
    }
}

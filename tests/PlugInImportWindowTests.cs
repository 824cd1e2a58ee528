/*
 * Drives the plug-in's import window, its dialogs and its toolbar the way a user would, then
 * checks what they left behind in the database, in settings files or in message boxes. Each test
 * builds its own host application, starts the plug-in with Start or StartAs, and works the forms
 * through WithDialog and WithMessageBoxes. It then disposes the application before reading
 * results, often through a fresh LogOn on the same database file. The constructor and Dispose
 * bracket every test with process-wide environment variables. Several tests also touch static
 * QBCore members, the licence manager's GetInstance or a current-user registry key, so the tests
 * must not overlap. Reflection reaches the private fields and handlers that the plug-in's own
 * logon would otherwise wire up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;
using QBImportTable;
using Xunit;
using static Enterprise.Tests.PlugInTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The Act! plug-in's (003) Import window besides the transaction import, and its setup and
    /// settings screens, each from where the plug-in opens it, on the database and company
    /// file of tests/data/003/import (copied per test). The plug-in's settings files go to a folder
    /// of the test's own (the user's application data folder is pointed there).
    /// </summary>
    [Collection("ApiManager")]
    public class PlugInImportWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own folder
        /// from NewFolder and its own copies of the database and company file below it.
        /// </summary>
        private readonly string folder = NewFolder();
        private readonly string db;
        private readonly string company;
        private readonly string appData;
        /// <summary>
        /// Read in a field initializer, which runs before the constructor body redirects the
        /// variable, so Dispose can restore whatever value, or absence, the process had before.
        /// </summary>
        private readonly string oldAppData = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public PlugInImportWindowTests()
        {
            db = Path.Combine(folder, "Act.xml");
            File.Copy(ImportData("Act.xml"), db);
            company = Path.Combine(folder, "Company.qbw");
            File.Copy(ImportData("Company.qbw"), company);
            // Points the company-file lookup at this test's copy; the no-company-file test clears
            // it again and expects the refusal message, so its being set is what lets the other
            // imports start.
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", company);
            appData = Path.Combine(folder, "appdata");
            Directory.CreateDirectory(appData);
            // Tests that need a settings subfolder create it under appData before starting the
            // plug-in.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
        }

        public void Dispose()
        {
            // Setting a variable to null removes it from the process environment; restoring
            // oldAppData likewise removes the config variable when it had no earlier value.
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", oldAppData);
        }

        [Fact]
        public void CustomerSyncQuickBooksToActWritesTheMappedFieldsOfTheContactsMarkedForSync()
        {
            ActApplication app = new ActApplication();
            Start(app, db);
            // Load_Maps is static and is called by hand after Start, before the window exists; the
            // window is never shown and its sync handler is invoked directly instead of through a
            // click.
            QBCore.Load_Maps();
            using (Import import = new Import(app))
            {
                import.rad_QuickbooksAct.Checked = true;
                import.rad_AllContacts.Checked = true;
                import.btn_CustomerSync_Click(import, EventArgs.Empty);
            }
            // Disposing first means the assertions below read through a new LogOn of the file, not
            // through the objects the sync touched in memory.
            app.Dispose();

            ActFramework check = LogOn(db);
            // Values returns one string per field name, in the order given, so Phone comes before
            // City.
            Assert.Equal(new[] { "555-0101", "Springfield" }, Values(check, "Jane Doe", "Phone", "City"));
            Assert.Equal(new[] { "555-0102", "Shelbyville" }, Values(check, "Bob Roe", "Phone", "City"));
            // Vic's Sync Status is not the one the sync asks for: left as it was.
            Assert.Equal(new[] { "", "" }, Values(check, "Vic Vega", "Phone", "City"));
        }

        [Fact]
        public void ImportWindowSavesItsDayWindowsOnCloseAndTheRefreshReadsThem()
        {
            // The subfolder is made before the window exists, under the redirected config folder.
            Directory.CreateDirectory(Path.Combine(appData, "QSalesSetting"));
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            using (Import import = new Import(app))
            {
                import.Show();
                import.txt_ConDays.Text = "45";
                import.txt_PayDays.Text = "15";
                import.txt_RefreshRange.Text = "12";
                import.chk_IncludeSalesTax.Checked = true;
                import.btn_Cancel.PerformClick();
            }

            string[] reopened;
            // This second window on the same application is never shown, so the saved values have
            // to be in its boxes once it is built.
            using (Import import = new Import(app))
            {
                reopened = new[] { import.txt_ConDays.Text, import.txt_PayDays.Text, import.txt_RefreshRange.Text };
            }
            // Resetting the static flag first means the true asserted below can only come from
            // LoadQBRefresh reading the saved setting back.
            QBCore.chk_IncludeSalesTax = false;
            plugin.LoadQBRefresh();
            app.Dispose();

            Assert.Equal(new[] { "45", "15", "12" }, reopened);
            Assert.Equal("12", QBCore.txt_RefreshRange);
            Assert.True(QBCore.chk_IncludeSalesTax);
        }

        [Fact]
        public void ImportWithADayCountThatIsNoNumberSaysSoAndStops()
        {
            // RunImport fills all three day boxes with 30 first, so the blanked customer-day box
            // is the only bad value and the import must stop at that single message.
            List<string> shown = RunImport(import => import.txt_ConDays.Text = "");

            Assert.Equal(new[] { "Please enter each number of days as a whole number." }, shown);
        }

        [Fact]
        public void ImportWhileQuickBooksHasNoCompanyFileOpenSaysSoAndStops()
        {
            // Cleared after the constructor set it; Dispose clears it again either way.
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", null);

            List<string> shown = RunImport(import => { });

            Assert.Equal(new[] { "Could not start QuickBooks: no company file is open in QuickBooks." }, shown);
        }

        [Fact]
        public void ClearDataRemovesTheImportedRowsOfAllContactsForAnAdministratorOnly()
        {
            ActApplication app = new ActApplication();
            // This logon is the administrator's; SetupDescriptor is called by hand before the
            // window opens.
            QBCore plugin = StartAs(app, "Quinn", "qa");
            plugin.SetupDescriptor();
            List<string> shown = new List<string>();
            using (Import import = new Import(app))
            {
                import.Show();
                WithDialog<ClearData>(() => import.btn_ClearData.PerformClick(), clear =>
                {
                    clear.rad_AllContacts.Checked = true;
                    // The Clear click is expected to raise two boxes, the second reporting how
                    // many rows went.
                    shown = WithMessageBoxes(() => clear.btn_Clear.PerformClick(), DialogResult.Yes);
                });
            }
            app.Dispose();

            // The copied database holds two QSalesData rows in total, as the refusal half counts,
            // so removing them for all contacts gives "2 records removed." and leaves every
            // contact with none.
            Assert.Equal(2, shown.Count);
            Assert.Equal("2 records removed.", shown[1]);
            ActFramework check = LogOn(db);
            Assert.All(check.Contacts.GetContacts(null).Cast<Contact>(), c => Assert.Empty(Table(check, "QSalesData").GetCustomSubEntities(c, null)));

            // A user who is no administrator gets a refusal and no dialog.
            File.Copy(ImportData("Act.xml"), db, true);
            // The database was overwritten with its original copy just above, so this half starts
            // again from the same two rows.
            app = new ActApplication();
            StartAs(app, "Sam", "sam");
            using (Import import = new Import(app))
            {
                import.Show();
                // The refusal box is expected to be the only box, and no ClearData form may be
                // left open afterwards.
                shown = WithMessageBoxes(() => import.btn_ClearData.PerformClick());
            }
            app.Dispose();
            Assert.Single(shown);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is ClearData);
            check = LogOn(db);
            // Sums the QSalesData rows over all contacts; 2 means nothing was removed for this
            // user.
            Assert.Equal(2, check.Contacts.GetContacts(null).Cast<Contact>().Sum(c => Table(check, "QSalesData").GetCustomSubEntities(c, null).Count));
        }

        [Fact]
        public void CreateFieldsBuildsTheCompanyAndOpportunityFieldsAsTheAdministratorGiven()
        {
            ActApplication app = new ActApplication();
            StartAs(app, "Quinn", "qa");
            var shown = new List<List<string>>();
            using (Import import = new Import(app))
            {
                import.Show();
                // The same window is used twice, first with a wrong password and then with the
                // right one, so a failed build must leave the window able to open the builder
                // again.
                foreach (string password in new[] { "wrong", "qa" })
                {
                    shown.Add(WithMessageBoxes(() => WithDialog<BuildFields>(() => import.btn_CreateFields.PerformClick(), build =>
                    {
                        build.txt_Username.Text = "Quinn";
                        build.txt_Password.Text = password;
                        // Only company and opportunity fields are ticked, keeping the other builds
                        // out of this test.
                        build.chk_ContactFields.Checked = false;
                        build.chk_CustomTables.Checked = false;
                        build.chk_5year.Checked = false;
                        build.chk_CompanyFields.Checked = true;
                        build.chk_Op.Checked = true;
                        build.btn_Build.PerformClick();
                        // Close is called after Build so the modal builder ends even if Build
                        // leaves it open.
                        build.Close();
                    }), DialogResult.Yes));
                }
            }
            app.Dispose();

            // The first answer is the window's own question before the builder opens.
            Assert.Equal("Unable to log on with the given user name and password.", shown[0].Last());
            // shown[1] belongs to the right password; Last skips any earlier boxes such as the
            // window's own question.
            Assert.Equal("Fields Created Successfully!!!", shown[1].Last());
            ActFramework check = LogOn(db);
            // The field is accepted either by a name ending in cf_Phone or by that display name.
            Assert.Contains(check.Companies.GetCompanyFieldDescriptors(), f => f.Name.EndsWith("cf_Phone") || f.DisplayName == "cf_Phone");
            Assert.Contains(check.Opportunities.GetOpportunityFieldDescriptors(), f => f.DisplayName == "QB_InvId");
        }

        [Fact]
        public void CreateFieldsBuildsTheToolboxTableWithItsPrint1099FieldAYesNoField()
        {
            ActApplication app = new ActApplication();
            StartAs(app, "Quinn", "qa");
            using (Import import = new Import(app))
            {
                import.Show();
                WithMessageBoxes(() => WithDialog<BuildFields>(() => import.btn_CreateFields.PerformClick(), build =>
                {
                    build.txt_Username.Text = "Quinn";
                    build.txt_Password.Text = "qa";
                    build.chk_ContactFields.Checked = false;
                    build.chk_CompanyFields.Checked = false;
                    build.chk_5year.Checked = false;
                    build.chk_Op.Checked = false;
                    // Only the custom-tables box is ticked here.
                    build.chk_CustomTables.Checked = true;
                    build.btn_Build.PerformClick();
                    build.Close();
                }), DialogResult.Yes);
            }
            app.Dispose();

            ActFramework check = LogOn(db);
            // Single throws unless exactly one custom entity descriptor carries that name.
            var toolbox = check.CustomEntities.GetCustomEntityDescriptors().Single(d => d.Name == "sq_Toolbox");
            // The test name calls Print1099 a yes/no field; here it has to come out with the
            // Boolean data type.
            Assert.Equal(Act.Framework.Database.FieldDataType.Boolean, check.Fields.GetFields(toolbox).Single(f => f.Name == "Print1099").FieldDataType);
        }

        [Fact]
        public void LicensingButtonShowsNoLicenceAndTheRefusingLicenceStaysRefused()
        {
            ActApplication app = new ActApplication();
            Start(app, db);
            string state = null;
            List<string> shown = null;
            using (Import import = new Import(app))
            {
                import.Show();
                WithDialog<Licensing>(() => import.btn_Licensing.PerformClick(), licensing =>
                {
                    // The status is read right after the dialog opens, before Activate is pressed.
                    state = licensing.lbl_Status.Text;
                    // No key is entered before Activate, and the last box shown must be the
                    // failure text.
                    shown = WithMessageBoxes(() => licensing.btn_Activate.PerformClick());
                    licensing.Close();
                });
            }
            app.Dispose();

            Assert.Equal("Not activated", state);
            Assert.Equal("The license key could not be activated.", shown.Last());
            // The manager is read through its static GetInstance after the application has been
            // disposed.
            Assert.False(QBImportTable.QLicenseManager.GetInstance.IsActivated);
        }

        [Fact]
        public void EmailSettingsButtonKeepsTheTemplateAndSubject()
        {
            ActApplication app = new ActApplication();
            Start(app, db);
            string[] reopened = null;
            using (Import import = new Import(app))
            {
                import.Show();
                WithDialog<EmailSettings>(() => import.btn_EmailSettings.PerformClick(), settings =>
                {
                    // The template file is never written; only its path is stored and read back.
                    settings.txt_Template.Text = Path.Combine(folder, "invoice.htm");
                    settings.txt_Subject.Text = "Your invoice";
                    settings.btn_OK.PerformClick();
                });
                // Opening the dialog a second time from the same window must show what OK stored;
                // Cancel then closes it.
                WithDialog<EmailSettings>(() => import.btn_EmailSettings.PerformClick(), settings =>
                {
                    reopened = new[] { settings.txt_Template.Text, settings.txt_Subject.Text };
                    settings.btn_Cancel.PerformClick();
                });
            }
            app.Dispose();

            Assert.Equal(new[] { Path.Combine(folder, "invoice.htm"), "Your invoice" }, reopened);
        }

        [Fact]
        public void CustomizeHidesTheButtonsUntickedAndKeepsThemSoOnTheNextOk()
        {
            // Subfolder made ahead of Start under the redirected config folder.
            Directory.CreateDirectory(Path.Combine(appData, "QSalesForAct"));
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);

            // Customize is opened from the plug-in's own button, with no import window involved.
            WithDialog<Customize>(() => plugin.btn_Customize.PerformClick(), c =>
            {
                c.chk_Invoice.Checked = false;
                c.chk_LookupJobs.Checked = false;
                c.btn_OK.PerformClick();
            });
            // The buttons pair by position with the boxes: link with chk_QBCreateLink, transaction
            // with chk_Invoice, parent-job lookup with chk_LookupJobs. Available is read because
            // it reports whether the item is meant to be placed on its strip, whether or not the
            // strip is on screen.
            bool[] first = { plugin.btn_CreateLink.Available, plugin.btn_CreateTransaction.Available, plugin.btn_LookupParentJob.Available };
            bool[] boxes = null;
            // The second opening must show the boxes as left, and OK with no changes must keep the
            // buttons as they are.
            WithDialog<Customize>(() => plugin.btn_Customize.PerformClick(), c =>
            {
                boxes = new[] { c.chk_QBCreateLink.Checked, c.chk_Invoice.Checked, c.chk_LookupJobs.Checked };
                c.btn_OK.PerformClick();
            });
            bool[] second = { plugin.btn_CreateLink.Available, plugin.btn_CreateTransaction.Available, plugin.btn_LookupParentJob.Available };
            app.Dispose();

            Assert.Equal(new[] { true, false, false }, first);
            Assert.Equal(new[] { true, false, false }, boxes);
            Assert.Equal(new[] { true, false, false }, second);
        }

        [Fact]
        public void SettingsStoresTheApiAddressAndAUsersPermissionsThatTheToolbarHonours()
        {
            // The checklist test shows that a file at DoNotShowPath keeps the checklist closed; an
            // empty one is written so FirstContactView meets no wizard.
            File.WriteAllText(InstallationWizard.DoNotShowPath, "");
            ActApplication admin = new ActApplication();
            // This logon is the one that opens Settings; the other user, started later through
            // StartAs, must end up without that command.
            QBCore plugin = Start(admin, db);
            FirstContactView(admin, plugin);
            // A user with no permissions stored may not create transactions.
            Assert.False(plugin.tsmi_CreateInvoice.Enabled);

            WithDialog<SettingsForm>(() => admin.ExecuteCommand("Settings"), settings =>
            {
                // The private editors are reached by their field names, so renaming a field in the
                // form breaks this test.
                Private<DevExpress.XtraEditors.TextEdit>(settings, "textBox1").Text = "http://127.0.0.1:8123/";
                DataGridView users = Private<DataGridView>(settings, "dataGridView1");
                // Cell 0 of each row holds the User object itself; the row is found by user name
                // and its index is used below.
                int sam = users.Rows.Cast<DataGridViewRow>().Single(r => ((Act.Framework.Users.User)r.Cells[0].Value).Name == "Sam").Index;
                // The cell handler is private, so a click on column 1 of that row is made by
                // invoking it with a matching event argument.
                WithDialog<PermissionSettingsForm>(
                    () => typeof(SettingsForm).GetMethod("DataGridView1_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(settings, new object[] { users, new DataGridViewCellEventArgs(1, sam) }),
                    permissions =>
                    {
                        // With the all-permissions box off, only the first listed permission is
                        // ticked, and that alone has to enable invoice creation for the other
                        // user.
                        Private<DevExpress.XtraEditors.CheckEdit>(permissions, "allPermissionsCheckEdit").Checked = false;
                        DevExpress.XtraEditors.CheckedListBoxControl list = Private<DevExpress.XtraEditors.CheckedListBoxControl>(permissions, "permissionsListBox");
                        ((DevExpress.XtraEditors.Controls.CheckedListBoxItem)list.Items[0]).CheckState = CheckState.Checked;
                        Private<DevExpress.XtraEditors.SimpleButton>(permissions, "okButton").PerformClick();
                    });
                // Save has to store both the address and the permissions set above, as the second
                // logon checks.
                Private<DevExpress.XtraEditors.SimpleButton>(settings, "SaveButton").PerformClick();
            });
            admin.Dispose();

            ActApplication app = new ActApplication();
            plugin = StartAs(app, "Sam", "sam");
            // configItem is taken right after StartAs loaded it from ConfigManager, so its Url is
            // the address Save wrote.
            QBImportTable.Classes.ConfigItem config = Private<QBImportTable.Classes.ConfigItem>(plugin, "configItem");
            FirstContactView(app, plugin);
            bool invoices = plugin.tsmi_CreateInvoice.Enabled;
            bool settingsCommand = app.IsCommandRegistered("Settings");
            app.Dispose();

            Assert.Equal("http://127.0.0.1:8123/", config.Url);
            Assert.True(invoices);
            Assert.False(settingsCommand);
        }

        [Fact]
        public void FirstContactViewOpensTheChecklistUntilItsDoNotShowBoxIsTicked()
        {
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            // The checklist appears on the first contact view, so FirstContactView runs inside
            // WithDialog.
            WithDialog<InstallationWizard>(() => FirstContactView(app, plugin), wizard =>
            {
                // The certificate handler is called directly; its status file must then hold the
                // text CertStatus once trimmed.
                wizard.btn_CreateCertificate_Click(wizard, EventArgs.Empty);
                wizard.chk_DoNotShowAgain.Checked = true;
                wizard.Close();
            });
            app.Dispose();

            // Ticking the box and closing must leave a file at DoNotShowPath; only its existence
            // is checked, not its content.
            Assert.True(File.Exists(InstallationWizard.DoNotShowPath));
            Assert.Equal("CertStatus", File.ReadAllText(InstallationWizard.CertStatus).Trim());
            app = new ActApplication();
            plugin = Start(app, db);
            // A second start on a new application, this time without WithDialog: the checklist
            // must not be among the open forms.
            FirstContactView(app, plugin);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is InstallationWizard);
            app.Dispose();
        }

        [Fact]
        public void OpportunityViewAfterTheFirstContactViewAttachesTheOpportunityToolbar()
        {
            File.WriteAllText(InstallationWizard.DoNotShowPath, "");
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            FirstContactView(app, plugin);
            // CanOverflow tells which toolbar state is in place: true after the contact view,
            // false once the opportunity view has been shown.
            Assert.True(plugin.toolStrip1.CanOverflow);

            // Boxes raised while the view loads are closed so the view can finish loading.
            WithMessageBoxes(() => app.ShowView(new OpportunityDetailView(app)));

            Assert.False(plugin.toolStrip1.CanOverflow);
            app.Dispose();
        }

        [Fact]
        public void TabInstallationWritesACustomCopyOfTheLayoutWithTheQuickBooksTab()
        {
            File.WriteAllText(InstallationWizard.DoNotShowPath, "");
            string layout = Path.Combine(folder, "Contacts.cly");
            // A layout with a single Notes tab, each element on its own line.
            File.WriteAllText(layout, "<Layout>" + Environment.NewLine + "<Tabs>" + Environment.NewLine + "<TabPages>" + Environment.NewLine
                + "<TabPage Name=\"tabNotes\" Text=\"Notes\" />" + Environment.NewLine + "</TabPages>" + Environment.NewLine + "</Tabs>" + Environment.NewLine + "</Layout>");
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            FirstContactView(app, plugin);
            var shown = new List<List<string>>();
            // The first pass has no layout name and the second has the file just written; each
            // pass opens the form anew through the command.
            foreach (string name in new[] { "", layout })
            {
                WithDialog<QBImportTable.Forms.TabInstallForm>(() => app.ExecuteCommand("Installation"), install =>
                {
                    // The loyalty-points box is turned off in both passes.
                    Private<DevExpress.XtraEditors.CheckEdit>(install, "checkNoLoyaltyPoints").Checked = false;
                    Private<DevExpress.XtraEditors.TextEdit>(install, "txtNewLayoutName").Text = name;
                    shown.Add(WithMessageBoxes(() => Private<DevExpress.XtraEditors.SimpleButton>(install, "btnOk").PerformClick()));
                    install.Close();
                });
            }
            app.Dispose();

            Assert.Equal(new[] { "Please choose a layout file to modify." }, shown[0]);
            Assert.Equal(new[] { "The layout Contacts has been updated." }, shown[1]);
            // The output goes beside the chosen file with -Custom before the extension, so
            // Contacts.cly gives Contacts-Custom.cly, and the new tab must sit before the closing
            // TabPages tag.
            string written = File.ReadAllText(Path.Combine(folder, "Contacts-Custom.cly"));
            Assert.Contains("Text=\"QuickBooks\"", written);
            Assert.True(written.IndexOf("Text=\"QuickBooks\"") < written.IndexOf("</TabPages>"));
        }

        [Fact]
        public void TabInstallationPutsTheQuickBooksTabIntoTheLayoutOnce()
        {
            File.WriteAllText(InstallationWizard.DoNotShowPath, "");
            string layout = Path.Combine(folder, "Contacts.cly");
            // This layout's TabPages element is empty.
            File.WriteAllText(layout, "<Layout>" + Environment.NewLine + "<Tabs>" + Environment.NewLine + "<TabPages>" + Environment.NewLine
                + "</TabPages>" + Environment.NewLine + "</Tabs>" + Environment.NewLine + "</Layout>");
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            FirstContactView(app, plugin);
            WithDialog<QBImportTable.Forms.TabInstallForm>(() => app.ExecuteCommand("Installation"), install =>
            {
                Private<DevExpress.XtraEditors.CheckEdit>(install, "checkNoLoyaltyPoints").Checked = false;
                Private<DevExpress.XtraEditors.TextEdit>(install, "txtNewLayoutName").Text = layout;
                WithMessageBoxes(() => Private<DevExpress.XtraEditors.SimpleButton>(install, "btnOk").PerformClick());
                install.Close();
            });
            app.Dispose();

            string written = File.ReadAllText(Path.Combine(folder, "Contacts-Custom.cly"));
            // Splitting on the tab text yields one part more than there are matches: a single
            // QuickBooks tab gives two parts, and 2 - 1 = 1.
            Assert.Equal(1, written.Split(new[] { "Text=\"QuickBooks\"" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void CustomizeColumnsOfTheCompanyTabWritesTheChosenColumns()
        {
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            // The contact's first company becomes current, so the company view and its tab have a
            // company to show.
            Contact jane = app.ActFramework.Contacts.GetContacts(null).Cast<Contact>().Single(c => c.FullName == "Jane Doe");
            app.ApplicationState.CurrentCompany = jane.GetCompanies(null)[0];
            CompanyDetailView view = new CompanyDetailView(app);
            app.ShowView(view);
            // The company tab is added by hand after the view is shown, not through a view-loaded
            // handler.
            plugin.AddCompanyTabToDetailView();
            // Single fails unless exactly one QuickBooks tab page holds exactly one QBCTab.
            QBCTab tab = view.Tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "QuickBooks").Controls.OfType<QBCTab>().Single();
            string[] available = null;
            // The first item of the tab's context menu opens the column chooser.
            WithDialog<CustomizeColumns>(() => tab.contextMenu1.MenuItems[0].PerformClick(), columns =>
            {
                available = columns.lst_Available.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                // Add with nothing chosen changes nothing.
                columns.btn_AddColumn.PerformClick();
                // Rep is selected and added; Amount stays in the available list and so must not
                // reach the saved file.
                columns.lst_Available.Items.Cast<ListViewItem>().Single(i => i.Text == "Rep").Selected = true;
                columns.btn_AddColumn.PerformClick();
                columns.btn_Ok.PerformClick();
            });
            // The path is read while the application still exists.
            string path = tab.ColumnStatePath;
            app.Dispose();

            Assert.Contains("Amount", available);
            Assert.Contains("Rep", File.ReadAllLines(path));
            Assert.DoesNotContain("Amount", File.ReadAllLines(path));
        }

        [Fact]
        public void LicenceWatchdogFindsNoLicenceToRenewAndALicenceDeletedDisablesTheToolbar()
        {
            File.WriteAllText(InstallationWizard.DoNotShowPath, "");
            ActApplication app = new ActApplication();
            QBCore plugin = Start(app, db);
            FirstContactView(app, plugin);
            // The handler has the usual sender and event-args signature, so it gets null and
            // EventArgs.Empty; with no licence to renew it must show no box and open no activation
            // form.
            List<string> shown = WithMessageBoxes(() => Invoke(plugin, "CheckLicenseExpiry", null, EventArgs.Empty));
            bool afterCheck = plugin.ts_QSalesData.Enabled;

            // The licence manager itself is passed as sender; afterwards the sales toolbar must be
            // disabled.
            Invoke(plugin, "ResetSalesControls", QBImportTable.QLicenseManager.GetInstance, EventArgs.Empty);

            Assert.Empty(shown);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is QBImportTable.CustomForms.QBActivationForm);
            Assert.True(afterCheck);
            Assert.False(plugin.ts_QSalesData.Enabled);
            app.Dispose();
        }

        /// <summary>The Import window's import (with the registry key it needs) over 30-day windows, after
        /// set has changed the window; returns the texts of the message boxes shown.</summary>
        private List<string> RunImport(Action<Import> set)
        {
            // Whether the key already existed is noted first, so only a key that this helper
            // created is deleted again.
            const string jaltaTec = @"Software\JaltaTec Software";
            bool hadKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(jaltaTec) != null;
            // CreateSubKey opens the key when it exists and makes it otherwise; the handle is
            // closed at once, since only the key's presence is needed.
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(jaltaTec).Close();
            ActApplication app = new ActApplication();
            try
            {
                Start(app, db);
                // Each day box gets 30 before set runs, so set only has to change the one value
                // under test.
                using (Import import = new Import(app))
                {
                    import.txt_Days.Text = "30";
                    import.txt_ConDays.Text = "30";
                    import.txt_PayDays.Text = "30";
                    set(import);
                    // Returning inside the using and the try disposes the window first; the
                    // finally then removes the key and disposes the application.
                    return WithMessageBoxes(() => import.StartProcess());
                }
            }
            finally
            {
                if (!hadKey)
                {
                    // With false, DeleteSubKeyTree does not throw when the key is already gone.
                    Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(jaltaTec, false);
                }
                app.Dispose();
            }
        }

        /// <summary>The plug-in started as <see cref="PlugInTests.Start"/> does, logged on as another user.</summary>
        private QBCore StartAs(ActApplication app, string user, string password)
        {
            // The plug-in is loaded before the logon, and its toolbar is set up only after it.
            QBCore plugin = new QBCore();
            plugin.OnLoad(app);
            app.LogOn(db, user, password);
            plugin.SetupToolbar();
            // The private config field is filled from ConfigManager after the logon, so settings
            // saved by an earlier session are what this plug-in sees.
            typeof(QBCore).GetField("configItem", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(plugin, new QBImportTable.Classes.ConfigManager().LoadConfig());
            // RunStartupTask is private and static, hence a null target and no arguments.
            typeof(QBCore).GetMethod("RunStartupTask", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            return plugin;
        }

        private static void Invoke(object target, string method, params object[] args)
        {
            // Only non-public instance methods are looked up; a missing name gives null and then a
            // NullReferenceException, and an exception thrown inside the method arrives wrapped in
            // a TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>The logon's second toolbar and the plug-in's handler of Act!'s ViewLoaded (both set
        /// up by the logon behind the licence check), on a first contact detail view.</summary>
        private static void FirstContactView(ActApplication app, QBCore plugin)
        {
            plugin.SetupToolbarOpp();
            EventInfo loaded = typeof(ActApplication).GetEvent("ViewLoaded");
            // Each call adds another ViewLoaded handler to the application, so it is used once per
            // application, as every test here does.
            loaded.AddEventHandler(app, Delegate.CreateDelegate(loaded.EventHandlerType, plugin, "OnViewChanged"));
            // The current contact is set before the view is shown, so the view opens on that
            // contact.
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContacts(null).Cast<Contact>().Single(c => c.FullName == "Jane Doe");
            // The plug-in's toolbar finds not the host's strip it is put beside (a name under a
            // hidden id): the box saying so is closed.
            WithMessageBoxes(() => app.ShowView(new ContactDetailView(app)));
        }

        /// <summary>Runs open, which shows a modal T, and drives that dialog once it is up.</summary>
        private static void WithDialog<T>(Action open, Action<T> drive) where T : Form
        {
            // done is set only inside the callback, so the assertion below fails with the dialog's
            // type name when the dialog never came up.
            bool done = false;
            Drive(open, Step<T>(dialog =>
            {
                done = true;
                drive(dialog);
            }));
            Assert.True(done, typeof(T).Name + " was not shown");
        }

        private static string[] Values(ActFramework fwk, string name, params string[] fields)
        {
            // Single throws when no contact, or more than one, has that full name.
            Contact contact = fwk.Contacts.GetContacts(null).Cast<Contact>().Single(c => c.FullName == name);
            ContactFieldDescriptor[] all = fwk.Contacts.GetContactFieldDescriptors();
            // Each field is looked up by display name; Convert.ToString turns a null value into an
            // empty string, which is how an untouched field reads "".
            return fields.Select(f => Convert.ToString(all.Single(d => d.DisplayName == f).GetValue(contact))).ToArray();
        }

        private static string ImportData(string name)
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one folder per pass until an ancestor holds data/003/import; at the root
            // GetDirectoryName gives null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(source, "data", "003", "import")))
            {
                // The base directory ends with a separator, which is trimmed first: for "a/b/"
                // GetDirectoryName would give "a/b" and the walk would not move, while "a/b" gives
                // "a".
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(source, "data", "003", "import", name);
        }
    }
}

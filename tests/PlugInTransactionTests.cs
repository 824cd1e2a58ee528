/*
 * Runs the plug-in's transaction jobs on copies of the trans database and company file: go to and
 * create transaction, the lookups, the item export and the company tab's detail form. Each test
 * disposes its own ActApplication in a finally block. Plugin builds on PlugInTests.Start and adds
 * descriptors, a current contact and a contact detail view. ContactTab and CompanyTab add the tabs
 * on top of that. Dialogs are answered by WinForms timers polling Application.OpenForms.
 * OnCompanyFile sets and clears the company-file environment variable, and collects the QuickBooks
 * windows as trace lines through WindowListener.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Act.Framework;
using Act.Framework.Contacts;
using Act.UI;
using Microsoft.Win32;
using QBImportTable;
using Xunit;
using static Enterprise.Tests.PlugInTests;

namespace Enterprise.Tests
{
    /// <summary>
    /// The plug-in's (003) transaction jobs on its toolbar and QuickBooks tabs, from its start as in
    /// <see cref="PlugInTests"/>, on the database and company file made for them (tests/data/003/trans).
    /// </summary>
    [Collection("ApiManager")]
    public class PlugInTransactionTests
    {
        /// <summary>
        /// Fixed ids in the trans database. Jane and Jim are the contacts the lookups list, Kim
        /// starts the lookups and finds no parent or job, and Invoice1 and Estimate1 are the rows
        /// given to the contact tab.
        /// </summary>
        private static readonly Guid JimId = new Guid("3c8d5e21-7a4b-4c8d-9e0f-1a2b3c4d5e05");
        private static readonly Guid KimId = new Guid("4d9e6f32-8b5c-4d9e-8f10-2b3c4d5e6f06");
        private static readonly Guid Invoice1 = new Guid("a1000000-0000-4000-8000-000000000001");
        private static readonly Guid Estimate1 = new Guid("a1000000-0000-4000-8000-000000000002");

        [Theory]
        [InlineData(true, "3001-EST1", "Estimate")]
        [InlineData(false, null, "The current contact is not linked to QuickBooks.")]
        public void GoToTransactionOpensTheFocusedRowInQuickBooks(bool linked, string txnId, string expected)
        {
            // shown is filled inside the job lambda, so it is declared outside it to be checked
            // afterwards.
            List<string> shown = null;
            List<XElement> windows = OnCompanyFile(app =>
            {
                QBTab tab = ContactTab(app, linked ? JaneId : SamId, Invoice1, Estimate1);
                // Row 1 is the second id passed to ContactTab, Estimate1. A linked contact
                // therefore opens the estimate 3001-EST1, whose display type must contain
                // Estimate.
                tab.gridView.FocusedRowHandle = 1;
                // The click handler is called directly with its own button as sender, so the tab
                // itself does not need to be shown.
                shown = WithMessageBoxes(() => tab.btn_GotoInvoice_Click(tab.btn_GotoInvoice, EventArgs.Empty));
            });

            if (linked)
            {
                Assert.Empty(shown);
                XElement window = Assert.Single(windows);
                Assert.Equal("TxnDisplayModRq", window.Name.LocalName);
                Assert.Equal(txnId, (string)window.Element("TxnID"));
                Assert.Contains(expected, (string)window.Element("TxnDisplayModType"));
            }
            else
            {
                // An unlinked contact gets exactly one message and QuickBooks receives no window
                // request.
                Assert.Equal(new[] { expected }, shown);
                Assert.Empty(windows);
            }
        }

        [Fact]
        public void CreateTransactionOpensANewOneForTheLinkedCustomer()
        {
            var shown = new List<string>();
            List<XElement> windows = OnCompanyFile(app =>
            {
                QBCore plugin = Plugin(app, JaneId);
                // For Jane, the create button opens an Invoice add window and the estimate menu
                // item opens an Estimate add window, both for customer C1 and with no message.
                shown.AddRange(WithMessageBoxes(() => plugin.btn_CreateTransaction.PerformButtonClick()));
                shown.AddRange(WithMessageBoxes(() => plugin.tsmi_CreateEstimate.PerformClick()));
                // The contact changes to Sam on the same plug-in, so the third click reads the
                // contact at click time and only shows the unlinked message.
                app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { SamId })[0];
                shown.AddRange(WithMessageBoxes(() => plugin.btn_CreateTransaction.PerformButtonClick()));
            });

            Assert.Equal(new[] { "The current contact is not linked to a QuickBooks record." }, shown);
            Assert.Equal(new[] { "C1", "C1" }, windows.Select(w => (string)w.Element("EntityRef").Element("ListID")).ToArray());
            Assert.Contains("Invoice", (string)windows[0].Element("TxnDisplayAddType"));
            Assert.Contains("Estimate", (string)windows[1].Element("TxnDisplayAddType"));
        }

        [Fact]
        public void LookupTransactionListsTheContactsOfTheMatchingRecords()
        {
            ActApplication app = new ActApplication();
            try
            {
                QBCore plugin = Plugin(app, KimId);
                var shown = new List<string>();
                // INV-9 matches nothing and gives the only message. INV-1 matches records whose
                // contacts, Jane and Jim, become the current contact list.
                foreach (string value in new[] { "INV-9", "INV-1" })
                {
                    // A new timer runs for each value. On one tick it types the value and clicks
                    // Lookup. On a later tick it sees its own value in the box and closes the
                    // form, which lets the menu command return. Only forms whose btn_Lookup is
                    // enabled are touched.
                    using (Timer lookup = new Timer { Interval = 100 })
                    {
                        lookup.Tick += (s, e) => Application.OpenForms.OfType<LookupTrans>().Where(f => f.btn_Lookup.Enabled).ToList().ForEach(f =>
                        {
                            if (f.txt_Lookup.Text == value)
                            {
                                f.Close();
                                return;
                            }
                            f.txt_Lookup.Text = value;
                            f.btn_Lookup.PerformClick();
                        });
                        lookup.Start();
                        shown.AddRange(WithMessageBoxes(() => plugin.tsmi_LookupTransaction.PerformClick()));
                    }
                }

                Assert.Equal(new[] { "Lookup Value Not Found" }, shown);
                // The ids are sorted as strings so the check does not depend on the order the
                // lookup lists them. Jane's id sorts before Jim's.
                Assert.Equal(new[] { JaneId, JimId }, app.ApplicationState.CurrentContactList.Cast<Contact>().Select(c => c.ID).OrderBy(id => id.ToString()).ToArray());
            }
            finally
            {
                app.Dispose();
            }
        }

        [Fact]
        public void LookupTransactionOnACompanyTableFindsTheRecordsLinkedToCompanies()
        {
            // The look-up table made a table of companies: each row linked to the company Acme.
            string db = Copy("Act.xml");
            XDocument xml = XDocument.Load(db);
            xml.Descendants("Table").Single(t => (string)t.Attribute("name") == "QSalesData").SetAttributeValue("parent", "Company");
            // Both the table's parent attribute and each record's Link table must say Company, so
            // the rows are linked to a company and not to a contact.
            foreach (XElement link in xml.Descendants("Record").Where(r => (string)r.Attribute("table") == "QSalesData").Select(r => r.Element("Link")))
            {
                link.SetAttributeValue("table", "Company");
                link.SetAttributeValue("id", "7a1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c10");
            }
            xml.Save(db);
            ActApplication app = new ActApplication();
            try
            {
                QBCore plugin = Plugin(app, KimId, db);
                List<string> shown;
                using (Timer lookup = new Timer { Interval = 100 })
                {
                    // A single value is looked up here, so one tick types, clicks and closes the
                    // form together.
                    lookup.Tick += (s, e) => Application.OpenForms.OfType<LookupTrans>().Where(f => f.btn_Lookup.Enabled).ToList().ForEach(f =>
                    {
                        f.txt_Lookup.Text = "INV-1";
                        f.btn_Lookup.PerformClick();
                        f.Close();
                    });
                    lookup.Start();
                    shown = WithMessageBoxes(() => plugin.tsmi_LookupTransaction.PerformClick());
                }

                Assert.Empty(shown);
                // The matched keys are read from the static QBCore.TempKeys, in this order, and no
                // message may be shown.
                Assert.Equal(new[] { new Guid("b1000000-0000-4000-8000-000000000001"), new Guid("b1000000-0000-4000-8000-000000000002") }, QBCore.TempKeys);
            }
            finally
            {
                app.Dispose();
            }
        }

        [Fact]
        public void LookupItemsListsTheContactsOfTheRowsMeetingTheCriteria()
        {
            ActApplication app = new ActApplication();
            try
            {
                QBCore plugin = Plugin(app, KimId);
                var shown = new List<string>();
                // The first value matches nothing. The second is written in lower case and still
                // yields Jane and Jim.
                foreach (string value in new[] { "INV-9", "inv-1" })
                {
                    using (Timer lookup = new Timer { Interval = 100 })
                    {
                        lookup.Tick += (s, e) => Application.OpenForms.OfType<AdvancedLookupForm>().Where(f => f.btn_Lookup.Enabled).ToList().ForEach(f =>
                        {
                            if (f.LookupValue1.Text == value)
                            {
                                f.Close();
                                return;
                            }
                            // The first criteria line's field is chosen by typing QBPokey into its
                            // box. This is repeated on every fill, because each value opens a new
                            // form.
                            f.LookupField_Line1.Text = "QBPokey";
                            f.LookupValue1.Text = value;
                            f.btn_Lookup.PerformClick();
                        });
                        lookup.Start();
                        // INV-9 goes through the toolbar button and inv-1 through the menu item,
                        // so both entry points are exercised. The cast gives the conditional a
                        // delegate type.
                        shown.AddRange(WithMessageBoxes(() => (value == "INV-9" ? (Action)plugin.btn_Lookup.PerformButtonClick : plugin.tsmi_LookupItems.PerformClick)()));
                    }
                }

                Assert.Equal(new[] { "No matching records were found." }, shown);
                Assert.Equal(new[] { JaneId, JimId }, app.ApplicationState.CurrentContactList.Cast<Contact>().Select(c => c.ID).OrderBy(id => id.ToString()).ToArray());
            }
            finally
            {
                app.Dispose();
            }
        }

        [Fact]
        public void LookupJobsAndParentsListTheLinkedCustomersJobsOrParent()
        {
            ActApplication app = new ActApplication();
            try
            {
                QBCore plugin = Plugin(app, JaneId);
                // listed reads the current contact list after each job, and current sets the
                // contact the next job starts from.
                Func<Guid[]> listed = () => app.ApplicationState.CurrentContactList.Cast<Contact>().Select(c => c.ID).ToArray();
                Action<Guid> current = id => app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { id })[0];

                // From Jane the parent/job button lists Jim, and from Jim the parents menu item
                // lists Jane. From Kim the button finds nothing, and the list stays at Jane.
                Assert.Empty(WithMessageBoxes(() => plugin.btn_LookupParentJob.PerformButtonClick()));
                Assert.Equal(new[] { JimId }, listed());
                current(JimId);
                Assert.Empty(WithMessageBoxes(() => plugin.tsmi_LookupParents.PerformClick()));
                Assert.Equal(new[] { JaneId }, listed());
                current(KimId);
                Assert.Equal(new[] { "No matching records were found." }, WithMessageBoxes(() => plugin.btn_LookupParentJob.PerformButtonClick()));
                Assert.Equal(new[] { JaneId }, listed());
            }
            finally
            {
                app.Dispose();
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ExportWritesTheItemTabsRowsUnderTheActFolder(bool withRows)
        {
            string actFolder = NewFolder();
            // Install_Dir under the 32-bit registry view of HKLM points at the new temp folder,
            // with a trailing separator. The test then looks for the exported file in that folder.
            using (RegistryKey act = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\Act!"))
            {
                act.SetValue("Install_Dir", actFolder + Path.DirectorySeparatorChar);
            }
            ActApplication app = new ActApplication();
            try
            {
                // Jane has item rows and Sam has none. With no rows, no file may be written and no
                // message shown.
                QBCore plugin = Plugin(app, withRows ? JaneId : SamId);
                plugin.AddTabToDetailView();
                TabControl tabs = ((ContactDetailView)app.CurrentView).Tabs;
                app.Show();
                tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "QuickBooks Item");
                QBItemTab tab = tabs.SelectedTab.Controls.OfType<QBItemTab>().Single();

                Assert.Empty(WithMessageBoxes(() => tab.btn_Export.PerformClick()));
            }
            finally
            {
                app.Dispose();
                // Passing false means DeleteSubKeyTree does not throw when the key is already
                // gone.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node\Act!", false);
            }

            string[] written = Directory.GetFiles(actFolder);
            if (!withRows)
            {
                Assert.Empty(written);
                return;
            }
            // Assert.Single also checks that exactly one file was written. It must hold a header
            // and one line for each of the two rows.
            string[] lines = File.ReadAllLines(Assert.Single(written));
            Assert.Equal(3, lines.Length);
            Assert.True(InOrder(lines[0], "InvNumber", "InvDate", "ItemNum", "ItemDesc", "Qty", "Price", "Amount"), lines[0]);
            // Each expected row lists values that must appear in that order in some data line,
            // matched as substrings. So 27 also matches inside 27.00, and the Widget line must
            // read Widget, Widgets, Blue widget, 4 and 27 in turn.
            string[][] rows = { new[] { "Widget", "Widgets", "Blue widget", "4", "27" }, new[] { "Consulting", "Services", "Consulting hour", "2", "20" } };
            Assert.Equal(rows.Length, rows.Count(row => lines.Skip(1).Any(line => InOrder(line, row))));
        }

        /// <summary>Whether the line holds the values in this order.</summary>
        private static bool InOrder(string line, params string[] values)
        {
            // Each search starts just after the previous match. For the line a,b,c and the values
            // a, c: a is found at 0, at becomes 1, c is found at 4, so the result is true. The
            // values c, a give false, because nothing follows position 5.
            int at = 0;
            foreach (string value in values)
            {
                at = line.IndexOf(value, at, StringComparison.Ordinal);
                if (at < 0)
                {
                    return false;
                }
                at += value.Length;
            }
            return true;
        }

        [Fact]
        public void DoubleClickOnTheCompanyTabShowsTheTransaction()
        {
            var seen = new List<string>();
            ActApplication app = new ActApplication();
            try
            {
                QBCTab tab = CompanyTab(app);
                using (Timer reader = new Timer { Interval = 100 })
                {
                    // For each detail form, the reader records the invoice number, terms, PO,
                    // total and balance, then closes the form so the double-click handler can
                    // return.
                    reader.Tick += (s, e) => Application.OpenForms.OfType<InvoiceDetailPretty>().ToList().ForEach(f =>
                    {
                        seen.Add(string.Join("|", f.txt_InvoiceNumber.Text, f.txt_Terms.Text, f.txt_PO.Text, f.txt_InvoiceTotal.Text, f.txt_BalRemain.Text));
                        f.Close();
                    });
                    reader.Start();
                    // Row 1 is opened first, then row 0, so seen holds EST-1 before INV-1.
                    foreach (int row in new[] { 1, 0 })
                    {
                        // Moving the binding source's Position chooses the row that the
                        // double-click handler then shows.
                        tab.bindingSource1.Position = row;
                        tab.policiesDataGridView_DoubleClick(tab.policiesDataGridView, EventArgs.Empty);
                    }
                }
            }
            finally
            {
                app.Dispose();
            }

            Assert.Equal(new[] { "EST-1|Net 15|PO-8|$40.00|$0.00", "INV-1|Net 30|PO-7|$108.00|$40.00" }, seen);
        }

        /// <summary>The QuickBooks tab of the current contact's company (Jane's, Acme), shown: it
        /// lists the records of the company's first linked contact.</summary>
        private static QBCTab CompanyTab(ActApplication app)
        {
            QBCore plugin = Plugin(app, JaneId);
            // The first company returned becomes current before its detail view is shown and the
            // company tab is added to it.
            app.ApplicationState.CurrentCompany = app.ActFramework.Companies.GetCompanies(null)[0];
            app.ShowView(new CompanyDetailView(app));
            plugin.AddCompanyTabToDetailView();
            TabControl tabs = ((CompanyDetailView)app.CurrentView).Tabs;
            app.Show();
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(p => p.Text == "QuickBooks");
            return tabs.SelectedTab.Controls.OfType<QBCTab>().Single();
        }

        /// <summary>The plug-in started on a copy of the database (or the given one), the given contact
        /// current on its detail view, and its field descriptors set up as the logon does.</summary>
        private static QBCore Plugin(ActApplication app, Guid contact, string db = null)
        {
            QBCore plugin = Start(app, db ?? Copy("Act.xml"));
            // Any message boxes SetupDescriptor shows are closed, so the setup cannot block on
            // one.
            WithMessageBoxes(() => plugin.SetupDescriptor());
            app.ApplicationState.CurrentContact = app.ActFramework.Contacts.GetContactsByID(null, new[] { contact })[0];
            // A contact detail view is shown, so later tab-adding calls find a current view to add
            // their pages to.
            app.ShowView(new ContactDetailView(app));
            return plugin;
        }

        /// <summary>The contact's QuickBooks tab (not shown: showing it loads its grid through Act!'s OLE
        /// DB provider, which Mono lacks). The rows it would show (the records' ids) are given here.</summary>
        private static QBTab ContactTab(ActApplication app, Guid contact, params Guid[] rows)
        {
            QBCore plugin = Plugin(app, contact);
            plugin.AddTabToDetailView();
            // Single looks across all pages and fails unless exactly one QBTab was added.
            QBTab tab = ((ContactDetailView)app.CurrentView).Tabs.TabPages.Cast<TabPage>().SelectMany(p => p.Controls.OfType<QBTab>()).Single();
            // The given ids become rows of a one-column ID table bound through bindingSource1, so
            // row positions and the focused row refer to them in the given order.
            System.Data.DataTable table = new System.Data.DataTable();
            table.Columns.Add("ID", typeof(Guid));
            foreach (Guid row in rows)
            {
                table.Rows.Add(row);
            }
            tab.bindingSource1.DataSource = table;
            tab.policiesDataGridView.DataSource = tab.bindingSource1;
            return tab;
        }

        /// <summary>Runs the job with the company file made for these tests open in the QuickBooks
        /// stand-in; returns the QuickBooks windows the stand-in acknowledged (their requests).</summary>
        private static List<XElement> OnCompanyFile(Action<ActApplication> job)
        {
            // The company file copy gets its own new folder. The variable is cleared in the
            // finally below even when the job throws.
            Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", Copy("Company.qbw"));
            var windows = new WindowListener();
            // The listener is registered before the job, so every trace line written during the
            // job is seen. It is removed again in finally.
            Trace.Listeners.Add(windows);
            ActApplication app = new ActApplication();
            try
            {
                job(app);
            }
            finally
            {
                app.Dispose();
                Trace.Listeners.Remove(windows);
                Environment.SetEnvironmentVariable("QBFC_OPEN_COMPANY_FILE", null);
            }
            // The requests are returned in the order the windows were traced, after the
            // application has been disposed.
            return windows.Requests;
        }

        private sealed class WindowListener : TraceListener
        {
            public readonly List<XElement> Requests = new List<XElement>();

            /// <summary>
            /// Write stays empty, so only complete lines sent through WriteLine are examined.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
                const string prefix = "QuickBooks window: ";
                // Lines beginning with the prefix carry an XML request after it, and all other
                // trace lines are ignored. XElement.Parse throws on a prefixed line that is not
                // well-formed XML.
                if (message.StartsWith(prefix, StringComparison.Ordinal))
                {
                    Requests.Add(XElement.Parse(message.Substring(prefix.Length)));
                }
            }
        }

        /// <summary>A copy of a file of tests/data/003/trans in a new folder.</summary>
        private static string Copy(string name)
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            // The same upward search as PlugInTests.DataFile, but for the trans folder. Each call
            // copies into its own new folder, so copies never overwrite each other.
            while (!Directory.Exists(Path.Combine(source, "data", "003", "trans")))
            {
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            string copy = Path.Combine(NewFolder(), name);
            File.Copy(Path.Combine(source, "data", "003", "trans", name), copy);
            return copy;
        }
    }
}

/*
 * Runs the program's sync jobs against a fresh copy of the Act database and a SyncApi server
 * process per test, then reopens the database in a new session to read what the jobs saved. Each
 * sync test writes JSON record files into a temporary folder, and the server answers from those
 * files. The test then calls Initialize and StartProcess on the shared ActHelper.Instance. The
 * remaining tests check the recurrence rule, the launch checks by user role, the metadata config
 * round trip and the API log format. All tests sit in one xUnit collection, so they run one at a
 * time, and the singleton helper and the shared log files are never used by two tests at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using DorleTro.API.Manager;
using DorleTro.Shared;
using DorleTro.Shared.Metadata;
using QBImportTable.Classes;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// 004's jobs through ActHelper on an Act! database file (tests/data/004/ActDatabase.xml,
    /// copied per test) and a stubs/SyncApi server started on a free loopback port over a data
    /// folder the test writes.
    /// </summary>
    [Collection("ApiManager")]
    public class ApiManagerTests
    {
        /// <summary>
        /// The ID of a contact that already exists in the database file. The sync tests expect the
        /// QuickBooks record C1 to be written onto this contact, and they fetch it by this ID in
        /// both the working session and the checking session.
        /// </summary>
        private static readonly Guid JaneId = new Guid("2b7e4c10-8f2a-4d61-b0c4-5e6f7a8b9c02");

        [Fact]
        public void StartProcessWritesTheCustomerAndTotalsTheContactsSalesIntoAct()
        {
            // Every test works in a new GUID-named temporary folder, so the database copy and the
            // server's JSON files never clash between tests or runs.
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            // The server looks records up by ListId and serves the file named after the path
            // segment the client requests. This one Customer record is therefore what a request
            // for C1 returns.
            Write(data, "Customer.json", "[{\"ListId\":\"C1\",\"Name\":\"Acme\",\"EditSequence\":\"1\",\"CompanyName\":\"Acme Inc\",\"Contact\":\"Jane Doe\"," +
                "\"Terms\":\"Net 30\",\"SalesRep\":\"RK\",\"PriceLevel\":\"Gold\",\"AccountNumber\":\"A-100\",\"CustomerType\":\"Retail\",\"CreditLimit\":5000}]");

            ActHelper helper = ActHelper.Instance;
            // A page size of 1 makes every query come back one record per page. A run over n
            // matching records then takes n+1 requests, the last answering an empty page, so the
            // client's iterator loop is exercised on every query.
            using (SyncApiProcess api = new SyncApiProcess(data, 1))
            {
                ActFramework fwk = LogOn(db);
                // Initialize must come before AddSale, because AddSale takes the sales table and
                // the session from the helper.
                helper.Initialize(fwk, new ConfigItem { Url = api.Url });
                // The contact's sales rows as the totals read them: two invoices today and a
                // payment tomorrow.
                Contact jane = fwk.Contacts.GetContactsByID(null, new[] { JaneId })[0];
                AddSale(helper, jane, "Invoice", DateTime.Today, 108m, 100m, 40m);
                AddSale(helper, jane, "Invoice", DateTime.Today, 54m, 50m, 0m);
                AddSale(helper, jane, "Payment", DateTime.Today.AddDays(1), 60m, 0m, 0m);
                // The three rows added above are what the totals asserted below are computed from.
                helper.StartProcess(CustomerType.Customer, "C1", 30, SyncErrorHandling.Break);
            }

            // The using block has already killed the server. The assertions read through a new
            // logon, so they see only what the job saved to the database file.
            ActFramework check = LogOn(db);
            Contact written = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            // The customer's own fields.
            Assert.Equal("A-100", Field(check, written, helper.fd_QBAccount));
            Assert.Equal("RK", Field(check, written, helper.RepFieldDescriptor));
            Assert.Equal("Gold", Field(check, written, helper.fd_PriceLevel));
            Assert.Equal("Net 30", Field(check, written, helper.fd_Terms));
            Assert.Equal(5000m, Field(check, written, helper.fd_CreditLimit));
            Assert.Equal("Jane Doe", Field(check, written, helper.fd_QBContact));
            // Totals count invoices without tax (the net totals), payments only as the last payment
            // (the contact was synced before: its last payment date is set in the file).
            ContactFieldDescriptor thisMonth = (ContactFieldDescriptor)typeof(ActHelper).GetField("fSTcur_" + DateTime.Today.Month.ToString("00")).GetValue(helper);
            // Worked example: the two invoices' net totals 100 and 50 give 150. The gross amounts
            // 108 and 54 are not used, and neither is the payment of 60.
            Assert.Equal(150m, Field(check, written, helper.fd_TotalSales));
            Assert.Equal(150m, Field(check, written, thisMonth));
            // The balance is the sum of the invoices' remaining balances: 40 + 0 = 40.
            Assert.Equal(40m, Field(check, written, helper.fd_TotalBalance));
            Assert.Equal(60m, Field(check, written, helper.QB_LastPaymentAmount));
            // The average sale is 150 over 2 invoices, which gives 75.
            Assert.Equal(75m, Field(check, written, helper.fd_AvgSaleAmt));
            // This field has no descriptor on the helper, so it is found by display name. Both
            // invoices are dated today, inside the last seven days, which makes it 150 as well.
            Assert.Equal(150m, check.Contacts.GetContactFieldDescriptors().Single(f => f.DisplayName == "Sales Last 7 days").GetValue(written));
        }

        [Fact]
        public void StartProcessTotalsASaleThatHasNoDueDate()
        {
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            // Only the fields the lookup needs are given. The test is about the totals, not about
            // the customer's own fields.
            Write(data, "Customer.json", "[{\"ListId\":\"C1\",\"Name\":\"Acme\",\"EditSequence\":\"1\"}]");

            ActHelper helper = ActHelper.Instance;
            using (SyncApiProcess api = new SyncApiProcess(data, 1))
            {
                ActFramework fwk = LogOn(db);
                helper.Initialize(fwk, new ConfigItem { Url = api.Url });
                Contact jane = fwk.Contacts.GetContactsByID(null, new[] { JaneId })[0];
                // This row has a due date and a balance. The one built below by hand has neither,
                // and the expected totals are still the sums of both rows.
                AddSale(helper, jane, "Invoice", DateTime.Today, 108m, 100m, 40m);
                // An invoice imported without a due date (nor a remaining balance).
                CustomSubEntity row = helper.QSalesDataTable.CreateCustomEntity();
                row.Fields[helper.qb_s_Type, true] = "Invoice";
                row.Fields[helper.qb_s_Date, true] = DateTime.Today;
                row.Fields[helper.qb_s_Amount, true] = 54m;
                row.Fields[helper.qb_s_Net_Total, true] = 50m;
                row.SetContacts(fwk.Contacts.GetContactsByID(null, new[] { JaneId }));
                row.Update();
                helper.StartProcess(CustomerType.Customer, "C1", 30, SyncErrorHandling.Break);
            }

            ActFramework check = LogOn(db);
            Contact written = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            // Worked example: 100 + 50 = 150 in sales, a balance of 40 from the first row only,
            // and an average of 150 / 2 = 75.
            Assert.Equal(150m, Field(check, written, helper.fd_TotalSales));
            Assert.Equal(40m, Field(check, written, helper.fd_TotalBalance));
            Assert.Equal(75m, Field(check, written, helper.fd_AvgSaleAmt));
        }

        [Fact]
        public void StartProcessWritesAVendorIntoItsContact()
        {
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            Write(data, "Vendor.json", "[{\"ListId\":\"C1\",\"Name\":\"Parts Co\",\"EditSequence\":\"1\",\"AccountNumber\":\"V-9\",\"SalesRep\":\"PB\",\"Terms\":\"Net 15\"}]");

            // With a page size of 50, every query here fits in one page followed by the empty one.
            using (SyncApiProcess api = new SyncApiProcess(data, 50))
            {
                ActHelper.Instance.Initialize(LogOn(db), new ConfigItem { Url = api.Url });
                // The same ListId C1 is served from Vendor.json for CustomerType.Vendor. The
                // assertions expect it on the same contact as the customer tests.
                ActHelper.Instance.StartProcess(CustomerType.Vendor, "C1", 30, SyncErrorHandling.Break);
            }

            ActFramework check = LogOn(db);
            Contact jane = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            Assert.Equal("V-9", Field(check, jane, ActHelper.Instance.fd_QBAccount));
            Assert.Equal("PB", Field(check, jane, ActHelper.Instance.RepFieldDescriptor));
            Assert.Equal("Net 15", Field(check, jane, ActHelper.Instance.fd_Terms));
        }

        [Fact]
        public void StartProcessCreatesAContactOnlyWhenAskedTo()
        {
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            Write(data, "Customer.json", "[{\"ListId\":\"C2\",\"Name\":\"Bolt Ltd\",\"EditSequence\":\"1\",\"AccountNumber\":\"B-7\"}]");

            ActHelper helper = ActHelper.Instance;
            Guid madeId;
            using (SyncApiProcess api = new SyncApiProcess(data, 50))
            {
                helper.Initialize(LogOn(db), new ConfigItem { Url = api.Url });
                // No contact carries C2: without the option nothing is made.
                helper.CreateFromQb = false;
                helper.StartProcess(CustomerType.Customer, "C2", 30, SyncErrorHandling.Break);
                // The server has C2, but with the option off the job leaves the database without
                // any contact carrying that ID.
                Assert.Equal(0, helper.GetContactsByQbId("C2").Count);

                helper.CreateFromQb = true;
                try
                {
                    helper.StartProcess(CustomerType.Customer, "C2", 30, SyncErrorHandling.Break);
                }
                finally
                {
                    // The option is set on the singleton helper. It is reset even if the job
                    // throws, so later tests do not create contacts.
                    helper.CreateFromQb = false;
                }
                // Single fails the test unless exactly one contact was made for C2.
                madeId = helper.GetContactsByQbId("C2").Cast<Contact>().Single().ID;
            }

            ActFramework check = LogOn(db);
            Contact made = check.Contacts.GetContactsByID(null, new[] { madeId })[0];
            Assert.Equal("Bolt Ltd", made.FullName);
            Assert.Equal("C2", Field(check, made, helper.fd_QBInternalID));
            Assert.Equal("B-7", Field(check, made, helper.fd_QBAccount));
        }

        [Fact]
        public void ARecurringInvoiceSentAWeekAgoAtMidMorningIsDueToday()
        {
            // Today minus seven days at 10:00. The time of day must not stop the date from
            // counting as a weekly recurrence today.
            DateTime sent = DateTime.Today.AddDays(-7).AddHours(10);
            // Fourteen days back is one bi-weekly interval.
            Assert.True(ActHelper.Instance.DoesDateRecur(sent, DorleTro.Shared.Payments.RenewalInterval.Weekly));
            Assert.True(ActHelper.Instance.DoesDateRecur(sent.AddDays(-7), DorleTro.Shared.Payments.RenewalInterval.BiWeekly));
        }

        [Fact]
        public void LaunchChecksFollowTheUserRole()
        {
            // Each call gets its own logon, so no check can depend on state left by another.
            string db = CopyDatabase(NewFolder());
            // Admin's role is Quality Assurance; Sam's is Standard.
            Assert.True(SharedFunctions.AllowLaunch(LogOn(db)));
            Assert.True(SharedFunctions.AllowLaunchAdmin(LogOn(db)));
            Assert.True(SharedFunctions.AllowLaunchAdminSilent(LogOn(db)));

            ActFramework sam = new ActFramework();
            sam.LogOn(db, "Sam", "sam");
            Assert.False(SharedFunctions.AllowLaunchAdminSilent(sam));
        }

        [Fact]
        public void MetadataConfigIsSavedBesideTheDatabaseAndReadBack()
        {
            string db = CopyDatabase(NewFolder());
            ActFramework fwk = LogOn(db);
            MetaDataConfigManager manager = new MetaDataConfigManager(fwk);
            // A fresh database copy has no saved metadata config, so Read is expected to give
            // null.
            Assert.Null(manager.Read());

            MetadataConfigItem config = new MetadataConfigItem();
            config.Terms.Add(new QBTerm { ListId = "T1", Name = "Net 30" });
            config.SalesRep.Add(new SalesRep { ListId = "R1", Name = "Rita Kay", Initial = "RK" });
            Assert.True(manager.SaveConfig(config));
            // The saved file's path is taken from the manager itself, not built by the test.
            Assert.True(File.Exists(manager.sConfigPath));

            // A new manager reads the file back, so the values cannot come from the first
            // manager's memory.
            MetadataConfigItem loaded = new MetaDataConfigManager(fwk).GetConfigItem();
            Assert.Equal("Net 30", loaded.Terms.Single().Name);
            Assert.Equal("RK", loaded.SalesRep.Single().Initial);
        }

        [Fact]
        public void ApiLogWritesLevelsAndKeepsLineBreaks()
        {
            string marker = Guid.NewGuid().ToString("N");
            ApiLogger.GetInstance.LogError("failed " + marker);
            ApiLogger.GetInstance.Debug("step " + marker);
            ApiLogger.GetInstance.Log("two\r\nlines " + marker, ApiLogLevel.INFO);

            // The folder is built with backslashes. The file name is added below with a forward
            // slash, and the month and day are written without leading zeros.
            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DorleTro\\Logs";
            DateTime now = DateTime.Now;
            string text = File.ReadAllText(logFolder + "/ApiManager_" + now.Month + "-" + now.Day + "-" + now.Year + ".log");
            Assert.Contains("[ERROR]\tfailed " + marker, text);
            Assert.Contains("[DEBUG]\tstep " + marker, text);
            Assert.Contains("two" + Environment.NewLine + "lines " + marker, text);
            // The message's own \r\n must come out as a single line break and must not be doubled
            // into \r\r\n.
            Assert.DoesNotContain("\r\r\n", text);
        }

        /// <summary>
        /// Every session logs on as Admin, whose role is expected to pass all of the launch checks.
        /// </summary>
        private static ActFramework LogOn(string db)
        {
            ActFramework fwk = new ActFramework();
            fwk.LogOn(db, "Admin", "secret");
            return fwk;
        }

        /// <summary>The value of the field the program bound to descriptor, read in another session.</summary>
        private static object Field(ActFramework fwk, Contact contact, ContactFieldDescriptor descriptor)
        {
            // Descriptors are matched by Name. The one passed in belongs to the helper's session,
            // and this reads the value through the session the test opened for checking.
            return fwk.Contacts.GetContactFieldDescriptors().Single(f => f.Name == descriptor.Name).GetValue(contact);
        }

        /// <summary>A row of the contact's sales data, written under the names the program reads.</summary>
        private static void AddSale(ActHelper helper, Contact contact, string type, DateTime date, decimal amount, decimal net, decimal balance)
        {
            // The due date is set to the sale date, so every row made here counts as a dated
            // invoice or payment.
            CustomSubEntity row = helper.QSalesDataTable.CreateCustomEntity();
            row.Fields[helper.qb_s_Type, true] = type;
            row.Fields[helper.qb_s_Date, true] = date;
            row.Fields[helper.qb_s_DueDate, true] = date;
            row.Fields[helper.qb_s_Amount, true] = amount;
            row.Fields[helper.qb_s_Net_Total, true] = net;
            row.Fields[helper.qb_s_BalanceRemaining, true] = balance;
            // The contact is fetched again through the helper's session, so the row is linked
            // inside the session that updates it.
            row.SetContacts(helper.ActFwk.Contacts.GetContactsByID(null, new[] { contact.ID }));
            row.Update();
        }

        private static string NewFolder()
        {
            // Path.GetTempPath plus a new GUID without dashes gives a folder name that cannot
            // already exist.
            string folder = Path.Combine(Path.GetTempPath(), "apimanager-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string CopyDatabase(string folder)
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder to the nearest ancestor that holds data/004.
            while (!Directory.Exists(Path.Combine(source, "data", "004")))
            {
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            // File.Copy throws if the target exists, and that cannot happen in a folder that was
            // just made.
            string db = Path.Combine(folder, "QBSync.xml");
            File.Copy(Path.Combine(source, "data", "004", "ActDatabase.xml"), db);
            return db;
        }

        private static void Write(string folder, string file, string json)
        {
            string path = Path.Combine(folder, file);
            // Creates the server's data folder on first use, because the folder is a subfolder of
            // the test folder and does not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, json);
        }

        /// <summary>The stubs/SyncApi exe on a free 127.0.0.1 port, stopped on Dispose.</summary>
        private sealed class SyncApiProcess : IDisposable
        {
            private readonly Process process;
            public readonly string Url;

            public SyncApiProcess(string dataFolder, int pageSize)
            {
                // Binding to port 0 makes the operating system pick a free loopback port. The
                // listener is stopped at once, so the server can bind that port itself.
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncApi.exe");
                // The arguments follow the server's usage: port, quoted data folder, then page
                // size. The quotes keep paths that contain spaces together.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + dataFolder + "\" " + pageSize)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // The server prints its listening line only after its HTTP listener has started.
                // Waiting for that line keeps the tests from sending requests too early.
                process.StandardOutput.ReadLine();
                Url = "http://127.0.0.1:" + port + "/";
            }

            public void Dispose()
            {
                // Kill is only called on a running process. WaitForExit then gives it up to five
                // seconds to go before the handle is disposed.
                if (!process.HasExited)
                {
                    process.Kill();
                }
                process.WaitForExit(5000);
                process.Dispose();
            }
        }
    }
}

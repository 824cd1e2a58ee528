using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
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
        private static readonly Guid JaneId = new Guid("2b7e4c10-8f2a-4d61-b0c4-5e6f7a8b9c02");

        [Fact]
        public void StartProcessSyncsCustomerTransactionsAndTotalsIntoAct()
        {
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            string today = DateTime.Today.ToString("yyyy-MM-dd") + "T00:00:00";
            string tomorrow = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "T00:00:00";
            string modified = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            Write(data, "customers.json", "[{\"ListId\":\"C1\",\"Name\":\"Acme\",\"EditSequence\":\"1\",\"CompanyName\":\"Acme Inc\",\"Contact\":\"Jane Doe\"," +
                "\"Terms\":\"Net 30\",\"SalesRep\":\"RK\",\"PriceLevel\":\"Gold\",\"AccountNumber\":\"A-100\",\"CustomerType\":\"Retail\",\"CreditLimit\":5000}]");
            Write(data, Path.Combine("transactions", "invoices.json"), "[" +
                "{\"ListId\":\"INV1\",\"CustomerId\":\"C1\",\"RefNumber\":\"1001\",\"Date\":\"" + today + "\",\"DueDate\":\"" + today + "\",\"TimeModified\":\"" + modified + "\"," +
                "\"Amount\":108,\"Subtotal\":100,\"SalesTax\":8,\"BalanceRemaining\":40,\"Items\":[{\"ListId\":\"IT1\",\"FullName\":\"Widget\",\"Description\":\"Blue widget\",\"Quantity\":2,\"Price\":50,\"Amount\":100,\"RowId\":\"L1\"}]}," +
                "{\"ListId\":\"INV2\",\"CustomerId\":\"C1\",\"RefNumber\":\"1002\",\"Date\":\"" + today + "\",\"DueDate\":\"" + today + "\",\"TimeModified\":\"" + modified + "\"," +
                "\"Amount\":54,\"Subtotal\":50,\"SalesTax\":4,\"BalanceRemaining\":0,\"Items\":[]}," +
                "{\"ListId\":\"INV9\",\"CustomerId\":\"C2\",\"Date\":\"" + today + "\",\"DueDate\":\"" + today + "\",\"Amount\":999,\"Subtotal\":999,\"Items\":[]}]");
            Write(data, Path.Combine("transactions", "payments.json"),
                "[{\"ListId\":\"PAY1\",\"CustomerId\":\"C1\",\"Date\":\"" + tomorrow + "\",\"DueDate\":\"" + tomorrow + "\",\"TimeModified\":\"" + modified + "\",\"Amount\":60,\"BalanceRemaining\":0,\"Items\":[]}]");

            using (SyncApiProcess api = new SyncApiProcess(data, 1))
            {
                ActFramework fwk = LogOn(db);
                ActHelper.Instance.Initialize(fwk, new ConfigItem { Url = api.Url });
                ActHelper.Instance.StartProcess(CustomerType.Customer, "C1", 30, SyncErrorHandling.Break);
            }

            ActFramework check = LogOn(db);
            Contact jane = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            CustomSubEntityManager<CustomSubEntity> sales = Table(check, "CstmQuickBooksSalesData");
            CustomEntityList<CustomSubEntity> rows = sales.GetCustomSubEntities(jane, null);
            Assert.Equal(new[] { "INV1", "INV2", "PAY1" }, rows.Select(r => (string)r.Fields["QB_s_InvoiceID", FieldNameType.Display]).OrderBy(s => s).ToArray());
            CustomSubEntity inv1 = rows.Single(r => (string)r.Fields["QB_s_InvoiceID", FieldNameType.Display] == "INV1");
            Assert.Equal("Invoice", inv1.Fields["QB_s_Type", FieldNameType.Display]);
            Assert.Equal(40m, inv1.Fields["QB_s_BalanceRemaining", FieldNameType.Display]);
            Assert.Equal("Payment", rows.Single(r => (string)r.Fields["QB_s_InvoiceID", FieldNameType.Display] == "PAY1").Fields["QB_s_Type", FieldNameType.Display]);

            CustomSubEntity item = Table(check, "CstmQuickBooksSalesItems").GetCustomSubEntities(jane, null).Single();
            Assert.Equal(inv1.ID.ToString(), item.Fields["x_3b370252_5451_42e7_a529_3b650ada29cf", FieldNameType.Display]);
            Assert.Equal("Widget", item.Fields["QB_d_ItemName", FieldNameType.Display]);
            Assert.Equal(2m, item.Fields["QB_d_Qty", FieldNameType.Display]);

            // Totals count invoices without tax (the net totals), payments only as the last payment
            // (the contact was synced before: its last payment date is set in the file).
            string month = DateTime.Today.ToString("MMM", CultureInfo.InvariantCulture);
            Assert.Equal(150m, Field(check, jane, "QuickBooks Total Sales"));
            Assert.Equal(150m, Field(check, jane, "QuickBooks Total This Year " + month));
            Assert.Equal(40m, Field(check, jane, "QuickBooks Total Balance"));
            Assert.Equal(60m, Field(check, jane, "QuickBooks Last Payment Amount"));
            Assert.Equal(150m, Field(check, jane, "Sales Last 7 days"));
            Assert.Equal(75m, Field(check, jane, "QuickBooks Avg. Sale Amt."));
            // The customer's own fields.
            Assert.Equal("A-100", Field(check, jane, "QuickBooks Account"));
            Assert.Equal("Acme Inc", Field(check, jane, "QuickBooks Billing Contact"));
            Assert.Equal("RK", Field(check, jane, "QuickBooks Rep"));
            Assert.Equal("Gold", Field(check, jane, "QuickBooks Price Level"));
        }

        [Fact]
        public void StartProcessSyncsAVendorsBillsIntoAct()
        {
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            string today = DateTime.Today.ToString("yyyy-MM-dd") + "T00:00:00";
            Write(data, "vendors.json", "[{\"ListId\":\"C1\",\"Name\":\"Parts Co\",\"EditSequence\":\"1\",\"AccountNumber\":\"V-9\",\"SalesRep\":\"PB\"}]");
            Write(data, Path.Combine("transactions", "bills.json"),
                "[{\"ListId\":\"BILL1\",\"CustomerId\":\"C1\",\"Date\":\"" + today + "\",\"DueDate\":\"" + today + "\",\"Amount\":70,\"BalanceRemaining\":70,\"Items\":[]," +
                "\"ExpenseItems\":[{\"Id\":\"E1\",\"AccountName\":\"Freight\",\"Amount\":70,\"Memo\":\"Shipping\"}]}]");

            using (SyncApiProcess api = new SyncApiProcess(data, 50))
            {
                ActHelper.Instance.Initialize(LogOn(db), new ConfigItem { Url = api.Url });
                ActHelper.Instance.StartProcess(CustomerType.Vendor, "C1", 30, SyncErrorHandling.Break);
            }

            ActFramework check = LogOn(db);
            Contact jane = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            CustomSubEntity bill = Table(check, "CstmQuickBooksSalesData").GetCustomSubEntities(jane, null).Single();
            Assert.Equal("Bill", bill.Fields["QB_s_Type", FieldNameType.Display]);
            Assert.Equal("Freight", Table(check, "CstmQuickBooksSalesItems").GetCustomSubEntities(jane, null).Single().Fields["QB_d_ExpenseAccount", FieldNameType.Display]);
            Assert.Equal("V-9", Field(check, jane, "QuickBooks Account"));
        }

        [Fact]
        public void ResyncReplacesTheLinesOfAChangedTransaction()
        {
            string folder = NewFolder();
            string db = CopyDatabase(folder);
            string data = Path.Combine(folder, "syncapi");
            string today = DateTime.Today.ToString("yyyy-MM-dd") + "T00:00:00";
            Write(data, "customers.json", "[{\"ListId\":\"C1\",\"Name\":\"Acme\",\"EditSequence\":\"1\"}]");
            string invoice = "[{\"ListId\":\"INV1\",\"CustomerId\":\"C1\",\"Date\":\"" + today + "\",\"DueDate\":\"" + today + "\",\"TimeModified\":\"MODIFIED\",\"Amount\":AMOUNT,\"Subtotal\":AMOUNT,\"BalanceRemaining\":AMOUNT,\"Items\":[ITEMS]}]";
            string widget = "{\"ListId\":\"IT1\",\"FullName\":\"Widget\",\"Quantity\":1,\"Price\":10,\"Amount\":10}";
            string gadget = "{\"ListId\":\"IT2\",\"FullName\":\"Gadget\",\"Quantity\":3,\"Price\":10,\"Amount\":30}";
            Write(data, Path.Combine("transactions", "invoices.json"), invoice.Replace("MODIFIED", today).Replace("AMOUNT", "10").Replace("ITEMS", widget));

            using (SyncApiProcess api = new SyncApiProcess(data, 50))
            {
                ActHelper.Instance.Initialize(LogOn(db), new ConfigItem { Url = api.Url });
                ActHelper.Instance.StartProcess(CustomerType.Customer, "C1", 30, SyncErrorHandling.Break);
                // QuickBooks changes the invoice the next day: one line becomes two.
                Write(data, Path.Combine("transactions", "invoices.json"),
                    invoice.Replace("MODIFIED", DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") + "T00:00:00").Replace("AMOUNT", "40").Replace("ITEMS", widget + "," + gadget));
                ActHelper.Instance.StartProcess(CustomerType.Customer, "C1", 30, SyncErrorHandling.Break);
            }

            ActFramework check = LogOn(db);
            Contact jane = check.Contacts.GetContactsByID(null, new[] { JaneId })[0];
            CustomSubEntity row = Table(check, "CstmQuickBooksSalesData").GetCustomSubEntities(jane, null).Single();
            Assert.Equal(40m, row.Fields["QB_s_Amount", FieldNameType.Display]);
            Assert.Equal(new[] { "Gadget", "Widget" }, Table(check, "CstmQuickBooksSalesItems").GetCustomSubEntities(jane, null)
                .Select(i => (string)i.Fields["QB_d_ItemName", FieldNameType.Display]).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void LaunchChecksFollowTheUserRole()
        {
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
            Assert.Null(manager.Read());

            MetadataConfigItem config = new MetadataConfigItem();
            config.Terms.Add(new QBTerm { ListId = "T1", Name = "Net 30" });
            config.SalesRep.Add(new SalesRep { ListId = "R1", Name = "Rita Kay", Initial = "RK" });
            Assert.True(manager.SaveConfig(config));
            Assert.True(File.Exists(manager.sConfigPath));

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

            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DorleTro\\Logs";
            DateTime now = DateTime.Now;
            string text = File.ReadAllText(logFolder + "/ApiManager_" + now.Month + "-" + now.Day + "-" + now.Year + ".log");
            Assert.Contains("[ERROR]\tfailed " + marker, text);
            Assert.Contains("[DEBUG]\tstep " + marker, text);
            Assert.Contains("two" + Environment.NewLine + "lines " + marker, text);
            Assert.DoesNotContain("\r\r\n", text);
        }

        private static ActFramework LogOn(string db)
        {
            ActFramework fwk = new ActFramework();
            fwk.LogOn(db, "Admin", "secret");
            return fwk;
        }

        private static CustomSubEntityManager<CustomSubEntity> Table(ActFramework fwk, string name)
        {
            return fwk.CustomEntities.GetSubEntityManager<CustomSubEntity>(fwk.CustomEntities.GetEntityDescriptor(name));
        }

        private static object Field(ActFramework fwk, Contact contact, string displayName)
        {
            return fwk.Contacts.GetContactFieldDescriptors().Single(f => f.DisplayName == displayName).GetValue(contact);
        }

        private static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "apimanager-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string CopyDatabase(string folder)
        {
            string source = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(source, "data", "004")))
            {
                source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
            }
            string db = Path.Combine(folder, "QBSync.xml");
            File.Copy(Path.Combine(source, "data", "004", "ActDatabase.xml"), db);
            return db;
        }

        private static void Write(string folder, string file, string json)
        {
            string path = Path.Combine(folder, file);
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
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SyncApi.exe");
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port + " \"" + dataFolder + "\" " + pageSize)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                process.StandardOutput.ReadLine();
                Url = "http://127.0.0.1:" + port + "/";
            }

            public void Dispose()
            {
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

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Act.Framework;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using Act.Framework.Opportunities;
using Keystroke.InteropQBFC8;
using Microsoft.Win32;
using QTransactionSync.Service;
using Xunit;

namespace Enterprise.Tests
{
    // The QuickBooks sync service (007) run from just behind its start: a sync profile written under
    // the settings key as 006 writes it, then the per-profile steps of SyncCompanyFiles (load the
    // profile, log on to Act!, resolve the fields, ProcessQuickBooksSync, log off) on an Act! database
    // file and a QuickBooks company file made from tests/data/007.
    public class SyncServiceTests : IDisposable
    {
        private const string SettingsKey = @"Software\BelneRel\QB Transaction Sync";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "qtsync-" + Guid.NewGuid().ToString("N"));
        private readonly string profile;
        private readonly string databasePath;
        private readonly string companyPath;

        public SyncServiceTests()
        {
            Directory.CreateDirectory(dir);
            profile = "Sales-" + Guid.NewGuid().ToString("N") + ".pad";
            databasePath = Path.Combine(dir, profile);
            companyPath = Path.Combine(dir, "Company.qbw");
            File.Copy(Path.Combine(DataFolder(), "Sales.pad"), databasePath);
            DateTime now = DateTime.Now;
            string company = System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(Path.Combine(DataFolder(), "Company.qbw")), @"\{([td])-(\d+)\}",
                m => now.AddDays(-int.Parse(m.Groups[2].Value)).ToString(m.Groups[1].Value == "t" ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture));
            File.WriteAllText(companyPath, company);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey + @"\" + profile, false);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        internal static string DataFolder()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (folder != null && !Directory.Exists(Path.Combine(folder, "data", "007")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            return Path.Combine(folder, "data", "007");
        }

        /// <summary>The profile 006 writes (database path, user, password, company file) plus the
        /// service's own options.</summary>
        private void WriteProfile(string password, params string[] options)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey + @"\" + profile))
            {
                key.SetValue("pPathSync", databasePath);
                key.SetValue("pUser", "Chris");
                key.SetValue("pPassword", password);
                key.SetValue("pPathQb", companyPath);
                foreach (string option in options)
                {
                    key.SetValue(option, "True");
                }
                // Written out now: Mono's registry otherwise saves a changed key a few seconds
                // later, which would bring the key back after Dispose deleted it.
                key.Flush();
            }
        }

        private static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = typeof(Service1).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return method.Invoke(method.IsStatic ? null : target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static object Field(object target, string name)
        {
            FieldInfo field = typeof(Service1).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return field.GetValue(field.IsStatic ? null : target);
        }

        /// <summary>The body of SyncCompanyFiles' loop for this one profile.</summary>
        private Service1 RunProfile(params string[] options)
        {
            WriteProfile("secret", options);
            var service = new Service1();
            var framework = (ActFramework)Field(service, "actFramework");
            Call(service, "LoadRegistrySettings", profile);
            Call(service, "LogOnToAct", framework, databasePath, "Chris", "secret");
            try
            {
                Assert.True((bool)Call(service, "SyncDescriptors"));
                var session = new QBSessionManagerClass();
                Call(service, "ProcessQuickBooksSync", session);
                session.EndSession();
                session.CloseConnection();
            }
            finally
            {
                Call(service, "LogOffAct", framework);
            }
            return service;
        }

        private ActFramework Reopen()
        {
            var framework = new ActFramework();
            framework.LogOn(databasePath, "Chris", "secret");
            return framework;
        }

        private static Contact ContactNamed(ActFramework framework, string fullName)
        {
            return framework.Contacts.GetContacts((Act.Shared.Collections.SortCriteria[])null).Single(c => c.FullName == fullName);
        }

        private static object Value(ActFramework framework, Contact contact, string field)
        {
            return framework.Contacts.GetContactFieldDescriptors().Single(f => f.DisplayName == field).GetValue(contact);
        }

        private static object Value(ActFramework framework, Company company, string field)
        {
            return framework.Companies.GetCompanyFieldDescriptors().Single(f => f.DisplayName == field).GetValue(company);
        }

        private static Company CompanyOf(ActFramework framework, Contact contact)
        {
            return framework.Companies.GetCompaniesByID(null, new[] { contact.CompanyID })[0];
        }

        [Fact]
        public void CustomersUpdateTheirLinkedContactsAndCompanies()
        {
            RunProfile("Contact");

            ActFramework act = Reopen();
            Contact ann = ContactNamed(act, "Ann Acme");
            Assert.Equal(1250.50m, Value(act, ann, "Balance"));
            Assert.Equal(5000m, Value(act, ann, "Credit Limit"));
            Assert.Equal("Net 30", Value(act, ann, "Terms"));
            Assert.Equal("JD", Value(act, ann, "Sales Rep"));
            Assert.Equal("West", Value(act, ann, "Region"));
            Assert.Equal("Customer", Value(act, ann, "QB Record Type"));
            Company acme = CompanyOf(act, ann);
            Assert.Equal(1250.50m, Value(act, acme, "Balance"));
            Assert.Equal("Net 30", Value(act, acme, "Terms"));
            Assert.Contains("1 Dock Road", (string)Value(act, acme, "QB Ship Address"));
            // The other contact of the company is linked to the customer by its ListID.
            Assert.Equal("80000001-1", Value(act, ContactNamed(act, "Bob Acme"), "Account"));
            // No contact is made for a customer nobody is linked to.
            Assert.DoesNotContain(act.Contacts.GetContacts((Act.Shared.Collections.SortCriteria[])null), c => c.FullName == "Bea Beta");
        }

        [Fact]
        public void VendorsUpdateTheirLinkedContactsAndCompanies()
        {
            RunProfile("Contact");

            ActFramework act = Reopen();
            Contact sam = ContactNamed(act, "Sam Supply");
            Assert.Equal("Supply Co", Value(act, sam, "QuickBooks Full Name"));
            Assert.Equal("Vendor", Value(act, sam, "QB Record Type"));
            Company supply = CompanyOf(act, sam);
            Assert.Equal(300m, Value(act, supply, "QB Vendor Balance"));
            Assert.Equal("Supply Co", Value(act, supply, "QuickBooks Full Name"));
        }

        [Fact]
        public void ATransactionLinksItsContactsToTheQuickBooksCustomer()
        {
            // Only the invoices run: the contact found by the customer's ListID, not yet linked,
            // gets the QuickBooks record type and name, and so does its company.
            RunProfile("Invoice");

            ActFramework act = Reopen();
            Contact ann = ContactNamed(act, "Ann Acme");
            Assert.Equal("Customer", Value(act, ann, "QB Record Type"));
            Assert.Equal("Acme Corp", Value(act, ann, "QuickBooks Full Name"));
            Assert.Equal("Customer", Value(act, CompanyOf(act, ann), "QB Record Type"));
        }

        [Fact]
        public void ItemsReplaceTheActProducts()
        {
            RunProfile("SyncItems", "SyncWDesc");

            ProductList products = Reopen().Products.GetProducts(null);
            Assert.Equal(new[] { "Blue widget - Widget", "Consulting hour - Consulting" }, products.Select(p => p.Name).OrderBy(n => n).ToArray());
            Product widget = products.Single(p => p.ItemNumber == "Widget");
            Assert.Equal(25m, widget.Price);
            Assert.Equal(10m, widget.Cost);
        }

        [Fact]
        public void NewActiveCustomersBecomeContactsWhenCreateFromQBIsSet()
        {
            RunProfile("CreateFromQB");

            ActFramework act = Reopen();
            Contact bea = ContactNamed(act, "Bea Beta");
            Assert.Equal("80000002-1", Value(act, bea, "Account"));
            Assert.Equal("Beta LLC", bea.Company);
            // Linked customers and inactive ones get no new contact.
            Assert.Single(act.Contacts.GetContacts((Act.Shared.Collections.SortCriteria[])null), c => c.FullName == "Ann Acme");
            Assert.DoesNotContain(act.Contacts.GetContacts((Act.Shared.Collections.SortCriteria[])null), c => c.FullName == "Gil Gone");
        }

        [Fact]
        public void ReportMailGoesToTheSmtpServerOfTheSettings()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            string received = null;
            var receiver = new Thread(() => received = ReceiveOneMail(listener)) { IsBackground = true };
            receiver.Start();
            string[] names = { "Email", "Notify", "ServerName", "Port", "From", "To" };
            try
            {
                // Written under the key name the service reads (with its trailing backslash): Mono's
                // registry keeps one cached key per name within a process.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey + @"\"))
                {
                    key.SetValue("Email", "True");
                    key.SetValue("Auth", "False");
                    key.SetValue("Notify", "True");
                    key.SetValue("ServerName", "127.0.0.1");
                    key.SetValue("Port", port.ToString(CultureInfo.InvariantCulture));
                    key.SetValue("From", "sync@example.test");
                    key.SetValue("To", "office@example.test");
                    key.Flush();
                }
                var service = new Service1();
                Call(service, "SendNotificationEmail");

                Assert.True(receiver.Join(TimeSpan.FromSeconds(30)), "no mail arrived");
                Assert.Contains("Subject: QuickBooks Transaction Sync report", received);
                Assert.Contains("RCPT TO:<office@example.test>", received);
            }
            finally
            {
                listener.Stop();
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey + @"\", true))
                {
                    foreach (string name in names.Concat(new[] { "Auth" }))
                    {
                        key.DeleteValue(name, false);
                    }
                }
            }
        }

        [Fact]
        public void AProfileWhoseActLogonFailsIsReportedAsFailed()
        {
            const string failure = "Profile sync failed: Invalid user name or password.";
            WriteProfile("wrong");
            var service = new Service1();
            int failuresBefore = (int)Field(service, "batchOffset");
            int loggedBefore = CountInLogs(failure);

            Call(service, "SyncCompanyFiles");

            // The failure is counted for the report mail and logged; the EndSession of the session
            // never begun then ends the pass (the code's own handling).
            Assert.True((int)Field(service, "batchOffset") > failuresBefore);
            Assert.True(CountInLogs(failure) > loggedBefore);
        }

        private static int CountInLogs(string text)
        {
            string logFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\BelneRel\QB Transaction Sync";
            return !Directory.Exists(logFolder) ? 0 : Directory.GetFiles(logFolder)
                .Sum(f => System.Text.RegularExpressions.Regex.Matches(File.ReadAllText(f), System.Text.RegularExpressions.Regex.Escape(text)).Count);
        }

        // Each transaction family of the company file has two transactions modified inside the
        // day window and one modified 60 days ago; the Check option also brings the vendor credits.
        [Theory]
        [InlineData("Invoice", "Ann Acme", "101,202", true)]
        [InlineData("CreditMemo", "Ann Acme", "-104,-205", true)]
        [InlineData("Estimate", "Ann Acme", "107,208", true)]
        [InlineData("SalesReceipt", "Ann Acme", "110,211", true)]
        [InlineData("Payment", "Ann Acme", "113,214", false)]
        [InlineData("SalesOrder", "Ann Acme", "116,217", true)]
        [InlineData("Check", "Sam Supply", "119,220,128,229", false)]
        [InlineData("Bill", "Sam Supply", "122,223", false)]
        [InlineData("CreditCard", "Sam Supply", "125,226", false)]
        [InlineData("PO", "Sam Supply", "131,232", true)]
        public void TransactionsInTheWindowBecomeRowsOfTheActTable(string option, string contact, string amounts, bool withLines)
        {
            RunProfile(option);

            ActFramework act = Reopen();
            Assert.Equal(amounts.Split(',').OrderBy(a => a), Rows(act, contact, "Total").OrderBy(a => a));
            Assert.All(Rows(act, contact, "Invoice ID"), id => Assert.False(id.EndsWith("3"), id + " is outside the window"));
            if (withLines)
            {
                Assert.All(Rows(act, contact, "Description"), lines => Assert.StartsWith("Blue widget", lines));
            }
        }

        [Fact]
        public void ASecondRunUpdatesOnlyTheModifiedTransaction()
        {
            RunProfile("Invoice");
            ActFramework act = Reopen();
            var rows = TransactionRows(act, "Ann Acme");
            Act.Framework.CustomEntities.CustomSubEntity second = rows.Single(r => (string)r.Fields["Invoice ID", false] == "1002-INV2");
            second.Fields["Memo", false] = "noted in Act!";
            second.Update();
            act.LogOff();
            // QuickBooks: the first invoice is paid and so modified now.
            string company = File.ReadAllText(companyPath);
            int at = company.IndexOf("<TxnID>1001-INV1</TxnID>", StringComparison.Ordinal);
            int end = company.IndexOf("</InvoiceRet>", at, StringComparison.Ordinal);
            string invoice = company.Substring(at, end - at);
            string paid = System.Text.RegularExpressions.Regex.Replace(invoice, "<TimeModified>[^<]*</TimeModified>", "<TimeModified>" + DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "</TimeModified>");
            paid = paid.Replace("<BalanceRemaining>101.00</BalanceRemaining>", "<BalanceRemaining>0.00</BalanceRemaining>");
            File.WriteAllText(companyPath, company.Replace(invoice, paid));

            RunProfile("Invoice");

            act = Reopen();
            rows = TransactionRows(act, "Ann Acme");
            Assert.Equal(2, rows.Count);
            Assert.Equal(0m, rows.Single(r => (string)r.Fields["Invoice ID", false] == "1001-INV1").Fields["Balance Remaining", false]);
            Assert.Equal("noted in Act!", rows.Single(r => (string)r.Fields["Invoice ID", false] == "1002-INV2").Fields["Memo", false]);
        }

        [Fact]
        public void SalesSummariesOfAContactWithKnownSales()
        {
            RunProfile("Invoice");

            ActFramework act = Reopen();
            Contact ann = ContactNamed(act, "Ann Acme");
            Assert.Equal(303m, Value(act, ann, "Sales Total"));
            Assert.Equal(151.5m, Value(act, ann, "Average Sale"));
            Assert.Equal(303m, Value(act, ann, "Open Invoices"));
            Assert.Equal(DateTime.Today.AddDays(-2), Value(act, ann, "Last Sale Date"));
            Assert.Equal(DateTime.Today.AddDays(-5), Value(act, ann, "First Sale Date"));
            // The two sales lie in this year or the last, so the monthly fields of those years hold them.
            decimal monthly = act.Contacts.GetContactFieldDescriptors()
                .Where(f => f.DisplayName.EndsWith(" This Year") || f.DisplayName.EndsWith(" Year-1"))
                .Where(f => !f.DisplayName.StartsWith("Total"))
                .Sum(f => Convert.ToDecimal(f.GetValue(ann) ?? 0m));
            Assert.Equal(303m, monthly);
            Assert.Equal(303m, Value(act, CompanyOf(act, ann), "Sales Total"));
        }

        private static string[] Rows(ActFramework act, string contactName, string field)
        {
            return TransactionRows(act, contactName).Select(r => Convert.ToString(r.Fields[field, false], CultureInfo.InvariantCulture)).ToArray();
        }

        private static System.Collections.Generic.List<Act.Framework.CustomEntities.CustomSubEntity> TransactionRows(ActFramework act, string contactName)
        {
            var manager = act.CustomEntities.GetSubEntityManager<Act.Framework.CustomEntities.CustomSubEntity>(act.CustomEntities.GetEntityDescriptor("Transaction"));
            return manager.GetCustomSubEntities(ContactNamed(act, contactName), null).ToList();
        }

        /// <summary>A minimal SMTP receiver on loopback: takes one message and returns the dialogue.</summary>
        private static string ReceiveOneMail(TcpListener listener)
        {
            var log = new StringBuilder();
            using (TcpClient client = listener.AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost ESMTP test");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    log.AppendLine(line);
                    string command = line.ToUpperInvariant();
                    if (command.StartsWith("EHLO") || command.StartsWith("HELO"))
                        writer.WriteLine("250 localhost");
                    else if (command.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 end with .");
                        while ((line = reader.ReadLine()) != null && line != ".")
                            log.AppendLine(line);
                        writer.WriteLine("250 queued");
                    }
                    else if (command.StartsWith("QUIT"))
                    {
                        writer.WriteLine("221 bye");
                        break;
                    }
                    else
                        writer.WriteLine("250 ok");
                }
            }
            return log.ToString();
        }
    }
}

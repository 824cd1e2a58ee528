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
using Keystroke.InteropQBFC8;
using Microsoft.Win32;
using LocalizedStrings;
using QTransactionSync.Service;
using Xunit;

namespace Enterprise.Tests
{
    // The QuickBooks sync service (007) run from just behind its start: a sync profile in the registry,
    // then the per-profile steps of SyncCompanyFiles (load the profile, log on to Act!, resolve the
    // fields, ProcessQuickBooksSync, log off) on an Act! database file and a QuickBooks company file made
    // from tests/data/007. The service reads its settings, tables and fields under hidden names, so the
    // input is named by the service's own look-up (StringResourceLookup.GetString).
    public class SyncServiceTests : IDisposable
    {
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
            File.WriteAllText(databasePath, WithDates(File.ReadAllText(Path.Combine(DataFolder(), "Sales.pad"))));
            File.WriteAllText(companyPath, WithDates(File.ReadAllText(Path.Combine(DataFolder(), "Company.qbw"))));
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Name(794) + @"\" + profile, false);
            Registry.CurrentUser.DeleteSubKeyTree(Name(794) + profile, false);
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>{t-N} / {d-N}: the date-time / date N days before the run.</summary>
        private static string WithDates(string text)
        {
            DateTime now = DateTime.Now;
            return System.Text.RegularExpressions.Regex.Replace(text, @"\{([td])-(\d+)\}",
                m => now.AddDays(-int.Parse(m.Groups[2].Value)).ToString(m.Groups[1].Value == "t" ? "yyyy-MM-ddTHH:mm:ss" : "yyyy-MM-dd", CultureInfo.InvariantCulture));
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

        /// <summary>The name the service reads under string id <paramref name="id"/>.</summary>
        private static string Name(int id)
        {
            return StringResourceLookup.GetString(id);
        }

        /// <summary>A profile: the Act! database file, user, password and company file, plus the given
        /// options set to True. SyncCompanyFiles lists the profiles as the subkeys of the settings key
        /// and LoadRegistrySettings reads each under the settings key's name followed by the profile's,
        /// so both keys are written.</summary>
        private void WriteProfile(string password, params int[] options)
        {
            Registry.CurrentUser.CreateSubKey(Name(794) + @"\" + profile).Flush();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Name(794) + profile))
            {
                key.SetValue(Name(26124), databasePath);
                key.SetValue(Name(26144), "Chris");
                key.SetValue(Name(26166), password);
                key.SetValue(Name(26188), companyPath);
                foreach (int option in options)
                {
                    key.SetValue(Name(option), "True");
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
            catch (TargetInvocationException e) when (e.InnerException is InvalidOperationException && e.InnerException.TargetSite.DeclaringType == typeof(System.Diagnostics.Process))
            {
                // Mono reads a listed process's name anew and throws when it ended after the listing
                // (here kernel worker threads come and go); .NET Framework keeps the listed name. A
                // pass sets its counters afresh, so the pass is run again.
                return Call(target, name, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static object Field(object target, string name)
        {
            FieldInfo field = typeof(Service1).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return field.GetValue(field.IsStatic ? null : target);
        }

        /// <summary>The body of SyncCompanyFiles' loop for this one profile.</summary>
        private Service1 RunProfile(params int[] options)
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

        /// <summary>The texts of the custom fields of a contact or company that hold a value.</summary>
        private static string[] Values(ActFramework framework, Contact contact)
        {
            return framework.Contacts.GetContactFieldDescriptors().Where(f => f.IsCustom).Select(f => f.GetValue(contact))
                .Where(v => v != null && Convert.ToString(v) != "").Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray();
        }

        private static string[] Values(ActFramework framework, Company company)
        {
            return framework.Companies.GetCompanyFieldDescriptors().Where(f => f.IsCustom).Select(f => f.GetValue(company))
                .Where(v => v != null && Convert.ToString(v) != "").Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray();
        }

        [Fact]
        public void SalesSummariesOfAContactWithKnownSales()
        {
            // No option set: the pass ends with the sales summaries of the contacts linked to
            // QuickBooks, from their rows of the transaction table (two active invoices of Ann's, and
            // one inactive, which is not counted).
            RunProfile();

            ActFramework act = Reopen();
            Contact ann = ContactNamed(act, "Ann Acme");
            string[] values = Values(act, ann);
            Assert.Contains("303", values);
            Assert.Contains("151.5", values);
            Assert.DoesNotContain(values, v => v.Contains("999") || v.Contains("1302"));
            Assert.Contains(values, v => DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) && d == DateTime.Today.AddDays(-2));
            Assert.Contains(values, v => DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) && d == DateTime.Today.AddDays(-5));
            Assert.Contains("303", Values(act, act.Companies.GetCompaniesByID(null, new[] { ann.CompanyID })[0]));
            // Sam is linked but has no rows: nothing is written to him.
            Assert.Equal(new[] { "80000010-1" }, Values(act, ContactNamed(act, "Sam Supply")));
        }

        [Fact]
        public void MultiLevelCachesAllQuickBooksCustomers()
        {
            Service1 service = RunProfile(26656);

            var customers = (ICustomerRetList)((IResponse)Field(service, "QBCustomerCache")).Detail;
            Assert.Equal(new[] { "80000001-1", "80000003-1" }, Enumerable.Range(0, customers.Count).Select(i => customers.GetAt(i).ListID.GetValue()).ToArray());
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
            // Send mail, authentication mode, notify on success, server, port, from, to: the first
            // and third hold the text the service compares them with.
            int[] names = { 1476, 1490, 1502, 1596, 1518, 1798, 1810 };
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Name(794)))
                {
                    key.SetValue(Name(1476), Name(1530));
                    key.SetValue(Name(1490), "");
                    key.SetValue(Name(1502), Name(1530));
                    key.SetValue(Name(1596), "127.0.0.1");
                    key.SetValue(Name(1518), port.ToString(CultureInfo.InvariantCulture));
                    key.SetValue(Name(1798), "sync@example.test");
                    key.SetValue(Name(1810), "office@example.test");
                    key.Flush();
                }
                var service = new Service1();
                Call(service, "SendNotificationEmail");

                Assert.True(receiver.Join(TimeSpan.FromSeconds(30)), "no mail arrived");
                Assert.Contains("MAIL FROM:<sync@example.test>", received);
                Assert.Contains("RCPT TO:<office@example.test>", received);
            }
            finally
            {
                listener.Stop();
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Name(794), true))
                {
                    foreach (int name in names)
                    {
                        key.DeleteValue(Name(name), false);
                    }
                    key.Flush();
                }
            }
        }

        [Fact]
        public void AProfileWhoseActLogonFailsIsReportedAsFailed()
        {
            string refusal = Assert.ThrowsAny<Exception>(() => new ActFramework().LogOn(databasePath, "Chris", "wrong")).Message;
            WriteProfile("wrong");
            var service = new Service1();
            string log = LogFile();
            int loggedBefore = File.ReadAllText(log).Split(new[] { refusal }, StringSplitOptions.None).Length;

            Call(service, "SyncCompanyFiles");

            // The failure is counted for the report mail and logged with Act!'s refusal; the
            // EndSession of the session never begun then ends the pass (the code's own handling).
            Assert.Equal(1, (int)Field(service, "failedProfileCount"));
            Assert.True(File.ReadAllText(log).Split(new[] { refusal }, StringSplitOptions.None).Length > loggedBefore);
        }

        [Fact]
        public void EachPassReportsOnlyItsOwnFailures()
        {
            WriteProfile("wrong");
            var service = new Service1();

            Call(service, "SyncCompanyFiles");
            Call(service, "SyncCompanyFiles");

            // The second day's report counts the one failed profile of that day.
            Assert.Equal(1, (int)Field(service, "failedProfileCount"));
        }

        [Fact]
        public void AProfileWithoutItsSettingsIsReportedAsFailed()
        {
            // The profile is listed, but the key holding its settings is missing.
            Registry.CurrentUser.CreateSubKey(Name(794) + @"\" + profile).Flush();
            var service = new Service1();

            Call(service, "SyncCompanyFiles");

            Assert.Equal(1, (int)Field(service, "failedProfileCount"));
        }

        [Fact]
        public void AProfileWhoseDatabaseLacksTheTransactionTableIsReportedAsFailed()
        {
            // The Act! database holds no table under the name the service looks for.
            File.WriteAllText(databasePath, File.ReadAllText(databasePath).Replace("display=\"" + Name(22838) + "\"", "display=\"Other\""));
            WriteProfile("secret");
            var service = new Service1();

            Call(service, "SyncCompanyFiles");

            Assert.Equal(1, (int)Field(service, "failedProfileCount"));
        }

        /// <summary>The day's log file the Logger writes to.</summary>
        internal static string LogFile()
        {
            return (string)typeof(QBImportTable.Classes.Logger).GetField("logFilePath", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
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

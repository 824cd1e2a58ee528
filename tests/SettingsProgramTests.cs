/*
 * Tests of the UpdateDatabase settings screen that call its private click handlers through
 * reflection instead of clicking. The constructor makes a temp folder holding an XML database file
 * with one administrator user and a company file with one customer. Dispose deletes the registry
 * profile named after the database file, along with the folder. Control reads the screen's private
 * fields by name, and FillLogon fills in the database path, user and password. Click runs a
 * handler while a timer collects and closes the message boxes it opens, so a test can check each
 * box's text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QBBatchTransactionConfig;
using Xunit;

namespace Enterprise.Tests
{
    // 006 settings program: the jobs of UpdateDatabase, run through the screen's own handlers on an
    // Act! database file and a QuickBooks company file made here (the stand-ins' formats).
    public class SettingsProgramTests : IDisposable
    {
        /// <summary>
        /// A profile is this key plus the database file's name; the trailing backslash lets the
        /// name be appended directly.
        /// </summary>
        private const string SettingsKey = @"Software\BelneRel\QB Transaction Sync\";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
        private readonly string databaseName;
        private readonly string databasePath;
        private readonly string companyPath;

        public SettingsProgramTests()
        {
            Directory.CreateDirectory(dir);
            // The GUID makes the profile subkey unique to this test instance, so Dispose deletes
            // only its own.
            databaseName = "Sales-" + Guid.NewGuid().ToString("N") + ".pad";
            databasePath = Path.Combine(dir, databaseName);
            File.WriteAllText(databasePath,
                "<ActDatabase name=\"Sales\"><Users><User name=\"Chris\" password=\"secret\" role=\"Administrator\"/></Users></ActDatabase>");
            companyPath = Path.Combine(dir, "Sales.qbw");
            File.WriteAllText(companyPath,
                "<QBCompany name=\"Sales Co\"><CustomerRet><ListID>80000001-1</ListID><Name>Jane Doe</Name></CustomerRet></QBCompany>");
        }

        public void Dispose()
        {
            // With false, no exception is raised when the key is absent, as after the
            // refused-password test, which saves nothing.
            Registry.CurrentUser.DeleteSubKeyTree(SettingsKey + databaseName, false);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavedSettingsLoadBackWhenTheScreenOpensForTheDatabase()
        {
            // A screen opened with an empty name starts blank; a save with the right password must
            // show no message box at all.
            using (var form = new UpdateDatabase(""))
            {
                FillLogon(form, "secret");
                Control<TextBox>(form, "QbCertPath").Text = companyPath;
                Control<TextBox>(form, "MemoBatch").Text = "MB-7";
                Control<CheckBox>(form, "EnableSync").Checked = false;
                Control<TextBox>(form, "EmailServer").Text = "smtp.example.test";

                Assert.Empty(Click(form, "SaveSettings_Click"));
            }

            // The profile is the key of the database file's name, its values the program's own names.
            using (RegistryKey profile = Registry.CurrentUser.OpenSubKey(SettingsKey + databaseName))
            {
                Assert.Equal(databasePath, profile.GetValue("pPathSync"));
                Assert.Equal(companyPath, profile.GetValue("pPathQb"));
                Assert.Equal("MB-7", profile.GetValue("pMemoBatch"));
                // The checkbox state is stored as its text form, "False", not as a number.
                Assert.Equal("False", profile.GetValue("pEnable"));
            }

            // Opened with the database file's name, the screen is expected to show every saved
            // value after Show, including user and password.
            using (var form = new UpdateDatabase(databaseName))
            {
                form.Show();
                Assert.Equal(databasePath, Control<TextBox>(form, "SyncPath").Text);
                Assert.Equal("Chris", Control<TextBox>(form, "User").Text);
                Assert.Equal("secret", Control<TextBox>(form, "Password").Text);
                Assert.Equal(companyPath, Control<TextBox>(form, "QbCertPath").Text);
                Assert.Equal("MB-7", Control<TextBox>(form, "MemoBatch").Text);
                Assert.False(Control<CheckBox>(form, "EnableSync").Checked);
                Assert.Equal("smtp.example.test", Control<TextBox>(form, "EmailServer").Text);
            }
        }

        [Fact]
        public void WrongPasswordIsRefusedAndSavesNothing()
        {
            using (var form = new UpdateDatabase(""))
            {
                FillLogon(form, "wrong");

                // With a wrong password, exactly one box is shown, and no profile key is created.
                Assert.Single(Click(form, "SaveSettings_Click"));
                Assert.Null(Registry.CurrentUser.OpenSubKey(SettingsKey + databaseName));
            }
        }

        [Fact]
        public void ConnectionTestReportsSuccessOrTheMissingCompanyFile()
        {
            using (var form = new UpdateDatabase(""))
            {
                Control<TextBox>(form, "QbCertPath").Text = companyPath;
                // Only the last box text is checked: a success line for an existing file, or an
                // error containing the missing path.
                Assert.Equal("SUCCESS : CONNECTION TO QUICKBOOK", Click(form, "RefreshController_Click").Last());

                string missing = Path.Combine(dir, "Missing.qbw");
                Control<TextBox>(form, "QbCertPath").Text = missing;
                string report = Click(form, "RefreshController_Click").Last();
                Assert.StartsWith("ERROR : ", report);
                Assert.Contains(missing, report);
            }
        }

        private void FillLogon(UpdateDatabase form, string password)
        {
            Control<TextBox>(form, "SyncPath").Text = databasePath;
            Control<TextBox>(form, "User").Text = "Chris";
            Control<TextBox>(form, "Password").Text = password;
        }

        private static T Control<T>(Form form, string name) where T : Control
        {
            // A wrong name gives a null FieldInfo and a NullReferenceException; a field of another
            // type gives an InvalidCastException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs a click handler of the screen and returns the texts of the message boxes it showed (each closed by a timer).</summary>
        private static List<string> Click(Form form, string handler)
        {
            var shown = new List<string>();
            var seen = new HashSet<Form>();
            // This is the Windows Forms timer, so its ticks run on the UI thread while a modal
            // message box pumps messages; the handler runs synchronously, and the timer is
            // disposed once it returns.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // The list is copied first because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // seen records each box once, so a box still open at the next tick is not
                        // read twice; its text comes from the private msgbox_text field.
                        if (seen.Add(box))
                        {
                            shown.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                            box.Close();
                        }
                    }
                };
                timer.Start();
                // Handler exceptions arrive wrapped in a TargetInvocationException.
                form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { form, EventArgs.Empty });
            }
            return shown;
        }
    }
}

/*
 * Drives the quoting plug-in end to end inside an Act! application window and checks what each
 * quoting job leaves behind. Each test builds a Quoting fixture, which copies the test database,
 * writes a known quoting settings file, logs on and shows the opportunity. The test then calls Run
 * with one step per form type, and a 50 ms timer hands each newly visible form of those types to
 * its step while the Quote command's click is in progress. Results are read back from private form
 * fields, the settings JSON, the PDF text that Pdf extracts, the received mail, or the database
 * through a fresh log-on. Dispose restores the settings file, and tests in one xUnit collection do
 * not run in parallel, so they never write that shared file at the same time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.UI;
using CalviVex.Mail;
using CalviVex.Shared.Config;
using CYLERIA.PlugIn;
using CYLERIA.UI.Forms.Quoting;
using CYLERIA.Utils.Quoting;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The quoting add-in (008) from its start: QuotingPlugin loaded into an Act! window, logged on to a
    /// database file made for it (tests/data/008: an opportunity with a contact and two products), the
    /// opportunity shown and the plug-in's "Quote" command clicked in the window's tool strip. Each job
    /// is then run through the real forms, and what it wrote is read back.
    /// </summary>
    [Collection("QSales settings")]
    public class QuotingTests
    {
        /// <summary>
        /// The opportunity in tests/data/008 that the fixture shows before each run, and that saved
        /// fields and histories are read back from.
        /// </summary>
        private static readonly Guid OpportunityId = new Guid("7a1d2c3b-4e5f-4a6b-8c7d-9e0f1a2b3c10");
        /// <summary>
        /// Used both in the user's SMTP settings and for the receiver, so the plug-in's login
        /// matches what the receiver was created with.
        /// </summary>
        private const string User = "ada@sales.example";
        private const string Password = "s3cret";

        [Fact]
        public void OpeningAQuoteShowsTheOpportunityAndDrawsTheNextNumber()
        {
            using (Quoting q = new Quoting())
            {
                // Filled inside the step, which runs on the UI thread during Run; the asserts read
                // them only after Run returns.
                string[] contacts = null, templates = null, products = null;
                string number = null;
                DateTime expiry = DateTime.MinValue;
                q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        contacts = PlugInTests.Private<ComboBoxEdit>(f, "contactComboBox").Properties.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                        templates = PlugInTests.Private<ComboBoxEdit>(f, "optionsComboBox").Properties.Items.Cast<object>().Select(o => o.ToString()).ToArray();
                        // Each row is built from its Name, ID and "Edit.." columns, so "Glass
                        // Panel x4 = 50.00" pairs ID 4 with an Edit.. value of 50.00.
                        products = PlugInTests.Private<DataTable>(f, "quoteTable").Rows.Cast<DataRow>().Select(r => r["Name"] + " x" + r["ID"] + " = " + r["Edit.."]).ToArray();
                        number = PlugInTests.Private<TextEdit>(f, "fileNameEdit").Text;
                        expiry = PlugInTests.Private<DateEdit>(f, "expiryDateEdit").DateTime;
                        f.Close();
                    },
                });

                Assert.Equal(new[] { "Jane Doe" }, contacts);
                Assert.Equal(new[] { "Standard", "Rush" }, templates);
                Assert.Equal(new[] { "Glass Panel x4 = 50.00", "Installation x2 = 150" }, products);
                // The fixture stores 41, so the next number is 42. It is left-padded to MinDigits
                // 4 as 0042 and wrapped in Prefix "Q-" and Suffix "-A".
                Assert.Equal("Q-0042-A", number);
                // The expiry defaults to 30 days from today, and only the date part is compared.
                Assert.Equal(DateTime.Today.AddDays(30), expiry.Date);
                // The number drawn is the settings' new sequence.
                Assert.Equal("42", (string)q.Settings()["QuoteNumber"]);
            }
        }

        [Fact]
        public void AnEmptyStoredSequenceDrawsTheFirstNumber()
        {
            using (Quoting q = new Quoting())
            {
                // Overwrites the sequence after the fixture saved its own settings and before Run
                // opens the form that reads it.
                QuotingConfigManager config = new QuotingConfigManager();
                QuotingSettingsObject settings = config.LoadConfig();
                settings.QuoteNumber = "";
                config.SaveConfig(settings);

                string number = null;
                List<string> messages = q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        number = PlugInTests.Private<TextEdit>(f, "fileNameEdit").Text;
                        f.Close();
                    },
                });

                // An empty sequence is not reported as an error: it draws 1, giving Q-0001-A, and
                // 1 is stored back.
                Assert.Empty(messages);
                Assert.Equal("Q-0001-A", number);
                Assert.Equal("1", (string)q.Settings()["QuoteNumber"]);
            }
        }

        [Fact]
        public void PreviewWritesTheQuotePdfFromTheTemplate()
        {
            using (Quoting q = new Quoting())
            {
                string folder = null;
                List<string> messages = q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        // Preview writes the PDF into the form's folderPath, which is read after
                        // the click returns.
                        PlugInTests.Private<SimpleButton>(f, "printButton").PerformClick();
                        folder = PlugInTests.Private<string>(f, "folderPath");
                        f.Close();
                    },
                });

                // The PDF is written, then handed to the system to open: Mono opens no document
                // with a viewer (Process.Start on a file that is not a program fails), and the
                // code says so.
                Assert.StartsWith("Quote generation failed. \nSystem.ComponentModel.Win32Exception", Assert.Single(messages));
                // Exactly one Output-*.pdf must be in that folder, or Single throws.
                string pdf = Pdf(Directory.GetFiles(folder, "Output-*.pdf").Single());
                // The contact and address lines come from the database copy. Greenhouse Builders,
                // TX-778 and the disclaimer come from the settings the fixture wrote.
                Assert.Contains("Jane Doe", pdf);
                Assert.Contains("Doe Garden Supply", pdf);
                Assert.Contains("12 Elm Street", pdf);
                Assert.Contains("Springfield IL 62704", pdf);
                Assert.Contains("Greenhouse Builders", pdf);
                Assert.Contains("Ada Admin", pdf);
                Assert.Contains("Q-0042-A", pdf);
                Assert.Contains("Glass Panel", pdf);
                Assert.Contains("$12.50", pdf);
                Assert.Contains("$150", pdf);
                // Only the taxable line (Selected) is taxed: 5% of 50.00.
                Assert.Contains("State:", pdf);
                Assert.Contains("$2.5000", pdf);
                // The subtotal is 50.00 + 150 = 200.00. Adding the 2.5 tax gives the total
                // 202.5000, printed with four decimals like the tax.
                Assert.Contains("$200.00", pdf);
                Assert.Contains("$202.5000", pdf);
                Assert.Contains("TX-778", pdf);
                Assert.Contains("Valid for 30 days.", pdf);
            }
        }

        [Fact]
        public void PreviewAddsTheExtraChargeToTheSubtotalAndTotal()
        {
            using (Quoting q = new Quoting())
            {
                string folder = null;
                q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        // Set before Preview is clicked, so the PDF is built with the charge.
                        PlugInTests.Private<SpinEdit>(f, "extraChargeSpinEdit").Value = 10m;
                        PlugInTests.Private<SimpleButton>(f, "printButton").PerformClick();
                        folder = PlugInTests.Private<string>(f, "folderPath");
                        f.Close();
                    },
                });

                string pdf = Pdf(Directory.GetFiles(folder, "Output-*.pdf").Single());
                // The charge is not taxed: subtotal 200.00 + 10 = 210.00, the tax stays 2.5, and
                // the total is 210.00 + 2.5 = 212.5000.
                Assert.Contains("$10", pdf);
                Assert.Contains("$210.00", pdf);
                Assert.Contains("$212.5000", pdf);
            }
        }

        [Fact]
        public void SavingAQuoteWritesTheOpportunityAndAHistoryWithThePdf()
        {
            using (Quoting q = new Quoting())
            {
                // Forty-five days rather than the default 30, so the close dates below prove the
                // control's value was saved.
                DateTime expiry = DateTime.Today.AddDays(45);
                List<string> messages = q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        PlugInTests.Private<DateEdit>(f, "expiryDateEdit").DateTime = expiry;
                        PlugInTests.Private<SpinEdit>(f, "taxSpinEdit").Value = 5m;
                        PlugInTests.Private<SpinEdit>(f, "discountSpinEdit").Value = 10m;
                        PlugInTests.Private<ComboBoxEdit>(f, "optionsComboBox").Text = "Rush";
                        PlugInTests.Private<SimpleButton>(f, "saveButton").PerformClick();
                        f.Close();
                    },
                });

                Assert.Equal(new[] { "Quote Saved." }, messages);
                ActFramework fwk = PlugInTests.LogOn(q.Database);
                Opportunity opportunity = fwk.Opportunities.GetOpportunitiesByID(null, new[] { OpportunityId })[0];
                // Each odd-named field is checked against the control that was set: S502 holds the
                // quote number, S358 the tax of 5, S418 the discount of 10, and S554 the template
                // name.
                Assert.Equal("Q-0042-A", Field(fwk, opportunity, "S502"));
                Assert.Equal(5m, Field(fwk, opportunity, "S358"));
                Assert.Equal(10m, Field(fwk, opportunity, "S418"));
                Assert.Equal("Rush", Field(fwk, opportunity, "S554"));
                // The chosen expiry is written to both close dates.
                Assert.Equal(expiry, opportunity.EstimatedCloseDate);
                Assert.Equal(expiry, opportunity.ActualCloseDate);

                // Single fails unless saving added exactly one history; the failed-save test shows
                // the database copy starts with none.
                History history = fwk.Histories.GetHistories(null, null).Single();
                Assert.Equal(SystemHistoryType.None.ToString(), history.HistoryType.Name);
                Assert.Equal(OpportunityId, history.OpportunityList.Single().ID);
                Assert.Equal(fwk.CurrentUser.ID, history.ManageUserID);
                // The attached PDF is named Quote plus the number, and its text is checked to be
                // the quote itself.
                Assert.Equal("QuoteQ-0042-A.pdf", Path.GetFileName(history.Attachment.FileName));
                Assert.Contains("Glass Panel", Pdf(history.Attachment.FileName));
            }
        }

        [Fact]
        public void EmailingAQuoteSendsItAndRecordsAHistory()
        {
            using (Quoting q = new Quoting())
            using (SmtpReceiver server = new SmtpReceiver(User, Password))
            {
                // Points the user's mail settings at the receiver's port before the Quote command
                // runs.
                q.UseMailServer(server.Port);
                // The FormQuoting step only clicks removeButton and leaves the form open; the
                // email form's step clicks Send.
                List<string> messages = q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f => PlugInTests.Private<SimpleButton>(f, "removeButton").PerformClick(),
                    [typeof(FormQuotingEmail)] = f => PlugInTests.Private<SimpleButton>(f, "btnSend").PerformClick(),
                });

                // Only the number of message boxes is checked here, not their text.
                Assert.Single(messages);
                ReceivedMail mail = Assert.Single(server.Messages);
                Assert.Equal(new[] { "jane@doe.example" }, mail.To);
                Assert.Equal("QuoteQ-0042-A-email", mail.Message.Subject);
                Assert.Contains("Please find your quote attached.", mail.Message.HtmlBody);
                // The single attachment is a MIME part. DecodeTo undoes its transfer encoding, so
                // Pdf sees the raw bytes.
                MimeKit.MimePart part = (MimeKit.MimePart)mail.Message.Attachments.Single();
                Assert.Equal("QuoteQ-0042-A.pdf", part.FileName);
                using (MemoryStream content = new MemoryStream())
                {
                    part.Content.DecodeTo(content);
                    Assert.Contains("Glass Panel", Pdf(content.ToArray()));
                }

                // Reads back from the database file: one history of type EmailSent, regarding
                // equal to the mail subject and linked to the opportunity.
                ActFramework fwk = PlugInTests.LogOn(q.Database);
                History history = fwk.Histories.GetHistories(null, null).Single();
                Assert.Equal(SystemHistoryType.EmailSent.ToString(), history.HistoryType.Name);
                Assert.Equal("QuoteQ-0042-A-email", history.Regarding);
                Assert.Equal(OpportunityId, history.OpportunityList.Single().ID);
                Assert.Equal("QuoteQ-0042-A.pdf", Path.GetFileName(history.Attachment.FileName));
            }
        }

        [Fact]
        public void AQuoteWithAnUnnamedTaxIsNotSaved()
        {
            using (Quoting q = new Quoting())
            {
                // A tax row left without its name, as the settings form adds a blank one.
                QuotingConfigManager config = new QuotingConfigManager();
                QuotingSettingsObject settings = config.LoadConfig();
                // Although this row is disabled, it still stops the save, as the message below
                // shows.
                settings.TaxSettings.Add(new TaxSettings { Value = 0.02f, Enabled = false });
                config.SaveConfig(settings);

                List<string> messages = q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        PlugInTests.Private<SimpleButton>(f, "saveButton").PerformClick();
                        f.Close();
                    },
                });

                // Nothing is written when generation fails: S502 stays null and no history is
                // added.
                Assert.StartsWith("Quote generation failed. \nSystem.Exception: TaxSetting is null", Assert.Single(messages));
                ActFramework fwk = PlugInTests.LogOn(q.Database);
                Assert.Null(Field(fwk, fwk.Opportunities.GetOpportunitiesByID(null, new[] { OpportunityId })[0], "S502"));
                Assert.Empty(fwk.Histories.GetHistories(null, null));
            }
        }

        [Fact]
        public void QuotingSettingsAreSavedAndReadBack()
        {
            using (Quoting q = new Quoting())
            {
                string shown = null;
                q.Run(new Dictionary<Type, Action<Form>>
                {
                    [typeof(FormQuoting)] = f =>
                    {
                        // addButton opens the settings dialog. PerformClick returns only after
                        // that dialog's step has saved, which is why shown already reads TX-900.
                        PlugInTests.Private<SimpleButton>(f, "addButton").PerformClick();
                        // The form reloads the settings the dialog saved.
                        shown = PlugInTests.Private<QuotingSettingsObject>(f, "quotingSettings").SalesTaxNumber;
                        f.Close();
                    },
                    [typeof(FormQuotingSettings)] = f =>
                    {
                        // The dialog opens with the values the fixture saved.
                        Assert.Equal("TX-778", PlugInTests.Private<TextEdit>(f, "salesTaxNumberEdit").Text);
                        Assert.Equal("Q-", PlugInTests.Private<TextEdit>(f, "prefixEdit").Text);
                        PlugInTests.Private<TextEdit>(f, "salesTaxNumberEdit").Text = "TX-900";
                        PlugInTests.Private<TextEdit>(f, "prefixEdit").Text = "QT-";
                        PlugInTests.Private<MemoEdit>(f, "emailBodyMemo").Text = "Your quote.";
                        PlugInTests.Private<SimpleButton>(f, "saveButton").PerformClick();
                    },
                });

                Assert.Equal("TX-900", shown);
                JObject saved = q.Settings();
                Assert.Equal("TX-900", (string)saved["SalesTaxNumber"]);
                Assert.Equal("QT-", (string)saved["Prefix"]);
                Assert.Equal("Your quote.", (string)saved["EmailBody"]);
                // Fields the dialog did not touch survive its save. QuoteNumber is 42 because
                // opening the quote form drew the next number.
                Assert.Equal("42", (string)saved["QuoteNumber"]);
                Assert.Equal("Greenhouse Builders" + Environment.NewLine + "1 Main Street", (string)saved["CompanyAddress"]);
                Assert.Equal(new[] { "Standard", "Rush" }, saved["TemplateList"].Select(t => (string)t["Name"]).ToArray());
                Assert.Equal("State", (string)saved["TaxSettings"][0]["Name"]);
            }
        }

        private static object Field(ActFramework fwk, Opportunity opportunity, string name)
        {
            // Single throws if no descriptor, or more than one, has that name. The value is read
            // from the given opportunity object.
            return fwk.Opportunities.GetMutableEntityFieldDescriptors().Single(f => f.Name == name).GetValue(opportunity);
        }

        /// <summary>The text a PDF the RichEdit stand-in wrote shows: its "(...) Tj" pieces in order.</summary>
        private static string Pdf(string path)
        {
            // Reads the whole file and passes the bytes to the overload below.
            return Pdf(File.ReadAllBytes(path));
        }

        private static string Pdf(byte[] bytes)
        {
            // The bytes must begin with the %PDF header.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(bytes, 0, 4));
            // Decodes as Windows-1252, one char per byte, so the regex works on the raw file text.
            string content = Encoding.GetEncoding(1252).GetString(bytes);
            // Matches each literal string followed by the Tj operator, where a backslash escapes
            // any char, including ')'. The escapes are then undone by dropping the backslash, so
            // "(Jane \(A\)) Tj" yields "Jane (A)". Pieces are joined with nothing between them, so
            // a Contains check can match across two pieces.
            return string.Concat(System.Text.RegularExpressions.Regex.Matches(content, @"\(((?:\\.|[^\\)])*)\) Tj").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => System.Text.RegularExpressions.Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1")));
        }

        /// <summary>
        /// The Act! window with the plug-in loaded and logged on to a copy of tests/data/008, the
        /// opportunity shown; the quoting settings made for the jobs (kept and put back on Dispose).
        /// </summary>
        private sealed class Quoting : IDisposable
        {
            /// <summary>
            /// Read by reflection from the manager's private configFilePath field, so the fixture
            /// writes and restores the same file QuotingConfigManager loads.
            /// </summary>
            private readonly string settingsPath;
            /// <summary>
            /// The file's contents before the test, or null if it did not exist; Dispose restores
            /// or deletes the file based on this.
            /// </summary>
            private readonly byte[] settingsBefore;
            private readonly SavedSettings mailSettings = new SavedSettings();
            private readonly ActApplication app = new ActApplication();
            private readonly QuotingPlugin plugin = new QuotingPlugin();
            public readonly string Database;

            public Quoting()
            {
                // Each fixture logs on to its own copy, so saves in one test never reach the data
                // file under tests/data/008.
                string folder = PlugInTests.NewFolder();
                Database = Path.Combine(folder, "Quotes.xml");
                File.Copy(DataFile("ActDatabase.xml"), Database);

                QuotingConfigManager config = new QuotingConfigManager();
                settingsPath = (string)typeof(QuotingConfigManager).GetField("configFilePath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(config);
                settingsBefore = File.Exists(settingsPath) ? File.ReadAllBytes(settingsPath) : null;
                // Fixed numbering, text and fonts make the drawn number and the PDF text
                // predictable.
                QuotingSettingsObject settings = new QuotingSettingsObject
                {
                    Prefix = "Q-", Suffix = "-A", MinDigits = 4, QuoteNumber = "41",
                    CompanyAddress = "Greenhouse Builders" + Environment.NewLine + "1 Main Street",
                    SalesTaxNumber = "TX-778", Disclaimer = "Valid for 30 days.", EmailBody = "Please find your quote attached.",
                    DocumentFont = "Arial", DocumentFontSize = 9f, HeaderFont = "Arial", HeaderFontSize = 9f,
                    CompanyHeaderFont = "Arial", CompanyHeaderFontSize = 11f,
                    HeaderBackgroundColor = Color.Green.ToArgb(), HeaderForegroundColor = Color.White.ToArgb(),
                };
                // An enabled 5% tax named State, which the preview and settings tests expect.
                settings.TaxSettings.Add(new TaxSettings { Name = "State", Value = 0.05f, Enabled = true });
                settings.TemplateList.Add(new QuotingSettingsObject { Name = "Standard" });
                settings.TemplateList.Add(new QuotingSettingsObject { Name = "Rush" });
                // Saved before the plug-in is loaded and the user logs on, so the settings are in
                // place before anything in the plug-in runs.
                config.SaveConfig(settings);

                plugin.OnLoad(app);
                app.LogOn(Database, "Admin", "secret");
                // The opportunity must be shown before Run clicks Quote, since every test expects
                // its contact and products.
                app.UIOpportunityManager.ShowOpportunity(app.ActFramework.Opportunities.GetOpportunitiesByID(null, new[] { OpportunityId })[0]);
            }

            /// <summary>The quoting settings file as saved.</summary>
            public JObject Settings()
            {
                // Reads the file again on each call, so the result reflects the latest save.
                return JObject.Parse(File.ReadAllText(settingsPath));
            }

            /// <summary>The user's mail settings: plain SMTP to the receiver on 127.0.0.1.</summary>
            public void UseMailServer(int port)
            {
                UserConfigItem config = new UserConfigItem();
                // Plain SMTP on the loopback address, using the receiver's port and the same
                // credentials the receiver was built with.
                config.EmailPreferences = new CalviVex.Shared.Config.EmailPreferences
                {
                    DisplayName = "Ada Admin", EmailAddress = User, SMTPServer = "127.0.0.1", SMTPPort = port,
                    SMTPUsername = User, SMTPPassword = Password, EmailType = EmailType.SMTP
                };
                new UserSettingsManager().SaveConfig(config);
            }

            /// <summary>
            /// Clicks the plug-in's "Quote" command; each form of the given types is handed to its step
            /// once it shows. Returns the texts of the message boxes shown meanwhile.
            /// </summary>
            public List<string> Run(Dictionary<Type, Action<Form>> steps)
            {
                // Single throws if the window has no tool strip named ActToolStrip, or more than
                // one.
                ToolStrip toolStrip = app.Controls.OfType<ToolStrip>().Single(t => t.Name == "ActToolStrip");
                ToolStripItem quote = toolStrip.Items["QuoteButton"];
                // Forms already given to a step. The timer keeps firing while a form stays
                // visible, and HashSet.Add returning false prevents a second call for the same
                // form.
                HashSet<Form> handled = new HashSet<Form>();
                using (Timer timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        // Copied to a list first, because steps can open or close forms and change
                        // OpenForms.
                        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        {
                            // A visible form whose type has no step is left alone.
                            if (form.Visible && steps.ContainsKey(form.GetType()) && handled.Add(form))
                            {
                                // Run after the tick, so that the timer still ticks in the dialogs the step opens.
                                Action<Form> step = steps[form.GetType()];
                                form.BeginInvoke(new Action(() => step(form)));
                            }
                        }
                    };
                    timer.Start();
                    // The click runs inside WithMessageBoxes, which collects the message box texts
                    // returned here. The timer is disposed when the using block ends, so no step
                    // runs after Run returns.
                    return PlugInTests.WithMessageBoxes(() => quote.PerformClick());
                }
            }

            private static string DataFile(string name)
            {
                string source = AppDomain.CurrentDomain.BaseDirectory;
                // Walks up from the test binaries' folder until an ancestor holds data/008.
                // TrimEnd makes GetDirectoryName return the parent, not the same folder, when the
                // path ends in a separator. If no ancestor has the folder, GetDirectoryName
                // returns null at the root and Path.Combine throws.
                while (!Directory.Exists(Path.Combine(source, "data", "008")))
                {
                    source = Path.GetDirectoryName(source.TrimEnd(Path.DirectorySeparatorChar));
                }
                return Path.Combine(source, "data", "008", name);
            }

            public void Dispose()
            {
                // Unloads the plug-in before disposing the window it was loaded into.
                plugin.OnUnLoad();
                app.Dispose();
                mailSettings.Dispose();
                // Puts the settings file back as it was before the test, or deletes it if there
                // was none, so the next fixture starts from its own settings.
                if (settingsBefore != null)
                    File.WriteAllBytes(settingsPath, settingsBefore);
                else if (File.Exists(settingsPath))
                    File.Delete(settingsPath);
            }
        }
    }
}

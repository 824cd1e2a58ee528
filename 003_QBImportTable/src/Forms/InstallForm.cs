/*
 * Runs a setup wizard in which each step's button opens its own modal dialog, and status labels
 * show which steps are already done. On load, the form checks for an existing field and mapping
 * entries to set those labels, then reads a per-user registry flag into the "Do not show again"
 * box; on close, it writes the flag back. Leaving the welcome page forward picks which of the two
 * links pages the wizard shows, based on the standard or alternative choice.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;
using DevExpress.XtraWizard;
using Microsoft.Win32;
using Act.UI;
using DorleTro.API.Manager;
using QBImportTable.Classes;
using System.Linq;

namespace QBImportTable.Forms
{
    public partial class InstallForm : RibbonForm
    {
        //------------------------------------------------------------------------------------------------
        #region Attributes
        private const string RegistryKeyPath = @"Software\QSales";
        /// <summary>
        /// Registry value read on load and written on close, under RegistryKeyPath in the current
        /// user's hive.
        /// </summary>
        private const string ShowValueName = "ShowInstallForm";
        /// <summary>
        /// Used when the key or the value is absent, so a first run starts with the check box
        /// cleared.
        /// </summary>
        private const string ShowDefaultValue = "True";
        #endregion

        #region Properties
        /// <summary>
        /// Holds the config loaded after a settings dialog closes with OK; each such load replaces
        /// it, falling back to an empty ConfigItem rather than null.
        /// </summary>
        private ConfigItem _item;
        public static string DoNotShowPath 
        {
            // Computed on each read from the current user's roaming application data folder and a
            // fixed file name.
            get => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DoNotShow.xml");
        }

        public static string CertStatus
        {
            get => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CertStatus.xml");
        }
        #endregion

        //------------------------------
        #region Init
        public InstallForm()
        {
            InitializeComponent();
        }
        #endregion
        #region Public Function
        #endregion

        //----------------------------------------
        #region Event Handler
        private void InstallForm_Load(object sender, EventArgs e)
        {
            // Runs before the registry read so both status labels are set by the time the form
            // appears.
            buildLocalFildId();

            RegistryKey key = Registry.CurrentUser;
            // OpenSubKey opens read-only and returns null for a missing key, hence the
            // null-conditional below.
            key = key.OpenSubKey(RegistryKeyPath);
            // Example: no stored value gives "True", which parses to true and leaves the box
            // unchecked; a stored "False" checks it. bool.Parse accepts only true/false text,
            // ignoring case.
            chk_DoNotShow.Checked = !bool.Parse((key?.GetValue(ShowValueName, ShowDefaultValue) ?? ShowDefaultValue).ToString());
        }

        private void InstallForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The value stored is the inverse of the check box: checked means the wizard
                // should not show again, so "False" is written. The key is created for write when
                // it is absent.
                Registry.CurrentUser.CreateSubKey(RegistryKeyPath).SetValue(ShowValueName, !chk_DoNotShow.Checked);
            }
            catch (Exception ex)
            {
                // A failed write is reported but does not cancel the close.
                MessageBox.Show(ex.Message);
            }
        }

        private void wizardControl1_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            // Acts only on a forward move off the welcome page, so going back, changing the choice
            // and moving forward again re-applies it; both links pages start hidden in the
            // designer.
            if (e.PrevPage == welcomeWizardPage1 && e.Direction == Direction.Forward)
            {
                if (rdo_Alternative.Checked)
                {
                    wizardPageLinks.Visible = false;
                    wizardPageAltLinks.Visible = true;
                }
                else
                {
                    wizardPageLinks.Visible = true;
                    wizardPageAltLinks.Visible = false;
                }
            }
        }

        private void btn_Setting_Click(object sender, EventArgs e)
        {
            using (var frm = new SettingsForm())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Load config information from file
                    ConfigManager manager = new ConfigManager(ActApplication.Instance.ActFramework);
                    // Reloads from the config source only after OK, so a cancelled dialog leaves
                    // _item and the API setup untouched.
                    _item = manager.LoadConfig() ?? new ConfigItem();

                    // The API manager is configured only when a URL is present, keyed to the
                    // current user's ID.
                    if (!string.IsNullOrEmpty(_item.Url))
                        ApiManager.GetInstance.Configure(_item.Url, ActApplication.Instance.ActFramework.CurrentUser.ID);
                }
            }
        }

        private void btn_BuildFields_Click(object sender, EventArgs e)
        {
            // Without admin launch rights the handler returns silently, with no message.
            if (!DorleTro.API.Manager.SharedFunctions.AllowLaunchAdmin(QBCore._act.ActFramework))
                return;

            using (BuildFields frm = new BuildFields())
            {
                // A builder closed without building reports nothing and leaves the wizard open.
                if (frm.ShowDialog() != DialogResult.OK)
                    return;

                // The config is reloaded after building and handed to Initialize so the helper
                // picks up the new state.
                ConfigItem config = new ConfigManager(ActHelper.Instance.ActFwk).LoadConfig() ?? new ConfigItem();

                MessageBox.Show("Successfully added names.", "Add names", MessageBoxButtons.OK, MessageBoxIcon.Information);

                ActHelper.Instance.Initialize(ActApplication.Instance.ActFramework, config);

                // Closing here ends the whole wizard; FormClosing still runs and saves the show
                // flag.
                Close();
            }
        }

        private void btn_SetMapping_Click(object sender, EventArgs e)
        {
            if (!DorleTro.API.Manager.SharedFunctions.AllowLaunchAdmin(QBCore._act.ActFramework))
                return;

            // Sales Order Mapping settings.
            using (var frm = new SettingsForm())
            {
                // Set before ShowDialog so the dialog opens in mapping mode.
                frm.ShowMapping = true;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Load config information from file
                    ConfigManager manager = new ConfigManager(ActApplication.Instance.ActFramework);
                    _item = manager.LoadConfig() ?? new ConfigItem();

                    if (!string.IsNullOrEmpty(_item.Url))
                        ApiManager.GetInstance.Configure(_item.Url, ActApplication.Instance.ActFramework.CurrentUser.ID);

                    // The label changes only when a bill address mapping exists; otherwise it
                    // keeps its previous text.
                    if (!string.IsNullOrEmpty(_item?.MappingSettings?.BillAddress1))
                    {
                        lbl_SetMappingStatus.Text = "Sync has been done.";
                    }
                }
            }
        }

        private void labelControl18_Click(object sender, EventArgs e)
        {
            // Each of these link label handlers passes a fixed web address to the shell, which
            // opens it with the default handler.
            System.Diagnostics.Process.Start("https://docs.example/qsales/page1");
        }

        private void labelControl28_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://docs.example/qsales/page2");
        }

        private void labelControl9_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://docs.example/qsales/page5");
        }

        private void labelControl40_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://docs.example/qsales/page6");
        }

        private void labelControl37_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://docs.example/qsales/page7");
        }

        private void simpleButton2_Click(object sender, EventArgs e)
        {
            // The dialog result is ignored; the wizard stays on the current page.
            using (var frm = new Import(QBCore._act))
            {
                frm.ShowDialog();
            }
        }

        private void btnTabInstall_Click(object sender, EventArgs e)
        {
            using (var frm = new TabInstallForm())
            {
                frm.ShowDialog();
            }
        }

        private void btn_LinkContacts_Click(object sender, EventArgs e)
        {
            using (var frm = new ContactLink())
            {
                frm.ShowDialog();
            }
        }

        private void btn_LinkVendors_Click(object sender, EventArgs e)
        {
            // false here, and true on the alternative page, is the only difference between the two
            // vendor link handlers.
            using (var frm = new VendorLink(false))
            {
                frm.ShowDialog();
            }
        }

        private void btn_AltLinkContacts_Click(object sender, EventArgs e)
        {
            // The alternative page passes 2, where the standard page uses the parameterless
            // constructor.
            using (var frm = new ContactLink(2))
            {
                frm.ShowDialog();
            }
        }

        private void btn_AltLinkVendors_Click(object sender, EventArgs e)
        {
            using (var frm = new VendorLink(true))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// The two checks sit in separate try blocks so a failure in the first still lets the
        /// second run; any swallowed exception leaves that label at "Not done yet."
        /// </summary>
        private void buildLocalFildId()
        {
            try
            {
                // A non-null field reference counts as the fields step being done.
                if (ActHelper.Instance.fd_QBInternalID != null)
                {
                    lbl_FieldStatus.Text = "Sync has been done.";
                }
            }
            catch { }

            try
            {
                // Example: a pick list with 0 items leaves the mapping label unchanged, while 1 or
                // more marks it done.
                int total = QBCore._act.ActFramework.PickLists
                            .GetPickList("IMPORT_MAPPING")
                            .Items.Count;

                if (total > 0)
                {
                    lbl_SetMappingStatus.Text = "Sync has been done.";
                }
            }
            catch { }
        }
        #endregion
    }
}

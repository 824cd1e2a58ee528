/*
 * Sets up the add-in when a user logs on to the host CRM, and supplies helpers that talk to
 * QuickBooks and to the add-in's custom sub-entity records. AfterLogon checks the licence and
 * stops early if it is not activated. Otherwise it builds the toolbars, loads the configuration,
 * swaps handlers on host events and starts background work. LoadSalesDescriptors fills the static
 * descriptor and table managers. UnlinkFromTrans reads that descriptor, so it depends on the
 * descriptor being assigned first. The static _act host reference is shared by every method here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Opportunities;
using Act.Shared.Collections;
using Act.UI;
using Import2;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Appends a Keystroke subfolder and a trailing backslash to the roaming app-data folder,
        /// so callers can add a file name by plain concatenation.
        /// </summary>
        public string BypassPathQBToAct
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Keystroke\";
            }
        }

        /// <summary>
        /// The second segment carries its own backslash, so Path.Combine yields
        /// app-data\QSalesForAct\CustomizeInfo.ini.
        /// </summary>
        public string CustomizeConfigPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSalesForAct\\CustomizeInfo.ini");
            }
        }

        #region "QBFC"

        /// <summary>
        /// Sends one HostQuery request and returns the largest entry of SupportedQBXMLVersionList.
        /// For example, {"1.0","2.1","13.0"} gives 13.0. An empty list returns 0. The session
        /// manager must already be able to run requests.
        /// </summary>
        public static double QBFCLatestVersion(QBSessionManager SessionManager)
        {
            double highestVersion = 0;

            double currentVersion = 0;
            int i = 0;

            // The request set is built at qbXML 1.0 for the US edition, so the query can run
            // before the supported versions are known.
            IMsgSetRequest customerPostRq = (IMsgSetRequest)SessionManager.CreateMsgSetRequest("US", 1, 0);
            customerPostRq.AppendHostQueryRq();

            IMsgSetResponse customerPostRs = (IMsgSetResponse)SessionManager.DoRequests(customerPostRq);

            // Only one request was appended, so only the first response is read.
            IResponse response = (IResponse)customerPostRs.ResponseList.GetAt(0);


            IHostRet pIHostRet = response.Detail as IHostRet;
            IBSTRList x = (IBSTRList)pIHostRet.SupportedQBXMLVersionList;

            for (i = 0; i <= x.Count - 1; i++)
            {
                string t = (string)x.GetAt(i);

                // Each entry is parsed with the invariant culture, so "13.0" reads as thirteen
                // even where the local decimal separator is a comma. An unparseable entry throws
                // and ends the method.
                currentVersion = Convert.ToDouble(t, System.Globalization.CultureInfo.InvariantCulture);
                if (currentVersion > highestVersion)
                {
                    highestVersion = currentVersion;
                }
            }
            return highestVersion;
        }

        #endregion

        /// <summary>
        /// Detaches a contact from every record of the descriptor's sub-entity that is linked to
        /// it. A record whose only link is this contact is deleted. Any other record is relinked to
        /// all its remaining contacts.
        /// </summary>
        public static void UnlinkFromTrans(Contact Contact)
        {

            CustomSubEntityManager<Policy> QSalesDataTable;

            CustomEntityList<Policy> pol;
            int current;
            QSalesDataTable = _act.ActFramework.CustomEntities.GetSubEntityManager<Policy>(descriptor);
            pol = QSalesDataTable.GetCustomSubEntities(Contact, (SortCriteria[])null);
            ContactList items;
            for (current = 0; current < pol.Count; current++)
            {
                // The records come from a lookup by this contact, so a single link is taken to be
                // this contact.
                if (pol[current].GetContacts(null).Count == 1)
                {
                    QSalesDataTable.DeleteCustomEntity(pol[current]);
                }
                else
                {
                    int alcunalc = 0;
                    items = pol[current].GetContacts(null);
                    // The array leaves one slot for the contact being removed. For example, three
                    // linked contacts give an array of two, filled with the other two IDs.
                    Guid[] g = new Guid[items.Count - 1];
                    for (int i = 0; i < items.Count; i++)
                    {
                        // IDs are compared by their string form.
                        string thisContactID = items[i].ID.ToString();
                        bool isMatching = thisContactID == Contact.ID.ToString();
                        if (isMatching == false)
                        {
                            g[alcunalc] = new Guid(items[i].ID.ToString());
                            alcunalc++;
                        }
                    }
                    // SetContacts replaces the whole link set with the remaining contacts, and
                    // Update saves the record.
                    pol[current].SetContacts(_act.ActFramework.Contacts.GetContactsByID(null, g));
                    pol[current].Update();
                }
            }
        }

        #region "Logon"

        public void OnUnLoad()
        {
        }

        /// <summary>
        /// Reads InstallLocation from the 32-bit registry view under HKLM. A missing key or value
        /// throws, and the caller swallows it.
        /// </summary>
        private string ReadRegistryString()
        {
            Microsoft.Win32.RegistryKey QBRegistry;
            string strQBRegistryKey;
            QBRegistry = Microsoft.Win32.Registry.LocalMachine;
            QBRegistry = QBRegistry.OpenSubKey(@"SOFTWARE\WOW6432Node\Intuit\QuickBooks");
            strQBRegistryKey = QBRegistry.GetValue("InstallLocation").ToString();
            return strQBRegistryKey;
        }

        /// <summary>
        /// Runs after logon. A failure in the licence block shows a message and skips the rest of
        /// setup. A failure in any later guarded step is logged, shown or ignored, so setup carries
        /// on.
        /// </summary>
        public void AfterLogon(object Sender, EventArgs e)
        {
            Control[] ctrls;
            string sessionKey;
            SyncApiClient client;

            try
            {
                InitializeLicense(GetLicenseManagerInstance(), false);
                if (!IsLicenseActivated(GetLicenseManagerInstance()))
                {
                    LogWithLevel(logger, "Licensing not activated!", LogLevel.WARNING);
                    return;
                }
                // The handler is removed before it is added, so a repeat logon leaves one
                // subscription.
                UnsubscribeLicenseDeleted(GetLicenseManagerInstance(), new QLicenseManager.LicenseDeletedEventHandler(ResetSalesControls));
                SubscribeLicenseDeleted(GetLicenseManagerInstance(), new QLicenseManager.LicenseDeletedEventHandler(ResetSalesControls));
                LogMessage(GetLoggerInstance(), "License: " + GetLicenseKey(GetLicenseManagerInstance()));
                LogMessage(GetLoggerInstance(), "Licensed Till: " + GetLicenseExpirationDate(GetLicenseManagerInstance()).ToShortDateString());
                // Toolbar errors are caught here, so they do not stop the licence-expiry check.
                try
                {
                    SetupToolbar();
                    SetupToolbarOpp();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Error setting up the toolbar: " + ex.Message, GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                CheckLicenseExpiry(this, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            HostedControls = new List<Control>();
            sessionKey = "UserSession";
            // Stores the current user's ID under the "UserSession" key through the session token
            // client.
            client = (SyncApiClient)GetSessionToken();
            StoreSessionValue(client, sessionKey, GetUserId(_act.ActFramework.CurrentUser));
            // Any form left from an earlier logon is disposed before a new one can be created.
            if (HostForm != null)
            {
                HostForm.Dispose();
            }
            HostForm = null;
            InitializeSettings();
            try
            {
                ConfigManager configManager = new ConfigManager();
                // A null result from ReadConfiguration falls back to a default ConfigItem. An
                // exception is logged and also falls back to defaults.
                configItem = (ConfigItem)(ReadConfiguration(configManager) ?? new ConfigItem());
            }
            catch (Exception ex)
            {
                LogWithLevel(logger, ex.ToString(), LogLevel.ERROR);
                configItem = new ConfigItem();
            }
            btnUpgrade.Visible = false;
            UnsubscribeCurrentContactChanged(_act, new EventHandler(HandleRefresh));
            SubscribeCurrentContactChanged(_act, new EventHandler(HandleRefresh));

            // Searches all nested child controls. The first control named view_parent_panel is
            // treated as the explorer bar, and its group clicks open entity list tabs.
            ctrls = _act.Controls.Find("view_parent_panel", true);
            if (ctrls == null || ctrls.Length == 0)
            {
                LogWithLevel(logger, "Explorer bar panel not found", LogLevel.ERROR);
            }
            else
            {
                LogMessage(logger, "Explorer bar panel found");
                explorerBar = (UltraExplorerBar)ctrls[0];
                explorerBar.GroupClick += new GroupClickEventHandler(OpenEntityListTab);
            }
            QBCountry = "US";

            // Only administrators and managers keep the refresh-from-QuickBooks button enabled.
            if (_act.ActFramework.CurrentUser.Role != _act.ActFramework.Roles.Role_Administrator
                && _act.ActFramework.CurrentUser.Role != _act.ActFramework.Roles.Role_Manager)
            {
                btn_RefreshFromQB.Enabled = false;
            }

            try
            {
                // Removing an item that is not present may throw. Errors are ignored so that logon
                // continues.
                RemoveMenuItemToolBar("Refresh From QuickBooks");
                RemoveMenuItemToolBar("Upgrade QSales");
            }
            catch
            {
            }
            try
            {
                RemoveMenuItem("QuickBooks Import");
            }
            catch
            {
            }
            try
            {
                // A missing registry key or an unreadable path is swallowed here.
                bool qbInstalled = File.Exists(string.Format(@"{0}\QBW32.EXE", ReadRegistryString()));
                if (qbInstalled)
                {
                    QBCountry = "US";
                }
            }
            catch
            {
            }
            // Each handler is removed before being added, so a repeat logon does not attach it
            // twice.
            try
            {
                _act.ViewLoaded -= new ViewEventHandler(OnViewChanged);
                _act.ViewLoaded += new ViewEventHandler(OnViewChanged);
                _act.CurrentViewChanged -= new EventHandler(UpdateToolStripVisibility);
                SubscribeCurrentViewChanged(_act, new EventHandler(UpdateToolStripVisibility));
                _act.ActFramework.Opportunities.AddOpportunity -= new OpportunityManager.AddOpportunityEvent(OnOpportunityAdded);
                _act.ActFramework.Opportunities.AddOpportunity += new OpportunityManager.AddOpportunityEvent(OnOpportunityAdded);
                _act.ApplicationState.LayoutChanging -= new ActApplicationState.LayoutChangingHandler(MarkLayoutDirty);
                _act.ApplicationState.LayoutChanging += new ActApplicationState.LayoutChangingHandler(MarkLayoutDirty);
                _act.ApplicationState.LayoutChanged -= new ActApplicationState.LayoutChangeHandler(OnLayoutSaved);
                SubscribeLayoutChanged(_act.ApplicationState, new ActApplicationState.LayoutChangeHandler(OnLayoutSaved));
                _act.ApplicationState.LayoutLoaded -= new ActApplicationState.LayoutChangeHandler(ApplicationState_LayoutLoaded);
                _act.ApplicationState.LayoutLoaded += new ActApplicationState.LayoutChangeHandler(ApplicationState_LayoutLoaded);
                _act.ViewLoaded -= new ViewEventHandler(actApplication_CViewLoaded);
                _act.ViewLoaded += new ViewEventHandler(actApplication_CViewLoaded);
            }
            catch
            {
                MessageBox.Show("Error registering the application events");
            }
            // Runs after the event handlers are attached. LoadQBRefresh failures are then ignored.
            RunStartupTask();
            try
            {
                LoadQBRefresh();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Scans the custom sub-entity descriptors for "QSalesData" and "QuickBooks_Item". If a
        /// name appears twice, the later match wins. A name that is not found leaves its static
        /// field as it was.
        /// </summary>
        private static void LoadSalesDescriptors()
        {

            try
            {
                CustomEntityDescriptor[] cesArr;
                CustomEntityDescriptor ces;
                int i;
                bool QSalesDesc;
                bool QSalesItemsDesc;
                cesArr = (CustomEntityDescriptor[])GetCustomSubEntities(_act.ActFramework.CustomEntities, default(RecordType));
                for (i = 0; i < cesArr.Length; i++)
                {
                    ces = cesArr[i];
                    QSalesDesc = ces.Name == "QSalesData";
                    if (QSalesDesc == true)
                    {
                        descriptor = ces;
                    }
                    QSalesItemsDesc = ces.Name == "QuickBooks_Item";
                    if (QSalesItemsDesc)
                    {
                        _QSalesItems = ces;
                    }
                }
                // These managers are built from the descriptors found above. If the first call
                // throws, the second manager is not reassigned. Any exception is logged rather
                // than rethrown.
                QSalesDataTable = _act.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor);
                QSalesItemsTable = _act.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(_QSalesItems);
            }
            catch (Exception ex)
            {
                LogWithLevel(logger, "Error geting custom entity" + ex.Message, LogLevel.ERROR);
            }
        }

        /// <summary>
        /// Handles a newly added opportunity. It loads the opportunity by the given ID, saves it
        /// once, fills one field from the current contact, and then saves it again.
        /// </summary>
        private void OnOpportunityAdded(string e, Guid g)
        {
            try
            {
                Guid[] gGuidArr;
                Opportunity opp;
                gGuidArr = new Guid[1];
                gGuidArr[0] = g;
                // The lookup passes exactly one ID, and the first result is taken.
                opp = _act.ActFramework.Opportunities.GetOpportunitiesByID(null, gGuidArr)[0];
                opp.Update();
                try
                {
                    // The field value is a property of the current contact, turned into text. A
                    // failure here is ignored, so the second Update still runs.
                    opp.Fields[OppFed("QBImportTable::ae59f0c7-cb8f-4019-9b3d-8e1426f7b5b8"), true] = GetPropertyDescriptorValue(ConnectToEds("Act.Light"), GetCurrentContact(_act.ApplicationState)).ToString();
                }
                catch
                {
                }
                opp.Update();
            }
            catch
            {
            }
        }
        #endregion
    }
}

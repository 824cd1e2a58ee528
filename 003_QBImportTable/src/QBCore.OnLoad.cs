/*
 * Implements the plugin's load-time wiring, a periodic license expiry check, and a one-time
 * rebuild of an explorer bar group. OnLoad stores the host application, starts PollTimer so that
 * CheckLicenseExpiry runs on each tick, creates HostedControls and subscribes to logon and logoff.
 * When the license is near expiry, the check shows an activation dialog. Once it has expired, the
 * check disables the sales controls and stops the timer. Separately, MonitorTimerTick arms
 * RefreshTimer. Its first tick that finds at least four groups rebuilds this plugin's group, and
 * IsRefreshing then blocks any later rebuild.
 */
using System;
using System.Collections.Generic;
using Act.UI;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Act.Shared;
using QBImportTable.Classes;
using DevExpress.XtraEditors;
using QBImportTable.CustomForms;
using Infragistics.Win.UltraWinExplorerBar;

namespace QBImportTable
{
    /// <summary>
    /// The basis for the library.
    /// </summary>
    public partial class QBCore : IPlugin
    {

        /// <summary>
        /// initializes default settings
        /// </summary>
        public QBCore()
        {
            // The timer is only created here. OnLoad sets its interval, attaches its handler and
            // starts it.
            PollTimer = new Timer();
            // Every document-type flag starts enabled except chk_PendingAll, which starts
            // disabled.
            chk_Invoices = true;
            chk_CreditMemo = true;
            chk_SalesReceipts = true;
            chk_SalesOrders = true;
            chk_Bill = true;
            chk_Credit = true;
            chk_Check = true;
            chk_CreditCardCharge = true;
            chk_PendingAll = false;
            chk_Estimate = true;
            chk_PO = true;
            chk_Payments = true;
            // RealKeys starts empty. CheckLicenseExpiry resets it to empty again in some branches.
            this.RealKeys = new Guid[] { };
            QBID = "";
        }
        #region Private Methods

        /// <summary>
        /// called when the application loads
        /// </summary>
        public void OnLoad(ActApplication app)
        {
            try
            {
                var installFolder = app.InstallationFolder;

                // The first path segment is read as an integer; the value is not used.
                var parts = installFolder.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);

                int yearval;
                // An install folder that splits into no segments makes parts[0] throw, and the
                // catch below reports that error.
                int.TryParse(parts[0], out yearval);

                _act = app;
                // 82,980,000 ms is 82,980 seconds, about 23 hours 3 minutes between license
                // checks.
                PollTimer.Interval = 82980000;
                PollTimer.Enabled = true;
                // The timer is a Windows Forms timer, so CheckLicenseExpiry runs on the UI thread.
                PollTimer.Tick += CheckLicenseExpiry;
                PollTimer.Start();

                // The list must exist before ResetSalesControls enumerates it.
                HostedControls = new List<Control>();
                app.AfterLogon += new EventHandler(AfterLogon);
                app.BeforeLogoff += new EventHandler(BeforeLogoff);
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"QSales internal error: " + ex.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Disables the sales toolbar and the hosted controls
        /// </summary>
        private void ResetSalesControls(object sender, EventArgs e)
        {
            try
            {
                ts_QSalesData.Enabled = false;
            }
            catch { }
            // The logoff handler also runs here, so expiry has the same effect as logging off.
            // After that, every hosted control is disabled.
            BeforeLogoff(sender, e);
            try
            {
                foreach (var item in HostedControls)
                {
                    item.Enabled = false;
                }
            }
            catch (Exception)
            {

            }
        }

        void CheckLicenseExpiry(object sender, EventArgs e)
        {
            try
            {
                DateTime dtExpiry;
                DateTime dtNow;

                string strLicenseKey;

                // The expiry date is refreshed before the validity check, so the branches below
                // work on current data. If any license call throws, the catch clears RealKeys.
                RefreshLicenseExpiryDate(GetLicenseManagerInstance());
                if (CheckLicenseExpirationValid(GetLicenseManagerInstance()))
                {
                    strLicenseKey = Convert.ToString(GetLicenseKey(GetLicenseManagerInstance()));
                    dtExpiry = GetLicenseExpirationDate(GetLicenseManagerInstance());
                    dtNow = DateTime.Now;

                    // This compares whole days only. For example, an expiry 10 days away gives 10
                    // <= 31, so the activation dialog opens. A date that has already passed also
                    // gives a value within 31 days, so it opens the dialog too.
                    if (dtExpiry.Date - dtNow.Date <= new TimeSpan(31, 0, 0, 0))
                    {
                        _act.Invoke((MethodInvoker)delegate
                        {
                            QBActivationForm QBActivationForm = new QBActivationForm();
                            QBActivationForm.ShowDialog();
                        });
                    }
                    else
                    {
                        _act.Invoke((MethodInvoker)delegate
                        {
                            this.RealKeys = new Guid[] { };
                        });
                    }

                    // This runs after the dialog closes. For an expiry of yesterday, the user sees
                    // the dialog, then the warning, and then the controls are disabled.
                    if (dtExpiry.Date < dtNow.Date)
                    {
                        MessageBox.Show(@"Your license key for QuickBooks " + strLicenseKey + " expired : ", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ResetSalesControls(sender, e);

                        Timer ct = sender as Timer;
                        if (ct != null)
                        {
                            // Stopping the sending timer ends all further checks after expiry.
                            ct.Stop();
                        }
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    _act.Invoke((MethodInvoker)delegate
                        {
                            this.RealKeys = new Guid[] { };
                        });
                }
                catch
                {
                }
            }
        }

        private void MonitorTimerTick(object sender, EventArgs e)
        {
            try
            {
                // Rearming is skipped once a rebuild has completed, because OnRefreshTimerTick
                // sets IsRefreshing.
                bool c = IsRefreshing == false;
                if (c)
                {
                    if (!RefreshTimer.Enabled)
                    {
                        RefreshTimer.Enabled = true;
                        RefreshTimer.Interval = 50;
                        // The interval is 50 ms, so OnRefreshTimerTick effectively polls until the
                        // bar is populated.
                        RefreshTimer.Tick += new EventHandler(OnRefreshTimerTick);
                    }
                }
            }
            catch (Exception exs)
            {
                LogWithLevel(GetLoggerInstance(), "MonitorTimerTick: " + exs.ToString(), LogLevel.ERROR);
            }
        }

        private void OnRefreshTimerTick(object sender, EventArgs e)
        {
            // The timer keeps ticking until the explorer bar holds at least four groups. Until
            // then, the rebuild is not attempted.
            if (explorerBar.Groups.Count < 4)
            {
                return;
            }
            if (RefreshTimer != null)
            {
                RefreshTimer.Enabled = false;
                RefreshTimer.Dispose();
            }
            RebuildExplorerBar();
            // The flag is set only after the rebuild, so RebuildExplorerBar's own guard does not
            // stop this first call.
            IsRefreshing = true;
        }

        private void RebuildExplorerBar()
        {
            try
            {
                if (IsRefreshing)
                {
                    return;
                }
                // MonitorTimerTick is detached here, so this rebuild path runs only once.
                UnsubscribeCurrentViewLoaded(_act, new EventHandler(MonitorTimerTick));
                logger.LogWriter("Licensing info");
                List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();
                logger.LogWriter("Got the group collections");
                logger.LogWriter("Scanning groups");
                foreach (UltraExplorerBarGroup o in explorerBar.Groups)
                {
                    // A group without a key is logged and left where it is.
                    if (o.Key == null)
                    {
                        LogWithLevel(logger, "Moved To the End : " + o.Index.ToString(), LogLevel.ERROR);
                        continue;
                    }
                    // Matching groups are gathered into a separate list and removed in the next
                    // loop, so Groups is not modified while it is being enumerated.
                    if (o.Key.ToLower().StartsWith(Application.ProductName))
                    {
                        groups.Add(o);
                    }
                }
                foreach (var o in groups)
                {
                    logger.LogWriter("group to remove = " + o.Key);
                    explorerBar.Groups.Remove(o);
                    logger.LogWriter("Item Removed = " + o.Key);

                }
                logger.LogWriter("Items Removed ");
                AddExplorerGroup();
                explorerBar.Refresh();
                logger.LogWriter("Items Updated ");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddExplorerGroup()
        {
            UltraExplorerBarGroup xbGroup = new UltraExplorerBarGroup();
            xbGroup.Visible = true;
            xbGroup.Text = "   QSales";
            xbGroup.Key = Application.ProductName + "_Group";
            // The same resource image is applied to both the active appearance and the header
            // appearance of the group's small-appearance settings.
            SetAppearanceImage(GetGroupAppearancesActive(GetGroupSettingsSmallAppearances(GetExplorerBarGroupSettings(xbGroup))), GetResourceItem());
            SetAppearanceImage(GetGroupHeaderAppearance(GetGroupSettingsSmallAppearances(GetExplorerBarGroupSettings(xbGroup))), GetResourceItem());
            explorerBar.Groups.Add(xbGroup);
        }
        #endregion

    }

}

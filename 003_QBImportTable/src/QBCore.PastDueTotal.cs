/*
 * Hosts a QuickBooks list tab inside the Act window, shows the past-due total of the current
 * contact, finds an opportunity product field by display name and builds QuickBooks message-set
 * requests. OpenEntityListTab builds one hosting form, caches it in HostForm and then places it in
 * the main panel or the MDI client. LoadPastDueField must run before UpdatePastDueTotal, because
 * the update reads the field it stores; HandleRefresh triggers the update. NewQBMsgSetRequest
 * keeps the detected qbXML version in static fields, so detection runs only until VersionChecked
 * is set.
 */
using Act.Framework;
using Act.Framework.ComponentModel;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.MutableEntities;
using Act.Framework.Opportunities;
using Act.UI;
using Infragistics.Win.UltraWinExplorerBar;
using Keystroke.InteropQBFC8;
using QBImportTable.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        #region Methods
        /// <summary>
        /// Groups whose key does not start with "QuickBooks" restore the normal view and return
        /// without touching the QuickBooks form.
        /// </summary>
        private void OpenEntityListTab(object sender, GroupEventArgs e)
        {
            bool isQBGroup = e.Group.Key.StartsWith("QuickBooks");
            if (!isQBGroup)
            {
                // In MDI mode the current view is brought to the front; otherwise the startup
                // routine is run again.
                if (_act.isMDI)
                {
                    ((Form)GetCurrentView(_act)).BringToFront();
                }
                else
                {
                    InvokeStartupRoutine();
                }
                return;
            }

            Form TSO = null;
            // Takes the first custom sub-entity named exactly "Past due Invoices"; if there is
            // none this is null and is still passed to the new QBTab.
            CustomEntityDescriptor descReceivableFromSales = ((IEnumerable<CustomEntityDescriptor>)GetCustomSubEntities(GetCustomEntities(_act.ActFramework), default(RecordType))).FirstOrDefault(x => x.Name == "Past due Invoices");
            // The form and its QBTab are created only once; later clicks reuse HostForm, so no
            // second tab is added.
            bool flag = HostForm != null;
            if (flag)
            {
                TSO = HostForm;
            }
            else
            {
                TSO = new Form();
                TSO.Text = "QuickBooks";
                // TopLevel must be false before the form can be added as a child control of a
                // panel.
                TSO.TopLevel = false;
                TSO.AutoScroll = true;
                TSO.Dock = DockStyle.Fill;
                TSO.Visible = true;
                QBTab newTab = new QBTab(TabType.List, descReceivableFromSales)
                {
                    Dock = DockStyle.Fill
                };
                TSO.Controls.Add(newTab);
                this.HostedControls.Add(newTab);
                HostForm = TSO;
            }

            bool flag2 = !_act.isMDI;
            if (flag2)
            {
                TSO.FormBorderStyle = FormBorderStyle.None;
                // Treats the first host control as a Panel whose first child is the normal view
                // and hides that view. A second child is removed before TSO is added, so [view,
                // oldForm] becomes [hidden view, TSO].
                Panel TSOPanel = (Panel)_act.Controls[0];
                TSOPanel.Controls[0].Visible = false;
                if (TSOPanel.Controls.Count > 1)
                {
                    TSOPanel.Controls.RemoveAt(1);
                }
                TSOPanel.Controls.Add(TSO);
            }
            else
            {
                TSO.FormBorderStyle = FormBorderStyle.Sizable;
                TSO.Width = 800;
                TSO.Height = 600;
                // Uses the last MdiClient among the host's controls as the container.
                MdiClient oMDPanel = (from Control control in _act.Controls
                                      let MDP = control as MdiClient
                                      where MDP != null
                                      select MDP).LastOrDefault<MdiClient>();
                // The form is attached to the MDI client only the first time; later calls only
                // bring it to the front.
                bool TSOIsNew = oMDPanel.Controls.Contains(TSO) == false;
                if (TSOIsNew)
                {
                    TSO.MdiParent = _act;
                    oMDPanel.Controls.Add(TSO);
                }
                TSO.BringToFront();
            }
        }
        private void LoadPastDueField()
        {
            MutableEntityFieldDescriptor[] fields = (MutableEntityFieldDescriptor[])GetMutableFieldDescriptors(GetContacts(_act.ActFramework));
            // Matches the display name without regard to case; if no field matches this stays
            // null, and UpdatePastDueTotal reports that.
            pastDueTotalField = fields.FirstOrDefault(x => x.DisplayName.ToLower() == "past due total");
        }
        private void HandleRefresh(object sender, EventArgs e)
        {
            UpdatePastDueTotal();
        }
        private void UpdatePastDueTotal()
        {
            // Green is the default colour, and it turns red only when the total is above 50.
            tbPastDueTotal.BackColor = Color.Green;
            bool flag = pastDueTotalField != null;
            if (!flag)
            {
                tbPastDueTotal.Text = "Past Due field not found";
                return;
            }
            try
            {
                Contact contact = (Contact)_act.ApplicationState.CurrentContact;
                bool flag2 = contact == null;
                if (flag2)
                {
                    // With no current contact, the signed-in user's own contact is read instead.
                    contact = (Contact)GetUserContact(_act.ActFramework.CurrentUser);
                }
                object oTotal = pastDueTotalField.GetValue(contact);
                string TOTAL_STR = (oTotal == null) ? null : oTotal.ToString();
                // A null field value counts as a total of 0.
                if (TOTAL_STR == null)
                {
                    TOTAL_STR = "0";
                }
                // Text that is not numeric throws here, and the catch leaves the old text on a
                // green background. For example "75.50" shows "Past Due: 75.50" in red, while
                // exactly 50 stays green.
                decimal dTotal = Convert.ToDecimal(TOTAL_STR);
                tbPastDueTotal.Text = "Past Due: " + dTotal.ToString();
                bool flag4 = decimal.Compare(dTotal, 50m) > 0;
                if (flag4)
                {
                    tbPastDueTotal.BackColor = Color.Red;
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged and are not rethrown.
                LogWithLevel(GetLoggerInstance(), ex.ToString(), LogLevel.ERROR);
            }
        }
        /// <summary>
        /// Returns the first opportunity product field whose display name equals OppAlias exactly,
        /// with case counting, or null if none matches.
        /// </summary>
        public DBFieldDescriptor ProdServFed(string OppAlias, ActFramework fwk)
        {
            DBFieldDescriptor[] oppProdMgrFld = (DBFieldDescriptor[])GetEntityFieldDescriptors(((ProductManager)GetProducts(fwk)).OpportunityProductManager);
            DBFieldDescriptor PSFED_FLD = null;
            for (int fMgr = 0; fMgr < oppProdMgrFld.Length; fMgr++)
            {
                bool IsPrep = string.Equals(oppProdMgrFld[fMgr].DisplayName, OppAlias);
                if (IsPrep)
                {
                    PSFED_FLD = oppProdMgrFld[fMgr];
                    break;
                }
            }
            return PSFED_FLD;
        }

        public static IMsgSetRequest NewQBMsgSetRequest(QBSessionManager SM, short Version)
        {
            // Any country other than "US" gets a "CA" set at 8.0 with a 6.0 qbXML header, and
            // version detection is skipped.
            bool isUS = string.Equals(QBCountry, "US");
            if (!isUS)
            {
                QBXMLVersion = "<?qbxml version=\"6.0\"?>";
                return SM.CreateMsgSetRequest("CA", 8, 0);
            }

            if (!VersionChecked)
            {
                // A separate session is opened only to ask for the supported version and is closed
                // before the request is built on SM.
                QBSessionManager QBSM = new QBSessionManagerClass();
                QBSM.OpenConnection("APP_ID_PLACEHOLDER", "QSales for Act");
                QBSM.BeginSession("", ENOpenMode.omDontCare);
                double RQ_VERSION = GetQBVersion(QBSM);
                QBSM.EndSession();
                QBSM.CloseConnection();

                // Rounds the reported version down to the nearest listed one, so 7.5 gives 7.0.
                // Below 1.1 no branch matches and QBFCVersion keeps its earlier value.
                if (RQ_VERSION >= 8)
                {
                    QBXMLVersion = "<?qbxml version=\"8.0\"?>";
                    QBFCVersion = 8d;
                }
                else if (RQ_VERSION >= 7)
                {
                    QBXMLVersion = "<?qbxml version=\"7.0\"?>";
                    QBFCVersion = 7d;
                }
                else if (RQ_VERSION >= 6)
                {
                    QBXMLVersion = "<?qbxml version=\"6.0\"?>";
                    QBFCVersion = 6d;
                }
                else if (RQ_VERSION >= 5)
                {
                    QBXMLVersion = "<?qbxml version=\"5.0\"?>";
                    QBFCVersion = 5d;
                }
                else if (RQ_VERSION >= 4)
                {
                    QBXMLVersion = "<?qbxml version=\"4.0\"?>";
                    QBFCVersion = 4d;
                }
                else if (RQ_VERSION >= 3)
                {
                    QBXMLVersion = "<?qbxml version=\"3.0\"?>";
                    QBFCVersion = 3d;
                }
                else if (RQ_VERSION >= 2)
                {
                    QBXMLVersion = "<?qbxml version=\"2.0\"?>";
                    QBFCVersion = 2d;
                }
                else if (RQ_VERSION >= 1.1)
                {
                    QBXMLVersion = "<?qbxml version=\"1.1\"?>";
                    QBFCVersion = 1d;
                }
                // Set even when no branch matched, so detection does not run again.
                VersionChecked = true;
            }

            // The stored version is cast to short as the major version, with minor version 0.
            return SM.CreateMsgSetRequest("US", (short)QBFCVersion, 0);
        }
        #endregion
    }
}

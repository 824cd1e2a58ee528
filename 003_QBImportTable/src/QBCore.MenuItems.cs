/*
 * Adds and removes command entries in the host application's "Standard" command bar and handles
 * the commands they trigger. Each entry is keyed by a URN whose text before the last dot names the
 * parent control it sits under. The add methods first remove any entry already registered under
 * that URN, then link the URN to a handler. BeforeLogoff undoes the registrations and event
 * subscriptions. The handlers either open modal dialogs or, in QBInvoice, look up the contact's
 * stored internal ID and send a single display-add transaction request through a QBFC session.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Act.UI;
using Act.UI.Core;
using Act.Framework.Contacts;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    public partial class QBCore : Act.UI.IPlugin
    {
        /// <summary>
        /// Puts the same URN in two places: as an item in the parent control's drop-down and as a
        /// button directly on the Standard bar. The icon path is always loaded here, so an empty
        /// path fails, unlike in AddMenuItem.
        /// </summary>
        public void AddMenuItemToolBar(bool sep, string hIcon, string urn, string MenuText, CommandHandler Handler)
        {
            Icon ico;
            CommandBarButton cmdBtn;
            CommandBarButton toolBarBtn;
            ico = new Icon(hIcon);
            if (MenuItemExists(urn))
            {
                RemoveMenuItem(urn);
            }
            // The parent is found from the URN, e.g. "QBImportTable.QBSendInvoice" looks up the
            // control "QBImportTable".
            CommandBarControl onCommandBar = (Act.UI.Core.CommandBarControl)_act.MenuBar.CommandBars["Standard"].Controls[GetParentControlURN(urn)];
            cmdBtn = new CommandBarButton(MenuText, MenuText, null, urn, ico, CommandBarControl.ItemDisplayStyle.TextAndImage, sep);
            // The button is built with text and image but then shown as text only, so the menu
            // entry shows just its caption.
            cmdBtn.DisplayStyle = CommandBarControl.ItemDisplayStyle.TextOnly;
            // Clicks on this URN reach Handler until RemoveMenuItem calls RemoveCommandHandler for
            // the same URN.
            _act.RegisterCommandHandler(urn, Handler, RegisterType.UseMethodName);
            onCommandBar.Toolbar.Items.Add(cmdBtn);
            CommandBar toolBar = (Act.UI.Core.CommandBar)_act.MenuBar.CommandBars["Standard"];
            toolBarBtn = new CommandBarButton(MenuText, MenuText, null, urn, ico, CommandBarControl.ItemDisplayStyle.TextOnly, sep);
            toolBar.Controls.Add(toolBarBtn);
        }

        /// <summary>
        /// Same registration as AddMenuItemToolBar, but no icon is used when the path is null or
        /// empty. If the parent control is not found, the button goes straight onto the Standard
        /// bar.
        /// </summary>
        public void AddMenuItem(bool sep, string hIcon, string urn, string MenuText, CommandHandler Handler)
        {
            Icon ico;
            CommandBarButton cmdBtn;

            if (string.IsNullOrEmpty(hIcon))
            {
                ico = null;
            }
            else
            {
                ico = new Icon(hIcon);
            }
            if (MenuItemExists(urn)) //If URN exists then it is created again
            {
                RemoveMenuItem(urn);
            }
            Act.UI.Core.CommandBarControl onCommandBar = (Act.UI.Core.CommandBarControl)_act.MenuBar.CommandBars["Standard"].Controls[GetParentControlURN(urn)];
            cmdBtn = new CommandBarButton(MenuText, MenuText, null, urn, ico, CommandBarControl.ItemDisplayStyle.TextAndImage, sep);
            cmdBtn.DisplayStyle = CommandBarControl.ItemDisplayStyle.TextOnly;
            _act.RegisterCommandHandler(urn, Handler, RegisterType.UseMethodName);   //__Link Command to Method 
            if (onCommandBar != null)
                onCommandBar.Toolbar.Items.Add(cmdBtn);                             //__Add Menu Item
            else
                _act.MenuBar.CommandBars["Standard"].Controls.Add(cmdBtn);
        }

        /// <summary>
        /// The handler is unregistered first. The control is then looked up by URN and taken out of
        /// its parent's drop-down items, which is where both add methods put it when a parent
        /// exists.
        /// </summary>
        public void RemoveMenuItem(string urn)
        {
            // Remove the Command from the Menu Bar
            _act.RemoveCommandHandler(urn);
            Act.UI.Core.CommandBarControl menuItem = (Act.UI.Core.CommandBarControl)_act.MenuBar.CommandBars["Standard"].Controls[urn];
            Act.UI.Core.CommandBarControl onCommandBar = (Act.UI.Core.CommandBarControl)_act.MenuBar.CommandBars["Standard"].Controls[GetParentControlURN(urn)];
            onCommandBar.Toolbar.Items.Remove(menuItem);
        }

        /// <summary>
        /// An entry exists when the Standard bar's control indexer returns a non-null control for
        /// the URN.
        /// </summary>
        public bool MenuItemExists(string urn)
        {
            if (_act.MenuBar.CommandBars["Standard"].Controls[urn] == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the last dot splits the URN, e.g. "A.B.C" gives parent "A.B".
        /// </summary>
        public string GetParentControlURN(string urn)
        {
            // A URN with no dot has no parent control: its button goes on the tool bar itself.
            return urn.LastIndexOf(".") < 0 ? "" : urn.Substring(0, urn.LastIndexOf("."));
        }

        /// <summary>
        /// Clears the plugin's state flags, then tears down in three separate try blocks. A failure
        /// while removing menu items still lets the toolbar items and the event handlers be
        /// removed, and all errors are swallowed.
        /// </summary>
        public void BeforeLogoff(object Sender, EventArgs e)
        {
            IsInitialized = false;
            IsBusy = false;

            // Remove the Menu Commands 

            try
            {
                // Remove Menu Items
                RemoveMenuItem("QBImportTable.QBTransfer");
                RemoveMenuItem("QBImportTable.QBInterface");
                RemoveMenuItem("QBImportTable.QBCreateInterface");
                RemoveMenuItem("QBImportTable.QBLinkWizard");
                RemoveMenuItem("QBImportTable.QBLinkVendorWizard");
            }
            catch
            {
            }

            // Remove ToolBar Menu Items
            try
            {
                // Remove Toolbar Items
                RemoveMenuItemToolBar("QBImportTable.QBSendSalesRcpt");
                RemoveMenuItemToolBar("QBImportTable.QBSendInvoice");
            }
            catch
            {
            }

            // Remove Event Handlers
            try
            {
                // Unsubscribing with new delegate instances works because delegate removal matches
                // on target and method, not on the instance.
                _act.CViewLoaded -= new ViewEventHandler(OnViewChanged);
                _act.CViewLoaded -= new ViewEventHandler(actApplication_CViewLoaded);
                _act.State.LayoutLoaded -= new ActApplicationState.LayoutChangeHandler(ApplicationState_LayoutLoaded);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows the dialog modally and disposes it once it closes. The string argument is not
        /// read, and the same holds for the other dialog handlers below.
        /// </summary>
        public void CK_Import(string sDummy)
        {
            Import imp = new Import(_act);
            imp.ShowDialog();
            imp.Dispose();
        }

        public void LinkWizard(string sDummy)
        {
            ContactLink dlgHelper = new ContactLink();
            dlgHelper.ShowDialog();
            dlgHelper.Dispose();
        }

        public void LinkVendorWizard(string sDummy)
        {
            VendorLink dlgHelper = new VendorLink();
            dlgHelper.ShowDialog();
            dlgHelper.Dispose();
        }

        public void InstallationWizard(string sDummy)
        {
            InstallationWizard dlgHelper = new InstallationWizard();
            dlgHelper.ShowDialog();
            dlgHelper.Dispose();
        }

        /// <summary>
        /// Resolves which contact the transaction is for, reads its internal ID, and stops with a
        /// message if there is none. It then opens a session, builds one display-add request whose
        /// type follows the transaction button's caption, and sends it.
        /// </summary>
        public void QBInvoice()
        {
            string strQBInternalID = "";
            string qbRecordType = "";
            IMsgSetRequest oReqMsgSet = null;
            IMsgSetResponse oMsgSetResp = null;
            ITxnDisplayAdd oTxnDisplayAdd = null;

            Contact oPerson = (Contact)(ActApplication.Current.ActiveContact);          // Own Contact

            try
            {
                // In the Company view the target becomes the first contact of the current company
                // with a non-empty internal ID. If no contact has one, oPerson is null.
                if (_act.CurrentViewName == "Company")
                {
                    ContactList searchContacts = (ContactList)(_act.State.CurrentCompany.GetContacts(null));
                    int QBidIndex = -1;
                    for (int i = 0; i < searchContacts.Count; i++)
                    {
                        string QBidStr = "";

                        try
                        {
                            // A missing field value makes GetValue or ToString throw. That contact
                            // is then skipped as unlinked.
                            QBidStr = fd_QBInternalID.GetValue(searchContacts[i]).ToString();
                        }
                        catch
                        {
                            // Keep Going           
                        }

                        if (QBidStr != "")
                        {
                            QBidIndex = i;
                            break;
                        }
                    }

                    if (QBidIndex != -1)
                        oPerson = searchContacts[QBidIndex];
                    else
                        oPerson = null;
                }
            }
            catch
            {
                // Keep Going
            }

            // With a null or unlinked oPerson, the read below throws, so the ID stays empty and
            // the "not linked" message is shown.
            strQBInternalID = "";

            try
            {
                strQBInternalID = fd_QBInternalID.GetValue(oPerson).ToString();
            }
            catch
            {
                // Keep Going           
            }

            // "0" is treated the same as an empty ID.
            if (strQBInternalID == "" || strQBInternalID == "0")
            {
                MessageBox.Show("The current contact is not linked to a QuickBooks record.");
                return;
            }

            var oSessionManager = new QBSessionManagerClass();
            // The connection and session must be open before a request set can be created. Every
            // return after this point ends the session and closes the connection first.
            oSessionManager.OpenConnection("", "QSales");
            oSessionManager.BeginSession("", ENOpenMode.omDontCare);

            // Create a message set req object
            oReqMsgSet = (IMsgSetRequest)oSessionManager.CreateMsgSetRequest(6);
            oReqMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
            oTxnDisplayAdd = (ITxnDisplayAdd)oReqMsgSet.AppendTxnDisplayAddRq();
            // The request targets the entity whose list ID is the contact's stored internal ID.
            oTxnDisplayAdd.EntityRef.ListID.SetValue(strQBInternalID);

            // The transaction type is chosen by matching the button caption the menu items set
            // exactly; if the caption changes, no branch matches and no type is set before the
            // request is sent.
            if (btn_CreateTransaction.Text == "Create Estimate")
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatEstimate);
            }
            else if (btn_CreateTransaction.Text == tsmi_CreateInvoice.Text)
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatInvoice);
            }
            else if (btn_CreateTransaction.Text == "Create Sales Receipt")
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatSalesReceipt);
            }
            else if (btn_CreateTransaction.Text == "Create Sales Order")
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatSalesOrder);
            }
            else if (btn_CreateTransaction.Text == "Receive Payment")
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatReceivePayment);
            }
            else if (btn_CreateTransaction.Text == "Create Credit Memo")
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatCreditMemo);
            }
            else if (btn_CreateTransaction.Text == "Create Purchase Order")
            {
                oTxnDisplayAdd.TxnDisplayAddType.SetValue(ENTxnDisplayAddType.tdatPurchaseOrder);

                qbRecordType = "";
                try
                {
                    // The record type is read from the active contact, not from the company
                    // contact picked above.
                    qbRecordType = QB_RecordType.GetValue(ActApplication.Current.ActiveContact).ToString();
                }
                catch
                {
                    // Do Nothing, as field might not exist
                }

                // Only "Customer" and "Job" are refused. Any other value, including an empty one
                // when the field is missing, lets the purchase order go ahead.
                if (qbRecordType == "Customer" || qbRecordType == "Job")
                {
                    MessageBox.Show("A purchase order can only be created for a vendor.");
                    oSessionManager.EndSession();
                    oSessionManager.CloseConnection();
                    return;
                }
            }

            // The request set is sent, then the session is ended before the connection is closed,
            // the reverse of the order in which they were opened.
            oMsgSetResp = oSessionManager.DoRequests(oReqMsgSet);
            oSessionManager.EndSession();
            oSessionManager.CloseConnection();
        }
    }
}

/*
 * Builds an opportunity sub-toolbar, docks it into the host window's controls, and caches
 * QuickBooks class and item query responses. SetupToolbarOpp must run before AttachToToolbarOpp,
 * because the attach step reads toolStrip1 and inserts it beside the host's main toolbar or menu.
 * Each menu item and the two buttons route clicks to handlers that live elsewhere in the class.
 * CacheClass and CacheQBItems follow the same pattern: they open a QuickBooks session only while
 * their cache field is null, send one query, store the first response and close the session.
 */
using Act.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class QBCore : IPlugin
    {
        /// <summary>
        /// Empty body: any event wired to this handler does nothing.
        /// </summary>
        private void HandleEmptyEvent(object sender, EventArgs e)
        {
        }

        #region Toolbar
        /// <summary>
        /// Creates every toolbar item and wires its handler. Nothing is added to the host window
        /// until AttachToToolbarOpp runs.
        /// </summary>
        public void SetupToolbarOpp()
        {
            //Subtoolbar
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();

            //-----Insert new QB transaction button 
            #region transaction button
            this.btn_Convert = new System.Windows.Forms.ToolStripSplitButton();
            
            this.tsmi_ConvertToInvoice = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ConvertToEstimate = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ConvertToSalesOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ConvertToSalesReceipt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ConvertToCreditMemo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_ConvertToPO = new System.Windows.Forms.ToolStripMenuItem();   
            // Layout is suspended while items are configured. It is resumed at the end of this
            // method, so the strip lays out once instead of after every property change.
            this.toolStrip1.SuspendLayout();
            
            //****quote convert toolbar
            // 
            // btn_Convert
            // 
            this.btn_Convert.ImageTransparentColor = System.Drawing.Color.Magenta;
            // The split button's dropdown holds six conversion targets. Each one raises its own
            // Click handler, which is separate from the button's main ButtonClick.
            this.btn_Convert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_ConvertToInvoice,
            this.tsmi_ConvertToEstimate,
            this.tsmi_ConvertToSalesOrder,
            this.tsmi_ConvertToSalesReceipt,
            this.tsmi_ConvertToCreditMemo,
            this.tsmi_ConvertToPO});
            this.btn_Convert.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;            
            // 
            // tsmi_ConvertToInvoice
            // 
            this.tsmi_ConvertToInvoice.Name = "tsmi_ConvertToInvoice";
            this.tsmi_ConvertToInvoice.Size = new System.Drawing.Size(206, 22);
            this.tsmi_ConvertToInvoice.Text = "To Invoice";
            this.tsmi_ConvertToInvoice.Click += new System.EventHandler(this.tsmi_ConvertToInvoice_Click);
            // 
            // tsmi_ConvertToEstimate
            // 
            this.tsmi_ConvertToEstimate.Name = "tsmi_ConvertToEstimate";
            this.tsmi_ConvertToEstimate.Size = new System.Drawing.Size(206, 22);
            this.tsmi_ConvertToEstimate.Text = "To Estimate";
            this.tsmi_ConvertToEstimate.Click += new System.EventHandler(this.tsmi_ConvertToEstimate_Click);
            // 
            // tsmi_ConvertToSalesOrder
            // 
            this.tsmi_ConvertToSalesOrder.Name = "tsmi_ConvertToSalesOrder";
            this.tsmi_ConvertToSalesOrder.Size = new System.Drawing.Size(206, 22);
            this.tsmi_ConvertToSalesOrder.Text = "To Sales Order";
            this.tsmi_ConvertToSalesOrder.Click += new System.EventHandler(this.tsmi_ConvertToSalesOrder_Click);
            // 
            // tsmi_ConvertToSalesReceipt
            // 
            this.tsmi_ConvertToSalesReceipt.Name = "tsmi_ConvertToSalesReceipt";
            this.tsmi_ConvertToSalesReceipt.Size = new System.Drawing.Size(206, 22);
            this.tsmi_ConvertToSalesReceipt.Text = "To Sales Receipt";
            this.tsmi_ConvertToSalesReceipt.Click += new System.EventHandler(this.tsmi_ConvertToSalesReceipt_Click);
            // 
            // tsmi_ConvertToCreditMemo
            // 
            this.tsmi_ConvertToCreditMemo.Name = "tsmi_ConvertToCreditMemo";
            this.tsmi_ConvertToCreditMemo.Size = new System.Drawing.Size(206, 22);
            this.tsmi_ConvertToCreditMemo.Text = "To Credit Memo";
            this.tsmi_ConvertToCreditMemo.Click += new System.EventHandler(this.tsmi_ConvertToCreditMemo_Click);
            // 
            // tsmi_ConvertToPO
            // 
            this.tsmi_ConvertToPO.Name = "tsmi_ConvertToPO";
            this.tsmi_ConvertToPO.Size = new System.Drawing.Size(206, 22);
            this.tsmi_ConvertToPO.Text = "To Purchase Order";
            this.tsmi_ConvertToPO.Click += new System.EventHandler(this.tsmi_ConvertToPO_Click);
            #endregion
            
            // 
            // btn_Convert
            //                    
            this.btn_Convert.Name = "btn_Convert";
            // The split button's face reads the same as the first dropdown item. Clicking the face
            // raises btn_Convert_ButtonClick, not tsmi_ConvertToInvoice_Click.
            this.btn_Convert.Text = "To Invoice";
            this.btn_Convert.Size = new System.Drawing.Size(123, 22);
            this.btn_Convert.ButtonClick += new System.EventHandler(this.btn_Convert_ButtonClick);
            
            // 
            // btnEdit
            //
            this.btn_EditTransaction = new System.Windows.Forms.ToolStripButton();
            this.btn_EditTransaction.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btn_EditTransaction.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btn_EditTransaction.Name = "btn_EditTransaction";
            this.btn_EditTransaction.Text = "Edit";
            this.btn_EditTransaction.Size = new System.Drawing.Size(128, 22);
            this.btn_EditTransaction.Click += new System.EventHandler(this.btn_EditTransaction_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btn_Convert,
            this.btn_EditTransaction
            });

            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(775, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // ResumeLayout(false) skips the pending layout pass, and PerformLayout then runs
            // exactly one.
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
        }
        /// <summary>
        /// Finds where the sub-toolbar goes in _act.Controls and inserts it there. A failed search
        /// only shows a message; the method still goes on to attach the strip.
        /// </summary>
        public void AttachToToolbarOpp()
        {
            // With overflow off, items that do not fit are not moved into an overflow dropdown.
            this.toolStrip1.CanOverflow = false;
            // The count is taken before the strip is added, so neither search loop can match the
            // new strip itself.
            int count = _act.Controls.Count;
            int idx = -1;

            //look for the main toolbar
            try
            {
                // A linear search by control name. The first control named "toolStripMain" wins,
                // and idx stays -1 if none matches.
                for (int i = 0; i < count; i++)
                {
                    if (_act.Controls[i].Name == "toolStripMain")
                    {
                        idx = i;
                        break;
                    }
                }
            }
            catch
            {
                // The message is shown, but execution continues to the menu fallback below with
                // idx still at -1.
                MessageBox.Show("Unable to locate the main toolbar.");
            }

            try
            {
                //fall back to the main menu
                if (idx == -1)
                {
                    // Runs only when no main toolbar was found, and uses the first control named
                    // "menuStripMain".
                    for (int i = 0; i < count; i++)
                    {
                        if (_act.Controls[i].Name == "menuStripMain")
                        {
                            idx = i;
                            break;
                        }
                    }
                }

                //attach sub_toolbar 
                _act.Controls.AddRange(new System.Windows.Forms.Control[] { this.toolStrip1 });
                // Moves the strip to the index the main toolbar or menu held, shifting that
                // control one place later. If neither was found, idx is -1, which WinForms treats
                // as the end of the collection.
                _act.Controls.SetChildIndex(this.toolStrip1, idx);
            }
            catch
            {
                MessageBox.Show("Unable to attach the toolbar.");
            }
        }
        #endregion Toolbar

        #region OnButtonClick
        
        /// <summary>
        /// Opens the Customize dialog modally, centred on the screen, and disposes it when it
        /// closes.
        /// </summary>
        public void btn_Customize_Click(object sender, EventArgs e)
        {
            using (Customize cu = new Customize())
            {
                cu.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                cu.ShowDialog();
            }
            // Reloads settings once the dialog has closed, whatever result it returned, so changes
            // take effect at once.
            LoadCustomizeConfig();
        }
        #endregion
        #region QuickBooks 

        /// <summary>
        /// Fills QBClassCache with the response to one class query. Once the field is set, later
        /// calls skip the QuickBooks round trip entirely.
        /// </summary>
        public void CacheClass()
        {
            // The session manager is created on every call, even when the cache is already filled
            // and no connection is opened.
            Keystroke.InteropQBFC8.QBSessionManager sessionManager = new Keystroke.InteropQBFC8.QBSessionManager();

            bool bSuccess = false;
            bool cSuccess = false;

            try
            {
                try
                {
                    // A non-null cache counts as a hit. It is never re-validated or refreshed
                    // here.
                    if (QBClassCache != null)
                    {
                        bSuccess = true;
                    }
                }
                catch
                {
                    //No op
                }

                if (!bSuccess)
                {
                    // The connection and session must be opened in this order before a request set
                    // can be created. They are closed below in reverse order: EndSession, then
                    // CloseConnection.
                    sessionManager.OpenConnection("YOUR_APP_ID", "QSales CRM Connector");
                    sessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);

                    Keystroke.InteropQBFC8.IMsgSetRequest requestSet = sessionManager.CreateMsgSetRequest("US", 6, 0);
                    // Tells QuickBooks to keep processing the remaining requests in the set if one
                    // fails. Only one request is appended here.
                    requestSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    Keystroke.InteropQBFC8.IClassQuery iClassQuery = requestSet.AppendClassQueryRq();

                    // DoRequests sends the whole message set in one call and returns the matching
                    // response set.
                    Keystroke.InteropQBFC8.IMsgSetResponse responseSet = (Keystroke.InteropQBFC8.IMsgSetResponse)sessionManager.DoRequests(requestSet);
                    //This will return one response object for each request added to the message set.
                    QBClassCache = (Keystroke.InteropQBFC8.IResponse)responseSet.ResponseList.GetAt(0);


                    // cSuccess is set only after the response has been stored. The session-closing
                    // code below therefore runs only when the query itself completed.
                    cSuccess = true;
                }

                if (cSuccess)
                {

                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as its full text to the user and is not rethrown. The
                // catch ends the session only if cSuccess was already set, which means the failure
                // came from EndSession or CloseConnection.
                MessageBox.Show(ex.ToString());

                if (cSuccess)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
        }

        /// <summary>
        /// Same flow as CacheClass, but for items, with the result stored in QBItemCache. Because
        /// this method is static, QBItemCache must be a static field shared by every QBCore
        /// instance.
        /// </summary>
        public static void CacheQBItems()
        {
            Keystroke.InteropQBFC8.QBSessionManager sessionManager = new Keystroke.InteropQBFC8.QBSessionManager();

            bool bSuccess = false;
            bool cSuccess = false;

            try
            {
                try
                {
                    if (QBItemCache != null)
                    {
                        bSuccess = true;
                    }
                }
                catch
                {
                    //No op
                }

                if (!bSuccess)
                {
                    sessionManager.OpenConnection("YOUR_APP_ID", "QSales CRM Connector");
                    sessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);

                    Keystroke.InteropQBFC8.IMsgSetRequest requestSet = sessionManager.CreateMsgSetRequest("US", 6, 0);
                    requestSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    // This appends an item query with no filters set on it before the request set
                    // is sent.
                    Keystroke.InteropQBFC8.IItemQuery iItemQuery = requestSet.AppendItemQueryRq();

                    Keystroke.InteropQBFC8.IMsgSetResponse responseSet = (Keystroke.InteropQBFC8.IMsgSetResponse)sessionManager.DoRequests(requestSet);
                    //This will return one response object for each request added to the message set.
                    QBItemCache = (Keystroke.InteropQBFC8.IResponse)responseSet.ResponseList.GetAt(0);


                    cSuccess = true;
                }

                if (cSuccess)
                {

                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                // This behaves like the CacheClass handler: the error is shown to the user, and
                // the session is closed only when cSuccess was set.
                MessageBox.Show(ex.ToString());

                if (cSuccess)
                {
                    sessionManager.EndSession();
                    sessionManager.CloseConnection();
                }
            }
        }
        #endregion
    }
}

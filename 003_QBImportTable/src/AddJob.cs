/*
 * Adds a customer record under the parent whose ListID is passed in, looks that record up again to
 * get its own ListID, and then asks the accounting application to show it. The constructor stores
 * the parent id in QBID after InitializeComponent has built the controls. Submitting runs three
 * sessions in a row, and each one opens a connection, sends one request set and closes again. The
 * first session adds the record, the second finds its ListID by matching the name, and the third
 * sends a ListDisplayMod for that ListID. All captions and control names come through
 * GetResourceString.
 */
#pragma warning disable
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;

namespace QBImportTable
{
    // Add Job
    public class AddJob : System.Windows.Forms.Form
    {
        /// <summary>
        /// qid becomes QBID, the ListID that the added record is placed under.
        /// </summary>
        public AddJob(string qid)
        {
            QBID = "";
            components = null;
            InitializeComponent();
            QBID = qid;
        }

        public void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        public void s_Click(object sender, System.EventArgs e)
        {
            // An empty name stops here, before any connection is opened; a name made only of
            // spaces still gets through.
            if (textEdit1.Text == "")
            {
                MessageBox.Show(GetResourceString(490));
                return;
            }

            QBSessionManager sessionManager = new QBSessionManagerClass();
            sessionManager.OpenConnection(GetResourceString(542), GetResourceString(552));
            sessionManager.BeginSession("", ENOpenMode.omDontCare);
            IMsgSetRequest request = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(sessionManager, 6);
            // With roeContinue, one failed request does not abort the others in the set, although
            // each set here holds a single request.
            request.Attributes.OnError = ENRqOnError.roeContinue;
            ICustomerAdd customerAdd = (ICustomerAdd)request.AppendCustomerAddRq();
            customerAdd.Name.SetValue(textEdit1.Text);
            // Setting ParentRef makes the new record a child of the customer identified by QBID.
            customerAdd.ParentRef.ListID.SetValue(QBID);
            IMsgSetResponse addResponse = (IMsgSetResponse)sessionManager.DoRequests(request);
            sessionManager.EndSession();
            sessionManager.CloseConnection();
            // The set held one add request, so only the response at index 0 is checked, and its
            // severity is compared as text.
            IResponse addResult = (IResponse)((IResponseList)addResponse.ResponseList).GetAt(0);
            if (Convert.ToString(addResult.StatusSeverity) == "Error")
            {
                MessageBox.Show(GetResourceString(576));
                return;
            }

            string listId = "";
            try
            {
                sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection(GetResourceString(542), GetResourceString(552));
                sessionManager.BeginSession("", ENOpenMode.omDontCare);
                request = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(sessionManager, 6);
                request.Attributes.OnError = ENRqOnError.roeContinue;
                ICustomerQuery customerQuery = (ICustomerQuery)request.AppendCustomerQueryRq();
                // The modified-date window runs from one day before now to one day after, so at
                // noon it covers noon yesterday to noon tomorrow and takes in a record that was
                // just added.
                customerQuery.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(DateTime.Now.AddDays(-1d), true);
                customerQuery.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DateTime.Now.AddDays(1d), true);
                IMsgSetResponse response = (IMsgSetResponse)sessionManager.DoRequests(request);
                IResponseList responseList = (IResponseList)response.ResponseList;
                sessionManager.EndSession();
                sessionManager.CloseConnection();
                Application.DoEvents();

                bool found = false;
                // The found flag ends the outer loop, because the inner break only leaves the loop
                // over one response's records.
                for (int i = 0; i <= responseList.Count - 1; i++)
                {
                    if (found)
                    {
                        break;
                    }

                    IResponse qbResponse = (IResponse)responseList.GetAt(i);
                    if (qbResponse.Detail == null)
                    {
                        continue;
                    }

                    short responseType = ((IResponseType)qbResponse.Type).GetValue();
                    // Only responses with type code 1015 are read as customer lists, and the
                    // others are skipped.
                    if (responseType != 1015)
                    {
                        continue;
                    }

                    ICustomerRetList customerRetList = (ICustomerRetList)qbResponse.Detail;
                    for (int j = 0; j <= customerRetList.Count - 1; j++)
                    {
                        ICustomerRet customerRet = (ICustomerRet)customerRetList.GetAt(j);
                        // The first record whose name exactly matches the typed text
                        // (case-sensitive) supplies listId.
                        if ((string)customerRet.Name.GetValue() == textEdit1.Text)
                        {
                            listId = (string)customerRet.ListID.GetValue();
                            found = true;
                            break;
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show(GetResourceString(576));
            }

            // A new session is opened because the query session was already closed above.
            QBSessionManager displaySession = new QBSessionManagerClass();
            displaySession.OpenConnection(GetResourceString(542), GetResourceString(552));
            displaySession.BeginSession("", ENOpenMode.omDontCare);
            IMsgSetRequest displayRequest = (IMsgSetRequest)QBCore.NewQBMsgSetRequest(displaySession, 6);
            displayRequest.Attributes.OnError = ENRqOnError.roeContinue;
            IListDisplayMod listDisplayMod = (IListDisplayMod)displayRequest.AppendListDisplayModRq();
            listDisplayMod.ListID.SetValue(listId);
            listDisplayMod.ListDisplayModType.SetValue(ENListDisplayModType.ldmtCustomer);
            displaySession.DoRequests(displayRequest);
            displaySession.EndSession();
            displaySession.CloseConnection();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components is set to null in the constructor and not assigned in
            // InitializeComponent, so only the base disposal runs unless something else sets it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            textEdit1 = new TextEdit();
            btn_Cancel = new SimpleButton();
            SubmitButton = new SimpleButton();
            ((ISupportInitialize)textEdit1.Properties).BeginInit();
            SuspendLayout();

            label1.AutoSize = true;
            label1.Location = new Point(12, 9);
            label1.Name = GetResourceString(660);
            label1.Size = new Size(55, 13);
            label1.TabIndex = 0;
            label1.Text = GetResourceString(676);

            textEdit1.Location = new Point(92, 6);
            textEdit1.Name = GetResourceString(696);
            textEdit1.Size = new Size(139, 20);
            textEdit1.TabIndex = 1;

            btn_Cancel.Location = new Point(137, 41);
            btn_Cancel.Name = GetResourceString(718);
            btn_Cancel.Size = new Size(75, 23);
            btn_Cancel.TabIndex = 2;
            btn_Cancel.Text = GetResourceString(742);
            btn_Cancel.Click += new System.EventHandler(btn_Cancel_Click);

            SubmitButton.Location = new Point(56, 41);
            SubmitButton.Name = GetResourceString(758);
            SubmitButton.Size = new Size(75, 23);
            SubmitButton.TabIndex = 3;
            SubmitButton.Text = GetResourceString(764);
            SubmitButton.Click += new System.EventHandler(s_Click);

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new Size(255, 69);
            Controls.Add(SubmitButton);
            Controls.Add(btn_Cancel);
            Controls.Add(textEdit1);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = GetResourceString(780);
            ShowIcon = false;
            Text = GetResourceString(796);
            ((ISupportInitialize)textEdit1.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        internal static string GetResourceString(int id)
        {
            // Every caption and control name in this form is fetched by integer id from
            // StringResources.StringTable and cast to string.
            return (string)StringResources.StringTable.Lookup(id);
        }

        public IContainer components;

        public System.Windows.Forms.Label label1;

        public TextEdit textEdit1;

        public SimpleButton btn_Cancel;

        public SimpleButton SubmitButton;

        public string QBID;
    }
}

/*
 * Adds a QuickBooks customer (job) from the form's text fields, looks up the new record's ListID,
 * and can then ask QuickBooks to open it for editing. The add, query and display steps each open,
 * use and close their own QBFC session, in that order. The parent reference comes from a field of
 * the contact held in CTact, which btn_SelectContact_Click sets through the contact picker.
 * btn_Ok_Click saves the checkbox choice and picks between CreateJobQB and CreateJobQBNoActRecord,
 * and the latter ends by refreshing the current view and closing the form.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Data;
using System.IO;
using Infragistics.Win;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Keystroke.InteropQBFC8;
using Act.Framework;

using Act.Framework.Contacts;



namespace QBImportTable
{
	/// <summary>
	/// Summary description for CreateJob.
	/// </summary>
	public partial class CreateJob : System.Windows.Forms.Form
	{
        public void CreateJobQBNoActRecord()
        {
            // Holds the status text of the add response, which is shown to the user if the add
            // step fails.
            string statusMessage = "";        // For success and error messages
            bool error = false;
            // Stays empty unless the query step finds a customer whose name equals the job name.
            string listId = "";

            // parentField's value on CTact supplies the parent ListID for the new job.
            ContactFieldDescriptor parentField = (ContactFieldDescriptor)LookupConfig((string)LookupById(9726));
            ContactFieldDescriptor otherField = (ContactFieldDescriptor)LookupConfig((string)LookupById(9276));

            // An empty job name stops here, before any connection to QuickBooks is opened.
            if (txt_JobName.Text == "")
            {
                System.Windows.Forms.MessageBox.Show((string)LookupById(52424));
                return;
            }

            string parentListId = "";
            // If CTact is null or the field has no value, the exception is swallowed and
            // parentListId stays empty.
            try
            {
                parentListId = parentField.GetValue(CTact).ToString();
            }
            catch
            {
            }

            try
            {
                QBSessionManager sessionManager1 = new QBSessionManagerClass();
                sessionManager1.OpenConnection((string)LookupById(542), (string)LookupById(552));
                sessionManager1.BeginSession("", ENOpenMode.omDontCare);
                //To add an account you need to create an IMsgSetRequest
                IMsgSetRequest requestSet = sessionManager1.CreateMsgSetRequest("CA", 6, 0);
                // With roeContinue, QuickBooks keeps processing the set after an error and reports
                // the failure in the response status instead.
                requestSet.Attributes.OnError = ENRqOnError.roeContinue;
                ICustomerAdd customerAdd = (ICustomerAdd)requestSet.AppendCustomerAddRq();

                // Each field is set in its own try block, so a SetValue that throws leaves only
                // that field unset and the remaining fields are still filled.
                try
                {
                    customerAdd.ParentRef.ListID.SetValue(parentListId);
                }
                catch
                {
                }

                try
                {
                    customerAdd.Name.SetValue(txt_JobName.Text);
                }
                catch
                {
                }
                try
                {
                    customerAdd.CompanyName.SetValue(txt_CompanyName.Text);
                }
                catch
                {
                }

                try
                {
                    customerAdd.Contact.SetValue(txt_Contact.Text);
                }
                catch
                {
                }

                try
                {
                    // The bill address lines are filled in this order: contact, company, then the
                    // three address boxes in Addr3 to Addr5.
                    customerAdd.BillAddress.Addr1.SetValue(txt_Contact.Text);
                }
                catch
                {
                }

                try
                {
                    customerAdd.BillAddress.Addr2.SetValue(txt_CompanyName.Text);
                }
                catch
                {
                }

                try
                {
                    customerAdd.BillAddress.Addr3.SetValue(txt_Address1.Text);
                }
                catch
                {
                }
                try
                {
                    customerAdd.BillAddress.Addr4.SetValue(txt_Address2.Text);
                }
                catch
                {
                }

                try
                {
                    customerAdd.BillAddress.Addr5.SetValue(this.txt_Address3.Text);
                }
                catch
                {
                }
                try
                {
                    customerAdd.BillAddress.City.SetValue(txt_City.Text);

                }
                catch
                {
                }

                try
                {
                    customerAdd.BillAddress.State.SetValue(this.txt_State.Text);
                }
                catch
                {
                }
                try
                {
                    customerAdd.BillAddress.PostalCode.SetValue(this.txt_Zip.Text);

                }
                catch
                {
                }

                try
                {
                    customerAdd.Phone.SetValue(this.txt_Phone.Text);
                }
                catch
                {
                }
                try
                {
                    customerAdd.Fax.SetValue(this.txt_Fax.Text);
                }
                catch
                {
                }
                try
                {
                    customerAdd.Email.SetValue(this.txt_Email.Text);

                }
                catch
                {
                }
                //Make the request to QuickBooks
                IMsgSetResponse responseSet = sessionManager1.DoRequests(requestSet);

                //End the session and close the connection to QuickBooks
                sessionManager1.EndSession();
                sessionManager1.CloseConnection();

                //Get the response corresponding to the request
                string strStatus = "";
                // Only the first response is read, because the set holds a single add request. Any
                // status text other than the looked-up value counts as an error.
                strStatus = Convert.ToString(responseSet.ResponseList.GetAt(0).StatusMessage);
                statusMessage = strStatus;
                if (strStatus != (string)LookupById(31600))
                {
                    error = true;
                }
                // In this case the form is closed here, and error is also set, so the check after
                // the try block runs as well.
                if (strStatus.Contains(" is required. There are missing one or more required XML"))
                {
                    error = true;
                    System.Windows.Forms.MessageBox.Show(strStatus);
                    Close();
                }
            }
            catch
            {
                // Any exception during the add session sets error; statusMessage may still be
                // empty at that point.
                error = true;
            }

            if (error)
            {
                System.Windows.Forms.MessageBox.Show(statusMessage);
                // Close does not leave this method, so the query, prompt and refresh steps below
                // still run.
                Close();
            }

            // A second session fetches customers modified from one day before now to one day
            // after, and looks for the new job by name. For example, a run at 10:00 covers 10:00
            // yesterday through 10:00 tomorrow.
            try
            {
                QBSessionManager sessionManager = new QBSessionManagerClass();
                sessionManager.OpenConnection((string)LookupById(542), (string)LookupById(552));

                //Start a session with QuickBooks
                sessionManager.BeginSession("", ENOpenMode.omDontCare);

                IMsgSetRequest request = sessionManager.CreateMsgSetRequest("CA", 6, 0);
                request.Attributes.OnError = ENRqOnError.roeContinue;
                ICustomerQuery CustomerQuery = request.AppendCustomerQueryRq();
                CustomerQuery.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(DateTime.Now.AddDays(-1d), true);
                CustomerQuery.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(DateTime.Now.AddDays(1d), true);

                //Make the request to QuickBooks
                IMsgSetResponse response = sessionManager.DoRequests(request);

                //Get the response list for iterating
                IResponseList responseList = response.ResponseList;

                // The session is closed before the results are walked, because the response
                // objects have already been returned by DoRequests. DoEvents lets the form process
                // pending messages.
                sessionManager.EndSession();
                sessionManager.CloseConnection();
                Application.DoEvents();

                int i = 0;
                while (i <= responseList.Count - 1)
                {
                    IResponse oResponse = (IResponse)responseList.GetAt(i);

                    // Responses without a Detail carry no records and are skipped.
                    bool responseExists = oResponse.Detail != null;

                    if (responseExists)
                    {
                        int responseType = (int)oResponse.Type.GetValue();
                        // Only responses whose type value equals 1015 are cast to a customer list.
                        if (responseType == 1015)
                        {
                            ICustomerRetList customerRetList = (ICustomerRetList)oResponse.Detail;

                            int p = 0;
                            while (p <= customerRetList.Count - 1)
                            {
                                ICustomerRet customerRet = (ICustomerRet)customerRetList.GetAt(p);
                                // The comparison is exact and case-sensitive. If several customers
                                // match, the ListID of the last one is kept.
                                if (customerRet.Name.GetValue() == txt_JobName.Text)
                                {
                                    listId = customerRet.ListID.GetValue();
                                }
                                p++;
                            }
                        }
                    }

                    i++;
                }
            }
            catch
            {
                // A failure in the query step sets error, so the prompt below is skipped and the
                // failure message is shown instead.
                System.Windows.Forms.MessageBox.Show("x");
                error = true;
            }

            if (!error)
            {
                string title;
                string message;

                message = (string)LookupById(52496);
                title = "Security Alert:";
                DialogResult Result;
                // Answering Yes sends a third request that asks QuickBooks to display the record
                // with ListID listId in edit mode.
                Result = System.Windows.Forms.MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                bool diagBool = Result == DialogResult.Yes;
                if (diagBool)
                {
                    QBSessionManager sessionManager2 = new QBSessionManagerClass();
                    sessionManager2.OpenConnection((string)LookupById(542), (string)LookupById(552));
                    sessionManager2.BeginSession("", ENOpenMode.omDontCare);
                    IMsgSetRequest displayRequest = sessionManager2.CreateMsgSetRequest("CA", 6, 0);
                    displayRequest.Attributes.OnError = ENRqOnError.roeContinue;
                    IListDisplayMod listDisplayMod = (IListDisplayMod)displayRequest.AppendListDisplayModRq();
                    listDisplayMod.ListID.SetValue(listId);
                    listDisplayMod.ListDisplayModType.SetValue(ENListDisplayModType.ldmtEdit);
                    IMsgSetResponse displayResponse = sessionManager2.DoRequests(displayRequest);
                    IResponseList displayResponseList = displayResponse.ResponseList;
                    sessionManager2.EndSession();
                    sessionManager2.CloseConnection();
                }
            }
            else
            {
                // This is reached when either the add step or the query step set error.
                System.Windows.Forms.MessageBox.Show((string)LookupById(52610));
            }

            // Runs on both the success path and the error path, so the current view reflects
            // whatever was added before the form closes.
            RefreshView3(QBCore._act, GetCurrentView(QBCore._act).ToString());
            Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose( bool disposing )
		{
			// disposing is true when the call comes from Dispose(), so the designer components are
			// released. From a finalizer, only the base cleanup runs.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public void btn_Ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The file is overwritten rather than appended to, and it holds a single line,
				// "True" or "False". A failure to write is ignored, and the job is still created.
				System.IO.StreamWriter sw = new System.IO.StreamWriter(JobPrefPath, false);

				sw.WriteLine(defaultCheckBox.Checked.ToString());
				sw.Close();
			}
			catch
			{
			}

			bool c = defaultCheckBox.Checked;
			// When checked, CreateJobQB runs; otherwise the job is created without a contact
			// record by CreateJobQBNoActRecord.
			if (c)
			{
				CreateJobQB();
			}
			else
			{
				CreateJobQBNoActRecord();
			}
		}

		public void btn_SelectContact_Click(object sender, System.EventArgs e)
		{
			// The picker opens only when the selected-contact option is chosen.
			bool b = rad_SelectedContact.Checked != true;
			if (b)
				return;

			ContactPicker cPicker = new ContactPicker();

			cPicker.StartPosition = FormStartPosition.CenterScreen;

			// The picker is modal and reports its choice through QBCore.ContactLinkBack as a GUID
			// string.
			cPicker.ShowDialog();

			cPicker.Dispose();

			try
			{
				// A null value means nothing was picked. A malformed GUID, or an empty result list
				// that makes cl[0] throw, ends up in the empty catch and leaves CTact unchanged.
				if (QBCore.ContactLinkBack != null)
				{
					Guid[] a = new Guid[1];
					a[0] = new Guid(QBCore.ContactLinkBack);

					ContactList cl = QBCore._act.ActFramework.Contacts.GetContactsByID(null, a);

					// CTact is the contact that CreateJobQBNoActRecord reads the parent ListID
					// from.
					CTact = cl[0];

					// Clearing the value keeps a later cancelled picker from reusing this choice.
					QBCore.ContactLinkBack = null;

					// The two labels show the linked contact's company, with a prefix, and its
					// full name.
					lbl_Link.Text = "n|" + cl[0].Company;

					lbl_Link2.Text = cl[0].FullName;
				}
			}
			catch
			{
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void groupControl1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{

		}
	}
}

/*
 * Creates a job record in QB under the customer linked to the current contact, then ties that job
 * back to a contact record. The job fields come from the form's text boxes and are sent as a
 * customer-add request. The new record's ListID is then found by querying recently modified
 * customers and matching the job name. The matched contact gets the ListID, the job name and the
 * form's address fields, and any configured custom fields are pushed to the job as data-extension
 * values. Each QB exchange opens and closes its own session, and one error flag decides which
 * later stages run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Act.Shared;
using Act.UI;
using Act.Framework.Contacts;

using Infragistics.Win;

using Keystroke.InteropQBFC8; //+v9.1.3.9 09/26/18 Add
using DevExpress.XtraTab;


namespace QBImportTable
{
    public partial class CreateJob : System.Windows.Forms.Form
    {
        /// <summary>
        /// NoInlining keeps the JIT from folding this method into its callers, so it always runs as
        /// its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateJobQB()
        {
            // Stays null until the search stage matches a QB record by name; the custom-field
            // stage reads its values from this contact.
            Contact co = null;
            string StatusMsg = "";
            // A single flag gates every later stage: once set, the search, the custom-field write
            // and the display prompt are all skipped, and the closing message is shown instead.
            bool Error_Job_Flg = false;
            // Filled only by the search stage; the custom-field and display requests target this
            // ListID, so it is still empty if no name matched.
            string JobListID = "";
            // Reused as scratch space, first for the search window's bounds and later for parsing
            // date-typed custom values.
            DateTime dtemp = default(DateTime);
            ContactFieldDescriptor CT_QBListID;
            ContactFieldDescriptor CT_JobName;
            // Both descriptors come from configuration keys; a direct cast throws if the
            // configured object is another type, and this line is outside any try block.
            CT_QBListID = (ContactFieldDescriptor)LookupConfig("QB_JobID");
            CT_JobName = (ContactFieldDescriptor)LookupConfig("QB_JobName");

            // An empty job name stops the method before any QB connection is opened, so nothing is
            // created and the form stays open.
            if (txt_JobName.Text == "")
            {
                MessageBox.Show((string)LookupById(52424));
                return;
            }

            // Holds the parent customer's ListID read from the contact CTact; a failed read leaves
            // it empty, and the job is then added with an empty parent reference.
            string sro = "";
            try { sro = CT_QBListID.GetValue(CTact).ToString(); }
            catch { }
            // Any exception in this stage, including a failure to connect, sets the error flag
            // without assigning StatusMsg, so the later message box may show an empty string.
            try
            {
                //Create a Job
                Keystroke.InteropQBFC8.QBSessionManager qbSessionManager = new Keystroke.InteropQBFC8.QBSessionManagerClass();
                // Every QB round trip in this method repeats the same open, begin, request, end
                // and close sequence with a fresh session manager, so no session outlives its own
                // stage.
                qbSessionManager.OpenConnection("com.qsalesfora", "QSales Synchronizer");
                qbSessionManager.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                // The request set uses the US locale and message version 6.0; all four request
                // sets in this method are built the same way.
                Keystroke.InteropQBFC8.IMsgSetRequest requestMsgSet = qbSessionManager.CreateMsgSetRequest("US", 6, 0);
                // With continue-on-error, a failing request in the set does not stop the ones
                // after it; this matters most for the batched custom-field set below.
                requestMsgSet.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                // A job is sent as a customer-add request; setting ParentRef below makes the new
                // record a child of the customer whose ListID was read from the contact.
                ICustomerAdd CA12 = (ICustomerAdd)requestMsgSet.AppendCustomerAddRq();

                //Build Job Object=================================================×
                try { CA12.ParentRef.ListID.SetValue(sro); }
                catch { }
                // Every field is set in its own try block, so one rejected value leaves that field
                // unset and the rest are still sent.
                try { CA12.Name.SetValue(txt_JobName.Text); }
                catch { }
                try { CA12.CompanyName.SetValue(txt_CompanyName.Text); }
                catch { }
                try { CA12.Contact.SetValue(txt_Contact.Text); }
                catch { }
                try { CA12.BillAddress.Addr1.SetValue(txt_Contact.Text); }
                catch { }
                try { CA12.BillAddress.Addr2.SetValue(txt_CompanyName.Text); }
                catch { }
                try { CA12.BillAddress.Addr3.SetValue(txt_Address1.Text); }
                catch { }
                try { CA12.BillAddress.Addr4.SetValue(txt_Address2.Text); }
                catch { }
                try { CA12.BillAddress.Addr5.SetValue(txt_Address3.Text); }
                catch { }
                try { CA12.BillAddress.City.SetValue(txt_City.Text); }
                catch { }
                try { CA12.BillAddress.State.SetValue(txt_State.Text); }
                catch { }
                try { CA12.BillAddress.PostalCode.SetValue(txt_Zip.Text); }
                catch { }
                try { CA12.Phone.SetValue(txt_Phone.Text); }
                catch { }
                try { CA12.Fax.SetValue(txt_Fax.Text); }
                catch { }
                try { CA12.Email.SetValue(txt_Email.Text); }
                catch { }
                //================================================================×

                Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet = qbSessionManager.DoRequests(requestMsgSet);
                // The session is ended before the response is read; the response set was already
                // returned by DoRequests, so reading it needs no open session.
                qbSessionManager.EndSession();
                qbSessionManager.CloseConnection();
                string sro2 = "";
                // The set holds exactly one request, so the first response is the customer-add
                // result, and its status text is the only success test applied.
                sro2 = (string)responseMsgSet.ResponseList.GetAt(0).StatusMessage;
                StatusMsg = sro2;
                // Any status text other than the text looked up by 31600 counts as failure, even
                // if the add went through.
                if (sro2 != (string)LookupById(31600)) Error_Job_Flg = true;
                // A status text containing the text looked up by 52476 is shown immediately in its
                // own message box.
                if (sro2.Contains((string)LookupById(52476)))
                {
                    Error_Job_Flg = true;
                    MessageBox.Show(sro2);
                    // Close does not end this method: the error check below shows the text again,
                    // and the steps after it that need the new job are skipped.
                    this.Close();
                }
            }
            catch
            {
                // Covers failures anywhere in the add stage, such as a connection or session
                // error, as well as a failed status read.
                Error_Job_Flg = true;
            }

            // On failure the user sees the saved status text, which is empty when the exception
            // came before it was read.
            if (Error_Job_Flg)
            {
                MessageBox.Show(StatusMsg);
                // Close does not return from this method. The search below is skipped, so no
                // contact is linked to a job that was not added.
                this.Close();
            }

            //Process Found Contacts
            if (Error_Job_Flg == false)
            {
                // The add response is not read for an ID; the ListID of the new job is instead
                // recovered by querying customers and matching on the job name.
                try
                {
                    //Build & Send Search Customer Request.
                    Keystroke.InteropQBFC8.QBSessionManager qbSessionManager_SCU = new Keystroke.InteropQBFC8.QBSessionManagerClass();
                    qbSessionManager_SCU.OpenConnection("com.qsalesfora", "QSales Synchronizer");
                    qbSessionManager_SCU.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                    Keystroke.InteropQBFC8.IMsgSetRequest requestMsgSet_SCU = qbSessionManager_SCU.CreateMsgSetRequest("US", 6, 0);
                    requestMsgSet_SCU.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    Keystroke.InteropQBFC8.ICustomerQuery customerQueryRq_SCU = (ICustomerQuery)requestMsgSet_SCU.AppendCustomerQueryRq();
                    // The filter asks for customers modified between one day before and one day
                    // after now; at 10:00 the window runs from 10:00 the day before to 10:00 the
                    // day after, which includes a record just added.
                    dtemp = DateTime.Now;
                    // The second argument to SetValue is passed as true for both bounds; the same
                    // window is used for the upper bound below.
                    customerQueryRq_SCU.ORCustomerListQuery.CustomerListFilter.FromModifiedDate.SetValue(dtemp.AddDays(-1d), true);
                    dtemp = DateTime.Now;
                    customerQueryRq_SCU.ORCustomerListQuery.CustomerListFilter.ToModifiedDate.SetValue(dtemp.AddDays(1d), true);
                    //Send Search Customer Request
                    Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet_SCU = qbSessionManager_SCU.DoRequests(requestMsgSet_SCU);
                    // The response list is taken before the session closes and is read afterwards
                    // from the returned object.
                    Keystroke.InteropQBFC8.IResponseList responseList_SCU = (IResponseList)responseMsgSet_SCU.ResponseList;
                    qbSessionManager_SCU.EndSession();
                    qbSessionManager_SCU.CloseConnection();
                    // Lets the form process pending window messages after the blocking round trip
                    // and before the loop that updates contacts.
                    Application.DoEvents();
                    for (int i = 0; i <= (responseList_SCU.Count - 1); i++)
                    {
                        //Loop Through Response List.
                        Keystroke.InteropQBFC8.IResponse response_SCU = (Keystroke.InteropQBFC8.IResponse)responseList_SCU.GetAt(i);
                        // A response with no detail, such as one with nothing to return, is
                        // skipped instead of being cast.
                        if (response_SCU.Detail != null)
                        {
                            int lStatus_SCU = (int)response_SCU.Type.GetValue();
                            // Only responses whose type code is 1015 are treated as customer
                            // result lists; any other type is ignored.
                            if (lStatus_SCU == 1015)
                            {
                                //Get QB Response List (the ones we Queried for)
                                Keystroke.InteropQBFC8.ICustomerRetList CustomerRetList = (Keystroke.InteropQBFC8.ICustomerRetList)response_SCU.Detail;
                                for (int j = 0; j <= (CustomerRetList.Count - 1); j++)
                                {
                                    //Loop through the Query Response Records
                                    Keystroke.InteropQBFC8.ICustomerRet customerRet = (Keystroke.InteropQBFC8.ICustomerRet)CustomerRetList.GetAt(j);
                                    // This is an exact, case-sensitive string match on the
                                    // record's name; when several records match, each one is
                                    // processed and JobListID ends up with the last match's ID.
                                    if (customerRet.Name.GetValue() == txt_JobName.Text)
                                    {
                                        string stmpxtoj = (string)customerRet.ListID.GetValue(); //QBListID
                                        JobListID = stmpxtoj;

                                        // With the radio button checked, a new contact is created
                                        // for each match and filled from the form; otherwise the
                                        // application's current contact is reused and only the QB
                                        // link fields are written to it.
                                        if (rad_CurrentContact.Checked == true)
                                            co = (Contact)QBCore._act.ActFramework.Contacts.CreateContact();
                                        else
                                            co = (Contact)QBCore._act.ApplicationState.CurrentContact;
                                        if (rad_CurrentContact.Checked == true)
                                        {
                                            // Name and company are set only on a newly created
                                            // contact, so an existing contact keeps its own
                                            // values.
                                            co.FullName = txt_Contact.Text;
                                            co.Company = txt_CompanyName.Text;
                                        }
                                        // The contact is saved once before the custom field values
                                        // are set, and once more after them.
                                        co.Update();
                                        // Each field write has its own try block, so a missing
                                        // descriptor or a failed write skips that field only.
                                        try { CT_QBListID.SetValue(co, stmpxtoj); }
                                        catch { }
                                        try { CT_JobName.SetValue(co, (string)customerRet.Name.GetValue()); }
                                        catch { }
                                        // Marks the contact with the record type looked up by 994.
                                        try { QBCore.QB_RecordType.SetValue(co, LookupById(994)); }
                                        catch { }
                                        if (rad_CurrentContact.Checked == true)
                                        {
                                            try { QBCore.MapFD_BillA3.SetValue(co, txt_Address1.Text); }
                                            catch { }
                                            try { QBCore.MapFD_BillA4.SetValue(co, txt_Address2.Text); }
                                            catch { }
                                            try { QBCore.MapFD_BillA5.SetValue(co, txt_Address3.Text); }
                                            catch { }
                                            try { QBCore.MapFD_BillCity.SetValue(co, txt_City.Text); }
                                            catch { }
                                            try { QBCore.MapFD_BillState.SetValue(co, txt_State.Text); }
                                            catch { }
                                            try { QBCore.MapFD_BillZip.SetValue(co, txt_Zip.Text); }
                                            catch { }

                                            try { QBCore.MapFD_Phone.SetValue(co, txt_Phone.Text); }
                                            catch { }
                                            try { QBCore.MapFD_Fax.SetValue(co, txt_Fax.Text); }
                                            catch { }
                                            try { QBCore.MapFD_Email.SetValue(co, txt_Email.Text); }
                                            catch { }
                                        }
                                        // The second save commits the ListID, job name, record
                                        // type and, for a new contact, the address and contact
                                        // fields set since the first save.
                                        co.Update();
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception in the search stage shows the message looked up by 576 and
                    // sets the flag, so the custom-field write and the display prompt are skipped.
                    MessageBox.Show((string)LookupById(576));
                    Error_Job_Flg = true;
                }
            }

            // Reached only when both the add and the search stages succeeded.
            if (Error_Job_Flg == false)
            {
                // The custom-field write runs when at least one of the ten configured custom field
                // names is non-empty; with all ten empty, no QB session is opened for this stage.
                if ((QBCore.FCustom1 != "" || QBCore.FCustom2 != "" || QBCore.FCustom3 != "" || QBCore.FCustom4 != "" || QBCore.FCustom5 != "" || QBCore.FCustom6 != "" || QBCore.FCustom7 != "" || QBCore.FCustom8 != "" || QBCore.FCustom9 != "") || QBCore.FCustom10 != "")
                {
                    try
                    {
                        try
                        {
                            // All custom values are batched into one request set and sent in a
                            // single DoRequests call once the ten slots have been checked.
                            Keystroke.InteropQBFC8.QBSessionManager qbSessionManager2 = new Keystroke.InteropQBFC8.QBSessionManagerClass();
                            qbSessionManager2.OpenConnection("com.qsalesfora", "QSales Synchronizer");
                            qbSessionManager2.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                            Keystroke.InteropQBFC8.IMsgSetRequest requestMsgSet2 = qbSessionManager2.CreateMsgSetRequest("US", 6, 0);
                            requestMsgSet2.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;

                            // Each of the ten slots follows the same steps: read the contact's
                            // mapped field, reformat a date, then append one data-extension modify
                            // request when the value is non-empty.
                            if (QBCore.FCustom1 != "")
                            {
                                try
                                {
                                    // sro is reused from the parent-ID lookup, so it is cleared
                                    // first; otherwise a failed read would send the previous
                                    // value.
                                    sro = "";
                                    // The value is read from co, which is still null when no QB
                                    // record matched the job name; the failed read is caught and
                                    // leaves sro empty, so the slot is skipped.
                                    try { sro = QBCore.MapFD_Custom1.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        // For a field whose mapped type is DateTime, the stored
                                        // text is parsed and reduced to the current culture's
                                        // short date, dropping any time of day; if parsing fails,
                                        // the original text is sent unchanged.
                                        if (sro != "" && QBCore.MapFD_Custom1_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    // Empty values are never sent, so a blank contact field leaves
                                    // the job's existing data-extension value as it is.
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        // The data-extension name is the configured custom field
                                        // name for this slot, not the contact field's name.
                                        DataExtMod.DataExtName.SetValue(QBCore.FCustom1);
                                        // Every request uses the owner ID looked up by 968, so
                                        // each named extension must exist under that owner for the
                                        // modify request to apply.
                                        DataExtMod.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod.DataExtValue.SetValue(sro);
                                        // The value is attached to a list object of customer type,
                                        // which is how a job is stored; its ListID is the one
                                        // recovered by the search.
                                        DataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // The second slot uses MapFD_Custom2 and its own type setting; its
                            // request object lives only inside its own block, so it does not clash
                            // with the first slot's variable.
                            if (QBCore.FCustom2 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom2.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom2_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom2);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // Slots three to ten repeat the first slot's steps, each with its own
                            // mapped field, type setting and configured extension name.
                            if (QBCore.FCustom3 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom3.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom3_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod.DataExtName.SetValue(QBCore.FCustom3);
                                        DataExtMod.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod.DataExtValue.SetValue(sro);
                                        DataExtMod.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // The fourth slot is appended only after the third, so the requests
                            // are sent, and answered, in slot order.
                            if (QBCore.FCustom4 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom4.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom4_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom4);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            if (QBCore.FCustom5 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom5.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom5_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom5);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // A failure in any one slot is swallowed by that slot's catch, so the
                            // later slots are still checked and appended.
                            if (QBCore.FCustom6 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom6.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom6_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom6);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            if (QBCore.FCustom7 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom7.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom7_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom7);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            if (QBCore.FCustom8 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom8.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom8_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom8);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            if (QBCore.FCustom9 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom9.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom9_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom9);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // The tenth slot is the last one appended before the batch is sent.
                            if (QBCore.FCustom10 != "")
                            {
                                try
                                {
                                    sro = "";
                                    try { sro = QBCore.MapFD_Custom10.GetValue(co).ToString(); }
                                    catch { }
                                    try
                                    {
                                        if (sro != "" && QBCore.MapFD_Custom10_Type.Equals("DateTime"))
                                        {
                                            dtemp = Convert.ToDateTime(sro);
                                            sro = dtemp.ToShortDateString();
                                        }
                                    }
                                    catch { }
                                    if (sro != "")
                                    {
                                        Keystroke.InteropQBFC8.IDataExtMod DataExtMod1 = (IDataExtMod)requestMsgSet2.AppendDataExtModRq();
                                        DataExtMod1.DataExtName.SetValue(QBCore.FCustom10);
                                        DataExtMod1.OwnerID.SetValue((string)LookupById(968));
                                        DataExtMod1.DataExtValue.SetValue(sro);
                                        DataExtMod1.ORListTxn.ListDataExt.ListDataExtType.SetValue(Keystroke.InteropQBFC8.ENListDataExtType.ldetCustomer);
                                        DataExtMod1.ORListTxn.ListDataExt.ListObjRef.ListID.SetValue(JobListID);
                                    }
                                }
                                catch
                                {
                                }
                            }

                            // The responses are collected but not examined, so a rejected value
                            // raises no message; continue-on-error lets the remaining
                            // modifications still be applied.
                            Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet2 = qbSessionManager2.DoRequests(requestMsgSet2);
                            IResponseList responseList2 = (IResponseList)responseMsgSet2.ResponseList;
                            qbSessionManager2.EndSession();
                            qbSessionManager2.CloseConnection();
                        }
                        catch
                        {
                        }
                    }
                    catch (System.Exception excpt)
                    {
                        // Shows the full exception text with a fixed prefix naming the
                        // custom-field write.
                        MessageBox.Show("QSalesForACT Create Job Custom Field Write: " + excpt.ToString());
                    }
                }

                // This Yes/No prompt is shown after every successful search, whether or not the
                // custom-field stage ran.
                string LError = "Error Encountered Writing Job.";
                string LError2 = "Job Data Sync";
                DialogResult DLG;
                MessageBoxButtons messageBoxButtons = MessageBoxButtons.YesNo;
                // Button1 (Yes) is the default and RightAlign right-aligns the message text; only
                // a Yes answer sends the display request below.
                DLG = MessageBox.Show(this, LError, LError2, messageBoxButtons, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign);
                if (DLG == System.Windows.Forms.DialogResult.Yes)
                {
                    Keystroke.InteropQBFC8.QBSessionManager qbSessionManager3 = new Keystroke.InteropQBFC8.QBSessionManagerClass();
                    qbSessionManager3.OpenConnection("com.qsalesfora", "QSales Synchronizer");
                    qbSessionManager3.BeginSession("", Keystroke.InteropQBFC8.ENOpenMode.omDontCare);
                    Keystroke.InteropQBFC8.IMsgSetRequest requestMsgSet3 = qbSessionManager3.CreateMsgSetRequest("US", 6, 0);
                    requestMsgSet3.Attributes.OnError = Keystroke.InteropQBFC8.ENRqOnError.roeContinue;
                    // A list-display-modify request for a customer-type object with the job's
                    // ListID asks QB to open that record for display; with no name match the
                    // ListID sent is empty.
                    Keystroke.InteropQBFC8.IListDisplayMod listDisplayMod = (IListDisplayMod)requestMsgSet3.AppendListDisplayModRq();
                    listDisplayMod.ListID.SetValue(JobListID);
                    listDisplayMod.ListDisplayModType.SetValue(Keystroke.InteropQBFC8.ENListDisplayModType.ldmtCustomer);
                    Keystroke.InteropQBFC8.IMsgSetResponse responseMsgSet3 = qbSessionManager3.DoRequests(requestMsgSet3);
                    // The display response is read into a variable but nothing checks it, so a
                    // failed display shows no message.
                    Keystroke.InteropQBFC8.IResponseList responseList3 = (IResponseList)responseMsgSet3.ResponseList;
                    qbSessionManager3.EndSession();
                    qbSessionManager3.CloseConnection();
                }
            }
            else
            {
                // Shown whenever the add or the search stage set the error flag, after the
                // messages those stages already displayed.
                MessageBox.Show((string)LookupById(52610));
            }

            // The view refresh and the final Close run on every path past the empty-name check,
            // including after a Close call earlier in the method.
            RefreshView3(QBCore._act, GetCurrentView(QBCore._act).ToString());
            this.Close();
        }
    }
}

/*
 * Checks a fixed list of company custom field names and creates each one whose lookup through
 * Framework.GetCustomFieldValue returns null. BuildCompany runs the checks in four batches. Before
 * each batch it logs on with the user name and password typed into the form, plus the host and
 * database name from QBCore._act.Database, then locks the database; after the batch it unlocks and
 * logs off, in that order. Each field has its own try block with an empty catch, so a failing
 * lookup or create skips only that field and the run goes on to the next one. Progress goes to
 * lbl_status, with Application.DoEvents after each update so the label repaints while the UI
 * thread stays busy.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Act.Framework;

namespace QBImportTable
{
    public partial class BuildFields : DevExpress.XtraEditors.XtraForm
    {
        #region "THIS WILL BUILD THE COMPANY FILE FIELDS"
        /// <summary>
        /// Must run on the form's UI thread, since it writes lbl_status and calls
        /// Application.DoEvents directly. Missing fields are built through three helpers.
        /// CreateCompCharField and CreateCompFieldDate appear only in the first batch, and every
        /// field from cf_Contact_Email onward goes through CreateCompField. The method returns
        /// nothing and reports no per-field outcome, so a field whose check or creation throws is
        /// left as it was, with no message.
        /// </summary>
        public void BuildCompany()
        {
            // The first status text is set before logging on. DoEvents lets it repaint at once;
            // otherwise the label would not update until the checks finished, because they keep
            // the UI thread busy the whole time.
            lbl_status.Text = "Building company fields...";
            Application.DoEvents();

            // The credentials are read from txt_Username and txt_Password again at every LogOn
            // below. Since DoEvents lets the form take input between checks, those boxes must keep
            // the same text until the method returns. LogOn sits outside any try, so an exception
            // here leaves BuildCompany before any lock is taken.
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            // The lock is taken right after logon and is held for the whole first batch. It is
            // released by the UnlockDatabase call that comes before the LogOff ending this
            // session, so each LockDatabase here is paired with one UnlockDatabase in the same
            // session.
            Framework.Database.LockDatabase(DatabaseLockReason.BuildQuickbooksFields);

            #region "PHONE FIELD"
            // Every field below follows this same shape: look the name up, create it only when the
            // lookup yields null, and otherwise show a "good" message. The empty catch keeps an
            // error in one field from ending the batch, so the unlock and logoff at the end of the
            // batch are still reached.
            try
            {
                // Only a null result counts as missing; any other value, whatever it holds, sends
                // control to the else branch. cf_Phone is built with CreateCompField, the helper
                // that every field after the first batch also uses.
                if (Framework.GetCustomFieldValue("cf_Phone") == null)
                { CreateCompField("cf_Phone"); }
                else
                { lbl_status.Text = "Phone Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "EMAIL FIELD"
            try
            {
                // cf_Email goes through CreateCompCharField, one of eight first-batch fields built
                // with that helper. cf_Contact_Email further down uses CreateCompField, so a
                // similar name does not mean the same helper is called.
                if (Framework.GetCustomFieldValue("cf_Email") == null)
                { CreateCompCharField("cf_Email"); }
                else
                { lbl_status.Text = "Email Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "CREATE DATE FIELD"
            try
            {
                // cf_DateCreated is one of only two fields built with CreateCompFieldDate; the
                // other is cf_NOTES_DATE, in the notes group below.
                if (Framework.GetCustomFieldValue("cf_DateCreated") == null)
                { CreateCompFieldDate("cf_DateCreated"); }
                else
                { lbl_status.Text = "Create Date Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "FAV FIELD"
            try
            {
                // Worked case for cf_Fav: if the lookup returns null,
                // CreateCompCharField("cf_Fav") runs and no "Fav Field good!" text is set by this
                // block. If the lookup throws, the catch drops the error, and control goes
                // straight to the cf_CancelDate check.
                if (Framework.GetCustomFieldValue("cf_Fav") == null)
                { CreateCompCharField("cf_Fav"); }
                else
                { lbl_status.Text = "Fav Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "CANCEL FIELD"
            try
            {
                // cf_CancelDate is built with CreateCompCharField, not CreateCompFieldDate. The
                // helper called, not the word Date in a name, decides how a missing field is
                // created. cf_NOTES_ADDDATE and cf_NOTES_UPDDATE below follow the same pattern.
                if (Framework.GetCustomFieldValue("cf_CancelDate") == null)
                { CreateCompCharField("cf_CancelDate"); }
                else
                { lbl_status.Text = "CancelDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "TRIGGERCANCEL FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_TriggerCancel") == null)
                { CreateCompCharField("cf_TriggerCancel"); }
                else
                { lbl_status.Text = "TriggerCancel Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES FIELD"
            try
            {
                // cf_Notes starts a run of note fields checked one after another. Their order only
                // sets the sequence of status messages, because each check stands alone and none
                // reads another's result.
                if (Framework.GetCustomFieldValue("cf_Notes") == null)
                { CreateCompField("cf_Notes"); }
                else
                { lbl_status.Text = "Notes Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES Date Field"
            try
            {
                // cf_NOTES_DATE uses CreateCompFieldDate, while cf_NOTES_FOLLOW_UP_DATE a few
                // blocks later uses CreateCompField. Swapping the helper in a block changes only
                // how a missing field gets created; a field that already exists takes the else
                // branch either way.
                if (Framework.GetCustomFieldValue("cf_NOTES_DATE") == null)
                { CreateCompFieldDate("cf_NOTES_DATE"); }
                else
                { lbl_status.Text = "NOTES_DATE Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES Desc Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_NOTES_DESC") == null)
                { CreateCompCharField("cf_NOTES_DESC"); }
                else
                { lbl_status.Text = "NOTES_DESC Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES Customer Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_NOTES_CUSTOMER") == null)
                { CreateCompField("cf_NOTES_CUSTOMER"); }
                else
                { lbl_status.Text = "NOTES_CUSTOMER Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES Follow UP Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_FOLLOW_UP") == null)
                { CreateCompField("cf_FOLLOW_UP"); }
                else
                { lbl_status.Text = "FOLLOW_UP Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES Follow UP DATE Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_NOTES_FOLLOW_UP_DATE") == null)
                { CreateCompField("cf_NOTES_FOLLOW_UP_DATE"); }
                else
                { lbl_status.Text = "NOTES FOLLOW UP DATE Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES ADD USER Field"
            try
            {
                // The add-user and update-user fields both use CreateCompField, while the add-date
                // and update-date fields after them use CreateCompCharField.
                if (Framework.GetCustomFieldValue("cf_NOTES_ADDUSER") == null)
                { CreateCompField("cf_NOTES_ADDUSER"); }
                else
                { lbl_status.Text = "NOTES_ADDUSER Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES UPDATE USER Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_NOTES_UPDUSER") == null)
                { CreateCompField("cf_NOTES_UPDUSER"); }
                else
                { lbl_status.Text = "NOTES_UPDUSER Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES ADD DATE Field"
            try
            {
                // cf_NOTES_ADDDATE and cf_NOTES_UPDDATE are checked separately. One can be created
                // while the other is reported good, or is skipped after an error.
                if (Framework.GetCustomFieldValue("cf_NOTES_ADDDATE") == null)
                { CreateCompCharField("cf_NOTES_ADDDATE"); }
                else
                { lbl_status.Text = "NOTES_ADDDATE Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "NOTES UPDATE DATE Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_NOTES_UPDDATE") == null)
                { CreateCompCharField("cf_NOTES_UPDDATE"); }
                else
                { lbl_status.Text = "NOTES_UPDDATE Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "DOCUMENTS LINK Field"
            try
            {
                // cf_Doc_Links and cf_Doc_Names are independent checks that happen to sit next to
                // each other; neither block depends on the outcome of the other.
                if (Framework.GetCustomFieldValue("cf_Doc_Links") == null)
                { CreateCompField("cf_Doc_Links"); }
                else
                { lbl_status.Text = "Doc_Links Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "DOCUMENTS NAME Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Doc_Names") == null)
                { CreateCompField("cf_Doc_Names"); }
                else
                { lbl_status.Text = "Doc_Names Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "CONTACT PHONE Field"
            try
            {
                // cf_Contact_Phone is the last field built with CreateCompCharField. Starting with
                // cf_Contact_Email, every later field is built with CreateCompField.
                if (Framework.GetCustomFieldValue("cf_Contact_Phone") == null)
                { CreateCompCharField("cf_Contact_Phone"); }
                else
                { lbl_status.Text = "Contact_Phone Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "CONTACT EMAIL Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Contact_Email") == null)
                { CreateCompField("cf_Contact_Email"); }
                else
                { lbl_status.Text = "Contact_Email Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            // The unlock is issued while still logged on, in the session that took the lock. The
            // session is closed only after that, which ends the first batch.
            Framework.Database.UnlockDatabase();
            Framework.LogOff();

            // A new session opens for the second batch with the same four arguments, and the lock
            // is taken again. Between the LogOff above and the LockDatabase here, the database is
            // unlocked.
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            Framework.Database.LockDatabase(DatabaseLockReason.BuildQuickbooksFields);

            #region "MAIN EMAIL Field"
            // cf_Main_Email opens the second batch. Every block in this batch and the two after it
            // calls CreateCompField. A field that needs another kind of creation would need one of
            // the other helpers called in its own block.
            try
            {
                if (Framework.GetCustomFieldValue("cf_Main_Email") == null)
                { CreateCompField("cf_Main_Email"); }
                else
                { lbl_status.Text = "Main_Email Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "INVOICE LINK Field"
            try
            {
                // This field is created through the same helper as the other link fields.
                // Because of the null test, that only matters when the field does not exist yet.
                if (Framework.GetCustomFieldValue("cf_Invoice_Link") == null)
                { CreateCompField("cf_Invoice_Link"); }
                else
                { lbl_status.Text = "Invoice_Link Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "PAY LINK Field"
            // cf_Pay_Link is checked on its own. Apart from the open session, it shares no state
            // with the cf_Invoice_Link block before it.
            try
            {
                if (Framework.GetCustomFieldValue("cf_Pay_Link") == null)
                { CreateCompField("cf_Pay_Link"); }
                else
                { lbl_status.Text = "Pay_Link Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "SERVICE LINK Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Service_Link") == null)
                { CreateCompField("cf_Service_Link"); }
                else
                { lbl_status.Text = "Service_Link Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "WEBSITE URL Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Website_URL") == null)
                { CreateCompField("cf_Website_URL"); }
                else
                { lbl_status.Text = "Website_URL Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "OTHER 1 Field"
            try
            {
                // cf_Other1 and cf_Other2 are separate names with separate checks. A new field
                // needs a full try block placed inside a batch, after a LockDatabase and before
                // the UnlockDatabase that follows it, so it runs under the lock.
                if (Framework.GetCustomFieldValue("cf_Other1") == null)
                { CreateCompField("cf_Other1"); }
                else
                { lbl_status.Text = "Other 1 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "OTHER 2 Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Other2") == null)
                { CreateCompField("cf_Other2"); }
                else
                { lbl_status.Text = "Other 2 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "WARNING EMAIL Field"
            try
            {
                if (Framework.GetCustomFieldValue("cf_WarnEmail") == null)
                { CreateCompField("cf_WarnEmail"); }
                else
                { lbl_status.Text = "WarnEmail Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ADD 1 FIELD"
            // The four address fields are checked in order from 1 to 4. Because of the empty
            // catch, a failure on cf_Address2, for example, still lets cf_Address3 and cf_Address4
            // be checked and created.
            try
            {
                if (Framework.GetCustomFieldValue("cf_Address1") == null)
                { CreateCompField("cf_Address1"); }
                else
                { lbl_status.Text = "Address1 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ADD 2 FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Address2") == null)
                { CreateCompField("cf_Address2"); }
                else
                { lbl_status.Text = "Address2 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ADD 3 FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Address3") == null)
                { CreateCompField("cf_Address3"); }
                else
                { lbl_status.Text = "Address3 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ADD 4 FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_Address4") == null)
                { CreateCompField("cf_Address4"); }
                else
                { lbl_status.Text = "Address4 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "INVOICE BILL METHOD FIELD"
            // cf_InvoiceBillMethod and cf_InvoicePaymentMethod are checked in separate blocks,
            // with the two detailed-history fields between them; each block decides its own
            // create-or-report outcome.
            try
            {
                if (Framework.GetCustomFieldValue("cf_InvoiceBillMethod") == null)
                { CreateCompField("cf_InvoiceBillMethod"); }
                else
                { lbl_status.Text = "InvoiceBillMethod Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "DETAILED HISTORY1 FIELD"
            // cf_DetailedHistory1 and cf_DetailedHistory2 are distinct names. Finding the first
            // tells nothing about the second, which gets its own lookup.
            try
            {
                if (Framework.GetCustomFieldValue("cf_DetailedHistory1") == null)
                { CreateCompField("cf_DetailedHistory1"); }
                else
                { lbl_status.Text = "DetailedHistory 1 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "DETAILED HISTORY2 FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_DetailedHistory2") == null)
                { CreateCompField("cf_DetailedHistory2"); }
                else
                { lbl_status.Text = "DetailedHistory 2 Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "INVOICE PAYMENT METHOD FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_InvoicePaymentMethod") == null)
                { CreateCompField("cf_InvoicePaymentMethod"); }
                else
                { lbl_status.Text = "InvoicePaymentMethod Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            // This text replaces the last field message, for example "InvoicePaymentMethod Field
            // good!", and stays shown while the session closes and the next one opens. The same
            // text is set again at the end of the third batch.
            lbl_status.Text = "Company field check in progress...";
            Application.DoEvents();
            // The second batch ends the same way as the first: unlock first, then log off.
            Framework.Database.UnlockDatabase();
            Framework.LogOff();

            // The third session uses the same credentials and host. As with the other LogOn and
            // LockDatabase calls, an error in either one is not caught, so it leaves BuildCompany
            // instead of being skipped like a field error.
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            Framework.Database.LockDatabase(DatabaseLockReason.BuildQuickbooksFields);

            #region "BATCH INVOICE DATE FIELD"
            // Fields in this batch with date-like names, such as cf_BatchInvoiceDate, still go
            // through CreateCompField.
            try
            {
                if (Framework.GetCustomFieldValue("cf_BatchInvoiceDate") == null)
                { CreateCompField("cf_BatchInvoiceDate"); }
                else
                { lbl_status.Text = "BatchInvoiceDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "BATCH PAYMENT CHARGE DATE FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_BatchPaymentChargeDate") == null)
                { CreateCompField("cf_BatchPaymentChargeDate"); }
                else
                { lbl_status.Text = "BatchPaymentChargeDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "CREDIT CARD ADDED DATE FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_CreditCard_AddedDate") == null)
                { CreateCompField("cf_CreditCard_AddedDate"); }
                else
                { lbl_status.Text = "CreditCard_AddedDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "BANK ACCOUNT ADDED DATE FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_BankAccount_AddedDate") == null)
                { CreateCompField("cf_BankAccount_AddedDate"); }
                else
                { lbl_status.Text = "BankAccount_AddedDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ACH TOKEN ID FIELD"
            // cf_Ach_TokenID follows the same pattern as the date fields around it: a lookup, then
            // either CreateCompField or a "good" message.
            try
            {
                if (Framework.GetCustomFieldValue("cf_Ach_TokenID") == null)
                { CreateCompField("cf_Ach_TokenID"); }
                else
                { lbl_status.Text = "Ach_TokenID Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST QB REPORTING UPDATE - TIME FIELD"
            // The time and date reporting fields are two names with two checks. Finding
            // cf_LastQB_ReportingUpdate says nothing about whether cf_LastQB_ReportingUpdateDate
            // exists.
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastQB_ReportingUpdate") == null)
                { CreateCompField("cf_LastQB_ReportingUpdate"); }
                else
                { lbl_status.Text = "LastQB_ReportingUpdate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "LAST QB REPORTING UPDATE - DATE FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastQB_ReportingUpdateDate") == null)
                { CreateCompField("cf_LastQB_ReportingUpdateDate"); }
                else
                { lbl_status.Text = "LastQB_ReportingUpdateDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "BRAND NAME FIELD"
            // The four brand fields are checked in sequence. Each else branch overwrites the
            // label, so once the batch moves on, only the last message written stays visible.
            try
            {
                if (Framework.GetCustomFieldValue("cf_BrandName") == null)
                { CreateCompField("cf_BrandName"); }
                else
                { lbl_status.Text = "BrandName Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "BRAND CHARGE TEXT FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_BrandChargeText") == null)
                { CreateCompField("cf_BrandChargeText"); }
                else
                { lbl_status.Text = "BrandChargeText Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "BRAND TRHELPDESK TXT FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_BrandTrHelpdesk") == null)
                { CreateCompField("cf_BrandTrHelpdesk"); }
                else
                { lbl_status.Text = "BrandTrHelpdesk Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "BRAND TR IMG URLFIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_BrandTr_ImgURL") == null)
                { CreateCompField("cf_BrandTr_ImgURL"); }
                else
                { lbl_status.Text = "BrandTr_ImgURL Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST BILLED DATE FIELD"
            // The three last-billed fields are independent checks. The cf_LastCharged group in the
            // fourth batch repeats the same three-field layout.
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastBilledDate") == null)
                { CreateCompField("cf_LastBilledDate"); }
                else
                { lbl_status.Text = "LastBilledDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST BILLED CT FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastBilled_CT") == null)
                { CreateCompField("cf_LastBilled_CT"); }
                else
                { lbl_status.Text = "LastBilled_CT Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST BILLED EMAIL HISTORY FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastBilled_EmailHistory") == null)
                { CreateCompField("cf_LastBilled_EmailHistory"); }
                else
                { lbl_status.Text = "LastBilled_EmailHistory Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            // Same message as at the end of the second batch. It is shown while the third session
            // closes and the fourth opens.
            lbl_status.Text = "Company field check in progress...";
            Application.DoEvents();
            // Ends the third batch: the lock is released before the session is closed.
            Framework.Database.UnlockDatabase();
            Framework.LogOff();

            // The fourth and last session opens the same way as the three before it, and the lock
            // is taken again for the final batch.
            Framework.LogOn(txt_Username.Text, txt_Password.Text, QBCore._act.Database.HostName, QBCore._act.Database.DatabaseName);
            Framework.Database.LockDatabase(DatabaseLockReason.BuildQuickbooksFields);

            #region "LAST CHARGED DATE FIELD"
            // The last-charged group mirrors the last-billed group from the third batch: a date, a
            // CT field and an email history field, each with its own check.
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastChargedDate") == null)
                { CreateCompField("cf_LastChargedDate"); }
                else
                { lbl_status.Text = "LastChargedDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST CHARGED CT FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastCharged_CT") == null)
                { CreateCompField("cf_LastCharged_CT"); }
                else
                { lbl_status.Text = "LastCharged_CT Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST CHARGED EMAIL HISTORY FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_LastCharged_EmailHistory") == null)
                { CreateCompField("cf_LastCharged_EmailHistory"); }
                else
                { lbl_status.Text = "LastCharged_EmailHistory Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "CC ADDED DATE FIELD"
            // cf_CCChargeAddedDate and cf_ACHChargeAddedDate are separate from
            // cf_CreditCard_AddedDate and cf_BankAccount_AddedDate in the third batch. They are
            // different names, each with its own check.
            try
            {
                if (Framework.GetCustomFieldValue("cf_CCChargeAddedDate") == null)
                { CreateCompField("cf_CCChargeAddedDate"); }
                else
                { lbl_status.Text = "CCChargeAddedDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ACH ADDED DATE FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_ACHChargeAddedDate") == null)
                { CreateCompField("cf_ACHChargeAddedDate"); }
                else
                { lbl_status.Text = "ACHChargeAddedDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "LAST SERV ADDRESS UPDATED FIELD"
            try
            {
                // The lookup and the create call use the exact same string,
                // cf_LastServAddessUpdated. They must stay identical, because the lookup alone
                // decides whether the create call runs.
                if (Framework.GetCustomFieldValue("cf_LastServAddessUpdated") == null)
                { CreateCompField("cf_LastServAddessUpdated"); }
                else
                { lbl_status.Text = "LastServAddessUpdated Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "ACH VOIDED FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_ACHVoided") == null)
                { CreateCompField("cf_ACHVoided"); }
                else
                { lbl_status.Text = "ACHVoided Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "AUTH STATUS FIELD"
            // The three auth fields are independent checks; none reads the value of another, and
            // each can be created or skipped on its own.
            try
            {
                if (Framework.GetCustomFieldValue("cf_AuthStatus") == null)
                { CreateCompField("cf_AuthStatus"); }
                else
                { lbl_status.Text = "AuthStatus Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "AUTH PENDING UNTIL FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_AuthPendingUntil") == null)
                { CreateCompField("cf_AuthPendingUntil"); }
                else
                { lbl_status.Text = "AuthPendingUntil Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "AUTH STATUS ACTUAL CHANGE DATE FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_AuthStatusActualChangeDate") == null)
                { CreateCompField("cf_AuthStatusActualChangeDate"); }
                else
                { lbl_status.Text = "AuthStatusActualChangeDate Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion
            #region "DRAFT TEXT FIELD"
            try
            {
                if (Framework.GetCustomFieldValue("cf_DraftText") == null)
                { CreateCompField("cf_DraftText"); }
                else
                { lbl_status.Text = "DraftText Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "SUB TOTAL FIELD"
            // cf_SubTotal, like every other field in this batch, is created with CreateCompField
            // when the lookup returns null.
            try
            {
                if (Framework.GetCustomFieldValue("cf_SubTotal") == null)
                { CreateCompField("cf_SubTotal"); }
                else
                { lbl_status.Text = "SubTotal Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            #region "TERMS FIELD"
            try
            {
                // cf_Terms is the last field checked. After this block, control always reaches the
                // final status message, because any error inside it is caught.
                if (Framework.GetCustomFieldValue("cf_Terms") == null)
                { CreateCompField("cf_Terms"); }
                else
                { lbl_status.Text = "Terms Field good!"; Application.DoEvents(); }
            }
            catch { }
            #endregion

            // This is set once the last field block has run, whether each field was found, created
            // or skipped after an error. The text does not show that every field now exists.
            lbl_status.Text = "Done with System Check";
            Application.DoEvents();
            // The final unlock and logoff. Each of the four LogOn calls has now been followed by
            // its own UnlockDatabase and then LogOff, in that order.
            Framework.Database.UnlockDatabase();
            Framework.LogOff();
        }
        #endregion
    }
}

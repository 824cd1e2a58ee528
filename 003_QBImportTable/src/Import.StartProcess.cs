/*
 * Imports QuickBooks data into Act for the form and totals it per contact. It first stamps the
 * current time into a registry value, checks the three day counts and opens two QuickBooks
 * sessions. It then builds three date windows as filter strings and, for each ticked option in a
 * fixed order, hands the shared sales table, a window and the first session to the matching Solo
 * method. It ends by calling TableTotal for every distinct QuickBooks ID found on Act contacts,
 * closing both sessions and clearing the customer cache that the multi-job step may have filled.
 */
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;
using Act.Framework.Lookups;
using Act.UI;
using Keystroke.InteropQBFC8;
using System;
using System.Data;
using System.Windows.Forms;

namespace QBImportTable
{
    public partial class Import : Form
    {
        /// <summary>
        /// Needs the opening registry key to exist under the current user; without it the method
        /// returns before touching the form, QuickBooks or Act.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void StartProcess()
        {
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser;
            if (rk.OpenSubKey("Software\\JaltaTec Software") == null)
            {
                return;
            }
            // Reopened with write access, because the first OpenSubKey only tested whether the key
            // exists and gave a read-only handle.
            rk = rk.OpenSubKey("Software\\JaltaTec Software", true);
            // Stores the start time as a tick count, not as formatted text.
            rk.SetValue("QSales", DateTime.Now.Ticks);

            // Each day count must be a whole number; an empty or non-numeric count stops the
            // import here, before any QuickBooks session is opened.
            if (!short.TryParse(txt_Days.Text, out _) || !short.TryParse(txt_ConDays.Text, out _) || !short.TryParse(txt_PayDays.Text, out _))
            {
                MessageBox.Show("Please enter each number of days as a whole number.");
                return;
            }

            QBSessionManager QBSessionManager;
            QBSessionManager = new QBSessionManagerClass();
            QBSessionManager QBSecondSession = null;
            try
            {
                // Both sessions are opened before any import step, so a failure here stops the
                // import with nothing written to the sales table.
                QBSessionManager.OpenConnection("", (string)DecodeResourceString(552));
                QBSessionManager.BeginSession("", ENOpenMode.omDontCare);

                // A second, independent session is opened in the same way and kept open until the
                // final close-down below.
                QBSecondSession = new QBSessionManagerClass();
                QBSecondSession.OpenConnection("", (string)DecodeResourceString(552));
                QBSecondSession.BeginSession("", ENOpenMode.omDontCare);
            }
            catch (Exception ex)
            {
                // A session that cannot be opened stops the import: what was opened is ended and
                // closed, and the reason is shown.
                QBCore.EndQBSessionQuietly(QBSessionManager);
                QBCore.EndQBSessionQuietly(QBSecondSession);
                MessageBox.Show(ex.Message, "QuickBooks", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This one custom sub-entity table receives the output of every Solo step and of
            // TableTotal.
            CustomSubEntityManager<CustomSubEntity> QSalesTable = QBCore.QSalesDataTable;

            string FromDt = "";
            string ToDt = "";
            // Each window runs from N days back to tomorrow, so today's records are inside it. N
            // is read with Convert.ToInt16 from the count checked above. Example: 30 days on 15
            // March gives a start of 13 February and an end of 16 March.
            DateTime StartDateTime = DateTime.Now.AddDays(-Convert.ToInt16(txt_Days.Text));
            DateTime EndDateTime = DateTime.Now.AddDays(1);

            // Month and day are zero-padded to two digits to give a year/month/day text; for
            // example month 3 and day 7 become 03 and 07.
            string TextMonth = (StartDateTime.Month).ToString();
            string TextDay = (StartDateTime.Day).ToString();
            if (StartDateTime.Month < 10)
            {
                TextMonth = "0" + TextMonth;
            }
            if (StartDateTime.Day < 10)
            {
                TextDay = "0" + TextDay;
            }
            TextMonth = TextMonth;

            string EndMonth = (EndDateTime.Month).ToString();
            string EndDay = (EndDateTime.Day).ToString();
            if (EndDateTime.Month < 10)
            {
                EndMonth = "0" + EndMonth;
            }
            if (EndDateTime.Day < 10)
            {
                EndDay = "0" + EndDay;
            }
            // The window used by invoices, credit memos, estimates, sales receipts, sales orders,
            // checks, bills, card charges, credits and purchase orders wraps each date in fixed
            // text taken from resources.
            FromDt = (string)DecodeResourceString(69340) + StartDateTime.Year.ToString() + "/" + TextMonth + "/" + TextDay + (string)DecodeResourceString(79604);
            ToDt = (string)DecodeResourceString(79646) + EndDateTime.Year.ToString() + "/" + EndMonth + "/" + EndDay + (string)DecodeResourceString(69504);

            string ConFrom = "";
            string ConTo = "";
            // The contact and vendor window takes its count from its own box, so it can reach
            // further back or less far than the transaction window.
            DateTime StartDateData = DateTime.Now.AddDays(-Convert.ToInt16(txt_ConDays.Text));
            DateTime EndDateData = DateTime.Now.AddDays(1);

            TextMonth = (StartDateData.Month).ToString();
            if (StartDateData.Month < 10)
            {
                TextMonth = "0" + TextMonth;
            }
            TextDay = (StartDateData.Day).ToString();
            if (StartDateData.Day < 10)
            {
                TextDay = "0" + TextDay;
            }
            EndMonth = (EndDateData.Month).ToString();
            if (EndDateData.Month < 10)
            {
                EndMonth = "0" + EndMonth;
            }
            EndDay = (EndDateData.Day).ToString();
            if (EndDateData.Day < 10)
            {
                EndDay = "0" + EndDay;
            }
            // Same date layout as the transaction window, but with different leading and trailing
            // text around the start and end dates.
            ConFrom = (string)DecodeResourceString(79682) + StartDateData.Year.ToString() + "/" + TextMonth + "/" + TextDay + (string)DecodeResourceString(79604);
            ConTo = (string)DecodeResourceString(79646) + EndDateData.Year.ToString() + "/" + EndMonth + "/" + EndDay + (string)DecodeResourceString(79722);

            string PayFrom = "";
            string PayTo = "";
            // The payment window uses its own day count; its surrounding text matches the
            // transaction window, so only the dates differ.
            DateTime StartCreditDate = DateTime.Now.AddDays(-Convert.ToInt16(txt_PayDays.Text));
            DateTime EndCreditDate = DateTime.Now.AddDays(1);

            TextMonth = (StartCreditDate.Month).ToString();
            if (StartCreditDate.Month < 10)
            {
                TextMonth = "0" + TextMonth;
            }
            TextDay = (StartCreditDate.Day).ToString();
            if (StartCreditDate.Day < 10)
            {
                TextDay = "0" + TextDay;
            }
            EndMonth = (EndCreditDate.Month).ToString();
            if (EndCreditDate.Month < 10)
            {
                EndMonth = "0" + EndMonth;
            }
            EndDay = (EndCreditDate.Day).ToString();
            if (EndCreditDate.Day < 10)
            {
                EndDay = "0" + EndDay;
            }
            PayFrom = (string)DecodeResourceString(69340) + StartCreditDate.Year.ToString() + "/" + TextMonth + "/" + TextDay + (string)DecodeResourceString(79604);
            PayTo = (string)DecodeResourceString(79646) + EndCreditDate.Year.ToString() + "/" + EndMonth + "/" + EndDay + (string)DecodeResourceString(69504);

            try
            {
                // Only when multi-job is ticked: a third, separate session fetches every customer,
                // active or not, before any import step runs.
                if (chk_MultiJob.Checked)
                {
                    try
                    {
                        // DoEvents lets the label repaint before the blocking QuickBooks call that
                        // follows.
                        lbl_status.Text = "Job Table";
                        Application.DoEvents();
                        QBSessionManager JobSessionManager = new QBSessionManagerClass();
                        JobSessionManager.OpenConnection("", (string)DecodeResourceString(552));
                        JobSessionManager.BeginSession("", ENOpenMode.omDontCare);
                        IMsgSetRequest ContJobRequest = JobSessionManager.CreateMsgSetRequest(6);
                        // With roeStop, QuickBooks stops processing the remaining requests in the
                        // set at the first error.
                        ContJobRequest.Attributes.OnError = ENRqOnError.roeStop;
                        ICustomerQuery ContQuery = ContJobRequest.AppendCustomerQueryRq();
                        ContQuery.ORCustomerListQuery.CustomerListFilter.ActiveStatus.SetValue(ENActiveStatus.asAll);
                        // Adds owner ID 0 to the query's owner list.
                        ContQuery.OwnerIDList.Add("0");
                        IMsgSetResponse ContResponse = JobSessionManager.DoRequests(ContJobRequest);
                        IResponseList ContResponseList = ContResponse.ResponseList;
                        // The first response is kept in the shared cache for use by later steps;
                        // it is cleared again at the end of this method.
                        QBCore.QBCustomerCache = ContResponseList.GetAt(0);
                        JobSessionManager.EndSession();
                        JobSessionManager.CloseConnection();
                    }
                    catch { }
                }
            }
            catch { }

            // Each step has its own empty catch, so a failure in one step skips only that step and
            // the next one still runs.
            try
            {
                if (chk_Contacts.Checked)
                {
                    // Contacts and vendors run first and share the contact window; each later step
                    // uses the transaction window, except payments.
                    SoloContact(QSalesTable, ConFrom, ConTo, QBSessionManager);
                    SoloVendor(QSalesTable, ConFrom, ConTo, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_Invoices.Checked)
                {
                    SoloInvoice(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_CreditMemo.Checked)
                {
                    SoloCreditMemo(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_Estimate.Checked)
                {
                    SoloEstimate(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_SalesReceipts.Checked)
                {
                    SoloSalesReceipt(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_Payments.Checked)
                {
                    // Payments are the only transaction step that uses the payment window.
                    SoloPayment(QSalesTable, PayFrom, PayTo, QBSessionManager);
                }
            }
            catch { }


            try
            {
                if (chk_SalesOrders.Checked)
                {
                    SoloSalesOrder(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }


            try
            {
                if (chk_Check.Checked)
                {
                    SoloCheck(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_Bill.Checked)
                {
                    SoloBill(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_CreditCardCharge.Checked)
                {
                    SoloCreditCardCharge(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                if (chk_Credit.Checked)
                {
                    SoloCredit(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }


            try
            {
                if (chk_PO.Checked)
                {
                    SoloPO(QSalesTable, FromDt, ToDt, QBSessionManager);
                }
            }
            catch { }

            try
            {
                // The single ID column is the primary key, so adding an ID that is already present
                // throws and the catch below drops it; each ID ends up once.
                DataTable QBIdTable = new DataTable();
                QBIdTable.Columns.Add((string)DecodeResourceString(1148));
                DataColumn[] KeyColumns = new DataColumn[1];
                KeyColumns[0] = QBIdTable.Columns[0];
                QBIdTable.PrimaryKey = KeyColumns;
                QBIdTable.Rows.Clear();

                CriteriaColumn IdColumn = actApplication.ActFramework.Lookups.GetCriteriaColumn(QBCore.fd_QBInternalID);
                // Selects every Act contact whose QuickBooks internal ID field is not empty.
                Criteria[] AllCriteria = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, IdColumn, OperatorEnum.IsNotEmpty, ValueEnum.NotEmpty) };
                ContactLookup AllLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(AllCriteria, true, true);
                ContactList AllContacts = AllLookup.GetContacts(null);

                for (int i = 0; i < AllContacts.Count; i++)
                {
                    try
                    {
                        // A contact whose ID value cannot be read or turned into text is skipped
                        // by the empty catch.
                        QBIdTable.Rows.Add(new object[] { QBCore.fd_QBInternalID.GetValue(AllContacts[i]).ToString() });
                    }
                    catch { }
                }

                // One lookup per distinct ID, so contacts sharing an ID are totalled together in a
                // single TableTotal call.
                for (int Row = 0; Row < QBIdTable.Rows.Count; Row++)
                {
                    // Progress shows on rows 1, 301, 601 and so on, displayed as 2, 302, 602
                    // against the row count.
                    if (Row % 300 == 1)
                    {
                        lbl_status.Text = (string)DecodeResourceString(79844) + (Row + 1).ToString() + (string)DecodeResourceString(22870) + QBIdTable.Rows.Count.ToString();
                        Application.DoEvents();
                    }
                    try
                    {
                        string QBId = QBIdTable.Rows[Row][0].ToString();
                        Criteria[] IdCriteria = new Criteria[] { new Criteria(LogicalOperator.And, 0, 0, IdColumn, OperatorEnum.EqualTo, QBId) };
                        ContactLookup IdLookup = actApplication.ActFramework.Lookups.LookupContactsReplace(IdCriteria, true, true);
                        ContactList IdContacts = IdLookup.GetContacts(null);
                        // An ID whose lookup finds no contact is passed over without calling
                        // TableTotal.
                        if (IdContacts.Count != 0)
                        {
                            TableTotal(QSalesTable, IdContacts);
                        }
                    }
                    catch { }
                }
            }
            catch { }

            // Both sessions are ended and closed only after every step has run, outside the
            // per-step catches.
            QBSessionManager.EndSession();
            QBSessionManager.CloseConnection();
            QBSecondSession.EndSession();
            QBSecondSession.CloseConnection();

            lbl_status.Text = (string)DecodeResourceString(79900);
            Application.DoEvents();
            // Clearing the cache keeps a later run from reusing customers fetched by this one.
            QBCore.QBCustomerCache = null;
        }
    }
}

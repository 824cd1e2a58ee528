/*
 * Runs a first-run setup form. On load it sets three status labels to "Complete" when the
 * custom-field reference exists, a marker file holds the certificate line, and a pick list has
 * items. Buttons open modal dialogs for field building, mapping, contact linking and import, and
 * underlined labels open help pages in the default browser. The certificate button sends a
 * customer-name query to QuickBooks and treats an OK or no-match reply as success. On closing, the
 * form writes its agreement and certificate state as files in the user's application data folder,
 * and the certificate file is read back by the next load.
 */
namespace QBImportTable
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using Act.Framework.PickLists;
    using Keystroke.InteropQBFC8;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;

    public partial class InstallationWizard : Form
    {
        public InstallationWizard()
        {
            InitializeComponent();
        }

        public static string DoNotShowPath
        { 
            get
            { 
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"TALNERA QSync IW.act");
            }
        }

        /// <summary>
        /// Path of the file carrying the certificate line. It is written on close when the
        /// certificate label reads "Complete" and read on load to restore that label.
        /// </summary>
        public static string CertStatus
        {
            get
            {
                return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"CS-TALNERA-QSales_4_ACT.act");
            }
        }

        /// <summary>
        /// Runs only when the admin check on the ACT framework passes. The wizard closes itself
        /// after the field dialog, so the field label is refreshed only by a later Load.
        /// </summary>
        public void btn_BuildFields_Click(object sender, EventArgs e)
        {
            if (DorleTro.API.Manager.SharedFunctions.AllowLaunchAdmin(QBCore._act.ActFramework))
            {
                BuildFields b;
                b = new BuildFields();
                b.ShowDialog();
                b.Dispose();
                this.Close();
            }
        }

        public void btn_SetMapping_Click(object sender, EventArgs e)
        {
            if (DorleTro.API.Manager.SharedFunctions.AllowLaunchAdmin(QBCore._act.ActFramework))
            {
                SetMapping f;
                f = new SetMapping();
                f.ShowDialog();
                f.Dispose();

                // Rechecks mapping after the dialog. Any item in the "AP Mail Override" pick list
                // counts as complete; an exception leaves the label unchanged.
                try
                {
                    PickList pickList = (PickList)QBCore._act.ActFramework.PickLists.GetPickList("AP Mail Override");
                    if (pickList.Items.Count > 0)
                    {
                        lbl_SetMappingStatus.Text = "Complete";
                    }
                }
                catch
                {
                }
            }
        }

        public void btn_CreateCertificate_Click(object sender, EventArgs e)
        {
            try
            {
                QBSessionManager SessionManager = new QBSessionManagerClass();
                SessionManager.OpenConnection("", "QBImportTable");
                SessionManager.BeginSession("", ENOpenMode.omDontCare);

                //Create the message set request object to hold our request
                IMsgSetRequest requestMsgSet = QBCore.NewQBMsgSetRequest(SessionManager, 6);
                // Lets QuickBooks continue past errors in the message set, which holds only the
                // one customer query.
                requestMsgSet.Attributes.OnError = ENRqOnError.roeContinue;
                ICustomerQuery customerQueryRequest = requestMsgSet.AppendCustomerQueryRq();
                customerQueryRequest.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.Name.SetValue("CS-TALNERA");
                customerQueryRequest.ORCustomerListQuery.CustomerListFilter.ORNameFilter.NameFilter.MatchCriterion.SetValue(ENMatchCriterion.mcContains);
                IMsgSetResponse responseMsgSet = SessionManager.DoRequests(requestMsgSet);
                IResponseList responseList = responseMsgSet.ResponseList;
                SessionManager.EndSession();
                SessionManager.CloseConnection();
                // Only the first response is read, matching the single appended query.
                string s_StatusMessage = responseList.GetAt(0).StatusMessage;

                // A match or an empty match both mean the request was processed, so either sets
                // "Complete". Any other status is shown in a message box, and any exception leaves
                // the label as it was.
                if (s_StatusMessage.Contains("Status OK") || s_StatusMessage.Contains("did not find a matching object"))
                {
                    lbl_CreateCertificateStatus.Text = "Complete";
                }
                else
                {
                    MessageBox.Show(responseList.GetAt(0).StatusMessage);
                }
            }
            catch
            { 

            }

        }

        public void InstallationWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A checked box creates an empty marker file; its contents are never written.
                if (chk_DoNotShowAgain.Checked == true)
                {
                    File.Create(DoNotShowPath);
                }
            }
            catch
            {

            }
            try
            {
                // Certificate success survives restarts only through this "CertStatus" line, which
                // Load looks for on the first line.
                if(lbl_CreateCertificateStatus.Text == "Complete")
                {
                    StreamWriter writer_LogFile = new StreamWriter(CertStatus);
                    writer_LogFile.WriteLine("CertStatus");
                    writer_LogFile.Close();
                }
            }
            catch
            {

            }
        }

        public void labelControl18_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://act.qsync.welvotro.com/");
        }

        public void labelControl6_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/AccountRecords.html");
        }

        /// <summary>
        /// Opens the contact-link dialog with its parameterless constructor.
        /// </summary>
        public void btn_LinkWizard_Click(object sender, EventArgs e)
        {
            ContactLink f;
            f = new ContactLink();
            f.ShowDialog();
            f.Dispose();
        }

        public void labelControl19_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/");
        }

        public void labelControl23_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/ExampleForCertification.html");
        }

        /// <summary>
        /// Each check has its own try block, so one failure does not stop the others. A label whose
        /// check fails keeps its designer text "Mapping Status: Error".
        /// </summary>
        public void InstallationWizard_Load(object sender, EventArgs e)
        {
            try
            {
                if(QBCore.fd_QBInternalID != null)
                {
                    lbl_FieldStatus.Text = "Complete";
                }
            }
            catch
            {

            }
            try
            {
                // A missing file throws and is swallowed. An empty file makes ReadLine return
                // null, so Contains throws and that is swallowed too.
                StreamReader reader = new StreamReader(CertStatus);
                string line = reader.ReadLine();
                if (line.Contains("CertStatus"))
                {
                    lbl_CreateCertificateStatus.Text = "Complete";
                }
                reader.Close();
            }
            catch
            {

            }
            try
            {
                PickList pickList = (PickList)QBCore._act.ActFramework.PickLists.GetPickList("AP Mail Override");
                if (pickList.Items.Count > 0)
                {
                    lbl_SetMappingStatus.Text = "Complete";
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Opens the same dialog as btn_LinkWizard_Click, but constructed with the argument 2.
        /// </summary>
        public void simpleButton1_Click(object sender, EventArgs e)
        {
            ContactLink f;
            f = new ContactLink(2);
            f.ShowDialog();
            f.Dispose();
        }

        public void simpleButton2_Click(object sender, EventArgs e)
        {
            Import f;
            // Passes the shared ACT handle used by the other checks into the import dialog.
            f = new Import(QBCore._act);
            f.ShowDialog();
            f.Dispose();
        }

        public void labelControl28_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/troublshooting/importfields-nickname.html");
        }

        public void labelControl9_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/LinkWizard.html");
        }

        /// <summary>
        /// Opens the same help page as labelControl9_Click.
        /// </summary>
        public void labelControl40_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/LinkWizard.html");
        }

        /// <summary>
        /// Also opens the same help page as labelControl9_Click.
        /// </summary>
        public void labelControl37_Click(object sender, EventArgs e)
        {
            Process.Start(@"https://qbwc.act.welvotro.com/LinkWizard.html");
        }
    }
}

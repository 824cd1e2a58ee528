/*
 * Drives a tabbed form for linking contact and company records between cached Act! data and cached
 * QuickBooks data. Clicking the load button disables the grids and starts a BackgroundWorker,
 * which caches the Act! side, lays out the grid, caches the QuickBooks side and then rebinds
 * ContactTable on the UI thread. The completion handler re-enables the controls and shows the
 * match and contact counts. ContactGridView.BeginUpdate in the click handler is balanced by
 * EndUpdate in the completion handler. The match choices (all contacts or current lookup, plus
 * four field names) are written to and read back from a per-user settings file in one fixed line
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using Keystroke.InteropQBFC8;
using QBImportTable;

namespace QBImportTable
{
    public partial class ContactLink : XtraForm
    {
        public ContactLink.ContactCache[] CCache;
        public List<ContactLink.QBAccountCache> QBCache;
        public IResponseList BuildresponseList;
        /// <summary>
        /// Static, so one response set is shared by every ContactLink instance and outlives any
        /// single form.
        /// </summary>
        public static IMsgSetResponse responses2;
        public ContactLink.ContactCache[] CompCache;
        public ContactLink.QBAccountCache[] CompQBCache;
        /// <summary>
        /// A new worker is created on every load click and replaces the previous reference.
        /// </summary>
        private BackgroundWorker contactWorker;
        public string tempCGuid;
        /// <summary>
        /// These filter values are static, so a value set through one form instance is seen by
        /// every other instance.
        /// </summary>
        public static bool FilterDate;
        public static DateTime DStart;
        public static DateTime DEnd;
        public static bool FilterTotal;
        public static int FilterAmount;
        /// <summary>
        /// Stays null until the load fills it; RefreshGridData binds whatever this field holds at
        /// that moment.
        /// </summary>
        private DataTable ContactTable;
        /// <summary>
        /// MatchCount and contactCount start at 0 in both constructors and are only read here when
        /// the completion handler formats the status label.
        /// </summary>
        private int MatchCount;
        private int contactCount;

        public IContainer components;
        public XtraTabControl xtraTabControl1;
        public XtraTabPage xtraTabPage1;
        public XtraTabPage xtraTabPage2;
        public SimpleButton btn_Process;
        public SimpleButton btn_Cancel;
        public SimpleButton btn_LoadLinkData;
        public Label lbl_status;
        public PanelControl panel_ContactPicker;
        public SimpleButton btn_Close;
        public GroupBox groupBox1;
        public LabelControl lbl_ActCompany;
        public LabelControl lbl_ActContact;
        public SimpleButton btn_Link;
        public LabelControl labelControl2;
        public LabelControl labelControl1;
        public GroupBox groupBox3;
        public DataGridView grid_Contact;
        public SimpleButton simpleButton10;
        public GroupBox groupBox5;
        public LabelControl labelControl7;
        public LabelControl labelControl8;
        public SimpleButton simpleButton11;
        public LabelControl labelControl9;
        public SimpleButton simpleButton12;
        public LabelControl labelControl10;
        public GroupBox groupBox6;
        public DataGridView dataGridView4;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn17;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn18;
        public Label lbl_CompStatus;
        public DataGridView grid_CompMatchData;
        public SimpleButton btn_CompProcess;
        public SimpleButton btn_CompCancel;
        public SimpleButton btn_CompLoadLinkData;
        public PanelControl panel_Company;
        public SimpleButton btn_compco;
        public GroupBox groupBox2;
        public LabelControl lbl_CompActCompany;
        public SimpleButton btn_CompLink;
        public LabelControl labelControl5;
        public GroupBox groupBox4;
        public DataGridView grid_Company;
        public SimpleButton btn_Skip;
        public SimpleButton simpleButton1;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        public DataGridViewTextBoxColumn QBCompanyName;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        public DataGridViewTextBoxColumn Company;
        public DataGridViewTextBoxColumn Fullname;
        public DataGridViewTextBoxColumn QBContactName;
        public DataGridViewTextBoxColumn Address1;
        public DataGridViewTextBoxColumn City;
        public DataGridViewTextBoxColumn State;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        public GroupBox groupBox8;
        public ComboBoxEdit cmb_CompanyActField;
        public ComboBoxEdit cmb_CompanyQBField;
        public Label label2;
        public Label label1;
        public GroupBox groupBox9;
        public ComboBoxEdit cmb_ContactActField;
        public ComboBoxEdit cmb_ContactQBField;
        public Label label5;
        public Label label6;
        public ComboBoxEdit comboBoxEdit1;
        public ComboBoxEdit comboBoxEdit2;
        public Label label3;
        public Label label4;
        public RadioButton radioButton1;
        public RadioButton radioButton2;
        public GroupBox groupBox7;
        public RadioButton rad_CurrentLookup;
        public RadioButton rad_AllContacts;
        public DataGridViewTextBoxColumn ActGuid;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        public DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        public DataGridViewTextBoxColumn QBGuid;
        public XtraTabPage xtraTabPage3;
        public Label lbl_CreateStatus;
        public DataGridView grid_QBBuild;
        public SimpleButton btn_QBBuildLoad;
        public SimpleButton simpleButton3;
        public SimpleButton simpleButton2;
        public SimpleButton btn_SkipCreate;
        public SimpleButton btn_QueryFilter;
        public Label label8;
        public Label label7;
        public XtraTabPage xtraTabPage4;
        public LabelControl lbl_SLMatch;
        public LabelControl lbl_SLTotal;
        public SimpleButton btn_SLLink;
        public GroupBox groupBox11;
        public RadioButton rad_SLCurrentLookup;
        public RadioButton rad_SLAllContacts;
        public GroupBox groupBox10;
        public ComboBoxEdit cmb_SLActMatch;
        public ComboBoxEdit cmb_SLQMatch;
        public Label label10;
        public Label label11;
        public TextEdit txt_To;
        public LabelControl labelControl4;
        public TextEdit txt_from;
        public LabelControl labelControl3;
        public CheckEdit chk_Chunk;
        public CheckEdit chk_Jobs;
        public CheckEdit chk_LinkJob;
        public MarqueeProgressBarControl Prg1;
        public CheckEdit chk_FilterType;
        public TextEdit txt_FilterType;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn23;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn21;
        public DataGridViewTextBoxColumn dataGridViewTextBoxColumn22;
        public DataGridViewComboBoxColumn dataGridViewComboBoxColumn2;
        public DataGridViewTextBoxColumn Type;
        public DataGridViewTextBoxColumn ParentID;
        private Panel gridPanel;
        private GridControl ContactGrid;
        private RepositoryItemComboBox repositoryComboBox;
        private GridView ContactGridView;
        private GridColumn colLinkStatus;
        private GridColumn colQBName;
        private GridColumn colActName;
        private GridColumn LinkColumn;
        private GridColumn colMatchType;
        private GridColumn colSelected;
        private Label contactStatusLabel;

        /// <summary>
        /// Win32 message number that turns a window's redrawing off (wParam false) or back on
        /// (wParam true) when sent through SendMessage.
        /// </summary>
        public const int WM_SETREDRAW = 11;
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Recomputed on each access and resolved under the current user's roaming application data
        /// folder, so every instance for that user reads and writes the same file.
        /// </summary>
        public string LinkSettingsPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LinkSettings.ini");
            }
        }

        /// <summary>
        /// Overwrites the file (append is false) with five lines: the scope flag, then the contact
        /// QB, contact Act, company QB and company Act field names. LoadSettings reads them back
        /// positionally, so the order here must match it. Any I/O failure is swallowed and leaves
        /// no error visible to the user.
        /// </summary>
        public void StoreSettings()
        {
            try
            {
                StreamWriter streamWriter = new StreamWriter(this.LinkSettingsPath, false);
                streamWriter.WriteLine(this.rad_AllContacts.Checked ? "ALL" : "LOOKUP");
                streamWriter.WriteLine(this.cmb_ContactQBField.Text);
                streamWriter.WriteLine(this.cmb_ContactActField.Text);
                streamWriter.WriteLine(this.cmb_CompanyQBField.Text);
                streamWriter.WriteLine(this.cmb_CompanyActField.Text);
                streamWriter.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads the five lines in the order StoreSettings writes them and removes resource string
        /// 1020 from each before use. If the file has only two lines, the radio choice and the
        /// contact QB field are set, the third ReadLine returns null, and the resulting exception
        /// is swallowed. In that case the three remaining combos keep their designer values.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                StreamReader streamReader = new StreamReader(this.LinkSettingsPath);
                // Any first line other than "ALL" (after the removal) selects the current-lookup
                // radio, including a line that is empty.
                if (streamReader.ReadLine().Replace(this.GetResourceString(1020), "") == "ALL")
                    this.rad_AllContacts.Checked = true;
                else
                    this.rad_CurrentLookup.Checked = true;
                this.cmb_ContactQBField.Text = streamReader.ReadLine().Replace(this.GetResourceString(1020), "");
                this.cmb_ContactActField.Text = streamReader.ReadLine().Replace(this.GetResourceString(1020), "");
                this.cmb_CompanyQBField.Text = streamReader.ReadLine().Replace(this.GetResourceString(1020), "");
                this.cmb_CompanyActField.Text = streamReader.ReadLine().Replace(this.GetResourceString(1020), "");
                streamReader.Close();
            }
            catch
            {
            }
        }

        public ContactLink()
        {
            // Both fields are reset before InitializeComponent so the designer code starts from a
            // known state.
            this.components = (IContainer)null;
            this.ContactTable = (DataTable)null;
            this.contactCount = 0;
            this.InitializeComponent();
            this.MatchCount = 0;
        }

        /// <summary>
        /// Only tabpage == 2 changes the opening tab; any other value leaves the designer's default
        /// page selected.
        /// </summary>
        public ContactLink(int tabpage)
        {
            this.components = (IContainer)null;
            this.ContactTable = (DataTable)null;
            this.contactCount = 0;
            this.InitializeComponent();
            this.MatchCount = 0;
            if (!(tabpage == 2))
                return;
            // Tabs are matched by their caption against resource string 20126, and the first match
            // wins. If no caption matches, the loop ends without changing the selection.
            for (int index = 0; index < this.xtraTabControl1.TabPages.Count; ++index)
            {
                if (this.xtraTabControl1.TabPages[index].Text == this.GetResourceString(20126))
                {
                    this.xtraTabControl1.SelectedTabPageIndex = index;
                    break;
                }
            }
        }

        /// <summary>
        /// Puts the form into a busy state and hands the load to a background thread so the UI
        /// stays responsive.
        /// </summary>
        public void btn_LoadLinkData_Click(object sender, EventArgs e)
        {
            this.gridPanel.Enabled = false;
            this.lbl_status.Text = this.GetResourceString(20158);
            this.Prg1.Properties.Stopped = false;
            this.Prg1.Visible = true;
            // Clears the old rows and hides this grid so stale results are not shown while the
            // caches are rebuilt.
            this.grid_Contact.Rows.Clear();
            this.grid_Contact.Visible = false;
            this.grid_Contact.Enabled = false;
            this.ContactGrid.Enabled = false;
            // Suspends repainting of the grid view until EndUpdate in LoadWorkerCompleted; if this
            // call and EndUpdate are not paired, the view stays frozen.
            this.ContactGridView.BeginUpdate();
            this.contactWorker = new BackgroundWorker();
            this.contactWorker.DoWork += new DoWorkEventHandler(this.LoadWorkerDoWork);
            this.contactWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.LoadWorkerCompleted);
            // Returns at once; LoadWorkerDoWork runs on a pool thread and LoadWorkerCompleted runs
            // once it ends.
            this.contactWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs after the background load, whether it finished or threw. The controls are
        /// re-enabled and the counts shown either way; an error is logged and shown in the status.
        /// </summary>
        private void LoadWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.LogMessage(this.GetLogger(), this.GetResourceString(20192));
            this.grid_Contact.Enabled = true;
            this.ContactGrid.Enabled = true;
            this.LogMessage(this.GetLogger(), this.GetResourceString(20220));
            this.grid_Contact.Visible = true;
            // Closes the BeginUpdate from the click handler, letting the view repaint with the
            // rebound table.
            this.ContactGridView.EndUpdate();
            this.LogMessage(this.GetLogger(), this.GetResourceString(20256));
            // The success text is set first so that the error branch below can overwrite it with
            // the exception message.
            this.lbl_status.Text = this.GetResourceString(20290);
            if (e.Error != null)
            {
                this.LogMessage(this.GetLogger(), e.Error.ToString());
                this.lbl_status.Text = e.Error.Message;
            }
            this.Prg1.Properties.Stopped = true;
            this.Prg1.Visible = false;
            this.gridPanel.Enabled = true;
            // Reports the counts as the load left them. For example, with MatchCount 12 and
            // contactCount 40, both values are passed to format string 20320 in that order.
            this.contactStatusLabel.Text = string.Format(this.GetResourceString(20320), (object)this.MatchCount, (object)this.contactCount);
        }

        /// <summary>
        /// Runs on a worker thread. Status label changes go through BeginInvoke so they run on the
        /// UI thread; CacheActData, LoadGrid and CacheQBData are called directly on the worker
        /// thread, and RefreshGridData goes through Invoke. The Act! side is cached and laid out before the QuickBooks side is
        /// cached, and the grid rebinds only after both caches are filled.
        /// </summary>
        private void LoadWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            // BeginInvoke queues the status change without waiting, so it may appear after
            // CacheActData has already started.
            this.BeginInvoke((Delegate)new MethodInvoker(this.ShowPrimaryStatus));
            this.CacheActData();
            this.LoadGrid();
            this.BeginInvoke((Delegate)new MethodInvoker(this.ShowSecondaryStatus));
            this.CacheQBData();
            // Invoke blocks until the rebind finishes on the UI thread, so the worker does not
            // complete, and LoadWorkerCompleted does not run, before ContactTable is bound.
            this.Invoke((Delegate)new MethodInvoker(this.RefreshGridData));
        }

        private void RefreshGridData()
        {
            // Clearing the source first makes the next assignment a real change, so the grid
            // rereads the table even when ContactTable is the same object as before.
            this.ContactGrid.DataSource = (object)null;
            this.ContactGrid.DataSource = (object)this.ContactTable;
        }
    }
}

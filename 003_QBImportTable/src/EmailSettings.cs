/*
 * Lets the user choose an e-mail template file and a subject line and keeps both as a two-line
 * text file in the user's application-data folder. Loading the form fills the two boxes from that
 * file; OK rewrites it and closes with DialogResult.OK, Cancel closes without writing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace QBImportTable
{
    /// <summary>
    /// E-mail settings of the Import window: the template file and the subject line that the
    /// QSales tab's e-mail action reads back (QBTab.EmailSettingsPath, first line the template
    /// path, second line the subject).
    /// </summary>
    public partial class EmailSettings : Form
    {
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.LabelControl lbl_Template;
        public DevExpress.XtraEditors.TextEdit txt_Template;
        public DevExpress.XtraEditors.SimpleButton btn_Browse;
        public DevExpress.XtraEditors.LabelControl lbl_Subject;
        public DevExpress.XtraEditors.TextEdit txt_Subject;
        public DevExpress.XtraEditors.SimpleButton btn_OK;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;

        public EmailSettings()
        {
            // InitializeComponent creates the text boxes and hooks Load and the three buttons to
            // the handlers below, so it must run first.
            InitializeComponent();
        }

        /// <summary>
        /// Same file as QBTab.EmailSettingsPath.
        /// </summary>
        public string EmailSettingsPath
        {
            get
            {
                // Rebuilt on each read, so load and save always use the same file.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Emailer Settings.xml");
            }
        }

        public void EmailSettings_Load(object sender, EventArgs e)
        {
            // A missing file on first use, or any other read error, is swallowed and leaves the
            // boxes as they are.
            try
            {
                using (StreamReader reader = new StreamReader(EmailSettingsPath))
                {
                    // ReadLine returns null past the end, so a one-line file gives a blank subject
                    // and an empty file blanks both.
                    txt_Template.Text = reader.ReadLine() ?? "";
                    txt_Subject.Text = reader.ReadLine() ?? "";
                }
            }
            catch
            {
            }
        }

        public void btn_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Template files (*.htm;*.html;*.txt)|*.htm;*.html;*.txt|All files (*.*)|*.*";
                if (txt_Template.Text != "")
                {
                    // A typed path with characters GetDirectoryName rejects is ignored, and the
                    // dialog opens in its default folder.
                    try { dialog.InitialDirectory = Path.GetDirectoryName(txt_Template.Text); } catch { }
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txt_Template.Text = dialog.FileName;
                }
            }
        }

        public void btn_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // Overwrites rather than appends, keeping the template-then-subject order the load
                // handler reads.
                using (StreamWriter writer = new StreamWriter(EmailSettingsPath, false))
                {
                    writer.WriteLine(txt_Template.Text);
                    writer.WriteLine(txt_Subject.Text);
                }
            }
            catch (Exception ex)
            {
                // On failure the form stays open with no result set, so the user can retry or
                // cancel.
                MessageBox.Show(ex.Message, "Email Settings", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        public void InitializeComponent()
        {
            this.lbl_Template = new DevExpress.XtraEditors.LabelControl();
            this.txt_Template = new DevExpress.XtraEditors.TextEdit();
            this.btn_Browse = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Subject = new DevExpress.XtraEditors.LabelControl();
            this.txt_Subject = new DevExpress.XtraEditors.TextEdit();
            this.btn_OK = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lbl_Template
            // 
            this.lbl_Template.Location = new System.Drawing.Point(12, 15);
            this.lbl_Template.Name = "lbl_Template";
            this.lbl_Template.Size = new System.Drawing.Size(70, 13);
            this.lbl_Template.Text = "Template:";
            // 
            // txt_Template
            // 
            this.txt_Template.Location = new System.Drawing.Point(88, 12);
            this.txt_Template.Name = "txt_Template";
            this.txt_Template.Size = new System.Drawing.Size(250, 20);
            this.txt_Template.TabIndex = 0;
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(344, 10);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 1;
            this.btn_Browse.Text = "Browse...";
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // lbl_Subject
            // 
            this.lbl_Subject.Location = new System.Drawing.Point(12, 45);
            this.lbl_Subject.Name = "lbl_Subject";
            this.lbl_Subject.Size = new System.Drawing.Size(70, 13);
            this.lbl_Subject.Text = "Subject Line:";
            // 
            // txt_Subject
            // 
            this.txt_Subject.Location = new System.Drawing.Point(88, 42);
            this.txt_Subject.Name = "txt_Subject";
            this.txt_Subject.Size = new System.Drawing.Size(331, 20);
            this.txt_Subject.TabIndex = 2;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(263, 76);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(344, 76);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // EmailSettings
            // 
            this.ClientSize = new System.Drawing.Size(431, 111);
            this.Controls.Add(this.lbl_Template);
            this.Controls.Add(this.txt_Template);
            this.Controls.Add(this.btn_Browse);
            this.Controls.Add(this.lbl_Subject);
            this.Controls.Add(this.txt_Subject);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Email Settings";
            this.Load += new System.EventHandler(this.EmailSettings_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

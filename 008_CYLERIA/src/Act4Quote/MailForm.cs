/*
 * Shows a dialog for writing an email to an Act contact, sends it and records it as an email
 * history on that contact. The constructor stores the contact, application and subject; Opp is set
 * only through its property and is linked into the history when sending. On load, LabelUpdate
 * fills the body from saved configuration, the subject, the localized labels and both addresses.
 * The send button checks a registry value for the mail client, passes the fields to
 * EmailSaveAndSend, and then logs a history with the file at the save path attached, setting
 * hasAttachment only when all of that succeeds.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Framework.Opportunities;
using Act.Framework.SupplementalFiles;
using ActUI = Act.UI.ActApplication;
using CalviVex.Mail;
using Microsoft.Win32;
using Act.Framework.Users;


namespace Act4Quote
{
    public class MailForm : System.Windows.Forms.Form
    {
        private Contact con1;
        private Opportunity Opp1;
        private Act.UI.ActApplication _actapp1;
        private bool hasAttachment1;
        private String subject1;
        /// <summary>
        /// The shared instance from GetInstance supplies the localized label texts that LabelUpdate
        /// sets on load.
        /// </summary>
        private Quoting4ActLanguage.LanguageSelector ls = Quoting4ActLanguage.LanguageSelector.GetInstance();
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label_bcc;
        private System.Windows.Forms.Label label_cc;
        private System.Windows.Forms.TextBox tb_bcc;
        private System.Windows.Forms.TextBox tb_cc;
        private System.Windows.Forms.Button btn_attach;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button button_Select;
        private System.Windows.Forms.TextBox textBox_body;
        private System.Windows.Forms.Label label_body;
        internal System.Windows.Forms.TextBox textBox_from;
        private System.Windows.Forms.Label label_from;
        private System.Windows.Forms.CheckBox cb_attachFile;
        public System.Windows.Forms.TextBox textBox_filepath;
        public System.Windows.Forms.TextBox textBox_toAddr;
        internal System.Windows.Forms.TextBox textBoxFileName;

        public Contact con { get => con1; set => con1 = value; }
        public Opportunity Opp { get => Opp1; set => Opp1 = value; }
        public ActUI _actapp { get => _actapp1; set => _actapp1 = value; }
        public bool hasAttachment { get => hasAttachment1; set => hasAttachment1 = value; }
        public string subject { get => subject1; set => subject1 = value; }

        /// <summary>
        /// The values are stored before InitializeComponent, and con and _actapp must be non-null
        /// by load, because LabelUpdate reads their email addresses.
        /// </summary>
        public MailForm(Contact con, ActUI _actapp, String suj)
        {
            this.con = con;
            this._actapp = _actapp;
            subject = suj;

            InitializeComponent();
        }

        /// <summary>
        /// Every control name and built-in text in this form is looked up through this numeric id
        /// instead of a literal.
        /// </summary>
        private static string GetResourceString(int id)
        {
            return (string)Cryptography.Hashing.CryptoHelper.DecryptString(id);
        }

        private void btn_attach_Click(object sender, System.EventArgs e)
        { //send email
            string fromAdrs = textBox_from.Text;
            string adrs = (string)(textBox_toAddr.Text);
            string ccAdrs = (string)(tb_cc.Text);
            string bccAdrs = tb_bcc.Text;
            string subj = (string)(textBoxFileName.Text);
            string body = (string)(textBox_body.Text);
            string savePath = (string)(textBox_filepath.Text);

            // An empty value name reads the key's default value. If the key is absent, GetValue
            // returns null, which Convert.ToString turns into an empty string, so the check below
            // fails and shows the message instead of throwing.
            object mailClient = Registry.GetValue(GetResourceString(9566), "", GetResourceString(9650));
            string mailClientName = Convert.ToString(mailClient).ToLower();
            // Sending is refused unless the lowercased client name contains one of two resource
            // strings.
            if (!mailClientName.Contains(GetResourceString(9662)) && !mailClientName.Contains(GetResourceString(9680)))
            {
                MessageBox.Show(GetResourceString(9832));
                return;
            }
            
            // send email
            try
            {
                // The instance is discarded at once, so the send relies entirely on its
                // constructor working with these seven field values.
                new EmailSaveAndSend(fromAdrs, adrs, ccAdrs, bccAdrs, subj, body, savePath);
                ContactList emailContact = _actapp.ActFramework.Contacts.GetContactAsContactList(con);
                OpportunityList oppList = _actapp.ActFramework.Opportunities.GetOpportunityAsOpportunityList(Opp);
                // The attachment is built from the same savePath text given to EmailSaveAndSend,
                // and its display name is only the file-name part of that path.
                Attachment attachment = _actapp.ActFramework.SupplementalFileManager.CreateAttachment(AttachmentMate.Email, savePath, Path.GetFileName(savePath), false);
                // The history reuses the typed subject and body, takes the current time as both
                // start and end, and passes the current user's ID for both user arguments;
                // Update() is called on the returned history.
                _actapp.ActFramework.Histories.CreateHistory(emailContact, null, null, 
                    oppList, Guid.Empty, new HistoryType(SystemHistoryType.Email), false, 
                    DateTime.Now, DateTime.Now, subj, body, attachment, _actapp.ActFramework.CurrentUser.ID, 
                    _actapp.ActFramework.CurrentUser.ID).Update();               
            }
            catch (Exception ex)
            {
                // Any exception from sending or logging ends up here, which leaves hasAttachment
                // unchanged and keeps the form open so the user can try again.
                MessageBox.Show("Error sending your email:" + "\n" + ex.Message);
                return;
            }
            // Reached only when sending and logging succeeded, so callers see hasAttachment as
            // true only after the mail was sent.
            hasAttachment = true;
            Close();

            return;
        } // end of btn_attach_Click

        private void button_Cancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void mailForm_Load(object sender, System.EventArgs e)
        {
            LabelUpdate();
        }

        private void button_Select_Click(object sender, System.EventArgs e)
        {
            // The path box changes only when the dialog returns OK, so cancelling keeps the
            // earlier path.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox_filepath.Text = openFileDialog1.FileName;
            }
        }

        private void LabelUpdate()
        {
            // The configuration is loaded again each time the form loads, and its emailcontant
            // value becomes the default body.
            ConfigurationItem ci = new QuoteSettingsStorage.ConfigurationFile().LoadConfiguration();
            textBox_body.Text = ci.emailcontant;
            textBoxFileName.Text = subject;
            label_from.Text = ls.GetString(GetResourceString(10000));
            label4.Text = ls.GetString("ToColon");
            label8.Text = ls.GetString("Subject");
            label6.Text = ls.GetString("AttachedFile");
            // The sender is always the current user's contact address, and the box is made
            // read-only so it cannot be edited.
            string senderAddress = _actapp.ActFramework.CurrentUser.Contact.ValidEmailAddress;
            textBox_from.Text = senderAddress;
            textBox_toAddr.Text = con.ValidEmailAddress;
            textBox_from.ReadOnly = true;
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }

        private void cb_attachFile_CheckedChanged(object sender, System.EventArgs e)
        {
            textBox_filepath.Enabled = cb_attachFile.Checked;
            button_Select.Enabled = cb_attachFile.Checked;
            if (cb_attachFile.Checked)
            {
                label6.Show();
                textBox_filepath.Show();
                button_Select.Show();
            } else
            {
                label6.Hide();
                // Clearing the path when unchecked keeps a hidden, stale path from reaching the
                // send handler.
                textBox_filepath.Text = "";
                textBox_filepath.Hide();
                button_Select.Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Most control names and texts come from GetResourceString. textBox_filepath and
        /// button_Select start disabled and cb_attachFile starts hidden. LabelUpdate overwrites
        /// several of these label texts on load.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label_bcc = new System.Windows.Forms.Label();
            this.label_cc = new System.Windows.Forms.Label();
            this.textBox_toAddr = new System.Windows.Forms.TextBox();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.tb_bcc = new System.Windows.Forms.TextBox();
            this.tb_cc = new System.Windows.Forms.TextBox();
            this.btn_attach = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.textBox_filepath = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button_Select = new System.Windows.Forms.Button();
            this.textBox_body = new System.Windows.Forms.TextBox();
            this.label_body = new System.Windows.Forms.Label();
            this.textBox_from = new System.Windows.Forms.TextBox();
            this.label_from = new System.Windows.Forms.Label();
            this.cb_attachFile = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 48);
            this.label4.Name = GetResourceString(10036);
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = GetResourceString(10052);
            // 
            // label8
            // 
            this.label8.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 123);
            this.label8.Name = GetResourceString(10062);
            this.label8.Size = new System.Drawing.Size(46, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = GetResourceString(10088);
            // 
            // label_bcc
            // 
            this.label_bcc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label_bcc.AutoSize = true;
            this.label_bcc.Location = new System.Drawing.Point(6, 100);
            this.label_bcc.Name = GetResourceString(8624);
            this.label_bcc.Size = new System.Drawing.Size(29, 13);
            this.label_bcc.TabIndex = 3;
            this.label_bcc.Text = GetResourceString(10108);
            // 
            // label_cc
            // 
            this.label_cc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label_cc.AutoSize = true;
            this.label_cc.Location = new System.Drawing.Point(6, 74);
            this.label_cc.Name = GetResourceString(8556);
            this.label_cc.Size = new System.Drawing.Size(23, 13);
            this.label_cc.TabIndex = 2;
            this.label_cc.Text = GetResourceString(10120);
            // 
            // textBox_toAddr
            // 
            this.textBox_toAddr.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_toAddr.Location = new System.Drawing.Point(75, 45);
            this.textBox_toAddr.Name = GetResourceString(10130);
            this.textBox_toAddr.Size = new System.Drawing.Size(565, 20);
            this.textBox_toAddr.TabIndex = 7;
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxFileName.Location = new System.Drawing.Point(75, 123);
            this.textBoxFileName.Name = GetResourceString(10162);
            this.textBoxFileName.Size = new System.Drawing.Size(565, 20);
            this.textBoxFileName.TabIndex = 10;
            // 
            // tb_bcc
            // 
            this.tb_bcc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tb_bcc.Location = new System.Drawing.Point(75, 97);
            this.tb_bcc.Name = GetResourceString(10196);
            this.tb_bcc.Size = new System.Drawing.Size(565, 20);
            this.tb_bcc.TabIndex = 9;
            // 
            // tb_cc
            // 
            this.tb_cc.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tb_cc.Location = new System.Drawing.Point(75, 71);
            this.tb_cc.Name = GetResourceString(10230);
            this.tb_cc.Size = new System.Drawing.Size(565, 20);
            this.tb_cc.TabIndex = 8;
            // 
            // btn_attach
            // 
            this.btn_attach.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btn_attach.Location = new System.Drawing.Point(484, 455);
            this.btn_attach.Name = GetResourceString(10262);
            this.btn_attach.Size = new System.Drawing.Size(75, 23);
            this.btn_attach.TabIndex = 16;
            this.btn_attach.Text = GetResourceString(9210);
            this.btn_attach.UseVisualStyleBackColor = true;
            this.btn_attach.Click += new System.EventHandler(this.btn_attach_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_Cancel.Location = new System.Drawing.Point(565, 455);
            this.button_Cancel.Name = GetResourceString(10292);
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 17;
            this.button_Cancel.Text = GetResourceString(4254);
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // textBox_filepath
            // 
            this.textBox_filepath.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_filepath.Enabled = false;
            this.textBox_filepath.Location = new System.Drawing.Point(75, 149);
            this.textBox_filepath.Name = GetResourceString(10322);
            this.textBox_filepath.Size = new System.Drawing.Size(528, 20);
            this.textBox_filepath.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 149);
            this.label6.Name = GetResourceString(10358);
            this.label6.Size = new System.Drawing.Size(64, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = GetResourceString(10390);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = GetResourceString(10416);
            this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
            // 
            // button_Select
            // 
            this.button_Select.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button_Select.Enabled = false;
            this.button_Select.Location = new System.Drawing.Point(609, 148);
            this.button_Select.Name = GetResourceString(10450);
            this.button_Select.Size = new System.Drawing.Size(31, 21);
            this.button_Select.TabIndex = 12;
            this.button_Select.Text = GetResourceString(7988);
            this.button_Select.UseVisualStyleBackColor = true;
            this.button_Select.Click += new System.EventHandler(this.button_Select_Click);
            // 
            // textBox_body
            // 
            this.textBox_body.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_body.Location = new System.Drawing.Point(7, 204);
            this.textBox_body.Multiline = true;
            this.textBox_body.Name = GetResourceString(10480);
            this.textBox_body.Size = new System.Drawing.Size(633, 245);
            this.textBox_body.TabIndex = 14;
            // 
            // label_body
            // 
            this.label_body.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label_body.AutoSize = true;
            this.label_body.Location = new System.Drawing.Point(4, 178);
            this.label_body.Name = GetResourceString(10514);
            this.label_body.Size = new System.Drawing.Size(47, 13);
            this.label_body.TabIndex = 13;
            this.label_body.Text = GetResourceString(10540);
            // 
            // textBox_from
            // 
            this.textBox_from.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox_from.Location = new System.Drawing.Point(75, 19);
            this.textBox_from.Name = GetResourceString(10560);
            this.textBox_from.Size = new System.Drawing.Size(565, 20);
            this.textBox_from.TabIndex = 6;
            // 
            // label_from
            // 
            this.label_from.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.label_from.AutoSize = true;
            this.label_from.Location = new System.Drawing.Point(4, 22);
            this.label_from.Name = GetResourceString(10596);
            this.label_from.Size = new System.Drawing.Size(33, 13);
            this.label_from.TabIndex = 0;
            this.label_from.Text = GetResourceString(10616);
            // 
            // cb_attachFile
            // 
            this.cb_attachFile.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cb_attachFile.AutoSize = true;
            this.cb_attachFile.Location = new System.Drawing.Point(7, 460);
            this.cb_attachFile.Name = GetResourceString(10630);
            this.cb_attachFile.Size = new System.Drawing.Size(118, 17);
            this.cb_attachFile.TabIndex = 15;
            this.cb_attachFile.Text = GetResourceString(10662);
            this.cb_attachFile.UseVisualStyleBackColor = true;
            this.cb_attachFile.Visible = false;
            this.cb_attachFile.CheckedChanged += new System.EventHandler(this.cb_attachFile_CheckedChanged);
            // 
            // MailForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(647, 488);
            this.Controls.Add(this.cb_attachFile);
            this.Controls.Add(this.textBox_from);
            this.Controls.Add(this.label_from);
            this.Controls.Add(this.label_body);
            this.Controls.Add(this.textBox_body);
            this.Controls.Add(this.button_Select);
            this.Controls.Add(this.textBox_filepath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.btn_attach);
            this.Controls.Add(this.tb_cc);
            this.Controls.Add(this.tb_bcc);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.textBox_toAddr);
            this.Controls.Add(this.label_cc);
            this.Controls.Add(this.label_bcc);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.MinimumSize = new System.Drawing.Size(333, 526);
            this.Name = GetResourceString(10702);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = GetResourceString(4930);
            this.Load += new System.EventHandler(this.mailForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * Shows the licence state held by the QLicenseManager singleton and lets the user try to activate
 * it. The status, key and expiry labels are filled from that singleton when the dialog loads, and
 * filled again after every Activate attempt. Activate calls Initialize(false) and then
 * RefreshExpiryDate. The dialog closes with OK only if IsActivated is true after the attempt;
 * otherwise it stays open. Close returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace QBImportTable
{
    /// <summary>
    /// Licence dialog of the Import window: shows the state QLicenseManager holds (activated or
    /// not, serial key, expiry); Activate runs QLicenseManager's validation, where the licensing
    /// component takes the key. Nothing here grants a licence; the state shown is whatever QLicenseManager
    /// reports after the attempt.
    /// </summary>
    public partial class Licensing : Form
    {
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.LabelControl lbl_StatusCaption;
        public DevExpress.XtraEditors.LabelControl lbl_Status;
        public DevExpress.XtraEditors.LabelControl lbl_KeyCaption;
        public DevExpress.XtraEditors.LabelControl lbl_Key;
        public DevExpress.XtraEditors.LabelControl lbl_ExpiryCaption;
        public DevExpress.XtraEditors.LabelControl lbl_Expiry;
        public DevExpress.XtraEditors.SimpleButton btn_Activate;
        public DevExpress.XtraEditors.SimpleButton btn_Close;

        public Licensing()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent wires this handler to the Load event, so the labels are filled
        /// before the dialog first shows.
        /// </summary>
        public void Licensing_Load(object sender, EventArgs e)
        {
            ShowLicenseState();
        }

        /// <summary>
        /// Fills the three state labels from QLicenseManager.
        /// </summary>
        public void ShowLicenseState()
        {
            QLicenseManager manager = QLicenseManager.GetInstance;
            bool activated = false;
            string key = null;
            // If either read throws, the error is swallowed and the defaults stay. The labels then
            // show "Not activated" and "(none)" rather than failing the dialog.
            try
            {
                activated = manager.IsActivated;
                key = manager.LicenseKey;
            }
            catch
            {
            }
            lbl_Status.Text = activated ? "Activated" : "Not activated";
            lbl_Key.Text = string.IsNullOrEmpty(key) ? "(none)" : key;
            // The date is shown only when IsLicenseExpirationDateValid is true; otherwise the
            // label shows "-".
            lbl_Expiry.Text = manager.IsLicenseExpirationDateValid ? manager.LicenseExpirationDate.ToShortDateString() : "-";
        }

        /// <summary>
        /// Runs QLicenseManager's validation (the licensing component asks for the key) and reports
        /// the outcome.
        /// </summary>
        public void btn_Activate_Click(object sender, EventArgs e)
        {
            QLicenseManager manager = QLicenseManager.GetInstance;
            try
            {
                // Initialize runs before RefreshExpiryDate. If either throws, its message is shown
                // and the method goes on, so the labels still refresh.
                manager.Initialize(false);
                manager.RefreshExpiryDate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            ShowLicenseState();
            // The outcome is judged only by IsActivated after the attempt, whether or not an
            // exception was caught above.
            if (manager.IsActivated)
            {
                MessageBox.Show("The license is activated.", "Licensing", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // OK tells a caller using ShowDialog that activation succeeded; a failed attempt
                // leaves the dialog open for another try.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("The license key could not be activated.", "Licensing", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        public void btn_Close_Click(object sender, EventArgs e)
        {
            // Cancel is the result whenever the dialog is left without a successful activation
            // through this button.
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
            this.lbl_StatusCaption = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Status = new DevExpress.XtraEditors.LabelControl();
            this.lbl_KeyCaption = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Key = new DevExpress.XtraEditors.LabelControl();
            this.lbl_ExpiryCaption = new DevExpress.XtraEditors.LabelControl();
            this.lbl_Expiry = new DevExpress.XtraEditors.LabelControl();
            this.btn_Activate = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lbl_StatusCaption
            // 
            this.lbl_StatusCaption.Location = new System.Drawing.Point(12, 12);
            this.lbl_StatusCaption.Name = "lbl_StatusCaption";
            this.lbl_StatusCaption.Size = new System.Drawing.Size(90, 13);
            this.lbl_StatusCaption.Text = "Status:";
            // 
            // lbl_Status
            // 
            this.lbl_Status.Location = new System.Drawing.Point(110, 12);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(250, 13);
            // 
            // lbl_KeyCaption
            // 
            this.lbl_KeyCaption.Location = new System.Drawing.Point(12, 34);
            this.lbl_KeyCaption.Name = "lbl_KeyCaption";
            this.lbl_KeyCaption.Size = new System.Drawing.Size(90, 13);
            this.lbl_KeyCaption.Text = "License Key:";
            // 
            // lbl_Key
            // 
            this.lbl_Key.Location = new System.Drawing.Point(110, 34);
            this.lbl_Key.Name = "lbl_Key";
            this.lbl_Key.Size = new System.Drawing.Size(250, 13);
            // 
            // lbl_ExpiryCaption
            // 
            this.lbl_ExpiryCaption.Location = new System.Drawing.Point(12, 56);
            this.lbl_ExpiryCaption.Name = "lbl_ExpiryCaption";
            this.lbl_ExpiryCaption.Size = new System.Drawing.Size(90, 13);
            this.lbl_ExpiryCaption.Text = "Licensed Till:";
            // 
            // lbl_Expiry
            // 
            this.lbl_Expiry.Location = new System.Drawing.Point(110, 56);
            this.lbl_Expiry.Name = "lbl_Expiry";
            this.lbl_Expiry.Size = new System.Drawing.Size(250, 13);
            // 
            // btn_Activate
            // 
            this.btn_Activate.Location = new System.Drawing.Point(204, 86);
            this.btn_Activate.Name = "btn_Activate";
            this.btn_Activate.Size = new System.Drawing.Size(75, 23);
            this.btn_Activate.TabIndex = 1;
            this.btn_Activate.Text = "Activate";
            this.btn_Activate.Click += new System.EventHandler(this.btn_Activate_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(285, 86);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 2;
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // Licensing
            // 
            this.ClientSize = new System.Drawing.Size(374, 121);
            this.Controls.Add(this.lbl_StatusCaption);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.lbl_KeyCaption);
            this.Controls.Add(this.lbl_Key);
            this.Controls.Add(this.lbl_ExpiryCaption);
            this.Controls.Add(this.lbl_Expiry);
            this.Controls.Add(this.btn_Activate);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Licensing";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Licensing";
            this.Load += new System.EventHandler(this.Licensing_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}

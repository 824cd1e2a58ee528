using System;
using System.Windows.Forms;

namespace QBImportTable
{
    /// <summary>
    /// Confirmation QBCore shows before the contact data sync runs (QuickBooks to Act!). Yes returns
    /// DialogResult.Yes, No returns DialogResult.No.
    /// </summary>
    public partial class YesNoQBToAct : Form
    {
        public System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label lbl_Message;
        public DevExpress.XtraEditors.SimpleButton btn_Yes;
        public DevExpress.XtraEditors.SimpleButton btn_No;

        public YesNoQBToAct()
        {
            InitializeComponent();
        }

        public void btn_Yes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }

        public void btn_No_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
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
            this.lbl_Message = new System.Windows.Forms.Label();
            this.btn_Yes = new DevExpress.XtraEditors.SimpleButton();
            this.btn_No = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lbl_Message
            // 
            this.lbl_Message.Location = new System.Drawing.Point(12, 12);
            this.lbl_Message.Name = "lbl_Message";
            this.lbl_Message.Size = new System.Drawing.Size(330, 48);
            this.lbl_Message.Text = "The customer data of QuickBooks will be written to Act! and replace the contact data there. Do you want to continue?";
            // 
            // btn_Yes
            // 
            this.btn_Yes.Location = new System.Drawing.Point(186, 68);
            this.btn_Yes.Name = "btn_Yes";
            this.btn_Yes.Size = new System.Drawing.Size(75, 23);
            this.btn_Yes.TabIndex = 0;
            this.btn_Yes.Text = "Yes";
            this.btn_Yes.Click += new System.EventHandler(this.btn_Yes_Click);
            // 
            // btn_No
            // 
            this.btn_No.Location = new System.Drawing.Point(267, 68);
            this.btn_No.Name = "btn_No";
            this.btn_No.Size = new System.Drawing.Size(75, 23);
            this.btn_No.TabIndex = 1;
            this.btn_No.Text = "No";
            this.btn_No.Click += new System.EventHandler(this.btn_No_Click);
            // 
            // YesNoQBToAct
            // 
            this.ClientSize = new System.Drawing.Size(354, 103);
            this.Controls.Add(this.lbl_Message);
            this.Controls.Add(this.btn_Yes);
            this.Controls.Add(this.btn_No);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YesNoQBToAct";
            this.ShowIcon = false;
            this.Text = "QuickBooks to Act!";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

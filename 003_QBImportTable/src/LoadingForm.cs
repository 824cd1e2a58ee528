/*
 * Shows a borderless-control, topmost "please wait" window that does not block the caller. The
 * message is fixed at construction. ShowDialogForm displays the window and paints it at once;
 * HideDialog only hides it, so the same instance can be shown again and the caller still owns its
 * disposal.
 */
using System;
using System.Windows.Forms;

namespace QBImportTable
{
    /// <summary>
    /// Small "please wait" window shown while the QSales tab works (QBTab.RefreshMetadataConfig).
    /// ShowDialogForm shows it without blocking the caller; HideDialog hides it again.
    /// </summary>
    public partial class LoadingForm : Form
    {
        public System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.Label lbl_Message;

        public LoadingForm(string message)
        {
            InitializeComponent();
            // Set after InitializeComponent, because that call creates the label.
            lbl_Message.Text = message;
        }

        public void ShowDialogForm()
        {
            this.Show();
            this.Refresh();
            // Processes pending window messages so the form paints before the caller starts long
            // work on the UI thread. Other queued input can run here too.
            Application.DoEvents();
        }

        public void HideDialog()
        {
            this.Hide();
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
            this.SuspendLayout();
            // 
            // lbl_Message
            // 
            this.lbl_Message.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbl_Message.Name = "lbl_Message";
            this.lbl_Message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LoadingForm
            // 
            this.ClientSize = new System.Drawing.Size(260, 70);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_Message);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LoadingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Keeps a single error window across calls: a static field holds the open form, AddToError reuses
 * it or builds and shows a new one when it is absent or disposed, and Dispose clears the field so
 * the next message opens a fresh window.
 */
using System;
using System.Windows.Forms;

namespace QBImportTable
{
    /// <summary>
    /// Lists the problems OppPicker meets while sending an order to QuickBooks (items not found,
    /// a rejected order). AddToError opens the window on the first message and appends each
    /// further one; closing it clears the list.
    /// </summary>
    public partial class frmProductError : Form
    {
        private static frmProductError current;

        public System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ListBox lst_Errors;
        public DevExpress.XtraEditors.SimpleButton btn_Close;

        public frmProductError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends one line to the error window, opening it first when it is not open.
        /// </summary>
        public static void AddToError(string message)
        {
            if (current == null || current.IsDisposed)
            {
                current = new frmProductError();
                current.Show();
            }
            current.lst_Errors.Items.Add(message);
            // Setting TopIndex scrolls the newest message into view, and Refresh repaints at once
            // rather than waiting for a paint message.
            current.lst_Errors.TopIndex = current.lst_Errors.Items.Count - 1;
            current.Refresh();
        }

        public void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Only the form held in the static field clears it, so disposing another instance
            // leaves the open window reachable.
            if (current == this)
            {
                current = null;
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        public void InitializeComponent()
        {
            this.lst_Errors = new System.Windows.Forms.ListBox();
            this.btn_Close = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // lst_Errors
            // 
            this.lst_Errors.HorizontalScrollbar = true;
            this.lst_Errors.Location = new System.Drawing.Point(12, 12);
            this.lst_Errors.Name = "lst_Errors";
            this.lst_Errors.Size = new System.Drawing.Size(560, 212);
            this.lst_Errors.TabIndex = 0;
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(497, 232);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 1;
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // frmProductError
            // 
            this.ClientSize = new System.Drawing.Size(584, 267);
            this.Controls.Add(this.lst_Errors);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProductError";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Product Errors";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

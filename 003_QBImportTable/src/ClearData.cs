/*
 * Dialog that deletes the imported QSales sub-entity rows of either every contact or the contacts
 * of the current lookup. The descriptor comes in through the constructor, and btn_Clear_Click
 * builds a sub-entity manager from it. It then walks the chosen contacts, deletes each one's rows,
 * shows progress, reports the count and closes with OK. Cancel closes with Cancel.
 */
using System;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.Framework.CustomEntities;

namespace QBImportTable
{
    /// <summary>
    /// Clears the transactions imported into the QSales table (the custom sub-entity whose
    /// descriptor the Import window passes in), for every contact or for the current lookup.
    /// The rows come back with the next import.
    /// </summary>
    public partial class ClearData : Form
    {
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.LabelControl lbl_Info;
        public System.Windows.Forms.RadioButton rad_AllContacts;
        public System.Windows.Forms.RadioButton rad_CurrentLookup;
        public DevExpress.XtraEditors.SimpleButton btn_Clear;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;
        public System.Windows.Forms.Label lbl_Status;

        /// <summary>
        /// May be null; the Clear click checks for that and asks for the fields to be built.
        /// </summary>
        private readonly CustomEntityDescriptor descriptor;

        public ClearData(CustomEntityDescriptor descriptor)
        {
            this.descriptor = descriptor;
            InitializeComponent();
        }

        public void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Deletes every QSales row of the chosen contacts and reports how many went.
        /// </summary>
        public void btn_Clear_Click(object sender, EventArgs e)
        {
            // Checked before the confirmation, so nothing is asked when there is no table.
            if (descriptor == null)
            {
                MessageBox.Show("The QuickBooks sales table was not found. Please build the fields first.");
                return;
            }
            if (MessageBox.Show("All imported QuickBooks transactions of the chosen contacts will be removed from Act!. Continue?", "Clear Data", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            int removed = 0;
            Cursor = Cursors.WaitCursor;
            try
            {
                CustomSubEntityManager<CustomSubEntity> manager = QBCore._act.ActFramework.CustomEntities.GetSubEntityManager<CustomSubEntity>(descriptor);
                // Current Lookup takes the application's current contact list; otherwise the
                // contacts are fetched from the framework.
                ContactList contacts = rad_CurrentLookup.Checked
                    ? QBCore._act.ApplicationState.CurrentContactList
                    : QBCore._act.ActFramework.Contacts.GetContacts(null);
                for (int i = 0; i < contacts.Count; i++)
                {
                    CustomEntityList<CustomSubEntity> rows = manager.GetCustomSubEntities(contacts[i], null);
                    // Deleting from the last index down keeps the lower indexes still to visit in
                    // place should the list shrink.
                    for (int r = rows.Count - 1; r >= 0; r--)
                    {
                        rows[r].Delete();
                        // Only deletes that returned are counted; a throw ends the whole run.
                        removed++;
                    }
                    lbl_Status.Text = string.Format("{0} of {1} contacts", i + 1, contacts.Count);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                // Rows deleted before the error stay deleted and are still counted below, and the
                // dialog still closes with OK.
                MessageBox.Show(ex.Message, "Clear Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is restored whether or not the loop failed.
                Cursor = Cursors.Default;
            }
            lbl_Status.Text = string.Format("{0} records removed.", removed);
            MessageBox.Show(string.Format("{0} records removed.", removed), "Clear Data");
            this.DialogResult = DialogResult.OK;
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

        /// <summary>
        /// rad_AllContacts starts checked, so all contacts are the default scope.
        /// </summary>
        public void InitializeComponent()
        {
            this.lbl_Info = new DevExpress.XtraEditors.LabelControl();
            this.rad_AllContacts = new System.Windows.Forms.RadioButton();
            this.rad_CurrentLookup = new System.Windows.Forms.RadioButton();
            this.btn_Clear = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_Status = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_Info
            // 
            this.lbl_Info.Location = new System.Drawing.Point(12, 12);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(300, 13);
            this.lbl_Info.Text = "Remove the imported QuickBooks transactions of:";
            // 
            // rad_AllContacts
            // 
            this.rad_AllContacts.Checked = true;
            this.rad_AllContacts.Location = new System.Drawing.Point(24, 34);
            this.rad_AllContacts.Name = "rad_AllContacts";
            this.rad_AllContacts.Size = new System.Drawing.Size(200, 20);
            this.rad_AllContacts.TabIndex = 0;
            this.rad_AllContacts.TabStop = true;
            this.rad_AllContacts.Text = "All Contacts";
            // 
            // rad_CurrentLookup
            // 
            this.rad_CurrentLookup.Location = new System.Drawing.Point(24, 56);
            this.rad_CurrentLookup.Name = "rad_CurrentLookup";
            this.rad_CurrentLookup.Size = new System.Drawing.Size(200, 20);
            this.rad_CurrentLookup.TabIndex = 1;
            this.rad_CurrentLookup.Text = "Current Lookup";
            // 
            // lbl_Status
            // 
            this.lbl_Status.Location = new System.Drawing.Point(12, 86);
            this.lbl_Status.Name = "lbl_Status";
            this.lbl_Status.Size = new System.Drawing.Size(300, 16);
            // 
            // btn_Clear
            // 
            this.btn_Clear.Location = new System.Drawing.Point(156, 110);
            this.btn_Clear.Name = "btn_Clear";
            this.btn_Clear.Size = new System.Drawing.Size(75, 23);
            this.btn_Clear.TabIndex = 2;
            this.btn_Clear.Text = "Clear";
            this.btn_Clear.Click += new System.EventHandler(this.btn_Clear_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(237, 110);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // ClearData
            // 
            this.ClientSize = new System.Drawing.Size(324, 145);
            this.Controls.Add(this.lbl_Info);
            this.Controls.Add(this.rad_AllContacts);
            this.Controls.Add(this.rad_CurrentLookup);
            this.Controls.Add(this.lbl_Status);
            this.Controls.Add(this.btn_Clear);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClearData";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Clear Data";
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Shows a small chooser dialog for the contact currently open in Act, with three buttons that each
 * open a further modal form: CreateQB, AdvancedLink or CreateJob. The constructor refreshes the
 * Act view and refuses to run on the "Job Fields" view by closing itself as soon as it loads. The
 * link path first reads the contact's list-id field through FieldFinder. If it is already filled,
 * the user may clear it and many other mapped fields, and QBCore.UnlinkFromTrans is called before
 * AdvancedLink opens. All Act access goes through the shared QBCore._act session and the field
 * descriptors held on QBCore.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Act.Framework;
using Act.Framework.Contacts;

using DevExpress.XtraEditors;
using PrivaNia;


namespace QBImportTable
{
    /// <summary>
    /// Modal chooser form whose buttons hand the current contact on to another dialog and then
    /// close this one; its result depends on which button ran and what the child dialog returned.
    /// </summary>
    public class CreateLink : Form
    {
        /// <summary>
        /// Designer container released in Dispose; it stays null here because InitializeComponent
        /// never assigns it, so the null check in Dispose matters.
        /// </summary>
        public System.ComponentModel.IContainer components = null;
        public LabelControl labelControl1;
        /// <summary>
        /// Each button gets its Click handler wired in InitializeComponent, so renaming a handler
        /// means updating that wiring too.
        /// </summary>
        public SimpleButton btn_Create;
        public SimpleButton btn_Link;
        public SimpleButton btn_CreateJob;

        /// <summary>
        /// Builds the controls first, then checks which Act view is showing, because the form is
        /// only meaningful when a contact is selected.
        /// </summary>
        public CreateLink()
        {
            InitializeComponent();

            // Refreshes the active Act view by its own name before the view name is tested, so the
            // check below sees the current state.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());

            // Any exception while reading the view name is swallowed, and construction then goes
            // on as if the view were allowed.
            try
            {
                // Exact, case-sensitive string match: only a view named exactly "Job Fields" is
                // blocked; every other view passes.
                if (QBCore._act.CurrentViewName == "Job Fields")
                {
                    MessageBox.Show("This action cannot be execute on this page. Please select a contact and try again.");
                    // The window has no handle yet, so it is closed as soon as it loads.
                    this.Load += (s, e) => { DialogResult = DialogResult.Cancel; this.Close(); };
                    // Returning here skips the second refresh below, so a blocked form does no
                    // further work before it closes itself on Load.
                    return;
                }
            }
            catch { }

            // Second refresh of the same view, reached only when the view check passed or threw.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());
        }

        /// <summary>
        /// Opens CreateQB centred on screen and waits; on Cancel this chooser stays open so the
        /// user can pick another action, otherwise it reports OK.
        /// </summary>
        public void btn_Create_Click(object sender, EventArgs e)
        {
            using(var cq = new CreateQB()
            {
                StartPosition = FormStartPosition.CenterScreen
            })
            {
                // Only an explicit Cancel keeps the chooser open; any other result (OK, Yes, None
                // and so on) takes the else branch.
                if (cq.ShowDialog() == DialogResult.Cancel)
                {
                    // if user canceled just return to where they where.
                    return;
                } else
                {
                    // Once they click Link and it links all records we want to close the form.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        /// <summary>
        /// Link flow: resolve the field descriptors, and if the contact already carries a list id,
        /// ask before clearing the old link. In every case except a "No" answer, the flow then goes
        /// on to the AdvancedLink dialog.
        /// </summary>
        public void btn_Link_Click(object sender, EventArgs e)
        {
            // Everything from the descriptor lookups through the clearing is in one try whose
            // catch is empty. If a lookup, cast or the list-id read throws (for example a null
            // value reaching ToString), execution falls straight through to AdvancedLink without
            // any prompt.
            try
            {
                // FindContactField results are cast to ContactFieldDescriptor; a result of another
                // type would throw InvalidCastException and land in the empty catch above.
                ContactFieldDescriptor fd_Termsdaysms = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_Termsdaysms);
                ContactFieldDescriptor fd_Termsdiscountdays = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_Termsdiscountdays);
                ContactFieldDescriptor fd_Termsdiscountpercent = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_Termsdiscountpercent);
                ContactFieldDescriptor fd_Termsduedays = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_Termsduedays);
                ContactFieldDescriptor fd_Termsname = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_Termsname);

                // These descriptors are local to this handler, whereas the job, tax and custom
                // fields cleared below are used directly from QBCore.
                ContactFieldDescriptor fd_QB_Listid = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Listid);
                ContactFieldDescriptor fd_QB_ParentListID = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_ParentListID);
                ContactFieldDescriptor fd_QB_ParentName = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_ParentName);
                ContactFieldDescriptor fd_QB_DataExt = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_DataExt);
                ContactFieldDescriptor fd_QB_Qty = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Qty);
                ContactFieldDescriptor fd_QB_PricePer = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_PricePer);
                ContactFieldDescriptor fd_QB_Amount = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Amount);
                ContactFieldDescriptor fd_QB_BillLineRef = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_BillLineRef);
                ContactFieldDescriptor fd_QB_Billing_Custommer = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Billing_Custommer);
                ContactFieldDescriptor fd_QB_RRP = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_RRP);
                ContactFieldDescriptor fd_QB_Billing_Terms = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Billing_Terms);
                ContactFieldDescriptor fd_QB_Departable = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Departable);
                ContactFieldDescriptor fd_QB_City = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_City);
                ContactFieldDescriptor fd_QB_Email1 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Email1);
                ContactFieldDescriptor fd_QB_Email2 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Email2);
                ContactFieldDescriptor fd_QB_Email3 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Email3);
                ContactFieldDescriptor fd_QB_WebPage = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_WebPage);
                ContactFieldDescriptor fd_QB_PrintCourtesyPhoneNo = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_PrintCourtesyPhoneNo);
                ContactFieldDescriptor fd_QB_Addr1 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Addr1);
                ContactFieldDescriptor fd_QB_Addr2 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Addr2);
                ContactFieldDescriptor fd_QB_Addr3 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Addr3);
                ContactFieldDescriptor fd_QB_Addr4 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Addr4);
                ContactFieldDescriptor fd_QB_Addr5 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Addr5);
                ContactFieldDescriptor fd_QB_StateOrProvince = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_StateOrProvince);
                ContactFieldDescriptor fd_QB_PostalOrZip = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_PostalOrZip);
                ContactFieldDescriptor fd_QB_Country = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Country);
                ContactFieldDescriptor fd_QB_PhoneNumber = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_PhoneNumber);
                ContactFieldDescriptor fd_QB_PhoneNumber2 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_PhoneNumber2);
                ContactFieldDescriptor fd_QB_AltPhoneNumber3 = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_AltPhoneNumber3);
                ContactFieldDescriptor fd_QB_AltContact = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_AltContact);
                ContactFieldDescriptor fd_QB_Notes = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Notes);
                ContactFieldDescriptor fd_QB_Courtesy = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_Courtesy);
                ContactFieldDescriptor fd_QB_BCK = (ContactFieldDescriptor)FieldFinder.FindContactField(QBCore.fd_QB_BCK);

                // The current contact's Update is called before its list id is read; it is called
                // again after clearing so the blanked fields are written back.
                QBCore._act.ApplicationState.CurrentContact.Update();

                // The stored value is compared as a string: an empty string means no existing link
                // and skips the prompt, while any text, such as a single space, counts as linked.
                string test = fd_QB_Listid.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();
                if (test != "")
                {
                    // Yes clears the existing link; No abandons the whole link action.
                    DialogResult dr = MessageBox.Show("This record already has the match key. Would you like to overwrite this link?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.Yes)
                    {
                        // Every field below gets the empty string through its own try/catch, so a
                        // field that rejects "" or a missing descriptor does not stop the
                        // remaining fields from being cleared.
                        QBCore._act.ApplicationState.CurrentContact.Update();
                        try { QBCore.fd_JobDesc.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_JobEndDate.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_JobProjectedEndDate.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_JobStartDate.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_JobStatus.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_JobType.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_ResaleNum.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_TaxCode.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.fd_TaxItem.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        // The five terms fields are cleared through the local descriptors found
                        // above.
                        try { fd_Termsdaysms.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_Termsdiscountdays.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_Termsdiscountpercent.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_Termsduedays.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_Termsname.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        // The five custom mapped fields come from QBCore and are cleared along
                        // with the rest.
                        try { QBCore.MapFD_Custom1.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.MapFD_Custom2.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.MapFD_Custom3.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.MapFD_Custom4.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.MapFD_Custom5.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }

                        // Blanking the list id removes the match key that triggered this prompt,
                        // so the contact reads as unlinked afterwards.
                        try { fd_QB_Listid.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_ParentListID.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_ParentName.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_DataExt.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Qty.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_PricePer.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Amount.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_BillLineRef.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Billing_Custommer.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_RRP.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { QBCore.QB_RecordType.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Billing_Terms.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Departable.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_City.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Email1.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Email2.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Email3.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_WebPage.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_PrintCourtesyPhoneNo.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Addr1.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Addr2.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Addr3.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Addr4.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Addr5.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_StateOrProvince.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_PostalOrZip.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Country.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_PhoneNumber.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_PhoneNumber2.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_AltPhoneNumber3.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_AltContact.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Notes.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_Courtesy.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        try { fd_QB_BCK.SetValue(QBCore._act.ApplicationState.CurrentContact, ""); } catch { }
                        // Called after the field clearing, with the same current contact; this
                        // call is not wrapped in its own try, so if it throws, the outer catch
                        // skips the following Update and Close.
                        QBCore.UnlinkFromTrans(QBCore._act.ApplicationState.CurrentContact);

                        QBCore._act.ApplicationState.CurrentContact.Update();
                        // Close is not followed by a return, so after clearing, the method still
                        // goes on to open AdvancedLink below.
                        this.Close();
                    }
                    else
                    {
                        // The No answer leaves every field untouched, reports Cancel and returns
                        // before AdvancedLink is shown.
                        DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }
                }
            }
            catch
            {

            }

            // Reached when there was no existing link, when the user chose to overwrite, or when
            // the try block threw.
            using (var al = new AdvancedLink()
            {
                StartPosition = FormStartPosition.CenterScreen
            })
            {
                // Whether the user cancels or completes AdvancedLink, this form is closed; the two
                // branches differ only in returning early.
                if (al.ShowDialog() == DialogResult.Cancel)
                {
                    // if user canceled just return to where they where.
                    this.Close();
                    return;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Opens CreateJob centred on screen; unlike the create button, this chooser closes
        /// whatever CreateJob returns.
        /// </summary>
        public void btn_CreateJob_Click(object sender, EventArgs e)
        {
            using (var cj = new CreateJob()
            {
                StartPosition = FormStartPosition.CenterScreen
            })
            {
                // On Cancel, Close runs without setting DialogResult here, so the result seen by
                // the caller is whatever Close leaves.
                if (cj.ShowDialog() == DialogResult.Cancel)
                {
                    // if user canceled just return to where they where.
                    this.Close();
                    return;
                }
                else
                {
                    // The non-cancel path also just closes, so a caller cannot tell from this
                    // form's result whether the job was created.
                    Close();
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base form release its
        /// controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the label and three DevExpress buttons, places them with fixed pixel coordinates
        /// and tab order, and wires each button to its handler. Layout is suspended while controls
        /// are added and resumed at the end, and the form uses a fixed tool-window border without
        /// an icon.
        /// </summary>
        public void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btn_Create = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.btn_CreateJob = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();

            this.labelControl1.Location = new System.Drawing.Point(21, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(252, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "";

            this.btn_Create.Location = new System.Drawing.Point(21, 35);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(99, 23);
            this.btn_Create.TabIndex = 1;
            this.btn_Create.Text = "";
            this.btn_Create.Click += new System.EventHandler(this.btn_Create_Click);

            this.btn_Link.Location = new System.Drawing.Point(156, 48);
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(80, 23);
            this.btn_Link.TabIndex = 2;
            this.btn_Link.Text = "";
            this.btn_Link.Click += new System.EventHandler(this.btn_Link_Click);

            this.btn_CreateJob.Location = new System.Drawing.Point(21, 66);
            this.btn_CreateJob.Name = "btn_CreateJob";
            this.btn_CreateJob.Size = new System.Drawing.Size(99, 23);
            this.btn_CreateJob.TabIndex = 3;
            this.btn_CreateJob.Text = "";
            this.btn_CreateJob.Click += new System.EventHandler(this.btn_CreateJob_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(279, 101);
            this.Controls.Add(this.btn_CreateJob);
            this.Controls.Add(this.btn_Link);
            this.Controls.Add(this.btn_Create);
            this.Controls.Add(this.labelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CreateLink";
            this.ShowIcon = false;
            this.Text = "";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

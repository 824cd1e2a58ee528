/*
 * Shows a small choice form for a job record in the Act view, and may first offer to clear that
 * record's current vendor link. The constructor checks the current view, then reads one vendor
 * field from the current contact. If that field holds a value and the user answers Yes, it blanks
 * a fixed set of job fields, calls QBCore.UnlinkFromTrans and closes the form. If the form stays
 * open, each of its two buttons opens another dialog modally, disposes it and then closes this
 * form. All record state is reached through QBCore._act, its current view and its current contact.
 */
using Act.Framework.Contacts;
using Act.UI;
using DevExpress.XtraEditors;
using PrivaNia;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace QBImportTable
{
    public class CreateLinkVendor : Form
    {
        /// <summary>
        /// Every check runs here, before the form is shown. Each stage swallows its own exceptions,
        /// so a failure never stops construction.
        /// </summary>
        public CreateLinkVendor()
        {
            InitializeComponent();
            // The view is refreshed before its name is read and again at the end, so the check and
            // the reset both work on a current view.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());
            try
            {
                // A view other than Job shows a message and closes the form, and the return also
                // skips the final refresh. If reading the view name throws, the error is ignored
                // and the code goes on as if the view were Job.
                if (QBCore._act.CurrentViewName != "Job")
                {
                    MessageBox.Show("QB_TEXT_54026");
                    base.Close();
                    return;
                }
            }
            catch
            {
            }
            try
            {
                // This descriptor is kept in its own variable because its value decides whether
                // the reset is offered. It is also listed in the array, so it is blanked with the
                // other fields.
                ContactFieldDescriptor RealVendorDesc = FindContactField("QB_FIELD_9726");
                // These are the fields that are blanked on Yes. A lookup that returns null only
                // makes that entry's SetValue throw, and the inner catch skips it.
                ContactFieldDescriptor[] jobFields = new ContactFieldDescriptor[]
                {
                    QBCore.fd_JobDesc,
                    QBCore.fd_JobEndDate,
                    QBCore.fd_JobProjectedEndDate,
                    QBCore.fd_JobStartDate,
                    QBCore.fd_JobStatus,
                    QBCore.fd_JobType,
                    QBCore.fd_ResaleNum,
                    QBCore.fd_TaxCode,
                    QBCore.fd_TaxItem,
                    FindContactField("QB_FIELD_10590"),
                    FindContactField("QB_FIELD_9440"),
                    FindContactField("QB_FIELD_9362"),
                    RealVendorDesc,
                    FindContactField("QB_FIELD_9542"),
                    FindContactField("QB_FIELD_9808"),
                    FindContactField("QB_FIELD_9866"),
                    FindContactField("QB_FIELD_9928"),
                    FindContactField("QB_FIELD_9990"),
                    FindContactField("QB_FIELD_10040"),
                    FindContactField("QB_FIELD_10246"),
                    FindContactField("QB_FIELD_10094"),
                    FindContactField("QB_FIELD_10192"),
                    QBCore.QB_RecordType,
                    FindContactField("QB_FIELD_10344"),
                    FindContactField("QB_FIELD_10500"),
                    FindContactField("QB_FIELD_10438"),
                    FindContactField("QB_FIELD_10590"),
                    FindContactField("QB_FIELD_10608"),
                    FindContactField("QB_FIELD_8094"),
                    FindContactField("QB_FIELD_8164"),
                    FindContactField("QB_FIELD_8234"),
                    FindContactField("QB_FIELD_8304"),
                    FindContactField("QB_FIELD_8374"),
                    FindContactField("QB_FIELD_8444"),
                    FindContactField("QB_FIELD_8514"),
                    FindContactField("QB_FIELD_8584"),
                    FindContactField("QB_FIELD_8654"),
                    FindContactField("QB_FIELD_8724"),
                    FindContactField("QB_FIELD_8794"),
                    FindContactField("QB_FIELD_8864"),
                    FindContactField("QB_FIELD_8934"),
                    FindContactField("QB_FIELD_9008"),
                    FindContactField("QB_FIELD_7058"),
                    FindContactField("QB_FIELD_7128"),
                    FindContactField("QB_FIELD_7198"),
                    FindContactField("QB_FIELD_7268"),
                    FindContactField("QB_FIELD_7338"),
                    FindContactField("QB_FIELD_7408"),
                    FindContactField("QB_FIELD_7478"),
                    FindContactField("QB_FIELD_7548"),
                    FindContactField("QB_FIELD_7618"),
                    FindContactField("QB_FIELD_7688"),
                    FindContactField("QB_FIELD_7758"),
                    FindContactField("QB_FIELD_7828"),
                    FindContactField("QB_FIELD_7898"),
                    FindContactField("QB_FIELD_7972"),
                    FindContactField("QB_FIELD_10706"),
                    FindContactField("QB_FIELD_10776"),
                    FindContactField("QB_FIELD_10846"),
                    FindContactField("QB_FIELD_10916"),
                    FindContactField("QB_FIELD_10986"),
                    FindContactField("QB_FIELD_11056"),
                    FindContactField("QB_FIELD_11126"),
                    FindContactField("QB_FIELD_11196"),
                    FindContactField("QB_FIELD_11266"),
                    FindContactField("QB_FIELD_11336"),
                    FindContactField("QB_FIELD_11406"),
                    FindContactField("QB_FIELD_11476"),
                    FindContactField("QB_FIELD_11546"),
                    FindContactField("QB_FIELD_11620"),
                    FindContactField("QB_FIELD_11650"),
                    FindContactField("QB_FIELD_11716"),
                    FindContactField("QB_FIELD_11782"),
                    FindContactField("QB_FIELD_11848"),
                    FindContactField("QB_FIELD_11914"),
                    FindContactField("QB_FIELD_11980"),
                    FindContactField("QB_FIELD_12046"),
                    FindContactField("QB_FIELD_12112"),
                    FindContactField("QB_FIELD_12178"),
                    FindContactField("QB_FIELD_12244"),
                    FindContactField("QB_FIELD_12310"),
                    FindContactField("QB_FIELD_12376"),
                    FindContactField("QB_FIELD_12442"),
                    FindContactField("QB_FIELD_12512"),
                    FindContactField("QB_FIELD_12768"),
                    FindContactField("QB_FIELD_12830"),
                    FindContactField("QB_FIELD_12892"),
                    FindContactField("QB_FIELD_12954"),
                    FindContactField("QB_FIELD_13016"),
                    FindContactField("QB_FIELD_13078"),
                    FindContactField("QB_FIELD_13140"),
                    FindContactField("QB_FIELD_13202"),
                    FindContactField("QB_FIELD_13264"),
                    FindContactField("QB_FIELD_13326"),
                    FindContactField("QB_FIELD_13388"),
                    FindContactField("QB_FIELD_13450"),
                    FindContactField("QB_FIELD_13512")
                };

                string currentVendor = "";
                QBCore._act.ApplicationState.CurrentContact.Update();
                // If the vendor descriptor is null, or its value is null, this line throws. The
                // outer catch then skips the reset and control falls through to the final refresh.
                currentVendor = RealVendorDesc.GetValue(QBCore._act.ApplicationState.CurrentContact).ToString();

                // An empty vendor value skips the prompt entirely. The form then stays open so the
                // user can pick Create or Link.
                if (currentVendor != "")
                {
                    System.Windows.Forms.DialogResult Result = MessageBox.Show("QB_WR_IsVendorTimeOrToCorrect_Body", "QB_WR_IsVendorTimeOrToCorrect", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (Result == System.Windows.Forms.DialogResult.Yes)
                    {
                        QBCore._act.ApplicationState.CurrentContact.Update();
                        // Each field is cleared inside its own try, so one failing field does not
                        // stop the remaining ones from being blanked.
                        foreach (ContactFieldDescriptor field in jobFields)
                        {
                            try
                            {
                                field.SetValue(QBCore._act.ApplicationState.CurrentContact, "");
                            }
                            catch
                            {
                            }
                        }
                        // The unlink runs only after the fields are blanked. The contact is then
                        // updated and the form closes, so the buttons are never offered.
                        QBCore.UnlinkFromTrans(QBCore._act.ApplicationState.CurrentContact);
                        QBCore._act.ApplicationState.CurrentContact.Update();
                        base.Close();
                    }
                }
            }
            catch
            {
            }
            // Runs on every path except the early return for a non-Job view, including after the
            // outer catch.
            QBCore._act.RefreshView(QBCore._act.CurrentView.ToString());
        }

        /// <summary>
        /// Casts the finder's result to a contact descriptor. A result of another type throws
        /// InvalidCastException while the array is being built, and the constructor's outer catch
        /// then skips the whole reset.
        /// </summary>
        private static ContactFieldDescriptor FindContactField(string key)
        {
            return (ContactFieldDescriptor)FieldFinder.FindContactField(key);
        }

        /// <summary>
        /// Shows the create dialog modally and disposes it once it returns. This form then closes
        /// whatever the user did in that dialog.
        /// </summary>
        public void btn_Create_Click(object sender, EventArgs e)
        {
            CreateQBVendor createQbVendor = new CreateQBVendor();
            createQbVendor.StartPosition = FormStartPosition.CenterScreen;
            createQbVendor.ShowDialog();
            createQbVendor.Dispose();
            this.Close();
        }

        /// <summary>
        /// Same flow as the create button, but opens the link dialog instead, and this form closes
        /// after it returns.
        /// </summary>
        public void btn_Link_Click(object sender, EventArgs e)
        {
            AdvancedLinkVendor advancedLinkVendor = new AdvancedLinkVendor();
            advancedLinkVendor.StartPosition = FormStartPosition.CenterScreen;
            advancedLinkVendor.ShowDialog();
            advancedLinkVendor.Dispose();
            this.Close();
        }

        /// <summary>
        /// Standard disposal: the designer container is released only on an explicit dispose and
        /// only when it exists, then the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one label and two buttons and wires each button's Click to its handler. It must
        /// run before the constructor's checks, because Close is called on this form from there.
        /// The form's Name differs from the class name.
        /// </summary>
        public void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btn_Create = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Link = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(21, 12);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(207, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "QB_WR_WantYouToCreateVendorText";
            // 
            // btn_Create
            // 
            this.btn_Create.Location = new System.Drawing.Point(40, 35);
            this.btn_Create.Name = "btn_Create";
            this.btn_Create.Size = new System.Drawing.Size(80, 23);
            this.btn_Create.TabIndex = 1;
            this.btn_Create.Text = "QB_WR_NewFromAct";
            this.btn_Create.Click += new System.EventHandler(btn_Create_Click);
            // 
            // btn_Link
            // 
            this.btn_Link.Location = new System.Drawing.Point(147, 35);
            this.btn_Link.Name = "btn_Link";
            this.btn_Link.Size = new System.Drawing.Size(80, 23);
            this.btn_Link.TabIndex = 2;
            this.btn_Link.Text = "QB_WR_LinkVendor";
            this.btn_Link.Click += new System.EventHandler(btn_Link_Click);
            // 
            // CreateLinkVendor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(266, 65);
            this.Controls.Add(this.btn_Link);
            this.Controls.Add(this.btn_Create);
            this.Controls.Add(this.labelControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "CreateVendorQuery";
            this.ShowIcon = false;
            this.Text = "QB_WR_CreateNewVendor";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Nothing shown assigns this, so it stays null and Dispose skips it.
        /// </summary>
        public IContainer components = null;

        public LabelControl labelControl1;

        public SimpleButton btn_Create;
        public SimpleButton btn_Link;
    }
}

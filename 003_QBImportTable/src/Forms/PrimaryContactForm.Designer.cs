using Act.Framework.Contacts;
using Act.UI;

namespace QBImportTable.Forms
{
    partial class PrimaryContactForm
    {
        /// <summary>
        /// The Act! window and the API helper the form works through.
        /// </summary>
        private static readonly FormContext helper = new FormContext();

        private sealed class FormContext
        {
            public object ActApp { get { return Act.UI.ActApplication.Instance; } }
            public DorleTro.API.Manager.ActHelper ActHelper { get { return DorleTro.API.Manager.ActHelper.Instance; } }
        }

        /// <summary>
        /// The next customer to give a primary contact: the QuickBooks customer of the next
        /// selected contact that is linked and not yet primary (see getNextPrimaryContactDisplay).
        /// </summary>
        private string GetNextCustomerName()
        {
            return this.getNextPrimaryContactDisplay();
        }

        /// <summary>
        /// After the user picks the primary contact by hand, the run carries on with the next customer.
        /// </summary>
        private void jY1hRoa3Mo()
        {
            this.StartProcessing();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.customerNameEdit = new DevExpress.XtraEditors.TextEdit();
            this.companyNameEdit = new DevExpress.XtraEditors.TextEdit();
            this.firstNameEdit = new DevExpress.XtraEditors.TextEdit();
            this.lastNameEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.phoneEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.altPhoneEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.faxEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.emailEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.cityEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.stateEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.postalCodeEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.countryEdit = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.formAssistant = new DevExpress.XtraBars.FormAssistant();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.policiesDataGridView = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            flow0.Dock = System.Windows.Forms.DockStyle.Top;
            flow0.AutoSize = true;
            // 
            // labelControl9
            // 
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.AutoSize = true;
            this.labelControl9.Text = "Customer";
            this.labelControl9.TabIndex = 0;
            flow0.Controls.Add(this.labelControl9);
            // 
            // customerNameEdit
            // 
            this.customerNameEdit.Name = "customerNameEdit";
            this.customerNameEdit.Size = new System.Drawing.Size(180, 20);
            this.customerNameEdit.TabIndex = 1;
            flow0.Controls.Add(this.customerNameEdit);
            // 
            // companyNameEdit
            // 
            this.companyNameEdit.Name = "companyNameEdit";
            this.companyNameEdit.Size = new System.Drawing.Size(180, 20);
            this.companyNameEdit.TabIndex = 2;
            flow0.Controls.Add(this.companyNameEdit);
            // 
            // firstNameEdit
            // 
            this.firstNameEdit.Name = "firstNameEdit";
            this.firstNameEdit.Size = new System.Drawing.Size(180, 20);
            this.firstNameEdit.TabIndex = 3;
            flow0.Controls.Add(this.firstNameEdit);
            // 
            // lastNameEdit
            // 
            this.lastNameEdit.Name = "lastNameEdit";
            this.lastNameEdit.Size = new System.Drawing.Size(180, 20);
            this.lastNameEdit.TabIndex = 4;
            flow0.Controls.Add(this.lastNameEdit);
            flow0.SetFlowBreak(this.lastNameEdit, true);
            // 
            // labelControl8
            // 
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.AutoSize = true;
            this.labelControl8.Text = "Phone";
            this.labelControl8.TabIndex = 5;
            flow0.Controls.Add(this.labelControl8);
            // 
            // phoneEdit
            // 
            this.phoneEdit.Name = "phoneEdit";
            this.phoneEdit.Size = new System.Drawing.Size(180, 20);
            this.phoneEdit.TabIndex = 6;
            flow0.Controls.Add(this.phoneEdit);
            // 
            // labelControl7
            // 
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.AutoSize = true;
            this.labelControl7.Text = "Alt. Phone";
            this.labelControl7.TabIndex = 7;
            flow0.Controls.Add(this.labelControl7);
            // 
            // altPhoneEdit
            // 
            this.altPhoneEdit.Name = "altPhoneEdit";
            this.altPhoneEdit.Size = new System.Drawing.Size(180, 20);
            this.altPhoneEdit.TabIndex = 8;
            flow0.Controls.Add(this.altPhoneEdit);
            // 
            // labelControl6
            // 
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.AutoSize = true;
            this.labelControl6.Text = "Fax";
            this.labelControl6.TabIndex = 9;
            flow0.Controls.Add(this.labelControl6);
            // 
            // faxEdit
            // 
            this.faxEdit.Name = "faxEdit";
            this.faxEdit.Size = new System.Drawing.Size(180, 20);
            this.faxEdit.TabIndex = 10;
            flow0.Controls.Add(this.faxEdit);
            // 
            // labelControl5
            // 
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.AutoSize = true;
            this.labelControl5.Text = "E-mail";
            this.labelControl5.TabIndex = 11;
            flow0.Controls.Add(this.labelControl5);
            // 
            // emailEdit
            // 
            this.emailEdit.Name = "emailEdit";
            this.emailEdit.Size = new System.Drawing.Size(180, 20);
            this.emailEdit.TabIndex = 12;
            flow0.Controls.Add(this.emailEdit);
            flow0.SetFlowBreak(this.emailEdit, true);
            // 
            // labelControl3
            // 
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.AutoSize = true;
            this.labelControl3.Text = "City";
            this.labelControl3.TabIndex = 13;
            flow0.Controls.Add(this.labelControl3);
            // 
            // cityEdit
            // 
            this.cityEdit.Name = "cityEdit";
            this.cityEdit.Size = new System.Drawing.Size(180, 20);
            this.cityEdit.TabIndex = 14;
            flow0.Controls.Add(this.cityEdit);
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.Text = "State";
            this.labelControl1.TabIndex = 15;
            flow0.Controls.Add(this.labelControl1);
            // 
            // stateEdit
            // 
            this.stateEdit.Name = "stateEdit";
            this.stateEdit.Size = new System.Drawing.Size(180, 20);
            this.stateEdit.TabIndex = 16;
            flow0.Controls.Add(this.stateEdit);
            // 
            // labelControl4
            // 
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.AutoSize = true;
            this.labelControl4.Text = "Postal Code";
            this.labelControl4.TabIndex = 17;
            flow0.Controls.Add(this.labelControl4);
            // 
            // postalCodeEdit
            // 
            this.postalCodeEdit.Name = "postalCodeEdit";
            this.postalCodeEdit.Size = new System.Drawing.Size(180, 20);
            this.postalCodeEdit.TabIndex = 18;
            flow0.Controls.Add(this.postalCodeEdit);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.Text = "Country";
            this.labelControl2.TabIndex = 19;
            flow0.Controls.Add(this.labelControl2);
            // 
            // countryEdit
            // 
            this.countryEdit.Name = "countryEdit";
            this.countryEdit.Size = new System.Drawing.Size(180, 20);
            this.countryEdit.TabIndex = 20;
            flow0.Controls.Add(this.countryEdit);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(160, 23);
            this.simpleButton1.Text = "Make Primary Contact";
            this.simpleButton1.TabIndex = 21;
            flow0.Controls.Add(this.simpleButton1);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(90, 23);
            this.simpleButton2.Text = "Refresh";
            this.simpleButton2.TabIndex = 22;
            flow0.Controls.Add(this.simpleButton2);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Name = "simpleButton3";
            this.simpleButton3.Size = new System.Drawing.Size(90, 23);
            this.simpleButton3.Text = "Cancel";
            this.simpleButton3.TabIndex = 23;
            flow0.Controls.Add(this.simpleButton3);
            // 
            // progressPanel
            // 
            this.progressPanel.Name = "progressPanel";
            this.progressPanel.Size = new System.Drawing.Size(200, 40);
            this.progressPanel.TabIndex = 24;
            flow0.Controls.Add(this.progressPanel);
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.AutoSize = true;
            this.statusLabel.TabIndex = 25;
            flow0.Controls.Add(this.statusLabel);
            // 
            // formAssistant
            // 
            // 
            // ribbonPage
            // 
            // 
            // ribbonControl
            // 
            // 
            // groupControl1
            // 
            this.groupControl1.Name = "groupControl1";
            // 
            // groupControl2
            // 
            this.groupControl2.Name = "groupControl2";
            // 
            // policiesDataGridView
            // 
            this.policiesDataGridView.Name = "policiesDataGridView";
            this.policiesDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.policiesDataGridView);
            // 
            // gridView
            // 
            this.gridView.GridControl = this.policiesDataGridView;
            this.gridView.Name = "gridView";
            this.policiesDataGridView.MainView = this.gridView;
            // 
            // PrimaryContactForm
            // 
            this.simpleButton1.Click += this.bnAddToJob_ItemClick;
            this.simpleButton2.Click += this.bnxPrimaryContactRefresh_ItemClick;
            this.simpleButton3.Click += this.bbiCancel_ItemClick;
            this.Load += this.PrimaryContactForm_Load;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Name = "PrimaryContactForm";
            this.Text = "Primary Contacts";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

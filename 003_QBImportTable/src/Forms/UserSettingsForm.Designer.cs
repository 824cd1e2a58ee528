namespace QBImportTable.Forms
{
    partial class UserSettingsForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tabs = new DevExpress.XtraTab.XtraTabControl();
            this.tabEmail = new DevExpress.XtraTab.XtraTabPage();
            this.lblEmailType = new System.Windows.Forms.Label();
            this.rbPop3 = new System.Windows.Forms.RadioButton();
            this.rbSmtp = new System.Windows.Forms.RadioButton();
            this.rbApi = new System.Windows.Forms.RadioButton();
            this.lblDefaultEmail = new DevExpress.XtraEditors.LabelControl();
            this.txtDefaultEmail = new DevExpress.XtraEditors.TextEdit();
            this.lblSmtpServer = new DevExpress.XtraEditors.LabelControl();
            this.txtSmtpServer = new DevExpress.XtraEditors.TextEdit();
            this.lblSmtpPort = new DevExpress.XtraEditors.LabelControl();
            this.txtSmtpPort = new DevExpress.XtraEditors.TextEdit();
            this.lblPop3Server = new DevExpress.XtraEditors.LabelControl();
            this.txtPop3Server = new DevExpress.XtraEditors.TextEdit();
            this.lblPop3Port = new DevExpress.XtraEditors.LabelControl();
            this.txtPop3Port = new DevExpress.XtraEditors.TextEdit();
            this.lblRetryInterval = new DevExpress.XtraEditors.LabelControl();
            this.spinRetryInterval = new DevExpress.XtraEditors.SpinEdit();
            this.chkImpersonate = new DevExpress.XtraEditors.CheckEdit();
            this.chkAddLog = new DevExpress.XtraEditors.CheckEdit();
            this.chkOption = new DevExpress.XtraEditors.CheckEdit();
            this.btnTestSettings = new DevExpress.XtraEditors.SimpleButton();
            this.emailTypeTabs = new DevExpress.XtraTab.XtraTabControl();
            this.formAssistant = new DevExpress.XtraBars.FormAssistant();
            this.tabTemplate = new DevExpress.XtraTab.XtraTabPage();
            this.btnEditTemplate = new DevExpress.XtraEditors.SimpleButton();
            this.btnManageTemplates = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.lblTemplate = new DevExpress.XtraEditors.LabelControl();
            this.lblTemplateInfo = new DevExpress.XtraEditors.LabelControl();
            this.richTemplate = new DevExpress.XtraRichEdit.RichEditControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.lblInfo = new System.Windows.Forms.Label();
            this.tabPop3 = new DevExpress.XtraTab.XtraTabPage();
            this.tabSmtp = new DevExpress.XtraTab.XtraTabPage();
            this.btnAuthorize = new DevExpress.XtraEditors.SimpleButton();
            this.btnAuthProgress = new System.Windows.Forms.Button();
            this.btnDeauthorize = new DevExpress.XtraEditors.SimpleButton();
            this.authProgress = new DevExpress.XtraWaitForm.ProgressPanel();
            this.tabApi = new DevExpress.XtraTab.XtraTabPage();
            this.btnApiAuthorize = new DevExpress.XtraEditors.SimpleButton();
            this.btnApiProgress = new System.Windows.Forms.Button();
            this.btnApiDeauthorize = new DevExpress.XtraEditors.SimpleButton();
            this.apiProgress = new DevExpress.XtraWaitForm.ProgressPanel();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            // 
            // tabs
            // 
            this.tabs.Name = "tabs";
            this.tabs.Size = new System.Drawing.Size(880, 560);
            flow0.Controls.Add(this.tabs);
            // 
            // tabEmail
            // 
            this.tabEmail.Name = "tabEmail";
            this.tabEmail.Text = "E-mail";
            this.tabs.TabPages.Add(this.tabEmail);
            System.Windows.Forms.FlowLayoutPanel flow1 = new System.Windows.Forms.FlowLayoutPanel();
            flow1.Dock = System.Windows.Forms.DockStyle.Fill;
            flow1.AutoScroll = true;
            // 
            // lblEmailType
            // 
            this.lblEmailType.Name = "lblEmailType";
            this.lblEmailType.AutoSize = true;
            this.lblEmailType.Text = "E-mail Type";
            this.lblEmailType.TabIndex = 0;
            flow1.Controls.Add(this.lblEmailType);
            // 
            // rbPop3
            // 
            this.rbPop3.Name = "rbPop3";
            this.rbPop3.AutoSize = true;
            this.rbPop3.Text = "POP3";
            this.rbPop3.TabIndex = 1;
            flow1.Controls.Add(this.rbPop3);
            // 
            // rbSmtp
            // 
            this.rbSmtp.Name = "rbSmtp";
            this.rbSmtp.AutoSize = true;
            this.rbSmtp.Text = "SMTP";
            this.rbSmtp.TabIndex = 2;
            flow1.Controls.Add(this.rbSmtp);
            // 
            // rbApi
            // 
            this.rbApi.Name = "rbApi";
            this.rbApi.AutoSize = true;
            this.rbApi.Text = "API";
            this.rbApi.TabIndex = 3;
            flow1.Controls.Add(this.rbApi);
            // 
            // lblDefaultEmail
            // 
            this.lblDefaultEmail.Name = "lblDefaultEmail";
            this.lblDefaultEmail.AutoSize = true;
            this.lblDefaultEmail.Text = "Default E-mail";
            this.lblDefaultEmail.TabIndex = 4;
            flow1.Controls.Add(this.lblDefaultEmail);
            // 
            // txtDefaultEmail
            // 
            this.txtDefaultEmail.Name = "txtDefaultEmail";
            this.txtDefaultEmail.Size = new System.Drawing.Size(180, 20);
            this.txtDefaultEmail.TabIndex = 5;
            flow1.Controls.Add(this.txtDefaultEmail);
            flow1.SetFlowBreak(this.txtDefaultEmail, true);
            // 
            // lblSmtpServer
            // 
            this.lblSmtpServer.Name = "lblSmtpServer";
            this.lblSmtpServer.AutoSize = true;
            this.lblSmtpServer.Text = "SMTP Server";
            this.lblSmtpServer.TabIndex = 6;
            flow1.Controls.Add(this.lblSmtpServer);
            // 
            // txtSmtpServer
            // 
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.Size = new System.Drawing.Size(180, 20);
            this.txtSmtpServer.TabIndex = 7;
            flow1.Controls.Add(this.txtSmtpServer);
            flow1.SetFlowBreak(this.txtSmtpServer, true);
            // 
            // lblSmtpPort
            // 
            this.lblSmtpPort.Name = "lblSmtpPort";
            this.lblSmtpPort.AutoSize = true;
            this.lblSmtpPort.Text = "SMTP Port";
            this.lblSmtpPort.TabIndex = 8;
            flow1.Controls.Add(this.lblSmtpPort);
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(180, 20);
            this.txtSmtpPort.TabIndex = 9;
            flow1.Controls.Add(this.txtSmtpPort);
            flow1.SetFlowBreak(this.txtSmtpPort, true);
            // 
            // lblPop3Server
            // 
            this.lblPop3Server.Name = "lblPop3Server";
            this.lblPop3Server.AutoSize = true;
            this.lblPop3Server.Text = "POP3 Server";
            this.lblPop3Server.TabIndex = 10;
            flow1.Controls.Add(this.lblPop3Server);
            // 
            // txtPop3Server
            // 
            this.txtPop3Server.Name = "txtPop3Server";
            this.txtPop3Server.Size = new System.Drawing.Size(180, 20);
            this.txtPop3Server.TabIndex = 11;
            flow1.Controls.Add(this.txtPop3Server);
            flow1.SetFlowBreak(this.txtPop3Server, true);
            // 
            // lblPop3Port
            // 
            this.lblPop3Port.Name = "lblPop3Port";
            this.lblPop3Port.AutoSize = true;
            this.lblPop3Port.Text = "POP3 Port";
            this.lblPop3Port.TabIndex = 12;
            flow1.Controls.Add(this.lblPop3Port);
            // 
            // txtPop3Port
            // 
            this.txtPop3Port.Name = "txtPop3Port";
            this.txtPop3Port.Size = new System.Drawing.Size(180, 20);
            this.txtPop3Port.TabIndex = 13;
            flow1.Controls.Add(this.txtPop3Port);
            flow1.SetFlowBreak(this.txtPop3Port, true);
            // 
            // lblRetryInterval
            // 
            this.lblRetryInterval.Name = "lblRetryInterval";
            this.lblRetryInterval.AutoSize = true;
            this.lblRetryInterval.Text = "Retry Interval";
            this.lblRetryInterval.TabIndex = 14;
            flow1.Controls.Add(this.lblRetryInterval);
            // 
            // spinRetryInterval
            // 
            this.spinRetryInterval.Name = "spinRetryInterval";
            this.spinRetryInterval.Size = new System.Drawing.Size(180, 20);
            this.spinRetryInterval.TabIndex = 15;
            flow1.Controls.Add(this.spinRetryInterval);
            flow1.SetFlowBreak(this.spinRetryInterval, true);
            // 
            // chkImpersonate
            // 
            this.chkImpersonate.Name = "chkImpersonate";
            this.chkImpersonate.AutoSize = true;
            this.chkImpersonate.Text = "Send as the Act! user";
            this.chkImpersonate.TabIndex = 16;
            flow1.Controls.Add(this.chkImpersonate);
            flow1.SetFlowBreak(this.chkImpersonate, true);
            // 
            // chkAddLog
            // 
            this.chkAddLog.Name = "chkAddLog";
            this.chkAddLog.AutoSize = true;
            this.chkAddLog.Text = "Add to history log";
            this.chkAddLog.TabIndex = 17;
            flow1.Controls.Add(this.chkAddLog);
            flow1.SetFlowBreak(this.chkAddLog, true);
            // 
            // chkOption
            // 
            this.chkOption.Name = "chkOption";
            this.chkOption.AutoSize = true;
            this.chkOption.Text = "Option";
            this.chkOption.TabIndex = 18;
            flow1.Controls.Add(this.chkOption);
            flow1.SetFlowBreak(this.chkOption, true);
            // 
            // btnTestSettings
            // 
            this.btnTestSettings.Name = "btnTestSettings";
            this.btnTestSettings.Size = new System.Drawing.Size(111, 23);
            this.btnTestSettings.Text = "Test Settings";
            this.btnTestSettings.TabIndex = 19;
            flow1.Controls.Add(this.btnTestSettings);
            flow1.SetFlowBreak(this.btnTestSettings, true);
            // 
            // emailTypeTabs
            // 
            this.emailTypeTabs.Name = "emailTypeTabs";
            this.emailTypeTabs.Size = new System.Drawing.Size(880, 560);
            flow1.Controls.Add(this.emailTypeTabs);
            // 
            // formAssistant
            // 
            // 
            // tabTemplate
            // 
            this.tabTemplate.Name = "tabTemplate";
            this.tabTemplate.Text = "Template";
            this.tabs.TabPages.Add(this.tabTemplate);
            System.Windows.Forms.FlowLayoutPanel flow2 = new System.Windows.Forms.FlowLayoutPanel();
            flow2.Dock = System.Windows.Forms.DockStyle.Fill;
            flow2.AutoScroll = true;
            // 
            // btnEditTemplate
            // 
            this.btnEditTemplate.Name = "btnEditTemplate";
            this.btnEditTemplate.Size = new System.Drawing.Size(111, 23);
            this.btnEditTemplate.Text = "Edit Template";
            this.btnEditTemplate.TabIndex = 20;
            flow2.Controls.Add(this.btnEditTemplate);
            flow2.SetFlowBreak(this.btnEditTemplate, true);
            // 
            // btnManageTemplates
            // 
            this.btnManageTemplates.Name = "btnManageTemplates";
            this.btnManageTemplates.Size = new System.Drawing.Size(132, 23);
            this.btnManageTemplates.Text = "Manage Templates";
            this.btnManageTemplates.TabIndex = 21;
            flow2.Controls.Add(this.btnManageTemplates);
            flow2.SetFlowBreak(this.btnManageTemplates, true);
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.Text = "Save";
            this.btnSave.TabIndex = 22;
            flow0.Controls.Add(this.btnSave);
            flow0.SetFlowBreak(this.btnSave, true);
            // 
            // lblTemplate
            // 
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.AutoSize = true;
            this.lblTemplate.Text = "Template";
            this.lblTemplate.TabIndex = 23;
            flow2.Controls.Add(this.lblTemplate);
            // 
            // lblTemplateInfo
            // 
            this.lblTemplateInfo.Name = "lblTemplateInfo";
            this.lblTemplateInfo.AutoSize = true;
            this.lblTemplateInfo.TabIndex = 24;
            flow2.Controls.Add(this.lblTemplateInfo);
            // 
            // richTemplate
            // 
            this.richTemplate.Name = "richTemplate";
            this.richTemplate.Size = new System.Drawing.Size(760, 300);
            this.richTemplate.TabIndex = 25;
            flow2.Controls.Add(this.richTemplate);
            flow2.SetFlowBreak(this.richTemplate, true);
            // 
            // btnClose
            // 
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.Text = "Close";
            this.btnClose.TabIndex = 26;
            flow0.Controls.Add(this.btnClose);
            flow0.SetFlowBreak(this.btnClose, true);
            // 
            // lblInfo
            // 
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.AutoSize = true;
            this.lblInfo.TabIndex = 27;
            flow0.Controls.Add(this.lblInfo);
            // 
            // tabPop3
            // 
            this.tabPop3.Name = "tabPop3";
            this.tabPop3.Text = "POP3";
            this.emailTypeTabs.TabPages.Add(this.tabPop3);
            System.Windows.Forms.FlowLayoutPanel flow3 = new System.Windows.Forms.FlowLayoutPanel();
            flow3.Dock = System.Windows.Forms.DockStyle.Fill;
            flow3.AutoScroll = true;
            // 
            // tabSmtp
            // 
            this.tabSmtp.Name = "tabSmtp";
            this.tabSmtp.Text = "SMTP";
            this.emailTypeTabs.TabPages.Add(this.tabSmtp);
            System.Windows.Forms.FlowLayoutPanel flow4 = new System.Windows.Forms.FlowLayoutPanel();
            flow4.Dock = System.Windows.Forms.DockStyle.Fill;
            flow4.AutoScroll = true;
            // 
            // btnAuthorize
            // 
            this.btnAuthorize.Name = "btnAuthorize";
            this.btnAuthorize.Size = new System.Drawing.Size(90, 23);
            this.btnAuthorize.Text = "Authorize";
            this.btnAuthorize.TabIndex = 28;
            flow4.Controls.Add(this.btnAuthorize);
            flow4.SetFlowBreak(this.btnAuthorize, true);
            // 
            // btnAuthProgress
            // 
            this.btnAuthProgress.Name = "btnAuthProgress";
            this.btnAuthProgress.Size = new System.Drawing.Size(90, 23);
            this.btnAuthProgress.Text = "...";
            this.btnAuthProgress.TabIndex = 29;
            flow4.Controls.Add(this.btnAuthProgress);
            flow4.SetFlowBreak(this.btnAuthProgress, true);
            // 
            // btnDeauthorize
            // 
            this.btnDeauthorize.Name = "btnDeauthorize";
            this.btnDeauthorize.Size = new System.Drawing.Size(97, 23);
            this.btnDeauthorize.Text = "Deauthorize";
            this.btnDeauthorize.TabIndex = 30;
            flow4.Controls.Add(this.btnDeauthorize);
            flow4.SetFlowBreak(this.btnDeauthorize, true);
            // 
            // authProgress
            // 
            this.authProgress.Name = "authProgress";
            this.authProgress.Size = new System.Drawing.Size(200, 40);
            this.authProgress.TabIndex = 31;
            flow4.Controls.Add(this.authProgress);
            flow4.SetFlowBreak(this.authProgress, true);
            // 
            // tabApi
            // 
            this.tabApi.Name = "tabApi";
            this.tabApi.Text = "API";
            this.emailTypeTabs.TabPages.Add(this.tabApi);
            System.Windows.Forms.FlowLayoutPanel flow5 = new System.Windows.Forms.FlowLayoutPanel();
            flow5.Dock = System.Windows.Forms.DockStyle.Fill;
            flow5.AutoScroll = true;
            // 
            // btnApiAuthorize
            // 
            this.btnApiAuthorize.Name = "btnApiAuthorize";
            this.btnApiAuthorize.Size = new System.Drawing.Size(90, 23);
            this.btnApiAuthorize.Text = "Authorize";
            this.btnApiAuthorize.TabIndex = 32;
            flow5.Controls.Add(this.btnApiAuthorize);
            flow5.SetFlowBreak(this.btnApiAuthorize, true);
            // 
            // btnApiProgress
            // 
            this.btnApiProgress.Name = "btnApiProgress";
            this.btnApiProgress.Size = new System.Drawing.Size(90, 23);
            this.btnApiProgress.Text = "...";
            this.btnApiProgress.TabIndex = 33;
            flow5.Controls.Add(this.btnApiProgress);
            flow5.SetFlowBreak(this.btnApiProgress, true);
            // 
            // btnApiDeauthorize
            // 
            this.btnApiDeauthorize.Name = "btnApiDeauthorize";
            this.btnApiDeauthorize.Size = new System.Drawing.Size(97, 23);
            this.btnApiDeauthorize.Text = "Deauthorize";
            this.btnApiDeauthorize.TabIndex = 34;
            flow5.Controls.Add(this.btnApiDeauthorize);
            flow5.SetFlowBreak(this.btnApiDeauthorize, true);
            // 
            // apiProgress
            // 
            this.apiProgress.Name = "apiProgress";
            this.apiProgress.Size = new System.Drawing.Size(200, 40);
            this.apiProgress.TabIndex = 35;
            flow5.Controls.Add(this.apiProgress);
            flow5.SetFlowBreak(this.apiProgress, true);
            // 
            // UserSettingsForm
            // 
            this.btnTestSettings.Click += this.btnTestSettings_Click;
            this.btnSave.Click += this.btnSave_Click;
            this.Load += this.UserSettingsForm_Load;
            this.btnEditTemplate.Click += this.btnEditTemplate_Click;
            this.btnManageTemplates.Click += this.btnManageTemplates_Click;
            this.btnClose.Click += this.btnClose_Click;
            this.btnAuthorize.Click += this.btnAuthorize_Click;
            this.tabApi.Controls.Add(flow5);
            this.tabSmtp.Controls.Add(flow4);
            this.tabPop3.Controls.Add(flow3);
            this.tabTemplate.Controls.Add(flow2);
            this.tabEmail.Controls.Add(flow1);
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(920, 700);
            this.Name = "UserSettingsForm";
            this.Text = "User Settings";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

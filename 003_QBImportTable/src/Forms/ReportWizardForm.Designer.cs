using QBImportTable.Enums;

namespace QBImportTable.Forms
{
    partial class ReportWizardForm
    {
        // Controls the report code names that the form's fields did not hold.
        private System.Windows.Forms.RadioButton radioCurrentYtd;
        private System.Windows.Forms.RadioButton radioPreviousTotal;
        private System.Windows.Forms.RadioButton radioCustomField;
        private System.Windows.Forms.RadioButton radioTotal;
        private System.Windows.Forms.RadioButton radioTotalBalance;
        private System.Windows.Forms.RadioButton radioMultiField;
        private System.Windows.Forms.RadioButton radioTransactions;
        private System.Windows.Forms.RadioButton radioSalesItems;
        private System.Windows.Forms.RadioButton radioTransactionSummary;
        private System.Windows.Forms.RadioButton radioOverview;
        private System.Windows.Forms.RadioButton radioOverviewDetail;
        private System.Windows.Forms.RadioButton radioGroupedA;
        private System.Windows.Forms.RadioButton radioGroupedB;
        private System.Windows.Forms.RadioButton radioGroupedC;
        private DevExpress.XtraEditors.LookUpEdit companyLookUpEdit;
        private DevExpress.XtraEditors.CheckEdit checkFilterBySelection;
        private System.Windows.Forms.Panel optionsPanel;
        private System.Windows.Forms.Panel filterPanel;

        // The names the report code uses for controls and state the form already holds.
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1 { get { return this.welcomeWizardPage; } }
        private DevExpress.XtraEditors.CheckedComboBoxEdit itemsCheckedCombo { get { return this.transactionItemsComboBox; } }
        private DevExpress.XtraEditors.CheckEdit checkFilterByItems { get { return this.itemsOptionCheck; } }
        private DevExpress.XtraEditors.DateEdit dateFrom { get { return this.fromDateEdit; } }
        private DevExpress.XtraEditors.DateEdit dateTo { get { return this.toDateEdit; } }

        /// <summary>
        /// Rows picked for the selection filter; empty until a selection is made.
        /// </summary>
        private System.Data.DataTable selectionTable = new System.Data.DataTable();

        /// <summary>
        /// Binding between the report's rows and the grid (FillData).
        /// </summary>
        private System.Windows.Forms.BindingSource reportBindingSource = new System.Windows.Forms.BindingSource();

        // Report state: the table type of the shown data and the rows built.
        private ReportTableType shownTableType;
        private System.Data.DataTable searchTable;

        /// <summary>
        /// The Act! window the report runs in (the static constructor keeps it as _app).
        /// </summary>
        private static object GetActApplication()
        {
            return Act.UI.ActApplication.Instance;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wizardControl = new DevExpress.XtraWizard.WizardControl();
            this.welcomeWizardPage = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.welcomeLabel = new DevExpress.XtraEditors.LabelControl();
            this.radioCurrentYtd = new System.Windows.Forms.RadioButton();
            this.radioPreviousTotal = new System.Windows.Forms.RadioButton();
            this.radioCustomField = new System.Windows.Forms.RadioButton();
            this.radioTotal = new System.Windows.Forms.RadioButton();
            this.radioTotalBalance = new System.Windows.Forms.RadioButton();
            this.radioMultiField = new System.Windows.Forms.RadioButton();
            this.radioTransactions = new System.Windows.Forms.RadioButton();
            this.radioSalesItems = new System.Windows.Forms.RadioButton();
            this.radioTransactionSummary = new System.Windows.Forms.RadioButton();
            this.radioOverview = new System.Windows.Forms.RadioButton();
            this.radioOverviewDetail = new System.Windows.Forms.RadioButton();
            this.radioGroupedA = new System.Windows.Forms.RadioButton();
            this.radioGroupedB = new System.Windows.Forms.RadioButton();
            this.radioGroupedC = new System.Windows.Forms.RadioButton();
            this.companyLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            this.datesWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.optionsWizardPage = new DevExpress.XtraWizard.WizardPage();
            this._transactionTypeBindingSource = new System.Windows.Forms.BindingSource();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.reportCheck2 = new DevExpress.XtraEditors.CheckEdit();
            this.reportCheck1 = new DevExpress.XtraEditors.CheckEdit();
            this.customDatesCheck = new DevExpress.XtraEditors.CheckEdit();
            this.datesPanel = new System.Windows.Forms.Panel();
            this.toDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.toDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.fromDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.fromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.daysLabel = new DevExpress.XtraEditors.LabelControl();
            this.daysUnitLabel = new DevExpress.XtraEditors.LabelControl();
            this.daysSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.policiesDataGridView = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.excelButton = new DevExpress.XtraEditors.SimpleButton();
            this.printButton = new DevExpress.XtraEditors.SimpleButton();
            this.reportCheck3 = new DevExpress.XtraEditors.CheckEdit();
            this.reportCheck5 = new DevExpress.XtraEditors.CheckEdit();
            this.reportCheck4 = new DevExpress.XtraEditors.CheckEdit();
            this.reportCheck6 = new DevExpress.XtraEditors.CheckEdit();
            this.customDatesPanel = new System.Windows.Forms.Panel();
            this.yearReportCheck1 = new DevExpress.XtraEditors.CheckEdit();
            this.reportTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.periodLabel = new DevExpress.XtraEditors.LabelControl();
            this.thisWeekCheck = new DevExpress.XtraEditors.CheckEdit();
            this.yearReportCheck2 = new DevExpress.XtraEditors.CheckEdit();
            this.lastWeekCheck = new DevExpress.XtraEditors.CheckEdit();
            this.weekReportCheck = new DevExpress.XtraEditors.CheckEdit();
            this.thisMonthCheck = new DevExpress.XtraEditors.CheckEdit();
            this.thisYearCheck = new DevExpress.XtraEditors.CheckEdit();
            this.itemsReportCheck = new DevExpress.XtraEditors.CheckEdit();
            this.transactionItemsPanel = new System.Windows.Forms.Panel();
            this.transactionItemsComboBox = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.itemsOptionCheck = new DevExpress.XtraEditors.CheckEdit();
            this.fullYearCheck = new DevExpress.XtraEditors.CheckEdit();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.checkFilterBySelection = new DevExpress.XtraEditors.CheckEdit();
            this.optionsPanel = new System.Windows.Forms.Panel();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            flow0.Dock = System.Windows.Forms.DockStyle.Top;
            flow0.AutoSize = true;
            // 
            // wizardControl
            // 
            this.wizardControl.Name = "wizardControl";
            this.wizardControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.wizardControl);
            // 
            // welcomeWizardPage
            // 
            this.welcomeWizardPage.Name = "welcomeWizardPage";
            this.welcomeWizardPage.Text = "Report";
            this.wizardControl.Pages.Add(this.welcomeWizardPage);
            System.Windows.Forms.FlowLayoutPanel flow1 = new System.Windows.Forms.FlowLayoutPanel();
            flow1.Dock = System.Windows.Forms.DockStyle.Fill;
            flow1.AutoScroll = true;
            // 
            // welcomeLabel
            // 
            this.welcomeLabel.Name = "welcomeLabel";
            this.welcomeLabel.AutoSize = true;
            this.welcomeLabel.Text = "Choose the report and the company.";
            this.welcomeLabel.TabIndex = 0;
            flow1.Controls.Add(this.welcomeLabel);
            // 
            // radioCurrentYtd
            // 
            this.radioCurrentYtd.Name = "radioCurrentYtd";
            this.radioCurrentYtd.AutoSize = true;
            this.radioCurrentYtd.Text = "Current YTD";
            this.radioCurrentYtd.TabIndex = 1;
            flow1.Controls.Add(this.radioCurrentYtd);
            // 
            // radioPreviousTotal
            // 
            this.radioPreviousTotal.Name = "radioPreviousTotal";
            this.radioPreviousTotal.AutoSize = true;
            this.radioPreviousTotal.Text = "Previous Total";
            this.radioPreviousTotal.TabIndex = 2;
            flow1.Controls.Add(this.radioPreviousTotal);
            // 
            // radioCustomField
            // 
            this.radioCustomField.Name = "radioCustomField";
            this.radioCustomField.AutoSize = true;
            this.radioCustomField.Text = "Custom Field";
            this.radioCustomField.TabIndex = 3;
            flow1.Controls.Add(this.radioCustomField);
            // 
            // radioTotal
            // 
            this.radioTotal.Name = "radioTotal";
            this.radioTotal.AutoSize = true;
            this.radioTotal.Text = "Total";
            this.radioTotal.TabIndex = 4;
            flow1.Controls.Add(this.radioTotal);
            // 
            // radioTotalBalance
            // 
            this.radioTotalBalance.Name = "radioTotalBalance";
            this.radioTotalBalance.AutoSize = true;
            this.radioTotalBalance.Text = "Total Balance";
            this.radioTotalBalance.TabIndex = 5;
            flow1.Controls.Add(this.radioTotalBalance);
            // 
            // radioMultiField
            // 
            this.radioMultiField.Name = "radioMultiField";
            this.radioMultiField.AutoSize = true;
            this.radioMultiField.Text = "Multiple Fields";
            this.radioMultiField.TabIndex = 6;
            flow1.Controls.Add(this.radioMultiField);
            // 
            // radioTransactions
            // 
            this.radioTransactions.Name = "radioTransactions";
            this.radioTransactions.AutoSize = true;
            this.radioTransactions.Text = "Transactions";
            this.radioTransactions.TabIndex = 7;
            flow1.Controls.Add(this.radioTransactions);
            // 
            // radioSalesItems
            // 
            this.radioSalesItems.Name = "radioSalesItems";
            this.radioSalesItems.AutoSize = true;
            this.radioSalesItems.Text = "Sales Items";
            this.radioSalesItems.TabIndex = 8;
            flow1.Controls.Add(this.radioSalesItems);
            // 
            // radioTransactionSummary
            // 
            this.radioTransactionSummary.Name = "radioTransactionSummary";
            this.radioTransactionSummary.AutoSize = true;
            this.radioTransactionSummary.Text = "Transaction Summary";
            this.radioTransactionSummary.TabIndex = 9;
            flow1.Controls.Add(this.radioTransactionSummary);
            // 
            // radioOverview
            // 
            this.radioOverview.Name = "radioOverview";
            this.radioOverview.AutoSize = true;
            this.radioOverview.Text = "Overview";
            this.radioOverview.TabIndex = 10;
            flow1.Controls.Add(this.radioOverview);
            // 
            // radioOverviewDetail
            // 
            this.radioOverviewDetail.Name = "radioOverviewDetail";
            this.radioOverviewDetail.AutoSize = true;
            this.radioOverviewDetail.Text = "Overview Detail";
            this.radioOverviewDetail.TabIndex = 11;
            flow1.Controls.Add(this.radioOverviewDetail);
            // 
            // radioGroupedA
            // 
            this.radioGroupedA.Name = "radioGroupedA";
            this.radioGroupedA.AutoSize = true;
            this.radioGroupedA.Text = "Grouped A";
            this.radioGroupedA.TabIndex = 12;
            flow1.Controls.Add(this.radioGroupedA);
            // 
            // radioGroupedB
            // 
            this.radioGroupedB.Name = "radioGroupedB";
            this.radioGroupedB.AutoSize = true;
            this.radioGroupedB.Text = "Grouped B";
            this.radioGroupedB.TabIndex = 13;
            flow1.Controls.Add(this.radioGroupedB);
            // 
            // radioGroupedC
            // 
            this.radioGroupedC.Name = "radioGroupedC";
            this.radioGroupedC.AutoSize = true;
            this.radioGroupedC.Text = "Grouped C";
            this.radioGroupedC.TabIndex = 14;
            flow1.Controls.Add(this.radioGroupedC);
            // 
            // companyLookUpEdit
            // 
            this.companyLookUpEdit.Name = "companyLookUpEdit";
            this.companyLookUpEdit.Size = new System.Drawing.Size(180, 20);
            this.companyLookUpEdit.TabIndex = 15;
            flow1.Controls.Add(this.companyLookUpEdit);
            // 
            // datesWizardPage
            // 
            this.datesWizardPage.Name = "datesWizardPage";
            this.datesWizardPage.Text = "Dates";
            this.wizardControl.Pages.Add(this.datesWizardPage);
            System.Windows.Forms.FlowLayoutPanel flow2 = new System.Windows.Forms.FlowLayoutPanel();
            flow2.Dock = System.Windows.Forms.DockStyle.Fill;
            flow2.AutoScroll = true;
            // 
            // optionsWizardPage
            // 
            this.optionsWizardPage.Name = "optionsWizardPage";
            this.optionsWizardPage.Text = "Options";
            this.wizardControl.Pages.Add(this.optionsWizardPage);
            System.Windows.Forms.FlowLayoutPanel flow3 = new System.Windows.Forms.FlowLayoutPanel();
            flow3.Dock = System.Windows.Forms.DockStyle.Fill;
            flow3.AutoScroll = true;
            // 
            // _transactionTypeBindingSource
            // 
            // 
            // ribbonControl
            // 
            // 
            // ribbonPage
            // 
            // 
            // reportCheck2
            // 
            this.reportCheck2.Name = "reportCheck2";
            this.reportCheck2.AutoSize = true;
            this.reportCheck2.Text = "Report 2";
            this.reportCheck2.TabIndex = 16;
            flow2.Controls.Add(this.reportCheck2);
            // 
            // reportCheck1
            // 
            this.reportCheck1.Name = "reportCheck1";
            this.reportCheck1.AutoSize = true;
            this.reportCheck1.Text = "Report 1";
            this.reportCheck1.TabIndex = 17;
            flow2.Controls.Add(this.reportCheck1);
            // 
            // customDatesCheck
            // 
            this.customDatesCheck.Name = "customDatesCheck";
            this.customDatesCheck.AutoSize = true;
            this.customDatesCheck.Text = "Custom Dates";
            this.customDatesCheck.TabIndex = 18;
            flow2.Controls.Add(this.customDatesCheck);
            // 
            // datesPanel
            // 
            this.datesPanel.Name = "datesPanel";
            // 
            // toDateLabel
            // 
            this.toDateLabel.Name = "toDateLabel";
            this.toDateLabel.AutoSize = true;
            this.toDateLabel.Text = "To";
            this.toDateLabel.TabIndex = 19;
            flow2.Controls.Add(this.toDateLabel);
            // 
            // toDateEdit
            // 
            this.toDateEdit.Name = "toDateEdit";
            this.toDateEdit.Size = new System.Drawing.Size(180, 20);
            this.toDateEdit.TabIndex = 20;
            flow2.Controls.Add(this.toDateEdit);
            // 
            // fromDateLabel
            // 
            this.fromDateLabel.Name = "fromDateLabel";
            this.fromDateLabel.AutoSize = true;
            this.fromDateLabel.Text = "From";
            this.fromDateLabel.TabIndex = 21;
            flow2.Controls.Add(this.fromDateLabel);
            // 
            // fromDateEdit
            // 
            this.fromDateEdit.Name = "fromDateEdit";
            this.fromDateEdit.Size = new System.Drawing.Size(180, 20);
            this.fromDateEdit.TabIndex = 22;
            flow2.Controls.Add(this.fromDateEdit);
            // 
            // daysLabel
            // 
            this.daysLabel.Name = "daysLabel";
            this.daysLabel.AutoSize = true;
            this.daysLabel.Text = "Last";
            this.daysLabel.TabIndex = 23;
            flow2.Controls.Add(this.daysLabel);
            // 
            // daysUnitLabel
            // 
            this.daysUnitLabel.Name = "daysUnitLabel";
            this.daysUnitLabel.AutoSize = true;
            this.daysUnitLabel.Text = "days";
            this.daysUnitLabel.TabIndex = 24;
            flow2.Controls.Add(this.daysUnitLabel);
            // 
            // daysSpinEdit
            // 
            this.daysSpinEdit.Name = "daysSpinEdit";
            this.daysSpinEdit.Size = new System.Drawing.Size(180, 20);
            this.daysSpinEdit.TabIndex = 25;
            flow2.Controls.Add(this.daysSpinEdit);
            // 
            // policiesDataGridView
            // 
            this.policiesDataGridView.Name = "policiesDataGridView";
            this.policiesDataGridView.Size = new System.Drawing.Size(760, 220);
            this.policiesDataGridView.TabIndex = 26;
            flow3.Controls.Add(this.policiesDataGridView);
            // 
            // gridView
            // 
            this.gridView.GridControl = this.policiesDataGridView;
            this.gridView.Name = "gridView";
            this.policiesDataGridView.MainView = this.gridView;
            // 
            // excelButton
            // 
            this.excelButton.Name = "excelButton";
            this.excelButton.Size = new System.Drawing.Size(125, 23);
            this.excelButton.Text = "Export to Excel";
            this.excelButton.TabIndex = 27;
            flow3.Controls.Add(this.excelButton);
            // 
            // printButton
            // 
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(90, 23);
            this.printButton.Text = "Print";
            this.printButton.TabIndex = 28;
            flow3.Controls.Add(this.printButton);
            // 
            // reportCheck3
            // 
            this.reportCheck3.Name = "reportCheck3";
            this.reportCheck3.AutoSize = true;
            this.reportCheck3.Text = "Report 3";
            this.reportCheck3.TabIndex = 29;
            flow2.Controls.Add(this.reportCheck3);
            // 
            // reportCheck5
            // 
            this.reportCheck5.Name = "reportCheck5";
            this.reportCheck5.AutoSize = true;
            this.reportCheck5.Text = "Report 5";
            this.reportCheck5.TabIndex = 30;
            flow2.Controls.Add(this.reportCheck5);
            // 
            // reportCheck4
            // 
            this.reportCheck4.Name = "reportCheck4";
            this.reportCheck4.AutoSize = true;
            this.reportCheck4.Text = "Report 4";
            this.reportCheck4.TabIndex = 31;
            flow2.Controls.Add(this.reportCheck4);
            // 
            // reportCheck6
            // 
            this.reportCheck6.Name = "reportCheck6";
            this.reportCheck6.AutoSize = true;
            this.reportCheck6.Text = "Report 6";
            this.reportCheck6.TabIndex = 32;
            flow2.Controls.Add(this.reportCheck6);
            // 
            // customDatesPanel
            // 
            this.customDatesPanel.Name = "customDatesPanel";
            // 
            // yearReportCheck1
            // 
            this.yearReportCheck1.Name = "yearReportCheck1";
            this.yearReportCheck1.AutoSize = true;
            this.yearReportCheck1.Text = "This Year";
            this.yearReportCheck1.TabIndex = 33;
            flow2.Controls.Add(this.yearReportCheck1);
            // 
            // reportTypeLabel
            // 
            this.reportTypeLabel.Name = "reportTypeLabel";
            this.reportTypeLabel.AutoSize = true;
            this.reportTypeLabel.Text = "Report Type";
            this.reportTypeLabel.TabIndex = 34;
            flow2.Controls.Add(this.reportTypeLabel);
            // 
            // periodLabel
            // 
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.AutoSize = true;
            this.periodLabel.Text = "Period";
            this.periodLabel.TabIndex = 35;
            flow2.Controls.Add(this.periodLabel);
            // 
            // thisWeekCheck
            // 
            this.thisWeekCheck.Name = "thisWeekCheck";
            this.thisWeekCheck.AutoSize = true;
            this.thisWeekCheck.Text = "This Week";
            this.thisWeekCheck.TabIndex = 36;
            flow2.Controls.Add(this.thisWeekCheck);
            // 
            // yearReportCheck2
            // 
            this.yearReportCheck2.Name = "yearReportCheck2";
            this.yearReportCheck2.AutoSize = true;
            this.yearReportCheck2.Text = "Last Year";
            this.yearReportCheck2.TabIndex = 37;
            flow2.Controls.Add(this.yearReportCheck2);
            // 
            // lastWeekCheck
            // 
            this.lastWeekCheck.Name = "lastWeekCheck";
            this.lastWeekCheck.AutoSize = true;
            this.lastWeekCheck.Text = "Last Week";
            this.lastWeekCheck.TabIndex = 38;
            flow2.Controls.Add(this.lastWeekCheck);
            // 
            // weekReportCheck
            // 
            this.weekReportCheck.Name = "weekReportCheck";
            this.weekReportCheck.AutoSize = true;
            this.weekReportCheck.Text = "Weekly";
            this.weekReportCheck.TabIndex = 39;
            flow2.Controls.Add(this.weekReportCheck);
            // 
            // thisMonthCheck
            // 
            this.thisMonthCheck.Name = "thisMonthCheck";
            this.thisMonthCheck.AutoSize = true;
            this.thisMonthCheck.Text = "This Month";
            this.thisMonthCheck.TabIndex = 40;
            flow2.Controls.Add(this.thisMonthCheck);
            // 
            // thisYearCheck
            // 
            this.thisYearCheck.Name = "thisYearCheck";
            this.thisYearCheck.AutoSize = true;
            this.thisYearCheck.Text = "This Year";
            this.thisYearCheck.TabIndex = 41;
            flow2.Controls.Add(this.thisYearCheck);
            // 
            // itemsReportCheck
            // 
            this.itemsReportCheck.Name = "itemsReportCheck";
            this.itemsReportCheck.AutoSize = true;
            this.itemsReportCheck.Text = "Items Report";
            this.itemsReportCheck.TabIndex = 42;
            flow3.Controls.Add(this.itemsReportCheck);
            // 
            // transactionItemsPanel
            // 
            this.transactionItemsPanel.Name = "transactionItemsPanel";
            // 
            // transactionItemsComboBox
            // 
            this.transactionItemsComboBox.Name = "transactionItemsComboBox";
            this.transactionItemsComboBox.Size = new System.Drawing.Size(180, 20);
            this.transactionItemsComboBox.TabIndex = 43;
            flow3.Controls.Add(this.transactionItemsComboBox);
            // 
            // itemsOptionCheck
            // 
            this.itemsOptionCheck.Name = "itemsOptionCheck";
            this.itemsOptionCheck.AutoSize = true;
            this.itemsOptionCheck.Text = "Filter by Items";
            this.itemsOptionCheck.TabIndex = 44;
            flow3.Controls.Add(this.itemsOptionCheck);
            // 
            // fullYearCheck
            // 
            this.fullYearCheck.Name = "fullYearCheck";
            this.fullYearCheck.AutoSize = true;
            this.fullYearCheck.Text = "Full Year";
            this.fullYearCheck.TabIndex = 45;
            flow2.Controls.Add(this.fullYearCheck);
            // 
            // gridControl1
            // 
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(760, 220);
            this.gridControl1.TabIndex = 46;
            flow3.Controls.Add(this.gridControl1);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridControl1.MainView = this.gridView1;
            // 
            // checkFilterBySelection
            // 
            this.checkFilterBySelection.Name = "checkFilterBySelection";
            this.checkFilterBySelection.AutoSize = true;
            this.checkFilterBySelection.Text = "Filter by Selection";
            this.checkFilterBySelection.TabIndex = 47;
            flow3.Controls.Add(this.checkFilterBySelection);
            // 
            // optionsPanel
            // 
            this.optionsPanel.Name = "optionsPanel";
            // 
            // filterPanel
            // 
            this.filterPanel.Name = "filterPanel";
            // 
            // ReportWizardForm
            // 
            this.excelButton.Click += this.ExportToExcel;
            this.wizardControl.SelectedPageChanged += this.WelcomeWizardpage1_PageChanged;
            this.Load += this.ReportWizardForm_Load;
            this.wizardControl.SelectedPageChanging += this.wizardControl_SelectedPageChanging;
            this.customDatesCheck.CheckedChanged += this.customDatesCheck_CheckedChanged;
            this.optionsWizardPage.Controls.Add(flow3);
            this.datesWizardPage.Controls.Add(flow2);
            this.welcomeWizardPage.Controls.Add(flow1);
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Name = "ReportWizardForm";
            this.Text = "Report Wizard";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

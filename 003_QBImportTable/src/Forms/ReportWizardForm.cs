/*
 * Runs a report-selection wizard on an Act ribbon form. On load it builds a lookup engine and
 * allows Excel export only if Act enables that feature. It then fills the transaction-item picker
 * and an empty two-column selection grid. When the user moves forward off the welcome page, the
 * page-changing handler reads the first checked report or period option and presets either the day
 * count or a from/to date range. The custom-dates check then turns the dates panel on or off.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Features;
using Act.UI;
using DevExpress.Export;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWizard;

using QBImportTable.Classes;
using QBImportTable.Enums;

using DorleTro.Shared.Metadata;
using DorleTro.Shared.Payments;
using DorleTro.API.Manager;

namespace QBImportTable.Forms
{
    public partial class ReportWizardForm : RibbonForm
    {
        /// <summary>
        /// Shared Act application used by the load handler for the lookup engine and the feature
        /// check. It must be set before the form loads, or the load handler fails on its first use.
        /// </summary>
        private static ActApplication _app;

        private LookupEngine _lookupEngine;
        private BindingSource _transactionTypeBindingSource;
        private PolicyType selectedPolicyType;
        /// <summary>
        /// Backs gridControl1 with a bool "Selected" column and a string "TransactionType" column.
        /// CreateTable adds no rows to it.
        /// </summary>
        private System.Data.DataTable _transactionTypeDataTable;

        private bool _isProductSearch;

        private IContainer components;
        private RibbonControl ribbonControl;
        private RibbonPage ribbonPage;
        private WizardControl wizardControl;
        private WelcomeWizardPage welcomeWizardPage;
        private LabelControl welcomeLabel;
        private WizardPage datesWizardPage;
        private WizardPage optionsWizardPage;
        private CheckEdit reportCheck2;
        private CheckEdit reportCheck1;
        private CheckEdit customDatesCheck;
        private Panel datesPanel;
        private LabelControl toDateLabel;
        private DateEdit toDateEdit;
        private LabelControl fromDateLabel;
        private DateEdit fromDateEdit;
        private LabelControl daysLabel;
        private LabelControl daysUnitLabel;
        private SpinEdit daysSpinEdit;
        public GridControl policiesDataGridView;
        public GridView gridView;
        private SimpleButton excelButton;
        private SimpleButton printButton;
        private CheckEdit reportCheck3;
        private CheckEdit reportCheck5;
        private CheckEdit reportCheck4;
        private CheckEdit reportCheck6;
        private Panel customDatesPanel;
        private CheckEdit yearReportCheck1;
        private LabelControl reportTypeLabel;
        private LabelControl periodLabel;
        private CheckEdit thisWeekCheck;
        private CheckEdit yearReportCheck2;
        private CheckEdit lastWeekCheck;
        private CheckEdit weekReportCheck;
        private CheckEdit thisMonthCheck;
        private CheckEdit thisYearCheck;
        private CheckEdit itemsReportCheck;
        private Panel transactionItemsPanel;
        private CheckedComboBoxEdit transactionItemsComboBox;
        private CheckEdit itemsOptionCheck;
        private CheckEdit fullYearCheck;
        public GridControl gridControl1;
        public GridView gridView1;

        /// <summary>
        /// If set before the form loads, the load handler checks the items report and advances the
        /// wizard one page.
        /// </summary>
        public bool IsProductSearch
        {
            get => _isProductSearch;
            set => _isProductSearch = value;
        }

        public ReportWizardForm()
        {
            InitializeComponent();
        }

        #region Event Handlers

        /// <summary>
        /// Order matters. The lookup engine and binding source are created first, then export
        /// settings and the Excel gate, then CreateTable. The product-search jump runs last, so the
        /// picker is already filled when that page is reached.
        /// </summary>
        private void ReportWizardForm_Load(object sender, EventArgs e)
        {
            _lookupEngine = new LookupEngine();
            _lookupEngine.Initialize(_app.ActFramework);
            _transactionTypeBindingSource = new BindingSource();

            // ExportSettings.DefaultExportType is a static DevExpress setting, so WYSIWYG applies
            // to later exports anywhere in the process, not only to this form.
            ExportSettings.DefaultExportType = ExportType.WYSIWYG;
            excelButton.Enabled = _app.ActFramework.Features.IsFeatureEnabled(
                FeatureManager.DataExchange_ExportToExcel_ListViewsOnly);

            CreateTable();

            if (IsProductSearch)
            {
                itemsReportCheck.Checked = true;
                // The step is relative to whatever page is selected when the load handler runs.
                wizardControl.SelectedPageIndex = wizardControl.SelectedPageIndex + 1;
            }
        }

        /// <summary>
        /// The picker gets every TransactionType enum name first, then each metadata transaction
        /// item name, all as plain strings in that order. The grid is bound to the empty table, and
        /// then its columns are configured by index.
        /// </summary>
        private void CreateTable()
        {
            // A null result from Read falls back to a default-constructed config. Note that this
            // reads through QBCore's application, not through _app.
            MetadataConfigItem metaData = new MetaDataConfigManager(QBCore._act.ActFramework).Read()
                ?? new MetadataConfigItem();

            #region Add TransactionTypes to the list
            TransactionType[] allTransactionTypes = (TransactionType[])Enum.GetValues(typeof(TransactionType));

            foreach (TransactionType type in allTransactionTypes)
            {
                transactionItemsComboBox.Properties.Items.Add(type.ToString());
            }
            #endregion

            _transactionTypeDataTable = new System.Data.DataTable();
            _transactionTypeDataTable.Columns.Add("Selected", typeof(bool));
            _transactionTypeDataTable.Columns.Add("TransactionType", typeof(string));

            #region Add metadata to the payment methods combo box
            metaData.TransactionItems.Select(x => x.Name).ToList()
                .ForEach(x => transactionItemsComboBox.Properties.Items.Add(x));
            #endregion

            // Binding creator control to data source
            BindingSource bindingSource = new BindingSource();
            bindingSource.DataSource = _transactionTypeDataTable;
            gridControl1.DataSource = bindingSource;
            gridView1.BestFitColumns();

            // Grid column indexes follow the table's column order: 0 is Selected and 1 is
            // TransactionType. Only the check column can be edited. Moving it to visible index 2
            // places it after the type name.
            gridView1.Columns[0].OptionsColumn.AllowEdit = true;
            gridView1.Columns[0].VisibleIndex = 2;
            gridView1.Columns[1].OptionsColumn.AllowEdit = false;
        }

        /// <summary>
        /// Acts only on a forward move away from the welcome page. The options are tested in a
        /// fixed order, and the first checked one decides the setup and returns. reportCheck1 to
        /// reportCheck5 all preset 10 days, and reportCheck6 presets 0.
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
            DateTime d;
            int diff;

            if (e.PrevPage != welcomeWizardPage)
            {
                return;
            }

            if (e.Direction != Direction.Forward)
            {
                return;
            }

            // Resets custom-date state left over from an earlier pass through the wizard. Each
            // branch below then turns on only what it needs.
            customDatesCheck.Enabled = false;
            customDatesCheck.Checked = false;
            daysSpinEdit.Enabled = true;
            customDatesPanel.Visible = false;

            if (reportCheck1.Checked)
            {
                daysSpinEdit.Value = 10;
                return;
            }

            if (reportCheck2.Checked)
            {
                daysSpinEdit.Value = 10;
                return;
            }

            if (reportCheck3.Checked)
            {
                daysSpinEdit.Value = 10;
                return;
            }

            if (reportCheck4.Checked)
            {
                daysSpinEdit.Value = 10;
                return;
            }

            if (reportCheck5.Checked)
            {
                daysSpinEdit.Value = 10;
                return;
            }

            if (reportCheck6.Checked)
            {
                daysSpinEdit.Value = 0;
                return;
            }

            // Year and items reports lock the day count and preset the whole current calendar
            // year, 1 January to 31 December, with the full-year flag set. Only the items report
            // also shows the transaction-item panel.
            if (yearReportCheck1.Checked
                || yearReportCheck2.Checked
                || itemsReportCheck.Checked)
            {
                daysSpinEdit.Enabled = false;
                customDatesPanel.Visible = true;
                customDatesCheck.Checked = true;
                fromDateEdit.DateTime = new DateTime(DateTime.Today.Year, 1, 1);
                toDateEdit.DateTime = new DateTime(DateTime.Today.Year, 12, 31);
                fullYearCheck.Checked = true;

                if (itemsReportCheck.Checked)
                {
                    transactionItemsPanel.Visible = true;
                }
                return;
            }

            if (thisWeekCheck.Checked || weekReportCheck.Checked)
            {
                d = DateTime.Today;
                // Offset back to Monday, since DayOfWeek counts Sunday as 0. Sunday gives
                // (0+6)%7=6, Monday gives 0 and Wednesday gives 9%7=2. So a Wednesday on the 10th
                // yields Monday the 8th through Sunday the 14th.
                diff = ((int)d.DayOfWeek + 6) % 7;
                DateTime mondayThisWeek = d.AddDays(-diff);
                DateTime sundayThisWeek = mondayThisWeek.AddDays(6);

                // Unlike the year branch, the week and month branches leave the day count editable
                // and explicitly enable the custom-dates panel.
                customDatesPanel.Enabled = true;
                customDatesPanel.Visible = true;
                customDatesCheck.Checked = true;
                fromDateEdit.DateTime = mondayThisWeek;
                toDateEdit.DateTime = sundayThisWeek;
                return;
            }

            if (lastWeekCheck.Checked)
            {
                d = DateTime.Today;
                diff = ((int)d.DayOfWeek + 6) % 7;
                // Same Monday offset, moved back seven more days. A Wednesday on the 10th gives
                // Monday the 1st through Sunday the 7th.
                DateTime lastMonday = d.AddDays(-diff).AddDays(-7);
                DateTime lastSunday = lastMonday.AddDays(6);

                customDatesPanel.Enabled = true;
                customDatesPanel.Visible = true;
                customDatesCheck.Checked = true;
                fromDateEdit.DateTime = lastMonday;
                toDateEdit.DateTime = lastSunday;
                return;
            }

            if (thisMonthCheck.Checked)
            {
                d = DateTime.Today;
                DateTime firstOfMonth = new DateTime(d.Year, d.Month, 1);
                // Taking the first of next month and subtracting one day handles every month
                // length. A February in a leap year ends on the 29th.
                DateTime lastOfMonth = firstOfMonth.AddMonths(1).AddDays(-1);

                customDatesPanel.Enabled = true;
                customDatesPanel.Visible = true;
                customDatesCheck.Checked = true;
                fromDateEdit.DateTime = firstOfMonth;
                toDateEdit.DateTime = lastOfMonth;
                return;
            }

            if (thisYearCheck.Checked)
            {
                d = DateTime.Today;
                DateTime firstOfYear = new DateTime(d.Year, 1, 1);
                // First of next year minus one day is always 31 December.
                DateTime lastOfYear = firstOfYear.AddYears(1).AddDays(-1);

                customDatesPanel.Enabled = true;
                customDatesPanel.Visible = true;
                customDatesCheck.Checked = true;
                fromDateEdit.DateTime = firstOfYear;
                toDateEdit.DateTime = lastOfYear;
            }
        }

        /// <summary>
        /// Enables datesPanel, not customDatesPanel, so the from/to editors can be changed only
        /// while custom dates are checked.
        /// </summary>
        private void customDatesCheck_CheckedChanged(object sender, EventArgs e)
        {
            datesPanel.Enabled = customDatesCheck.Checked;
        }

        #endregion
    }
}

/*
 * Sets up a quote editing form for one opportunity. The constructor stores the opportunity and the
 * ActApplication, and SetUpForm, an event handler, then resets a temporary template folder,
 * creates the binding source, loads the quoting settings, adds the tax grid columns and fills the
 * controls. Filling the controls reads named custom fields of the opportunity for tax, discount,
 * quote date, template and quote number, and uses defaults when they are empty. A quote reference
 * is either the stored number or a new one built from a counter in the quoting settings, which is
 * advanced and saved each time a new reference is made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ActCore = Act.Framework.ActCore;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraTab;
using CYLERIA.Utils;
using Act.UI;
using Act.Framework;
using Act.Shared;
using Act.Shared.Collections;
using Act.Framework.Opportunities;
using Act.Framework.Companies;
using Act.Framework.Contacts;
using DevExpress.Utils.Extensions;
using Quoting4ActLanguage;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Export;
using Newtonsoft.Json;
using Act4Quote;
using CYLERIA.Utils.Quoting;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraRichEdit.API.Native;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting : DevExpress.XtraEditors.XtraForm
    {
        private DataTable quoteTable;
        private Opportunity opportunity;
        private BindingSource gridBindingSource;
        /// <summary>
        /// Set by LoadSettings, replaced again by BuildQuoteReference when it makes a new number,
        /// and never null once LoadSettings has run.
        /// </summary>
        private QuotingSettingsObject quotingSettings;
        private ActApplication application;
        /// <summary>
        /// Temporary subfolder that SetUpForm empties and recreates on each setup.
        /// </summary>
        private string folderPath = "";
        private IContainer components;
        private LabelControl customerLabel;
        private TextEdit fileNameEdit;
        private ComboBoxEdit optionsComboBox;
        private LabelControl statusLabel;
        private XtraTabControl mainTabControl;
        private XtraTabPage generalTabPage;
        private XtraTabPage detailsTabPage;
        private GridControl detailsGrid;
        private GridView detailsGridView;
        private DateEdit expiryDateEdit;
        private ComboBoxEdit contactComboBox;
        private LabelControl amountLabel;
        private SpinEdit taxSpinEdit;
        private LabelControl ratioLabel;
        private GridControl taxGrid;
        private GridView taxGridView;
        private SpinEdit discountSpinEdit;
        private LabelControl discountLabel;
        private GroupBox detailsGroupBox;
        private LabelControl noteLabel;
        private GroupBox actionsGroupBox;
        private SimpleButton saveButton;
        private SimpleButton sendButton;
        private GroupBox optionsGroupBox;
        private CheckEdit includeTaxCheck;
        private CheckEdit includeFeesCheck;
        private SimpleButton printButton;
        private CheckEdit autoRenewCheck;
        private DateEdit startDateEdit;
        private LabelControl validUntilLabel;
        private SimpleButton refreshButton;
        private SimpleButton addButton;
        private SimpleButton removeButton;
        private CheckEdit approvedCheck;
        private SimpleButton closeButton;

        /// <summary>
        /// Stores the opportunity before InitializeComponent; nothing is loaded here, as loading
        /// waits for SetUpForm.
        /// </summary>
        public FormQuoting(Opportunity opportunity)
        {
            application = (ActApplication)ActCore.ActApplication;
            this.opportunity = opportunity;
            InitializeComponent();
        }
        private void SetUpForm(object sender, EventArgs e)
        {
            try
            {
                folderPath = Path.Combine(Path.GetTempPath(), "qup_selected_template");
                // A failed delete is ignored so that setup can go on; the folder then still
                // exists, the create below is skipped, and the old contents stay.
                try
                {
                    if (Directory.Exists(folderPath))
                    {
                        Directory.Delete(folderPath, true);
                    }
                }
                catch
                {
                }
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                // LoadSettings must run before PopulateControls, because LoadComboOptions reads
                // the template list from quotingSettings.
                CreateBindingSource();
                LoadSettings();
                InitializeTaxGrid();
                PopulateControls();
            }
            catch (Exception ex)
            {
                // Any failure in setup is shown in full, written to the trace log at error level,
                // and closes the form.
                MessageBox.Show("Error: " + ex.ToString(), Resources.MessageCaptions.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ActCore.Trace(this.ToString(), ex.ToString(), LogLevel.ERROR);
                this.Close();
            }
        }
        private void LoadSettings()
        {
            var config = new QuotingConfigManager();
            // A null result is replaced by a default settings object, so later code can read
            // quotingSettings without a null check.
            quotingSettings = config.LoadConfig();
            if (quotingSettings == null)
            {
                quotingSettings = new QuotingSettingsObject();
            }
        }
        private void InitializeTaxGrid()
        {
            BuildTaxGridColumns();
        }
        public void LoadTaxGridData()
        {
            taxGrid.DataSource = null;
            // Clearing the source first makes the grid rebind even when the same TaxSettings list
            // is assigned again; a null quotingSettings leaves the grid empty.
            taxGrid.DataSource = quotingSettings?.TaxSettings;
        }

        private void BuildTaxGridColumns()
        {
            taxGridView.Columns.Add(
                new GridColumn()
                {
                    Caption = "Tax name",
                    FieldName = "Name",
                    Visible = true,
                }
            );
            taxGridView.Columns.Add(
                new GridColumn()
                {
                    Caption = "Tax rate",
                    FieldName = "Value",
                    Visible = true,
                }
            );
            taxGridView.Columns.Add(
                new GridColumn()
                {
                    Caption = "TaxCalcOrder",
                    FieldName = "Enabled",
                    Visible = true,
                }
            );

            // Name and rate are read-only; the third column, bound to Enabled, stays editable.
            taxGridView.Columns[0].OptionsColumn.ReadOnly = true;
            taxGridView.Columns[1].OptionsColumn.ReadOnly = true;
            taxGridView.Columns[1].DisplayFormat.FormatType = FormatType.Numeric;
            // The "p" format shows the rate as a percentage, so a stored value of 0.2 displays as
            // 20%.
            taxGridView.Columns[1].DisplayFormat.FormatString = "p";
        }

        private void CreateBindingSource()
        {
            gridBindingSource = new BindingSource();
        }
        /// <summary>
        /// LoadContacts can close the form, but that only returns from LoadContacts, so the steps
        /// after it still run.
        /// </summary>
        private void PopulateControls()
        {
            LoadProducts();
            LoadContacts();
            LoadComboOptions();
            SetExpiryDate();
            BindOpportunityValues();
        }

        private void SetExpiryDate()
        {
            DateTime revisionDate;

            // The expiry is saved as the estimated close date (SaveOpportunityFields).
            revisionDate = opportunity.EstimatedCloseDate;
            // Both MinValue and MaxValue count as "no date". In either case the expiry falls back
            // to 30 days from now.
            if (revisionDate.Date == DateTime.MinValue.Date || revisionDate.Date == DateTime.MaxValue.Date)
            {
                expiryDateEdit.DateTime = DateTime.Now.AddDays(30);
            }
            else
            {
                expiryDateEdit.DateTime = revisionDate;
            }
        }

        /// <summary>
        /// With isOnLoad false an existing stored quote number is returned unchanged; with isOnLoad
        /// true, or when none is stored, a new number is made.
        /// </summary>
        private string BuildQuoteReference(bool isOnLoad)
        {
            string formattedQuoteNo;
            QuotingConfigManager config;

            formattedQuoteNo = "";
            if (!isOnLoad)
            {
                formattedQuoteNo = FindMutableField("qup_quote_number").GetValue(opportunity)?.ToString();
            }
            if (!string.IsNullOrEmpty(formattedQuoteNo))
            {
                return formattedQuoteNo;
            }

            // The settings are loaded again here so that the counter is read from its latest saved
            // state, and a default object is saved when none exists.
            config = new QuotingConfigManager();
            quotingSettings = config.LoadConfig();
            if (quotingSettings == null)
            {
                quotingSettings = new QuotingSettingsObject();
                config.SaveConfig(quotingSettings);
            }
            var prefix = quotingSettings.Prefix;
            var postfix = quotingSettings.Suffix;
            int intSeq;
            if (string.IsNullOrEmpty(quotingSettings.QuoteNumber))
            {
                // An empty counter starts the sequence at 1.
                quotingSettings.QuoteNumber = "1";
                intSeq = 1;
            }
            else
            {
                // A non-numeric stored sequence makes Convert.ToInt32 throw, and the exception
                // aborts the form load. A null or empty sequence is handled above and starts at 1.
                intSeq = Convert.ToInt32(quotingSettings.QuoteNumber);
                intSeq = intSeq + 1;
                // A stored "41" becomes 42 and is saved as "41" was, so every call that makes a
                // new number uses up one sequence value, even if the quote is never saved.
                quotingSettings.QuoteNumber = intSeq.ToString();
            }
            // The counter is saved before the reference is formatted and returned.
            config.SaveConfig(quotingSettings);
            // The sequence number is padded with zeros to MinDigits. For example, with prefix "Q-",
            // 5 digits, sequence 42 and an empty postfix, the result is "Q-00042".
            formattedQuoteNo = prefix + string.Format("{0:D" + quotingSettings.MinDigits + "}", intSeq) + postfix;
            return formattedQuoteNo;
        }

        private void BindOpportunityValues()
        {
            decimal? discPerc;
            decimal? taxPerc;
            DateTime? quoteDate;

            // The "as" cast gives null when the field holds no decimal, and the spin edit then
            // keeps its current value; the discount below works the same way.
            taxPerc = FindMutableField("qup_tax_percentage").GetValue(opportunity) as decimal?;
            if (taxPerc.HasValue)
                taxSpinEdit.Value = taxPerc.Value;
            FindMutableField("qup_tax_amount").GetValue(opportunity);
            discPerc = FindMutableField("qup_discount_percentage").GetValue(opportunity) as decimal?;
            if (discPerc.HasValue)
                discountSpinEdit.Value = discPerc.Value;
            quoteDate = FindMutableField("qup_quote_date").GetValue(opportunity) as DateTime?;
            if (quoteDate.HasValue)
                startDateEdit.DateTime = quoteDate.Value;
            // Without a stored quote date, the start date comes from the estimated close date; when
            // that date is unset too, it falls back to today plus 30 days.
            if (!quoteDate.HasValue)
            {
                if (opportunity.EstimatedCloseDate == DateTime.MinValue)
                    startDateEdit.DateTime = DateTime.Now.AddDays(30);
                else
                    startDateEdit.DateTime = opportunity.EstimatedCloseDate;
            }
            // Passing false lets a quote number already stored on the opportunity win over a new
            // one.
            fileNameEdit.Text = BuildQuoteReference(false);
        }

        private void LoadComboOptions()
        {
            string[] templatesList;
            string selectedTemplate;
            // Without a template list the combo box is left as it is, and a stored template is not
            // shown.
            if (quotingSettings?.TemplateList == null)
            {
                return;
            }

            // The names of the templates the settings hold.
            templatesList = quotingSettings.TemplateList.Select(t => t.Name).ToArray();

            optionsComboBox.Properties.Items.Clear();
            optionsComboBox.Properties.Items.AddRange(templatesList);

            // A stored template name is put in as text, even when it is not one of the listed
            // names, and it takes precedence over the default of the first entry.
            selectedTemplate = FindMutableField("qup_template").GetValue(opportunity)?.ToString();
            if (!string.IsNullOrEmpty(selectedTemplate))
            {
                optionsComboBox.Text = selectedTemplate;
                return;
            }

            // With no templates there is nothing to select, so the combo box stays empty.
            if (templatesList.Length == 0)
            {
                return;
            }
            optionsComboBox.SelectedIndex = 0;
        }

        private void LoadContacts()
        {
            ContactList contactList;

            // An empty SortCriteria array asks for the contacts with no sort order.
            contactList = opportunity.GetContacts(new SortCriteria[0]);
            if (contactList == null || contactList.Count == 0)
            {
                // With no contacts the form is closed, as a quote needs a contact.
                MessageBox.Show("This opportunity has no contacts.", Resources.MessageCaptions.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
                return;
            }

            contactComboBox.Properties.Items.Clear();
            // The contact objects themselves become the combo items, and the first one is selected
            // by default.
            contactComboBox.Properties.Items.AddRange(((IEnumerable<IData>)contactList).ToArray());
            contactComboBox.SelectedIndex = 0;
        }
    }
}

/*
 * A settings form that reads a ConfigurationItem from a ConfigurationFile store, shows its values
 * in text boxes, colour swatches, font previews and two grids, and writes them back on save.
 * LoadSettings fills the shared Configuration field; PopulateCurrencyGrid and SaveSettings then
 * read and change that same object. The browse and colour handlers only change control state.
 * SaveSettings copies every control back into Configuration, rebuilds the tax table from its grid,
 * and passes the result with the store to IsConfigurationValid before closing.
 */
using Quoting4ActLanguage;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Act4Quote
{
    public partial class DocumentSettingsForm : Form
    {
        /// <summary>
        /// Created in the constructor before InitializeComponent, so it exists before any handler
        /// runs. It is the store used for both reading and saving.
        /// </summary>
        private QuoteSettingsStorage.ConfigurationFile configStore;
        /// <summary>
        /// Stays null until LoadSettings or SaveSettings assigns it. LoadSettings leaves it
        /// non-null on every path, which PopulateCurrencyGrid relies on.
        /// </summary>
        private ConfigurationItem Configuration;
        /// <summary>
        /// Shared instance from LanguageSelector.GetInstance, passed to every GetLocalizedString
        /// call.
        /// </summary>
        private LanguageSelector languageSelector = LanguageSelector.GetInstance();
        private System.ComponentModel.IContainer components = null;
        private PictureBox previewPicture;
        private Label titleLabel;
        private TextBox codeBox;
        private Label companyLabel;
        private OpenFileDialog imageOpenDialog;
        private Button saveButton;
        private Button secondaryButton;
        private Button browseImageButton;
        private TextBox alignmentBox;
        private TextBox quotePrefixTextBox;
        private Label currencyLabel;
        private Label taxLabel;
        private TextBox addressTextBox;
        private TextBox phoneTextBox;
        private Label addressLabel;
        private ColorDialog colorDialog;
        private TextBox foreColorBox;
        private Button pickHeaderColorButton;
        private Button pickFontColorButton;
        private TextBox backColorBox;
        private FontDialog fontDialog;
        private Button pickFontButton;
        private Button pickHeaderFontButton;
        private TextBox headerFontTextBox;
        private TextBox bodyFontTextBox;
        private TextBox descriptionBox;
        private TabControl settingsTabs;
        private TabPage generalTab;
        private TabPage taxTab;
        private DataGridView taxRatesGrid;
        private DataGridViewTextBoxColumn taxNameColumn;
        private DataGridViewTextBoxColumn taxRateColumn;
        private TabPage currencyTab;
        private Button addCurrencyButton;
        private Button removeCurrencyButton;
        private Button editCurrencyButton;
        private Label currencyListLabel;
        private DataGridView currencyGrid;
        private TextBox customerNameTextBox;
        private Label customerLabel;
        private Label languageLabel;
        private ComboBox languageComboBox;
        private Label decimalLabel;
        private Button cancelButton;
        private Button applyButton;

        public DocumentSettingsForm()
        {
            this.configStore = new QuoteSettingsStorage.ConfigurationFile();
            this.InitializeComponent();
        }

        /// <summary>
        /// The chosen file name goes into alignmentBox, which is what SaveSettings stores through
        /// SetImagePath. ShowPreviewImage then tries to display it. Cancelling changes nothing.
        /// </summary>
        private void BrowseImageClick(object sender, EventArgs e)
        {
            if (this.imageOpenDialog.ShowDialog() == DialogResult.OK)
            {
                this.alignmentBox.Text = this.imageOpenDialog.FileName;
                this.ShowPreviewImage(this.alignmentBox.Text);
            }
        }

        private void LoadSettings(object sender, EventArgs e)
        {
            // Each caption is LoadItem(n) run through GetLocalizedString. Both colour buttons get
            // the same text.
            this.titleLabel.Text = GetLocalizedString(this.languageSelector, LoadItem(7388));
            this.pickHeaderColorButton.Text = GetLocalizedString(this.languageSelector, LoadItem(7400));
            this.pickFontColorButton.Text = GetLocalizedString(this.languageSelector, LoadItem(7400));
            this.currencyLabel.Text = GetLocalizedString(this.languageSelector, LoadItem(7412));
            this.taxLabel.Text = GetLocalizedString(this.languageSelector, LoadItem(7440));
            this.companyLabel.Text = GetLocalizedString(this.languageSelector, LoadItem(7480));
            this.Text = GetLocalizedString(this.languageSelector, LoadItem(7504));
            this.saveButton.Text = GetLocalizedString(this.languageSelector, LoadItem(5586));
            this.secondaryButton.Text = GetLocalizedString(this.languageSelector, LoadItem(7542));
            // Only the first part is localized. The LoadItem(7564) text is appended unchanged.
            this.addressLabel.Text = GetLocalizedString(this.languageSelector, LoadItem(6148)) + LoadItem(7564);

            // These start empty, so if loading throws, the boxes below are filled with empty text.
            // Any values already read before the throw are kept.
            string logoPath = string.Empty;
            string shippingText = string.Empty;
            string email = string.Empty;
            string adresse = string.Empty;
            string phone = string.Empty;
            string legalText = string.Empty;
            try
            {
                this.Configuration = LoadConfiguration(this.configStore);
                if (this.Configuration == null)
                {
                    this.Configuration = new ConfigurationItem();
                }

                logoPath = GetImagePath(this.Configuration);
                shippingText = GetFooterText(this.Configuration);
                email = GetQuotePrefix(this.Configuration);
                adresse = GetSaleTaxNumber(this.Configuration);
                phone = GetDisclaimerText(this.Configuration);
                legalText = GetEmailContact(this.Configuration);
                // Unlike the other values, this one is written straight to its box inside the try.
                this.customerNameTextBox.Text = GetSuffix(this.Configuration);
            }
            catch (Exception ex)
            {
                // The full exception text is shown. A fresh ConfigurationItem is then substituted
                // so that the code after the catch and the currency grid never see null.
                ShowMessage(ex.ToString());
                if (this.Configuration == null)
                {
                    this.Configuration = new ConfigurationItem();
                }
                try
                {
                    // A second failure here is shown as well and does not stop the form from
                    // loading.
                    IsConfigurationValid(this.configStore, this.Configuration);
                }
                catch (Exception ex2)
                {
                    ShowMessage(ex2.ToString());
                }
            }

            // Either way, alignmentBox ends up holding the path: ShowPreviewImage sets it itself,
            // and an empty path is written directly.
            if (logoPath != "")
            {
                this.ShowPreviewImage(logoPath);
            }
            else
            {
                this.alignmentBox.Text = logoPath;
            }
            this.codeBox.Text = shippingText;
            this.quotePrefixTextBox.Text = email;
            this.addressTextBox.Text = adresse;
            this.phoneTextBox.Text = phone;
            this.descriptionBox.Text = legalText;
            // Colours are stored as packed ARGB integers. For example, -16777216 (0xFF000000)
            // becomes opaque black, and ToArgb in SaveSettings turns it back into the same
            // integer. The header colour lives in foreColorBox.BackColor; backColorBox repeats it
            // as background and carries the font colour as ForeColor.
            this.foreColorBox.BackColor = Color.FromArgb(GetColorName(this.Configuration));
            this.backColorBox.BackColor = this.foreColorBox.BackColor;
            this.backColorBox.ForeColor = Color.FromArgb(GetFontColor(this.Configuration));
            // The Font constructor throws if the stored size is zero or less. Nothing in this
            // method catches that.
            this.headerFontTextBox.Font = new Font(GetTitleFont(this.Configuration), GetTitleFontSize(this.Configuration));
            this.bodyFontTextBox.Font = new Font(GetTableFont(this.Configuration), GetTableFontSize(this.Configuration));
            this.PopulateCurrencyGrid();
            this.RefreshTemplateList();

            // Each entry becomes a row of the name and the rate as text. For example, "VAT" with
            // 20 gives the row ("VAT", "20"), which SaveSettings parses back with float.Parse.
            foreach (string name in this.Configuration.TaxTypes.Keys)
            {
                this.taxRatesGrid.Rows.Add(new object[] { name , this.Configuration.TaxTypes[name].ToString()});
            }
        }

        /// <summary>
        /// Rows and columns are both cleared, so each call rebuilds the grid from scratch. The
        /// first column holds the currency name and the second its default flag, which is sortable.
        /// </summary>
        private void PopulateCurrencyGrid()
        {
            this.currencyGrid.Rows.Clear();
            this.currencyGrid.Columns.Clear();
            this.currencyGrid.Columns.Add(LoadItem(284), LoadItem(284));
            this.currencyGrid.Columns.Add(LoadItem(7570), LoadItem(7570));
            this.currencyGrid.Columns[1].SortMode = DataGridViewColumnSortMode.Automatic;
            // Sorts Configuration.CurrencyList in place with the culture-aware string.Compare, so
            // the saved list keeps this order. For example, USD (default) and EUR give the rows
            // (EUR, false) then (USD, true), with the USD row marked selected.
            this.Configuration.CurrencyList.Sort((x, y) => string.Compare(GetCurrencyName(x), GetCurrencyName(y)));
            foreach (CurrencyObject cO in this.Configuration.CurrencyList)
            {
                int index;
                if (IsCurrencyDefault(cO) == true)
                {
                    index = this.currencyGrid.Rows.Add(GetCurrencyName(cO), IsCurrencyDefault(cO));
                    SetRowSelected(this.currencyGrid.Rows[index], true);
                }
                else
                {
                    index = this.currencyGrid.Rows.Add(GetCurrencyName(cO), IsCurrencyDefault(cO));
                }
            }
           
        }

        /// <summary>
        /// If the file cannot be loaded as an image, only the path text changes and the previous
        /// preview stays.
        /// </summary>
        private void ShowPreviewImage(string path)
        {
            Image img;
            try
            {
                img = Image.FromFile(path);
            }
            catch (Exception ex)
            {

                this.alignmentBox.Text = path;
                return;
            }

            this.alignmentBox.Text = path;
            this.previewPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            this.previewPicture.Image = img;

        }

        /// <summary>
        /// Every control value is copied into Configuration before anything is passed to the store.
        /// </summary>
        private void SaveSettings(object sender, EventArgs e)
        {
            try
            {
                if (this.Configuration == null)
                {
                    this.Configuration = new ConfigurationItem();
                }
                SetImagePath(this.Configuration, this.alignmentBox.Text);
                SetFooterText(this.Configuration, this.codeBox.Text);
                SetQuotePrefix(this.Configuration, this.quotePrefixTextBox.Text);
                SetSaleTaxNumber(this.Configuration, this.addressTextBox.Text);
                SetDisclaimerText(this.Configuration, this.phoneTextBox.Text);
                SetEmailContact(this.Configuration, this.descriptionBox.Text);
                SetSuffix(this.Configuration, this.customerNameTextBox.Text);
                SetColorName(this.Configuration, this.foreColorBox.BackColor.ToArgb());
                SetFontColor(this.Configuration, this.backColorBox.ForeColor.ToArgb());

                SetTitleFont(this.Configuration, this.headerFontTextBox.Font.FontFamily.Name);
                SetTitleFontSize(this.Configuration, this.headerFontTextBox.Font.Size);
                SetTableFont(this.Configuration, this.bodyFontTextBox.Font.FontFamily.Name);
                SetTableFontSize(this.Configuration, this.bodyFontTextBox.Font.Size);
                // The tax table is replaced rather than merged, so rows deleted from the grid
                // disappear from the configuration.
                this.Configuration.TaxTypes = new Dictionary<string, float>();
                
                foreach (DataGridViewRow row in this.taxRatesGrid.Rows)
                {
                    // Rows whose name cell is null or empty are skipped.
                    if(row.Cells[0].Value !=null )
                    { 
                        if (row.Cells[0].Value.ToString() == "")
                        {
                            continue;
                        }
                        // float.Parse uses the current culture. A null rate cell, text that is not
                        // a number, or a duplicate name (Dictionary.Add) throws. The catch then
                        // shows the error and the form stays open, with TaxTypes holding only the
                        // rows added so far.
                        this.Configuration.TaxTypes.Add(row.Cells[0].Value.ToString(), float.Parse(row.Cells[1].Value.ToString()));
                        
                    }
                }

                IsConfigurationValid(this.configStore, this.Configuration);
                // The form only closes if the call above did not throw.
                this.Close();
            }

            catch (Exception ex)
            {
                ShowMessage(ex.ToString());
            }

        }

        /// <summary>
        /// Closes the form without copying any control values into Configuration.
        /// </summary>
        private void RefreshLanguage(object sender, EventArgs e)
        {
            this.Close();
        }

        private void PickColorClick(object sender, EventArgs e)
        {
            if (this.colorDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // Both boxes get the colour, keeping the header swatch and the font-colour preview
            // background in step. Only foreColorBox.BackColor is saved.
            this.foreColorBox.BackColor = this.colorDialog.Color;
            this.backColorBox.BackColor = this.colorDialog.Color;

        }

        /// <summary>
        /// Uses the same colour dialog as PickColorClick. Only backColorBox.ForeColor changes, and
        /// SaveSettings stores it through SetFontColor.
        /// </summary>
        private void PickFontClick(object sender, EventArgs e)
        {
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.backColorBox.ForeColor = this.colorDialog.Color;
            }
        }
    }

}

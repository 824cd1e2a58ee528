namespace Act4Quote
{
    public partial class DocumentSettingsForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentSettingsForm));
            this.previewPicture = new System.Windows.Forms.PictureBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.codeBox = new System.Windows.Forms.TextBox();
            this.companyLabel = new System.Windows.Forms.Label();
            this.imageOpenDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveButton = new System.Windows.Forms.Button();
            this.secondaryButton = new System.Windows.Forms.Button();
            this.browseImageButton = new System.Windows.Forms.Button();
            this.alignmentBox = new System.Windows.Forms.TextBox();
            this.quotePrefixTextBox = new System.Windows.Forms.TextBox();
            this.currencyLabel = new System.Windows.Forms.Label();
            this.taxLabel = new System.Windows.Forms.Label();
            this.addressTextBox = new System.Windows.Forms.TextBox();
            this.phoneTextBox = new System.Windows.Forms.TextBox();
            this.addressLabel = new System.Windows.Forms.Label();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.foreColorBox = new System.Windows.Forms.TextBox();
            this.pickHeaderColorButton = new System.Windows.Forms.Button();
            this.pickFontColorButton = new System.Windows.Forms.Button();
            this.backColorBox = new System.Windows.Forms.TextBox();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.pickFontButton = new System.Windows.Forms.Button();
            this.pickHeaderFontButton = new System.Windows.Forms.Button();
            this.headerFontTextBox = new System.Windows.Forms.TextBox();
            this.bodyFontTextBox = new System.Windows.Forms.TextBox();
            this.descriptionBox = new System.Windows.Forms.TextBox();
            this.settingsTabs = new System.Windows.Forms.TabControl();
            this.generalTab = new System.Windows.Forms.TabPage();
            this.cancelButton = new System.Windows.Forms.Button();
            this.applyButton = new System.Windows.Forms.Button();
            this.languageComboBox = new System.Windows.Forms.ComboBox();
            this.customerNameTextBox = new System.Windows.Forms.TextBox();
            this.decimalLabel = new System.Windows.Forms.Label();
            this.languageLabel = new System.Windows.Forms.Label();
            this.customerLabel = new System.Windows.Forms.Label();
            this.taxTab = new System.Windows.Forms.TabPage();
            this.taxRatesGrid = new System.Windows.Forms.DataGridView();
            this.taxNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.taxRateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.currencyTab = new System.Windows.Forms.TabPage();
            this.addCurrencyButton = new System.Windows.Forms.Button();
            this.removeCurrencyButton = new System.Windows.Forms.Button();
            this.editCurrencyButton = new System.Windows.Forms.Button();
            this.currencyListLabel = new System.Windows.Forms.Label();
            this.currencyGrid = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.previewPicture)).BeginInit();
            this.settingsTabs.SuspendLayout();
            this.generalTab.SuspendLayout();
            this.taxTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.taxRatesGrid)).BeginInit();
            this.currencyTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currencyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // previewPicture
            // 
            this.previewPicture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.previewPicture.Location = new System.Drawing.Point(9, 61);
            this.previewPicture.Name = "previewPicture";
            this.previewPicture.Size = new System.Drawing.Size(262, 118);
            this.previewPicture.TabIndex = 0;
            this.previewPicture.TabStop = false;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(6, 42);
            this.titleLabel.Margin = new System.Windows.Forms.Padding(3);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(39, 13);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "Label3";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // codeBox
            // 
            this.codeBox.Location = new System.Drawing.Point(9, 327);
            this.codeBox.Multiline = true;
            this.codeBox.Name = "codeBox";
            this.codeBox.Size = new System.Drawing.Size(262, 119);
            this.codeBox.TabIndex = 8;
            // 
            // companyLabel
            // 
            this.companyLabel.AutoSize = true;
            this.companyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.companyLabel.Location = new System.Drawing.Point(6, 308);
            this.companyLabel.Margin = new System.Windows.Forms.Padding(3);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(47, 13);
            this.companyLabel.TabIndex = 7;
            this.companyLabel.Text = "Label7";
            this.companyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // imageOpenDialog
            // 
            this.imageOpenDialog.Filter = "Microsoft Word Document (.rtf)|*.rtf|All File (*.*)|*.*";
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(556, 500);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 11;
            this.saveButton.Text = "&Cancel";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new System.EventHandler(this.SaveSettings);
            // 
            // secondaryButton
            // 
            this.secondaryButton.Location = new System.Drawing.Point(637, 500);
            this.secondaryButton.Name = "secondaryButton";
            this.secondaryButton.Size = new System.Drawing.Size(75, 23);
            this.secondaryButton.TabIndex = 12;
            this.secondaryButton.Text = "&File...";
            this.secondaryButton.UseVisualStyleBackColor = true;
            this.secondaryButton.Click += new System.EventHandler(this.RefreshLanguage);
            // 
            // browseImageButton
            // 
            this.browseImageButton.Location = new System.Drawing.Point(232, 185);
            this.browseImageButton.Name = "browseImageButton";
            this.browseImageButton.Size = new System.Drawing.Size(39, 23);
            this.browseImageButton.TabIndex = 2;
            this.browseImageButton.Text = "&...";
            this.browseImageButton.UseVisualStyleBackColor = true;
            this.browseImageButton.Click += new System.EventHandler(this.BrowseImageClick);
            // 
            // alignmentBox
            // 
            this.alignmentBox.AccessibleName = "";
            this.alignmentBox.Location = new System.Drawing.Point(9, 187);
            this.alignmentBox.Name = "alignmentBox";
            this.alignmentBox.ReadOnly = true;
            this.alignmentBox.Size = new System.Drawing.Size(216, 20);
            this.alignmentBox.TabIndex = 1;
            this.alignmentBox.Tag = "";
            // 
            // quotePrefixTextBox
            // 
            this.quotePrefixTextBox.Location = new System.Drawing.Point(9, 237);
            this.quotePrefixTextBox.Name = "quotePrefixTextBox";
            this.quotePrefixTextBox.Size = new System.Drawing.Size(134, 20);
            this.quotePrefixTextBox.TabIndex = 4;
            // 
            // currencyLabel
            // 
            this.currencyLabel.AutoSize = true;
            this.currencyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currencyLabel.Location = new System.Drawing.Point(6, 218);
            this.currencyLabel.Margin = new System.Windows.Forms.Padding(3);
            this.currencyLabel.Name = "currencyLabel";
            this.currencyLabel.Size = new System.Drawing.Size(85, 13);
            this.currencyLabel.TabIndex = 3;
            this.currencyLabel.Text = "Notes Section";
            this.currencyLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // taxLabel
            // 
            this.taxLabel.AutoSize = true;
            this.taxLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taxLabel.Location = new System.Drawing.Point(6, 263);
            this.taxLabel.Margin = new System.Windows.Forms.Padding(3);
            this.taxLabel.Name = "taxLabel";
            this.taxLabel.Size = new System.Drawing.Size(108, 13);
            this.taxLabel.TabIndex = 5;
            this.taxLabel.Text = "Label23";
            this.taxLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // addressTextBox
            // 
            this.addressTextBox.Location = new System.Drawing.Point(9, 282);
            this.addressTextBox.Name = "addressTextBox";
            this.addressTextBox.Size = new System.Drawing.Size(262, 20);
            this.addressTextBox.TabIndex = 6;
            // 
            // phoneTextBox
            // 
            this.phoneTextBox.Location = new System.Drawing.Point(286, 179);
            this.phoneTextBox.Multiline = true;
            this.phoneTextBox.Name = "phoneTextBox";
            this.phoneTextBox.Size = new System.Drawing.Size(384, 116);
            this.phoneTextBox.TabIndex = 10;
            // 
            // addressLabel
            // 
            this.addressLabel.AutoSize = true;
            this.addressLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addressLabel.Location = new System.Drawing.Point(283, 160);
            this.addressLabel.Margin = new System.Windows.Forms.Padding(3);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(98, 13);
            this.addressLabel.TabIndex = 9;
            this.addressLabel.Text = "Apendex List";
            this.addressLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // foreColorBox
            // 
            this.foreColorBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.foreColorBox.Location = new System.Drawing.Point(286, 87);
            this.foreColorBox.Name = "foreColorBox";
            this.foreColorBox.ReadOnly = true;
            this.foreColorBox.Size = new System.Drawing.Size(339, 26);
            this.foreColorBox.TabIndex = 13;
            this.foreColorBox.Text = "";
            this.foreColorBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pickHeaderColorButton
            // 
            this.pickHeaderColorButton.Location = new System.Drawing.Point(631, 87);
            this.pickHeaderColorButton.Name = "pickHeaderColorButton";
            this.pickHeaderColorButton.Size = new System.Drawing.Size(39, 26);
            this.pickHeaderColorButton.TabIndex = 15;
            this.pickHeaderColorButton.Text = "&...";
            this.pickHeaderColorButton.UseVisualStyleBackColor = true;
            this.pickHeaderColorButton.Click += new System.EventHandler(this.PickColorClick);
            // 
            // pickFontColorButton
            // 
            this.pickFontColorButton.Location = new System.Drawing.Point(631, 119);
            this.pickFontColorButton.Name = "pickFontColorButton";
            this.pickFontColorButton.Size = new System.Drawing.Size(39, 26);
            this.pickFontColorButton.TabIndex = 17;
            this.pickFontColorButton.Text = "&...";
            this.pickFontColorButton.UseVisualStyleBackColor = true;
            this.pickFontColorButton.Click += new System.EventHandler(this.PickFontClick);
            // 
            // backColorBox
            // 
            this.backColorBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.backColorBox.Location = new System.Drawing.Point(286, 119);
            this.backColorBox.Name = "backColorBox";
            this.backColorBox.ReadOnly = true;
            this.backColorBox.Size = new System.Drawing.Size(339, 26);
            this.backColorBox.TabIndex = 16;
            this.backColorBox.Text = "";
            this.backColorBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // pickFontButton
            // 
            this.pickFontButton.Location = new System.Drawing.Point(631, 50);
            this.pickFontButton.Name = "pickFontButton";
            this.pickFontButton.Size = new System.Drawing.Size(39, 26);
            this.pickFontButton.TabIndex = 21;
            this.pickFontButton.Text = "&...";
            this.pickFontButton.UseVisualStyleBackColor = true;
            this.pickFontButton.Click += new System.EventHandler(this.OnHeaderFontClick);
            // 
            // pickHeaderFontButton
            // 
            this.pickHeaderFontButton.Location = new System.Drawing.Point(428, 52);
            this.pickHeaderFontButton.Name = "pickHeaderFontButton";
            this.pickHeaderFontButton.Size = new System.Drawing.Size(39, 26);
            this.pickHeaderFontButton.TabIndex = 23;
            this.pickHeaderFontButton.Text = "&...";
            this.pickHeaderFontButton.UseVisualStyleBackColor = true;
            this.pickHeaderFontButton.Click += new System.EventHandler(this.OnChooseFontClick);
            // 
            // headerFontTextBox
            // 
            this.headerFontTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerFontTextBox.Location = new System.Drawing.Point(286, 55);
            this.headerFontTextBox.Name = "headerFontTextBox";
            this.headerFontTextBox.ReadOnly = true;
            this.headerFontTextBox.Size = new System.Drawing.Size(136, 21);
            this.headerFontTextBox.TabIndex = 22;
            this.headerFontTextBox.Text = "";
            this.headerFontTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // bodyFontTextBox
            // 
            this.bodyFontTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bodyFontTextBox.Location = new System.Drawing.Point(489, 55);
            this.bodyFontTextBox.Name = "bodyFontTextBox";
            this.bodyFontTextBox.ReadOnly = true;
            this.bodyFontTextBox.Size = new System.Drawing.Size(136, 21);
            this.bodyFontTextBox.TabIndex = 26;
            this.bodyFontTextBox.Text = "00040-000040";
            this.bodyFontTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // descriptionBox
            // 
            this.descriptionBox.Location = new System.Drawing.Point(286, 320);
            this.descriptionBox.Multiline = true;
            this.descriptionBox.Name = "descriptionBox";
            this.descriptionBox.Size = new System.Drawing.Size(384, 126);
            this.descriptionBox.TabIndex = 27;
            // 
            // settingsTabs
            // 
            this.settingsTabs.Controls.Add(this.generalTab);
            this.settingsTabs.Controls.Add(this.taxTab);
            this.settingsTabs.Controls.Add(this.currencyTab);
            this.settingsTabs.Location = new System.Drawing.Point(12, 12);
            this.settingsTabs.Name = "settingsTabs";
            this.settingsTabs.SelectedIndex = 0;
            this.settingsTabs.Size = new System.Drawing.Size(700, 482);
            this.settingsTabs.TabIndex = 29;
            // 
            // generalTab
            // 
            this.generalTab.BackColor = System.Drawing.SystemColors.Control;
            this.generalTab.Controls.Add(this.cancelButton);
            this.generalTab.Controls.Add(this.applyButton);
            this.generalTab.Controls.Add(this.languageComboBox);
            this.generalTab.Controls.Add(this.customerNameTextBox);
            this.generalTab.Controls.Add(this.decimalLabel);
            this.generalTab.Controls.Add(this.titleLabel);
            this.generalTab.Controls.Add(this.previewPicture);
            this.generalTab.Controls.Add(this.descriptionBox);
            this.generalTab.Controls.Add(this.codeBox);
            this.generalTab.Controls.Add(this.bodyFontTextBox);
            this.generalTab.Controls.Add(this.companyLabel);
            this.generalTab.Controls.Add(this.browseImageButton);
            this.generalTab.Controls.Add(this.alignmentBox);
            this.generalTab.Controls.Add(this.pickHeaderFontButton);
            this.generalTab.Controls.Add(this.quotePrefixTextBox);
            this.generalTab.Controls.Add(this.headerFontTextBox);
            this.generalTab.Controls.Add(this.languageLabel);
            this.generalTab.Controls.Add(this.customerLabel);
            this.generalTab.Controls.Add(this.currencyLabel);
            this.generalTab.Controls.Add(this.pickFontButton);
            this.generalTab.Controls.Add(this.taxLabel);
            this.generalTab.Controls.Add(this.pickFontColorButton);
            this.generalTab.Controls.Add(this.addressTextBox);
            this.generalTab.Controls.Add(this.backColorBox);
            this.generalTab.Controls.Add(this.phoneTextBox);
            this.generalTab.Controls.Add(this.pickHeaderColorButton);
            this.generalTab.Controls.Add(this.addressLabel);
            this.generalTab.Controls.Add(this.foreColorBox);
            this.generalTab.Location = new System.Drawing.Point(4, 22);
            this.generalTab.Name = "generalTab";
            this.generalTab.Padding = new System.Windows.Forms.Padding(3);
            this.generalTab.Size = new System.Drawing.Size(692, 456);
            this.generalTab.TabIndex = 0;
            this.generalTab.Text = "CAIS";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(358, 9);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 32;
            this.cancelButton.Text = "&Close";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.DeleteTemplate);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(277, 9);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 31;
            this.applyButton.Text = "P&age";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.SaveTemplate);
            // 
            // languageComboBox
            // 
            this.languageComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languageComboBox.FormattingEnabled = true;
            this.languageComboBox.Location = new System.Drawing.Point(59, 11);
            this.languageComboBox.Name = "languageComboBox";
            this.languageComboBox.Size = new System.Drawing.Size(212, 21);
            this.languageComboBox.TabIndex = 30;
            this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.LoadTemplateIntoFields);
            // 
            // customerNameTextBox
            // 
            this.customerNameTextBox.Location = new System.Drawing.Point(149, 237);
            this.customerNameTextBox.Name = "customerNameTextBox";
            this.customerNameTextBox.Size = new System.Drawing.Size(122, 20);
            this.customerNameTextBox.TabIndex = 29;
            // 
            // decimalLabel
            // 
            this.decimalLabel.AutoSize = true;
            this.decimalLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.decimalLabel.Location = new System.Drawing.Point(6, 14);
            this.decimalLabel.Margin = new System.Windows.Forms.Padding(3);
            this.decimalLabel.Name = "decimalLabel";
            this.decimalLabel.Size = new System.Drawing.Size(47, 13);
            this.decimalLabel.TabIndex = 0;
            this.decimalLabel.Text = "Label10";
            this.decimalLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // languageLabel
            // 
            this.languageLabel.AutoSize = true;
            this.languageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.languageLabel.Location = new System.Drawing.Point(283, 303);
            this.languageLabel.Margin = new System.Windows.Forms.Padding(3);
            this.languageLabel.Name = "languageLabel";
            this.languageLabel.Size = new System.Drawing.Size(148, 13);
            this.languageLabel.TabIndex = 3;
            this.languageLabel.Text = "Search Text, Header / Footer:";
            this.languageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // customerLabel
            // 
            this.customerLabel.AutoSize = true;
            this.customerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customerLabel.Location = new System.Drawing.Point(149, 218);
            this.customerLabel.Margin = new System.Windows.Forms.Padding(3);
            this.customerLabel.Name = "customerLabel";
            this.customerLabel.Size = new System.Drawing.Size(77, 13);
            this.customerLabel.TabIndex = 3;
            this.customerLabel.Text = "Apendex List";
            this.customerLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // taxTab
            // 
            this.taxTab.BackColor = System.Drawing.SystemColors.Control;
            this.taxTab.Controls.Add(this.taxRatesGrid);
            this.taxTab.Location = new System.Drawing.Point(4, 22);
            this.taxTab.Name = "taxTab";
            this.taxTab.Padding = new System.Windows.Forms.Padding(3);
            this.taxTab.Size = new System.Drawing.Size(692, 456);
            this.taxTab.TabIndex = 1;
            this.taxTab.Text = "";
            // 
            // taxRatesGrid
            // 
            this.taxRatesGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.taxRatesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.taxRatesGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.taxNameColumn, this.taxRateColumn });
            this.taxRatesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taxRatesGrid.Location = new System.Drawing.Point(3, 3);
            this.taxRatesGrid.Name = "taxRatesGrid";
            this.taxRatesGrid.Size = new System.Drawing.Size(686, 450);
            this.taxRatesGrid.TabIndex = 0;
            // 
            // taxNameColumn
            // 
            this.taxNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.taxNameColumn.HeaderText = "Title";
            this.taxNameColumn.Name = "taxNameColumn";
            // 
            // taxRateColumn
            // 
            this.taxRateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.taxRateColumn.HeaderText = "Descriptions";
            this.taxRateColumn.Name = "taxRateColumn";
            // 
            // currencyTab
            // 
            this.currencyTab.BackColor = System.Drawing.SystemColors.Control;
            this.currencyTab.Controls.Add(this.addCurrencyButton);
            this.currencyTab.Controls.Add(this.removeCurrencyButton);
            this.currencyTab.Controls.Add(this.editCurrencyButton);
            this.currencyTab.Controls.Add(this.currencyListLabel);
            this.currencyTab.Controls.Add(this.currencyGrid);
            this.currencyTab.Location = new System.Drawing.Point(4, 22);
            this.currencyTab.Name = "currencyTab";
            this.currencyTab.Padding = new System.Windows.Forms.Padding(3);
            this.currencyTab.Size = new System.Drawing.Size(692, 456);
            this.currencyTab.TabIndex = 2;
            this.currencyTab.Text = "SQL - Server - XP";
            // 
            // addCurrencyButton
            // 
            this.addCurrencyButton.Location = new System.Drawing.Point(594, 88);
            this.addCurrencyButton.Name = "addCurrencyButton";
            this.addCurrencyButton.Size = new System.Drawing.Size(92, 23);
            this.addCurrencyButton.TabIndex = 4;
            this.addCurrencyButton.Text = "&Delete";
            this.addCurrencyButton.UseVisualStyleBackColor = true;
            this.addCurrencyButton.Click += new System.EventHandler(this.UpdateCurrencySelection);
            // 
            // removeCurrencyButton
            // 
            this.removeCurrencyButton.Location = new System.Drawing.Point(594, 59);
            this.removeCurrencyButton.Name = "removeCurrencyButton";
            this.removeCurrencyButton.Size = new System.Drawing.Size(92, 23);
            this.removeCurrencyButton.TabIndex = 3;
            this.removeCurrencyButton.Text = "&Delete";
            this.removeCurrencyButton.UseVisualStyleBackColor = true;
            this.removeCurrencyButton.Click += new System.EventHandler(this.RemoveSelectedCurrency);
            // 
            // editCurrencyButton
            // 
            this.editCurrencyButton.Location = new System.Drawing.Point(594, 30);
            this.editCurrencyButton.Name = "editCurrencyButton";
            this.editCurrencyButton.Size = new System.Drawing.Size(92, 23);
            this.editCurrencyButton.TabIndex = 2;
            this.editCurrencyButton.Text = "File...";
            this.editCurrencyButton.UseVisualStyleBackColor = true;
            this.editCurrencyButton.Click += new System.EventHandler(this.AddCurrencyEntry);
            // 
            // currencyListLabel
            // 
            this.currencyListLabel.AutoSize = true;
            this.currencyListLabel.Location = new System.Drawing.Point(6, 11);
            this.currencyListLabel.Name = "currencyListLabel";
            this.currencyListLabel.Size = new System.Drawing.Size(68, 13);
            this.currencyListLabel.TabIndex = 1;
            this.currencyListLabel.Text = "Label1";
            // 
            // currencyGrid
            // 
            this.currencyGrid.AllowUserToAddRows = false;
            this.currencyGrid.AllowUserToDeleteRows = false;
            this.currencyGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.currencyGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.currencyGrid.Location = new System.Drawing.Point(6, 30);
            this.currencyGrid.Name = "currencyGrid";
            this.currencyGrid.ReadOnly = true;
            this.currencyGrid.RowHeadersVisible = false;
            this.currencyGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.currencyGrid.Size = new System.Drawing.Size(582, 389);
            this.currencyGrid.TabIndex = 0;
            // 
            // DocumentSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(726, 535);
            this.Controls.Add(this.settingsTabs);
            this.Controls.Add(this.secondaryButton);
            this.Controls.Add(this.saveButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(16, 458);
            this.Name = "DocumentSettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DocumentSettingsForm";
            this.Load += new System.EventHandler(this.LoadSettings);
            ((System.ComponentModel.ISupportInitialize)(this.previewPicture)).EndInit();
            this.settingsTabs.ResumeLayout(false);
            this.generalTab.ResumeLayout(false);
            this.generalTab.PerformLayout();
            this.taxTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.taxRatesGrid)).EndInit();
            this.currencyTab.ResumeLayout(false);
            this.currencyTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.currencyGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

namespace QBImportTable
{
    partial class EditTransactionForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CustomerLabel = new DevExpress.XtraEditors.LabelControl();
            this.TypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.StatusLabel = new DevExpress.XtraEditors.LabelControl();
            this.NumberLabel = new DevExpress.XtraEditors.LabelControl();
            this.NumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.InvoiceDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.InvoiceDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.DueDateLabel = new DevExpress.XtraEditors.LabelControl();
            this.DueDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.ClassLabel = new DevExpress.XtraEditors.LabelControl();
            this.ClassCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ClassComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ArAccountCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.SalesRepCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.PaymentLabel = new DevExpress.XtraEditors.LabelControl();
            this.PaymentComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.TermsLabel = new DevExpress.XtraEditors.LabelControl();
            this.TaxCodeCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.BillingAddressLabel = new DevExpress.XtraEditors.LabelControl();
            this.BillingAddressMemo = new DevExpress.XtraEditors.MemoEdit();
            this.ShippingAddressLabel = new DevExpress.XtraEditors.LabelControl();
            this.ShippingAddressMemo = new DevExpress.XtraEditors.MemoEdit();
            this.SubtotalLabel = new DevExpress.XtraEditors.LabelControl();
            this.SubtotalTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.TaxLabel = new DevExpress.XtraEditors.LabelControl();
            this.TaxTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.TotalLabel = new DevExpress.XtraEditors.LabelControl();
            this.TotalTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.AddItemButton = new DevExpress.XtraEditors.SimpleButton();
            this.RemoveItemButton = new DevExpress.XtraEditors.SimpleButton();
            this.SaveButton = new DevExpress.XtraEditors.SimpleButton();
            this.CancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.ItemsGrid = new DevExpress.XtraGrid.GridControl();
            this.ItemsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.FooterPanel = new DevExpress.XtraEditors.PanelControl();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            flow0.Dock = System.Windows.Forms.DockStyle.Top;
            flow0.AutoSize = true;
            // 
            // CustomerLabel
            // 
            this.CustomerLabel.Name = "CustomerLabel";
            this.CustomerLabel.AutoSize = true;
            this.CustomerLabel.Text = "Customer";
            this.CustomerLabel.TabIndex = 0;
            flow0.Controls.Add(this.CustomerLabel);
            // 
            // TypeLabel
            // 
            this.TypeLabel.Name = "TypeLabel";
            this.TypeLabel.AutoSize = true;
            this.TypeLabel.Text = "Type";
            this.TypeLabel.TabIndex = 1;
            flow0.Controls.Add(this.TypeLabel);
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.TabIndex = 2;
            flow0.Controls.Add(this.StatusLabel);
            flow0.SetFlowBreak(this.StatusLabel, true);
            // 
            // NumberLabel
            // 
            this.NumberLabel.Name = "NumberLabel";
            this.NumberLabel.AutoSize = true;
            this.NumberLabel.Text = "Number";
            this.NumberLabel.TabIndex = 3;
            flow0.Controls.Add(this.NumberLabel);
            // 
            // NumberTextEdit
            // 
            this.NumberTextEdit.Name = "NumberTextEdit";
            this.NumberTextEdit.Size = new System.Drawing.Size(180, 20);
            this.NumberTextEdit.TabIndex = 4;
            flow0.Controls.Add(this.NumberTextEdit);
            // 
            // InvoiceDateLabel
            // 
            this.InvoiceDateLabel.Name = "InvoiceDateLabel";
            this.InvoiceDateLabel.AutoSize = true;
            this.InvoiceDateLabel.Text = "Date";
            this.InvoiceDateLabel.TabIndex = 5;
            flow0.Controls.Add(this.InvoiceDateLabel);
            // 
            // InvoiceDateEdit
            // 
            this.InvoiceDateEdit.Name = "InvoiceDateEdit";
            this.InvoiceDateEdit.Size = new System.Drawing.Size(180, 20);
            this.InvoiceDateEdit.TabIndex = 6;
            flow0.Controls.Add(this.InvoiceDateEdit);
            // 
            // DueDateLabel
            // 
            this.DueDateLabel.Name = "DueDateLabel";
            this.DueDateLabel.AutoSize = true;
            this.DueDateLabel.Text = "Due Date";
            this.DueDateLabel.TabIndex = 7;
            flow0.Controls.Add(this.DueDateLabel);
            // 
            // DueDateEdit
            // 
            this.DueDateEdit.Name = "DueDateEdit";
            this.DueDateEdit.Size = new System.Drawing.Size(180, 20);
            this.DueDateEdit.TabIndex = 8;
            flow0.Controls.Add(this.DueDateEdit);
            flow0.SetFlowBreak(this.DueDateEdit, true);
            // 
            // ClassLabel
            // 
            this.ClassLabel.Name = "ClassLabel";
            this.ClassLabel.AutoSize = true;
            this.ClassLabel.Text = "Class";
            this.ClassLabel.TabIndex = 9;
            flow0.Controls.Add(this.ClassLabel);
            // 
            // ClassCombo
            // 
            this.ClassCombo.Name = "ClassCombo";
            this.ClassCombo.Size = new System.Drawing.Size(180, 20);
            this.ClassCombo.TabIndex = 10;
            flow0.Controls.Add(this.ClassCombo);
            // 
            // ClassComboBox
            // 
            this.ClassComboBox.Name = "ClassComboBox";
            this.ClassComboBox.Size = new System.Drawing.Size(180, 20);
            this.ClassComboBox.TabIndex = 11;
            flow0.Controls.Add(this.ClassComboBox);
            // 
            // ArAccountCombo
            // 
            this.ArAccountCombo.Name = "ArAccountCombo";
            this.ArAccountCombo.Size = new System.Drawing.Size(180, 20);
            this.ArAccountCombo.TabIndex = 12;
            flow0.Controls.Add(this.ArAccountCombo);
            // 
            // SalesRepCombo
            // 
            this.SalesRepCombo.Name = "SalesRepCombo";
            this.SalesRepCombo.Size = new System.Drawing.Size(180, 20);
            this.SalesRepCombo.TabIndex = 13;
            flow0.Controls.Add(this.SalesRepCombo);
            // 
            // PaymentLabel
            // 
            this.PaymentLabel.Name = "PaymentLabel";
            this.PaymentLabel.AutoSize = true;
            this.PaymentLabel.Text = "Payment";
            this.PaymentLabel.TabIndex = 14;
            flow0.Controls.Add(this.PaymentLabel);
            // 
            // PaymentComboBox
            // 
            this.PaymentComboBox.Name = "PaymentComboBox";
            this.PaymentComboBox.Size = new System.Drawing.Size(180, 20);
            this.PaymentComboBox.TabIndex = 15;
            flow0.Controls.Add(this.PaymentComboBox);
            // 
            // TermsLabel
            // 
            this.TermsLabel.Name = "TermsLabel";
            this.TermsLabel.AutoSize = true;
            this.TermsLabel.Text = "Tax Code";
            this.TermsLabel.TabIndex = 16;
            flow0.Controls.Add(this.TermsLabel);
            // 
            // TaxCodeCombo
            // 
            this.TaxCodeCombo.Name = "TaxCodeCombo";
            this.TaxCodeCombo.Size = new System.Drawing.Size(180, 20);
            this.TaxCodeCombo.TabIndex = 17;
            flow0.Controls.Add(this.TaxCodeCombo);
            flow0.SetFlowBreak(this.TaxCodeCombo, true);
            // 
            // BillingAddressLabel
            // 
            this.BillingAddressLabel.Name = "BillingAddressLabel";
            this.BillingAddressLabel.AutoSize = true;
            this.BillingAddressLabel.Text = "Bill To";
            this.BillingAddressLabel.TabIndex = 18;
            flow0.Controls.Add(this.BillingAddressLabel);
            // 
            // BillingAddressMemo
            // 
            this.BillingAddressMemo.Name = "BillingAddressMemo";
            this.BillingAddressMemo.Size = new System.Drawing.Size(400, 80);
            this.BillingAddressMemo.TabIndex = 19;
            flow0.Controls.Add(this.BillingAddressMemo);
            // 
            // ShippingAddressLabel
            // 
            this.ShippingAddressLabel.Name = "ShippingAddressLabel";
            this.ShippingAddressLabel.AutoSize = true;
            this.ShippingAddressLabel.Text = "Ship To";
            this.ShippingAddressLabel.TabIndex = 20;
            flow0.Controls.Add(this.ShippingAddressLabel);
            // 
            // ShippingAddressMemo
            // 
            this.ShippingAddressMemo.Name = "ShippingAddressMemo";
            this.ShippingAddressMemo.Size = new System.Drawing.Size(400, 80);
            this.ShippingAddressMemo.TabIndex = 21;
            flow0.Controls.Add(this.ShippingAddressMemo);
            flow0.SetFlowBreak(this.ShippingAddressMemo, true);
            // 
            // SubtotalLabel
            // 
            this.SubtotalLabel.Name = "SubtotalLabel";
            this.SubtotalLabel.AutoSize = true;
            this.SubtotalLabel.Text = "Subtotal";
            this.SubtotalLabel.TabIndex = 22;
            flow0.Controls.Add(this.SubtotalLabel);
            // 
            // SubtotalTextEdit
            // 
            this.SubtotalTextEdit.Name = "SubtotalTextEdit";
            this.SubtotalTextEdit.Size = new System.Drawing.Size(180, 20);
            this.SubtotalTextEdit.TabIndex = 23;
            flow0.Controls.Add(this.SubtotalTextEdit);
            // 
            // TaxLabel
            // 
            this.TaxLabel.Name = "TaxLabel";
            this.TaxLabel.AutoSize = true;
            this.TaxLabel.Text = "Tax";
            this.TaxLabel.TabIndex = 24;
            flow0.Controls.Add(this.TaxLabel);
            // 
            // TaxTextEdit
            // 
            this.TaxTextEdit.Name = "TaxTextEdit";
            this.TaxTextEdit.Size = new System.Drawing.Size(180, 20);
            this.TaxTextEdit.TabIndex = 25;
            flow0.Controls.Add(this.TaxTextEdit);
            // 
            // TotalLabel
            // 
            this.TotalLabel.Name = "TotalLabel";
            this.TotalLabel.AutoSize = true;
            this.TotalLabel.Text = "Total";
            this.TotalLabel.TabIndex = 26;
            flow0.Controls.Add(this.TotalLabel);
            // 
            // TotalTextEdit
            // 
            this.TotalTextEdit.Name = "TotalTextEdit";
            this.TotalTextEdit.Size = new System.Drawing.Size(180, 20);
            this.TotalTextEdit.TabIndex = 27;
            flow0.Controls.Add(this.TotalTextEdit);
            flow0.SetFlowBreak(this.TotalTextEdit, true);
            // 
            // AddItemButton
            // 
            this.AddItemButton.Name = "AddItemButton";
            this.AddItemButton.Size = new System.Drawing.Size(90, 23);
            this.AddItemButton.Text = "Add Item";
            this.AddItemButton.TabIndex = 28;
            flow0.Controls.Add(this.AddItemButton);
            // 
            // RemoveItemButton
            // 
            this.RemoveItemButton.Name = "RemoveItemButton";
            this.RemoveItemButton.Size = new System.Drawing.Size(97, 23);
            this.RemoveItemButton.Text = "Remove Item";
            this.RemoveItemButton.TabIndex = 29;
            flow0.Controls.Add(this.RemoveItemButton);
            // 
            // SaveButton
            // 
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(90, 23);
            this.SaveButton.Text = "Save";
            this.SaveButton.TabIndex = 30;
            flow0.Controls.Add(this.SaveButton);
            // 
            // CancelButton
            // 
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(90, 23);
            this.CancelButton.Text = "Cancel";
            this.CancelButton.TabIndex = 31;
            flow0.Controls.Add(this.CancelButton);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Name = "ContentPanel";
            // 
            // ItemsGrid
            // 
            this.ItemsGrid.Name = "ItemsGrid";
            this.ItemsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Controls.Add(this.ItemsGrid);
            // 
            // ItemsGridView
            // 
            this.ItemsGridView.GridControl = this.ItemsGrid;
            this.ItemsGridView.Name = "ItemsGridView";
            this.ItemsGrid.MainView = this.ItemsGridView;
            // 
            // FooterPanel
            // 
            this.FooterPanel.Name = "FooterPanel";
            // 
            // EditTransactionForm
            // 
            this.Load += this.InvoiceDetailPretty_Load;
            this.SaveButton.Click += this.OnSaveClicked;
            this.CancelButton.Click += this.btnOK_Click;
            this.AddItemButton.Click += this.AddItemRow;
            this.RemoveItemButton.Click += this.DeleteSelectedRows;
            this.ItemsGridView.CellValueChanged += this.OnItemCellValueChanged;
            this.TaxCodeCombo.SelectedIndexChanged += this.OnTaxCodeChanged;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Name = "EditTransactionForm";
            this.Text = "Transaction";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

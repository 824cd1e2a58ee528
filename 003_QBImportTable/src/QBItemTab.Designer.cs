namespace QBImportTable
{
    partial class QBItemTab
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmb_Show = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cmb_Filter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btn_LookupItem = new DevExpress.XtraEditors.SimpleButton();
            this.btn_Export = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_CurrentLookup = new DevExpress.XtraEditors.LabelControl();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.addNewPolicyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deletePolicyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeRecordToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LookupButton = new System.Windows.Forms.Button();
            this.btn_SubFill = new System.Windows.Forms.Button();
            this.btn_EditReplace = new System.Windows.Forms.Button();
            this.btn_Copy = new System.Windows.Forms.Button();
            this.btn_QuickExport = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.policiesDataGridView = new DevExpress.XtraGrid.GridControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInvNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInvDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colItemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colQty = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colPrice = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Custom1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Custom2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Custom3 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Custom4 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Custom5 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            flow0.Dock = System.Windows.Forms.DockStyle.Top;
            flow0.AutoSize = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.Text = "Show:";
            this.labelControl1.TabIndex = 0;
            flow0.Controls.Add(this.labelControl1);
            // 
            // cmb_Show
            // 
            this.cmb_Show.Name = "cmb_Show";
            this.cmb_Show.Size = new System.Drawing.Size(180, 20);
            this.cmb_Show.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] { new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Invoices", "Invoices", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("SalesOrder", "SalesOrder", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Estimates", "Estimates", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("CreditMemo", "CreditMemo", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("SalesReceipts", "SalesReceipts", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Payments", "Payments", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Bill", "Bill", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Check", "Check", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("CreditCardCharge", "CreditCardCharge", System.Windows.Forms.CheckState.Checked) });
            this.cmb_Show.TabIndex = 1;
            flow0.Controls.Add(this.cmb_Show);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.Text = "Date:";
            this.labelControl2.TabIndex = 2;
            flow0.Controls.Add(this.labelControl2);
            // 
            // cmb_Filter
            // 
            this.cmb_Filter.Name = "cmb_Filter";
            this.cmb_Filter.Size = new System.Drawing.Size(180, 20);
            this.cmb_Filter.Properties.Items.AddRange(new object[] { "All", "This Month", "Last Month", "Current Year", "Last Year" });
            this.cmb_Filter.TabIndex = 3;
            flow0.Controls.Add(this.cmb_Filter);
            // 
            // btn_LookupItem
            // 
            this.btn_LookupItem.Name = "btn_LookupItem";
            this.btn_LookupItem.Size = new System.Drawing.Size(97, 23);
            this.btn_LookupItem.Text = "Lookup Item";
            this.btn_LookupItem.TabIndex = 4;
            flow0.Controls.Add(this.btn_LookupItem);
            // 
            // btn_Export
            // 
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(90, 23);
            this.btn_Export.Text = "Export";
            this.btn_Export.TabIndex = 5;
            flow0.Controls.Add(this.btn_Export);
            // 
            // lbl_CurrentLookup
            // 
            this.lbl_CurrentLookup.Name = "lbl_CurrentLookup";
            this.lbl_CurrentLookup.AutoSize = true;
            this.lbl_CurrentLookup.TabIndex = 6;
            flow0.Controls.Add(this.lbl_CurrentLookup);
            // 
            // addButton
            // 
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(90, 23);
            this.addButton.Text = "Add";
            this.addButton.TabIndex = 7;
            flow0.Controls.Add(this.addButton);
            // 
            // deleteButton
            // 
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(90, 23);
            this.deleteButton.Text = "Delete";
            this.deleteButton.TabIndex = 8;
            flow0.Controls.Add(this.deleteButton);
            // 
            // editButton
            // 
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(90, 23);
            this.editButton.Text = "Edit";
            this.editButton.TabIndex = 9;
            flow0.Controls.Add(this.editButton);
            // 
            // addNewPolicyToolStripMenuItem
            // 
            this.addNewPolicyToolStripMenuItem.Name = "addNewPolicyToolStripMenuItem";
            this.addNewPolicyToolStripMenuItem.Text = "add New Policy Tool Strip Menu Item";
            // 
            // deletePolicyToolStripMenuItem
            // 
            this.deletePolicyToolStripMenuItem.Name = "deletePolicyToolStripMenuItem";
            this.deletePolicyToolStripMenuItem.Text = "delete Policy Tool Strip Menu Item";
            // 
            // makeRecordToolStripMenuItem
            // 
            this.makeRecordToolStripMenuItem.Name = "makeRecordToolStripMenuItem";
            this.makeRecordToolStripMenuItem.Text = "make Record Tool Strip Menu Item";
            // 
            // LookupButton
            // 
            this.LookupButton.Name = "LookupButton";
            this.LookupButton.Size = new System.Drawing.Size(90, 23);
            this.LookupButton.Text = "Lookup";
            this.LookupButton.TabIndex = 10;
            flow0.Controls.Add(this.LookupButton);
            // 
            // btn_SubFill
            // 
            this.btn_SubFill.Name = "btn_SubFill";
            this.btn_SubFill.Size = new System.Drawing.Size(90, 23);
            this.btn_SubFill.Text = "Fill";
            this.btn_SubFill.TabIndex = 11;
            flow0.Controls.Add(this.btn_SubFill);
            // 
            // btn_EditReplace
            // 
            this.btn_EditReplace.Name = "btn_EditReplace";
            this.btn_EditReplace.Size = new System.Drawing.Size(104, 23);
            this.btn_EditReplace.Text = "Edit/Replace";
            this.btn_EditReplace.TabIndex = 12;
            flow0.Controls.Add(this.btn_EditReplace);
            // 
            // btn_Copy
            // 
            this.btn_Copy.Name = "btn_Copy";
            this.btn_Copy.Size = new System.Drawing.Size(90, 23);
            this.btn_Copy.Text = "Copy";
            this.btn_Copy.TabIndex = 13;
            flow0.Controls.Add(this.btn_Copy);
            // 
            // btn_QuickExport
            // 
            this.btn_QuickExport.Name = "btn_QuickExport";
            this.btn_QuickExport.Size = new System.Drawing.Size(104, 23);
            this.btn_QuickExport.Text = "Quick Export";
            this.btn_QuickExport.TabIndex = 14;
            flow0.Controls.Add(this.btn_QuickExport);
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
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
            // colInvNumber
            // 
            this.colInvNumber.Name = "colInvNumber";
            this.colInvNumber.FieldName = "InvNumber";
            this.colInvNumber.Caption = "Item";
            this.colInvNumber.Visible = true;
            this.gridView.Columns.Add(this.colInvNumber);
            // 
            // colInvDate
            // 
            this.colInvDate.Name = "colInvDate";
            this.colInvDate.FieldName = "InvDate";
            this.colInvDate.Caption = "Description";
            this.colInvDate.Visible = true;
            this.gridView.Columns.Add(this.colInvDate);
            // 
            // colItemNum
            // 
            this.colItemNum.Name = "colItemNum";
            this.colItemNum.FieldName = "ItemNum";
            this.colItemNum.Caption = "Type";
            this.colItemNum.Visible = true;
            this.gridView.Columns.Add(this.colItemNum);
            // 
            // colItemDesc
            // 
            this.colItemDesc.Name = "colItemDesc";
            this.colItemDesc.FieldName = "ItemDesc";
            this.colItemDesc.Caption = "Sales Description";
            this.colItemDesc.Visible = true;
            this.gridView.Columns.Add(this.colItemDesc);
            // 
            // colQty
            // 
            this.colQty.Name = "colQty";
            this.colQty.FieldName = "Qty";
            this.colQty.Caption = "Parent";
            this.colQty.Visible = true;
            this.gridView.Columns.Add(this.colQty);
            // 
            // colPrice
            // 
            this.colPrice.Name = "colPrice";
            this.colPrice.FieldName = "Price";
            this.colPrice.Caption = "Variance";
            this.colPrice.Visible = true;
            this.gridView.Columns.Add(this.colPrice);
            // 
            // colAmount
            // 
            this.colAmount.Name = "colAmount";
            this.colAmount.FieldName = "Amount";
            this.colAmount.Caption = "Quantity";
            this.colAmount.Visible = true;
            this.gridView.Columns.Add(this.colAmount);
            // 
            // Custom1
            // 
            this.Custom1.Name = "Custom1";
            this.Custom1.FieldName = "Custom1";
            this.Custom1.Caption = "Asset Account";
            this.Custom1.Visible = true;
            this.gridView.Columns.Add(this.Custom1);
            // 
            // Custom2
            // 
            this.Custom2.Name = "Custom2";
            this.Custom2.FieldName = "Custom2";
            this.Custom2.Caption = "COGS Account";
            this.Custom2.Visible = true;
            this.gridView.Columns.Add(this.Custom2);
            // 
            // Custom3
            // 
            this.Custom3.Name = "Custom3";
            this.Custom3.FieldName = "Custom3";
            this.Custom3.Caption = "Inventory";
            this.Custom3.Visible = true;
            this.gridView.Columns.Add(this.Custom3);
            // 
            // Custom4
            // 
            this.Custom4.Name = "Custom4";
            this.Custom4.FieldName = "Custom4";
            this.Custom4.Caption = "Unit Price";
            this.Custom4.Visible = true;
            this.gridView.Columns.Add(this.Custom4);
            // 
            // Custom5
            // 
            this.Custom5.Name = "Custom5";
            this.Custom5.FieldName = "Custom5";
            this.Custom5.Caption = "Unit";
            this.Custom5.Visible = true;
            this.gridView.Columns.Add(this.Custom5);
            // 
            // QBItemTab
            // 
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable("Items");
            this.dataColumn1 = new System.Data.DataColumn("InvNumber");
            this.dataColumn2 = new System.Data.DataColumn("InvDate");
            this.dataColumn3 = new System.Data.DataColumn("ItemNum");
            this.dataColumn4 = new System.Data.DataColumn("ItemDesc");
            this.dataColumn5 = new System.Data.DataColumn("Qty");
            this.dataColumn6 = new System.Data.DataColumn("Price");
            this.dataColumn7 = new System.Data.DataColumn("Amount");
            this.dataColumn8 = new System.Data.DataColumn("Custom1");
            this.dataColumn9 = new System.Data.DataColumn("Custom2");
            this.dataColumn10 = new System.Data.DataColumn("Custom3");
            this.dataColumn11 = new System.Data.DataColumn("Custom4");
            this.dataColumn12 = new System.Data.DataColumn("Custom5");
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] { this.dataColumn1, this.dataColumn2, this.dataColumn3, this.dataColumn4, this.dataColumn5, this.dataColumn6, this.dataColumn7, this.dataColumn8, this.dataColumn9, this.dataColumn10, this.dataColumn11, this.dataColumn12 });
            this.dataSet1.Tables.Add(this.dataTable1);
            this.policiesDataGridView.DataSource = this.dataTable1;
            this.Custom1.Visible = false;
            this.Custom2.Visible = false;
            this.Custom3.Visible = false;
            this.Custom4.Visible = false;
            this.Custom5.Visible = false;
            this.cmb_Filter.TextChanged += this.cmb_Filter_TextChanged;
            this.gridView.ColumnPositionChanged += this.gridView_ColumnPositionChanged;
            this.gridView.ColumnWidthChanged += this.gridView_ColumnWidthChanged;
            this.gridView.ColumnFilterChanged += this.gridView_ColumnFilterChanged;
            this.gridView.ColumnChanged += this.gridView_ColumnChanged;
            this.gridView.EndSorting += this.gridView_EndSorting;
            this.cmb_Show.Properties.Closed += this.cmb_Show_Properties_Closed;
            this.gridView.InitNewRow += this.gridView_InitNewRow;
            this.btn_LookupItem.Click += this.btn_LookupItem_Click;
            this.btn_Export.Click += this.btn_Export_Click;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 400);
            this.Name = "QBItemTab";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

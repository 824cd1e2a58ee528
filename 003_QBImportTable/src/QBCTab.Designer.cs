namespace QBImportTable
{
    partial class QBCTab
    {

        /// <summary>
        /// Container of the tab's components, disposed with the tab.
        /// </summary>
        private System.ComponentModel.IContainer tabComponents;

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
            this.btn_GotoInvoice = new DevExpress.XtraEditors.SimpleButton();
            this.lbl_CurrentLookup = new DevExpress.XtraEditors.LabelControl();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.editButton = new System.Windows.Forms.Button();
            this.bindingSource1 = new System.Windows.Forms.BindingSource();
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
            this.cmb_Show.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.CheckedListBoxItem[] { new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Invoices", "Invoices", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Credit Memo", "Credit Memo", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Estimates", "Estimates", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Sales Receipts", "Sales Receipts", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Payments", "Payments", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Sales Orders", "Sales Orders", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Bills", "Bills", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Checks", "Checks", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Credit Card Credits", "Credit Card Credits", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Credit Charges", "Credit Charges", System.Windows.Forms.CheckState.Checked), new DevExpress.XtraEditors.Controls.CheckedListBoxItem("Purchases", "Purchases", System.Windows.Forms.CheckState.Checked) });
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
            this.cmb_Filter.Properties.Items.AddRange(new object[] { "All", "Last 4 Weeks", "This Month", "Last Month", "Current Year", "Last Year" });
            this.cmb_Filter.TabIndex = 3;
            flow0.Controls.Add(this.cmb_Filter);
            // 
            // btn_GotoInvoice
            // 
            this.btn_GotoInvoice.Name = "btn_GotoInvoice";
            this.btn_GotoInvoice.Size = new System.Drawing.Size(139, 23);
            this.btn_GotoInvoice.Text = "Go to Transaction";
            this.btn_GotoInvoice.TabIndex = 4;
            flow0.Controls.Add(this.btn_GotoInvoice);
            // 
            // lbl_CurrentLookup
            // 
            this.lbl_CurrentLookup.Name = "lbl_CurrentLookup";
            this.lbl_CurrentLookup.AutoSize = true;
            this.lbl_CurrentLookup.TabIndex = 5;
            flow0.Controls.Add(this.lbl_CurrentLookup);
            // 
            // addButton
            // 
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(90, 23);
            this.addButton.Text = "Add";
            this.addButton.TabIndex = 6;
            flow0.Controls.Add(this.addButton);
            // 
            // deleteButton
            // 
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(90, 23);
            this.deleteButton.Text = "Delete";
            this.deleteButton.TabIndex = 7;
            flow0.Controls.Add(this.deleteButton);
            // 
            // editButton
            // 
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(90, 23);
            this.editButton.Text = "Edit";
            this.editButton.TabIndex = 8;
            flow0.Controls.Add(this.editButton);
            // 
            // bindingSource1
            // 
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
            this.LookupButton.TabIndex = 9;
            flow0.Controls.Add(this.LookupButton);
            // 
            // btn_SubFill
            // 
            this.btn_SubFill.Name = "btn_SubFill";
            this.btn_SubFill.Size = new System.Drawing.Size(90, 23);
            this.btn_SubFill.Text = "Fill";
            this.btn_SubFill.TabIndex = 10;
            flow0.Controls.Add(this.btn_SubFill);
            // 
            // btn_EditReplace
            // 
            this.btn_EditReplace.Name = "btn_EditReplace";
            this.btn_EditReplace.Size = new System.Drawing.Size(104, 23);
            this.btn_EditReplace.Text = "Edit/Replace";
            this.btn_EditReplace.TabIndex = 11;
            flow0.Controls.Add(this.btn_EditReplace);
            // 
            // btn_Copy
            // 
            this.btn_Copy.Name = "btn_Copy";
            this.btn_Copy.Size = new System.Drawing.Size(90, 23);
            this.btn_Copy.Text = "Copy";
            this.btn_Copy.TabIndex = 12;
            flow0.Controls.Add(this.btn_Copy);
            // 
            // btn_QuickExport
            // 
            this.btn_QuickExport.Name = "btn_QuickExport";
            this.btn_QuickExport.Size = new System.Drawing.Size(104, 23);
            this.btn_QuickExport.Text = "Quick Export";
            this.btn_QuickExport.TabIndex = 13;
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
            // QBCTab
            // 
            this.tabComponents = this.components;
            this.btn_GotoInvoice.Click += this.btn_GotoInvoice_Click;
            this.cmb_Filter.TextChanged += this.cmb_Filter_TextChanged;
            this.policiesDataGridView.DoubleClick += this.policiesDataGridView_DoubleClick;
            this.gridView.ColumnPositionChanged += this.gridView_ColumnPositionChanged;
            this.gridView.ColumnWidthChanged += this.gridView_ColumnWidthChanged;
            this.gridView.ColumnFilterChanged += this.gridView_ColumnFilterChanged;
            this.gridView.ColumnChanged += this.gridView_ColumnChanged;
            this.gridView.EndSorting += this.gridView_EndSorting;
            this.cmb_Show.Properties.Closed += this.cmb_Show_Properties_Closed;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 400);
            this.Name = "QBCTab";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

using System.Collections.Generic;

namespace QBImportTable
{
    partial class EditBillForm
    {
        // Rows of the bill lines grid
        private System.Data.DataTable billLinesTable;
        // Tax totals by tax code
        private Dictionary<string, double> taxTotalsByCode;
        // Rows of the expense lines grid
        private System.Data.DataTable expenseLinesTable;
        // The transaction being edited
        private global::DorleTro.Shared.Payments.Transaction editedTransaction;
        // Metadata lists (items, tax codes, classes, terms, messages)
        private global::DorleTro.Shared.Metadata.MetadataConfigItem metadataLists;
        // Metadata lists the grids' look-up columns show
        private global::DorleTro.Shared.Metadata.MetadataConfigItem Metadata;
        // View of the bill lines grid
        private DevExpress.XtraGrid.Views.Grid.GridView billLinesView;
        // Tax totals list
        private System.Windows.Forms.DataGridView taxTotalsGrid;
        // Terms
        private DevExpress.XtraEditors.ComboBoxEdit termsEdit;
        // Items offered in the lines
        private List<global::QBImportTable.Classes.TransactionGridItem> offeredItems;
        // Class / payee
        private DevExpress.XtraEditors.ComboBoxEdit classEdit;
        // Mail-to address
        private DevExpress.XtraEditors.MemoEdit mailToEdit;
        // Set once the bill is saved; later saves update it
        private bool isSavedBill;
        // Bill date
        private DevExpress.XtraEditors.DateEdit billDateEdit;
        // The user's settings
        private global::QBImportTable.Classes.ConfigItem userConfig;
        // Reference number
        private DevExpress.XtraEditors.TextEdit referenceNumberEdit;
        // Customer message
        private DevExpress.XtraEditors.ComboBoxEdit customerMessageEdit;
        // Components disposed with the form
        private System.ComponentModel.IContainer formComponents;
        // Due date
        private DevExpress.XtraEditors.DateEdit dueDateEdit;
        // Model id
        private string billModelId;
        // Server record id
        private string serverRecordId;
        // Saved-state label
        private DevExpress.XtraEditors.LabelControl savedStateLabel;
        // View of the expense lines grid
        private DevExpress.XtraGrid.Views.Grid.GridView expenseLinesView;
        // View of the item lines
        private DevExpress.XtraGrid.Views.Grid.GridView gvItems;
        // View of the bill lines
        private DevExpress.XtraGrid.Views.Grid.GridView gvBill;
        // Item lines
        private System.Data.DataTable dtItems;
        // Bill lines
        private System.Data.DataTable dtBill;
        // Items of the look-up column
        private List<global::QBImportTable.Classes.TransactionGridItem> _transactionGridItems;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton2 = new DevExpress.XtraEditors.SimpleButton();
            this.txtBillInvoiceDate = new DevExpress.XtraEditors.DateEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            this.gridBill = new DevExpress.XtraGrid.GridControl();
            this.gridViewBill = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.comboBoxEdit2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.memoAddress = new DevExpress.XtraEditors.MemoEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtSubTotal = new DevExpress.XtraEditors.TextEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.txtDueDate = new DevExpress.XtraEditors.DateEdit();
            this.txtTaxTotal = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtAmountDue = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton5 = new DevExpress.XtraEditors.SimpleButton();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
            this.textEdit2 = new DevExpress.XtraEditors.TextEdit();
            this.simpleButton6 = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton7 = new DevExpress.XtraEditors.SimpleButton();
            this.gridTransLines = new DevExpress.XtraGrid.GridControl();
            this.gridViewTransLines = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.taxTotalsGrid = new System.Windows.Forms.DataGridView();
            this.termsEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.classEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.mailToEdit = new DevExpress.XtraEditors.MemoEdit();
            this.billDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.referenceNumberEdit = new DevExpress.XtraEditors.TextEdit();
            this.customerMessageEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dueDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.savedStateLabel = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.Text = "Vendor";
            this.labelControl1.TabIndex = 0;
            flow0.Controls.Add(this.labelControl1);
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Size = new System.Drawing.Size(180, 20);
            this.comboBoxEdit1.TabIndex = 1;
            flow0.Controls.Add(this.comboBoxEdit1);
            // 
            // simpleButton1
            // 
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(90, 23);
            this.simpleButton1.Text = "Save";
            this.simpleButton1.TabIndex = 2;
            flow0.Controls.Add(this.simpleButton1);
            // 
            // simpleButton2
            // 
            this.simpleButton2.Name = "simpleButton2";
            this.simpleButton2.Size = new System.Drawing.Size(90, 23);
            this.simpleButton2.Text = "Cancel";
            this.simpleButton2.TabIndex = 3;
            flow0.Controls.Add(this.simpleButton2);
            // 
            // txtBillInvoiceDate
            // 
            this.txtBillInvoiceDate.Name = "txtBillInvoiceDate";
            this.txtBillInvoiceDate.Size = new System.Drawing.Size(180, 20);
            this.txtBillInvoiceDate.TabIndex = 4;
            flow0.Controls.Add(this.txtBillInvoiceDate);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.Text = "Date";
            this.labelControl2.TabIndex = 5;
            flow0.Controls.Add(this.labelControl2);
            // 
            // panel1
            // 
            this.panel1.Name = "panel1";
            // 
            // labelControl3
            // 
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.AutoSize = true;
            this.labelControl3.Text = "Ref. No.";
            this.labelControl3.TabIndex = 6;
            flow0.Controls.Add(this.labelControl3);
            // 
            // textEdit1
            // 
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Size = new System.Drawing.Size(180, 20);
            this.textEdit1.TabIndex = 7;
            flow0.Controls.Add(this.textEdit1);
            // 
            // simpleButton3
            // 
            this.simpleButton3.Name = "simpleButton3";
            System.Windows.Forms.FlowLayoutPanel flow1 = new System.Windows.Forms.FlowLayoutPanel();
            flow1.Dock = System.Windows.Forms.DockStyle.Fill;
            flow1.AutoScroll = true;
            this.simpleButton3.Size = new System.Drawing.Size(90, 23);
            this.simpleButton3.Text = "Add Item";
            this.simpleButton3.TabIndex = 8;
            flow1.Controls.Add(this.simpleButton3);
            // 
            // simpleButton4
            // 
            this.simpleButton4.Name = "simpleButton4";
            this.simpleButton4.Size = new System.Drawing.Size(97, 23);
            this.simpleButton4.Text = "Remove Item";
            this.simpleButton4.TabIndex = 9;
            flow1.Controls.Add(this.simpleButton4);
            // 
            // gridBill
            // 
            this.gridBill.Name = "gridBill";
            this.gridBill.Size = new System.Drawing.Size(760, 220);
            this.gridBill.TabIndex = 10;
            flow1.Controls.Add(this.gridBill);
            // 
            // gridViewBill
            // 
            this.gridViewBill.GridControl = this.gridBill;
            this.gridViewBill.Name = "gridViewBill";
            this.gridBill.MainView = this.gridViewBill;
            // 
            // comboBoxEdit2
            // 
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Size = new System.Drawing.Size(180, 20);
            this.comboBoxEdit2.TabIndex = 11;
            flow0.Controls.Add(this.comboBoxEdit2);
            // 
            // labelControl4
            // 
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.AutoSize = true;
            this.labelControl4.Text = "Terms";
            this.labelControl4.TabIndex = 12;
            flow0.Controls.Add(this.labelControl4);
            // 
            // memoAddress
            // 
            this.memoAddress.Name = "memoAddress";
            this.memoAddress.Size = new System.Drawing.Size(400, 80);
            this.memoAddress.TabIndex = 13;
            flow0.Controls.Add(this.memoAddress);
            // 
            // labelControl5
            // 
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.AutoSize = true;
            this.labelControl5.Text = "Address";
            this.labelControl5.TabIndex = 14;
            flow0.Controls.Add(this.labelControl5);
            // 
            // txtSubTotal
            // 
            this.txtSubTotal.Name = "txtSubTotal";
            this.txtSubTotal.Size = new System.Drawing.Size(180, 20);
            this.txtSubTotal.TabIndex = 15;
            flow0.Controls.Add(this.txtSubTotal);
            // 
            // labelControl6
            // 
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.AutoSize = true;
            this.labelControl6.Text = "Sub Total";
            this.labelControl6.TabIndex = 16;
            flow0.Controls.Add(this.labelControl6);
            // 
            // labelControl7
            // 
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.AutoSize = true;
            this.labelControl7.Text = "Due Date";
            this.labelControl7.TabIndex = 17;
            flow0.Controls.Add(this.labelControl7);
            // 
            // txtDueDate
            // 
            this.txtDueDate.Name = "txtDueDate";
            this.txtDueDate.Size = new System.Drawing.Size(180, 20);
            this.txtDueDate.TabIndex = 18;
            flow0.Controls.Add(this.txtDueDate);
            // 
            // txtTaxTotal
            // 
            this.txtTaxTotal.Name = "txtTaxTotal";
            this.txtTaxTotal.Size = new System.Drawing.Size(180, 20);
            this.txtTaxTotal.TabIndex = 19;
            flow0.Controls.Add(this.txtTaxTotal);
            // 
            // labelControl8
            // 
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.AutoSize = true;
            this.labelControl8.Text = "Tax";
            this.labelControl8.TabIndex = 20;
            flow0.Controls.Add(this.labelControl8);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(760, 220);
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.TabIndex = 21;
            flow0.Controls.Add(this.dataGridView1);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.HeaderText = "data Grid View Text Box Column1";
            this.dataGridView1.Columns.Add(this.dataGridViewTextBoxColumn1);
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.HeaderText = "data Grid View Text Box Column2";
            this.dataGridView1.Columns.Add(this.dataGridViewTextBoxColumn2);
            // 
            // txtAmountDue
            // 
            this.txtAmountDue.Name = "txtAmountDue";
            this.txtAmountDue.Size = new System.Drawing.Size(180, 20);
            this.txtAmountDue.TabIndex = 22;
            flow0.Controls.Add(this.txtAmountDue);
            // 
            // labelControl9
            // 
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.AutoSize = true;
            this.labelControl9.Text = "Amount Due";
            this.labelControl9.TabIndex = 23;
            flow0.Controls.Add(this.labelControl9);
            // 
            // panel2
            // 
            this.panel2.Name = "panel2";
            // 
            // labelControl10
            // 
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.AutoSize = true;
            this.labelControl10.TabIndex = 24;
            flow0.Controls.Add(this.labelControl10);
            // 
            // simpleButton5
            // 
            this.simpleButton5.Name = "simpleButton5";
            this.simpleButton5.Size = new System.Drawing.Size(90, 23);
            this.simpleButton5.Text = "Close";
            this.simpleButton5.TabIndex = 25;
            flow0.Controls.Add(this.simpleButton5);
            // 
            // popupMenu1
            // 
            // 
            // barButtonItem1
            // 
            // 
            // barManager1
            // 
            // 
            // barDockControlTop
            // 
            // 
            // barDockControlBottom
            // 
            // 
            // barDockControlLeft
            // 
            // 
            // barDockControlRight
            // 
            // 
            // barButtonItem2
            // 
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.Size = new System.Drawing.Size(880, 560);
            flow0.Controls.Add(this.xtraTabControl1);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Text = "Items";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage1);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Text = "Expenses";
            this.xtraTabControl1.TabPages.Add(this.xtraTabPage2);
            System.Windows.Forms.FlowLayoutPanel flow2 = new System.Windows.Forms.FlowLayoutPanel();
            flow2.Dock = System.Windows.Forms.DockStyle.Fill;
            flow2.AutoScroll = true;
            // 
            // textEdit2
            // 
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Size = new System.Drawing.Size(180, 20);
            this.textEdit2.TabIndex = 26;
            flow2.Controls.Add(this.textEdit2);
            // 
            // simpleButton6
            // 
            this.simpleButton6.Name = "simpleButton6";
            this.simpleButton6.Size = new System.Drawing.Size(97, 23);
            this.simpleButton6.Text = "Add Expense";
            this.simpleButton6.TabIndex = 27;
            flow2.Controls.Add(this.simpleButton6);
            // 
            // simpleButton7
            // 
            this.simpleButton7.Name = "simpleButton7";
            this.simpleButton7.Size = new System.Drawing.Size(118, 23);
            this.simpleButton7.Text = "Remove Expense";
            this.simpleButton7.TabIndex = 28;
            flow2.Controls.Add(this.simpleButton7);
            // 
            // gridTransLines
            // 
            this.gridTransLines.Name = "gridTransLines";
            this.gridTransLines.Size = new System.Drawing.Size(760, 220);
            this.gridTransLines.TabIndex = 29;
            flow2.Controls.Add(this.gridTransLines);
            // 
            // gridViewTransLines
            // 
            this.gridViewTransLines.GridControl = this.gridTransLines;
            this.gridViewTransLines.Name = "gridViewTransLines";
            this.gridTransLines.MainView = this.gridViewTransLines;
            // 
            // taxTotalsGrid
            // 
            this.taxTotalsGrid.Name = "ldCOBgFZhi";
            this.taxTotalsGrid.Size = new System.Drawing.Size(760, 220);
            this.taxTotalsGrid.AllowUserToAddRows = false;
            this.taxTotalsGrid.AllowUserToDeleteRows = false;
            this.taxTotalsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.taxTotalsGrid.MultiSelect = false;
            this.taxTotalsGrid.TabIndex = 30;
            flow2.Controls.Add(this.taxTotalsGrid);
            // 
            // termsEdit
            // 
            this.termsEdit.Name = "tbMOAqcOQV";
            this.termsEdit.Size = new System.Drawing.Size(180, 20);
            this.termsEdit.TabIndex = 31;
            flow2.Controls.Add(this.termsEdit);
            // 
            // classEdit
            // 
            this.classEdit.Name = "fGnezxRFAf";
            this.classEdit.Size = new System.Drawing.Size(180, 20);
            this.classEdit.TabIndex = 32;
            flow2.Controls.Add(this.classEdit);
            // 
            // mailToEdit
            // 
            this.mailToEdit.Name = "aP8OmfQCHN";
            this.mailToEdit.Size = new System.Drawing.Size(400, 80);
            this.mailToEdit.TabIndex = 33;
            flow2.Controls.Add(this.mailToEdit);
            // 
            // billDateEdit
            // 
            this.billDateEdit.Name = "oetOutXq05";
            this.billDateEdit.Size = new System.Drawing.Size(180, 20);
            this.billDateEdit.TabIndex = 34;
            flow2.Controls.Add(this.billDateEdit);
            // 
            // referenceNumberEdit
            // 
            this.referenceNumberEdit.Name = "isYOSUojSI";
            this.referenceNumberEdit.Size = new System.Drawing.Size(180, 20);
            this.referenceNumberEdit.TabIndex = 35;
            flow2.Controls.Add(this.referenceNumberEdit);
            // 
            // customerMessageEdit
            // 
            this.customerMessageEdit.Name = "awrOM0Mmlr";
            this.customerMessageEdit.Size = new System.Drawing.Size(180, 20);
            this.customerMessageEdit.TabIndex = 36;
            flow2.Controls.Add(this.customerMessageEdit);
            // 
            // dueDateEdit
            // 
            this.dueDateEdit.Name = "ItTOggV5JH";
            this.dueDateEdit.Size = new System.Drawing.Size(180, 20);
            this.dueDateEdit.TabIndex = 37;
            flow2.Controls.Add(this.dueDateEdit);
            // 
            // savedStateLabel
            // 
            this.savedStateLabel.Name = "ft9OxWhXxA";
            this.savedStateLabel.AutoSize = true;
            this.savedStateLabel.Text = "ft9 Ox Wh Xx A";
            this.savedStateLabel.TabIndex = 38;
            flow2.Controls.Add(this.savedStateLabel);
            // 
            // EditBillForm
            // 
            this.formComponents = this.components;
            this.billLinesView = this.gridViewBill;
            this.expenseLinesView = this.gridViewTransLines;
            this.gvBill = this.gridViewBill;
            this.gvItems = this.gridViewTransLines;
            this.popupMenu1.Manager = this.barManager1;
            this.barManager1.Form = this;
            this.Load += this.InvoiceDetailPretty_Load;
            this.simpleButton1.Click += this.btnSave_Click;
            this.simpleButton2.Click += this.btnCancel_Click;
            this.simpleButton5.Click += this.btnClose_Click;
            this.simpleButton3.Click += this.btnAddItem_Click;
            this.simpleButton4.Click += this.btnRemoveItem_Click;
            this.simpleButton6.Click += this.btnAddExpense_Click;
            this.simpleButton7.Click += this.btnRemoveExpense_Click;
            this.gridViewBill.CellValueChanged += this.gridViewItem_CellValueChanged;
            this.gridViewBill.ShownEditor += this.gridViewBillAddItem_ShownEditor;
            this.comboBoxEdit2.EditValueChanged += this.lkpDepartment_EditValueChanged;
            this.barButtonItem1.ItemClick += this.barButtonItem1_ItemClick;
            this.barButtonItem2.ItemClick += this.barButtonItem2_ItemClick;
            this.xtraTabPage2.Controls.Add(flow2);
            this.xtraTabPage1.Controls.Add(flow1);
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Name = "EditBillForm";
            this.Text = "Bill";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

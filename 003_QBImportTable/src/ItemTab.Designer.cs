using Act.UI;
using DorleTro.API.Manager;
using QBImportTable.Classes;

namespace QBImportTable
{
    partial class ItemTab
    {
        /// <summary>
        /// Kind of transaction form the tab opens; nothing sets it, so it stays the first kind.
        /// </summary>
        private FormType transactionFormType;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the controls the form's code declares and wires the handlers it holds.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.btnLookupContacts = new DevExpress.XtraEditors.SimpleButton();
            this.btnSearchByName = new DevExpress.XtraEditors.SimpleButton();
            this.svgImageBox = new DevExpress.XtraEditors.SvgImageBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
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
            this.popupMenu = new DevExpress.XtraBars.PopupMenu();
            this.barButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.SuspendLayout();
            System.Windows.Forms.FlowLayoutPanel flow0 = new System.Windows.Forms.FlowLayoutPanel();
            flow0.Dock = System.Windows.Forms.DockStyle.Fill;
            flow0.AutoScroll = true;
            flow0.Dock = System.Windows.Forms.DockStyle.Top;
            flow0.AutoSize = true;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(90, 23);
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.TabIndex = 0;
            flow0.Controls.Add(this.btnRefresh);
            // 
            // btnLookupContacts
            // 
            this.btnLookupContacts.Name = "btnLookupContacts";
            this.btnLookupContacts.Size = new System.Drawing.Size(125, 23);
            this.btnLookupContacts.Text = "Lookup Contacts";
            this.btnLookupContacts.TabIndex = 1;
            flow0.Controls.Add(this.btnLookupContacts);
            // 
            // btnSearchByName
            // 
            this.btnSearchByName.Name = "btnSearchByName";
            this.btnSearchByName.Size = new System.Drawing.Size(118, 23);
            this.btnSearchByName.Text = "Search by Name";
            this.btnSearchByName.TabIndex = 2;
            flow0.Controls.Add(this.btnSearchByName);
            // 
            // svgImageBox
            // 
            this.svgImageBox.Name = "svgImageBox";
            this.svgImageBox.TabIndex = 3;
            flow0.Controls.Add(this.svgImageBox);
            // 
            // labelControl1
            // 
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.AutoSize = true;
            this.labelControl1.TabIndex = 4;
            flow0.Controls.Add(this.labelControl1);
            // 
            // labelControl2
            // 
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.AutoSize = true;
            this.labelControl2.TabIndex = 5;
            flow0.Controls.Add(this.labelControl2);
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
            // popupMenu
            // 
            // 
            // barButtonItem
            // 
            // 
            // barManager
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
            // ItemTab
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.ItemLinks.Add(this.barButtonItem);
            this.barManager.Form = this;
            this.btnRefresh.Click += this.refreshButton_Click;
            this.barButtonItem.ItemClick += this.NewContactforExistingMenuItemOnClick;
            this.svgImageBox.Click += this.ReportWizardConfigurationEvent;
            this.policiesDataGridView.Load += this.policiesDataGridView_Load;
            this.gridView.DoubleClick += this.gridView_DoubleClick;
            this.gridView.ColumnFilterChanged += this.gridView_ColumnFilterChanged;
            this.gridView.PopupMenuShowing += this.gridView_PopupMenuShowing;
            this.Controls.Add(flow0);
            this.ClientSize = new System.Drawing.Size(900, 400);
            this.Name = "ItemTab";
            this.ResumeLayout(false);
        }

        #endregion
    }
}

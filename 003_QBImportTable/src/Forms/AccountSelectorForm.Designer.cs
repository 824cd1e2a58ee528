namespace QBImportTable.Forms
{
    partial class AccountSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbIncomeAccounts = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblIncomeAccounts = new System.Windows.Forms.Label();
            this.btnSelect = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.lblAccountName = new System.Windows.Forms.Label();
            this.cmbExpenseAccounts = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblExpenseAccounts = new System.Windows.Forms.Label();
            this.cmbItemType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.tbItemName = new DevExpress.XtraEditors.TextEdit();
            this.lblItemName = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.cmbIncomeAccounts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExpenseAccounts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbItemType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbItemName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbIncomeAccounts
            // 
            this.cmbIncomeAccounts.Location = new System.Drawing.Point(15, 132);
            this.cmbIncomeAccounts.Name = "cmbIncomeAccounts";
            this.cmbIncomeAccounts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbIncomeAccounts.Properties.Sorted = true;
            this.cmbIncomeAccounts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbIncomeAccounts.Size = new System.Drawing.Size(429, 20);
            this.cmbIncomeAccounts.TabIndex = 2;
            // 
            // lblIncomeAccounts
            // 
            this.lblIncomeAccounts.AutoSize = true;
            this.lblIncomeAccounts.Location = new System.Drawing.Point(12, 113);
            this.lblIncomeAccounts.Name = "lblIncomeAccounts";
            this.lblIncomeAccounts.Size = new System.Drawing.Size(84, 13);
            this.lblIncomeAccounts.TabIndex = 1;
            this.lblIncomeAccounts.Text = "Income Account:";
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(291, 232);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "Select";
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(372, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lblAccountName
            // 
            this.lblAccountName.AutoSize = true;
            this.lblAccountName.Location = new System.Drawing.Point(13, 164);
            this.lblAccountName.Name = "lblAccountName";
            this.lblAccountName.Size = new System.Drawing.Size(90, 13);
            this.lblAccountName.TabIndex = 5;
            this.lblAccountName.Text = "Expense Account";
            // 
            // cmbExpenseAccounts
            // 
            this.cmbExpenseAccounts.Location = new System.Drawing.Point(16, 183);
            this.cmbExpenseAccounts.Name = "cmbExpenseAccounts";
            this.cmbExpenseAccounts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbExpenseAccounts.Properties.Sorted = true;
            this.cmbExpenseAccounts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbExpenseAccounts.Size = new System.Drawing.Size(429, 20);
            this.cmbExpenseAccounts.TabIndex = 3;
            // 
            // lblExpenseAccounts
            // 
            this.lblExpenseAccounts.AutoSize = true;
            this.lblExpenseAccounts.Location = new System.Drawing.Point(12, 64);
            this.lblExpenseAccounts.Name = "lblExpenseAccounts";
            this.lblExpenseAccounts.Size = new System.Drawing.Size(56, 13);
            this.lblExpenseAccounts.TabIndex = 7;
            this.lblExpenseAccounts.Text = "Label1";
            // 
            // cmbItemType
            // 
            this.cmbItemType.Location = new System.Drawing.Point(15, 83);
            this.cmbItemType.Name = "cmbItemType";
            this.cmbItemType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbItemType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbItemType.Size = new System.Drawing.Size(239, 20);
            this.cmbItemType.TabIndex = 1;
            this.cmbItemType.SelectedIndexChanged += new System.EventHandler(this.cmbItemType_SelectedIndexChanged);
            // 
            // tbItemName
            // 
            this.tbItemName.Location = new System.Drawing.Point(15, 34);
            this.tbItemName.Name = "tbItemName";
            this.tbItemName.Properties.MaxLength = 31;
            this.tbItemName.Size = new System.Drawing.Size(426, 20);
            this.tbItemName.TabIndex = 8;
            // 
            // lblItemName
            // 
            this.lblItemName.AutoSize = true;
            this.lblItemName.Location = new System.Drawing.Point(15, 15);
            this.lblItemName.Name = "lblItemName";
            this.lblItemName.Size = new System.Drawing.Size(34, 13);
            this.lblItemName.TabIndex = 0;
            this.lblItemName.Text = "Item:";
            // 
            // AccountSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(459, 270);
            this.Controls.Add(this.lblItemName);
            this.Controls.Add(this.tbItemName);
            this.Controls.Add(this.lblExpenseAccounts);
            this.Controls.Add(this.cmbItemType);
            this.Controls.Add(this.lblAccountName);
            this.Controls.Add(this.cmbExpenseAccounts);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.lblIncomeAccounts);
            this.Controls.Add(this.cmbIncomeAccounts);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccountSelectorForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select account ...";
            this.Load += new System.EventHandler(this.AccountSelectorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cmbIncomeAccounts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbExpenseAccounts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbItemType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbItemName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cmbIncomeAccounts;
        private System.Windows.Forms.Label lblIncomeAccounts;
        private DevExpress.XtraEditors.SimpleButton btnSelect;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.Label lblAccountName;
        private DevExpress.XtraEditors.ComboBoxEdit cmbExpenseAccounts;
        private System.Windows.Forms.Label lblExpenseAccounts;
        private DevExpress.XtraEditors.ComboBoxEdit cmbItemType;
        private DevExpress.XtraEditors.TextEdit tbItemName;
        private System.Windows.Forms.Label lblItemName;
    }
}

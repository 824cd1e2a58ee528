namespace QBImportTable
{
    public partial class OppPicker : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ListGroup = new System.Windows.Forms.GroupBox();
            this.ItemList = new System.Windows.Forms.ListView();
            this.FirstColumn = new System.Windows.Forms.ColumnHeader();
            this.SecondColumn = new System.Windows.Forms.ColumnHeader();
            this.DateGroup = new System.Windows.Forms.GroupBox();
            this.DatePicker = new DevExpress.XtraEditors.DateEdit();
            this.ConfirmButton = new DevExpress.XtraEditors.SimpleButton();
            this.CancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.OptionGroup = new System.Windows.Forms.GroupBox();
            this.FirstOption = new System.Windows.Forms.RadioButton();
            this.SecondOption = new System.Windows.Forms.RadioButton();
            this.InfoGroup = new System.Windows.Forms.GroupBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.ComboGroup = new System.Windows.Forms.GroupBox();
            this.PickerCombo = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ListGroup.SuspendLayout();
            this.DateGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DatePicker.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DatePicker.Properties)).BeginInit();
            this.OptionGroup.SuspendLayout();
            this.InfoGroup.SuspendLayout();
            this.ComboGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PickerCombo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ListGroup
            // 
            this.ListGroup.Controls.Add(this.ItemList);
            this.ListGroup.Location = new System.Drawing.Point(12, 12);
            this.ListGroup.Name = "ListGroup";
            this.ListGroup.Size = new System.Drawing.Size(478, 216);
            this.ListGroup.TabIndex = 0;
            this.ListGroup.TabStop = false;
            this.ListGroup.Text = "미결전표 리스트";
            // 
            // ItemList
            // 
            this.ItemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.FirstColumn,
            this.SecondColumn});
            this.ItemList.FullRowSelect = true;
            this.ItemList.Location = new System.Drawing.Point(6, 19);
            this.ItemList.MultiSelect = false;
            this.ItemList.Name = "ItemList";
            this.ItemList.Size = new System.Drawing.Size(455, 191);
            this.ItemList.TabIndex = 0;
            this.ItemList.UseCompatibleStateImageBehavior = false;
            this.ItemList.View = System.Windows.Forms.View.Details;
            // 
            // FirstColumn
            // 
            this.FirstColumn.DisplayIndex = 1;
            this.FirstColumn.Text = "거래처";
            // 
            // SecondColumn
            // 
            this.SecondColumn.DisplayIndex = 0;
            this.SecondColumn.Text = (string)LookupString(42414);
            this.SecondColumn.Width = 344;
            // 
            // DateGroup
            // 
            this.DateGroup.Controls.Add(this.DatePicker);
            this.DateGroup.Location = new System.Drawing.Point(496, 12);
            this.DateGroup.Name = "DateGroup";
            this.DateGroup.Size = new System.Drawing.Size(153, 49);
            this.DateGroup.TabIndex = 1;
            this.DateGroup.TabStop = false;
            this.DateGroup.Text = "기준일자";
            // 
            // DatePicker
            // 
            this.DatePicker.EditValue = null;
            this.DatePicker.Location = new System.Drawing.Point(6, 19);
            this.DatePicker.Name = "DatePicker";
            this.DatePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.DatePicker.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.DatePicker.Size = new System.Drawing.Size(136, 20);
            this.DatePicker.TabIndex = 2;
            // 
            // ConfirmButton
            // 
            this.ConfirmButton.Location = new System.Drawing.Point(584, 256);
            this.ConfirmButton.Name = "ConfirmButton";
            this.ConfirmButton.Size = new System.Drawing.Size(75, 23);
            this.ConfirmButton.TabIndex = 2;
            this.ConfirmButton.Text = "확인";
            this.ConfirmButton.Click += new System.EventHandler(this.ConfirmAndSave);
            // 
            // CancelButton
            // 
            this.CancelButton.Location = new System.Drawing.Point(503, 256);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 23);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "닫기";
            this.CancelButton.Click += new System.EventHandler(this.OnRefreshClicked);
            // 
            // OptionGroup
            // 
            this.OptionGroup.Controls.Add(this.FirstOption);
            this.OptionGroup.Controls.Add(this.SecondOption);
            this.OptionGroup.Location = new System.Drawing.Point(496, 67);
            this.OptionGroup.Name = "OptionGroup";
            this.OptionGroup.Size = new System.Drawing.Size(153, 78);
            this.OptionGroup.TabIndex = 3;
            this.OptionGroup.TabStop = false;
            this.OptionGroup.Text = "전체/매출/매입";
            // 
            // FirstOption
            // 
            this.FirstOption.AutoSize = true;
            this.FirstOption.Checked = true;
            this.FirstOption.Location = new System.Drawing.Point(7, 43);
            this.FirstOption.Name = "FirstOption";
            this.FirstOption.Size = new System.Drawing.Size(90, 17);
            this.FirstOption.TabIndex = 1;
            this.FirstOption.TabStop = true;
            this.FirstOption.Text = "매출전표만";
            this.FirstOption.UseVisualStyleBackColor = true;
            // 
            // SecondOption
            // 
            this.SecondOption.AutoSize = true;
            this.SecondOption.Location = new System.Drawing.Point(7, 20);
            this.SecondOption.Name = "SecondOption";
            this.SecondOption.Size = new System.Drawing.Size(94, 17);
            this.SecondOption.TabIndex = 0;
            this.SecondOption.Text = "전체전표";
            this.SecondOption.UseVisualStyleBackColor = true;
            // 
            // InfoGroup
            // 
            this.InfoGroup.Controls.Add(this.statusLabel);
            this.InfoGroup.Location = new System.Drawing.Point(12, 234);
            this.InfoGroup.Name = "InfoGroup";
            this.InfoGroup.Size = new System.Drawing.Size(478, 45);
            this.InfoGroup.TabIndex = 4;
            this.InfoGroup.TabStop = false;
            this.InfoGroup.Text = "도움말";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(6, 16);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(27, 13);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = (string)LookupString(42620);
            // 
            // ComboGroup
            // 
            this.ComboGroup.Controls.Add(this.PickerCombo);
            this.ComboGroup.Location = new System.Drawing.Point(496, 151);
            this.ComboGroup.Name = "ComboGroup";
            this.ComboGroup.Size = new System.Drawing.Size(153, 49);
            this.ComboGroup.TabIndex = 3;
            this.ComboGroup.TabStop = false;
            this.ComboGroup.Text = "REF NO.";
            // 
            // PickerCombo
            // 
            this.PickerCombo.EditValue = LookupString(28754);
            this.PickerCombo.Location = new System.Drawing.Point(6, 19);
            this.PickerCombo.Name = "PickerCombo";
            this.PickerCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.PickerCombo.Properties.Items.AddRange(new object[] {
            LookupString(28754),
            LookupString(40844),
            LookupString(40864),
            LookupString(28772)});
            this.PickerCombo.Size = new System.Drawing.Size(136, 20);
            this.PickerCombo.TabIndex = 0;
            this.PickerCombo.SelectedIndexChanged += new System.EventHandler(this.UpdateRadioButtons);
            // 
            // OppPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 292);
            this.Controls.Add(this.ComboGroup);
            this.Controls.Add(this.InfoGroup);
            this.Controls.Add(this.OptionGroup);
            this.Controls.Add(this.CancelButton);
            this.Controls.Add(this.ConfirmButton);
            this.Controls.Add(this.DateGroup);
            this.Controls.Add(this.ListGroup);
            this.Name = "OppPicker";
            this.Text = "미결전표 가져오기";
            this.Load += new System.EventHandler(this.PopulateOpportunityList);
            this.ListGroup.ResumeLayout(false);
            this.DateGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DatePicker.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DatePicker.Properties)).EndInit();
            this.OptionGroup.ResumeLayout(false);
            this.OptionGroup.PerformLayout();
            this.InfoGroup.ResumeLayout(false);
            this.InfoGroup.PerformLayout();
            this.ComboGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PickerCombo.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal static void CloseForm(object form) => ((System.Windows.Forms.Form)form).Close();

        internal static object GetControlText(object control) => ((System.Windows.Forms.Control)control).Text;

        internal static string LookupString(int id)
        {
            return global::StringResources.StringTable.Lookup(id);
        }
    }
}

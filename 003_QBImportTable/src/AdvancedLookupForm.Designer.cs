namespace QBImportTable
{
    public partial class AdvancedLookupForm
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.grp_Progress = new System.Windows.Forms.GroupBox();
            this.toolStripProgressBar1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.btn_Lookup = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.YesNo_Line4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.StartDate_Line4 = new DevExpress.XtraEditors.DateEdit();
            this.EndDate_Line4 = new DevExpress.XtraEditors.DateEdit();
            this.DateRange_Line4 = new DevExpress.XtraEditors.CheckEdit();
            this.LookupField_Line4 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.LookupValue4 = new DevExpress.XtraEditors.TextEdit();
            this.YesNo_Line3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.StartDate_Line3 = new DevExpress.XtraEditors.DateEdit();
            this.EndDate_Line3 = new DevExpress.XtraEditors.DateEdit();
            this.DateRange_Line3 = new DevExpress.XtraEditors.CheckEdit();
            this.LookupField_Line3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.LookupValue3 = new DevExpress.XtraEditors.TextEdit();
            this.YesNo_Line2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.StartDate_Line2 = new DevExpress.XtraEditors.DateEdit();
            this.EndDate_Line2 = new DevExpress.XtraEditors.DateEdit();
            this.DateRange_Line2 = new DevExpress.XtraEditors.CheckEdit();
            this.LookupField_Line2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.LookupValue2 = new DevExpress.XtraEditors.TextEdit();
            this.YesNo_Line1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.StartDate_Line1 = new DevExpress.XtraEditors.DateEdit();
            this.EndDate_Line1 = new DevExpress.XtraEditors.DateEdit();
            this.DateRange_Line1 = new DevExpress.XtraEditors.CheckEdit();
            this.LookupField_Line1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.LookupValue1 = new DevExpress.XtraEditors.TextEdit();
            this.AndOr_Line1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.grp_Progress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.toolStripProgressBar1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line4.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line4.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue4.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line3.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line3.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line2.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line1.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AndOr_Line1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(648, 181);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(76, 23);
            this.btn_Cancel.TabIndex = 26;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.LookupValue4);
            this.groupControl1.Controls.Add(this.grp_Progress);
            this.groupControl1.Controls.Add(this.LookupValue3);
            this.groupControl1.Controls.Add(this.LookupValue2);
            this.groupControl1.Controls.Add(this.LookupValue1);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.AndOr_Line1);
            this.groupControl1.Controls.Add(this.YesNo_Line4);
            this.groupControl1.Controls.Add(this.YesNo_Line3);
            this.groupControl1.Controls.Add(this.YesNo_Line2);
            this.groupControl1.Controls.Add(this.YesNo_Line1);
            this.groupControl1.Controls.Add(this.DateRange_Line4);
            this.groupControl1.Controls.Add(this.DateRange_Line3);
            this.groupControl1.Controls.Add(this.DateRange_Line2);
            this.groupControl1.Controls.Add(this.DateRange_Line1);
            this.groupControl1.Controls.Add(this.EndDate_Line2);
            this.groupControl1.Controls.Add(this.EndDate_Line1);
            this.groupControl1.Controls.Add(this.EndDate_Line4);
            this.groupControl1.Controls.Add(this.EndDate_Line3);
            this.groupControl1.Controls.Add(this.StartDate_Line4);
            this.groupControl1.Controls.Add(this.StartDate_Line3);
            this.groupControl1.Controls.Add(this.StartDate_Line2);
            this.groupControl1.Controls.Add(this.StartDate_Line1);
            this.groupControl1.Controls.Add(this.LookupField_Line4);
            this.groupControl1.Controls.Add(this.LookupField_Line3);
            this.groupControl1.Controls.Add(this.LookupField_Line2);
            this.groupControl1.Controls.Add(this.LookupField_Line1);
            this.groupControl1.Location = new System.Drawing.Point(13, 13);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(721, 162);
            this.groupControl1.TabIndex = 6;
            this.groupControl1.Text = "Select Criteria";
            // 
            // YesNo_Line4
            // 
            this.YesNo_Line4.EditValue = "Yes";
            this.YesNo_Line4.Location = new System.Drawing.Point(539, 129);
            this.YesNo_Line4.Name = "YesNo_Line4";
            this.YesNo_Line4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.YesNo_Line4.Properties.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.YesNo_Line4.Size = new System.Drawing.Size(107, 20);
            this.YesNo_Line4.TabIndex = 24;
            // 
            // StartDate_Line4
            // 
            this.StartDate_Line4.EditValue = null;
            this.StartDate_Line4.Location = new System.Drawing.Point(318, 129);
            this.StartDate_Line4.Name = "StartDate_Line4";
            this.StartDate_Line4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDate_Line4.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.StartDate_Line4.Size = new System.Drawing.Size(100, 20);
            this.StartDate_Line4.TabIndex = 22;
            // 
            // EndDate_Line4
            // 
            this.EndDate_Line4.EditValue = null;
            this.EndDate_Line4.Location = new System.Drawing.Point(424, 129);
            this.EndDate_Line4.Name = "EndDate_Line4";
            this.EndDate_Line4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDate_Line4.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.EndDate_Line4.Size = new System.Drawing.Size(100, 20);
            this.EndDate_Line4.TabIndex = 23;
            // 
            // DateRange_Line4
            // 
            this.DateRange_Line4.Location = new System.Drawing.Point(227, 130);
            this.DateRange_Line4.Name = "DateRange_Line4";
            this.DateRange_Line4.Properties.Caption = "Date Range";
            this.DateRange_Line4.Size = new System.Drawing.Size(88, 19);
            this.DateRange_Line4.TabIndex = 21;
            // 
            // LookupField_Line4
            // 
            this.LookupField_Line4.Location = new System.Drawing.Point(5, 129);
            this.LookupField_Line4.Name = "LookupField_Line4";
            this.LookupField_Line4.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.LookupField_Line4.Size = new System.Drawing.Size(100, 20);
            this.LookupField_Line4.TabIndex = 19;
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(111, 32);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(63, 13);
            this.labelControl4.TabIndex = 31;
            this.labelControl4.Text = "Specify Value";
            // 
            // LookupValue4
            // 
            this.LookupValue4.Location = new System.Drawing.Point(111, 129);
            this.LookupValue4.Name = "LookupValue4";
            this.LookupValue4.Size = new System.Drawing.Size(100, 20);
            this.LookupValue4.TabIndex = 20;
            // 
            // YesNo_Line3
            // 
            this.YesNo_Line3.EditValue = "Yes";
            this.YesNo_Line3.Location = new System.Drawing.Point(539, 104);
            this.YesNo_Line3.Name = "YesNo_Line3";
            this.YesNo_Line3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.YesNo_Line3.Properties.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.YesNo_Line3.Size = new System.Drawing.Size(107, 20);
            this.YesNo_Line3.TabIndex = 18;
            // 
            // StartDate_Line3
            // 
            this.StartDate_Line3.EditValue = null;
            this.StartDate_Line3.Location = new System.Drawing.Point(318, 103);
            this.StartDate_Line3.Name = "StartDate_Line3";
            this.StartDate_Line3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDate_Line3.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.StartDate_Line3.Size = new System.Drawing.Size(100, 20);
            this.StartDate_Line3.TabIndex = 16;
            // 
            // EndDate_Line3
            // 
            this.EndDate_Line3.EditValue = null;
            this.EndDate_Line3.Location = new System.Drawing.Point(424, 103);
            this.EndDate_Line3.Name = "EndDate_Line3";
            this.EndDate_Line3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDate_Line3.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.EndDate_Line3.Size = new System.Drawing.Size(100, 20);
            this.EndDate_Line3.TabIndex = 17;
            // 
            // DateRange_Line3
            // 
            this.DateRange_Line3.Location = new System.Drawing.Point(227, 104);
            this.DateRange_Line3.Name = "DateRange_Line3";
            this.DateRange_Line3.Properties.Caption = "Date Range";
            this.DateRange_Line3.Size = new System.Drawing.Size(88, 19);
            this.DateRange_Line3.TabIndex = 15;
            // 
            // LookupField_Line3
            // 
            this.LookupField_Line3.Location = new System.Drawing.Point(5, 103);
            this.LookupField_Line3.Name = "LookupField_Line3";
            this.LookupField_Line3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.LookupField_Line3.Size = new System.Drawing.Size(100, 20);
            this.LookupField_Line3.TabIndex = 13;
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(444, 32);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(44, 13);
            this.labelControl3.TabIndex = 26;
            this.labelControl3.Text = "Within";
            // 
            // LookupValue3
            // 
            this.LookupValue3.Location = new System.Drawing.Point(111, 104);
            this.LookupValue3.Name = "LookupValue3";
            this.LookupValue3.Size = new System.Drawing.Size(100, 20);
            this.LookupValue3.TabIndex = 14;
            // 
            // YesNo_Line2
            // 
            this.YesNo_Line2.EditValue = "Yes";
            this.YesNo_Line2.Location = new System.Drawing.Point(539, 78);
            this.YesNo_Line2.Name = "YesNo_Line2";
            this.YesNo_Line2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.YesNo_Line2.Properties.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.YesNo_Line2.Size = new System.Drawing.Size(107, 20);
            this.YesNo_Line2.TabIndex = 12;
            // 
            // StartDate_Line2
            // 
            this.StartDate_Line2.EditValue = null;
            this.StartDate_Line2.Location = new System.Drawing.Point(318, 77);
            this.StartDate_Line2.Name = "StartDate_Line2";
            this.StartDate_Line2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDate_Line2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.StartDate_Line2.Size = new System.Drawing.Size(100, 20);
            this.StartDate_Line2.TabIndex = 10;
            // 
            // EndDate_Line2
            // 
            this.EndDate_Line2.EditValue = null;
            this.EndDate_Line2.Location = new System.Drawing.Point(424, 77);
            this.EndDate_Line2.Name = "EndDate_Line2";
            this.EndDate_Line2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDate_Line2.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.EndDate_Line2.Size = new System.Drawing.Size(100, 20);
            this.EndDate_Line2.TabIndex = 11;
            // 
            // DateRange_Line2
            // 
            this.DateRange_Line2.Location = new System.Drawing.Point(227, 78);
            this.DateRange_Line2.Name = "DateRange_Line2";
            this.DateRange_Line2.Properties.Caption = "Date Range";
            this.DateRange_Line2.Size = new System.Drawing.Size(88, 19);
            this.DateRange_Line2.TabIndex = 9;
            // 
            // LookupField_Line2
            // 
            this.LookupField_Line2.Location = new System.Drawing.Point(5, 77);
            this.LookupField_Line2.Name = "LookupField_Line2";
            this.LookupField_Line2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.LookupField_Line2.Size = new System.Drawing.Size(100, 20);
            this.LookupField_Line2.TabIndex = 7;
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(341, 32);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(50, 13);
            this.labelControl2.TabIndex = 25;
            this.labelControl2.Text = "Or/Is";
            // 
            // LookupValue2
            // 
            this.LookupValue2.Location = new System.Drawing.Point(111, 77);
            this.LookupValue2.Name = "LookupValue2";
            this.LookupValue2.Size = new System.Drawing.Size(100, 20);
            this.LookupValue2.TabIndex = 8;
            // 
            // YesNo_Line1
            // 
            this.YesNo_Line1.EditValue = "Yes";
            this.YesNo_Line1.Location = new System.Drawing.Point(539, 51);
            this.YesNo_Line1.Name = "YesNo_Line1";
            this.YesNo_Line1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.YesNo_Line1.Properties.Items.AddRange(new object[] {
            "Yes",
            "No"});
            this.YesNo_Line1.Size = new System.Drawing.Size(107, 20);
            this.YesNo_Line1.TabIndex = 5;
            // 
            // StartDate_Line1
            // 
            this.StartDate_Line1.EditValue = null;
            this.StartDate_Line1.Location = new System.Drawing.Point(318, 51);
            this.StartDate_Line1.Name = "StartDate_Line1";
            this.StartDate_Line1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.StartDate_Line1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.StartDate_Line1.Size = new System.Drawing.Size(100, 20);
            this.StartDate_Line1.TabIndex = 3;
            // 
            // EndDate_Line1
            // 
            this.EndDate_Line1.EditValue = null;
            this.EndDate_Line1.Location = new System.Drawing.Point(424, 51);
            this.EndDate_Line1.Name = "EndDate_Line1";
            this.EndDate_Line1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.EndDate_Line1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.EndDate_Line1.Size = new System.Drawing.Size(100, 20);
            this.EndDate_Line1.TabIndex = 4;
            // 
            // DateRange_Line1
            // 
            this.DateRange_Line1.Location = new System.Drawing.Point(227, 52);
            this.DateRange_Line1.Name = "DateRange_Line1";
            this.DateRange_Line1.Properties.Caption = "Date Range";
            this.DateRange_Line1.Size = new System.Drawing.Size(88, 19);
            this.DateRange_Line1.TabIndex = 2;
            // 
            // LookupField_Line1
            // 
            this.LookupField_Line1.Location = new System.Drawing.Point(5, 51);
            this.LookupField_Line1.Name = "LookupField_Line1";
            this.LookupField_Line1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.LookupField_Line1.Size = new System.Drawing.Size(100, 20);
            this.LookupField_Line1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 32);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(59, 13);
            this.labelControl1.TabIndex = 24;
            this.labelControl1.Text = "Lookup In Field";
            // 
            // LookupValue1
            // 
            this.LookupValue1.Location = new System.Drawing.Point(111, 51);
            this.LookupValue1.Name = "LookupValue1";
            this.LookupValue1.Size = new System.Drawing.Size(100, 20);
            this.LookupValue1.TabIndex = 1;
            // 
            // AndOr_Line1
            // 
            this.AndOr_Line1.EditValue = "Or";
            this.AndOr_Line1.Location = new System.Drawing.Point(652, 51);
            this.AndOr_Line1.Name = "AndOr_Line1";
            this.AndOr_Line1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.AndOr_Line1.Properties.Items.AddRange(new object[] {
            "Or",
            "And"});
            this.AndOr_Line1.Size = new System.Drawing.Size(59, 20);
            this.AndOr_Line1.TabIndex = 6;
            // 
            // btn_Lookup
            // 
            this.btn_Lookup.Location = new System.Drawing.Point(564, 181);
            this.btn_Lookup.Name = "btn_Lookup";
            this.btn_Lookup.Size = new System.Drawing.Size(78, 23);
            this.btn_Lookup.TabIndex = 25;
            this.btn_Lookup.Text = "Lookup";
            this.btn_Lookup.UseVisualStyleBackColor = true;
            this.btn_Lookup.Click += new System.EventHandler(this.btn_Lookup_Click);
            // 
            // grp_Progress
            // 
            this.grp_Progress.Controls.Add(this.toolStripProgressBar1);
            this.grp_Progress.Location = new System.Drawing.Point(204, 77);
            this.grp_Progress.Name = "grp_Progress";
            this.grp_Progress.Size = new System.Drawing.Size(297, 44);
            this.grp_Progress.TabIndex = 5;
            this.grp_Progress.TabStop = false;
            this.grp_Progress.Text = "Progress";
            this.grp_Progress.Visible = false;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Location = new System.Drawing.Point(6, 16);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Broken;
            this.toolStripProgressBar1.Size = new System.Drawing.Size(285, 18);
            this.toolStripProgressBar1.TabIndex = 0;
            // 
            // AdvancedLookupForm
            // 
            this.AcceptButton = this.btn_Lookup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(749, 214);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.btn_Lookup);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "AdvancedLookupForm";
            this.ShowInTaskbar = false;
            this.Text = "Advanced Lookup";
            this.Load += new System.EventHandler(this.LookupForm_Load);
            this.grp_Progress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.toolStripProgressBar1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line4.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line4.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue4.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line3.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line3.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line2.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.YesNo_Line1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.StartDate_Line1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line1.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EndDate_Line1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateRange_Line1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupField_Line1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LookupValue1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AndOr_Line1.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

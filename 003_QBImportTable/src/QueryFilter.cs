namespace QBImportTable
{
    /// <summary>
    /// Small fixed tool window for a date-range filter; OK copies the choice into static fields of
    /// ContactLink, and Cancel closes without touching them.
    /// </summary>
    public class QueryFilter : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.IContainer components = null;
        public DevExpress.XtraEditors.DateEdit dtm_End;
        public DevExpress.XtraEditors.LabelControl labelControl1;
        public DevExpress.XtraEditors.DateEdit dtm_Start;
        public DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Only its state when OK is pressed decides whether the two date editors are read at all.
        /// </summary>
        public DevExpress.XtraEditors.CheckEdit chk_DateFilter;
        public DevExpress.XtraEditors.SimpleButton btn_OK;
        public DevExpress.XtraEditors.SimpleButton btn_Cancel;

        public QueryFilter()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch runs only if other code
            // sets the public field.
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
        public void InitializeComponent()
        {
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            dtm_Start = new DevExpress.XtraEditors.DateEdit();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            dtm_End = new DevExpress.XtraEditors.DateEdit();
            chk_DateFilter = new DevExpress.XtraEditors.CheckEdit();
            btn_OK = new DevExpress.XtraEditors.SimpleButton();
            btn_Cancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)dtm_Start.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtm_Start.Properties.VistaTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtm_End.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dtm_End.Properties.VistaTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)chk_DateFilter.Properties).BeginInit();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new System.Drawing.Point(23, 37);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(50, 13);
            labelControl1.TabIndex = 19;
            labelControl1.Text = "Starting on";
            // 
            // dtm_Start
            // 
            dtm_Start.EditValue = null;
            dtm_Start.Location = new System.Drawing.Point(89, 34);
            dtm_Start.Name = "dtm_Start";
            dtm_Start.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtm_Start.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dtm_Start.Size = new System.Drawing.Size(100, 20);
            dtm_Start.TabIndex = 21;
            // 
            // labelControl2
            // 
            labelControl2.Location = new System.Drawing.Point(23, 60);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(44, 13);
            labelControl2.TabIndex = 20;
            labelControl2.Text = "Ending on";
            // 
            // dtm_End
            // 
            dtm_End.EditValue = null;
            dtm_End.Location = new System.Drawing.Point(89, 57);
            dtm_End.Name = "dtm_End";
            dtm_End.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            dtm_End.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            dtm_End.Size = new System.Drawing.Size(100, 20);
            dtm_End.TabIndex = 22;
            // 
            // chk_DateFilter
            // 
            chk_DateFilter.Location = new System.Drawing.Point(12, 12);
            chk_DateFilter.Name = "chk_DateFilter";
            chk_DateFilter.Properties.Caption = "Filter on Date";
            chk_DateFilter.Size = new System.Drawing.Size(75, 19);
            chk_DateFilter.TabIndex = 23;
            // 
            // btn_OK
            // 
            btn_OK.Location = new System.Drawing.Point(55, 99);
            btn_OK.Name = "btn_OK";
            btn_OK.Size = new System.Drawing.Size(75, 23);
            btn_OK.TabIndex = 26;
            btn_OK.Text = "OK";
            btn_OK.Click += btn_OK_Click;
            // 
            // btn_Cancel
            // 
            btn_Cancel.Location = new System.Drawing.Point(136, 99);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(75, 23);
            btn_Cancel.TabIndex = 27;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.Click += btn_Cancel_Click;
            // 
            // QueryFilter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(223, 130);
            Controls.Add(btn_Cancel);
            Controls.Add(btn_OK);
            Controls.Add(chk_DateFilter);
            Controls.Add(dtm_End);
            Controls.Add(labelControl1);
            Controls.Add(dtm_Start);
            Controls.Add(labelControl2);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            Name = "QueryFilter";
            ShowIcon = false;
            Text = "QueryFilter";
            ((System.ComponentModel.ISupportInitialize)dtm_Start.Properties.VistaTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtm_Start.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtm_End.Properties.VistaTimeProperties).EndInit();
            ((System.ComponentModel.ISupportInitialize)dtm_End.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)chk_DateFilter.Properties).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        public void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            // Closing here leaves FilterDate, DStart and DEnd exactly as they were before the form
            // opened.
            Close();
        }

        public void btn_OK_Click(object sender, System.EventArgs e)
        {
            // Only a checked box writes the date range; leaving it unchecked resets
            // FilterDate to false, so a range chosen earlier no longer applies.
            if (chk_DateFilter.Checked == true)
            {
                ContactLink.FilterDate = true;
                // DateTime is a value type, so ContactLink keeps a snapshot taken at this moment;
                // later edits in the editors don't reach it.
                ContactLink.DStart = dtm_Start.DateTime;
                ContactLink.DEnd = dtm_End.DateTime;
            }
            else
            {
                ContactLink.FilterDate = false;
            }
            // The writes above finish before Close, so the fields are already set by the time the
            // form closes.
            Close();
        }

        #endregion
    }
}

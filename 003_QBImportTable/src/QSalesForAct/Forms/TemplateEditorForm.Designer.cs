namespace QSalesForAct.Forms
{
    partial class TemplateEditorForm
    {
        /// <summary>
        /// Components disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The form's ribbon; its caption names the editor.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;

        /// <summary>
        /// The template document being edited.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl richEditControl;

        /// <summary>
        /// Folder the file commands open and save in.
        /// </summary>
        private string templateDirectory;

        // Backing values of FileName, Open and DataSource.
        private string fileName;
        private bool isOpen;
        private System.Data.DataTable dataSource;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the ribbon and the document editor and wires the form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.richEditControl = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            this.ribbonControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonControl.Name = "BECg4jb6Zl";
            this.ribbonControl.ApplicationCaption = "QSales";
            // 
            // richEditControl
            // 
            this.richEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl.Name = "jnkgc8xkxA";
            this.richEditControl.TabIndex = 0;
            // 
            // TemplateEditorForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.richEditControl);
            this.Controls.Add(this.ribbonControl);
            this.Name = "TemplateEditorForm";
            this.Text = "Template Editor";
            this.Load += this.TemplateEditorForm_Load;
            this.FormClosing += this.TemplateEditorForm_FormClosing;
            this.ResumeLayout(false);
        }

        #endregion
    }
}

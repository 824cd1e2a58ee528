namespace QSalesForAct.Forms
{
    partial class TemplateEditorForm
    {
        /// <summary>
        /// Components disposed with the form.
        /// </summary>
        private System.ComponentModel.IContainer DXwgsK85T9;

        /// <summary>
        /// The form's ribbon; its caption names the editor.
        /// </summary>
        private DevExpress.XtraBars.Ribbon.RibbonControl BECg4jb6Zl;

        /// <summary>
        /// The template document being edited.
        /// </summary>
        private DevExpress.XtraRichEdit.RichEditControl jnkgc8xkxA;

        /// <summary>
        /// Folder the file commands open and save in.
        /// </summary>
        private string exvgKmIF9j;

        // Backing values of FileName, Open and DataSource.
        private string yNZgj2PCfv;
        private bool U2wgTVsTcp;
        private System.Data.DataTable NsQg0x9Ok1;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates the ribbon and the document editor and wires the form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.DXwgsK85T9 = new System.ComponentModel.Container();
            this.BECg4jb6Zl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.jnkgc8xkxA = new DevExpress.XtraRichEdit.RichEditControl();
            this.SuspendLayout();
            // 
            // BECg4jb6Zl
            // 
            this.BECg4jb6Zl.Dock = System.Windows.Forms.DockStyle.Top;
            this.BECg4jb6Zl.Name = "BECg4jb6Zl";
            this.BECg4jb6Zl.ApplicationCaption = "QSales";
            // 
            // jnkgc8xkxA
            // 
            this.jnkgc8xkxA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.jnkgc8xkxA.Name = "jnkgc8xkxA";
            this.jnkgc8xkxA.TabIndex = 0;
            // 
            // TemplateEditorForm
            // 
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.jnkgc8xkxA);
            this.Controls.Add(this.BECg4jb6Zl);
            this.Name = "TemplateEditorForm";
            this.Text = "Template Editor";
            this.Load += this.TemplateEditorForm_Load;
            this.FormClosing += this.TemplateEditorForm_FormClosing;
            this.ResumeLayout(false);
        }

        #endregion
    }
}

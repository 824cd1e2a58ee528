using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraPrinting;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace QSalesForAct.Forms
{
    public partial class TemplateEditorForm : RibbonForm
    {
        #region  Constructors 
        /// <param name="defaultDir"></param>
        public TemplateEditorForm(string defaultDir)
        {
            InitializeComponent();

            exvgKmIF9j = defaultDir;

            // The existing command factory is fetched before the replacement and passed into it,
            // so the custom factory can fall back to it. This call needs exvgKmIF9j to be assigned
            // first and the controls to be created first.
            jnkgc8xkxA.ReplaceService<DevExpress.XtraRichEdit.Services.IRichEditCommandFactoryService>(
                new CustomRichEditCommandFactoryService(
                    jnkgc8xkxA,
                    jnkgc8xkxA.GetService<DevExpress.XtraRichEdit.Services.IRichEditCommandFactoryService>(),
                    exvgKmIF9j));
        }
        #endregion  Constructors

        #region  Properties 
        public System.Data.DataTable DataSource { get => NsQg0x9Ok1; set => NsQg0x9Ok1 = value; }

        public string FileName { get => yNZgj2PCfv; set => yNZgj2PCfv = value; }

        public bool Open { get => U2wgTVsTcp; internal set => U2wgTVsTcp = value; }
        #endregion  Properties

        /// <param name="path"></param>
        /// <param name="format"></param>
        public void LoadDocument(string path, DevExpress.XtraRichEdit.DocumentFormat format) => jnkgc8xkxA.LoadDocument(path, format);



        #region Handling Events
        void TemplateEditorForm_FormClosing(object a, FormClosingEventArgs b)
        {
            // FileName is read before the prompt, so it is updated even when the close is
            // cancelled.
            this.FileName = this.jnkgc8xkxA.Options.DocumentSaveOptions.CurrentFileName;

            if (jnkgc8xkxA.Modified)
            {
                // Any answer other than Yes keeps the form open. The prompt appears only when
                // jnkgc8xkxA reports modifications.
                if (DialogResult.Yes != XtraMessageBox.Show("The template has unsaved changes. Close anyway?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    b.Cancel = true;
            }
        }

        void TemplateEditorForm_Load(object a, EventArgs b)
        {
            // DataSource is handed over only once, at Load. Set it before the form is shown;
            // assigning it later does not reach the editor.
            this.jnkgc8xkxA.Options.MailMerge.DataSource = DataSource;

            // Open has an internal setter, so only this assembly can ask for the open dialog at
            // startup.
            if (this.Open)
                new CustomOpenDocumentCommand(this.jnkgc8xkxA, exvgKmIF9j).Execute();

            // The suffix is appended on every Load, with no check for an existing one.
            this.BECg4jb6Zl.ApplicationCaption = this.BECg4jb6Zl.ApplicationCaption + " - Template Editor";
        }
        #endregion

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (DXwgsK85T9 != null))
            {
                DXwgsK85T9.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnFormEvent(object a, EventArgs b)
        {
        }

        private void OnFormEventAlternate(object a, EventArgs b)
        {
        }

        private void OnBarItemClick(object a, ItemClickEventArgs b)
        {
        }

        private void OnBarItemClickAlternate(object a, ItemClickEventArgs b)
        {
        }
    }
}

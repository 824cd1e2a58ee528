/*
 * A ribbon form hosts a rich-edit control for editing templates that take their mail-merge fields
 * from a DataTable. The constructor installs a custom command factory that knows the template
 * directory. Loading binds DataSource to mail merge and, when Open is set, runs the custom open
 * command. Closing stores the current file name in FileName and asks for confirmation if there are
 * unsaved edits. Callers must set DataSource and Open before the form loads, because both are read
 * only then.
 */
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
            // This must run first, because richEditControl and ribbonControl are created here.
            InitializeComponent();

            // The directory is also used in the Load handler, where it is given to the open
            // command.
            templateDirectory = defaultDir;

            // The existing command factory is fetched before the replacement and passed into it,
            // so the custom factory can fall back to it. This call needs templateDirectory to be assigned
            // first and the controls to be created first.
            richEditControl.ReplaceService<DevExpress.XtraRichEdit.Services.IRichEditCommandFactoryService>(
                new CustomRichEditCommandFactoryService(
                    richEditControl,
                    richEditControl.GetService<DevExpress.XtraRichEdit.Services.IRichEditCommandFactoryService>(),
                    templateDirectory));
        }
        #endregion  Constructors

        #region  Properties 
        /// <summary>
        /// This value is copied into the mail-merge options only during Load, so assigning it after
        /// the form is shown has no effect on the editor.
        /// </summary>
        public System.Data.DataTable DataSource { get => dataSource; set => dataSource = value; }

        public string FileName { get => fileName; set => fileName = value; }

        /// <summary>
        /// Only callers in the same assembly can set this flag, which makes Load show the open
        /// command when the form first appears.
        /// </summary>
        public bool Open { get => isOpen; internal set => isOpen = value; }
        #endregion  Properties

        /// <param name="path"></param>
        /// <param name="format"></param>
        public void LoadDocument(string path, DevExpress.XtraRichEdit.DocumentFormat format) => richEditControl.LoadDocument(path, format);



        #region Handling Events
        void TemplateEditorForm_FormClosing(object a, FormClosingEventArgs b)
        {
            // The file name is recorded before the prompt, so FileName is updated even when the
            // close is cancelled.
            this.FileName = this.richEditControl.Options.DocumentSaveOptions.CurrentFileName;

            if (richEditControl.Modified)
            {
                // Any answer other than Yes keeps the form open. The prompt appears only when
                // richEditControl reports modifications.
                if (DialogResult.Yes != XtraMessageBox.Show("The template has unsaved changes. Close anyway?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    b.Cancel = true;
            }
        }

        void TemplateEditorForm_Load(object a, EventArgs b)
        {
            this.richEditControl.Options.MailMerge.DataSource = DataSource;

            if (this.Open)
                new CustomOpenDocumentCommand(this.richEditControl, templateDirectory).Execute();

            // The suffix is appended to whatever caption the designer set.
            this.ribbonControl.ApplicationCaption = this.ribbonControl.ApplicationCaption + " - Template Editor";
        }
        #endregion

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container may be null if the designer added no components.
            if (disposing && (components != null))
            {
                components.Dispose();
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

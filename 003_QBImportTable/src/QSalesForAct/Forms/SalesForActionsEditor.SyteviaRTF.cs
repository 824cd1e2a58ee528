/*
 * Replaces the rich edit control's save-as, save and open commands so that each works with Word
 * .doc files through a standard Windows file dialog. Each dialog's starting folder comes from an
 * entry of lic1Class.lic1Identification. The open command stores the chosen path as the control's
 * current file name. The save command reads that name later to decide whether it can write
 * straight back to the file or must ask for a path.
 */
using System;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

using QLic12;

namespace QSalesForAct.Forms
{
    public partial class CustomSaveAsDocumentAsCommand : SaveDocumentAsCommand
    {
        public CustomSaveAsDocumentAsCommand(IRichEditControl control)
            : base(control)
        {
        }

        /// <summary>
        /// Writes the document in Doc format to the path picked in the dialog; cancelling leaves
        /// the document unsaved and untouched.
        /// </summary>
        protected override void ExecuteCore()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Word documents (*.doc)|*.doc";
            dlg.FileName = "MailTemplate";
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = true;
            dlg.OverwritePrompt = true;
            dlg.DereferenceLinks = true;
            dlg.ValidateNames = true;
            dlg.AddExtension = true;
            // Unlike the other two commands, which use entry 253, this dialog starts in the folder
            // held by entry 262.
            dlg.InitialDirectory = lic1Class.lic1Identification[262];

            // Show save file dialog box
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ((RichEditControl)Control).SaveDocument(dlg.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
            }
        }
    }

    public partial class CustomSaveDocumentCommand : SaveDocumentCommand
    {
        public CustomSaveDocumentCommand(IRichEditControl control)
            : base(control)
        {
        }

        /// <summary>
        /// Saves without a dialog only when the control has a current file name that still exists
        /// on disk; a new document, or one whose file was deleted, falls through to the dialog.
        /// </summary>
        protected override void ExecuteCore()
        {
            var control = (RichEditControl)Control;
            var fileName = control.Options.DocumentSaveOptions.CurrentFileName;
            if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                control.SaveDocument(fileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                // Clearing Modified marks the document as saved, so the control no longer reports
                // unsaved changes.
                control.Modified = false;
            }
            else
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = "Word documents (*.doc)|*.doc";
                dlg.FileName = "MailTemplate";
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;
                dlg.OverwritePrompt = true;
                dlg.DereferenceLinks = true;
                dlg.ValidateNames = true;
                dlg.AddExtension = true;
                dlg.InitialDirectory = lic1Class.lic1Identification[253];

                // Show save file dialog box
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    ((RichEditControl)Control).SaveDocument(dlg.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                    control.Modified = false;
                }
            }
        }
    }

    public partial class CustomOpenDocumentCommand : LoadDocumentCommand
    {
        public CustomOpenDocumentCommand(IRichEditControl control)
            : base(control)
        {
        }

        /// <summary>
        /// Opens the chosen file as a template and records its path, so a later
        /// CustomSaveDocumentCommand writes back to that same file.
        /// </summary>
        protected override void ExecuteCore()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Word documents (*.doc)|*.doc";
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = true;
            dlg.DereferenceLinks = true;
            dlg.ValidateNames = true;
            dlg.AddExtension = true;
            dlg.InitialDirectory = lic1Class.lic1Identification[253];

            // Show open file dialog box
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            ((RichEditControl)Control).LoadDocumentTemplate(dlg.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);

            RichEditControl control = (RichEditControl)Control;
            control.Options.DocumentSaveOptions.CurrentFileName = dlg.FileName;
            control.Modified = false;
            // Shows field codes instead of their results, so the template's fields can be seen and
            // edited.
            new ShowAllFieldCodesCommand(Control).Execute();
        }
    }
}

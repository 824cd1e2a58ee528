/*
 * Replaces the rich editor's save and save-as commands so documents are always written in Word
 * 97-2003 .doc format. Save-as always asks for a path through a file dialog that opens in the
 * application's startup folder. Plain save writes straight to the current file when one exists on
 * disk and clears the modified flag; otherwise it falls back to the same dialog.
 */
using DevExpress.XtraRichEdit.Commands;
using QSalesForAct.Controls;
using QSalesForAct.Util;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace QSalesForAct.Forms
{
    public class CustomSaveAsDocumentAsCommand : SaveDocumentAsCommand
    {
        /// <summary>
        /// Does nothing when the user cancels. Unlike plain save, it leaves the control's Modified
        /// flag as it was.
        /// </summary>
        protected override void ExecuteCore()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Word 97-2003 Document (*.doc)|*.doc";
            dialog.FileName = "Document";
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = true;
            dialog.DereferenceLinks = true;
            dialog.ValidateNames = true;
            dialog.AddExtension = true;
            dialog.InitialDirectory = Application.StartupPath;

            // The loop body runs at most once because of the break, so it acts as an if on the
            // dialog result.
            while (dialog.ShowDialog() == DialogResult.OK)
            {
                ((DevExpress.XtraRichEdit.RichEditControl)base.Control).SaveDocument(dialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                break;
            }
        }
    }

    public class CustomSaveDocumentCommand : SaveDocumentCommand
    {
        protected override void ExecuteCore()
        {
            DevExpress.XtraRichEdit.RichEditControl control = (DevExpress.XtraRichEdit.RichEditControl)base.Control;
            string fileName;
            // Both checks must pass: a remembered name whose file has since been deleted still
            // routes to the dialog.
            if (!string.IsNullOrEmpty(fileName = control.Options.DocumentSaveOptions.CurrentFileName) && File.Exists(fileName))
            {
                control.SaveDocument(fileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                // Clearing Modified marks the editor as saved, so the change indicator is reset
                // only after a successful write.
                control.Modified = false;
            }
            else
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Word 97-2003 Document (*.doc)|*.doc";
                dialog.FileName = "Document";
                dialog.CheckFileExists = false;
                dialog.CheckPathExists = true;
                dialog.OverwritePrompt = true;
                dialog.DereferenceLinks = true;
                dialog.ValidateNames = true;
                dialog.AddExtension = true;
                dialog.InitialDirectory = Application.StartupPath;
                // Runs once, like an if; on cancel nothing is saved and Modified stays set.
                while (dialog.ShowDialog() == DialogResult.OK)
                {
                    ((DevExpress.XtraRichEdit.RichEditControl)base.Control).SaveDocument(dialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
                    control.Modified = false;
                    break;
                }
            }
        }

    }
}

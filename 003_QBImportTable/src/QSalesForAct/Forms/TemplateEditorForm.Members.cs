using System;
using System.Collections.Generic;
using DevExpress.XtraRichEdit;

namespace QSalesForAct.Forms
{
    /// <summary>
    /// How a document made from the template is sent.
    /// </summary>
    public enum EmailDeliveryMethod
    {
        Standard
    }

    /// <summary>
    /// The editor as the settings form opens it: without a folder (the templates folder), with a
    /// delivery method, loading the template to edit.
    /// </summary>
    public partial class TemplateEditorForm
    {
        public TemplateEditorForm()
            : this(new QBImportTable.Classes.MergeHelper().TemplateDirectoryPath)
        {
        }

        public EmailDeliveryMethod DeliveryMethod { get; set; }

        public void LoadTemplate(string path, DevExpress.XtraRichEdit.DocumentFormat format)
        {
            LoadDocument(path, format);
            FileName = path;
        }
    }

    // The file commands as the command factory creates them, with the editor's folder.
    public partial class CustomSaveAsDocumentAsCommand
    {
        public CustomSaveAsDocumentAsCommand(IRichEditControl control, string baseDirectory)
            : this(control)
        {
        }
    }

    public partial class CustomSaveDocumentCommand
    {
        public CustomSaveDocumentCommand(IRichEditControl control, string baseDirectory)
            : this(control)
        {
        }
    }

    public partial class CustomOpenDocumentCommand
    {
        public CustomOpenDocumentCommand(IRichEditControl control, string baseDirectory)
            : this(control)
        {
        }
    }
}

namespace QLic12
{
    /// <summary>
    /// The folders the template file dialogs start in, by entry: the mail merge templates folder.
    /// </summary>
    internal static class lic1Class
    {
        internal static readonly Dictionary<int, string> lic1Identification = new Dictionary<int, string>
        {
            { 253, System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "qbimports") },
            { 262, System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "qbimports") },
        };
    }
}

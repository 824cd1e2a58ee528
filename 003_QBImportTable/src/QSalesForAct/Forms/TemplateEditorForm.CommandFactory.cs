/*
 * Intercepts command creation for a rich edit control so that Save As, Open and Save build custom
 * commands carrying a base directory, while every other command id is delegated to a wrapped
 * factory service. The partial form declaration here adds no members.
 */
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;

namespace QSalesForAct.Forms
{
    public partial class TemplateEditorForm : RibbonForm
    {
    }

    public class CustomRichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        /// <summary>
        /// Fallback factory, kept so commands not intercepted still come from the original service.
        /// </summary>
        private readonly IRichEditCommandFactoryService service;
        private readonly RichEditControl control;
        /// <summary>
        /// Handed to each custom file command; unlike the other two arguments, it is not checked
        /// for null.
        /// </summary>
        private readonly string baseDirectory;

        public CustomRichEditCommandFactoryService(RichEditControl control, IRichEditCommandFactoryService service, string BaseDirectory)
        {
            Guard.ArgumentNotNull(control, nameof(control));
            Guard.ArgumentNotNull(service, nameof(service));
            this.control = control;
            this.service = service;
            this.baseDirectory = BaseDirectory;
        }

        public DevExpress.XtraRichEdit.Commands.RichEditCommand CreateCommand(RichEditCommandId id)
        {
            if (id == DevExpress.XtraRichEdit.Commands.RichEditCommandId.FileSaveAs)
            {
                return new CustomSaveAsDocumentAsCommand(this.control, this.baseDirectory);
            }
            if (id == DevExpress.XtraRichEdit.Commands.RichEditCommandId.FileOpen)
            {
                return new CustomOpenDocumentCommand(this.control, this.baseDirectory);
            }
            if (id == DevExpress.XtraRichEdit.Commands.RichEditCommandId.FileSave)
            {
                return new CustomSaveDocumentCommand(this.control, this.baseDirectory);
            }
            // Any other id, including ones added later, gets the wrapped service's default
            // command.
            return this.service.CreateCommand(id);
        }
    }
}

using DevExpress.XtraBars.Ribbon;

namespace QBImportTable.Forms
{
    public partial class ReportWizardForm : RibbonForm
    {

    }
}

using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace QBImportTable.Forms
{
    public partial class PrimaryContactForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
    }
}

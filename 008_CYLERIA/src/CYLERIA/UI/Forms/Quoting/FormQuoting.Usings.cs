using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Act.Framework;
using DevExpress.XtraGrid.Views;
using Act.Shared.Collections;
using DevExpress.XtraEditors.Repository;

namespace CYLERIA.UI.Forms.Quoting
{
    public partial class FormQuoting : XtraForm
    {
    }
}

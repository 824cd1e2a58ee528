using Import2;

namespace QBImportTable
{
    public partial class EditCustomerForm
    {
        // Labels the Designer part creates that no file declared.
        private DevExpress.XtraEditors.LabelControl AccountNumberLabel;
        private DevExpress.XtraEditors.LabelControl NotesMemoLabel;
        private DevExpress.XtraEditors.LabelControl PostalCodeLabel;
    }
}

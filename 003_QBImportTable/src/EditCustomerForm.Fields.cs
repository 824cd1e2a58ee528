using Import2;

namespace QBImportTable
{
    public partial class EditCustomerForm
    {
        /// <summary>
        /// The name the save worker uses for the form's sync API client.
        /// </summary>
        private SyncApiClient iORSS3AWGl { get { return this.apiClient; } }

        // Labels the Designer part creates that no file declared.
        private DevExpress.XtraEditors.LabelControl AccountNumberLabel;
        private DevExpress.XtraEditors.LabelControl NotesMemoLabel;
        private DevExpress.XtraEditors.LabelControl PostalCodeLabel;
    }
}

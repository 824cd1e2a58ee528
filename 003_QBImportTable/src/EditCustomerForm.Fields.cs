using Import2;

namespace QBImportTable
{
    public partial class EditCustomerForm
    {
        /// <summary>
        /// The name the save worker uses for the form's sync API client.
        /// </summary>
        private SyncApiClient iORSS3AWGl { get { return this.apiClient; } }
    }
}

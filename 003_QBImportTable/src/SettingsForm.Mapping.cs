namespace QBImportTable
{
    public partial class SettingsForm
    {
        /// <summary>
        /// Set by the installer's mapping step, which opens this dialog "on its mapping view". The
        /// dialog has one view (the sync API address and the users' permissions), so nothing reads
        /// it.
        /// </summary>
        public bool ShowMapping { get; set; }
    }
}

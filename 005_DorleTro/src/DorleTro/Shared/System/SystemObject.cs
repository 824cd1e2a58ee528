namespace DorleTro.Shared.System
{
    /// <summary>
    /// Represents system-level data for the API.
    /// </summary>
    public class SystemObject
    {
        /// <summary>
        /// The version is held as an opaque string and is never parsed or compared in this class.
        /// </summary>
        private string apiVersion;

        // <summary>
        // Get the API version.
        // </summary>
        public string ApiVersion
        {
            get => apiVersion;
            set => apiVersion = value;
        }

        public SystemObject()
        {
        }
    }
}

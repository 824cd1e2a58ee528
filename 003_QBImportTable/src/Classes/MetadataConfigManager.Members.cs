using DorleTro.Shared.Metadata;

namespace QBImportTable.Classes
{
    public partial class MetadataConfigManager
    {
        /// <summary>
        /// The saved metadata preferences, read as QBTab asks for them (without an instance).
        /// </summary>
        public static MetadataConfigItem GetConfig()
        {
            return new MetadataConfigManager().LoadConfig();
        }
    }
}

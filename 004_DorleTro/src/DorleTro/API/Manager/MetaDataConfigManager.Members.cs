using DorleTro.Shared.Metadata;

namespace DorleTro.API.Manager
{
    public partial class MetaDataConfigManager
    {
        /// <summary>
        /// The plug-in's names for LoadConfig: the stored metadata, or null when none is saved.
        /// </summary>
        public MetadataConfigItem Read()
        {
            return LoadConfig();
        }

        public MetadataConfigItem GetConfigItem()
        {
            return LoadConfig();
        }
    }
}

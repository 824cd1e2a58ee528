using Act.Framework;

namespace QBImportTable.Classes
{
    public partial class ConfigManager
    {
        /// <summary>
        /// The settings of the database the given framework is logged on to (the forms that hold
        /// their own framework pass it in).
        /// </summary>
        public ConfigManager(ActFramework actFramework)
        {
            _actFramework = actFramework;
        }

        public ConfigItem GetConfigItem()
        {
            return LoadConfig();
        }
    }
}

/*
 * Stores a ConfigItem as JSON text in the host framework's user preferences database under one
 * fixed key. LoadConfig reads that text back, and SaveConfig writes it.
 */
using Act.Framework;
using Act.Framework.Preferences;
using Act.UI;
using Newtonsoft.Json;

namespace QBImportTable.Classes
{
    public partial class ConfigManager
    {
        private readonly ActFramework _actFramework;
        
        /// <summary>
        /// LoadConfig and SaveConfig share this key, so renaming it leaves previously saved
        /// settings unreachable.
        /// </summary>
        private static string _pref { get => "QB_Bulk_Import_Case_Preferences"; }
        
        public ConfigManager()
        {
            // The framework is taken once from the application instance and reused for every load
            // and save.
            _actFramework = ActApplication.Instance.ActFramework;
        }
        
        public ConfigItem LoadConfig()
        {
            ConfigItem config = null;
            
            var prefValue = _actFramework.Preferences.UserPreferencesDB.GetDBPreference(_pref);
            var jsonText = prefValue?.ToString();
            // This is true when nothing usable was stored, meaning a null preference or an empty
            // string, and it selects the default branch below.
            bool success = string.IsNullOrEmpty(jsonText);
            if(!success)
            {
                config = JsonConvert.DeserializeObject<ConfigItem>(jsonText);
            }
            else
            {
                // When nothing has been saved yet, the caller gets a fresh ConfigItem rather than
                // null.
                config = new ConfigItem();
            }
            
            return config;
        }
        
        public void SaveConfig(ConfigItem config)
        {
            var strJson = JsonConvert.SerializeObject(config);
            // This writes under the same key that LoadConfig reads, so the next load returns this
            // object's serialized state.
            _actFramework.Preferences.UserPreferencesDB.SetUpdateGlobalPreferences(_pref, strJson);
        }
    }
}

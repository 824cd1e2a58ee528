/*
 * Keeps a MetadataConfigItem as UTF-8 JSON in a fixed file under the user's application data
 * folder. The constructor resolves the file path and creates the folder when it is absent, so
 * LoadConfig and SaveConfig can use the path directly. LoadConfig falls back to a default item
 * when the file is missing or empty.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using DorleTro.Shared.Metadata;

namespace QBImportTable.Classes
{
    public partial class MetadataConfigManager
    {
        /// <summary>
        /// This full path is set once in the constructor and shared by both load and save.
        /// </summary>
        private string configFilePath;
        private string configFileName = "MetadataPreferences.json";
        
        public MetadataConfigManager()
        {
            // Store config in the user's application data folder
            string actDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string configDirectory = Path.Combine(actDataPath, "QuickbooksToMyAct");
            
            // Ensure directory exists
            if (!Directory.Exists(configDirectory))
            {
                // Creating the folder up front keeps SaveConfig's WriteAllText from failing on a
                // missing directory.
                Directory.CreateDirectory(configDirectory);
            }
            
            configFilePath = Path.Combine(configDirectory, configFileName);
        }
        
        public MetadataConfigItem LoadConfig()
        {
            // This default is returned both when the file is missing and when it is empty.
            MetadataConfigItem metadataConfig = new MetadataConfigItem();
            
            if (!File.Exists(configFilePath))
            {
                return metadataConfig;
            }
            
            string json = File.ReadAllText(configFilePath, System.Text.Encoding.UTF8);
            if (!string.IsNullOrEmpty(json))
            {
                // A file holding only the JSON literal null yields null here instead of the
                // default.
                metadataConfig = JsonConvert.DeserializeObject<MetadataConfigItem>(json);
            }
            
            return metadataConfig;
        }
        
        public void SaveConfig(MetadataConfigItem config)
        {
            string json = JsonConvert.SerializeObject(config);
            // Each save replaces the whole file, so only the latest object is kept.
            File.WriteAllText(configFilePath, json, System.Text.Encoding.UTF8);
        }
    }
}

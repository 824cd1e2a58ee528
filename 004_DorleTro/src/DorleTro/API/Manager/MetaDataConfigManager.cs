/*
 * Reads and writes a MetadataConfigItem as JSON in cfg.json inside the workgroup's supplemental
 * documents folder. The constructor resolves that path through the framework, and LoadConfig and
 * SaveConfig then use it. LoadConfig returns null when the file is absent, and SaveConfig rewrites
 * the file from freshly serialized JSON.
 */
using System;
using System.IO;
using DorleTro.Shared.Metadata;
using Newtonsoft.Json;
using Act.Framework.SupplementalFiles;

namespace DorleTro.API.Manager
{
    public partial class MetaDataConfigManager
    {
        /// <summary>
        /// Static, so all instances share it and each constructor overwrites it; sConfigPath keeps
        /// each instance's own combined path.
        /// </summary>
        static string supplementalPath = "";
        public string sConfigPath = "";

        static string DefaultCfgFilename => "cfg.json";

        #region Constructor
        public MetaDataConfigManager(Act.Framework.ActFramework actFwk)
        {

            // then we load the teamwork settings having to do with the JSON objects.
            supplementalPath = actFwk.SupplementalFileManager.Workgroup.GetTypePath(SupplementalType.Documents, true);

            sConfigPath = Path.Combine(supplementalPath, DefaultCfgFilename);
        }

        #endregion

        #region Public
        public MetadataConfigItem LoadConfig()
        {
            FileStream fs = null;
            MetadataConfigItem configJsonObj = null;

            try
            {
                if (File.Exists(sConfigPath))
                {
                    string fileContent = "";
                    using (StreamReader sr = new StreamReader(sConfigPath, System.Text.Encoding.UTF8))
                    {
                        String line;

                        // Lines are joined without their line breaks, which leaves the JSON token
                        // structure intact.
                        while ((line = sr.ReadLine()) != null)
                        {
                            fileContent += line;
                        }
                    }

                    configJsonObj = JsonConvert.DeserializeObject<MetadataConfigItem>(fileContent);
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exception)
            {
                // Read or parse failures are rethrown with a prefixed message, and the original
                // exception is kept as the inner exception.
                throw new Exception("Exception preparing cfg object " + exception.Message, exception);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return configJsonObj;
        }

        public bool SaveConfig(MetadataConfigItem config)
        {
            try
            {
                string jsonString = JsonConvert.SerializeObject(config);

                // The old file is removed first, so the result holds only the new JSON.
                if (File.Exists(sConfigPath))
                {
                    File.Delete(sConfigPath);
                }

                using (TextWriter tw = File.CreateText(sConfigPath))
                {
                    tw.Write(jsonString);
                }

                // Failures throw instead of returning false, so callers see true or an exception.
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in MetaDataConfigManager.SaveConfig: " + ex.Message, ex);
            }
        }
        #endregion
    }
}

using System;
using System.IO;
using System.Text;
using Cryptography.Hashing;
using Newtonsoft.Json;
namespace CYLERIA.Utils.Quoting
{
    /// <summary>
    /// Manager class for Quoting4Act configuration settings using JSON format
    /// </summary>
    public class QuotingConfigManager
    {
        /// <summary>
        /// The path where the configuration file is saved.
        /// </summary>
        private string configFilePath = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="QuotingConfigManager"/> class.
        /// </summary>
        public QuotingConfigManager()
        {
            #region Constructor

            string fileLocation = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The folder part is appended by plain string concatenation, so it must carry its own
            // leading separator; CreateDirectory below treats this whole value as a directory.
            configFilePath = fileLocation + (string)CryptoHelper.DecryptString(0);

            // Create directory if it doesn't exist
            if (!Directory.Exists(configFilePath))
            {
                // CreateDirectory also creates any missing parent folders, so a nested relative
                // part works on first run.
                Directory.CreateDirectory(configFilePath);
            }

            // Combine path with filename
            configFilePath = Path.Combine(configFilePath + (string)CryptoHelper.DecryptString(42));

            #endregion
        }

        #region Load from JSON

        /// <summary>
        /// Retrieve the User Settings QuotingSettingsObject from the JSON file.
        /// </summary>
        /// <returns>QuotingSettingsObject with settings or null if not found.</returns>
        public QuotingSettingsObject LoadConfig()
        {
            // Any failure here, including malformed JSON, reaches the caller; only a missing file
            // yields null.
            try
            {
                #region If Exists Load, Otherwise Return Nothing

                if (File.Exists(configFilePath))
                {
                    #region Read JSON from File

                    string jsonString = "";
                    
                    // Reading line by line drops the line breaks; JSON tolerates that, but any
                    // line break inside a string value would be lost.
                    using (StreamReader sr = new StreamReader(configFilePath, Encoding.UTF8))
                    {
                        String line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            jsonString += line;
                        }
                    }

                    #endregion

                    #region Deserialize JSON

                    // Properties absent from the file keep the values set by the parameterless
                    // constructor, so older files still load with default lists and font objects.
                    return JsonConvert.DeserializeObject<QuotingSettingsObject>(jsonString);

                    #endregion
                }
                else
                    return null;

                #endregion
            }
            catch (Exception ex)
            {
                #region Rethrow

                // Rethrowing this way restarts the stack trace at this line.
                throw ex;

                #endregion
            }
        }

        #endregion        

        #region Save to JSON

        /// <summary>
        /// Save the settings to the JSON file
        /// </summary>
        /// <param name="config">QuotingSettingsObject with the settings.</param>
        /// <returns>bool</returns>
        public bool SaveConfig(QuotingSettingsObject config)
        {
            // The old file is deleted before the new one is written, so a failure while writing
            // can leave no settings file at all, and the next load returns null.
            try
            {
                #region Convert to JSON and Save to File

                // Serialize to JSON
                string jsonString = JsonConvert.SerializeObject(config);

                // Delete existing file if it exists
                if (File.Exists(configFilePath))
                    File.Delete(configFilePath);

                // Write JSON to file
                using (TextWriter writer = File.CreateText(configFilePath))
                {
                    writer.Write(jsonString);
                }

                // Failures throw rather than return false, so this method only ever returns true.
                return true;

                #endregion
            }
            catch (Exception ex)
            {
                #region Wrap and rethrow

                // The original exception is kept as InnerException; its message is also appended
                // to the prefix text.
                throw new Exception((string)CryptoHelper.DecryptString(88) + ex.Message, ex);

                #endregion
            }
        }

        #endregion
    }
}

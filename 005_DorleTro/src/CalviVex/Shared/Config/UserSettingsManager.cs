/*
 * Stores per-user email and delivery settings as JSON in a file under the user's application data
 * folder. Constructing UserSettingsManager resolves and creates that folder and fixes the file
 * path, which LoadConfig and SaveConfig then use. LoadConfig returns null when the file is absent
 * and otherwise deserializes it with Newtonsoft.Json. SaveConfig serializes the item, deletes any
 * existing file and writes a new one. Both methods rethrow failures as a new Exception with a
 * prefixed message and the original as the inner exception.
 */
using System;
using System.IO;
using System.Text;

namespace CalviVex.Shared.Config
{
    public class UserConfigItem
    {
        public EmailPreferences EmailPreferences { get; set; }
        public DeliverySettings DeliverySettings { get; set;  }
    
        /// <summary>
        /// Both sections are created here, so a new item never holds a null section.
        /// </summary>
        public UserConfigItem()
        {
            this.EmailPreferences = new EmailPreferences();
            this.DeliverySettings = new DeliverySettings();
        }
    }

    public class DeliverySettings
    {
        public string DefaultText { get; set; }

        public DeliverySettings()
        {
            // Starts empty rather than null, so callers can use the text without a null check.
            this.DefaultText = "";
        }
    }
    
    public class EmailPreferences
    {
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string SMTPServer { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public Decimal SMTPPort { get; set; }
        public bool SMTPSSL { get; set; }
        public bool SMTPTLS { get; set; }
        public CalviVex.Mail.EmailType EmailType { get; set; }

        public EmailPreferences()
        {
        }
    }

    public class UserSettingsManager
    {

        /// <summary>
        /// Static, so every new instance assigns the same folder path again.
        /// </summary>
        private static string ConfigPath = "";

        public string sConfigPath = "";
        private static string FileName { get { return "config.json"; } }

        public UserSettingsManager()
        {
            ConfigPath = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "QSales");

            // Creating the folder here lets SaveConfig write the file without checking for the
            // folder first.
            if (!Directory.Exists(ConfigPath))
            {
                Directory.CreateDirectory(ConfigPath);
            }

            this.sConfigPath = Path.Combine(ConfigPath, FileName);

        }

        public UserConfigItem LoadConfig()
        {

            FileStream readStream = null;

            UserConfigItem obj_userConfig = null;

            try
            {
                // A missing file gives null rather than a default item, so callers must handle
                // null.
                if (!File.Exists(this.sConfigPath))
                    return null;

                string sFile = "";
                using (var reader = new StreamReader(this.sConfigPath, Encoding.UTF8))
                {
                    string readString = null;
                    // ReadLine drops line breaks and the lines are joined with no separator, which
                    // leaves a JSON document unchanged because line breaks in JSON only separate
                    // tokens.
                    while ((readString = reader.ReadLine()) != null)
                    {
                        sFile += readString;
                    }
                }

                obj_userConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<UserConfigItem>(sFile);
            }
            catch(Exception ex)
            {
                throw new Exception("LoadPreferences Error: " + ex.Message, ex);
            }
            finally
            {
                if (readStream != null)
                {
                    readStream.Close();
                }
            }

            return obj_userConfig;
        }

        public bool SaveConfig(UserConfigItem config)
        {
           

            try
            {

                // Serializing happens before the old file is touched, so a serialization error
                // leaves the existing file in place.
                string sFile = Newtonsoft.Json.JsonConvert.SerializeObject(config);

                //clear old file
                if (File.Exists(this.sConfigPath))
                {
                    // The old file is deleted before the new one is written, so a failed write
                    // leaves no file and LoadConfig then returns null.
                    File.Delete(this.sConfigPath);
                }

                using (TextWriter tw = File.CreateText(this.sConfigPath))
                {
                    tw.Write(sFile);
                }

                // The method never returns false, because every failure is rethrown.
                return true;
            }
            catch( Exception ex)
            {
                throw new Exception("SavePreferences Error:" + ex.Message,ex);
            }

        }

       
    }
}

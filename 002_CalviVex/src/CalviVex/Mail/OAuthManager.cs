/*
 * Stores OAuth access and refresh tokens as an encrypted JSON file, one file per database and
 * user, under the roaming application-data folder. The constructor fixes the path and creates the
 * folder. LoadConfig reads the file, decrypts it with StringCipher and deserializes it. SaveConfig
 * does the reverse. Both methods depend on the same path and cipher format, so LoadConfig expects
 * exactly what SaveConfig writes.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using Newtonsoft.Json;
using KQC.Logging;
using Crypto.Utilities;

namespace CalviVex.Mail
{
    public class OAuthManager
    {
        public string ConfigFilePath { get; }
        public OAuthManager(string databaseName, Guid userId)
        {
            ConfigFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSales", databaseName);

            if (!Directory.Exists(ConfigFilePath))
            {
                Directory.CreateDirectory(ConfigFilePath);
            }

            // The user id is joined to the suffix with no separator, which gives each user a
            // distinct file inside the database folder.
            ConfigFilePath = Path.Combine(ConfigFilePath, userId.ToString() + "gmail_oauth.json");
        }

        public OAuthTokens LoadConfig()
        {
            // Stays null when the file is missing or any step fails, so callers must handle a null
            // result.
            OAuthTokens tokens = null;
            try
            {
                if (File.Exists(ConfigFilePath))
                {
                    string json = "";
                    using (StreamReader streamReader = new StreamReader(ConfigFilePath, Encoding.UTF8))
                    {
                        string line;
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            // ReadLine drops line breaks, so the lines are joined without them;
                            // the Base64 text written by SaveConfig contains none.
                            json += line;
                        }
                    }

                    var cryptor = new StringCipher();
                    json = cryptor.Decrypt(json);

                    tokens = JsonConvert.DeserializeObject<OAuthTokens>(json);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed here, whereas SaveConfig rethrows.
                Logger.Instance.Log("Error cargando tokens: " + ex.Message, LogLevel.Error);
            }
            return tokens;
        }

        public bool SaveConfig(OAuthTokens config)
        {
            try
            {
                string json = JsonConvert.SerializeObject(config);

                if (File.Exists(ConfigFilePath))
                {
                    File.Delete(ConfigFilePath);
                }

                using (TextWriter tw = File.CreateText(ConfigFilePath))
                {
                    var cryptor = new StringCipher();
                    json = cryptor.Encrypt(json);
                    tw.Write(json);
                }

                return true;
            }
            catch (Exception ex)
            {
                // The original error is kept as the inner exception, so SaveConfig either returns
                // true or throws and never returns false.
                throw new Exception("Error guardando tokens: " + ex.Message, ex);
            }
        }
    }


    /// <summary>
    /// Json.NET maps these properties by name, so renaming one stops existing token files from
    /// filling it.
    /// </summary>
    public class OAuthTokens
    {
        public DateTimeOffset ExpiryTime { get; set; }
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }

        public OAuthTokens()
        {
        }
    }
}

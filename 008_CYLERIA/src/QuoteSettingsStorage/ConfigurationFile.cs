/*
 * Stores a ConfigurationItem as JSON in a file under the user's application-data folder. The
 * constructor creates that folder if needed and fixes FilePath. LoadConfiguration reads and
 * deserializes the file, returning null when it is absent, and SaveConfiguration overwrites it
 * with the serialized item. Both methods wrap any failure in a new Exception that keeps the
 * original as its inner exception.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Act4Quote;
using Cryptography.Hashing;
using Newtonsoft.Json;

namespace QuoteSettingsStorage
{
	class ConfigurationFile
    {
		public static string DefaultFileName = CryptoHelper.DecryptString(7306);
		private static string sFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + CryptoHelper.DecryptString(7342);

		public string FilePath = "";

		public ConfigurationFile()
		{
			// Creating the folder here lets SaveConfiguration write without hitting a
			// missing-directory error.
			if (!Directory.Exists(sFolder))
				Directory.CreateDirectory(sFolder);
			FilePath = Path.Combine(sFolder, DefaultFileName);
		}

		/// <summary>
		/// load configuration from file
		/// </summary>
		public ConfigurationItem LoadConfiguration()
		{
			ConfigurationItem objItem = null;

			try
			{
				if (File.Exists(FilePath))
				{
					string sFileContent = "";
					using (StreamReader objStreamReader = new StreamReader(FilePath, System.Text.Encoding.UTF8))
					{
						string sLine = null;
						// Lines are joined without their line breaks, which JSON treats only as
						// whitespace between tokens.
						while ((sLine = objStreamReader.ReadLine()) != null)
						{
							sFileContent += sLine;
						}
					}
					objItem = (ConfigurationItem)JsonConvert.DeserializeObject(sFileContent, typeof(ConfigurationItem));
				}
				else
					return null;
			}
			catch (Exception e)
			{
				throw new Exception("error in Load." + e.Message, e);
			}
			return objItem;
		}//LoadConfiguration

		/// <summary>
		/// Écriture des items dans le fichier de configuration
		/// </summary>
		/// <param name="objItem"></param>
		public bool SaveConfiguration(ConfigurationItem objItem)
		{
			try
			{
				string sJson = JsonConvert.SerializeObject(objItem);

				if (File.Exists(FilePath))
					File.Delete(FilePath);

				using (TextWriter objTextWriter = File.CreateText(FilePath))
				{
					objTextWriter.Write(sJson);
				}
				// Success returns true, but failures throw instead of returning false.
				return true;
			}
			catch (Exception e)
			{
				throw new Exception("error in Save." + e.Message, e);
			}
		}//SaveConfiguration


	}//class
}//ns

using System;
using System.IO;
using System.Threading.Tasks;
using Encryption;
using LocalizedStrings;
using QBImportTable;
using QBImportTable.Classes;
using Xunit;

namespace Enterprise.Tests
{
    public class BootstrapTests
    {
        [Fact]
        public void ServiceLicenceCheckRefusesWithoutADialog()
        {
            // A message box would block the call; with no licence Validate ends in NoLicenseException,
            // which the code answers silently.
            Task check = Task.Run(() => QLicenseManager.GetInstance.Initialize(true));
            Assert.True(check.Wait(TimeSpan.FromSeconds(30)), "Initialize(true) did not return: a dialog is open");
            Assert.False(QLicenseManager.GetInstance.IsActivated);
        }

        [Fact]
        public void PasswordCipherRoundTrip()
        {
            string cipherText = new PasswordCipher("s3cret").Encrypt("Act! password");
            Assert.NotEqual("Act! password", cipherText);
            Assert.Equal("Act! password", new PasswordCipher("s3cret").Decrypt(cipherText));
        }

        [Fact]
        public void PasswordCipherRefusesEmptyArguments()
        {
            Assert.Equal("unencryptedText", Assert.Throws<ArgumentNullException>(() => new PasswordCipher("pw").Encrypt("")).ParamName);
            Assert.Equal("encryptedText", Assert.Throws<ArgumentNullException>(() => new PasswordCipher("pw").Decrypt(null)).ParamName);
            Assert.Equal("sharedSecret", Assert.Throws<ArgumentNullException>(() => new PasswordCipher("").Encrypt("text")).ParamName);
            Assert.Equal("sharedSecret", Assert.Throws<ArgumentNullException>(() => new PasswordCipher(null).Decrypt("dGV4dA==")).ParamName);
        }

        [Fact]
        public void LoggerWritesALineToTheDaysLogFile()
        {
            string text = "Bootstrap test entry " + Guid.NewGuid();
            Logger.GetInstance.Log(text, LogLevel.WARNING);

            // %APPDATA%\<folder>\<prefix>_SyncLog_M-D-YYYY.log, as the Logger builds it.
            DateTime today = DateTime.Now.Date;
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                + StringResourceLookup.GetString(27062) + "\\"
                + StringResourceLookup.GetString(27032) + "_SyncLog_" + today.Month + "-" + today.Day + "-" + today.Year + ".log";
            string[] lines = File.ReadAllLines(path);
            Assert.Contains(lines, line => line.StartsWith("[" + today.ToShortDateString() + " ") && line.EndsWith("] - [WARNING] - " + text));
        }
    }
}

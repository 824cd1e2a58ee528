using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Encryption;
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
        public void PasswordCipherRefusesEmptyArguments()
        {
            // Checked before any key is derived: an empty text, cipher text or password.
            Assert.Throws<ArgumentNullException>(() => new PasswordCipher("pw").Encrypt(""));
            Assert.Throws<ArgumentNullException>(() => new PasswordCipher("pw").Decrypt(null));
            Assert.Throws<ArgumentNullException>(() => new PasswordCipher("").Encrypt("text"));
            Assert.Throws<ArgumentNullException>(() => new PasswordCipher(null).Decrypt("dGV4dA=="));
        }

        [Fact]
        public void LoggerWritesALineToTheDaysLogFile()
        {
            string text = "Bootstrap test entry " + Guid.NewGuid();
            Logger.GetInstance.Log(text, LogLevel.WARNING);

            // The day's file the Logger made (its name holds the date) ends with the entry, stamped
            // with the date and level.
            string path = SyncServiceTests.LogFile();
            DateTime today = DateTime.Now.Date;
            Assert.Contains(today.Month + "", Path.GetFileName(path));
            Assert.Contains(today.Year + "", Path.GetFileName(path));
            string line = File.ReadAllLines(path).Last();
            Assert.EndsWith(text, line);
            Assert.Contains(today.ToShortDateString(), line);
            Assert.Contains(LogLevel.WARNING.ToString(), line);
        }
    }
}

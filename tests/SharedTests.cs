/*
 * Three checks of shared classes: mail settings round-trip through a JSON file under the user's
 * application-data folder, per-user permissions held in a config item, and address formatting. The
 * settings test runs inside SavedSettings, and the xUnit collection keeps it from running in
 * parallel with other tests of the same collection.
 */
using System;
using System.IO;
using CalviVex.Mail;
using CalviVex.Shared.Config;
using DorleTro.Shared.Customers;
using QBImportTable.Classes;
using Xunit;

namespace Enterprise.Tests
{
    [Collection("QSales settings")]
    public class SharedTests
    {
        [Fact]
        public void UserMailSettingsAreSavedAndLoadedBack()
        {
            using (new SavedSettings())
            {
                UserSettingsManager manager = new UserSettingsManager();
                // The config path is fixed; deleting the file first, which does not throw when it
                // is absent, makes LoadConfig return null.
                Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QSales", "config.json"), manager.sConfigPath);
                File.Delete(manager.sConfigPath);
                Assert.Null(manager.LoadConfig());

                UserConfigItem config = new UserConfigItem();
                config.EmailPreferences.DisplayName = "Sales Desk";
                config.EmailPreferences.SMTPServer = "mail.example.test";
                config.EmailPreferences.SMTPPort = 587;
                config.EmailPreferences.SMTPTLS = true;
                config.EmailPreferences.EmailType = EmailType.Microsoft;
                config.DeliverySettings.DefaultText = "Please find your documents attached.";
                Assert.True(manager.SaveConfig(config));

                // A fresh manager loads the file, so the values come from disk rather than from
                // the first instance.
                UserConfigItem loaded = new UserSettingsManager().LoadConfig();
                Assert.Equal("Sales Desk", loaded.EmailPreferences.DisplayName);
                Assert.Equal("mail.example.test", loaded.EmailPreferences.SMTPServer);
                Assert.Equal(587m, loaded.EmailPreferences.SMTPPort);
                Assert.True(loaded.EmailPreferences.SMTPTLS);
                Assert.Equal(EmailType.Microsoft, loaded.EmailPreferences.EmailType);
                Assert.Equal("Please find your documents attached.", loaded.DeliverySettings.DefaultText);
            }
        }

        [Fact]
        public void PermissionsAreKeptPerUserAndReplaced()
        {
            ConfigItem config = new ConfigItem();
            Guid user = Guid.NewGuid();
            // GetPermissions returns null before any set; a second set for the same user replaces
            // the item by reference and leaves one entry.
            Assert.Null(config.GetPermissions(user));

            PermissionItem first = new PermissionItem();
            first.Permissions.Add((int)PermissionEnum.CreateTransaction);
            config.SetPermissions(user, first);
            Assert.Same(first, config.GetPermissions(user));

            PermissionItem second = new PermissionItem { AllPermissions = true };
            config.SetPermissions(user, second);
            Assert.Same(second, config.GetPermissions(user));
            Assert.Single(config.Permissions);
        }

        [Fact]
        public void FullAddressKeepsTheLastCharacterOfEveryPart()
        {
            // Expected format: Address1, ", ", City, ". ", State, " ", PostalCode, then " " and
            // Country when it is set; with only Address1 and City, nothing follows the city.
            Address address = new Address { Address1 = "1 Main St", City = "Springfield", State = "IL", PostalCode = "62701" };
            Assert.Equal("1 Main St, Springfield. IL 62701", address.GetFullAddress());

            address.Country = "USA";
            Assert.Equal("1 Main St, Springfield. IL 62701 USA", address.GetFullAddress());

            Assert.Equal("1 Main St, Springfield", new Address { Address1 = "1 Main St", City = "Springfield" }.GetFullAddress());
        }
    }
}

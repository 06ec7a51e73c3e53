/*
 * Tests the start path up to the licence check: the connection dialog, the quick-connection list,
 * the JSON settings files, the database version and user checks, database settings, console runs
 * of the executable, culture choice, temp clean-up and the licence signature. Private static
 * methods of the program class are reached by reflection through CallProgram. Tests that change
 * database rows put them back in finally blocks, because all tests share one database and the
 * assembly attribute makes them run one after another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Jalbeno.Core;
using Jalbeno.Core.Configuration;
using Jalbeno.Core.Forms.Connection;
using Jalbeno.Core.License;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Newtonsoft.Json;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The program's start up to the licence check.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The program class is looked up by name in the Bootstrapper's assembly; GetType returns
        /// null if no such type exists there.
        /// </summary>
        private static readonly Type Program = typeof(Bootstrapper).Assembly.GetType("Jalbeno.Program");

        /// <summary>
        /// Invokes a private static method by name with the given arguments; an exception inside it
        /// arrives wrapped in TargetInvocationException.
        /// </summary>
        private static object CallProgram(string method, params object[] arguments)
        {
            return Program.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
        }

        [Fact]
        public void ConnectionDialog_ReportsFailuresAndStoresTheProfileOnSuccess()
        {
            var settings = new UserSettings();
            var config = new ApplicationConfig();
            // Every question the dialog asks is answered No.
            var messages = new TestMessageService { Answer = MessageServiceResult.No };
            using (var dialog = new ConnectionDialog(settings, config, messages))
            {
                var info = TestDatabase.Info("wrong");
                dialog.txtServer.Text = info.ServerName;
                dialog.cbDatabase.Text = info.DatabaseName;
                dialog.txtUser.Text = info.UserName;
                dialog.txtPassword.Text = "wrong";
                // A wrong password and then an unknown database must each make OnOk fail and leave
                // an error message, two in total.
                Assert.False(dialog.OnOk());
                dialog.cbDatabase.Text = "no_such_database";
                dialog.txtPassword.Text = "jalbeno";
                Assert.False(dialog.OnOk());
                Assert.Equal(2, messages.Messages.Count(m => m.StartsWith("error: ")));

                // With the right database and password, OnOk connects, keeps the access object,
                // stores exactly one profile, selects it in the user settings and records the user
                // name under it.
                dialog.cbDatabase.Text = info.DatabaseName;
                Assert.True(dialog.OnOk());
                Assert.NotNull(dialog.DataBaseAccess);
                var profile = Assert.Single(config.ConnectionProfiles);
                Assert.Equal(profile.Name, settings.SelectedSetting);
                Assert.Equal("jalbeno", settings.ConnectionSettings[profile.Name].SqlUsername);
            }
        }

        [Fact]
        public void QuickConnections_MostRecentFirstOncePerDatabaseAndCut()
        {
            // The settings folder is redirected to a new, empty temp folder, so the saved list
            // starts from nothing.
            UserSettings.SettingsFolder = TestDatabase.NewFolder();
            Directory.CreateDirectory(UserSettings.SettingsFolder);
            var list = new List<QuickConnectionProfile>
            {
                new QuickConnectionProfile { Name = "a", DatabaseServer = "s", DatabaseName = "a" },
                new QuickConnectionProfile { Name = "b", DatabaseServer = "s", DatabaseName = "b" },
                new QuickConnectionProfile { Name = "c", DatabaseServer = "s", DatabaseName = "c" }
            };
            // Trace with limit 2: the new b2 goes first, the older b for the same database is
            // dropped, giving b2, a, c, and the cut to two leaves b2, a.
            CallProgram("SaveQuickConnections", list, new QuickConnectionProfile { Name = "b2", DatabaseServer = "s", DatabaseName = "b" }, 2);
            var saved = (List<QuickConnectionProfile>)CallProgram("LoadQuickConnections");
            Assert.Equal(new[] { "b2", "a" }, saved.Select(q => q.Name));
        }

        [Fact]
        public void UserSettingsAndApplicationConfig_AreReadBack()
        {
            var folder = TestDatabase.NewFolder();
            var settings = new UserSettings { SelectedSetting = "p", UICulture = "de-AT" };
            settings.ConnectionSettings["p"] = new ConnectionSetting { SqlUsername = "jalbeno" };
            settings.SaveToFile(Path.Combine(folder, "u.json"));
            var config = new ApplicationConfig();
            config.ConnectionProfiles.Add(new ConnectionProfile { Name = "p", DatabaseServer = "srv", DatabaseName = "db" });
            config.SaveToFile(Path.Combine(folder, "a.json"));

            // Reading the profile saved as "p" with the key "P" requires the loaded dictionary to
            // ignore case.
            Assert.Equal("jalbeno", UserSettings.LoadFromFile(Path.Combine(folder, "u.json")).ConnectionSettings["P"].SqlUsername);
            Assert.Equal("db", ApplicationConfig.LoadFromFile(Path.Combine(folder, "a.json")).ConnectionProfiles.Single().DatabaseName);
        }

        [Fact]
        public void DatabaseVersion_PassesOnTheShippedSchemaAndFailsOnAnother()
        {
            var db = TestDatabase.Login();
            Assert.True(ts_DataVersion.CheckCompatibleDatabaseVersion(out _));
            // Any version other than the required one must fail the check and appear in its
            // message.
            db.ExecuteNonQuery("update ts_dataversion set version = 399");
            try
            {
                Assert.False(ts_DataVersion.CheckCompatibleDatabaseVersion(out var message));
                Assert.Contains("399", message);
            }
            finally
            {
                // The required version is written back in finally so the other tests can log in.
                db.ExecuteNonQuery("update ts_dataversion set version = @p0", ts_DataVersion.RequiredVersion);
            }
        }

        [Fact]
        public void Security_LoadsTheUserAndRefusesAnInactiveOne()
        {
            var db = TestDatabase.Login();
            Assert.Equal("jalbeno", ts_evt.Security.User.Login);
            Assert.True(ts_evt.Security.IsMemberInDatabaseRole("SecurityAdmin"));
            Assert.False(ts_evt.Security.IsMemberInDatabaseRole("NoSuchRole"));
            // Deactivating the login makes a new ts_Security throw UserInactiveException that
            // carries the user; the row is reactivated in finally.
            db.ExecuteNonQuery("update ts_user set active = false where login = 'jalbeno'");
            try
            {
                var exception = Assert.Throws<UserInactiveException>(() => new ts_Security());
                Assert.Equal("jalbeno", exception.User.Login);
            }
            finally
            {
                db.ExecuteNonQuery("update ts_user set active = true where login = 'jalbeno'");
            }
        }

        [Fact]
        public void Settings_GlobalAndPerUser()
        {
            TestDatabase.Login();
            // The same section and key hold 42 globally and 7 for the user without overwriting
            // each other, and a missing key returns the default given.
            ts_DataSetting_C.SetGlobalSetting("Test", "Number", 42);
            ts_DataSetting_C.SetUserSetting("Test", "Number", 7);
            Assert.Equal(42, ts_DataSetting_C.GetGlobalSetting<int>("Test", "Number"));
            Assert.Equal(7, ts_DataSetting_C.GetUserSetting<int>("Test", "Number"));
            Assert.Equal("none", ts_DataSetting_C.GetGlobalSetting("Test", "Missing", "none"));
        }

        [Fact]
        public void ConsoleMode_EndsQuietlyWithoutConnectionAndAtTheLicenceCheckWithOne()
        {
            var home = TestDatabase.NewFolder();
            // With an empty config home and no connection arguments, the log must show console
            // mode and must not reach the licence check.
            var quiet = TestDatabase.RunProgram("/nothing", home);
            Assert.Contains("Konsolenmodus", quiet);
            Assert.DoesNotContain("Lizenzprüfung", quiet);

            var info = TestDatabase.Info();
            // With server, database and login on the command line, the program connects and
            // reaches the licence check, which fails here.
            var log = TestDatabase.RunProgram($"--server {info.ServerName} --database {info.DatabaseName} -u jalbeno -p jalbeno", home);
            Assert.Contains("Lizenzprüfung fehlgeschlagen", log);
        }

        [Fact]
        public void StoredProfile_ConnectsWithThePasswordFromTheCommandLine()
        {
            var home = TestDatabase.NewFolder();
            var info = TestDatabase.Info();
            var settings = new UserSettings { SelectedSetting = "test" };
            settings.ConnectionSettings["test"] = new ConnectionSetting { SqlUsername = "jalbeno" };
            // RunProgram sets XDG_CONFIG_HOME to home, so the program reads its user settings from
            // the Jalbeno subfolder of it.
            settings.SaveToFile(Path.Combine(home, "Jalbeno", "UserSettings.json"));
            var config = new ApplicationConfig();
            config.ConnectionProfiles.Add(new ConnectionProfile { Name = "test", DatabaseServer = info.ServerName, DatabaseName = info.DatabaseName });
            // The application config sits beside the executable in the bin folder, shared by every
            // run, which is why it is deleted in finally.
            var configFile = Path.Combine(TestDatabase.BinFolder, "ApplicationConfig.json");
            config.SaveToFile(configFile);
            try
            {
                // Only the password is given; server, database and user come from the stored
                // profile.
                var log = TestDatabase.RunProgram("-p jalbeno", home);
                Assert.Contains("Database " + info.DatabaseName, log);
                Assert.Contains("Lizenzprüfung fehlgeschlagen", log);
            }
            finally
            {
                File.Delete(configFile);
            }
        }

        [Fact]
        public void UICulture_FallsBackToTheNeutralCultureThenEnglish()
        {
            var installed = new[] { new CultureInfo("en"), new CultureInfo("de") };
            // Wraps the private picker; de-AT maps to its neutral de, and in the second list null
            // and fr-FR find nothing, so en, next in line, is taken.
            var pick = (Func<CultureInfo[], CultureInfo>)(wanted => (CultureInfo)CallProgram("FindBestMatchingCulture", installed, wanted));
            Assert.Equal("de", pick(new[] { new CultureInfo("de-AT"), new CultureInfo("en") }).Name);
            Assert.Equal("en", pick(new[] { null, new CultureInfo("fr-FR"), new CultureInfo("en"), new CultureInfo("de") }).Name);
        }

        [Fact]
        public void Exit_EmptiesTheTempFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "jalbeno");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "left.txt"), "x");
            // DeleteTempFiles must remove the file placed in the jalbeno subfolder of the system
            // temp folder.
            CallProgram("DeleteTempFiles");
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void Licence_WithoutTheMakersSignatureIsRefused()
        {
            TestDatabase.Login();
            // A fresh 2048-bit key acts as a foreign signer: its signature over the licence JSON
            // verifies with its own key but not with the key LoadPublicKey returns, and a stored
            // licence signed this way yields no licensed products.
            using (var forger = new RSACryptoServiceProvider(2048))
            {
                var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new LicenseData
                {
                    ProductLicenses = { new ProductLicense { Product = JalbenoProduct.Contact, IsHouseLicense = true } }
                }));
                // Format: base64 of the JSON, a dot, then base64 of the RSA signature over
                // SHA-256.
                var forged = Convert.ToBase64String(data) + "." + Convert.ToBase64String(forger.SignData(data, CryptoConfig.MapNameToOID("SHA256")));
                Assert.True(LicenseUtilities.VerifyLicenseData(forged, forger));
                Assert.False(LicenseUtilities.VerifyLicenseData(forged, LicenseUtilities.LoadPublicKey()));
                ts_DataSetting_C.SetGlobalSetting("Application", "License", forged);
                try
                {
                    Assert.Empty(new LicenseManager().GetUserLicensedProducts());
                }
                finally
                {
                    // The licence setting is reset to null in finally.
                    ts_DataSetting_C.SetGlobalSetting<string>("Application", "License", null);
                }
            }
        }
    }
}

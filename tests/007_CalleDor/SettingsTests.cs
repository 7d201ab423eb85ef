extern alias Limit;
using System;
using System.IO;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;
using Limit::AppConfiguration;
using Limit::RegistryUpdates;

namespace Tests.CalleDorLimit
{
    [Collection("CalleDor Limit windows")]
    public class SettingsTests
    {
        [Fact]
        public void Session_file_gives_the_won_when_dealt_counters_and_a_missing_file_keeps_them()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<h2>Won when Dealt Counters</h2>\nTotal 12.5\nHands 340\nWon 120\n</table>\nHands Played, Won, Won % 340, 120, 35.3%$ 4.10");
            var control = new Limit::HandHistoryViews.HandHistoryControl();

            control.LoadSessionFile(file);
            Assert.Equal(" 12.5", AppSettings.ExportFolder);
            Assert.Equal(" 340", AppSettings.TempFolder);
            Assert.Equal(" 120", AppSettings.BackupFolder);
            Assert.Equal("Total 12.5\nHands 340\nWon 120\n", AppSettings.ArchiveFolder);
            Assert.Equal(" 340, 120, 35.3%", AppSettings.DownloadFolder);

            control.LoadSessionFile(file + ".missing");
            Assert.Equal(" 12.5", AppSettings.ExportFolder);
        }

        [Fact]
        public void Database_settings_read_from_the_config_are_saved_under_the_user_key()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<LbConfig><pos><pos2recCol>4</pos2recCol><pos2rgrColumn>5</pos2rgrColumn><pos2rgrYoYColumn>6</pos2rgrYoYColumn>"
                + "<pos2agrColumn>7</pos2agrColumn></pos><syntaxColumns>8</syntaxColumns></LbConfig>");
            var advisor = new Limit::CalleDor._.Mainf_Limit { HEMConfigPathForTester = config };

            advisor.LoadDatabaseConfig();
            Limit::CalleDor._.Mainf_Limit.SaveDatabaseConfig();

            // The key is opened under one hidden name and created under another when absent.
            using (RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Limit::Localization.StringTable.GetString(455492))
                ?? Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Limit::Localization.StringTable.GetString(455560)))
            {
                Assert.Equal("6", key.GetValue("dbhost"));
                Assert.Equal("4", key.GetValue("dbport"));
                Assert.Equal("5", key.GetValue("dbname"));
                Assert.Equal("7", key.GetValue("dbuid"));
                Assert.Equal("8", key.GetValue("dbpwd"));
            }
        }

        [Fact]
        public void Update_reminder_needs_a_newer_available_version_and_15_days_since_the_last_one()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            UpdateChecker.UpdateFolder = folder;
            XElement Product(string name, string available, string version) =>
                new XElement("Product", new XAttribute("name", name), new XElement("Available", available), new XElement("File", name + ".exe"), new XElement("Version", version));
            string key = "p" + Guid.NewGuid().ToString("N");
            new XElement("Updates", Product("old" + key, "true", "60"), Product("off" + key, "false", "99"), Product(key, "true", "61")).Save(Path.Combine(folder, "UpdatesInfo.xml"));

            Assert.Equal(Path.Combine(folder, key + ".exe"), UpdateChecker.FindUpdate(key).FullPath);
            Assert.False(UpdateChecker.IsReminderDue("old" + key, false));
            Assert.False(UpdateChecker.IsReminderDue("off" + key, false));

            Assert.True(UpdateChecker.IsReminderDue(key, true));
            UpdateChecker.SaveReminderDate(key);
            Assert.False(UpdateChecker.IsReminderDue(key, true));
            Assert.True(UpdateChecker.IsReminderDue(key, false));

            using (var checks = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\CalleDor\\LastDMChecks"))
                checks.SetValue("LastDMCheck_" + key, DateTime.Now.AddDays(-16).ToLongDateString());
            Assert.True(UpdateChecker.IsReminderDue(key, true));

            UpdateChecker.UpdateFolder = Path.Combine(folder, "none");
            Assert.False(UpdateChecker.IsReminderDue(key, false));
        }
    }
}

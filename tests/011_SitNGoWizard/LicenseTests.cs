using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using SitNGoWizard;
using Xunit;

namespace Tests.SitNGoWizard
{
    /// <summary>
    /// The trial rules of LicenseManager over its two stores (the data folder file and the
    /// registry); each test writes the records a past run would have left and puts the real ones
    /// back afterwards.
    /// </summary>
    [Collection("011 MainForm")]
    public class LicenseTests : IDisposable
    {
        readonly LicenseFile file = new LicenseFile(Path.Combine(Util.GetDataFolder(), "license.dat"));
        readonly LicenseRegistryFile registry = new LicenseRegistryFile(@"Software\In The Money\SitNGo Wizard\License");
        readonly string savedFile, savedRegistry;

        public LicenseTests()
        {
            savedFile = file.Load();
            savedRegistry = registry.Load();
        }

        public void Dispose()
        {
            file.Save(savedFile);
            registry.Save(savedRegistry);
            LicenseManager.Initialize(null, null);
        }

        static string Record(int licenseID, double startDaysAgo, double lastRunDaysAgo) => string.Join("|",
            licenseID, DateTime.Now.AddDays(-startDaysAgo).ToString("o", CultureInfo.InvariantCulture), false,
            DateTime.Now.AddDays(-lastRunDaysAgo).ToString("o", CultureInfo.InvariantCulture), "1.0.0.0");

        void Store(string inFile, string inRegistry)
        {
            file.Save(inFile);
            registry.Save(inRegistry);
            LicenseManager.Initialize(null, null);
        }

        [Fact]
        public void An_expired_trial_is_extended_once_by_fifteen_days()
        {
            Store(Record(-1, 31, 1), Record(-1, 31, 1));
            Assert.Equal(LicenseManager.State.Expired, LicenseManager.CurrentState);
            Assert.False(LicenseManager.IsValid);
            Assert.True(LicenseManager.CanTrialBeExtended);
            Assert.Equal("1.0.0.0", LicenseManager.PreviousApplicationVersion);

            LicenseManager.ExtendTrial();
            Assert.Equal(LicenseManager.State.Trial, LicenseManager.CurrentState);
            Assert.Equal(14, LicenseManager.ActiveDaysRemaining);
            Assert.False(LicenseManager.CanTrialBeExtended);
            LicenseManager.Reinitialize(null);
            Assert.Equal(14, LicenseManager.ActiveDaysRemaining);
        }

        [Fact]
        public void The_earlier_trial_start_of_the_two_stores_counts()
        {
            Store(Record(-1, 2, 1), Record(-1, 40, 1));
            Assert.Equal(LicenseManager.State.Expired, LicenseManager.CurrentState);
            Store(Record(-1, 2, 1), string.Empty);
            Assert.Equal(LicenseManager.TRIAL_DAYS - 2, LicenseManager.ActiveDaysRemaining);
        }

        [Fact]
        public void A_clock_set_back_before_the_last_run_is_an_error()
        {
            Store(Record(-1, 5, -2), Record(-1, 5, -2));
            Assert.Equal(LicenseManager.State.Error, LicenseManager.CurrentState);
            Assert.Equal(LicenseManager.ErrorCode.SystemClock, LicenseManager.CurrentErrorCode);
            Assert.False(LicenseManager.IsValid);
        }

        [Fact]
        public void A_licence_id_is_not_confirmed_without_the_licence_server()
        {
            Store(Record(1234, 1, 1), Record(1234, 1, 1));
            Assert.Equal(1234, LicenseManager.LicenseID);
            Assert.Equal(LicenseManager.State.Error, LicenseManager.CurrentState);
            Assert.Equal(LicenseManager.ErrorCode.ServerConnection, LicenseManager.CurrentErrorCode);
            Assert.False(LicenseManager.IsValid);
            Assert.False(LicenseManager.CanTrialBeExtended);
        }

        [Fact]
        public void An_expired_trial_opens_nothing_and_the_home_page_asks_to_register()
        {
            MainForm form = new MainForm(new string[0]);
            try
            {
                Store(Record(-1, 60, 1), Record(-1, 60, 1));
                MethodInfo openFile = typeof(MainForm).GetMethod("OpenFile", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.False((bool)openFile.Invoke(form, new object[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleHandHistories") }));
                Assert.Null(form.CurrentTournament);
                typeof(MainForm).GetMethod("ShowHome", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                string page = File.ReadAllText(Util.GetTempHtmlFile());
                Assert.Contains("href=\"register:\"", page);
                Assert.Contains("href=\"exit:\"", page);
                Assert.DoesNotContain("href=\"openfolder:\"", page);
            }
            finally { MainFormTests.Close(form); }
        }
    }
}

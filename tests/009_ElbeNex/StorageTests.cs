using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Advisor.Seats;
using BreachReports;
using Configuration;
using DataReports;
using HandHistory;
using LookupTables;
using Storage;
using UpdateCheck;
using Xunit;

namespace Tests.ElbeNex
{
    [Collection("ElbeNex")]
    public class StorageTests
    {
        // The update list's file name and tags are hidden strings: a local list is read, but no
        // entry can match a hidden tag, so the check finds no update. A missing list is no update.
        [Fact]
        public void UpdateCheckOverALocalListFindsNoUpdate()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            UpdateChecker.BaseUrl = folder + Path.DirectorySeparatorChar;
            File.WriteAllText(Path.Combine(folder, Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683344)),
                "<updates><product name=\"ElbeNex\"><enabled>true</enabled><file>setup.exe</file><version>999</version></product></updates>");
            Assert.Null(UpdateChecker.FindUpdate("ElbeNex"));
            Assert.False(UpdateChecker.ShouldNotifyUpdate("ElbeNex", false));

            UpdateChecker.BaseUrl = Path.Combine(folder, "missing") + Path.DirectorySeparatorChar;
            Assert.False(UpdateChecker.ShouldNotifyUpdate("ElbeNex", false));
            Directory.Delete(folder, true);
        }

        // The advice store works (one entry per database record); the seat's own element names
        // are hidden strings, so saving stops there on a fresh document.
        [Fact]
        public void SeatAdviceIsStoredUnderItsRecordUpToTheHiddenTags()
        {
            ConfigXml.FilePath = Path.GetTempFileName();
            File.Delete(ConfigXml.FilePath);
            BreachRecord record = new BreachRecord("db1");
            Seat seat = new Seat(3, 1.5, 0.25, 10, 20, new List<StatisticsRecord>());

            Assert.Throws<NullReferenceException>(() => Seat.SaveSeat(seat, true, record));
            XmlDocument saved = ConfigXml.LoadDocument();
            Assert.NotNull(ConfigXml.FindEntry(saved, record));
            Assert.Null(Seat.FindSeat(3, true, record));
            File.Delete(ConfigXml.FilePath);
        }

        // A save that fails on a file that still reads (here at the hidden tags) leaves the
        // records already stored in it.
        [Fact]
        public void FailedSavesKeepTheOtherStoredRecords()
        {
            ConfigXml.FilePath = Path.GetTempFileName();
            File.WriteAllText(ConfigXml.FilePath, "<Config><Entry name=\"db0\"><Advice>kept</Advice></Entry></Config>");
            BreachRecord record = new BreachRecord("db1");
            Action[] saves = {
                () => HandSummary.SaveSession(new List<HandSummary>(), new List<HandResult>(), new List<string>(), true, record, true, DateTime.Today, DateTime.Today, "", true),
                () => LevelRecord.SaveRecord(new LevelRecord(1, 2.5, 0.5), new List<object[]>(), true, record),
                () => Seat.SaveSeat(new Seat(3, 1.5, 0.25, 10, 20, new List<StatisticsRecord>()), true, record),
            };
            foreach (Action save in saves)
            {
                Assert.Throws<NullReferenceException>(save);
                XmlDocument saved = ConfigXml.LoadDocument();
                Assert.Equal("kept", ConfigXml.FindEntry(saved, new BreachRecord("db0")).InnerText);
            }
            File.Delete(ConfigXml.FilePath);
        }
    }
}

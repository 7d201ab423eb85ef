using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxreTro;
using Xunit;

namespace Tests.IxreTro
{
    public class SupportTests
    {
        static Tourney Stored(int importType, string last, params object[][] players)
        {
            DataTable t = new DataTable();
            foreach (string c in new[] { "Buyin", "FileLastModifiedTime", "Filename", "FirstHandTimeStamp", "ImportType_id", "LastHandTimeStamp", "PokerGame",
                "PokerGameType_ID", "Rake", "Site_ID", "SpeedType_ID", "TourneyNumber", "TourneySize", "TourneyTables", "TourneyType", "Currency_ID",
                "FinishPosition", "Tourney_Ended", "Winnings", "RebuyAmount", "Player_ID" })
                t.Columns.Add(c);
            foreach (object[] p in players)
                t.Rows.Add(500, "2010-03-05 22:00:00", "t.txt", "2010-03-05 21:00:00", importType, last, 1, 0, 50, 2, 2, "777", 9, 1, "", 0,
                    p[1], p[2], p[3], 0, p[0]);
            return new Tourney(t);
        }

        [Fact]
        public void A_stored_tourney_takes_a_later_summary_and_its_places()
        {
            Tourney stored = Stored((int)ImportTypeEnum.HandHistory, "2010-03-05 21:30:00", new object[] { 1, 0, false, 0 }, new object[] { 2, 0, false, 0 });
            Assert.Equal(500, stored.Buyin);
            Assert.Equal(new[] { "PLYRID1", "PLYRID2" }, stored.TourneyPlayers.Keys.ToArray());

            Tourney summary = Stored((int)ImportTypeEnum.FullTiltFinish, "2010-03-05 21:45:00", new object[] { 1, 2, true, 0 }, new object[] { 2, 1, true, 1350 });
            List<string> inserted, updated;
            Assert.True(stored.UpdateWithTourney(summary, out inserted, out updated));
            Assert.Equal(new DateTime(2010, 3, 5, 21, 45, 0), stored.LastHandTimeStamp);
            Assert.Equal(2, stored.ImportType_ID);
            Assert.Equal(1, stored.TourneyPlayers["PLYRID2"].StatedFinishPosition);
            Assert.Empty(inserted);
        }

        [Fact]
        public void Table_lists_fall_back_to_their_built_in_names_offline()
        {
            // FTPRushTables writes its default list when none is saved; Party's list starts with
            // its own names and also knows a fast-forward marker in the hand text.
            Assert.Contains("Hermes", FTPRushTables.GetTableList().Keys);
            Assert.Equal(PokerGameType.RushLIMHoldem, FTPRushTables.GetTableList()["Thunderbolt"].PokerGameType);
            Assert.True(PartyFastForwardTable.Instance.IsFastForwardTable(" Bolt "));
            Assert.True(PartyFastForwardTable.Instance.IsFastForwardTable("Aqua", "Table Aqua fastforward (Real Money)"));
            Assert.False(PartyFastForwardTable.Instance.IsFastForwardTable("Aqua"));
        }

        [Fact]
        public void A_Stars_summary_that_matches_the_embedded_payouts_is_a_hyper_turbo()
        {
            // 6 players, $1.42 + $0.08 is a line of the embedded StarsHyperTurbos.cfg.
            Hand summary = new Hand(System.IO.File.ReadAllText(ImportTests.Data(System.IO.Path.Combine("sites", "stars_summary.txt"))), "summary.txt");
            Assert.True(summary.IsHandSuccessfullyImported, summary.StandardizedHandString);
            Assert.Equal(3, summary.TourneySpeed);
            Assert.Equal(6, summary.TourneySize);
            PlayerHand anna = summary.Players.Player.Single(p => p.PlayerName == "Anna");
            Assert.Equal(1, anna.StatedTourneyFinishPosition);
            Assert.Equal(5.54m, anna.StatedTourneyWinnings);
            Assert.Equal(new[] { 5.54m, 2.98m }, TourneyPrize.TourneyPrizes.Single(p => p.TourneySize == 6).Prizes);
        }
    }
}

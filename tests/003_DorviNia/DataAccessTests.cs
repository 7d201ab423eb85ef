using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DorviNia;
using DorviNia.Properties;
using Npgsql;
using Xunit;

namespace Tests.DorviNia
{
    /// <summary>
    /// A fresh database dorvinia_test with the shipped schema and the test hands, on the PostgreSQL server named by
    /// DORVINIA_PGHOST, DORVINIA_PGPORT, DORVINIA_PGUSER, DORVINIA_PGPASSWORD (default 127.0.0.1:5433, postgres, no
    /// password); the Settings point the data access at it.
    /// </summary>
    public class HandDatabase
    {
        static string Env(string name, string fallback) { return Environment.GetEnvironmentVariable(name) ?? fallback; }

        public HandDatabase()
        {
            string host = Env("DORVINIA_PGHOST", "127.0.0.1"), port = Env("DORVINIA_PGPORT", "5433"), user = Env("DORVINIA_PGUSER", "postgres"), password = Env("DORVINIA_PGPASSWORD", "");
            using (var admin = new NpgsqlConnection(String.Format("Host={0};Port={1};Username={2};Password={3};Database=postgres;Pooling=false", host, port, user, password)))
            {
                admin.Open();
                new NpgsqlCommand("drop database if exists dorvinia_test", admin).ExecuteNonQuery();
                new NpgsqlCommand("create database dorvinia_test", admin).ExecuteNonQuery();
            }
            Settings s = Settings.Default;
            s.Server = host; s.Port = port; s.User = user; s.Password = password; s.Database = "dorvinia_test";
            string dir = Path.Combine(Path.GetDirectoryName(new Uri(typeof(HandDatabase).Assembly.CodeBase).LocalPath), "003_DorviNia");
            using (var db = new NpgsqlConnection(Common.Instance().ConnectionString))
            {
                db.Open();
                new NpgsqlCommand(File.ReadAllText(Path.Combine(dir, "schema.sql")) + File.ReadAllText(Path.Combine(dir, "hands.sql")), db).ExecuteNonQuery();
            }
            BelteLinDataAccess.Instance().ClearCache();
        }
    }

    public class DataAccessTests : IClassFixture<HandDatabase>
    {
        const string Cash = " and gametypes.pokergame = 1 and gametypes.istourney = false ";

        static DataTable Run(string sql, string filter = Cash)
        {
            DataSet ds = BelteLinDataAccess.Instance().ExecuteQuery(sql.Replace("{%Filter%}", filter).Replace("{%Filter2%}", ""));
            Assert.NotNull(ds);
            return ds.Tables[0];
        }

        static object[][] Values(DataTable t) { return t.Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(v => v is bool ? v : (object)Convert.ToDouble(v)).ToArray()).ToArray(); }

        static string[] Texts(DataTable t) { return t.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim()).ToArray(); }

        /// <summary>The label the charts give a data point Tag, checked against the strength it stands for.</summary>
        static void AssertTagNames(int tag, HandClassificationCategory strength)
        {
            Assert.Equal(Common.GetEnumValueDescription(strength), Common.HandStrengthToString(tag));
        }

        [Fact]
        public void GameStatisticsPotSizesEndsAndPlayersOnTheFlop()
        {
            Assert.Equal(new[] { new object[] { 20.0, 1.0 }, new object[] { 21.0, 1.0 }, new object[] { 55.0, 1.0 } }, Values(Run(BelteLinDataAccess.BuildPotSizeQuery(GameType.Holdem))));
            Assert.Equal(new object[] { 0.0, 1.0, 1.0, 0.0, 1.0 }, Values(Run(BelteLinDataAccess.BuildMaxStreetQuery(GameType.Holdem)))[0]);
            DataRow sawFlop = Run(BelteLinDataAccess.BuildNumberOfPlayersSawFlopQuery(GameType.Holdem)).Rows[0];
            Assert.Equal((short)2, sawFlop.Field<short>(0));
            Assert.Equal(3L, sawFlop.Field<long>(1));
        }

        [Fact]
        public void ShowdownsWonAndLostByBigBlindsWithTheirStrengthAndHands()
        {
            DataTable won = Run(BelteLinDataAccess.BuildWinningHandsAtShowdownQuery(null));
            Assert.Equal(new object[] { 10.0, 0.0, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0 }, Values(won).Single());   // two pair or better
            DataTable lost = Run(BelteLinDataAccess.BuildLosingHandsAtShowdownQuery(null));
            Assert.Equal(1L, lost.Rows[0].Field<long>("strengthcategory2total"));                                  // a pair
            Assert.Equal(-10.0, Convert.ToDouble(lost.Rows[0][0]));
            // Equity versus Range of the losses passes the bucket as stored (-10) and reads Rows[0]
            DataRow lostBucket = Run(BelteLinDataAccess.BuildLosingHandsAtShowdownQuery(-10)).Rows[0];
            Assert.Equal(1L, lostBucket.Field<long>("strengthcategory2total"));
            Assert.Equal(1L, Enumerable.Range(1, 6).Sum(i => lostBucket.Field<long>(i)));

            // the chart tags the two pair or better column 1, and the export's flag 4 + Tag holds it
            DataTable export = Run(BelteLinDataAccess.BuildWinningHandsAtShowdownExportQuery(10));
            Assert.Equal("HAND1", export.Rows[0][0].ToString().Trim());
            Assert.True((bool)export.Rows[0][4 + 1]);
            Assert.False((bool)export.Rows[0][4 + 6]);
            AssertTagNames(1, HandClassificationCategory.TwoPairOrBetter);
            AssertTagNames(6, HandClassificationCategory.Nothing);
            Assert.Empty(Texts(Run(BelteLinDataAccess.BuildLosingHandsAtShowdownExportQuery(11))));
            Assert.Equal(40, Convert.ToInt32(Run(BelteLinDataAccess.BuildWinningHandsAtShowdownDetailQuery(10)).Rows[0][0]));
        }

        [Fact]
        public void PlayerStatisticsSplitWinnersLosersAndBreakevenByVpip()
        {
            var rows = Values(Run(BelteLinDataAccess.BuildVPIPStatisticsQuery(1), ""));
            // bucket (5 % each), players, winners, losers, breakeven: Bob 11 %, Carol 20 %, Alice 30 %
            Assert.Equal(new[] { new object[] { 2.0, 1.0, 0.0, 1.0, 0.0 }, new object[] { 4.0, 1.0, 0.0, 0.0, 1.0 }, new object[] { 6.0, 1.0, 1.0, 0.0, 0.0 } }, rows);
            Assert.Equal(3, Run(BelteLinDataAccess.BuildAFStatisticsQuery(1), "").Rows.Count);
            // 3-bets in the 2 % buckets the chart labels: Carol 0 %, Bob 5 %, Alice 20 %
            Assert.Equal(new[] { 0.0, 2.0, 10.0 }, Values(Run(BelteLinDataAccess.Build3BetStatisticsQuery(1), "")).Select(r => (double)r[0]));
        }

        [Fact]
        public void AutoRateProfilesGetEachPlayersStatistics()
        {
            DataRow alice = Run(BelteLinDataAccess.BuildPlayerProfileAutoRateQuery(), " and players.playername = 'Alice' ").Rows[0];
            Assert.Equal(30m, Math.Round(alice.Field<decimal>("vpip"), 2));
            Assert.Equal(2m, alice.Field<decimal>("af"));
            Assert.Equal(60m, Math.Round(alice.Field<decimal>("watsd"), 2));
            Assert.Equal(100L, alice.Field<long>("hands"));
        }

        [Fact]
        public void PreflopRangesHoldKnownHandsPlayedAndTheirCells()
        {
            DataTable range = Run(BelteLinDataAccess.BuildPreflopRangeQuery());
            Assert.Equal(4, range.Rows.Count);
            // Alice's As Ks on the button: ace stored as rank 1, both spades
            Assert.Contains(Values(range), r => r.SequenceEqual(new object[] { 5.0, 1.0, 1.0, 3.0, 13.0, 3.0 }));
            Assert.Equal(new[] { "HAND1" }, Texts(Run(BelteLinDataAccess.BuildPreflopRangeDetailQuery(13, 1, true, 5))));
            Assert.Empty(Texts(Run(BelteLinDataAccess.BuildPreflopRangeDetailQuery(13, 1, false, 5))));
        }

        [Fact]
        public void StreetActionsByBetSizeWithHandStrength()
        {
            DataTable bets = Run(BelteLinDataAccess.BuildCallBetRaiseQuery(Street.Flop, PlayerAction.Bet, false, false));
            // in 10 % of the flop pot: Alice's half-pot bet with top pair good kicker (category 4), Bob's 125 % bet
            // with an unknown folded hand, Alice's 250 % (last bucket, 20) bet with a draw (category 5)
            Assert.Equal(new[] { new object[] { 5.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0, 0.0 }, new object[] { 12.0, 0.0, 0.0, 0.0, 0.0, 0.0, 0.0, 0.0, 1.0 },
                new object[] { 20.0, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0 } }, Values(bets));
            var calls = Run(BelteLinDataAccess.BuildCallBetRaiseQuery(Street.Flop, PlayerAction.Call, false, false)).Rows.Cast<DataRow>().ToDictionary(r => r.Field<double>("sizebucket"));
            Assert.Equal(1L, calls[5].Field<long>("strengthcategory2total"));    // Bob's pair
            Assert.Equal(1L, calls[12].Field<long>("strengthcategory5total"));   // Alice's draw

            DataTable perHand = Run(BelteLinDataAccess.BuildCallBetRaiseQuery(Street.Flop, PlayerAction.Bet, true, false));
            Assert.Equal(3, perHand.Rows.Count);
            Assert.Contains(perHand.Rows.Cast<DataRow>(), r => r.Field<int>("flopcard1") == 13 && r.Field<bool>("strengthcategory5") && r.Field<double>("sizebucket") == 20);

            // the chart tags category 4 with 3; the hands list holds its flag in column 1 + Tag
            DataTable hands = Run(BelteLinDataAccess.BuildCallBetRaiseQuery(Street.Flop, PlayerAction.Bet, false, true, 5));
            Assert.Equal(new[] { "HAND1" }, Texts(hands));
            Assert.True((bool)hands.Rows[0][1 + 3]);
            AssertTagNames(3, HandClassificationCategory.TP_GKorBetter);

            DataTable detail = Run(BelteLinDataAccess.BuildCallBetRaiseDetailQuery(Street.Flop, PlayerAction.Bet, false, 20));
            Assert.Equal(new object[] { 10.0, 1.0 }, Values(detail)[0].Take(2));
            Assert.Equal(1L, detail.Rows[0].Field<long>("TwoCardOpenEndedStraightDraw"));
        }

        [Fact]
        public void ActionsFacingABetAndAllInsBySize()
        {
            // the bet faced in 10 % of the flop pot: Bob called half the pot, Alice check-called 125 %, Bob folded to 250 %
            Assert.Equal(new[] { new object[] { 5.0, 0.0, 1.0, 0.0, 0.0 }, new object[] { 12.0, 0.0, 1.0, 0.0, 0.0 }, new object[] { 20.0, 1.0, 0.0, 0.0, 0.0 } },
                Values(Run(BelteLinDataAccess.BuildActionFacingBetQuery(Street.Flop, PlayerAction.Bet, false, false))));
            // all-ins stay in steps of 10 big blinds: Alice's 40 BB with a draw
            DataTable allIn = Run(BelteLinDataAccess.BuildAIHandStrengthQuery(Street.Turn, false));
            Assert.Equal(new object[] { 4.0, 0.0, 0.0, 0.0, 0.0, 1.0, 0.0, 0.0, 0.0 }, Values(allIn).Single());
            Assert.Equal(new[] { "HAND3" }, Texts(Run(BelteLinDataAccess.BuildAIHandStrengthDetailQuery(Street.Turn, false).Replace("{%Bucket%}", "4"))));
            Assert.Equal(1L, Run(BelteLinDataAccess.BuildCallBetRaiseDetailQuery(Street.Turn, PlayerAction.AllIn, false, 4)).Rows[0].Field<long>("madehandvaluecount"));
        }

        [Fact]
        public void LinesCountActionsAfterTheEarlierStreets()
        {
            var flop = Run(BelteLinDataAccess.BuildLineQuery(Street.Flop, false, false, null)).Rows.Cast<DataRow>().ToDictionary(r => r[0].ToString(), r => r.Field<long>("actiontotal"));
            Assert.Equal(new Dictionary<string, long> { { "B", 3 }, { "C", 1 }, { "F", 1 }, { "XC", 1 } }, flop);
            var afterBet = Run(BelteLinDataAccess.BuildSecondaryLineQuery(Street.Turn, false, new List<string> { "B" }, false, null)).Rows.Cast<DataRow>().ToDictionary(r => r[0].ToString(), r => r.Field<long>("actiontotal"));
            Assert.Equal(new Dictionary<string, long> { { "B", 1 }, { "F", 1 } }, afterBet);
            Assert.Equal(new[] { "HAND3" }, Texts(Run(BelteLinDataAccess.BuildSecondaryLineQuery(Street.Turn, false, new List<string> { "XC" }, true, "B"))));
            DataRow strength = Run(BelteLinDataAccess.BuildPrimaryLineHandStrengthQuery(Street.Flop, false, false, "B")).Rows[0];
            Assert.Equal(3L, strength.Field<long>(0));
            Assert.Equal(1L, strength.Field<long>("strengthcategory4total"));
            Assert.Equal(1L, strength.Field<long>("strengthcategory5total"));
        }

        [Fact]
        public void CBetsMadeAndFacedByPotShare()
        {
            DataTable cbets = Run(BelteLinDataAccess.BuildCBetActionsQuery(null, null));
            Assert.Equal(4, cbets.Rows.Count);
            // in 5 % of the flop pot: Bob called a half-pot c-bet with a pair (flag 10 + Tag - 1, the chart's Tag 5);
            // Alice c-bet 250 % of the pot (bucket capped at 40) with a draw, half the pot with top pair good kicker
            Assert.Contains(cbets.Rows.Cast<DataRow>(), r => Convert.ToInt32(r[0]) == 10 && (bool)r[2] && (bool)r[10 + 4] && !(bool)r[18]);
            Assert.Contains(cbets.Rows.Cast<DataRow>(), r => (bool)r[18] && Convert.ToInt32(r[19]) == 40 && (bool)r[10 + 1]);
            DataRow madeHalfPot = cbets.Rows.Cast<DataRow>().Single(r => (bool)r[18] && Convert.ToInt32(r[19]) == 10);
            AssertTagNames(1 + Enumerable.Range(0, 8).Single(i => (bool)madeHalfPot[10 + i]), HandClassificationCategory.TP_GKorBetter);

            // Equity versus Range of the called c-bets reads the board and the six flags of the same columns
            DataRow calledRange = Run(BelteLinDataAccess.BuildCBetActionsQuery(1, 10)).Rows.Cast<DataRow>().Single();
            Assert.Equal(1, calledRange.Field<int>("flopcard1"));
            Assert.Equal(new[] { false, false, false, false, true, false }, Enumerable.Range(10, 6).Select(i => Convert.ToBoolean(calledRange[i].ToString())));

            string export = BelteLinDataAccess.BuildCBetActionsExportQuery(10, 1).Replace("{%Action%}", "and calledcbet = true ");
            DataTable called = Run(export);
            Assert.Equal(new[] { "HAND1" }, Texts(called));
            Assert.True((bool)called.Rows[0][10 + 5]);
            DataTable detail = Run(BelteLinDataAccess.BuildCBetActionsDetailsQuery(Street.Flop, 3, 10));
            Assert.Equal((short)23, detail.Rows.Cast<DataRow>().Single().Field<short>("madehandvalue"));
            Assert.Equal(1, detail.Rows[0].Field<int>(7));
        }

        [Fact]
        public void ShowdownWinProbabilityByMadeHandAndPot()
        {
            DataRow twoPair = Run(BelteLinDataAccess.BuildShowdownWinProbabilityQuery(40)).Rows[0];
            Assert.Equal(2.0, twoPair.Field<double>("potbucket"));
            Assert.Equal(100m, twoPair.Field<decimal>("equity"));
            Assert.Equal(0m, Run(BelteLinDataAccess.BuildShowdownWinProbabilityQuery(27)).Rows[0].Field<decimal>("equity"));
            Assert.Equal(new[] { "HAND1" }, Texts(Run(BelteLinDataAccess.BuildShowdownWinProbabilityHandHistoryQuery(27, 2))));
        }

        [Fact]
        public void TourneyFormReadsTheTournamentHandsOnly()
        {
            string holdem = BelteLinDataAccess.BuildCallBetRaiseQuery(Street.Flop, PlayerAction.Bet, false, true);
            string tourney = BelteLinDataAccess.ConvertHoldemToTourneyQuery(holdem.Replace("{%Filter%}", " and gametypes.istourney = true "));
            Assert.Contains("tourneyhands.pokerhand_id", tourney);
            Assert.Contains("tourneysummaries_id is not null", tourney);
            Assert.Equal(new[] { "TOURNEYHAND2" }, Texts(Run(tourney, "")));
            // TourneySelection's site and big-blind range (1-2 takes the 1 big blind tournament hand, 2-3 none)
            Func<string, string, string> tourneyFilter = (min, max) => String.Concat(BelteLinDataAccess.BuildTourneyFilters(1, min, max).Select(f => " and " + f)) + " and gametypes.istourney = true ";
            Assert.Equal(new object[] { 8.0, 1.0 }, Values(Run(BelteLinDataAccess.BuildPotSizeQuery(GameType.HoldemTournament), tourneyFilter("1", "2"))).Single());
            Assert.Empty(Values(Run(BelteLinDataAccess.BuildPotSizeQuery(GameType.HoldemTournament), tourneyFilter("2", "3"))));
            // the max-street chart: the tournament hand 2 went to the turn, the cash hand 2 (counted in the cash form) ended on the flop
            Assert.Equal(new object[] { 0.0, 0.0, 1.0, 0.0, 0.0 }, Values(Run(BelteLinDataAccess.BuildMaxStreetQuery(GameType.HoldemTournament), tourneyFilter("1", "2"))).Single());
        }

        [Fact]
        public void ConnectionTestAndSelectionLookUps()
        {
            Settings s = Settings.Default;
            Assert.True(BelteLinDataAccess.Instance().TestConnection(s.Server, s.Port, s.User, s.Password));
            Assert.False(BelteLinDataAccess.Instance().TestConnection(s.Server, "1", s.User, s.Password));
            Assert.Equal(new[] { "Alice" }, BelteLinDataAccess.Instance().SuggestPlayers("al"));
            Assert.Equal(6, BelteLinDataAccess.ActionTypeIdForString("XC"));
            Assert.Null(BelteLinDataAccess.Instance().ExecuteQuery("select nothing from nowhere"));
        }
    }
}

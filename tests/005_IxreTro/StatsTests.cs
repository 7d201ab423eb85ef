using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using IxreTro;
using Xunit;

namespace Tests.IxreTro
{
    public class StatsTests
    {
        static int Sum(Dictionary<CompiledStatsIdentifier, CompiledStats> stats, string player, System.Func<CompiledStats, int> stat)
            => stats.Where(s => s.Key.PlayerName == player).Sum(s => stat(s.Value));

        [Fact]
        public void GetAllCompiledStats_counts_each_players_preflop_and_flop_actions()
        {
            // stars.txt: hand 1 Anna opens on the button and c-bets, Carl calls from the big blind;
            // hand 2 Bert limps, Carl completes, Anna checks her big blind; hand 4 Carl opens on the
            // button, Anna 3-bets from the small blind and c-bets.
            Hands hands = new Hands(ImportTests.Data("stars.txt"), false);
            var stats = CompiledPlayerStats.GetAllCompiledStats(hands, false);

            Assert.All(new[] { "Anna", "Bert", "Carl" }, p => Assert.Equal(3, Sum(stats, p, s => s.TotalHands)));
            Assert.Equal(new[] { 2, 1, 3 }, new[] { "Anna", "Bert", "Carl" }.Select(p => Sum(stats, p, s => s.VPIPHands)).ToArray());
            Assert.Equal(new[] { 2, 0, 1 }, new[] { "Anna", "Bert", "Carl" }.Select(p => Sum(stats, p, s => s.PFRHands)).ToArray());
            Assert.Equal(1, Sum(stats, "Anna", s => s.CouldThreeBet));
            Assert.Equal(1, Sum(stats, "Anna", s => s.DidThreeBet));
            Assert.Equal(1, Sum(stats, "Carl", s => s.CouldThreeBet));
            Assert.Equal(0, Sum(stats, "Carl", s => s.DidThreeBet));
            Assert.Equal(2, Sum(stats, "Anna", s => s.FlopContinuationBetMade));
            Assert.Equal(2, Sum(stats, "Anna", s => s.SBStealAttempted) + Sum(stats, "Bert", s => s.SBStealAttempted));
            Assert.Equal(1, Sum(stats, "Carl", s => s.BBStealDefended));
        }

        [Fact]
        public void GetAllCompiledStats_counts_post_flop_bets_calls_check_raises_and_position()
        {
            // postflop.txt: hand 1 Carl check-raises Anna's flop bet, she re-raises, he calls, and
            // she bets the turn in position; hand 2 Carl check-raises Bert's flop bet and Bert folds.
            Hands hands = new Hands(ImportTests.Data("postflop.txt"), false);
            var stats = CompiledPlayerStats.GetAllCompiledStats(hands, false);
            string[] players = { "Anna", "Bert", "Carl" };
            int[] Each(System.Func<CompiledStats, int> stat) => players.Select(p => Sum(stats, p, stat)).ToArray();

            Assert.Equal(new[] { 3, 1, 2 }, Each(s => s.TotalPostFlopBetsOrRaises));
            Assert.Equal(new[] { 2, 1, 2 }, Each(s => s.TotalAggressivePostFlopStreets));
            Assert.Equal(new[] { 0, 0, 1 }, Each(s => s.TotalPostFlopCalls));
            Assert.Equal(new[] { 0, 0, 2 }, Each(s => s.PostFlopAction[1].CheckRaise));
            Assert.Equal(new[] { 1, 1, 0 }, Each(s => s.FacingFlopCheckRaise));
            Assert.Equal(new[] { 0, 1, 0 }, Each(s => s.FoldtoFlopCheckRaise));
            Assert.Equal(new[] { 1, 1, 0 }, Each(s => s.PostFlopAction[1].BetUnopenedInPosition));
            Assert.Equal(new[] { 1, 0, 0 }, Each(s => s.PostFlopAction[2].UnopenedInPosition));
        }

        [Fact]
        public void A_stat_trigger_fires_when_the_rate_is_in_its_range()
        {
            Directory.CreateDirectory(Path.Combine(CommonFunctions.ApplicationPath(), "Config"));
            StatTriggersCollection triggers = new StatTriggersCollection();
            triggers.LoadStatTriggerFiles();
            StatTriggers nl6 = triggers.StatTriggerFiles.Single();

            DataTable general = new DataTable();
            foreach (string column in new[] { "TotalHands", "VPIPHands", "PFRHands", "CouldThreeBet", "DidThreeBet", "CouldSqueeze", "DidSqueeze",
                "FacedThreeBetPreflop", "CalledThreeBetPreflop", "RaisedThreeBetPreflop", "FoldedToThreeBetPreflop", "FacedFourBetPreflop",
                "CalledFourBetPreflop", "RaisedFourBetPreflop", "FoldedToFourBetPreflop", "FlopContinuationBetPossible", "FlopContinuationBetMade",
                "TurnContinuationBetPossible", "TurnContinuationBetMade", "RiverContinuationBetPossible", "RiverContinuationBetMade",
                "FacingFlopContinuationBet", "CalledFlopContinuationBet", "RaisedFlopContinuationBet", "FoldedToFlopContinuationBet",
                "FacingTurnContinuationBet", "CalledTurnContinuationBet", "RaisedTurnContinuationBet", "FoldedToTurnContinuationBet",
                "FacingRiverContinuationBet", "CalledRiverContinuationBet", "RaisedRiverContinuationBet", "FoldedToRiverContinuationBet" })
                general.Columns.Add(column, typeof(int));
            DataRow row = general.NewRow();
            foreach (DataColumn c in general.Columns) row[c] = 0;
            general.Rows.Add(row);
            DataTable postflop = new DataTable();
            postflop.Columns.Add("Player");
            postflop.Columns.Add("Street", typeof(int));

            // 3-bet 12 of 100 (above the "VERY High" line of 9.1%) fires; 5 of 100 (near the
            // 5.6% average) does not.
            row["CouldThreeBet"] = 100;
            row["DidThreeBet"] = 12;
            Assert.Contains("VERY High 3Bet%", nl6.GetTriggerData(general, postflop));
            row["DidThreeBet"] = 5;
            Assert.DoesNotContain("3Bet%", nl6.GetTriggerData(general, postflop));
        }
    }
}

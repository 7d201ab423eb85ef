using System.Linq;
using SitNGoWizard;
using SitNGoWizard.General;
using SitNGoWizard.Poker;
using Xunit;

namespace Tests.SitNGoWizard
{
    public class CoreTests
    {
        static HandRanking Ranking => HandRankingManager.Instance.CurrentHandRanking;

        [Fact]
        public void Dollar_equity_follows_the_place_probabilities_of_the_stacks()
        {
            ICM.Initialize();
            ICM.FastICM = true;
            ICM.Payouts = new double[] { 50, 30, 20 };
            int[] stacks = { 5000, 3000, 2000 };
            // By hand: first 5/10; second 0.3 * 5/7 + 0.2 * 5/8; third the rest.
            double first = 0.5, second = 0.3 * 5000 / 7000.0 + 0.2 * 5000 / 8000.0, third = 1 - first - second;
            Assert.Equal(0.5 * first + 0.3 * second + 0.2 * third, ICM.ComputeDollarEquity(stacks, 0), 9);
            Assert.Equal(1.0, Enumerable.Range(0, 3).Sum(i => ICM.ComputeDollarEquity(stacks, i)), 9);
            // A busted player takes the last paid place.
            Assert.Equal(0.2, ICM.ComputeDollarEquity(new[] { 6000, 4000, 0 }, 2), 9);
            Assert.Equal(5000, ICM.ComputeChipEquity(stacks, 0));
        }

        [Fact]
        public void Fast_icm_traces_fewer_places_on_deep_payouts()
        {
            ICM.Initialize();
            ICM.Payouts = new double[] { 0.30, 0.20, 0.15, 0.12, 0.10, 0.08, 0.05 };
            int[] stacks = { 900, 1400, 2200, 3100, 1800, 2600, 700, 1500, 800 };
            ICM.FastICM = false;
            ICM.HIT_COUNT = 0;
            double slow = ICM.ComputeDollarEquity(stacks, 3);
            long slowHits = ICM.HIT_COUNT;
            ICM.FastICM = true;
            ICM.HIT_COUNT = 0;
            double fast = ICM.ComputeDollarEquity(stacks, 3);
            Assert.True(ICM.HIT_COUNT < slowHits / 10);
            // The places past the depth are shared out by stack instead of traced.
            Assert.Equal(slow, fast, 2);
        }

        [Fact]
        public void Hand_ranking_orders_the_169_hands_and_converts_ranges()
        {
            var hands = Ranking.Hands;
            Assert.Equal(169, hands.Distinct().Count());
            Assert.Equal("AA", hands[0]);
            Assert.Equal("32o", hands[168]);
            Assert.True(Ranking.ToHandRank("KhKd") < Ranking.ToHandRank("AKo"));
            Assert.Equal(1326, hands.Sum(h => DeckUtil.GetHandCount(h)));
            Assert.Equal(1.0, Ranking.ToHandRange(169));
            Assert.Equal(0, Ranking.ToHandRank(0.0));
            Assert.Equal(42, Ranking.ToHandRank(Ranking.ToHandRange(42)));

            var range = new HandRange(Ranking.ToHandRange(10));
            Assert.Equal(10, Ranking.ToHandRank(range.IncludeRange));
            // The top ten (77+, AKs, AQs) and the band between ranks 10 and 40, described by rows of the grid.
            Assert.Equal("77+,AQs+", range.LongDescription);
            Assert.Equal("55-66,A5,A7+,A3s-AJs,KT+,K9s+,QJ,Q9s+", new HandRange(Ranking.ToHandRange(40), Ranking.ToHandRange(10)).LongDescription);
            // The full range holds every hand, the last one too.
            Assert.Equal(169, new HandRange(1.0).IncludeRangeHandRank);
            Assert.Equal("All hands", new HandRange(1.0).LongDescription);
        }

        [Fact]
        public void Win_rates_split_ties_and_use_card_removal()
        {
            // Aces against any hand win about 85 %; the seats' shares add up to one.
            double aces = Ranking.GetWinRate(0, "AhAd", 169, 0);
            Assert.InRange(aces, 0.83, 0.87);
            Assert.Equal(1.0, aces + Ranking.GetWinRate(1, "AhAd", 169, 0), 9);
            // Ah Kd against the other aces (range rank 1 = AA) wins only about 7 %.
            Assert.InRange(Ranking.GetWinRate(0, "AhKd", 1, 0), 0.05, 0.10);
            double three = Ranking.GetWinRate(0, "QsQh", 20, 0, 60, 0) + Ranking.GetWinRate(1, "QsQh", 20, 0, 60, 0) + Ranking.GetWinRate(2, "QsQh", 20, 0, 60, 0);
            Assert.Equal(1.0, three, 9);
            Assert.True(Ranking.GetWinRate(0, 10, 0, 169, 0) > 0.6);
        }

        [Fact]
        public void Raise_and_raise_to_are_named_apart_and_read_back()
        {
            foreach (Action.ActionType type in new[] { Action.ActionType.Raise, Action.ActionType.RaiseTo })
                Assert.Equal(type, Action.TypeFromString(new Action(type).TypeString));
            Assert.Equal("Raise 600", new Action(Action.ActionType.Raise, 0, 600).ToString());
        }

        [Fact]
        public void A_saved_action_reads_back_its_type_position_and_amount()
        {
            var saved = new Action(Action.ActionType.Call, 3, 400).ToElement(new System.Xml.XmlDocument());
            Action read = new Action(saved);
            Assert.Equal(Action.ActionType.Call, read.Type);
            Assert.Equal(3, read.Index);
            Assert.Equal(400, read.Amount);
        }

        [Fact]
        public void Seven_card_evaluation_ranks_the_hand_categories()
        {
            ulong Cards(string s) => DeckUtil.StringToCards(s).Aggregate(0UL, (m, c) => m | 1UL << DeckUtil.CardToInt(c));
            int wheel = DeckUtil.Evaluate(Cards("Ah2d3c4s5h9dKc"));
            int sixHigh = DeckUtil.Evaluate(Cards("2d3c4s5h6h9dKc"));
            int flush = DeckUtil.Evaluate(Cards("2h7h9hJhKh3c3d"));
            int fullHouse = DeckUtil.Evaluate(Cards("3h3c3d9h9cKhAh"));
            int twoPair = DeckUtil.Evaluate(Cards("AhAdKcKs2c2d7h"));
            int twoPairQueenKicker = DeckUtil.Evaluate(Cards("AhAdKcKs2c2dQh"));
            Assert.True(wheel < sixHigh && sixHigh < flush && flush < fullHouse);
            Assert.True(twoPair < twoPairQueenKicker && twoPairQueenKicker < wheel);
        }
    }
}

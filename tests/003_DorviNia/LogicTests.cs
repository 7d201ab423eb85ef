using System.Linq;
using DorviNia;
using HoldemHand;
using Xunit;

namespace Tests.DorviNia
{
    /// <summary>The non-UI logic under the screens (WPF itself cannot load under Mono).</summary>
    public class LogicTests
    {
        static HandClassificationCategory Classify(string pocket, string board, Street street)
        {
            return new HandClassifier(Hand.ParseHand(pocket), Hand.ParseHand(board)).ClassifyHand(street).Category;
        }

        [Theory]
        [InlineData("7s7h", "7d2cKh", Street.Flop, HandClassificationCategory.TwoPairOrBetter)]   // set
        [InlineData("KsQs", "2s7sKd", Street.Flop, HandClassificationCategory.GoodDraw)]          // flush draw beats top pair
        [InlineData("8h9c", "6d7sKd", Street.Flop, HandClassificationCategory.GoodDraw)]          // open-ended
        [InlineData("8h9c", "6d7sKd2c3h", Street.River, HandClassificationCategory.Nothing)]      // no draws on the river
        [InlineData("AhQc", "Ad7s2c", Street.Flop, HandClassificationCategory.TP_GKorBetter)]
        [InlineData("QsQh", "Jd7s2c", Street.Flop, HandClassificationCategory.TP_GKorBetter)]     // overpair
        [InlineData("Ah5c", "Ad7s2c", Street.Flop, HandClassificationCategory.TPWK)]
        [InlineData("7h5c", "Ad7s2c", Street.Flop, HandClassificationCategory.Pair)]
        [InlineData("Ah5c", "7d7s2c", Street.Flop, HandClassificationCategory.Nothing)]           // the board's pair only
        [InlineData("Ah7c", "7d7s2c2h", Street.Turn, HandClassificationCategory.TwoPairOrBetter)] // trips
        public void HandsAreClassifiedByWhatTheHoleCardsMake(string pocket, string board, Street street, HandClassificationCategory expected)
        {
            Assert.Equal(expected, Classify(pocket, board, street));
        }

        /// <summary>PostFlopCombinations: every pocket left beside a flop, by category.</summary>
        [Fact]
        public void PostFlopCombinationCountsOnARainbowFlop()
        {
            ulong board = Hand.ParseHand("2c7dKh");
            var pockets = Hand.Hands(0, board, 2).ToList();
            Assert.Equal(1176, pockets.Count);

            var byCategory = pockets.GroupBy(p => new HandClassifier(p, board).ClassifyHand(Street.Flop).Category).ToDictionary(g => g.Key, g => g.Count());
            // sets: 3 pocket pairs x 3 combos; two pair: 3 rank pairs x 3 x 3 combos
            Assert.Equal(9 + 27, byCategory[HandClassificationCategory.TwoPairOrBetter]);
            Assert.Equal(1176, byCategory.Values.Sum());
        }

        /// <summary>Preflop Equity of a range chart: the hand entered against one position's range grid.</summary>
        [Fact]
        public void PreflopEquityAgainstARangeOfStartingHands()
        {
            var range = new int[6, 13, 13];
            range[5, 1, 1] = 3;                                                         // the button played KK only
            Assert.InRange(PreflopEquityCalculator.Equity(Hand.ParseHand("AsAh"), range, 5, 20000), 0.80, 0.84);
            range[5, 1, 1] = 0;
            range[5, 0, 1] = 2;                                                         // AKs (above the diagonal), not AKo
            Assert.InRange(PreflopEquityCalculator.Equity(Hand.ParseHand("AsAh"), range, 5, 20000), 0.86, 0.90);   // AKo: 0.93
        }

        [Fact]
        public void HslConversionsKeepTheColourAndMoveLightness()
        {
            var red = HslColor.FromArgb(255, 255, 0, 0);
            Assert.Equal(0, red.H, 3);
            Assert.Equal(1, red.S, 3);
            Assert.Equal(0.5, red.L, 3);
            Assert.Equal(new byte[] { 255, 153, 0, 0 }, red.Darken(0.2).ToArgb());
            Assert.Equal(new byte[] { 255, 255, 255, 255 }, red.Lighten(0.8).ToArgb());
            Assert.Equal(new byte[] { 128, 0x47, 0x7B, 0xF8 }, HslColor.FromArgb(128, 0x47, 0x7B, 0xF8).ToArgb());
        }

        /// <summary>One AutoRate rule condition; the rule class itself holds a WPF Image and cannot load under Mono.</summary>
        [Fact]
        public void AutoRateConditionsNeedTheSampleAndCompareOneStat()
        {
            var between = new AutoRateCondition { AutoRateStat = AutoRateStats.PFR, Operator = AutoRateOperators.Between, MinValue = 15, MaxValue = 25, MinSamples = 50 };
            Assert.True(between.Evaluate(40, 25, 0, 0, 0, 0, 0, 0, 50));
            Assert.False(between.Evaluate(40, 25.1m, 0, 0, 0, 0, 0, 0, 50));
            Assert.False(between.Evaluate(40, 20, 0, 0, 0, 0, 0, 0, 49));
            var af = new AutoRateCondition { AutoRateStat = AutoRateStats.AF, Operator = AutoRateOperators.GT, MinValue = 3 };
            Assert.False(af.Evaluate(0, 0, 0, 0, 3, 0, 0, 0, 0));
            Assert.True(af.Evaluate(0, 0, 0, 0, 3.5m, 0, 0, 0, 0));
        }
    }
}

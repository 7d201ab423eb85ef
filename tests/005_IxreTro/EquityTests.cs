using System;
using IxreTro;
using Xunit;

namespace Tests.IxreTro
{
    public class EquityTests
    {
        static ulong Mask(string cards)
        {
            int n = 0;
            return HandEquity.ExtractInfoFromHand(cards, ref n);
        }

        static uint Value(string cards) => HandEquity.Evaluate(Mask(cards), cards.Replace(" ", "").Length / 2);

        [Fact]
        public void Evaluate_orders_every_hand_type_and_finds_ties()
        {
            string[] ascending =
            {
                "Ah Kd 9c 7s 3h 2d 4c",   // high card
                "Ah Ad 9c 7s 3h 2d Tc",   // pair
                "Ah Ad 9c 9s 3h 2d Tc",   // two pair
                "Ah Ad As 9s 3h 2d Tc",   // trips
                "Ah 2d 3c 4s 5h Kd Qc",   // wheel straight
                "9h Td Jc Qs Kh 2d 3c",   // king-high straight
                "Ah 9h 7h 4h 2h Kd Qc",   // flush
                "Ah Ad As 9s 9h 2d Tc",   // full house
                "Ah Ad As Ac 9h 2d Tc",   // quads
                "Ah 2h 3h 4h 5h Kd Qc",   // straight flush
            };
            for (int i = 1; i < ascending.Length; i++)
                Assert.True(Value(ascending[i]) > Value(ascending[i - 1]), ascending[i]);
            Assert.Equal((uint)Calculator.HandTypes.FullHouse, Value("Ah Ad As 9s 9h 9d Tc") >> 24);

            // Same five best cards with different suits tie; a better kicker wins.
            Assert.Equal(Value("Ah Kd 9c 9s 3h"), Value("As Kc 9d 9h 3c"));
            Assert.True(Value("Ah Kd 9c 9s 3h") > Value("Ah Qd 9c 9s 3h"));
            // Two pair takes the best kicker from the third pair.
            Assert.Equal(Value("Ah Ad Kc Ks Qh Qd 2c"), Value("Ah Ad Kc Ks Qh 3d 2c"));
        }

        [Fact]
        public void GetHandValue_gives_the_made_hand_bands_and_Omaha_uses_two_hole_cards()
        {
            Assert.InRange(HandEnumerator.GetHandValue("AhAd", "As9c2d").MadeHandValue, 60, 69);
            Assert.InRange(HandEnumerator.GetHandValue("AhKh", "Qh9h2h").MadeHandValue, 100, 108);

            // Four hearts in the pocket and one on the board make no flush in Omaha: the pair of
            // aces (pocket ace with board ace) is the best hand.
            PokerHandValue omaha = HandEnumerator.GetOmahaHandValue("AhKhQhJh", "As7h2c");
            Assert.InRange(omaha.MadeHandValue, 20, 32);
            Assert.InRange(HandEnumerator.GetOmahaHandValue("AhKh7c8d", "Qh9h2h").MadeHandValue, 100, 108);
        }

        [Fact]
        public void Omaha_low_needs_two_pocket_and_three_board_cards_of_eight_or_less()
        {
            uint hi, lo;
            Assert.Equal(0, HandEquity.StdDeck_OmahaHiLow8_EVAL(Mask("Ah 2c Kd Ks"), Mask("3h 5d 8c Qs Jh"), out hi, out lo, true));
            Assert.Equal(0x85321u, lo);   // 8-5-3-2-A
            Assert.Equal((uint)Calculator.HandTypes.Pair, hi >> 24);

            HandEquity.StdDeck_OmahaHiLow8_EVAL(Mask("Ah 2c Kd Ks"), Mask("3h 9d Tc Qs Jh"), out hi, out lo, true);
            Assert.Equal(HandEquity.LowHandVal_NOTHING, lo);
            // Five low cards with only one from the pocket are no low either.
            HandEquity.StdDeck_OmahaHiLow8_EVAL(Mask("Ah Kc Kd Ks"), Mask("3h 4d 5c 6s Jh"), out hi, out lo, true);
            Assert.Equal(HandEquity.LowHandVal_NOTHING, lo);
        }

        [Fact]
        public void Flop_equity_counts_every_turn_and_river()
        {
            // Aces against fives on Ac 5s Kh: the fives win only with the last five (5d) and
            // without the last ace (Ah): 44 - 1 of the 990 turn and river pairs.
            ulong[] pockets = { Mask("As Ad"), Mask("5c 5h") };
            int boards, actual;
            int[] counts = IcmEv.GetOrderCounts(pockets, Mask("Ac 5s Kh"), 0, pockets[0] | pockets[1], out boards, out actual);
            Assert.Equal(990, boards);
            Assert.Equal(new[] { 947, 43, 0 }, counts);
        }

        [Fact]
        public void Preflop_equity_table_matches_an_enumeration_of_all_boards()
        {
            decimal[] table = HandEquity.GetEquityVersusSingleHand("AhAd", "KcKs");
            ulong[] pockets = { Mask("Ah Ad"), Mask("Kc Ks") };
            int boards, actual;
            int[] counts = IcmEv.GetOrderCounts(pockets, 0, 0, pockets[0] | pockets[1], out boards, out actual);
            Assert.Equal(1712304, boards);
            Assert.Equal((decimal)counts[0] / boards, table[0]);
            Assert.Equal((decimal)counts[1] / boards, table[1]);
            Assert.Equal((decimal)counts[2] / boards, table[2]);
            Assert.InRange(table[0], 0.81m, 0.83m);
            // The same suit pattern reads the same entry.
            Assert.Equal(table[0], HandEquity.GetEquityVersusSingleHand("AsAc", "KhKd")[0]);
        }

        [Fact]
        public void PreFlopEV_averages_the_class_against_class_equity()
        {
            double aaVsKk = HandEquity.PreFlopEV("AA", "KK");
            Assert.InRange(aaVsKk, 0.81, 0.83);
            Assert.Equal(1.0, aaVsKk + HandEquity.PreFlopEV("KK", "AA"), 6);
        }

        [Fact]
        public void GetIcmEvs_splits_the_prizes_by_finishing_chances()
        {
            decimal[] ev = IcmEv.GetIcmEvs(new decimal[] { 50, 30, 20 }, new decimal[] { 50, 30, 20 }, null);
            // Player 1: 1st 50%, 2nd 0.3*50/70 + 0.2*50/80, 3rd the rest.
            decimal second = 0.3m * 50 / 70 + 0.2m * 50 / 80;
            Assert.Equal((double)(0.5m * 50 + second * 30 + (0.5m - second) * 20), (double)ev[0], 6);
            Assert.Equal(100.0, (double)(ev[0] + ev[1] + ev[2]), 6);
            // Equal stacks share equally.
            Assert.All(IcmEv.GetIcmEvs(new decimal[] { 60, 40 }, new decimal[] { 10, 10 }, null), e => Assert.Equal(50m, e));
        }

        [Fact]
        public void GetSngAllInEv_weights_the_prizes_by_the_all_in_equity()
        {
            string text = "";
            decimal[] stacks = { 1000, 1000 };
            decimal[] contributed = { 1000, 1000 };
            decimal[,] ev = IcmEv.GetSngAllInEv(new[] { "AhAd", "KcKs" }, "", "", new[] { 0, 1 }, contributed, stacks,
                new decimal[] { 100, 0 }, 0, new[] { "Anna", "Bert" }, ref text, 0, true);
            decimal[] eq = HandEquity.GetEquityVersusSingleHand("AhAd", "KcKs");
            // Winner takes all: Anna's EV is her share of the pot of prizes; column 0 is EV less the
            // result (she won 100).
            Assert.Equal((double)((eq[0] + eq[2] / 2) * 100 - 100), (double)ev[0, 0], 2);
            Assert.Contains("Anna", text);
        }
    }
}

// Stand-in for the HoldemHand evaluator library: the Hand members DorviNia calls (card parsing, hand masks, the 169
// starting-hand classes); enumeration and evaluation are handed on to 005's evaluator, which uses the same card masks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HoldemHand
{
    public class Hand
    {
        /// <summary>Pairs AA..22, then AKs, AKo, AQs, AQo ... 32s, 32o.</summary>
        public enum PocketHand169Enum
        {
            PocketAA, PocketKK, PocketQQ, PocketJJ, PocketTT, Pocket99, Pocket88, Pocket77, Pocket66, Pocket55, Pocket44, Pocket33,
            Pocket22, PocketAKs, PocketAKo, PocketAQs, PocketAQo, PocketAJs, PocketAJo, PocketATs, PocketATo, PocketA9s, PocketA9o, PocketA8s,
            PocketA8o, PocketA7s, PocketA7o, PocketA6s, PocketA6o, PocketA5s, PocketA5o, PocketA4s, PocketA4o, PocketA3s, PocketA3o, PocketA2s,
            PocketA2o, PocketKQs, PocketKQo, PocketKJs, PocketKJo, PocketKTs, PocketKTo, PocketK9s, PocketK9o, PocketK8s, PocketK8o, PocketK7s,
            PocketK7o, PocketK6s, PocketK6o, PocketK5s, PocketK5o, PocketK4s, PocketK4o, PocketK3s, PocketK3o, PocketK2s, PocketK2o, PocketQJs,
            PocketQJo, PocketQTs, PocketQTo, PocketQ9s, PocketQ9o, PocketQ8s, PocketQ8o, PocketQ7s, PocketQ7o, PocketQ6s, PocketQ6o, PocketQ5s,
            PocketQ5o, PocketQ4s, PocketQ4o, PocketQ3s, PocketQ3o, PocketQ2s, PocketQ2o, PocketJTs, PocketJTo, PocketJ9s, PocketJ9o, PocketJ8s,
            PocketJ8o, PocketJ7s, PocketJ7o, PocketJ6s, PocketJ6o, PocketJ5s, PocketJ5o, PocketJ4s, PocketJ4o, PocketJ3s, PocketJ3o, PocketJ2s,
            PocketJ2o, PocketT9s, PocketT9o, PocketT8s, PocketT8o, PocketT7s, PocketT7o, PocketT6s, PocketT6o, PocketT5s, PocketT5o, PocketT4s,
            PocketT4o, PocketT3s, PocketT3o, PocketT2s, PocketT2o, Pocket98s, Pocket98o, Pocket97s, Pocket97o, Pocket96s, Pocket96o, Pocket95s,
            Pocket95o, Pocket94s, Pocket94o, Pocket93s, Pocket93o, Pocket92s, Pocket92o, Pocket87s, Pocket87o, Pocket86s, Pocket86o, Pocket85s,
            Pocket85o, Pocket84s, Pocket84o, Pocket83s, Pocket83o, Pocket82s, Pocket82o, Pocket76s, Pocket76o, Pocket75s, Pocket75o, Pocket74s,
            Pocket74o, Pocket73s, Pocket73o, Pocket72s, Pocket72o, Pocket65s, Pocket65o, Pocket64s, Pocket64o, Pocket63s, Pocket63o, Pocket62s,
            Pocket62o, Pocket54s, Pocket54o, Pocket53s, Pocket53o, Pocket52s, Pocket52o, Pocket43s, Pocket43o, Pocket42s, Pocket42o, Pocket32s,
            Pocket32o,
        }

        const string Ranks = "23456789TJQKA", Suits = "cdhs";

        /// <summary>Card index = rank (deuce 0 .. ace 12) + 13 * suit (clubs, diamonds, hearts, spades); -1 if unreadable.</summary>
        public static int ParseCard(string card)
        {
            if (card == null || card.Trim().Length != 2) return -1;
            card = card.Trim();
            int rank = Ranks.IndexOf(char.ToUpperInvariant(card[0])), suit = Suits.IndexOf(char.ToLowerInvariant(card[1]));
            return rank < 0 || suit < 0 ? -1 : rank + 13 * suit;
        }

        public static int CardRank(int card) { return card % 13; }

        public static int CardSuit(int card) { return card / 13; }

        /// <summary>Mask of the cards in a string such as "AsKd" or "As Kd 2c".</summary>
        public static ulong ParseHand(string hand)
        {
            string s = hand.Replace(" ", "");
            ulong mask = 0;
            for (int i = 0; i + 1 < s.Length; i += 2)
            {
                int card = ParseCard(s.Substring(i, 2));
                if (card < 0) throw new ArgumentException("Bad card in hand: " + hand);
                mask |= 1UL << card;
            }
            return mask;
        }

        /// <summary>Every mask of n cards that holds the shared cards and none of the dead ones (005's enumeration).</summary>
        public static IEnumerable<ulong> Hands(ulong shared, ulong dead, int numberOfCards)
        {
            return IxreTro.Calculator.NextMaskIterator(shared, dead, numberOfCards);
        }

        /// <summary>trials random completions of the shared cards to n cards, none of them dead (005's random enumeration).</summary>
        public static IEnumerable<ulong> RandomHands(ulong shared, ulong dead, int numberOfCards, int trials)
        {
            return IxreTro.HandEquity.Hands(shared, dead, numberOfCards, trials);
        }

        /// <summary>Hand value of 005's evaluator: type (0 high card .. 8 straight flush) shifted by 24, then the ranks; higher wins.</summary>
        public static uint Evaluate(ulong cards, int numberOfCards)
        {
            return IxreTro.HandEquity.Evaluate(cards, numberOfCards);
        }

        /// <summary>Starting-hand class of a two-card mask.</summary>
        public static PocketHand169Enum PocketHand169Type(ulong mask)
        {
            int[] cards = Enumerable.Range(0, 52).Where(c => (mask >> c & 1) != 0).ToArray();
            if (cards.Length != 2) throw new ArgumentException("Not a two-card hand");
            int hi = Math.Max(CardRank(cards[0]), CardRank(cards[1])), lo = Math.Min(CardRank(cards[0]), CardRank(cards[1]));
            if (hi == lo) return (PocketHand169Enum)(12 - hi);
            bool suited = CardSuit(cards[0]) == CardSuit(cards[1]);
            return (PocketHand169Enum)(13 + 2 * (78 - hi * (hi + 1) / 2 + hi - 1 - lo) + (suited ? 0 : 1));
        }
    }
}

/*
 * Holds the hole cards of one hand (two or four) in a list and classifies them. The string
 * constructor or the AddCard overloads fill the list. ToShortString turns it into a rank-ordered
 * code with a suit suffix, and HandGroup, HandGroupOmaha and GetHoleCardValueInt all build on that
 * code. HandGroupOmaha also sorts the numeric ranks to find pairs, trips and quads, then matches
 * the four rank letters against fixed tables in a set priority order.
 * GetLookupIndexVersusSingleHand compares two two-card hands by adding an EVCardsOffset base
 * offset to an index of how their suits overlap.
 */
namespace IxreTro
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class Cards
    {
        /// <summary>
        /// Cards stay in insertion order. Most members read indexes 0 and 1 directly whenever the
        /// count is not zero or four, so a one-card hand can throw inside them.
        /// </summary>
        private List<Card> cards = new List<Card>();

        /// <summary>
        /// Constructors
        /// </summary>
        public Cards(string HoleCardString)
        {
            // Pad in the middle with a comma for better var length
            if (HoleCardString.Length == 4)
                HoleCardString = HoleCardString.Substring(0, 2) + "," + HoleCardString.Substring(2, 2);
            else if (HoleCardString.Length == 8)
                HoleCardString = HoleCardString.Substring(0, 2) + "," + HoleCardString.Substring(2, 2) + "," +
                                 HoleCardString.Substring(4, 2) + "," + HoleCardString.Substring(6, 2);

            // After padding, each card sits at offset 0, 3, 6 or 9 with one separator character
            // between cards, so "AhKd" becomes "Ah,Kd" and the two Substring calls take "Ah" and
            // "Kd". Any single character can act as the separator because position 2 is skipped. A
            // string shorter than five characters that is not exactly four long makes Substring
            // throw.
            this.cards.Add(new Card(HoleCardString.Substring(0, 2)));
            this.cards.Add(new Card(HoleCardString.Substring(3, 2)));

            // Only an 11-character string adds the third and fourth cards, and an 8-character
            // input was padded to 11 above. Any other length keeps just two cards, so a
            // 7-character string yields a two-card hand.
            if (HoleCardString.Length == 11)
            {
                this.cards.Add(new Card(HoleCardString.Substring(6, 2)));
                this.cards.Add(new Card(HoleCardString.Substring(9, 2)));
            }
        }
        /// <summary>
        /// Leaves the list empty; cards arrive later through AddCard or by assigning the indexer at
        /// index CardCount.
        /// </summary>
        public Cards()
        {
        }

        /// <summary>
        /// Four-card grouping. The checks run from strongest shape to weakest, and the first match
        /// wins, so their order is part of the result. Any exception inside falls to the catch and
        /// yields "Other Hands".
        /// </summary>
        public string HandGroupOmaha
        {
            get
            {
                try
                {
                    // Two-card hands and partial hands are never classified here.
                    if (this.cards.Count < 4) return "Other Hands";

                    string hand = this.ToShortString();
                    // Trims a suffix such as "ss", "as" or "o" so only the four rank letters
                    // remain for the wrap tables. For example "AKQJss" becomes "AKQJ".
                    if (hand.Length > 4) hand = hand.Remove(4);

                    // Only the first four cards are read, even if more were added.
                    int[] iCards = new int[4] { 
                        this.cards[0].GetCardValue(true), 
                        this.cards[1].GetCardValue(true),
                        this.cards[2].GetCardValue(true), 
                        this.cards[3].GetCardValue(true)};
                    Array.Sort(iCards);
                    // Sorting and then reversing gives descending order, so iCards[0] is the
                    // highest rank and equal ranks sit next to each other, which every helper
                    // below depends on.
                    Array.Reverse(iCards);

                    // Quads also satisfy isTrips and isDoublePair, so they must be tested first.
                    if (isQuads(iCards)) return "Quads";
                    if (isTrips(iCards)) return "Trips";
                    // Double pairs are split by the rank at iCards[0]. That is 14 for "with Aces",
                    // 11 to 13 for High, 8 to 10 for Medium and below 8 for Low. For example
                    // K,K,5,5 has 13 at the top and returns "High Double Pair".
                    if (isDoublePair(iCards) && isAceHigh(iCards)) return "Double Pair with Aces";
                    if (isDoublePair(iCards) && isJtoKHigh(iCards)) return "High Double Pair";
                    if (isDoublePair(iCards) && isMidHigh(iCards)) return "Medium Double Pair";
                    if (isDoublePair(iCards) && isLowHigh(iCards)) return "Low Double Pair";
                    string h;
                    // Only a single pair of rank 12 or more is caught here, because double pairs
                    // were handled above. The result is a rank letter from CommonFunctions, and
                    // any letter other than A, K or Q falls to "One Pair".
                    if (isOnePairHigh(iCards) != "")
                    {
                        h = isOnePairHigh(iCards);
                        switch (h)
                        {
                            case "A":
                                return "Pocket Aces";
                            case "K":
                                return "Pocket Kings";
                            case "Q":
                                return "Pocket Queens";
                            default: return "One Pair";
                        }
                    }
                    // The wrap tables are consulted before low pairs. A hand such as JJT9
                    // therefore returns "High Pair wraps" and never reaches "Pocket Jacks".
                    if (isHighPairWrap(hand)) return "High Pair wraps";
                    if (isHighWrap(hand)) return "High wraps";
                    if (isMiddleWrap(hand)) return "Middle wraps";
                    if (isLowWrap(hand)) return "Low wraps";
                    if (isHighGapWrap(hand)) return "High Gap wrap";
                    if (isMiddleGapWrap(hand)) return "Middle Gap wrap";
                    if (isLowGapWrap(hand)) return "Low Gap wrap";
                    if (isMiddlePairWrap(hand)) return "Middle Pair wraps";
                    if (isLowPairWrap(hand)) return "Low Pair wraps";
                    if (isHighPairGapWrap(hand)) return "High Pair Gap wraps";
                    if (isMiddlePairGapWrap(hand)) return "Middle Pair Gap wraps";
                    if (isLowPairGapWrap(hand)) return "Low Pair Gap wraps";
                    if (isAceWrap(hand)) return "Ace wraps";
                    if (isAceGapWrap(hand)) return "Ace Gap wraps";
                    // Pairs below rank 12 are named only when no wrap table matched.
                    if (isOnePairLow(iCards) != "")
                    {
                        h = isOnePairLow(iCards);
                        switch (h)
                        {
                            case "J":
                                return "Pocket Jacks";
                            case "T":
                                return "Pocket Tens";
                            case "9":
                                return "Pocket Nines";
                            case "8":
                                return "Pocket Eights";
                            case "7":
                                return "Pocket Sevens";
                            case "6":
                                return "Pocket Sixes";
                            case "5":
                                return "Pocket Fives";
                            case "4":
                                return "Pocket Fours";
                            case "3":
                                return "Pocket Threes";
                            case "2":
                                return "Pocket Twos";
                            // A letter missing from this list, which depends on what
                            // CommonFunctions returns, is grouped as "Other Hands".
                            default: 
                                return "Other Hands";
                        }
                    }

                    return "Other Hands";
                }
                catch
                {
                    return "Other Hands";
                }
            }
        }

        /// <summary>
        /// Two-card grouping keyed on the short code. Pairs carry no suffix because ToShortString
        /// adds "o" only when the ranks differ.
        /// </summary>
        public string HandGroup
        {
            get
            {
                switch (this.ToShortString())
                {
                    case "AA": {
                        return "Pocket Aces";
                    }
                    case "KK": case "QQ": case "JJ": {
                        return "Big Pairs";
                    }
                    case "TT": case "99": case "88": case "77": {
                        return "Medium Pairs";
                    }
                    case "66": case "55": case "44": case "33": case "22": {
                        return "Low Pairs";
                    }
                    case "AKs": case "AQs": case "AKo": case "AQo": {
                        return "Big Ace Hands";
                    }
                    case "KQs": case "QJs": case "JTs": case "T9s": case "98s": case "87s": case "76s": case "65s":
                    case "54s": {
                        return "Suited Connectors";
                    }
                    case "KJs": case "QTs": case "J9s": case "T8s": case "97s": case "86s": case "75s":
                    case "64s": {
                        return "Suited One Gappers";
                    }
                    case "KTs": case "Q9s": case "J8s": case "T7s": case "96s": case "85s": case "74s":
                    case "63s": {
                        return "Suited Two Gappers";
                    }
                    case "AJs": case "ATs": case "A9s": case "A8s": case "A7s": case "A6s": case "A5s": case "A4s":
                    case "A3s": case "A2s": {
                        return "Suited Aces";
                    }
                    case "KQo": case "QJo": case "JTo": case "T9o": case "98o": case "87o": case "76o": case "65o":
                    case "54o": {
                        return "Non Suited Connectors";
                    }
                    case "KJo": case "QTo": case "J9o": case "T8o": case "97o": case "86o": case "75o":
                    case "64o": {
                        return "Non Suited One Gappers";
                    }
                    case "KTo": case "Q9o": case "J8o": case "T7o": case "96o": case "85o": case "74o":
                    case "63o": {
                        return "Non Suited Two Gappers";
                    }
                    case "AJo": case "ATo": case "A9o": case "A8o": case "A7o": case "A6o": case "A5o": case "A4o":
                    case "A3o": case "A2o": {
                        return "Non Suited Aces";
                    }
                    default: {
                        // Four-card hands, empty hands and unlisted two-card codes end up here.
                        // IsSuited is false for four cards, so those hands get "Other Non Suited
                        // Hands".
                        if (this.IsSuited)
                            return "Other Suited Hands";
                        return "Other Non Suited Hands";
                    }
                }
            }
        }

        /// <summary>
        /// Compares the suits of the first two cards only. An empty list and a four-card list both
        /// return false before indexing, and a one-card list throws when index 1 is read.
        /// </summary>
        public bool IsSuited
        {
            get
            {
                if (this.cards.Count == 0)
                {
                    return false;
                }
                else if (this.cards.Count == 4)
                {
                    return false;
                }
                else
                {
                    return (this.cards[0].SuitType() == this.cards[1].SuitType());
                }
            }
        }

        /// <summary>
        /// Same shape as IsSuited but compares CardType. Four-card hands report false even if they
        /// hold a pair, which keeps the pair logic below limited to two-card hands.
        /// </summary>
        public bool IsPaired
        {
            get
            {
                if (this.cards.Count == 0)
                {
                    return false;
                }
                else if (this.cards.Count == 4)
                {
                    return false;
                }
                else
                {
                    return (this.cards[0].CardType() == this.cards[1].CardType());
                }
            }
        }

        public Card this[int index]
        {
            get
            {
                // An index at or past the end returns a placeholder with CardInValid and InValid
                // instead of throwing. A negative index still reaches the list and throws.
                if (index + 1 > this.cards.Count)
                {
                    return new Card(CardTypeEnum.CardInValid, SuitTypeEnum.InValid);
                }
                else
                {
                    return this.cards[index];
                }
            }

            set
            {
                // Assigning at exactly CardCount appends. Any other index replaces an existing
                // card, and the list throws if that index is out of range.
                if (index == this.cards.Count)
                {
                    this.AddCard(value);
                }
                else
                {
                    this.cards[index] = value;
                }
            }
        }

        public int CardCount
        {
            get
            {
                return this.cards.Count;
            }
        }

        /// <summary>
        /// Builds a compact code: rank letters highest first, followed by a suit suffix. Counts
        /// other than 0, 2 or 4 return "".
        /// </summary>
        public string ToShortString()
        {
            string hStr = "";
            try
            {
                if (this.cards.Count == 0)
                {
                    return "";
                }
                else if (this.cards.Count == 2)
                {
                    // An invalid card anywhere gives "" rather than a partial code.
                    if (this.cards[0].CardType() == CardTypeEnum.CardInValid || this.cards[1].CardType() == CardTypeEnum.CardInValid)
                    {
                        return "";
                    }
                    // Puts the higher-valued card first. For a pair, either branch produces the
                    // same two letters.
                    if (this.cards[0].GetCardValue(true) > this.cards[1].GetCardValue(true))
                        hStr = this.cards[0].ToString().Substring(0, 1) + this.cards[1].ToString().Substring(0, 1);
                    else
                        hStr = this.cards[1].ToString().Substring(0, 1) + this.cards[0].ToString().Substring(0, 1);

                    // "s" when the suits match, "o" when the suits and ranks both differ, and no
                    // suffix for a pair. For example, Kd with Ah gives "AKo".
                    if (this.cards[0].SuitType() == this.cards[1].SuitType())
                        hStr += "s";
                    else if (this.cards[0].GetCardValue(true) != this.cards[1].GetCardValue(true))
                        hStr += "o";
                }
                else if (this.cards.Count == 4)
                {
                    if (this.cards[0].CardType() == CardTypeEnum.CardInValid || this.cards[1].CardType() == CardTypeEnum.CardInValid ||
                        this.cards[2].CardType() == CardTypeEnum.CardInValid || this.cards[3].CardType() == CardTypeEnum.CardInValid)
                    {
                        return "";
                    }
                    List<int> iCards = new List<int>();
                    iCards.Add(this.cards[0].GetCardValue(true));
                    iCards.Add(this.cards[1].GetCardValue(true));
                    iCards.Add(this.cards[2].GetCardValue(true));
                    iCards.Add(this.cards[3].GetCardValue(true));
                    iCards.Sort();
                    // The list is sorted ascending, so reading indexes 3 down to 0 emits the ranks
                    // highest first, matching the table keys used by HandGroupOmaha.
                    hStr = CommonFunctions.GetCardStringFromInt(iCards[3]) + CommonFunctions.GetCardStringFromInt(iCards[2]) + 
                           CommonFunctions.GetCardStringFromInt(iCards[1]) + CommonFunctions.GetCardStringFromInt(iCards[0]);

                    // Counts cards per suit letter; each key is added once with 0 and then
                    // incremented once per card.
                    Dictionary<string, int> suits = new Dictionary<string, int>();
                    suits.Add(cards[0].GetSuitLetter(), 0);
                    if (!suits.ContainsKey(cards[1].GetSuitLetter())) suits.Add(cards[1].GetSuitLetter(), 0);
                    if (!suits.ContainsKey(cards[2].GetSuitLetter())) suits.Add(cards[2].GetSuitLetter(), 0);
                    if (!suits.ContainsKey(cards[3].GetSuitLetter())) suits.Add(cards[3].GetSuitLetter(), 0);
                    suits[cards[0].GetSuitLetter()]++;
                    suits[cards[1].GetSuitLetter()]++;
                    suits[cards[2].GetSuitLetter()]++;
                    suits[cards[3].GetSuitLetter()]++;

                    // Set when an ace shares its suit with at least one other card in the hand.
                    bool cardIsAce = false;
                    if (cards[0].GetCardValue(true) == 14 && suits[cards[0].GetSuitLetter()] > 1) cardIsAce = true;
                    if (cards[1].GetCardValue(true) == 14 && suits[cards[1].GetSuitLetter()] > 1) cardIsAce = true;
                    if (cards[2].GetCardValue(true) == 14 && suits[cards[2].GetSuitLetter()] > 1) cardIsAce = true;
                    if (cards[3].GetCardValue(true) == 14 && suits[cards[3].GetSuitLetter()] > 1) cardIsAce = true;

                    bool cardIsDoubleSuited = true;
                    bool cardIsMixed = false;
                    // Double suited needs exactly two suits with two cards each. A 3-1 split over
                    // two suits is not double suited.
                    if (suits.Count == 2)
                    {
                        foreach (KeyValuePair<string, int> kvp in suits)
                        {
                            if (kvp.Value != 2) cardIsDoubleSuited = false;
                        }
                    }
                    else
                    {
                        cardIsDoubleSuited = false;
                        // Four different suits marks the hand as mixed. Three suits leaves no
                        // suffix at all.
                        if (suits.Count == 4) cardIsMixed = true;
                    }

                    // "ss" takes priority over "as". As Ks 7d 6d splits two and two, so it gets
                    // "ss". Ah Kh 7h 6d splits three and one, so it gets "as". 9h 8h 7d 6c gets no
                    // suffix.
                    if (cardIsDoubleSuited)
                        hStr += "ss";
                    else if (cardIsAce)
                        hStr += "as";
                    else if (cardIsMixed)
                        hStr += "o";
                }
            }
            catch { }
            // An exception is swallowed and whatever had been built so far, possibly "", is
            // returned.
            return hStr;
        }

        /// <summary>
        /// The numeric value comes entirely from the short code, so it inherits its "" result for
        /// invalid or odd-sized hands.
        /// </summary>
        public int GetHoleCardValueInt()
        {
            string hStr = this.ToShortString();
            return CommonFunctions.GetHoleCardValueInt(hStr);
        }

        public override string ToString()
        {
            StringBuilder instrHand = new StringBuilder();
            // Joins the card strings with no separator, in insertion order.
            for (int i = 0; i < this.cards.Count; i++)
            {
                instrHand.Append(this.cards[i].ToString());
            }
            return instrHand.ToString();
        }

        /// <summary>
        /// Looks at the first two cards only, placing the higher one first with a space between. A
        /// one-card hand throws on index 1 and returns "" through the catch.
        /// </summary>
        public string ToOrderedString()
        {
            string instrHand = "";
            try
            {
                if (this.cards.Count == 0)
                {
                    return "";
                }
                else
                {
                    if (this.cards[0].GetCardValue(true) > this.cards[1].GetCardValue(true))
                        instrHand = this.cards[0].ToString() + " " + this.cards[1].ToString();
                    else
                        instrHand = this.cards[1].ToString() + " " + this.cards[0].ToString();
                }
            }
            catch
            { }
            return instrHand;
        }

        public int GetLookupIndexVersusSingleHand(Cards other)
        {
            // Adds the base offset to the suit-overlap group and doubles the sum, so every result
            // is even. For example, a base of 100 with group 3 gives 206.
            return (GetLookupIndex_BaseOffset(other) + GetLookupIndex_GroupingOffset(other)) * 2;
        }
        /// <summary>
        /// Picks one column of the other hand's EVCardsOffset entry by this hand's category. Paired
        /// is tested first, so a pair never uses VsSuited.
        /// </summary>
        private int GetLookupIndex_BaseOffset(Cards other)
        {
            if (this.IsPaired)
                return EVCardsOffset.From(this).Offset + EVCardsOffset.From(other).VsPair;
            else if (this.IsSuited)
                return EVCardsOffset.From(this).Offset + EVCardsOffset.From(other).VsSuited;
            else
                return EVCardsOffset.From(this).Offset + EVCardsOffset.From(other).VsOffsuit;
        }
        private int GetLookupIndex_GroupingOffset(Cards other)
        {
            // since cards have been carefully organized highest on left to lowest on right, this ordering will cover all cases
            SuitTypeEnum h1s1 = cards[0].SuitType();
            // h1s1 and h2s1 mean the suit of the higher card, and h1s2 and h2s2 the suit of the
            // lower card. The swaps below restore that order when the list holds the lower card
            // first.
            SuitTypeEnum h1s2 = cards[1].SuitType();
            SuitTypeEnum h2s1 = other.cards[0].SuitType();
            SuitTypeEnum h2s2 = other.cards[1].SuitType();

            // Ties, as in a pair, keep the stored order because the test is strict less-than.
            if (cards[0].GetCardValue(true) < cards[1].GetCardValue(true))
            {
                h1s1 = cards[1].SuitType();
                h1s2 = cards[0].SuitType();
            }
            if (other.cards[0].GetCardValue(true) < other.cards[1].GetCardValue(true))
            {
                h2s1 = other.cards[1].SuitType();
                h2s2 = other.cards[0].SuitType();
            }

            // paired - paired
            // paired - suited
            // paired - nonsuited            
            if (this.IsPaired)
            {
                if (other.IsPaired)
                {
                    // Counts matches over all four pairings of suits. Hearts and spades against
                    // hearts and spades gives 2: the high suits match and the low suits match,
                    // while the crossed pairings do not.
                    int retVal = 0;
                    if (h1s1 == h2s1) retVal++;
                    if (h1s2 == h2s2) retVal++;
                    if (h1s1 == h2s2) retVal++;
                    if (h1s2 == h2s1) retVal++;
                    return retVal;
                }
                else if (other.IsSuited)
                {
                    // 1 when the suited hand's suit is one of the pair's two suits.
                    if (h1s1 == h2s1 || h1s2 == h2s1)
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    // The other hand's high-card suit inside the pair counts more than its
                    // low-card suit: both give 3, high only gives 2, low only gives 1.
                    bool firstMatch = false;
                    bool secondMatch = false;
                    if (h1s1 == h2s1 || h1s2 == h2s1)
                        firstMatch = true;
                    if (h1s1 == h2s2 || h1s2 == h2s2)
                        secondMatch = true;
                    if (firstMatch && secondMatch)
                        return 3;
                    else if (firstMatch)
                        return 2;
                    else if (secondMatch)
                        return 1;
                    else
                        return 0;
                }
            }

            // suited - paired
            // suited - suited
            // suited - nonsuited
            else if (this.IsSuited)
            {
                if(other.IsPaired)
                {
                    // Mirror of the paired-versus-suited case: 1 when this hand's single suit
                    // appears in the other pair.
                    if (h2s1 == h1s1 || h2s2 == h1s1)
                        return 1;
                    else
                        return 0;
                }
                else if(other.IsSuited)
                {
                    // Two suited hands either share their suit (1) or do not (0).
                    if (h1s1 == h2s1)
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    // Only one of the other's cards can match, because its two suits differ. The
                    // high card scores 2 and the low card scores 1.
                    if(h1s1 == h2s1)
                        return 2;
                    else if (h1s1 == h2s2)
                        return 1;
                    else
                        return 0;
                }
            }

            // nonsuited - paired
            // nonsuited - suited
            // nonsuited - nonsuited
            else
            {
                if(other.IsPaired)
                {
                    bool firstMatch = false;
                    bool secondMatch = false;
                    // This hand's high card matching a suit in the pair counts more than its low
                    // card, giving the same 3/2/1/0 scale as the paired-versus-offsuit case.
                    if (h2s1 == h1s1 || h2s2 == h1s1)
                        firstMatch = true;
                    if (h2s1 == h1s2 || h2s2 == h1s2)
                        secondMatch = true;
                    if (firstMatch && secondMatch)
                        return 3;
                    else if (firstMatch)
                        return 2;
                    else if (secondMatch)
                        return 1;
                    else
                        return 0;
                }
                else if(other.IsSuited)
                {
                    // Scores by which of this hand's cards shares the suited hand's suit: the high
                    // card gives 2, the low card gives 1.
                    if (h2s1 == h1s1)
                        return 2;
                    else if (h2s1 == h1s2)
                        return 1;
                    else
                        return 0;
                }
                else
                {
                    bool highHigh = h1s1 == h2s1;
                    bool highLow = h1s1 == h2s2;
                    bool lowHigh = h1s2 == h2s1;
                    bool lowLow = h1s2 == h2s2;
                    // Ranks the overlaps from 6 down to 0. Ah Kd against Qh Jd matches high with
                    // high and low with low, so it gives 6. Ah Kd against Qd Jh matches crosswise,
                    // so it gives 5.
                    if (highHigh && lowLow)
                        return 6;
                    else if (highLow && lowHigh)
                        return 5;
                    else if (highHigh)
                        return 4;
                    else if (highLow)
                        return 3;
                    else if (lowHigh)
                        return 2;
                    else if (lowLow)
                        return 1;
                    else
                        return 0;
                }
            }
        }

        /// <summary>
        /// Appends with no check on count, validity or duplicates, and always returns true.
        /// </summary>
        public bool AddCard(Card NewCard)
        {
            this.cards.Add(NewCard);
            return true;
        }

        public bool AddCard(string CardString)
        {
            // Parsing is left to the Card constructor; no length or format check is done here.
            Card aCard = new Card(CardString);
            this.AddCard(aCard);
            return true;
        }

        public bool AddCard(CardTypeEnum CardType, SuitTypeEnum SuitType)
        {
            Card aCard = new Card(CardType, SuitType);
            this.AddCard(aCard);
            return true;
        }

        // private stuff
        private bool isQuads(int[] iCards)
        {
            // Expects four values sorted descending, as HandGroupOmaha supplies them.
            if(iCards[0] == iCards[1] && iCards[0] == iCards[2] && iCards[0] == iCards[3])
                return true;
            else
                return false;
        }

        private bool isTrips(int[] iCards)
        {
            // With sorted input, three equal ranks can only occupy positions 0 to 2 or 1 to 3.
            if(iCards[0] == iCards[1] && iCards[0] == iCards[2])
                return true;
            else if(iCards[1] == iCards[2] && iCards[1] == iCards[3])
                return true;
            else
                return false;
        }

        private bool isDoublePair(int[] iCards)
        {
            // Sorted input puts two pairs at positions 0-1 and 2-3. Quads also pass this test,
            // which is why they are checked earlier.
            if(iCards[0] == iCards[1] && iCards[2] == iCards[3])
                return true;
            else
                return false;
        }

        private bool isAceHigh(int[] iCards)
        {
            // Reads only the top rank, so it is meaningful only after isDoublePair has already
            // passed.
            if(iCards[0] == 14 )
                return true;
            else
                return false;
        }

        private bool isJtoKHigh(int[] iCards)
        {
            // Covers ranks 11 to 13 at the top, one of four bands that together cover every value.
            if(iCards[0] < 14 && iCards[0] >= 11)
                return true;
            else
                return false;
        }

        private bool isMidHigh(int[] iCards)
        {
            if(iCards[0] < 11 && iCards[0] >= 8)
                return true;
            else
                return false;
        }

        private bool isLowHigh(int[] iCards)
        {
            // Everything below 8 lands here, including invalid low values.
            if(iCards[0] < 8)
                return true;
            else
                return false;
        }

        private string isOnePairHigh(int[] iCards)
        {
            // Scans adjacent positions from the top and returns the letter of the first pair
            // ranked 12 or higher, or "" when there is none.
            if(iCards[0] == iCards[1] && iCards[0] >= 12)
                return CommonFunctions.GetCardStringFromInt(iCards[0]);
            else if(iCards[1] == iCards[2] && iCards[1] >= 12)
                return CommonFunctions.GetCardStringFromInt(iCards[1]);
            else if(iCards[2] == iCards[3] && iCards[2] >= 12)
                return CommonFunctions.GetCardStringFromInt(iCards[2]);
            else
                return "";
        }

        private string isOnePairLow(int[] iCards)
        {
            // Same scan for pairs below 12. For 14, 9, 9, 3 the high scan returns "" and this one
            // returns the letter for 9.
            if(iCards[0] == iCards[1] && iCards[0] < 12)
                return CommonFunctions.GetCardStringFromInt(iCards[0]);
            else if(iCards[1] == iCards[2] && iCards[1] < 12)
                return CommonFunctions.GetCardStringFromInt(iCards[1]);
            else if(iCards[2] == iCards[3] && iCards[2] < 12)
                return CommonFunctions.GetCardStringFromInt(iCards[2]);
            else
                return "";
        }
        
        /// <summary>
        /// The wrap tables below compare the four rank letters, highest first, exactly as
        /// ToShortString emits them. Suits play no part, and an unlisted order or letter simply
        /// returns false.
        /// </summary>
        private bool isHighPairWrap(string sHand)
        {
            switch(sHand)
            {
                case "QJJT":
                case "QJTT":
                case "JJT9":
                case "JTT9":
                case "JT99":
                case "TT98":
                case "T998":
                case "T988":
                return true;

                default:
                return false;
            }
        }

        /// <summary>
        /// Runs of four consecutive ranks from the top of the deck. In HandGroupOmaha they are
        /// checked after the high pair wraps and before the middle and low runs.
        /// </summary>
        private bool isHighWrap(string sHand)
        {
            switch(sHand)
            {
                case "AKQJ":
                case "KQJT":
                case "QJT9":
                case "JT98":
                return true;
                
                default:
                return false;
            }
        }

        private bool isMiddleWrap(string sHand)
        {
            switch(sHand)
            {
                case "T987":
                case "9876":
                case "8765":
                return true;
                
                default:
                return false;
            }
        }

        private bool isLowWrap(string sHand)
        {
            switch(sHand)
            {
                case "7654":
                case "6543":
                case "5432":
                return true;
                
                default:
                return false;
            }
        }

        /// <summary>
        /// Four ranks spanning five, with one rank missing inside the span.
        /// </summary>
        private bool isHighGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "KQJ9":
                case "KQT9":
                case "KJT9":
                case "QJT8":
                case "QJ98":
                case "QT98":
                case "JT97":
                case "JT87":
                return true;
                
                default:
                return false;
            }
        }

        private bool isMiddleGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "J987":
                case "T986":
                case "T976":
                case "T876":
                case "9875":
                case "9865":
                case "9765":
                case "8764":
                return true;
                
                default:
                return false;
            }
        }

        private bool isLowGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "8754":
                case "8654":
                case "7653":
                case "7643":
                case "7543":
                case "6542":
                case "6532":
                case "6432":
                return true;
                
                default:
                return false;
            }
        }

        /// <summary>
        /// Pair wraps are reached only for pairs under 12, because higher single pairs returned
        /// earlier in HandGroupOmaha.
        /// </summary>
        private bool isMiddlePairWrap(string sHand)
        {
            switch(sHand)
            {
                case "9987":
                case "9887":
                case "9877":
                case "8876":
                case "8776":
                case "8766":
                case "7765":
                return true;
                
                default:
                return false;
            }
        }

        private bool isLowPairWrap(string sHand)
        {
            switch(sHand)
            {
                case "7665":
                case "7655":
                case "6654":
                case "6554":
                case "6544":
                case "5543":
                case "5443":
                case "5433":
                case "4432":
                case "4332":
                case "4322":
                return true;
                
                default:
                return false;
            }
        }

        private bool isHighPairGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "QJJ9":
                case "QTT9":
                case "QJ99":
                case "QT99":
                case "JJT8":
                case "JJ98":
                case "JTT8":
                case "JT88":
                case "J998":
                case "J988":
                return true;
                
                default:
                return false;
            }
        }

        private bool isMiddlePairGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "TT97":
                case "TT87":
                case "T997":
                case "T977":
                case "T877":
                case "T887":
                case "9986":
                case "9976":
                case "9886":
                case "9776":
                case "9866":
                case "9766":
                case "8875":
                case "8865":
                case "8775":
                case "8665":
                case "8755":
                case "8655":
                return true;
                
                default:
                return false;
            }
        }

        private bool isLowPairGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "7764":
                case "7754":
                case "7664":
                case "7554":
                case "7644":
                case "7544":
                case "6653":
                case "6643":
                case "6553":
                case "6443":
                case "6533":
                case "6433":
                case "5542":
                case "5532":
                case "5442":
                case "5332":
                case "5422":
                case "5322":
                return true;
                
                default:
                return false;
            }
        }

        /// <summary>
        /// Ace plus three connected lower ranks. These are checked after every non-ace table, so
        /// the ace wraps only group hands those tables did not claim.
        /// </summary>
        private bool isAceWrap(string sHand)
        {
            switch(sHand)
            {
                case "AQJT":
                case "AJT9":
                case "AT98":
                case "A987":
                case "A876":
                case "A765":
                case "A654":
                case "A543":
                case "A432":
                return true;
                
                default:
                return false;
            }
        }

        /// <summary>
        /// Ace with three lower ranks that contain one gap. It is the last table before the
        /// low-pair naming in HandGroupOmaha.
        /// </summary>
        private bool isAceGapWrap(string sHand)
        {
            switch(sHand)
            {
                case "AQJ9":
                case "AQT9":
                case "AJT8":
                case "AJ98":
                case "AT97":
                case "AT87":
                case "A986":
                case "A976":
                case "A875":
                case "A865":
                case "A764":
                case "A754":
                case "A653":
                case "A652":
                return true;
                
                default:
                return false;
            }
        }
    }
}

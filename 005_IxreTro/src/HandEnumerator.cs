using System;
using System.Collections.Generic;
using System.Linq;


namespace IxreTro
{
    /// <summary>
    /// This static class is used to find the strength of a hand.
    /// </summary>
    public static class HandEnumerator
    {
        /// <summary>
        /// This method is used to determine the strength of an Omaha hand
        /// </summary>
        /// <param name="holeCards">The Hole Cards</param>
        /// <param name="boardCards">The Board Cards</param>
        /// <returns>Return the PokerHandValue class describing the strength of the Omaha Hand</returns>
        /// <remarks>The Omaha hand strength calculations are slower (about 10x) than the holdem calculations.  Use this method only when needed.</remarks>
        public static PokerHandValue GetOmahaHandValue(string holeCards, string boardCards)
        {
            List<Card> cardList;
            return GetOmahaHandValue(holeCards, boardCards, out cardList);
        }
        /// <summary>
        /// This method is used to determine the strength of an Omaha hand
        /// </summary>
        /// <param name="holeCards">The Hole CArds</param>
        /// <param name="boardCards">The Board Cards</param>
        /// <param name="cardList">The 5-card list of the players best hand</param>
        /// <returns>Return the PokerHandValue class describing the strength of the Omaha Hand</returns>
        /// <remarks>The Omaha hand strength calculations are slower (about 10x) than the holdem calculations.  Use this method only when needed</remarks>
        public static PokerHandValue GetOmahaHandValue(string holeCards, string boardCards, out List<Card> cardList)
        {
            return GetOmahaHandValue(holeCards, boardCards, out cardList, true);
        }
        /// <summary>
        /// This method is used to determine the strength of an Omaha hand
        /// </summary>
        /// <param name="holeCards">The Hole CArds</param>
        /// <param name="boardCards">The Board Cards</param>
        /// <param name="cardList">The 5-card list of the players best hand</param>
        /// <param name="sortCards">True to sort the cards, False to leave unsorted</param>
        /// <returns>Return the PokerHandValue class describing the strength of the Omaha Hand</returns>
        /// <remarks>The Omaha hand strength calculations are slower (about 10x) than the holdem calculations.  Use this method only when needed</remarks>
        public static PokerHandValue GetOmahaHandValue(string holeCards, string boardCards, out List<Card> cardList, bool sortCards)
        {
            int num = 0;
            // Both calls share one counter, passed by ref, and the board is read first.
            UInt64 boardMask = HandEquity.ExtractInfoFromHand(boardCards, ref num);
            UInt64 holeMask = HandEquity.ExtractInfoFromHand(holeCards, ref num);

            UInt64 winnerMask = holeMask;
            UInt64 winningBoardMask = boardMask;

            HandEquity.StdDeck_OmahaWinners(ref winnerMask, ref winningBoardMask);

            // The winning masks are evaluated as a Holdem hand. Passing true for
            // calledFromOmahaHand stops the length check in GetHandValue from sending the call
            // back here.
            PokerHandValue retVal = GetHandValue(HandEquity.CardMaskToString(winnerMask), HandEquity.CardMaskToString(winningBoardMask), true, out cardList, sortCards);

            //Reset the Flush and Straight Draw Values
            retVal.FlushDrawValue = 0;
            retVal.StraightDrawValue = 0;

            // Boards here are written as a six-character flop with each later card added as a
            // space and two characters. "7c8c9c Th" is 9 characters and "7c8c9c Th Js" is 12, so
            // draws are scored only before the river.
            if (boardCards.Length < 12)
            {
                if (retVal.MadeHandValue < HandEquity.HANDTYPE_VALUE_FLUSH)
                {
                    retVal.FlushDrawValue = HandEquity.GetOmahaFlush(holeMask, boardMask);
                }

                if (retVal.MadeHandValue < HandEquity.HANDTYPE_VALUE_STRAIGHT)
                {
                    // The Omaha straight count is mapped to draw values 6 to 10 in bands of four:
                    // 1-4 gives 6, 5-8 gives 7, 9-12 gives 8, 13-16 gives 9, and 17 or more gives
                    // 10. These values stay clear of the Holdem straight-draw codes 0 to 4.
                    int num1 = HandEquity.GetOmahaStraight(holeMask, boardMask);
                    if (num1 == 0)
                        retVal.StraightDrawValue = 0;
                    else if (num1 < 5)
                        retVal.StraightDrawValue = 6;
                    else if (num1 < 9)
                        retVal.StraightDrawValue = 7;
                    else if (num1 < 13)
                        retVal.StraightDrawValue = 8;
                    else if (num1 < 17)
                        retVal.StraightDrawValue = 9;
                    else
                        retVal.StraightDrawValue = 10;
                }
            }
            return retVal;
        }
        /// <summary>
        /// Determines the poker hand value, only valid for Texas Holdem
        /// </summary>
        /// <param name="holeCards">The Hole Cards</param>
        /// <param name="communityCards">The Community Cards</param>
        /// <returns>Returns PokerHandValue, for comparing two hands to determine the stronger hand</returns>
        public static PokerHandValue GetHandValue(string holeCards, string communityCards)
        {
            return GetHandValue(holeCards, communityCards, false);
        }
        /// <summary>
        /// Determines the poker hand value, only valid for Texas Holdem
        /// </summary>
        /// <param name="holeCards">The Hole Cards</param>
        /// <param name="communityCards">The Community Cards</param>
        /// <param name="calledFromOmahaHand">True if the call is from an Omaha hand evaluation</param>
        /// <returns>Returns PokerHandValue, for comparing two hands to determine the stronger hand</returns>
        public static PokerHandValue GetHandValue(string holeCards, string communityCards, bool calledFromOmahaHand)
        {
            List<Card> list;
            return GetHandValue(holeCards, communityCards, calledFromOmahaHand, out list, false);
        }
        /// <summary>
        /// Determines the poker hand value, only valid for Texas Holdem
        /// </summary>
        /// <param name="holeCards">The Hole Cards</param>
        /// <param name="communityCards">The Community Cards</param>
        /// <param name="calledFromOmahaHand">True if the call is from an Omaha hand evaluation</param>
        /// <param name="cards">The cards, from best to worst</param>
        /// <returns>Returns PokerHandValue, for comparing two hands to determine the stronger hand</returns>
        public static PokerHandValue GetHandValue(string holeCards, string communityCards, bool calledFromOmahaHand, out List<Card> cards)
        {
            return GetHandValue(holeCards, communityCards, calledFromOmahaHand, out cards, true);
        }
        /// <summary>
        /// Determines the poker hand value, only valid for Texas Holdem
        /// </summary>
        /// <param name="holeCards">The Hole Cards</param>
        /// <param name="communityCards">The Community Cards</param>
        /// <param name="calledFromOmahaHand">True if the call is from an Omaha hand evaluation</param>
        /// <param name="cards">The cards, from best to worst</param>
        /// <param name="sortCards">True to sort the cards, False to leave unsorted</param>
        /// <returns>Returns PokerHandValue, for comparing two hands to determine the stronger hand</returns>
        public static PokerHandValue GetHandValue(string holeCards, string communityCards, bool calledFromOmahaHand, out List<Card> cards, bool sortCards)
        {
            PokerHandValue retVal = new PokerHandValue();
            cards = new List<Card>();

            // An eight-character hole string means four hole cards, so it is sent to the Omaha
            // evaluator. Omaha passes calledFromOmahaHand as true so that this check does not send
            // the call back to Omaha again.
            if (holeCards.Length == 8 && !calledFromOmahaHand)
            {
                return GetOmahaHandValue(holeCards, communityCards, out cards);
            }
            else //Must be Holdem
            {
                // cardValues[v - 1] counts the cards of value v, where 2 to 14 maps to indexes 1
                // to 13. An ace is counted again at index 0 as a low card, which lets A-2-3-4-5
                // form a run.
                int[] cardValues = new int[14];
                int[] suits = new int[4];
                int straightHigh = 0;
                bool anyFourOfAKind = false;
                bool anyThreeOfAKind = false;
                bool anyTwoOfAKind = false;
                bool anyFlush = false;
                bool anyStraight = false;
                SuitTypeEnum flushSuit = SuitTypeEnum.InValid;
                int fourKindValue = 0;
                int threeKindValue = 0;
                int twoKindValue1 = 0; //Higher
                int twoKindValue2 = 0; //Lower
                int straightFlushHigh = 0;

                int consecutiveCards = 0;

                string[] tempCards;
                // Hole cards such as "AhKd" are split into two tokens. The first six board
                // characters are the flop. Substring(6) keeps the rest, which already starts with
                // a space, for example " Th Js".
                if (holeCards.Length == 4)
                    tempCards = (holeCards.Substring(0, 2) + " " + holeCards.Substring(2, 2) + (communityCards.Length == 0 ? "" : " " + communityCards.Substring(0, 2) + " " + communityCards.Substring(2, 2) + " " + communityCards.Substring(4, 2) + (communityCards.Length > 7 ? communityCards.Substring(6) : ""))).Split(' ');
                else if (holeCards.Length == 0)
                {
                    try
                    {
                        // A board that is too short makes Substring throw. The catch ends the call
                        // with a default value instead of letting the exception out.
                        tempCards = (communityCards.Substring(0, 2) + " " + communityCards.Substring(2, 2) + " " + communityCards.Substring(4, 2) + (communityCards.Length > 7 ? communityCards.Substring(6) : "")).Split(' ');
                    }
                    catch
                    {
                        tempCards = "".Split(' ');
                    }
                }
                else
                    tempCards = (holeCards + " " + communityCards).Split(' ');

                // Any token that is not exactly two characters ends the evaluation with an empty
                // PokerHandValue. The cards list may then be only partly filled.
                foreach (string sCard in tempCards)
                    if (sCard.Length == 2)
                        cards.Add(new Card(sCard));
                    else
                        return retVal; //There are some problems
                
                foreach (Card card in cards)
                {
                    //Increment the value counter
                    cardValues[card.GetCardValue(true) - 1]++;
                    //Include Aces as a low card (==1) also, at array 0 position
                    if (card.CardType() == CardTypeEnum.CardAce)
                        cardValues[0]++;

                    //Check for Three and Four of a Kind conditions
                    int cardCount = cardValues[card.GetCardValue(true) - 1];
                    // The counts rise one card at a time, so reaching 3 or 4 sets the flag for
                    // that card's value. A value that reaches 3 also counted as a pair when it
                    // reached 2, which is why twoKindValue1 can equal threeKindValue.
                    if (cardCount == 4)
                    {
                        anyFourOfAKind = true;
                        fourKindValue = card.GetCardValue(true);
                    }
                    else if (cardCount == 3)
                    {
                        anyThreeOfAKind = true;
                        if (card.GetCardValue(true) > threeKindValue)
                            threeKindValue = card.GetCardValue(true);
                    }
                    else if (cardCount == 2)
                    {
                        anyTwoOfAKind = true;
                        // This keeps the two highest paired values, with twoKindValue1 always the
                        // larger. A third pair pushes out the lowest.
                        if (card.GetCardValue(true) > twoKindValue1)
                        {
                            twoKindValue2 = twoKindValue1;
                            twoKindValue1 = card.GetCardValue(true);
                        }
                        else if (card.GetCardValue(true) > twoKindValue2)
                        {
                            twoKindValue2 = card.GetCardValue(true);
                        }
                    }

                    //Check for Flush Condition
                    suits[(int)card.SuitType()]++;
                    // The suit last reaching five is taken as flushSuit. With seven cards only one
                    // suit can reach five.
                    if (suits[(int)card.SuitType()] >= 5)
                    {
                        anyFlush = true;
                        flushSuit = card.SuitType();
                    }
                }

                //Check for Straight
                for (int cIndex = 0; cIndex < 14; cIndex++)
                {
                    if (cardValues[cIndex] > 0)
                    {
                        consecutiveCards++;
                        if (consecutiveCards >= 5)
                        {
                            anyStraight = true;
                            straightHigh = cIndex + 1;
                        }
                    }
                    else
                        consecutiveCards = 0;
                }

                // The draw checks read the hole cards from the first two positions, so they use
                // this copy taken before any sorting.
                List<Card> holeFirstCards = new List<Card>(cards);

                //Check for Straight Flush
                if (anyStraight && anyFlush && IsStraightFlush(cardValues, cards, flushSuit))
                {
                    retVal.MadeHandValue = CheckForStraightFlush(cards, flushSuit, out straightFlushHigh);
                    if (sortCards)
                        cards = SortForStraightFlush(cards, straightFlushHigh, flushSuit);
                }
                else
                {
                    // The checks go from the strongest category down, so the first one that
                    // matches sets the value. Made-hand values fall in bands: high card 0-11, pair
                    // 20-32, two pair 40-49, trips 60-69, straight 80-84, flush 100-108, full
                    // house 120-126, quads 140-142 and straight flush 160-162.
                    if (anyFourOfAKind)
                    {
                        retVal.MadeHandValue = CheckForFourOfAKind(cards, fourKindValue);
                        if (sortCards)
                            cards = SortForPairThreeOfAKindOrFourOfAKind(cards, fourKindValue);
                    }
                    else
                        if (IsFullHouse(cardValues, threeKindValue))
                        {
                            retVal.MadeHandValue = CheckForFullHouse(cardValues, cards, threeKindValue, out twoKindValue1);
                            if (sortCards)
                                cards = SortForFullHouse(cards, threeKindValue, twoKindValue1);
                        }
                        else
                            if (anyFlush)
                            {
                                retVal.MadeHandValue = CheckForFlush(cards, flushSuit);
                                if (sortCards)
                                    cards = SortForFlush(cards, flushSuit);
                            }
                            else
                                if (anyStraight)
                                {
                                    retVal.MadeHandValue = CheckForStraight(cards, straightHigh, IsNutStraight(straightHigh, cards));
                                    if (sortCards)
                                        cards = SortForStraight(cards, straightHigh);
                                }
                                else
                                    if (anyThreeOfAKind)
                                    {
                                        retVal.MadeHandValue = CheckForThreeOfAKind(cardValues, cards, threeKindValue);
                                        if (sortCards)
                                            cards = SortForPairThreeOfAKindOrFourOfAKind(cards, threeKindValue);
                                    }
                                    else
                                        if (anyTwoOfAKind && twoKindValue2 > 0)
                                        {
                                            retVal.MadeHandValue = CheckForTwoPair(cards, twoKindValue1, twoKindValue2);
                                            if (sortCards)
                                                cards = SortForTwoPair(cards, twoKindValue1, twoKindValue2);
                                        }
                                        else
                                            if (anyTwoOfAKind)
                                            {
                                                retVal.MadeHandValue = CheckForPair(cardValues, cards, twoKindValue1);
                                                if (sortCards)
                                                    cards = SortForPairThreeOfAKindOrFourOfAKind(cards, twoKindValue1);
                                            }
                                            else
                                            {
                                                retVal.MadeHandValue = CheckForHighCard(cardValues, cards);
                                                if (sortCards)
                                                    cards = SortForHighCard(cards);
                                            }
                }

                // Seven cards means the river is out and nothing can still improve, so the draw
                // values are left at zero.
                if (cards.Count == 7)
                {
                    retVal.StraightDrawValue = 0;
                    retVal.FlushDrawValue = 0;
                }
                else
                {
                    retVal.FlushDrawValue = CheckForFlushDraw(holeFirstCards, suits);
                    // No straight draw is scored once a straight is already made.
                    retVal.StraightDrawValue = (!anyStraight ? CheckForStraightDraw(holeFirstCards) : 0);
                }
                // A board-only call keeps just one value per category, and it is the value the
                // hand gets when no hole card plays: 0, 32, 49, 69, 84, 107, 126, 142 and 162. For
                // example, board trips valued 60 to 68 collapse to 69. Values of 180 or more are
                // not changed.
                if (holeCards == "")
                {
                    //For board cards only, collapse the made hand value to one value per hand type
                    if (retVal.MadeHandValue < 20)
                        retVal.MadeHandValue = 0;
                    else if (retVal.MadeHandValue < 40)
                        retVal.MadeHandValue = 32;
                    else if (retVal.MadeHandValue < 60)
                        retVal.MadeHandValue = 49;
                    else if (retVal.MadeHandValue < 80)
                        retVal.MadeHandValue = 69;
                    else if (retVal.MadeHandValue < 100)
                        retVal.MadeHandValue = 84;
                    else if (retVal.MadeHandValue < 120)
                        retVal.MadeHandValue = 107;
                    else if (retVal.MadeHandValue < 140)
                        retVal.MadeHandValue = 126;
                    else if (retVal.MadeHandValue < 160)
                        retVal.MadeHandValue = 142;
                    else if (retVal.MadeHandValue < 180)
                        retVal.MadeHandValue = 162;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Find all possible 5-card straights and see if the result set is 1 or 2 cards away from
        /// a given straight.
        /// </summary>
        /// <param name="cardList">The hole and board cards</param>
        /// <returns>4 if open-ended, 2 if one-way, 1 if two-way, 3 if double one-way, 0 if none</returns>
        private static int CheckForStraightDraw(IList<Card> cardList)
        {
            // board[v] marks each value held, from 2 to 14, and board[0] stands for a low ace.
            bool[] board = new bool[15];
            foreach (Card card in cardList)
            {
                board[card.GetCardValue(true)] = true;
            }
            if (board[14])//ace
                board[0] = true;

            //Find all high-card possibilities
            List<int> missingCards = new List<int>();
            List<int> straights = new List<int>();
            // Each value not yet held is added in turn, from ace down, and is kept if it would
            // complete a straight. Each entry in straights is the top value of the straight that
            // card makes.
            for (int i = 14; i > 0; i--)
            {
                if (board[i])
                    continue;
                board[i] = true;
                int result = IsItAStraight(board);
                if (result > 0)
                {
                    missingCards.Add(i);
                    straights.Add(result);
                }
                board[i] = false;
            }

            int doubleOnesies = 0;
            int doubles = 0;
            foreach (int straightRes in straights)
            {
                // These are the five values of one completing straight. The board cards are taken
                // out of this list to see how many of them the hole cards must supply.
                List<int> check = new List<int> { straightRes, straightRes - 1, straightRes - 2, straightRes - 3, straightRes - 4 };
                //Eliminate the board cards from these possibilities.
                for (int k = 2; k < cardList.Count; k++)
                {
                    if (check.Contains(cardList[k].GetCardValue(true)))
                        check.Remove(cardList[k].GetCardValue(true));
                    if (check.Contains(cardList[k].GetCardValue(false)))//Low
                        check.Remove(cardList[k].GetCardValue(false));
                }
                // After removing board values, 3 left means the straight needs one missing card
                // plus both hole cards, and 2 left means one missing card plus one hole card.
                if (check.Count == 3)
                    doubleOnesies++;
                else if (check.Count == 2)
                    doubles++;
            }
            // Return codes: 1 two-way, 3 double one-way, 2 one-way, 4 open-ended, and 0 none. The
            // order of the checks decides between these when several counts are set.
            if (doubleOnesies >= 2 || (doubleOnesies == 1 && doubles >= 1))
                return 1; //two-way
            else if (doubles == 2)
                return 3; //double one-way
            else if (doubleOnesies == 1)
                return 2; //one-way
            else if (doubles == 1)
                return 4; //open-ended
            else if (doubles + doubleOnesies == 0)
                return 0; //no draw
            return 0;
        }
        /// <summary>
        /// True if a straight is found in the hand.
        /// </summary>
        /// <param name="nums">An array of 15, with 5 cards set to true</param>
        /// <returns>high card in the straight, or 0 if not found</returns>
        private static int IsItAStraight(bool[] nums)
        {
            int consecutiveCards = 0;
            int straightHigh = 0;//ace low
            // The index is returned as the top of the run, so a run ending at index 9 returns 9.
            // Index 0 counts as a low ace.
            for (int i = 0; i <= 14; i++)
            {
                if (nums[i])
                {
                    consecutiveCards++;
                    if (consecutiveCards >= 5)
                        straightHigh = i;
                }
                else
                    consecutiveCards = 0;
            }
            return straightHigh;
        }
        /// <summary>
        /// Find all possible 5-card flushes and see if the result set is 1 or 2 cards away from
        /// what the hand currently has.
        /// </summary>
        /// <param name="cardList">The hole and board cards</param>
        /// <param name="suits">The suit array from the hole and board cards</param>
        private static int CheckForFlushDraw(IList<Card> cardList, int[] suits)
        {
            // Suits are checked in enum order, and the first suit that gives a result is returned.
            // Only the first two cards count as hole cards here, and the rest are board.
            for (int suit_ = 0; suit_ < 4; suit_++)
            {
                int suitCount = 0;
                bool[] board = new bool[15];
                int highestCard = 0;
                if ((int)cardList[0].SuitType() == suit_)
                {
                    suitCount++;
                    if (cardList[0].GetCardValue(true) > highestCard)
                        highestCard = cardList[0].GetCardValue(true);
                }
                if ((int)cardList[1].SuitType() == suit_)
                {
                    suitCount++;
                    if (cardList[1].GetCardValue(true) > highestCard)
                        highestCard = cardList[1].GetCardValue(true);
                }
                // board marks the board cards of this suit. The hole cards are left out of it, so
                // their ranks are counted as not on the board.
                for (int i = 2; i < cardList.Count; i++)
                    if ((int)cardList[i].SuitType() == suit_)
                        board[cardList[i].GetCardValue(true)] = true;

                int next2Highest = 0;
                int next2ndHighest = 0;
                int notUsedCount = 0;
                // next2Highest is the highest rank of this suit not on the board. next2ndHighest
                // is the third highest, used as the cutoff for a strong draw. For example, with
                // the ace and king on the board, the results are the queen and the ten.
                for (int i = 14; i > 0; i--)
                {
                    if (board[i])
                        continue;

                    notUsedCount++;
                    if (notUsedCount == 1)
                        next2Highest = i;
                    else if (notUsedCount == 3)
                    {
                        next2ndHighest = i;
                        break;
                    }
                }

                // Four cards of the suit need one more. Codes 1-3 are for two suited hole cards
                // and 4-6 for one, each graded by how high the hole card is against the unseen
                // ranks.
                if (suits[suit_] == 4)
                {
                    if (suitCount == 2)
                        if (highestCard == next2Highest)
                            return 1; //two-way
                        else if (highestCard >= next2ndHighest)
                            return 2; //one-way
                        else
                            return 3; //double one-way
                    else if (suitCount == 1)
                        if (highestCard == next2Highest)
                            return 4; //two-way
                        else if (highestCard >= next2ndHighest)
                            return 5; //one-way
                        else
                            return 6; //double one-way
                    else
                        return 0; //no draw (suitCount==0)
                }
                else if (suits[suit_] == 3 && cardList.Count == 5)
                {
                    if (suitCount == 2)
                        if (highestCard == next2Highest)
                            return 7; //two-way
                        else
                            return 8; //one-way
                    else if (suitCount == 1)
                        if (highestCard == next2Highest)
                            return 9; //two-way (only one way)
                        else
                            return 0; //one-way (only one way)
                    else
                        return 0; //no draw (only one way) (suitCount==0)
                }
            }
            return 0; //no draw (no suit)
        }

        /// <summary>
        /// Determines the strength of a Four of a Kind hand
        /// </summary>
        /// <param name="cardList">Sorted hole cards and board cards</param>
        /// <param name="fourKindValue">The value of the four of a kind</param>
        /// <returns>The made hand value</returns>
        private static int CheckForFourOfAKind(IList<Card> cardList, int fourKindValue)
        {
            // cardList[0] and cardList[1] are the hole cards. 140 means both hole cards are in the
            // quads, 141 means one is, and 142 means the quads are on the board.
            if (cardList[0].GetCardValue(true) == cardList[1].GetCardValue(true))
            {
                if (cardList[0].GetCardValue(true) == fourKindValue)
                    return 140; //Both hole cards in the quads
                else
                    return 142; //Board-based quads
            }
            else if (cardList[0].GetCardValue(true) == fourKindValue || cardList[1].GetCardValue(true) == fourKindValue)
                return 141; //One hole and three on board
            else
                return 142; //Board-based quads
        }
        /// <summary>
        /// Determines the strength of a Full House hand
        /// </summary>
        /// <param name="nums">Array of the integer values of the board cards</param>
        /// <param name="cardList">Sorted hole cards and board cards</param>
        /// <param name="threeKindValue">The card value (non-ace) of the 3-of-a-kind</param>
        /// <param name="twoKindValue">This is an out param, giving the out param the value of the 2-of-a-kind or 0</param>
        /// <returns>The made hand value</returns>
        private static int CheckForFullHouse(int[] nums, IList<Card> cardList, int threeKindValue, out int twoKindValue)
        {
            twoKindValue = 0;
            // nums is indexed by value - 1. The search runs from ace down and finds the highest
            // other value held at least twice, and that value becomes the pair of the full house.
            for (int i = 14; i > 1; i--)
            {
                if (nums[i - 1] >= 2 && i != threeKindValue)
                {
                    twoKindValue = i;
                    break;
                }
            }
            // Hole cards are matched only by value, so a hole card equal to either value counts as
            // taking part. 120 is the strongest (a hole pair making the trips) and 126 is a full
            // house made entirely by the board.
            bool noHoleCardsOfThreeKind = (cardList[0].GetCardValue(true) != threeKindValue && cardList[1].GetCardValue(true) != threeKindValue);
            int handCount = 0;
            if (cardList[0].GetCardValue(true) == threeKindValue || cardList[0].GetCardValue(true) == twoKindValue)
                handCount++;
            if (cardList[1].GetCardValue(true) == threeKindValue || cardList[1].GetCardValue(true) == twoKindValue)
                handCount++;
            if (handCount == 0)
                return 126; //Board Full House
            else if (handCount == 1)
                if (noHoleCardsOfThreeKind)
                    return 123; //No Hole Cards on the three of a kind
                else if (cardList[0].GetCardValue(true) == threeKindValue || cardList[1].GetCardValue(true) == threeKindValue)
                    return 124; //One hole in three of a kind
                else
                    return 125; //Only one card in full house
            else if (cardList[0].GetCardValue(true) == cardList[1].GetCardValue(true))
                if (noHoleCardsOfThreeKind)
                    return 121; //Hole pair makes the two of a kind
                else
                    return 120; //Hole pair in the three of a kind
            else
                return 122; //Both cards in full house, one from hole, one from board
        }
        /// <summary>
        /// Determines the strength of a straight flush hand
        /// </summary>
        /// <param name="cardList">The hole and board cards, sorted by value</param>
        /// <param name="flushSuit">The suit of the flush</param>
        /// <param name="straightFlushHigh">The high card of the straight flush</param>
        /// <returns>The made hand value for the straight flush</returns>
        private static int CheckForStraightFlush(List<Card> cardList, SuitTypeEnum flushSuit, out int straightFlushHigh)
        {
            bool[] nums = new bool[15];
            foreach (Card card in cardList)
            {
                if (card.SuitType() == flushSuit)
                    nums[card.GetCardValue(true)] = true;
            }
            // A low ace is marked at index 1, so the wheel reads as values 1 to 5.
            if (nums[14])//ace
                nums[1] = true;
            straightFlushHigh = 0;

            int consecutiveCards = 0;
            for (int i = 1; i <= 14; i++)
            {
                if (nums[i])
                {
                    consecutiveCards++;
                    if (consecutiveCards >= 5)
                        straightFlushHigh = i;
                }
                else
                    consecutiveCards = 0;
            }

            // These are the five values of the best straight flush. The matching suited board
            // cards are removed, so what is left is the number of hole cards used: 2 gives 160, 1
            // gives 161, and 0 gives 162.
            List<int> missingCards = new List<int>();
            for (int i = straightFlushHigh - 4; i <= straightFlushHigh; i++)
                missingCards.Add(i);
            for (int i = 2; i < cardList.Count; i++)
            {
                if (missingCards.Contains(cardList[i].GetCardValue(true)) && cardList[i].SuitType() == flushSuit)
                    missingCards.Remove(cardList[i].GetCardValue(true));
                else if (missingCards.Contains(cardList[i].GetCardValue(false)) && cardList[i].SuitType() == flushSuit)
                    missingCards.Remove(cardList[i].GetCardValue(false));
            }
            if (missingCards.Count == 2)
                return 160; //Both hole cards in straight flush
            else if (missingCards.Count == 1)
                return 161; //One hole card in straight flush
            else
                return 162; //Board-based straight flush
        }
        /// <summary>
        /// Returns true if the hand contains a straight flush
        /// </summary>
        /// <param name="nums">Array (length 15) of sorted board cards</param>
        /// <param name="cardList">The hole and board cards, sorted by value</param>
        /// <param name="flushSuit">The suit of the flush</param>
        /// <returns>A boolean is returned, if a straight flush is found</returns>
        private static bool IsStraightFlush(int[] nums, List<Card> cardList, SuitTypeEnum flushSuit)
        {
            bool[] cards = new bool[15];
            for (int cIndex = 0; cIndex < cardList.Count; cIndex++)
            {
                if (cardList[cIndex].SuitType() == flushSuit)
                {
                    cards[cardList[cIndex].GetCardValue(true)] = true;
                }
            }
            // A low ace is set at index 1. The loop starts at index 0, which is never set, so only
            // a true result matters and not the straightHigh value.
            if (cards[14])//ace
                cards[1] = true;
            int consecutiveCards = 0;
            int straightHigh = 0;
            for (int i = 0; i <= 14; i++)
            {
                if (cards[i])
                {
                    consecutiveCards++;
                    if (consecutiveCards >= 5)
                        straightHigh = i + 1;
                }
                else
                    consecutiveCards = 0;
            }
            if (straightHigh > 0)
                return true;
            return false;
        }
        /// <summary>
        /// A boolean value is returned, true if the hand contains a full house
        /// </summary>
        /// <param name="nums">The array (length 15) of the sorted cards</param>
        /// <param name="threeKindValue">The three of a kind value of the hand</param>
        /// <returns>A boolean value is returned, true if the hand contains a full house</returns>
        private static bool IsFullHouse(int[] nums, int threeKindValue)
        {
            // Trips are needed first. Then any other value held at least twice completes the full
            // house, and a second set of trips counts as such a pair.
            if (threeKindValue == 0) return false;
            else
            {
                for (int i = 14; i >= 2; i--)
                {
                    if (nums[i - 1] >= 2 && i != threeKindValue)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Determines the strength of a flush hand
        /// </summary>
        /// <param name="cardList">The giant hole and board card set</param>
        /// <param name="flushSuit">The flush suit determied in the calling function</param>
        /// <returns>The made hand value</returns>
        private static int CheckForFlush(List<Card> cardList, SuitTypeEnum flushSuit)
        {
            // othersInFlush counts the board cards of the flush suit, and those ranks are marked.
            // highestNotUsedCard is then the highest suited rank not on the board, meaning the
            // best card a hole card could add.
            int othersInFlush = 0;
            bool[] notUsedCard = new bool[15];
            for (int i = 2; i < cardList.Count; i++)
            {
                if (cardList[i].SuitType() == flushSuit)
                {
                    othersInFlush++;
                    notUsedCard[cardList[i].GetCardValue(true)] = true;
                }
            }
            int highestNotUsedCard = 0;
            for (int i = 14; i > 0; i--)
            {
                if (!notUsedCard[i])
                {
                    highestNotUsedCard = i;
                    break;
                }
            }

            // Three suited board cards need both hole cards to make the flush. A hole card equal
            // to the best missing rank gives 100, and one within two ranks of it gives 101.
            if (othersInFlush == 3)
            {
                if (cardList[0].GetCardValue(true) == highestNotUsedCard || cardList[1].GetCardValue(true) == highestNotUsedCard)
                    return 100; //Nut Flush, flush has 1 of 5 cards.
                else if (cardList[0].GetCardValue(true) >= highestNotUsedCard - 2 || cardList[1].GetCardValue(true) >= highestNotUsedCard - 2)
                    return 101; //Nut Flush, flush has 2 of 5 cards
                else
                    return 102; //Not Nut Flush, flush has 2 of 5 cards
            }
            else if (othersInFlush == 4)
            {
                // With four or more suited board cards, a hole card counts only if it is of the
                // flush suit, because one suited hole card is enough.
                if (cardList[0].GetCardValue(true) == highestNotUsedCard && cardList[0].SuitType() == flushSuit
                    || cardList[1].GetCardValue(true) == highestNotUsedCard && cardList[1].SuitType() == flushSuit)
                    return 103; //Nut Flush, flush has 1 of 6 cards, 1 of 2 hole cards in flush
                else if (cardList[0].GetCardValue(true) >= highestNotUsedCard - 2 && cardList[0].SuitType() == flushSuit
                    || cardList[1].GetCardValue(true) >= highestNotUsedCard - 2 && cardList[1].SuitType() == flushSuit)
                    return 104; //Nut Flush, flush has 1 of 6 cards, 1 of 2 hole cards in flush
                else
                    return 105; //Not Nut Flush, flush has 1 of 6 cards
            }
            else
            {
                if (cardList[0].GetCardValue(true) == highestNotUsedCard && cardList[0].SuitType() == flushSuit
                    || cardList[1].GetCardValue(true) == highestNotUsedCard && cardList[1].SuitType() == flushSuit)
                    return 106; //Nut Flush, flush has both of 7 cards
                else if (cardList[0].GetCardValue(true) >= highestNotUsedCard - 2 && cardList[0].SuitType() == flushSuit
                    || cardList[1].GetCardValue(true) >= highestNotUsedCard - 2 && cardList[1].SuitType() == flushSuit)
                    return 107; //Nut Flush, flush has both of 7 cards
                else
                    return 108; //Not Nut Flush, flush has both of 7 cards
            }
        }
        /// <summary>
        /// Determines if the given set of cards are the nuts for a given straight high
        /// </summary>
        /// <param name="straightHigh">The high card, giving the start of the straight</param>
        /// <param name="cards">The hole and board cards, sorted</param>
        /// <returns>True if the given straight is the nuts</returns>
        private static bool IsNutStraight(int straightHigh, List<Card> cards)
        {
            //Ace high is nut straight
            if (straightHigh == 14)
                return true;

            // missingCards here marks the board values, both high and low, so a board ace also
            // marks value 1.
            bool[] missingCards = new bool[15];
            for (int i = 2; i < cards.Count; i++)
            {
                missingCards[cards[i].GetCardValue(true)] = true;
                missingCards[cards[i].GetCardValue(false)] = true;
            }
            int highestStraight = 0;
            // Every pair of values not on the board is tried, as if it were someone's hole cards.
            // The highest straight found is the best one possible on this board, and the hand is
            // the nuts only if its own straight reaches that height.
            for (int i = 14; i > 0; i--)
            {
                for (int i2 = i - 1; i2 > 0; i2--)
                {
                    if (!missingCards[i] && !missingCards[i2])
                    {
                        int retVal = IsStraight(missingCards, i, i2);
                        if (retVal > highestStraight)
                            highestStraight = retVal;
                    }
                }
            }
            if (highestStraight == straightHigh)
                return true;
            return false;
        }
        /// <summary>
        /// Returns the highest straight if there is one included in the hand and the 2 extra cards given
        /// </summary>
        /// <param name="comCard">Array of 15 containing all of the board cards set to true</param>
        /// <param name="card1">The first card</param>
        /// <param name="card2">The second card</param>
        /// <returns>The highest straight</returns>
        /// <remarks>Ace low needs to be checked outside of this method, since Straights can only still be Straights with
        /// the highest card at Ace.</remarks>
        private static int IsStraight(bool[] comCard, int card1, int card2)
        {
            int consecutiveCards = 0;
            for (int i = 14; i > 0; i--)
            {
                // The scan runs from the top down, so the first run of five found is the highest.
                // Its top is i + 4; for example, a run from 13 down to 9 returns 13.
                if (i == card1 || i == card2 || comCard[i])
                {
                    consecutiveCards++;
                    if (consecutiveCards == 5)
                        return i + 4;
                }
                else
                    consecutiveCards = 0;
            }
            return 0;
        }
        /// <summary>
        /// Returns the made hand value of a straight
        /// </summary>
        /// <param name="cards">The hole and board card lists sorted by value, descending</param>
        /// <param name="straightHigh">The high card for the straight</param>
        /// <param name="isNutStraight">True if the straight is nut straight</param>
        /// <returns>The made hand value</returns>
        private static int CheckForStraight(List<Card> cards, int straightHigh, bool isNutStraight)
        {
            List<int> missingCards = new List<int>();
            // These are the five values of the straight. The board values are removed from them,
            // and the count left is the number of hole cards in the straight: 2 gives 80 or 81, 1
            // gives 82 or 83, and 0 gives 84 (a board straight).
            for (int i = straightHigh - 4; i <= straightHigh; i++)
            {
                missingCards.Add(i);
            }
            for (int i = 2; i < cards.Count; i++)
            {
                if (missingCards.Contains(cards[i].GetCardValue(true)))
                    missingCards.Remove(cards[i].GetCardValue(true));
                else if (missingCards.Contains(cards[i].GetCardValue(false)))
                    missingCards.Remove(cards[i].GetCardValue(false));
            }
            if (missingCards.Count == 2)
                if (isNutStraight)
                    return 80;
                else
                    return 81;
            else if (missingCards.Count == 1)
                if (isNutStraight)
                    return 82;
                else
                    return 83;
            else
                return 84;
        }
        /// <summary>
        /// Determines the strength of a Three of a Kind hand
        /// </summary>
        /// <param name="nums">The array (length 15) to hold the integer card values of the board cards</param>
        /// <param name="cardList">The sorted list of hole and board cards</param>
        /// <param name="threeKindValue">The 3-of-a-kind card value</param>
        /// <returns>The made hand value</returns>
        private static int CheckForThreeOfAKind(int[] nums, List<Card> cardList, int threeKindValue)
        {
            //Get the Top two cards from the board, so that the card-strength of the three of a kind can be
            //determined (i.e. big three of a kind, middle, low).
            int bestTwoCards = 0;//higher of second and third best (0-13)
            int bestOneCard = 0; //second best (0-13)
            // bestTwoCards ends as the highest board value and bestOneCard as the second highest.
            // They are used to grade the trips as top, middle or low.
            for (int i = 2; i < cardList.Count; i++)
            {
                if (cardList[i].GetCardValue(true) > bestTwoCards)
                {
                    bestOneCard = bestTwoCards;
                    bestTwoCards = cardList[i].GetCardValue(true);
                }
                else if (cardList[i].GetCardValue(true) > bestOneCard)
                {
                    bestOneCard = cardList[i].GetCardValue(true);
                }
            }

            // A hole pair that makes set gives 60-62, graded by where the set's value sits on the
            // board.
            if (cardList[0].GetCardValue(true) == cardList[1].GetCardValue(true) //Both hole cards match
                && cardList[0].GetCardValue(true) == threeKindValue) //they are counted as the three of a kind
            {
                if (cardList[0].GetCardValue(true) == bestTwoCards) //three of a kind are the biggest board cards
                    return 60;
                else if (cardList[0].GetCardValue(true) == bestOneCard) //three of a kind are the middle board cards
                    return 61;
                else //three of a kind are the smallest board cards
                    return 62;
            }
            else if (cardList[0].GetCardValue(true) == threeKindValue || cardList[1].GetCardValue(true) == threeKindValue)
            {//has 1 card from hole, 2 from board
                // bcard is the hole card in the trips and btwo is the other hole card, used as the
                // kicker. A value over 11 means a queen or higher, and that gives the lower code
                // in each pair: 63, 65 or 67.
                int btwo = 0;
                Card bcard;
                if (cardList[0].GetCardValue(true) == threeKindValue)
                {
                    bcard = cardList[0];
                    btwo = cardList[1].GetCardValue(true);
                }
                else
                {
                    bcard = cardList[1];
                    btwo = cardList[0].GetCardValue(true);
                }

                if (bcard.GetCardValue(true) == bestTwoCards)//one from hole big
                {
                    if (btwo > 11) //the other card is queen or better
                        return 63;
                    else //the other card is must be lower
                        return 64;
                }
                else if (bcard.GetCardValue(true) == bestOneCard) //one from hole middle
                {
                    if (btwo > 11)
                        return 65;
                    else
                        return 66;
                }
                else //one from hole, low
                {
                    if (btwo > 11) //the other card is queen or better
                        return 67;
                    else
                        return 68;
                }
            }
            else //no hole card in the three of a kind
            {
                return 69;
            }
        }
        /// <summary>
        /// Determines the strength of a two pair hand
        /// </summary>
        /// <param name="cardList">The sorted hole and board cards</param>
        /// <param name="twoKindValue1">The higher two kind value</param>
        /// <param name="twoKindValue2">The lower two kind value</param>
        /// <returns>The made hand value</returns>
        private static int CheckForTwoPair(List<Card> cardList, int twoKindValue1, int twoKindValue2)
        {
            int bestTwoCards = 0;//higher of second and third best (0-13)
            int bestOneCard = 0; //second best (0-13)
            // bestTwoCards is the highest board value and bestOneCard the highest different value
            // below it. The hole cards are graded against these two.
            for (int i = 2; i < cardList.Count; i++)
            {
                if (cardList[i].GetCardValue(true) > bestTwoCards)
                {
                    bestOneCard = bestTwoCards;
                    bestTwoCards = cardList[i].GetCardValue(true);
                }
                else if (cardList[i].GetCardValue(true) > bestOneCard && cardList[i].GetCardValue(true) != bestTwoCards)
                {
                    bestOneCard = cardList[i].GetCardValue(true);
                }
            }
            // 46-48 is a hole pair that is one of the two pairs. 49 means no hole card is in
            // either pair. 40-42 means each hole card pairs the board. 43-45 means one hole card
            // pairs the board, graded by board height.
            if (cardList[0].GetCardValue(true) == cardList[1].GetCardValue(true) //hole has pair
                && (cardList[0].GetCardValue(true) == twoKindValue1 || cardList[0].GetCardValue(true) == twoKindValue2)) //hole composes of one of the pairs
            {
                if (cardList[0].GetCardValue(true) > bestTwoCards) //hole pair is highest
                    return 46;
                else if (cardList[0].GetCardValue(true) == twoKindValue1)//hole pair is the higher pair
                    return 48;
                else
                    return 47;
            }
            else if (cardList[0].GetCardValue(true) != twoKindValue1 && cardList[0].GetCardValue(true) != twoKindValue2 //neither high hole card is part of pair
                && cardList[1].GetCardValue(true) != twoKindValue1 && cardList[1].GetCardValue(true) != twoKindValue2)
            {
                return 49;
            }
            else if (cardList[0].GetCardValue(true) == twoKindValue1 && cardList[1].GetCardValue(true) == twoKindValue2 //hole cards are pair on board
                || cardList[1].GetCardValue(true) == twoKindValue1 && cardList[0].GetCardValue(true) == twoKindValue2)
            {
                bool highHole = cardList[0].GetCardValue(true) == bestTwoCards || cardList[1].GetCardValue(true) == bestTwoCards;
                if ((cardList[0].GetCardValue(true) == bestOneCard || cardList[1].GetCardValue(true) == bestOneCard) && highHole)
                    return 40;
                else if (highHole)
                    return 41;
                else
                    return 42;
            }
            else if (cardList[0].GetCardValue(true) == bestTwoCards || cardList[1].GetCardValue(true) == bestTwoCards)
                return 43;
            else if (cardList[0].GetCardValue(true) == bestOneCard || cardList[1].GetCardValue(true) == bestOneCard)
                return 44;
            else
                return 45;
        }
        /// <summary>
        /// Determines the strength of a paired hand
        /// </summary>
        /// <param name="nums">The array (length 15) that captures the number of board cards of a particular card value (i.e. 2-14)</param>
        /// <param name="cards">The giant set of sorted hole and board cards</param>
        /// <param name="twoKindValue">The higher two kind value</param>
        /// <returns>The made hand value</returns>
        private static int CheckForPair(int[] nums, List<Card> cards, int twoKindValue)
        {
            int bigger = 0;
            // For a hole pair, the grade comes from how many board cards are higher than the pair:
            // none gives 20, one gives 21, and more gives 22.
            if (cards[0].GetCardValue(true) == cards[1].GetCardValue(true))
            {//hole pair
                bigger = 0;
                for (int i = 2; i < cards.Count; i++)
                    if (cards[i].GetCardValue(true) > cards[0].GetCardValue(true))
                        bigger++;
                if (bigger == 0)
                    return 20; //0 board cards are bigger than pair (nut pair)
                else if (bigger == 1) //not nut, 1 board cards are bigger than pair
                    return 21;
                else
                    return 22; //not nut, 2 board cards are bigger than pair
            }
            else if (cards[0].GetCardValue(true) == twoKindValue || cards[1].GetCardValue(true) == twoKindValue)
            {//pair on board
                int secondCard;
                // The kicker is measured against an ace, or against a king when the pair itself is
                // aces. topCard means the kicker is that card. secondCardB means it is within two
                // ranks, so with a pair of aces a jack or higher counts.
                if (twoKindValue == 14)//if hole is Q A, then both are ok
                    secondCard = 13;
                else
                    secondCard = 14;
                Card mcard;
                if (cards[0].GetCardValue(true) == twoKindValue)
                    mcard = cards[1];
                else
                    mcard = cards[0];
                bool topCard = mcard.GetCardValue(true) >= secondCard;
                bool secondCardB = mcard.GetCardValue(true) + 2 >= secondCard;

                bigger = 0;
                // This counts the board cards above the paired value. It grades top pair (23-25),
                // second pair (26-27) and lower pairs (28-29).
                for (int i = 2; i < cards.Count; i++)
                    if (cards[i].GetCardValue(true) > twoKindValue)
                        bigger++;
                if (bigger == 0)
                {
                    if (topCard)
                        return 23;
                    else if (secondCardB)
                        return 24;
                    else
                        return 25;
                }
                else if (bigger == 1)
                {
                    if (topCard)
                        return 26;
                    else
                        return 27;
                }
                else
                    if (topCard)
                    return 28;
                else
                    return 29;
            }
            else
            {
                // This case is a pair on the board. bestTwoCard counts the hole cards higher than
                // both the pair and the highest board card: both gives 30, one gives 31, and none
                // gives 32.
                int bestTwoCard = 0;
                int bestOneCard = 0;
                for (int i = 2; i < cards.Count; i++)
                    if (cards[i].GetCardValue(true) > bestOneCard)
                        bestOneCard = cards[i].GetCardValue(true);
                List<int> notUsedCards = new List<int>();
                for (int i = 14; i > 0; i--)
                {
                    if (nums[i - 1] == 1)
                        notUsedCards.Add(i);
                }

                if (cards[0].GetCardValue(true) > twoKindValue && cards[0].GetCardValue(true) > bestOneCard)
                    bestTwoCard++;
                if (cards[1].GetCardValue(true) > twoKindValue && cards[1].GetCardValue(true) > bestOneCard)
                    bestTwoCard++;

                if (bestTwoCard == 2)
                    return 30;
                else if (bestTwoCard == 1)
                    return 31;
                else
                    return 32;
            }
        }
        /// <summary>
        /// Checks for a hand that includes no pairs, no straights, no flushes, no straight flushes,
        /// no full houses, no trips, no two pair, and no quads.  Will a final catch, a High Card
        /// hand is the worst hand, and will return 0
        /// </summary>
        /// <param name="nums">The numeric array (length 15) holding the cards already in play</param>
        /// <returns>A High Card hand PokerHandvalue</returns>
        private static int CheckForHighCard(int[] nums, IList<Card> cardList)
        {
            int nutCards = 0;
            int bigger = 0;
            // This walks the values held, from ace down. A hole card at the top value counts, and
            // a second hole card counts only if it holds the next value. It returns once five
            // values have been seen: 10 for both hole cards on top, 11 for one, and 0 for none.
            for (int i = 14; i > 0; i--)
            {
                if (nums[i - 1] == 1)
                {
                    nutCards++;
                    if (nutCards == 1)
                    {
                        if (cardList[0].GetCardValue(true) == i || cardList[1].GetCardValue(true) == i)
                            bigger++;
                    }
                    if (nutCards == 2 && bigger == 1)
                    {
                        if (cardList[0].GetCardValue(true) == i || cardList[1].GetCardValue(true) == i)
                            bigger++;
                    }
                    if (nutCards == 5)
                    {
                        if (bigger == 2)
                            return 10; //Both hole cards are the top high cards
                        else if (bigger == 1)
                            return 11; //One card from hole cards in nut high cards
                        else
                            return 0; //No hole card in nut high cards
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Appends the passed in board cards to the end of the passed in list
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="sortedCards">Sorted hole and board cards</param>
        private static void AppendUnusedCards(IEnumerable<Card> cards, ref List<Card> sortedCards)
        {
            // Each card is inserted at the same position in ascending order, so the later, higher
            // cards push the earlier ones back. The appended cards therefore end in descending
            // order. Only cards not already in the list are added, compared with Contains.
            int pos = sortedCards.Count;
            List<Card> list = sortedCards;
            foreach (Card card in cards.Where(card => !list.Contains(card)).OrderBy(c => c.GetCardValue(true)))
                list.Insert(pos, card);
        }
        /// <summary>
        /// Places the At Card from the board in the list for the PokerHandValue
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="cardValue">The value of the card that is in the best five</param>
        /// <returns>Notably sorted hole and board cards</returns>
        private static List<Card> SortForPairThreeOfAKindOrFourOfAKind(List<Card> cards, int cardValue)
        {
            // Every card of the value is taken, so this puts a pair, trips or quads first. The
            // kickers follow from high to low.
            List<Card> sortedCards = cards.Where(card => card.GetCardValue(true) == cardValue).ToList();
            AppendUnusedCards(cards, ref sortedCards);
            return sortedCards;
        }
        /// <summary>
        /// Places the cards at the appropriate place in the Sorted Cards list
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="straightHigh">The high card of the straight</param>
        /// <param name="flushSuit">The suit of the flush</param>
        /// <returns>Lists of cards, properly sorted</returns>
        private static List<Card> SortForStraightFlush(List<Card> cards, int straightHigh, SuitTypeEnum flushSuit)
        {
            List<Card> sortedCards = new List<Card>();
            // The cards are inserted at the front from the bottom value upward, so the straight
            // flush ends up highest card first. Each value must exist in the flush suit, or First
            // throws.
            for (int i = straightHigh - 4; i <= straightHigh; i++)
                sortedCards.Insert(0, cards.First(cc => cc.CardType() == Card.GetCardType(i) && cc.SuitType() == flushSuit));
            AppendUnusedCards(cards, ref sortedCards);
            return sortedCards;
        }
        /// <summary>
        /// Sorts the cards into the proper sorted cards list
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="threeOfAKindValue">The value of the three cards making up the three of a kind</param>
        /// <param name="twoOfAKindValue">The value of the two cards making up the two of a kind</param>
        /// <returns>Lists of cards, sorted</returns>
        private static List<Card> SortForFullHouse(List<Card> cards, int threeOfAKindValue, int twoOfAKindValue)
        {
            // The trips go first, then every card of the pair value, then the rest from high to
            // low.
            List<Card> sortedCards = cards.Where(card => card.GetCardValue(true) == threeOfAKindValue).ToList();
            sortedCards.AddRange(cards.Where(c => c.GetCardValue(true) == twoOfAKindValue));
            AppendUnusedCards(cards, ref sortedCards);
            return sortedCards;
        }
        /// <summary>
        /// Places the flush cards in the proper places in the in the Sorted Cards list
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="flushSuit">The suit of the five cards making up the flush</param>
        /// <returns>List of cards, sorted</returns>
        private static List<Card> SortForFlush(List<Card> cards, SuitTypeEnum flushSuit)
        {
            List<Card> sortedCards = new List<Card>();
            // Inserting at the front in ascending order puts the suited cards highest first. All
            // cards of the suit are kept, even when there are more than five.
            foreach (Card card in cards.Where(card => card.SuitType() == flushSuit).OrderBy(c => c.GetCardValue(true)))
                sortedCards.Insert(0, card);
            AppendUnusedCards(cards, ref sortedCards);
            List<Card> retVal = sortedCards;
            return retVal;
        }
        /// <summary>
        /// Places the straight cards in the appropriate places in the Sorted Cards list
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="straightHigh">The high card of the straight</param>
        /// <returns>List of cards, sorted</returns>
        private static List<Card> SortForStraight(List<Card> cards, int straightHigh)
        {
            List<Card> sortedCards = new List<Card>();
            // Only the value is matched, so the first card found of each value is used whatever
            // its suit. The list ends highest card first.
            for (int i = straightHigh - 4; i <= straightHigh; i++)
                sortedCards.Insert(0, cards.First(cc => cc.CardType() == Card.GetCardType(i)));
            AppendUnusedCards(cards, ref sortedCards);
            return sortedCards;
        }
        /// <summary>
        /// Places the two pair cards in the proper places in the Sorted Card List
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <param name="twoKindValue1">The higher two kind value</param>
        /// <param name="twoKindValue2">The lower two kind value</param>
        /// <returns>List of cards, sorted</returns>
        private static List<Card> SortForTwoPair(ICollection<Card> cards, int twoKindValue1, int twoKindValue2)
        {
            List<Card> sortedCards = new List<Card>();
            sortedCards.Add(cards.First(cc => cc.CardType() == Card.GetCardType(twoKindValue1)));
            // The cast to object compares references, so the second card of the pair is a
            // different card from the first even if the two are equal by value.
            sortedCards.Add(cards.First(cc => cc.CardType() == Card.GetCardType(twoKindValue1) && (object)cc != sortedCards[0]));
            sortedCards.Add(cards.First(cc => cc.CardType() == Card.GetCardType(twoKindValue2)));
            sortedCards.Add(cards.First(cc => cc.CardType() == Card.GetCardType(twoKindValue2) && (object)cc != sortedCards[2]));

            Card highKicker = null;
            List<Card> cards1 = sortedCards;
            // The highest card outside both pairs becomes the fifth card. If every card is in a
            // pair, null is added.
            foreach (Card card in cards.Where(card => !cards1.Contains(card)))
            {
                if (highKicker == null || highKicker.GetCardValue(true) < card.GetCardValue(true))
                    highKicker = card;
            }

            sortedCards.Add(highKicker);//5th card

            AppendUnusedCards(cards, ref sortedCards);
            return sortedCards;
        }
        /// <summary>
        /// Sort for High Card
        /// </summary>
        /// <param name="cards">Giant collection of hole and board cards</param>
        /// <returns>List of cards, sorted</returns>
        private static List<Card> SortForHighCard(IEnumerable<Card> cards)
        {
            List<Card> sortedCards = new List<Card>();
            // With an empty starting list, this just puts all the cards in descending order of
            // value.
            AppendUnusedCards(cards, ref sortedCards);
            return sortedCards;
        }

    }
}

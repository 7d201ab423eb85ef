/*
 * Represents one playing card as a rank and a suit, built from an integer index, a two-character
 * string such as "Kd", or the two enum values directly. Private parsers map the first character to
 * a rank and the second to a suit, falling back to InValid on unrecognized or missing characters.
 * The remaining members convert the card back to text, to integer indices, and to numeric rank
 * values. Static helpers validate a card string, turn a numeric value into a rank, and split a
 * compact list string into Card objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxreTro
{
    /// <summary>
    /// A card's rank and suit are set only by the constructors; no shown member changes them
    /// afterwards.
    /// </summary>
    public class Card
    {
        #region "Private Fields"
        /// <summary>
        /// Holds the rank, including the CardUnknown and CardInValid states that the string parser
        /// can produce.
        /// </summary>
        private CardTypeEnum cardType;
        private SuitTypeEnum suitType;
        #endregion

        #region "Constructors"

        /// <summary>
        /// Uses 13 consecutive integers per suit. The suit comes from the range tests and the rank
        /// from the remainder.
        /// </summary>
        public Card( int CardInt )
        {
            // For example, 27 falls in 26..38, giving Hearts, and 27 % 13 = 1 gives the rank. Any
            // value of 39 or more, or below 0, lands in the Spades branch.
            if (CardInt >= 0 && CardInt <= 12)
                suitType = SuitTypeEnum.Diamonds;
            else if (CardInt >= 13 && CardInt <= 25)
                suitType = SuitTypeEnum.Clubs;
            else if (CardInt >= 26 && CardInt <= 38)
                suitType = SuitTypeEnum.Hearts;
            else
                suitType = SuitTypeEnum.Spades;
            // C# keeps the dividend's sign in %, so a negative CardInt gives a zero or negative
            // remainder before the cast.
            cardType = (CardTypeEnum)(CardInt % 13);
        }

        /// <summary>
        /// Both parsers report failure only by returning false, and those results are not used
        /// here. A short, empty or null string quietly produces CardInValid and
        /// SuitTypeEnum.InValid.
        /// </summary>
        public Card( string CardString )
        {
            GetCardTypeFromString( CardString, out cardType );
            GetSuitTypeFromString( CardString, out suitType );
        }

        public Card( CardTypeEnum CardType, SuitTypeEnum SuitType )
        {
            cardType = CardType;
            suitType = SuitType;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Reads only the second character and matches lowercase letters exactly, so "KD" yields
        /// InValid. A '?' maps to SuitTypeEnum.Unknown.
        /// </summary>
        private bool GetSuitTypeFromString( string CardString, out SuitTypeEnum SuitType )
        {
            try
            {
                // Substring throws when the string has fewer than two characters, and the catch
                // below turns that into InValid.
                string c = CardString.Substring( 1, 1 );
                switch (c)
                {
                    case "d":
                        SuitType = SuitTypeEnum.Diamonds;
                        break;
                    case "c":
                        SuitType = SuitTypeEnum.Clubs;
                        break;
                    case "h":
                        SuitType = SuitTypeEnum.Hearts;
                        break;
                    case "s":
                        SuitType = SuitTypeEnum.Spades;
                        break;
                    case "?":
                        SuitType = SuitTypeEnum.Unknown;
                        break;
                    default:
                        SuitType = SuitTypeEnum.InValid;
                        break;
                }
                return true;
            }
            catch
            {
                SuitType = SuitTypeEnum.InValid;
                return false;
            }

        }

        /// <summary>
        /// Reads only the first character and matches it case-sensitively. For example, "a" or "t"
        /// map to CardInValid, while "?" maps to CardUnknown.
        /// </summary>
        private bool GetCardTypeFromString( string CardString, out CardTypeEnum CardType )
        {
            try
            {
                string c = CardString.Substring( 0, 1 );
                switch (c)
                {
                    case "A":
                        CardType = CardTypeEnum.CardAce;
                        break;
                    case "2":
                        CardType = CardTypeEnum.CardTwo;
                        break;
                    case "3":
                        CardType = CardTypeEnum.CardThree;
                        break;
                    case "4":
                        CardType = CardTypeEnum.CardFour;
                        break;
                    case "5":
                        CardType = CardTypeEnum.CardFive;
                        break;
                    case "6":
                        CardType = CardTypeEnum.CardSix;
                        break;
                    case "7":
                        CardType = CardTypeEnum.CardSeven;
                        break;
                    case "8":
                        CardType = CardTypeEnum.CardEight;
                        break;
                    case "9":
                        CardType = CardTypeEnum.CardNine;
                        break;
                    case "T":
                        CardType = CardTypeEnum.CardTen;
                        break;
                    case "J":
                        CardType = CardTypeEnum.CardJack;
                        break;
                    case "Q":
                        CardType = CardTypeEnum.CardQueen;
                        break;
                    case "K":
                        CardType = CardTypeEnum.CardKing;
                        break;
                    case "?":
                        CardType = CardTypeEnum.CardUnknown;
                        break;
                    default:
                        CardType = CardTypeEnum.CardInValid;
                        break;
                }
                return true;
            }
            catch
            {
                CardType = CardTypeEnum.CardInValid;
                return false;
            }

        }
        #endregion

        #region "Public Methods"

        /// <summary>
        /// Builds the inverse of the string constructor's format, rank letter first and suit letter
        /// second.
        /// </summary>
        public override string ToString()
        {
            try
            {
                string s = "";
                switch (cardType)
                {
                    case CardTypeEnum.CardAce:
                        s = "A";
                        break;
                    case CardTypeEnum.CardTwo:
                        s = "2";
                        break;
                    case CardTypeEnum.CardThree:
                        s = "3";
                        break;
                    case CardTypeEnum.CardFour:
                        s = "4";
                        break;
                    case CardTypeEnum.CardFive:
                        s = "5";
                        break;
                    case CardTypeEnum.CardSix:
                        s = "6";
                        break;
                    case CardTypeEnum.CardSeven:
                        s = "7";
                        break;
                    case CardTypeEnum.CardEight:
                        s = "8";
                        break;
                    case CardTypeEnum.CardNine:
                        s = "9";
                        break;
                    case CardTypeEnum.CardTen:
                        s = "T";
                        break;
                    case CardTypeEnum.CardJack:
                        s = "J";
                        break;
                    case CardTypeEnum.CardQueen:
                        s = "Q";
                        break;
                    case CardTypeEnum.CardKing:
                        s = "K";
                        break;
                    // Unknown and invalid ranks add no character, so a card parsed from "??"
                    // prints as an empty string.
                    default:
                        break;
                }

                switch (suitType)
                {
                    case SuitTypeEnum.Diamonds:
                        s += "d";
                        break;
                    case SuitTypeEnum.Clubs:
                        s += "c";
                        break;
                    case SuitTypeEnum.Hearts:
                        s += "h";
                        break;
                    case SuitTypeEnum.Spades:
                        s += "s";
                        break;
                    default:
                        break;
                }

                return s;
            }
            catch
            {
                // On any exception the caller gets an empty string instead of a partial result.
                return "";
            }
        }

        public SuitTypeEnum SuitType()
        {
            return suitType;
        }

        public CardTypeEnum CardType()
        {
            return cardType;
        }

        /// <summary>
        /// Computes suit * 13 + rank from the enums' numeric values, using the same 13-per-suit
        /// layout as the integer constructor. No check is made for Unknown or InValid states.
        /// </summary>
        public int GetCardInt()
        {
            return (int)suitType * 13 + (int)cardType;
        }



        /// <summary>
        /// Shifts the index up by one so that 0 and -1 can be used as markers. InValid gives 0,
        /// Unknown gives -1, and every other suit gives (int)suitType * 13 + (int)cardType + 1.
        /// Only the suit is checked, so an invalid rank still produces a positive number here.
        /// </summary>
        public int GetCardIntBase1()
        {
            if (suitType == SuitTypeEnum.InValid)
                return 0;
            else if (suitType == SuitTypeEnum.Unknown)
                return -1;
            else
                return (int)suitType * 13 + (int)cardType + 1;
        }

        /// <summary>
        /// Uses the same letters as ToString and returns an empty string for Unknown and InValid
        /// suits.
        /// </summary>
        public string GetSuitLetter()
        {
            if (suitType == SuitTypeEnum.Clubs)
                return "c";
            else if (suitType == SuitTypeEnum.Diamonds)
                return "d";
            else if (suitType == SuitTypeEnum.Hearts)
                return "h";
            else if (suitType == SuitTypeEnum.Spades)
                return "s";
            else
                return "";
        }

        /// <summary>
        /// Ranks two through king map to their pip values 2..13. The ace gives 14 when
        /// AceAsHighCard is true and 1 when it is false, which lets callers treat it as the top
        /// card or as the low end of a run. Unknown and invalid ranks give 0.
        /// </summary>
        public int GetCardValue( bool AceAsHighCard )
        {
            int c;
            switch (cardType)
            {
                case CardTypeEnum.CardAce:
                    if (AceAsHighCard)
                        c = 14;
                    else
                        c = 1;
                    break;
                case CardTypeEnum.CardTwo:
                    c = 2;
                    break;
                case CardTypeEnum.CardThree:
                    c = 3;
                    break;
                case CardTypeEnum.CardFour:
                    c = 4;
                    break;
                case CardTypeEnum.CardFive:
                    c = 5;
                    break;
                case CardTypeEnum.CardSix:
                    c = 6;
                    break;
                case CardTypeEnum.CardSeven:
                    c = 7;
                    break;
                case CardTypeEnum.CardEight:
                    c = 8;
                    break;
                case CardTypeEnum.CardNine:
                    c = 9;
                    break;
                case CardTypeEnum.CardTen:
                    c = 10;
                    break;
                case CardTypeEnum.CardJack:
                    c = 11;
                    break;
                case CardTypeEnum.CardQueen:
                    c = 12;
                    break;
                case CardTypeEnum.CardKing:
                    c = 13;
                    break;
                default:
                    c = 0;
                    break;
            }
            return c;
        }
        /// <summary>
        /// Reverses GetCardValue: both 1 and 14 map to the ace, and anything outside 1..14 maps to
        /// CardInValid.
        /// </summary>
        public static CardTypeEnum GetCardType( int cardValue )
        {
            switch (cardValue)
            {
                case 1:
                case 14:
                    return CardTypeEnum.CardAce;
                case 2:
                    return CardTypeEnum.CardTwo;
                case 3:
                    return CardTypeEnum.CardThree;
                case 4:
                    return CardTypeEnum.CardFour;
                case 5:
                    return CardTypeEnum.CardFive;
                case 6:
                    return CardTypeEnum.CardSix;
                case 7:
                    return CardTypeEnum.CardSeven;
                case 8:
                    return CardTypeEnum.CardEight;
                case 9:
                    return CardTypeEnum.CardNine;
                case 10:
                    return CardTypeEnum.CardTen;
                case 11:
                    return CardTypeEnum.CardJack;
                case 12:
                    return CardTypeEnum.CardQueen;
                case 13:
                    return CardTypeEnum.CardKing;
                default:
                    return CardTypeEnum.CardInValid;
            }
        }


        /// <summary>
        /// BinarySearch in IsValid requires this list to stay in ascending character order.
        /// </summary>
        private static List<char> validSuits = new List<char>() { 'c', 'd', 'h', 's' };
        /// <summary>
        /// These are in ordinal char order, with digits before 'A', 'J', 'K', 'Q' and 'T', so
        /// BinarySearch finds each one. A new entry must be inserted in that order or lookups can
        /// miss.
        /// </summary>
        private static List<char> validCards = new List<char>() { '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'J', 'K', 'Q', 'T' };

        /// <summary>
        /// This check is stricter than the string constructor. It rejects '?', uppercase suits and
        /// any length other than two. A null argument throws on the Length access.
        /// </summary>
        public static bool IsValid( string CardString )
        {
            if (CardString.Length != 2)
                return false;
            if (validCards.BinarySearch( CardString[0] ) < 0)
                return false;
            if (validSuits.BinarySearch( CardString[1] ) < 0)
                return false;
            return true;
        }

        /// <summary>
        /// Gets a set of cards from a string containing all cards in pairs. Spaces are ignored, example "2c Kd 9h". Every pair of characters becomes a card; a trailing single character is skipped.
        /// </summary>
        public static List<Card> GetCards( string cardString )
        {
            // Removing spaces first lets "2c Kd 9h" become "2cKd9h", six characters that split
            // into three cards.
            cardString = cardString.Replace( " ", "" );
            List<Card> cardSet = new List<Card>();
            // Integer division drops a trailing odd character. For example, "2cK" has length 3 and
            // yields only the 2c card.
            for (int i = 0; i < cardString.Length / 2; i++)
            {
                string currentString = cardString.Substring( i * 2, 2 );
                if (currentString.Length != 2)
                    continue;
                // Pairs are not checked with IsValid, so a pair such as "Zx" still becomes a Card
                // with CardInValid and SuitTypeEnum.InValid.
                Card cardUp = new Card( currentString );
                cardSet.Add( cardUp );

            }
            return cardSet;
        }

        #endregion

    }

}

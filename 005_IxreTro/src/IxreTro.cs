/*
 * Provides shared helpers for hand-history data: card and street labels, tolerant currency
 * parsing, grouping of imported player hands into compiled statistics, and summable post-flop
 * action counters. GetAllCompiledStats walks a Hands collection, builds a key for each player in
 * each eligible hand and feeds that player's hand into one CompiledStats accumulator per distinct
 * key. ParseCurrency turns amount text into decimals, returning 0 on any text it cannot read
 * instead of throwing. PostFlopActions holds plain integer counters that can be merged with the +
 * operator.
 */
using System;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;

namespace IxreTro
{
    #region Common Functions
    public static partial class CommonFunctions
    {
        private static bool ConfigurationLoaded = false;

        /// <summary>
        /// Maps a card rank number to its one-character label; both 1 and 14 give "A", so an ace
        /// reads the same whether ranked low or high.
        /// </summary>
        public static string GetCardStringFromInt(int CardVal)
        {
            switch (CardVal)
            {

                case 1:
                case 14:
                    return "A";

                // Ranks 2 to 9 return their digit and 10 to 13 return T, J, Q, K; anything outside
                // 1 to 14 falls through to the empty string, e.g. 0 or 15 gives "".
                default:
                    if (CardVal >= 2 && CardVal <= 9)
                        return CardVal.ToString();
                    else if (CardVal == 10)
                        return "T";
                    else if (CardVal == 11)
                        return "J";
                    else if (CardVal == 12)
                        return "Q";
                    else if (CardVal == 13)
                        return "K";
                    break;
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the street description for the StreetID
        /// </summary>
        public static string GetStreetDescription(int StreetID)
        {
            // Each case casts a Street member to int, so callers pass the stored numeric id; an id
            // with no case gives the empty string.
            switch (StreetID)
            {
                case (int)Street.Overall:
                    return "Overall";

                case (int)Street.Flop:
                    return "Flop";

                case (int)Street.Turn:
                    return "Turn";

                case (int)Street.River:
                    return "River";

                case (int)Street.LimpedFlop:
                    return "Limped Flop";

                case (int)Street.FlopAsPFR:
                    return "Flop as PFR";

                case (int)Street.FlopVersusPFR:
                    return "Flop vs PFR";

                case (int)Street.FlopAs2Bet:
                    return "Flop as 3Bet";

                case (int)Street.FlopVersus3Bet:
                    return "Flop vs 3Bet";

                case (int)Street.FlopAs3Bet:
                    return "Flop as 4Bet";

                case (int)Street.FlopVersus4Bet:
                    return "Flop vs 4Bet";

                case (int)Street.FlopCall2Raisers:
                    return "Flop Call 2 Raisers";

                case (int)Street.FlopRaise2Raisers:
                    return "Flop Raise 2 Raisers";

                case (int)Street.FlopLimpReraised:
                    return "Flop Limp Reraised";

                case (int)Street.PostflopLimpedFlop:
                    return "Postflop Limped Flop";

                case (int)Street.PostflopAsPFR:
                    return "Postflop as PFR";

                case (int)Street.PostflopVersusPFR:
                    return "Postflop vs PFR";

                case (int)Street.PostflopAs2Bet:
                    return "Postflop as 3Bet";

                case (int)Street.PostflopVersus3Bet:
                    return "Postflop vs 3Bet";

                case (int)Street.PostflopAs3Bet:
                    return "Postflop as 4Bet";

                case (int)Street.PostflopVersus4Bet:
                    return "Postflop vs 4Bet";

                case (int)Street.PostflopCall2Raisers:
                    return "Postflop Call 2 Raisers";

                case (int)Street.PostflopRaise2Raisers:
                    return "Postflop Raise 2 Raisers";

                case (int)Street.PostflopLimpReraised:
                    return "Postflop Limp Reraised";

                case (int)Street.CouldCBetFlop:
                    return "Could CBet Flop";

                case (int)Street.CouldCBetTurn:
                    return "Could CBet Turn";

                case (int)Street.CouldCBetRiver:
                    return "Could CBet River";

                case (int)Street.FacingCBetFlop:
                    return "Facing CBet Flop";

                case (int)Street.FacingCBetTurn:
                    return "Facing CBet Turn";

                case (int)Street.FacingCBetRiver:
                    return "Facing CBet River";

                case (int)Street.TurnAfterCheckRaiseFlop:
                    return "Turn after Flop Check Raise";

                case (int)Street.RiverAfterCheckRaiseTurn:
                    return "River after Turn Check Raise";

                case (int)Street.TurnAfterRaiseFlop:
                    return "Turn after Flop Raise";

                case (int)Street.RiverAfterRaiseTurn:
                    return "River after Turn Raise";

                case (int)Street.TurnAfterCBetIPFlop:
                    return "Turn after skipping Flop CBet IP";

                case (int)Street.RiverAfterCBetIPTurn:
                    return "River after skipping Turn CBet IP";

                case (int)Street.FlopVersusCheckedBack:
                    return "Flop IP vs Skipped CBet";

                case (int)Street.TurnVersusCheckedBack:
                    return "Turn IP vs Skipped CBet";

                case (int)Street.RiverVersusCheckedBack:
                    return "River IP vs Skipped CBet";

                case (int)Street.FlopCheckRaiseChanceTurn:
                    return "Turn OOP vs Skipped Flop CBet";

                case (int)Street.TurnCheckRaiseChanceRiver:
                    return "River OOP vs Skipped Turn CBet";
            }
            return string.Empty;
        }

        /// <summary>
        /// Overloads fill in defaults: stripAdditionalCurrencies is false when omitted, and
        /// allowDifferentSeparators is always true.
        /// </summary>
        public static decimal ParseCurrency(string currency, bool stripAdditionalCurrencies)
        {
            return ParseCurrency(currency, stripAdditionalCurrencies, true);
        }
        public static decimal ParseCurrency(string currency)
        {
            return ParseCurrency(currency, false, true);
        }
        public static decimal ParseCurrency(string currency, bool stripAdditionalCurrencies, bool allowDifferentSeparators)
        {
            // The dollar sign is always removed; this runs before the try block, so a null
            // currency throws instead of returning 0.
            string x = currency.Replace("$", string.Empty);
            // The extra currency strings are only removed on request; without this, any such
            // symbol makes both parse paths return 0.
            if (stripAdditionalCurrencies)
                x = x.Replace("€", string.Empty).Replace("â‚¬", string.Empty).Replace("Â£", string.Empty).Replace("Ð’Ðˆ", string.Empty).Replace("£", string.Empty);
            x = x.Trim();
            try
            {
                // With separators fixed, the trimmed text goes straight to decimal.Parse under the
                // current culture, and any failure returns 0 through the catch.
                if (!allowDifferentSeparators)
                {
                    return decimal.Parse(x);
                }
                else
                {
                    // The text is scanned right to left, copying digits into y. The first
                    // non-digit found with one or two digits to its right becomes the decimal
                    // point and is rewritten as '.'. One other separator is allowed as a grouping
                    // mark.
                    char separatorOne = '\0';
                    char separatorTwo = '\0';
                    string y = string.Empty;
                    int count = 0;
                    int separatorOneLoc = 0;
                    for (int i = x.Length - 1; i >= 0; i--)
                    {
                        char curchar = x[i];
                        // count is the 1-based position from the right end, so count 3 means two
                        // digits already follow the current character.
                        count++;
                        if (char.IsDigit(curchar))
                        {
                            y = curchar + y;
                        }

                        else if (curchar == separatorOne && separatorOne != 0)
                        {
                            return 0;
                        }
                        else if (curchar == separatorTwo && separatorTwo != 0)
                        {
                        }
                        else if (separatorOne == 0 && (count == 2 || count == 3))
                        {
                            separatorOne = curchar;
                            separatorOneLoc = count;
                            y = '.' + y;
                        }
                        else if (separatorTwo == 0 && count == separatorOneLoc + 4)
                        {
                            separatorTwo = curchar;
                        }
                        else
                        {
                            // Any other non-digit, such as a letter, a third kind of separator or
                            // a grouping mark at a different first position, gives 0.
                            return 0;
                        }
                    }
                    // y uses '.' as its point and has no grouping marks; empty input leaves y
                    // empty, so Parse throws and the catch returns 0.
                    return decimal.Parse(y);
                }

            }
            catch
            {
                return 0;
            }
        }
    }
    #endregion
    #region Compiled Player Stats
    public static class CompiledPlayerStats
    {
        /// <summary>
        /// Builds one CompiledStats per distinct key of player, player count, game type,
        /// year-month, stack group and table size. Whether two hands merge depends on how
        /// CompiledStatsIdentifier compares as a dictionary key.
        /// </summary>
        public static Dictionary<CompiledStatsIdentifier, CompiledStats> GetAllCompiledStats(Hands H, bool IsHM2)
        {
            // Tracing is on only when Config\TraceLog.txt exists under the application path; its
            // contents are not read.
            bool Logging = File.Exists(CommonFunctions.ApplicationPath() + @"\Config\TraceLog.txt");
            StringBuilder SB = new StringBuilder();
            Dictionary<CompiledStatsIdentifier, CompiledStats> D = new Dictionary<CompiledStatsIdentifier, CompiledStats>();
            for (int i = 0; i < H.HandCount; i++)
            {
                Hand CurHand = H[i];
                // Version 1 hands count only when not already in the database and version 2 hands
                // only when imported successfully; every other hand, including other versions, is
                // skipped.
                if ((CurHand.ImporterVersion == 1 && !CurHand.ExistsInDB) || (CurHand.ImporterVersion == 2 && CurHand.IsHandSuccessfullyImported))
                {
                    foreach (PlayerHand player in CurHand.Players.Player)
                    {
                        CompiledStatsIdentifier CSI = new CompiledStatsIdentifier();
                        CSI.PlayerName = player.PlayerName;
                        CSI.NumberOfPlayers = CurHand.NumberOfPlayers;
                        CSI.HandGameType = CurHand.GameType;
                        // Year and month are packed as year times 100 plus month, so month 7 ends
                        // in 07 and keys compare by month within year.
                        CSI.GameDate = (CurHand.StartDate.Year * 100) + CurHand.StartDate.Month;
                        // The stack group comes from the player's effective stack against the big
                        // blind, and also depends on the tourney flag and IsHM2.
                        CSI.BBGroup_ID = CommonFunctions.GetBBGroupID((player.EffectiveStackSize), CurHand.BigBlindAmount, CurHand.IsTourney, IsHM2);

                        // Version 1 hands are always keyed with table size 10 whatever their real
                        // table size; version 2 uses the hand's own value.
                        if (CurHand.ImporterVersion == 1)
                            CSI.TableSize = 10;
                        else
                            CSI.TableSize = CurHand.TableSize;
                        // An existing key accumulates into its stats object; a new key gets a
                        // fresh object that is updated before it is added.
                        if (D.ContainsKey(CSI))
                        {
                            D[CSI].UpdateStats(player, CurHand);
                        }
                        else
                        {
                            CompiledStats CS = new CompiledStats();
                            CS.UpdateStats(player, CurHand);
                            D.Add(CSI, CS);
                            // Only the first hand for each new key adds a trace line, so the log
                            // lists distinct keys, not hands.
                            if (Logging)
                            {
                                SB.Append(CSI.PlayerName + "," + CSI.NumberOfPlayers.ToString() + "," + CSI.GameDate.ToString("MM/dd/yy") + "," + CSI.BBGroup_ID.ToString() + "," +
                                    CSI.HandGameType.GameTypeDescription + "," + CSI.HandGameType.BigBlind.ToString() + "," + CSI.HandGameType.SmallBlind.ToString() + "," +
                                    CSI.HandGameType.PokerGameType.ToString() + "\r\n");
                            }
                        }
                    }
                }
            }
            if (Logging)
            {
                // The trace is written once after all hands are processed, framed by blank lines.
                CommonFunctions.Log(CommonFunctions.ApplicationPath() + @"\Importing\Logs\ImportTrace.dat", "\r\n" + SB.ToString() + "\r\n", false);
            }
            return D;
        }
    }
    #endregion
    #region Class . PostFlopActions

    /// <summary>
    /// Counts post-flop decisions as public integer fields that start at zero and are updated
    /// directly by callers.
    /// </summary>
    public class PostFlopActions
    {
        public int Count = 0;
        public int BetOrRaise = 0;

        public int Check = 0;
        public int CheckCall = 0;
        public int CheckRaise = 0;
        public int CheckFold = 0;
        public int Bet = 0;
        public int BetCall = 0;
        public int BetRaise = 0;
        public int BetFold = 0;
        public int Raise = 0;
        public int RaiseCall = 0;
        public int RaiseRaise = 0;
        public int RaiseFold = 0;
        public int Call = 0;
        public int CallCall = 0;
        public int CallRaise = 0;
        public int CallFold = 0;
        public int Fold = 0;
        public int UnopenedInPosition = 0;
        public int BetUnopenedInPosition = 0;
        public int TotalBets = 0;
        public int TotalCalls = 0;
        public int SawShowdown = 0;
        public int WonShowdown = 0;

        /// <summary>
        /// Returns a new object whose every counter is the sum of the two operands' fields, leaving
        /// both operands unchanged; a null operand throws when its fields are read.
        /// </summary>
        public static PostFlopActions operator +(PostFlopActions CS1, PostFlopActions CS2)
        {
            return new PostFlopActions()
            {
                Count = CS1.Count + CS2.Count,
                BetOrRaise = CS1.BetOrRaise + CS2.BetOrRaise,
                Check = CS1.Check + CS2.Check,
                CheckCall = CS1.CheckCall + CS2.CheckCall,
                CheckFold = CS1.CheckFold + CS2.CheckFold,
                CheckRaise = CS1.CheckRaise + CS2.CheckRaise,
                Bet = CS1.Bet + CS2.Bet,
                BetCall = CS1.BetCall + CS2.BetCall,
                BetFold = CS1.BetFold + CS2.BetFold,
                BetRaise = CS1.BetRaise + CS2.BetRaise,
                Raise = CS1.Raise + CS2.Raise,
                RaiseCall = CS1.RaiseCall + CS2.RaiseCall,
                RaiseFold = CS1.RaiseFold + CS2.RaiseFold,
                RaiseRaise = CS1.RaiseRaise + CS2.RaiseRaise,
                Call = CS1.Call + CS2.Call,
                CallCall = CS1.CallCall + CS2.CallCall,
                CallFold = CS1.CallFold + CS2.CallFold,
                CallRaise = CS1.CallRaise + CS2.CallRaise,
                Fold = CS1.Fold + CS2.Fold,
                UnopenedInPosition = CS1.UnopenedInPosition + CS2.UnopenedInPosition,
                BetUnopenedInPosition = CS1.BetUnopenedInPosition + CS2.BetUnopenedInPosition,
                TotalCalls = CS1.TotalCalls + CS2.TotalCalls,
                TotalBets = CS1.TotalBets + CS2.TotalBets,
                SawShowdown = CS1.SawShowdown + CS2.SawShowdown,
                WonShowdown = CS1.WonShowdown + CS2.WonShowdown
            };
        }
    }
    #endregion
}

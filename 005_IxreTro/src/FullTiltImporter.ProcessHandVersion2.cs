/*
 * Parses the text of one Full Tilt hand into a flat list of HandLine actions plus a
 * HandDetailSection summary, and returns a status string: "Parser_Version_2" on success, or
 * "SKIP_HAND", "INVALID_GAME", "HAND CANCELED" or "Parsing Error". The text is first normalised
 * (euro signs become "$", carriage returns and U+FEFF are removed) and split into lines. Each line
 * then goes through an ordered else-if chain that records seats, blinds, antes, actions, board
 * cards and wins. Per-player dictionaries keyed by name track chips put in this street and this
 * hand, starting stacks and winnings. Those totals feed the rake estimate, the final return of an
 * unmatched bet and, for tourneys, the finish and payout lines. Tourney hands also get size,
 * speed, table count, buy-in and fee inferred from header text and total chips, and the details
 * are copied out only when no error flag was raised.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Linq;

namespace IxreTro {
    public partial class FullTiltImporter {
        /// <summary>
        /// Hand is the raw text of a single hand. Filename is used only for rush-table detection,
        /// the " entry " table-name suffix and the tourney entry number. handLines receives actions
        /// in the order their lines appear, with synthesized blinds, antes, returned bets and
        /// tourney results added where the code below creates them. handDetailSection is filled
        /// only on the success path; on every other return it stays the fresh instance created at
        /// the start.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection) {
            // Forces en-US formatting on the current thread, so every decimal.Parse and int.Parse
            // below reads "." as the decimal point and "," as a thousands separator. For example,
            // "1,500" parses as 1500, while a comma-decimal culture would read it differently. The
            // setting is not restored, so it stays on the calling thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Both out parameters are assigned before any return statement, so a caller gets a
            // non-null list and section even for "SKIP_HAND" or "INVALID_GAME". handLines can hold
            // partial results when a later return cuts the parse short.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();
            // details gathers everything parsed from the hand. It is copied field by field into
            // handDetailSection only at the very end, and only when IsError is false.
            HandDetails details = new HandDetails();
            details.SiteName = "Full Tilt";
            // isSummary becomes true at "*** SUMMARY ***" and changes how later lines are read.
            // Seat lines are no longer treated as seats, in-hand win lines are ignored, and
            // "collected" and "showed ... and won" lines are read instead.
            bool isSummary = false;
            // sawPostBB is set by any small-blind, big-blind or other post line. If it is still
            // false at "*** HOLE CARDS ***", the blinds are synthesized from the button position.
            bool sawPostBB = false;
            bool sawPostAnte = false;
            // sFlop stays true until the first flop, turn or river header. After that, a flop
            // header returns "Parsing Error". Rake is estimated only once sFlop has gone false.
            bool sFlop = true;
            // sawShowWin records that an in-hand win or tie line was seen. This keeps the
            // summary's "collected" and "showed ... and won" lines from counting the same pot a
            // second time.
            bool sawShowWin = false;
            // sawAnte marks an explicit "antes" line. Without one, a positive Ante from the header
            // makes the HOLE CARDS branch post an ante for each eligible player.
            bool sawAnte = false;
            // playerSeatList maps seat number to PlayerSeat and is what GetNextAvailableSeat
            // receives when blinds must be synthesized. Adding a seat number that already exists
            // throws; the seat branches catch this after the Seat line has already been added to
            // handLines.
            Dictionary<int, PlayerSeat> playerSeatList = new Dictionary<int, PlayerSeat>();
            // playerPutInThisRound holds chips committed on the current street. It is cleared at
            // each board header, and it is subtracted from "raises to" totals to get the raise
            // increment. Indexing any of these name-keyed dictionaries with a name that was never
            // seated throws; only some of the action branches catch that.
            Dictionary<string, decimal> playerPutInThisRound = new Dictionary<string, decimal>();
            // playerStartingStackSize holds each seated player's stack as read from the seat line
            // (or 100 big blinds for seats rebuilt from the summary). It is passed to the tourney
            // finish calculation.
            Dictionary<string, decimal> playerStartingStackSize = new Dictionary<string, decimal>();
            // playerLastStackSize is never written directly in this method. It is passed to
            // UpdateLastStreetBets before each street reset and once after the loop. Its values
            // then decide which player gets an unmatched bet returned.
            Dictionary<string, decimal> playerLastStackSize = new Dictionary<string, decimal>();
            // playerPutInThisHand accumulates blinds, antes, calls, bets and raise increments over
            // the whole hand, minus uncalled bets. Its total is compared with total winnings after
            // the loop.
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            // playerWon sums wins and returned chips per player. Its total is compared with chips
            // put in minus rake, and it is passed to the finish calculation for tourneys.
            Dictionary<string, decimal> playerWon = new Dictionary<string, decimal>();
            // sittingOut lists players whose seat line says they are sitting out. Synthesized
            // antes skip them unless the hand also shows them posting an ante.
            List<string> sittingOut = new List<string>();
            // doubleOrNothing is set for Matrix tourneys. It divides the parsed buy-in by 5 and
            // zeroes the fee.
            bool doubleOrNothing = false;
            // tourneyTotalStacks sums every tourney seat's stack. Size, table count, seat count
            // and sometimes speed are inferred from this total after the loop.
            decimal tourneyTotalStacks = 0;
            // maxTableSeats holds the highest seat number seen, unless a "Seats: " line sets it
            // directly. It is later rounded up to 2, 6 or 9 when no other rule sets the table
            // size.
            int maxTableSeats = 0;
            int tablePlayers = 0;

            // Euro hands are rewritten to use "$", so every later amount parse only has to strip
            // "$". The original currency is kept in details.Currency. Both euro spellings tested
            // in the condition are handled the same way.
            if (Hand.Contains("€") || Hand.Contains("â‚¬")) {
                details.Currency = CurrencyType.Currency_Euro;
                Hand = Hand.Replace("€", "$").Replace("â‚¬", "$");
            } else
                details.Currency = CurrencyType.Currency_USD;

            // Removing "\r" lets a split on "\n" alone handle both line-ending styles. Dropping
            // char 65279 (U+FEFF, the Unicode byte-order mark) keeps it from sitting in front of
            // the first line and defeating the StartsWith checks on the game header.
            Hand = Hand.Replace("\r", "").Replace((((char)65279).ToString()), "");
            string[] lineSeparator = new string[] { "\n" };
            // RemoveEmptyEntries drops blank lines, so exact comparisons such as tlines == "***
            // HOLE CARDS ***" only ever see lines with text.
            string[] lines = Hand.Split(lineSeparator, StringSplitOptions.RemoveEmptyEntries);
            // sitN holds seat lines rebuilt from the summary when the header shows none. The
            // "$THESTACK" text inside them is never parsed, because their stacks are later set to
            // 100 big blinds.
            List<string> sitN = new List<string>();

            // Hands with no hole-cards marker, or marked " (partial)", are skipped before any
            // parsing. lines.Length is zero only when the text held nothing but line breaks.
            if (lines.Length == 0 || !Hand.Contains("*** HOLE CARDS ***") || Hand.Contains(" (partial)")) {
                return "SKIP_HAND";
            }

            // The header is the text from the site name up to the first " posts the " line. If it
            // has no "\nSeat " line, seats are rebuilt from "Seat N:" lines after "*** SUMMARY
            // ***". A summary line "Seat 3: P1 (button) folded" becomes "Seat 3: P1 ($THESTACK)".
            // The name stops at the first space after ": ", so a name with spaces is cut short;
            // the blind branches rename it later. Any exception is swallowed, leaving sitN as far
            // as it got.
            try {
                string header = "";
                if (Hand.Contains("FullTiltPoker"))
                    header = CommonFunctions.GetBetween(Hand, "FullTilt", " posts the ");
                else
                    header = CommonFunctions.GetBetween(Hand, "Full Tilt", " posts the ");
                if (!header.Contains("\nSeat ")) {
                    string summaryText = CommonFunctions.GetBetween(Hand, "*** SUMMARY ***", "", true);
                    string[] summaryLines = summaryText.Split(lineSeparator, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string summaryLine in summaryLines) {
                        if (summaryLine.StartsWith("Seat ")) {
                            string seatName = CommonFunctions.GetBetween(summaryLine, ": ", " ");
                            sitN.Add("Seat " + CommonFunctions.GetBetween(summaryLine, "Seat ", ":") + ": " + seatName + " ($THESTACK)\n");
                        }
                    }
                }
            } catch {
            }

            // Each line goes to the first branch of the else-if chain whose test matches, so
            // branch order is a rule. The specific patterns ("small blind of", "calls $", "raises
            // to $", "bets $") must stay above the general ones that would also match the same
            // line.
            for (int i = 0; i < lines.Length; i++) {
                string tlines = lines[i];

                // Observer chat lines are skipped before the chain, so chat text that looks like
                // an action is never recorded.
                if (tlines.Contains("(Observer): ")) continue;

                if (tlines.StartsWith("The button is in seat #")) {
                    // The seat number is everything after the 23-character prefix "The button is
                    // in seat #". This branch has no catch, so a non-numeric tail throws out of
                    // the method.
                    details.ButtonSeat = int.Parse(tlines.Substring(23));
                } else if ((tlines.StartsWith("Full Tilt Poker Game #") || tlines.StartsWith("FullTiltPoker Game #") || tlines.StartsWith("Full Tilt Poker.fr Game #") || tlines.StartsWith("FullTiltPoker.fr Game #"))) {
                    try {
                        // The game number is the text between "Game #" and the next ":". Any
                        // exception inside this header block only sets IsError. The loop keeps
                        // going, and the method returns "Parsing Error" at the end.
                        details.GameNumber = CommonFunctions.GetBetween(tlines, "Game #", ":");//Full Tilt Poker Game #24119434684: 
                        string nextLine = "";
                        if (i + 1 < lines.Length)
                            nextLine = lines[i + 1];

                        // Variants are tested from most to least specific, because "No Limit
                        // Hold'em" and "Pot Limit Hold'em" both contain "Limit Hold'em" and would
                        // be taken for Limit if that test came first. Omaha uses the same order.
                        // The game-type values are shared between Hold'em and Omaha, and
                        // ThePokerGame tells the two apart.
                        if (tlines.Contains("No Limit Hold'em") || tlines.Contains("NL Hold'em")) {
                            details.ThePokerGame = PokerGame.TexasHoldem;
                            // IsRushTable also receives the file name. When it returns true, the
                            // Rush game type is chosen in place of the Cap or plain type.
                            if (IsRushTable(tlines, Filename))
                                details.ThePokerGameType = PokerGameType.RushNLHoldem;
                            else {
                                if (tlines.Contains("Cap No Limit Hold'em") || tlines.Contains("CAP NL Hold'em"))
                                    details.ThePokerGameType = PokerGameType.CapNLHoldem;
                                else
                                    details.ThePokerGameType = PokerGameType.NLHoldem;
                            }
                        } else if (tlines.Contains("Pot Limit Hold'em") || tlines.Contains("PL Hold'em")) {
                            details.ThePokerGame = PokerGame.TexasHoldem;
                            if (IsRushTable(tlines, Filename))
                                details.ThePokerGameType = PokerGameType.RushPLHoldem;
                            else
                                details.ThePokerGameType = PokerGameType.PLHoldem;
                        } else if (tlines.Contains("Limit Hold'em") || tlines.Contains("FL Hold'em")) {
                            details.ThePokerGame = PokerGame.TexasHoldem;
                            if (IsRushTable(tlines, Filename))
                                details.ThePokerGameType = PokerGameType.RushLIMHoldem;
                            else
                                details.ThePokerGameType = PokerGameType.LIMHoldem;
                        } else if (tlines.Contains("No Limit Omaha") || tlines.Contains("NL Omaha")) {
                            details.ThePokerGame = PokerGame.Omaha;
                            if (IsRushTable(tlines, Filename))
                                details.ThePokerGameType = PokerGameType.RushNLHoldem;
                            else {
                                if (tlines.Contains("Cap No Limit Omaha") || tlines.Contains("CAP NL Omaha"))
                                    details.ThePokerGameType = PokerGameType.CapNLHoldem;
                                else
                                    details.ThePokerGameType = PokerGameType.NLHoldem;
                            }
                        } else if (tlines.Contains("Pot Limit Omaha") || tlines.Contains("PL Omaha")) {
                            details.ThePokerGame = PokerGame.Omaha;
                            if (IsRushTable(tlines, Filename))
                                details.ThePokerGameType = PokerGameType.RushPLHoldem;
                            else {
                                if (tlines.Contains("Cap Pot Limit Omaha") || tlines.Contains("CAP PL Omaha"))
                                    details.ThePokerGameType = PokerGameType.CapPLHoldem;
                                else
                                    details.ThePokerGameType = PokerGameType.PLHoldem;
                            }
                        } else if (tlines.Contains("Limit Omaha") || tlines.Contains("FL Omaha")) {
                            details.ThePokerGame = PokerGame.Omaha;
                            if (IsRushTable(tlines, Filename))
                                details.ThePokerGameType = PokerGameType.RushLIMHoldem;
                            else
                                details.ThePokerGameType = PokerGameType.LIMHoldem;
                        } else if (nextLine.Contains("Hold'em")) {
                            // If the variant is missing from the header line but the next line
                            // mentions Hold'em, the two lines are joined and tested again, without
                            // rush or cap checks. An unrecognised variant there returns
                            // "INVALID_GAME". The joined text is what every later header step
                            // reads. If neither line names a variant, the game fields keep their
                            // defaults.
                            tlines = tlines + " " + nextLine;

                            if (tlines.Contains("No Limit Hold'em") || tlines.Contains("NL Hold'em")) {
                                details.ThePokerGame = PokerGame.TexasHoldem;
                                details.ThePokerGameType = PokerGameType.NLHoldem;
                            } else if (tlines.Contains("Pot Limit Hold'em") || tlines.Contains("PL Hold'em")) {
                                details.ThePokerGame = PokerGame.TexasHoldem;
                                details.ThePokerGameType = PokerGameType.PLHoldem;
                            } else if (tlines.Contains("Limit Hold'em") || tlines.Contains("FL Hold'em")) {
                                details.ThePokerGame = PokerGame.TexasHoldem;
                                details.ThePokerGameType = PokerGameType.LIMHoldem;
                            } else if (tlines.Contains("No Limit Omaha") || tlines.Contains("NL Omaha")) {
                                details.ThePokerGame = PokerGame.Omaha;
                                details.ThePokerGameType = PokerGameType.NLHoldem;
                            } else if (tlines.Contains("Pot Limit Omaha") || tlines.Contains("PL Omaha")) {
                                details.ThePokerGame = PokerGame.Omaha;
                                details.ThePokerGameType = PokerGameType.PLHoldem;
                            } else if (tlines.Contains("Limit Omaha") || tlines.Contains("FL Omaha")) {
                                details.ThePokerGame = PokerGame.Omaha;
                                details.ThePokerGameType = PokerGameType.LIMHoldem;
                            } else {
                                return "INVALID_GAME";
                            }
                        }

                        // Size and depth tags in parentheses are stripped, so the first remaining
                        // parenthesised text can be read as the tourney number. When a " (...) - "
                        // group is found, replaced is rebuilt from the unstripped tlines with only
                        // that group removed.
                        string replaced = tlines.Replace("(6 max)", "").Replace("(6)", "").Replace("(partial)", "").Replace("(6 max, shallow)", "").Replace("(6 max, deep)", "").Replace("(shallow)", "").Replace("(deep)", "");
                        string matchNumber = CommonFunctions.GetBetween(tlines, " (", ") - ");
                        if (matchNumber != string.Empty)
                            replaced = tlines.Replace("(" + matchNumber + ")", "");

                        // Leftover parenthesised text marks a tourney. It must parse as an
                        // integer; otherwise the catch clears every tourney field and the hand is
                        // treated as a cash game. The text "heads up" is passed over without
                        // changing any tourney field.
                        if (replaced.Contains("(") && replaced.Contains(")")) {
                            string tourneyNumber = CommonFunctions.GetBetween(replaced, "(", ")", true);
                            try {
                                if (tourneyNumber != "heads up") {
                                    details.TourneyNumber = (int.Parse(tourneyNumber).ToString());
                                    // Matrix tourneys get a suffix on the tourney number. It is
                                    // the text between "Match " and " -" if present, else the
                                    // table number when it parses to 1 to 4. For tourney 123 at
                                    // "Table 2 -", TourneyNumber becomes "1232".
                                    if (tlines.Contains("Matrix 4x") || tlines.Contains(" Matrix (")) {
                                        doubleOrNothing = true;
                                        if (CommonFunctions.GetBetween(tlines, "Match ", " -") != "")
                                        {
                                            details.TourneyNumber = details.TourneyNumber + CommonFunctions.GetBetween(tlines, "Match ", " -");
                                        } else
                                        {
                                            int myMatchTable = 0;
                                            int.TryParse(CommonFunctions.GetBetween(tlines, "Table ", " -"), out myMatchTable);
                                            if ((myMatchTable > 0) && (myMatchTable <= 4)) details.TourneyNumber = details.TourneyNumber + myMatchTable;
                                        }
                                        details.TourneyType = "Matrix";
                                    }

                                    details.IsTourney = true;
                                    // The buy-in comes from the text between "$" and "+". Without
                                    // a "+", it comes from the first word of the amount before "
                                    // Sit & Go", then from the text after ": $". Guarantee titles
                                    // skip these fallbacks. A failed parse leaves TourneyBuyin
                                    // unchanged.
                                    string tourne2 = CommonFunctions.GetBetween(tlines, "$", "+");
                                    if (!tlines.Contains(" Guarantee ") && !tlines.Contains(" Guar ")) {
                                        if (tourne2 == string.Empty) {
                                            tourne2 = CommonFunctions.GetBetween(tlines, "$", " Sit & Go");
                                            if (tourne2 != string.Empty) {
                                                tourne2 = tourne2.Split(' ')[0];
                                            }
                                        }
                                        if (tourne2 == string.Empty)
                                            tourne2 = CommonFunctions.GetBetween(tlines, ": $", " ");
                                    }

                                    try {
                                        details.TourneyBuyin = decimal.Parse(tourne2);
                                        // A Matrix buy-in is divided by 5, so a parsed 25 becomes
                                        // 5. The Matrix fee is forced to zero further down.
                                        if (doubleOrNothing) //4x Matrix
                                            details.TourneyBuyin = details.TourneyBuyin / 5;
                                    } catch {; }


                                    string tourne3 = "";
                                    // The fee is taken from the text after the "+" sign. With no
                                    // "+", the empty string fails decimal.Parse, and the catch
                                    // leaves TourneyEntryFee unchanged.
                                    if (tlines.Contains("+")) {
                                        if (tlines.Contains(" + $"))
                                            tourne3 = CommonFunctions.GetBetween(tlines, "$", " ", true);
                                        else
                                        {
                                            tourne3 = CommonFunctions.GetBetween(tlines, " + ", " ", true);
                                            if (tourne3 == "")
                                                tourne3 = CommonFunctions.GetBetween(tlines, "+", " ", true);
                                        }
                                    } else
                                        tourne3 = "";

                                    try {
                                        details.TourneyEntryFee = decimal.Parse(tourne3);
                                        if (doubleOrNothing) //4x Matrix
                                            details.TourneyEntryFee = 0;
                                    } catch {
                                    }

                                    // Events recognised by title text get a fixed buy-in, fee and
                                    // type that replace the parsed values. The MiniFTOPS and Super
                                    // Turbo Knockout overrides apply only when the parsed buy-in
                                    // is exactly 22 or 250. Step titles only record "Step N" here;
                                    // their amounts are set after the loop, once the speed is
                                    // final.
                                    if (tlines.Contains("The $100K Double Deuce")) {
                                        details.TourneyBuyin = 20;
                                        details.TourneyEntryFee = 2;
                                        details.TourneyType = "$100K Double Deuce";
                                    } else if (tlines.Contains("Sat to the $100K Double Deuce") || tlines.Contains("Satellite to $750K Guarantee")) {
                                        details.TourneyBuyin = (decimal)3;
                                        details.TourneyEntryFee = (decimal)0.30;
                                        if (tlines.Contains("Sat to the $100K Double Deuce"))
                                            details.TourneyType = "Sat to $100K Double Deuce";
                                        else if (tlines.Contains("Satellite to $750K Guarantee"))
                                            details.TourneyType = "Sat to $750K Guarantee";
                                    } else if (tlines.Contains("Early Double -")) {
                                        details.TourneyBuyin = (decimal)5;
                                        details.TourneyEntryFee = 1;
                                        details.TourneyType = "Daily Double";
                                    } else if (tlines.Contains(" Freeroll ") || tlines.Contains("Satellite - DAS POKERDUELL")) {
                                        details.TourneyBuyin = (decimal)0.01;
                                        details.TourneyEntryFee = (decimal)0;
                                        if (tlines.Contains(" Freeroll "))
                                            details.TourneyType = "Freeroll";
                                        else if (tlines.Contains("Satellite - DAS POKERDUELL"))
                                            details.TourneyType = "Sat to Das Pokerduell";
                                    } else if (tlines.Contains("Satellite to The Fifty-Fifty")) {
                                        details.TourneyBuyin = (decimal)7;
                                        details.TourneyEntryFee = (decimal)0.6;
                                        details.TourneyType = "Sat to Fifty-Fifty";
                                    } else if (tlines.Contains(": Step ")) {
                                        // The step number is the text between ": Step " and "(",
                                        // giving a type such as "Step 2". Later code matches it by
                                        // prefix.
                                        string stepNo = CommonFunctions.GetBetween(tlines, ": Step ", "(", true);
                                        details.TourneyType = "Step " + stepNo;
                                    } else if (tlines.Contains("MiniFTOPS Rush On Demand")) {
                                        if (details.TourneyBuyin == 22) {
                                            details.TourneyBuyin = (decimal)0.5;
                                            details.TourneyEntryFee = (decimal)0.1;
                                            details.TourneyType = "MiniFTOPS Satellite";
                                        }
                                    } else if (tlines.Contains("Super Turbo Knockout")) {
                                        if (details.TourneyBuyin == 250) {
                                            details.TourneyBuyin = (decimal)6.0;
                                            details.TourneyEntryFee = (decimal)0.4;
                                            details.TourneyType = "Superturbo Knockout";
                                        }
                                    } else if (tlines.Contains("Daily Dollar Rebuy")) {
                                        details.TourneyBuyin = (decimal)1.0;
                                        details.TourneyEntryFee = (decimal)0.0;
                                        details.TourneyType = "Daily Dollar Rebuy";
                                    } else if (tlines.Contains("Two For Two Twenty")) {
                                        details.TourneyBuyin = (decimal)2.0;
                                        details.TourneyEntryFee = (decimal)0.2;
                                        details.TourneyType = "Two For Two Twenty";
                                    } else if (tlines.Contains(": $750 Guarantee (")) {
                                        details.TourneyBuyin = (decimal)3.0;
                                        details.TourneyEntryFee = (decimal)0.3;
                                        details.TourneyType = "$750 Guarantee";
                                    } else if (tlines.Contains(": $300 Guarantee (")) {
                                        details.TourneyBuyin = (decimal)2.0;
                                        details.TourneyEntryFee = (decimal)0.2;
                                        details.TourneyType = "$300 Guarantee";
                                    } else if (tlines.Contains(": $250 Guarantee (")) {
                                        details.TourneyBuyin = (decimal)1.0;
                                        details.TourneyEntryFee = (decimal)0.1;
                                        details.TourneyType = "$250 Guarantee";
                                    } else if (tlines.Contains(": $6,500 Guarantee (Rush, Rebuy)")) {
                                        details.TourneyBuyin = (decimal)3.0;
                                        details.TourneyEntryFee = (decimal)0.3;
                                        details.TourneyType = "$6,500 Guarantee";
                                    }

                                    // The super-turbo spellings are checked first because each
                                    // contains "Turbo". Chip totals after the loop can still raise
                                    // the speed to SuperTurbo.
                                    if (tlines.Contains("Super Turbo") || tlines.Contains("Sup Turbo") || tlines.Contains("SupTurbo")) {
                                        details.TourneySpeed = (int)FTPTourneySpeeds.SuperTurbo;
                                    } else if (tlines.Contains("Turbo")) {
                                        details.TourneySpeed = (int)FTPTourneySpeeds.Turbo;
                                    } else
                                        details.TourneySpeed = (int)FTPTourneySpeeds.Regular;

                                    // Titles containing "Sit & Go" start as one table and all
                                    // others as three. The chip-total rules after the loop may
                                    // change both the table count and the size.
                                    if (tlines.Contains("Sit & Go")) {
                                        details.TourneyTables = (int)FTPTourneyTables.OneTable;
                                    } else
                                        details.TourneyTables = (int)FTPTourneyTables.ThreeTables;
                                }
                            } catch {
                                details.IsTourney = false;
                                details.TourneyBuyin = 0;
                                details.TourneyEntryFee = 0;
                                details.TourneyNumber = "";
                            }
                        } else {
                            details.IsTourney = false;
                            details.TourneyBuyin = 0;
                            details.TourneyEntryFee = 0;
                            details.TourneyNumber = "";
                        }

                        // For tourneys, the search starts after the last ")" so that title
                        // parentheses don't interfere, and the first " - ... -" segment is taken.
                        // If that segment has no "/", or its only "/" is in "H/L", the search
                        // moves on to the following segment. In "(123) - Omaha H/L - 10/20 - ...",
                        // "Omaha H/L" is skipped and "10/20" is used.
                        string blindsText = "";
                        if (details.IsTourney) {
                            int replacedIndex = tlines.Replace("(partial)", "").LastIndexOf(")");
                            blindsText = CommonFunctions.GetBetween(tlines.Substring(replacedIndex), " - ", " -");
                            if (!blindsText.Contains("/") || (blindsText.Contains("H/L") && (blindsText.Count(f => f == '/')) == 1)) {
                                int nextSepIdx = tlines.Substring(replacedIndex).IndexOf(blindsText);
                                blindsText = CommonFunctions.GetBetween(tlines.Substring(replacedIndex + nextSepIdx), " - ", " -");
                            }
                        } else
                            blindsText = CommonFunctions.GetBetween(tlines, " - $", " -").Replace("$", "");
                        if (string.IsNullOrEmpty(blindsText))
                            blindsText = CommonFunctions.GetBetween(tlines, " - ", " - ").Replace("$", "");

                        // K suffixes become thousands before parsing, so "1K/2K" becomes
                        // "1000/2000".
                        blindsText = blindsText.Replace("K", "000");

                        // An ante written as "Ante" or "antes" is parsed from the text after that
                        // word, and the blinds text is cut before it. "100/200 Ante 25" leaves
                        // "100/200". A blinds text without "/" makes the [1] index below throw,
                        // and the header catch turns that into IsError.
                        if (blindsText.Contains("Ante")) {
                            details.Ante = decimal.Parse(CommonFunctions.GetBetween(blindsText, "Ante ", "", true));
                            blindsText = blindsText.Substring(0, blindsText.IndexOf(" Ante"));
                        } else if (blindsText.Contains("antes")) {
                            details.Ante = decimal.Parse(CommonFunctions.GetBetween(blindsText, "antes ", "", true));
                            blindsText = blindsText.Substring(0, blindsText.IndexOf(" antes"));
                        }

                        details.SmallBlindAmount = decimal.Parse(blindsText.Split('/')[0]);
                        details.BigBlindAmount = decimal.Parse(blindsText.Split('/')[1]);
                        // Limit games store half of each header figure: "$2/$4" gives
                        // SmallBlindAmount 1 and BigBlindAmount 2. Synthesized blinds and the
                        // zero-big-blind error check use these halved values.
                        if (details.ThePokerGameType == PokerGameType.LIMHoldem || details.ThePokerGameType == PokerGameType.RushLIMHoldem) {
                            details.BigBlindAmount = details.BigBlindAmount / 2;
                            details.SmallBlindAmount = details.SmallBlindAmount / 2;
                        }

                        // The date is the text after the game name and " -". Omaha H/L also
                        // switches ThePokerGame to OmahaHiLo here. A comma in the date text
                        // selects GetStartDateFromFullTiltStringNewFormat; otherwise
                        // GetStartDateFromFullTiltString is used.
                        string theDate = "";
                        if (tlines.Contains("Hold'em -"))
                            theDate = CommonFunctions.GetBetween(tlines, "Hold'em -", "").Trim();
                        else if (tlines.Contains("Omaha Hi -"))
                            theDate = CommonFunctions.GetBetween(tlines, "Omaha Hi -", "").Trim();
                        else if (tlines.Contains("Omaha H/L - ")) {
                            details.ThePokerGame = PokerGame.OmahaHiLo;
                            theDate = CommonFunctions.GetBetween(tlines, "Omaha H/L -", "").Trim();
                        } else
                            theDate = CommonFunctions.GetBetween(tlines, "Holdem -", "", true).Trim();

                        if (theDate.Contains(","))
                            details.HandDate = GetStartDateFromFullTiltStringNewFormat(theDate);
                        else
                            details.HandDate = GetStartDateFromFullTiltString(theDate);

                        // Every hand that gets this far is marked real money. Play-money headers
                        // then return "INVALID_GAME", leaving handDetailSection unfilled.
                        details.IsRealMoney = true;
                        if (tlines.Contains("Play Money") || tlines.Contains(" Play ")) {
                            return "INVALID_GAME";
                        }

                        if (details.IsTourney) {
                            try {
                                // "Double - A" and "Double - B" are joined first, so their dash is
                                // not taken as the end of the table name, which runs from ": " to
                                // " - ".
                                tlines = tlines.Replace("Double - A", "Double A");
                                tlines = tlines.Replace("Double - B", "Double B");
                                details.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(tlines, ": ", " - ", true));
                            } catch {
                            }
                        } else {
                            // Cash table names run from ": Table " to " - ". When that gives "CR",
                            // the end marker becomes " - $", so the name runs on to the dash
                            // before the stakes. An empty result falls back to the ": " form.
                            details.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(tlines, ": Table ", " - "));
                            if (details.TableName == "CR")
                            {
                                details.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(tlines, ": Table ", " - $"));
                            }
                            if (details.TableName == "") {
                                try {
                                    details.TableName = CommonFunctions.FixTableName(CommonFunctions.GetBetween(tlines, ": ", " - ", true));
                                } catch {; }
                            }

                            // A file name with " entry " followed by a digit 1 to 4 appends the 8
                            // characters starting at that match, in the file's own casing. For a
                            // name containing " Entry 3", the table name gains " Entry 3". Because
                            // the test is > 0, a match at index 0 is ignored.
                            int entryStartIndex = Filename.ToLower().IndexOf(" entry ");
                            if ((entryStartIndex > 0) && (Filename[entryStartIndex + " entry ".Length] >= '1') && (Filename[entryStartIndex + " entry ".Length] <= '4')) {
                                details.TableName = details.TableName + Filename.Substring(entryStartIndex, 8); // (1) (2) (3) or (4)
                            }
                        }

                        // A rush table is registered in the FTPRushTables list under its name
                        // without the " (" suffix, but only if that name is not already there. The
                        // seat count is 6 for "6 max", 2 for "heads up" and 9 otherwise. Because
                        // IndexOf > 0 is used, a match at the very start of the line doesn't
                        // count.
                        if (IsRushTable(tlines, Filename)) {
                            string tableN = details.TableName;
                            if (details.TableName.IndexOf(" (") > 0)
                                tableN = details.TableName.Substring(0, details.TableName.IndexOf(" ("));
                            if (!FTPRushTables.GetTableList().ContainsKey(tableN)) {
                                int maxSeats = 9;
                                if (tlines.IndexOf("6 max") > 0) maxSeats = 6;
                                else if (tlines.IndexOf("heads up") > 0) maxSeats = 2;
                                FTPRushTables.GetTableList().Add(tableN, new RushTable(tableN, maxSeats, details.ThePokerGameType, details.ThePokerGame));
                            }
                        }

                        // Seats rebuilt from the summary are added here, after the blinds are
                        // known, because each gets a stack of 100 big blinds; BigBlindAmount 0.50
                        // gives 50. A repeated seat number or name throws after its Seat line was
                        // added, and the catch just moves on to the next seat.
                        if (sitN.Count > 0) {
                            foreach (string l in sitN) {
                                try {
                                    string plName = CommonFunctions.GetBetween(l, ": ", " ("); //Seat 7: 
                                    int plPosition = int.Parse(CommonFunctions.GetBetween(l, " ", ":"));
                                    decimal plStack = (decimal)details.BigBlindAmount * 100;
                                    handLines.Add(new HandLine(plName, "Seat", plPosition, plStack.ToString()));

                                    PlayerSeat ps = new PlayerSeat();
                                    ps.PlayerName = plName;
                                    ps.StackSize = plStack;
                                    ps.SeatNumber = plPosition;
                                    if (plPosition > maxTableSeats)
                                        maxTableSeats = plPosition;
                                    playerSeatList.Add(plPosition, ps);
                                    playerStartingStackSize.Add(plName, ps.StackSize);
                                    playerPutInThisHand.Add(plName, 0);
                                    playerPutInThisRound.Add(plName, 0);

                                    if (details.IsTourney) {
                                        tourneyTotalStacks = tourneyTotalStacks + ps.StackSize;
                                    }
                                } catch (Exception e) {
                                }
                            }
                        }
                    } catch (Exception e) {
                        // IsError is the only trace of a header failure. Parsing continues, and
                        // the method returns "Parsing Error" after the loop.
                        details.IsError = true;
                    }
                } else if (tlines == "*** HOLE CARDS ***") {
                    // Blinds are synthesized only when no blind or post line came before hole
                    // cards. With more than two seated players, the small blind is the next
                    // occupied seat after the button and the big blind the one after that.
                    // Heads-up, the button posts the small blind. A seat missing from
                    // playerSeatList throws out of the method.
                    if (!sawPostBB) {
                        int sbLine = 0;
                        int bbLine = 0;
                        if (!sawPostAnte) {
                            if (playerSeatList.Count > 2) {
                                sbLine = GetNextAvailableSeat(details.ButtonSeat, playerSeatList);
                                bbLine = GetNextAvailableSeat(sbLine, playerSeatList);
                            } else {
                                sbLine = details.ButtonSeat;
                                bbLine = GetNextAvailableSeat(sbLine, playerSeatList);
                            }
                        } else {
                            // everyone antes and somebody posted dead small blind doesn't make sense to me, something has to be wrong
                            sbLine = 0;
                            bbLine = GetNextAvailableSeat(details.ButtonSeat, playerSeatList);
                        }

                        decimal tAmt = 0;
                        if (!sawPostAnte) {
                            tAmt = details.SmallBlindAmount;
                            // Each synthesized post is clipped to the player's stack, so a 1.00
                            // big blind against a 0.60 stack posts 0.60. Both posts count toward
                            // the street and hand totals.
                            if (tAmt > playerSeatList[sbLine].StackSize)
                                tAmt = playerSeatList[sbLine].StackSize;
                            handLines.Add(new HandLine(playerSeatList[sbLine].PlayerName, "PostedSB", tAmt, ""));
                            playerPutInThisHand[playerSeatList[sbLine].PlayerName] = playerPutInThisHand[playerSeatList[sbLine].PlayerName] + tAmt;
                            playerPutInThisRound[playerSeatList[sbLine].PlayerName] = playerPutInThisRound[playerSeatList[sbLine].PlayerName] + tAmt;
                        }
                        tAmt = details.BigBlindAmount;
                        if (tAmt > playerSeatList[bbLine].StackSize)
                            tAmt = playerSeatList[bbLine].StackSize;
                        handLines.Add(new HandLine(playerSeatList[bbLine].PlayerName, "PostedBB", tAmt, ""));
                        playerPutInThisHand[playerSeatList[bbLine].PlayerName] = playerPutInThisHand[playerSeatList[bbLine].PlayerName] + tAmt;
                        playerPutInThisRound[playerSeatList[bbLine].PlayerName] = playerPutInThisRound[playerSeatList[bbLine].PlayerName] + tAmt;
                    }
                    // When the header gave an ante but no "antes" line appeared, an ante is posted
                    // for each name in playerPutInThisRound that is not sitting out (or has an
                    // "antes" line anyway). The name must also appear between hole cards and
                    // summary, or anywhere in the hand if that section is missing. These antes go
                    // only into playerPutInThisHand, so they never shrink later raise increments.
                    if (details.Ante > 0 && !sawAnte) {
                        decimal tInt = details.Ante;
                        List<string> reverseOrder = new List<string>();
                        foreach (KeyValuePair<string, decimal> entry in playerPutInThisRound) {
                            reverseOrder.Add(entry.Key);
                        }
                        string haystack = CommonFunctions.GetBetween(Hand, "*** HOLE CARDS ***", "*** SUMMARY ***");
                        if (haystack == "") haystack = Hand;
                        for (int i2 = 0; i2 < reverseOrder.Count; i2++) {
                            if (!sittingOut.Contains(reverseOrder[i2]) || Hand.Contains(reverseOrder[i2] + " antes ")) {
                                if (haystack.Contains(reverseOrder[i2])) {
                                    playerPutInThisHand[reverseOrder[i2]] = playerPutInThisHand[reverseOrder[i2]] + tInt;
                                    handLines.Add(new HandLine(reverseOrder[i2], "PostedAnte", tInt, ""));
                                }
                            }
                        }
                    }
                    // DealingDownCards is added at every hole-cards marker, whether or not blinds
                    // or antes were synthesized.
                    handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                } else if (tlines.StartsWith("Dealt to ")) {
                    string plName = CommonFunctions.GetBetween(tlines, "Dealt to ", "[", true);
                    // The hero's cards are the bracket text with spaces and commas removed, so
                    // "[Ah Kd]" becomes "AhKd".
                    string pCards = CommonFunctions.GetBetween(tlines, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine(plName, "HeroCards", 0, pCards));
                } else if (tlines.StartsWith("Seat ") && tlines.Contains(": ") && tlines.Contains("(") && !isSummary) {
                    try {
                        string plName = CommonFunctions.GetBetween(tlines, ": ", " ("); //Seat 7: 
                        int plPosition = int.Parse(CommonFunctions.GetBetween(tlines, " ", ":"));
                        decimal plStack = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")").Replace("$", ""));
                        handLines.Add(new HandLine(plName, "Seat", plPosition, plStack.ToString()));

                        PlayerSeat ps = new PlayerSeat();
                        ps.PlayerName = plName;
                        ps.StackSize = plStack;
                        ps.SeatNumber = plPosition;
                        if (plPosition > maxTableSeats)
                            maxTableSeats = plPosition;
                        playerSeatList.Add(plPosition, ps);
                        playerStartingStackSize.Add(plName, ps.StackSize);
                        playerPutInThisHand.Add(plName, 0);
                        playerPutInThisRound.Add(plName, 0);
                        // Sitting-out players are still seated and counted, but are remembered so
                        // that synthesized antes can leave them out.
                        if (tlines.Contains(", is sitting out"))
                            sittingOut.Add(plName);

                        // Only tourney stacks are summed; the total drives the size and speed
                        // rules after the loop.
                        if (details.IsTourney) {
                            tourneyTotalStacks = tourneyTotalStacks + ps.StackSize;
                        }
                    } catch (Exception e) {
                    }
                } else if (tlines.StartsWith("Seats: "))
                    maxTableSeats = int.Parse(CommonFunctions.GetBetween(tlines, ": ", string.Empty));
                else if (tlines == "*** SUMMARY ***") {
                    isSummary = true;
                } else if (tlines.StartsWith("*** FLOP ***") || tlines.StartsWith("*** FLOP 1 ***")) {
                    if (!sFlop) { //extra street
                        return "Parsing Error";
                    }
                    sFlop = false;
                    UpdateLastStreetBets(playerPutInThisRound, playerLastStackSize);
                    ZeroOutPlayerPutIn(playerPutInThisRound);
                    string pCards = CommonFunctions.GetBetween(tlines, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine("", "DealingFlop", 0, pCards));
                } else if (tlines.StartsWith("*** TURN ***") || tlines.StartsWith("*** TURN 1 ***")) {
                    sFlop = false;
                    UpdateLastStreetBets(playerPutInThisRound, playerLastStackSize);
                    ZeroOutPlayerPutIn(playerPutInThisRound);
                    string pCards = CommonFunctions.GetBetween(tlines, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingTurn", 0, pCards));
                } else if (tlines.StartsWith("*** RIVER ***") || tlines.StartsWith("*** RIVER 1 ***")) {
                    sFlop = false;
                    UpdateLastStreetBets(playerPutInThisRound, playerLastStackSize);
                    ZeroOutPlayerPutIn(playerPutInThisRound);
                    string pCards = CommonFunctions.GetBetween(tlines, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingRiver", 0, pCards));
                } else if (tlines.StartsWith("Hand #") && tlines.EndsWith(" has been canceled")) {
                    // A cancelled hand stops parsing at once, and the lines collected so far stay
                    // in handLines.
                    return "HAND CANCELED";
                } else if (tlines.IndexOf(" small blind of") > 0) {
                    // The trailing all-in or capped notes are removed so the amount ends the line.
                    // The name is everything before the last "posts". For "P1 posts the small
                    // blind of $0.25", pName is "P1" and pAmt is 0.25. Errors in this branch are
                    // swallowed, leaving the post unrecorded.
                    try {
                        tlines = tlines.Replace(", and is all in", "");
                        tlines = tlines.Replace(", and is capped", "");
                        string pName = tlines.Substring(0, tlines.LastIndexOf("posts")).Trim();
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "blind of", "", true).Replace("$", ""));
                        // Seats rebuilt from the summary cut names at the first space, so "P1 X"
                        // was seated as "P1". The first seated name that the poster's full name
                        // starts with is renamed: its stack is moved and its street and hand
                        // amounts copied to the full name, and its Seat line is replaced in place.
                        // The loop breaks right after the change, because continuing a foreach
                        // over a dictionary after Add or Remove throws InvalidOperationException.
                        if (sitN.Count > 0 && !playerStartingStackSize.ContainsKey(pName)) { //first hand rename bug
                            foreach (var pair in playerStartingStackSize) {
                                if (pName.StartsWith(pair.Key)) {
                                    playerStartingStackSize.Add(pName, pair.Value);
                                    playerPutInThisRound.Add(pName, playerPutInThisRound[pair.Key]);
                                    playerPutInThisHand.Add(pName, playerPutInThisHand[pair.Key]);
                                    playerStartingStackSize.Remove(pair.Key);
                                    playerPutInThisRound.Remove(pair.Key);

                                    for (int i2 = 0; i2 < handLines.Count; i2++) {
                                        if (handLines[i2].Action == "Seat" && handLines[i2].PlayerName == pair.Key) {
                                            HandLine newh = new HandLine(pName, "Seat", handLines[i2].Amount, handLines[i2].Cards);
                                            handLines.RemoveAt(i2);
                                            handLines.Insert(i2, newh);
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        // In cash games, the posted amount replaces the header small blind unless
                        // it equals the poster's whole starting stack. That way a short stack
                        // posting everything does not change the stake.
                        if (!details.IsTourney && playerStartingStackSize[pName] != pAmt)
                            details.SmallBlindAmount = pAmt;

                        // A dead small blind counts toward the hand total only, not the street
                        // total, so it does not reduce later raise increments. It is logged as
                        // PostedDead.
                        if (!tlines.Contains("dead small blind")) {
                            playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                            handLines.Add(new HandLine(pName, "PostedSB", pAmt, ""));
                        } else {
                            handLines.Add(new HandLine(pName, "PostedDead", pAmt, ""));
                        }
                        playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                        sawPostBB = true;
                    } catch {
                    }
                } else if (tlines.IndexOf(" big blind of") > 0) {
                    // Big-blind lines use the same parsing and renaming as small blinds, but never
                    // change BigBlindAmount. They always count toward both the street and hand
                    // totals.
                    try {
                        tlines = tlines.Replace(", and is all in", "");
                        tlines = tlines.Replace(", and is capped", "");
                        string pName = tlines.Substring(0, tlines.LastIndexOf("posts")).Trim();
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "blind of", "", true).Replace("$", ""));
                        if (sitN.Count > 0 && !playerStartingStackSize.ContainsKey(pName)) { //first hand rename bug
                            foreach (var pair in playerStartingStackSize) {
                                if (pName.StartsWith(pair.Key)) {
                                    playerStartingStackSize.Add(pName, pair.Value);
                                    playerPutInThisRound.Add(pName, playerPutInThisRound[pair.Key]);
                                    playerPutInThisHand.Add(pName, playerPutInThisHand[pair.Key]);
                                    playerStartingStackSize.Remove(pair.Key);
                                    playerPutInThisRound.Remove(pair.Key);

                                    for (int i2 = 0; i2 < handLines.Count; i2++) {
                                        if (handLines[i2].Action == "Seat" && handLines[i2].PlayerName == pair.Key) {
                                            HandLine newh = new HandLine(pName, "Seat", handLines[i2].Amount, handLines[i2].Cards);
                                            handLines.RemoveAt(i2);
                                            handLines.Insert(i2, newh);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        handLines.Add(new HandLine(pName, "PostedBB", pAmt, ""));
                        playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                        playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                        sawPostBB = true;
                    } catch {
                    }
                } else if (tlines.IndexOf(" posts ") > 0) {
                    // Any other " posts " line, reached only after the two blind branches, is
                    // logged as PostedBlind and counts toward both totals. Unlike the blind
                    // branches, it has no catch.
                    tlines = tlines.Replace(", and is all in", "");
                    tlines = tlines.Replace(", and is capped", "");
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" posts ")).Trim();
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "posts ", "", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "PostedBlind", pAmt, ""));
                    playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                    playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                    sawPostBB = true;
                } else if (tlines.IndexOf(" antes ") > 0) {
                    tlines = tlines.Replace(", and is all in", "");
                    tlines = tlines.Replace(", and is capped", "");
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" antes ")).Trim();
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, " antes ", "", true).Replace("$", ""));
                    // An explicit ante sets sawAnte, so the hole-cards step won't add more, and
                    // Ante is raised to the largest amount seen. The ante is added to the hand
                    // total only.
                    sawAnte = true;
                    if (pAmt > details.Ante)
                        details.Ante = pAmt;
                    handLines.Add(new HandLine(pName, "PostedAnte", pAmt, ""));
                    playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                } else if (tlines.EndsWith(" folds")) {
                    // The name is everything before the final " folds"; folds add nothing to any
                    // total.
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" folds"));
                    handLines.Add(new HandLine(pName, "Folds", 0, ""));
                } else if (tlines.IndexOf(" calls $") > 0) {
                    tlines = tlines.Replace(", and is all in", "");
                    tlines = tlines.Replace(", and is capped", "");
                    // A call amount is the increment itself and is added to both totals as read.
                    // It is taken after the first "$" on the line. This branch must stay above the
                    // plain "calls " branch, which handles chip amounts without "$" and swallows
                    // its errors.
                    string pName = tlines.Substring(0, tlines.IndexOf(" calls $"));
                    decimal pAmt2 = decimal.Parse(CommonFunctions.GetBetween(tlines, "$", "", true).Replace("$", ""));

                    playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt2;
                    playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt2;
                    handLines.Add(new HandLine(pName, "Calls", pAmt2, ""));
                } else if (tlines.IndexOf(" calls ") > 0) {
                    try {
                        tlines = tlines.Replace(", and is all in", "");
                        tlines = tlines.Replace(", and is capped", "");
                        string pName = tlines.Substring(0, tlines.IndexOf(" calls "));
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "calls ", "", true));
                        playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                        playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                        handLines.Add(new HandLine(pName, "Calls", pAmt, ""));
                    } catch {
                    }
                } else if (tlines.EndsWith(" checks")) {
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" checks"));
                    handLines.Add(new HandLine(pName, "Checks", 0, ""));
                } else if (tlines.IndexOf(" raises to $") > 0) {
                    tlines = tlines.Replace(", and is all in", "");
                    tlines = tlines.Replace(", and is capped", "");
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" raises to $"));
                    // "raises to" gives the player's street total, so the increment is that total
                    // minus what they already put in this street. With 2 already in and "raises to
                    // $6", 4 is added to both totals and logged.
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "$", "", true).Replace("$", "")) - playerPutInThisRound[pName];
                    playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                    playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                    handLines.Add(new HandLine(pName, "Raises", pAmt, ""));
                } else if (tlines.IndexOf(" raises to ") > 0) {
                    tlines = tlines.Replace(", and is all in", "");
                    tlines = tlines.Replace(", and is capped", "");
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" raises to "));
                    if (playerPutInThisRound.ContainsKey(pName)) { // happens sometimes in satellites when real player is sitting out, so it doesn't have the line at the end of the street "(player) waits for big blind"
                        // Chip raises use the same rule: 300 already in and "raises to 900" adds
                        // 600.
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "raises to ", "", true)) - playerPutInThisRound[pName];
                        playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                        playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                        handLines.Add(new HandLine(pName, "Raises", pAmt, ""));
                    }
                } else if (tlines.IndexOf(" bets $") > 0) {
                    tlines = tlines.Replace(", and is all in", "");
                    tlines = tlines.Replace(", and is capped", "");
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" bets $"));
                    // Bets are increments already, so the parsed amount is added to both totals
                    // unchanged. The plain " bets " branch below handles chip amounts and swallows
                    // its errors.
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "$", "", true).Replace("$", ""));
                    playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                    playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                    handLines.Add(new HandLine(pName, "Bets", pAmt, ""));
                } else if (tlines.IndexOf(" bets ") > 0) {
                    try {
                        tlines = tlines.Replace(", and is all in", "");
                        tlines = tlines.Replace(", and is capped", "");
                        string pName = tlines.Substring(0, tlines.LastIndexOf(" bets "));
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "bets ", "", true));
                        playerPutInThisHand[pName] = playerPutInThisHand[pName] + pAmt;
                        playerPutInThisRound[pName] = playerPutInThisRound[pName] + pAmt;
                        handLines.Add(new HandLine(pName, "Bets", pAmt, ""));
                    } catch {
                    }
                } else if (!isSummary && tlines.IndexOf(" wins pot 1 ") > 0) {
                    // In-hand win and tie lines are ignored once isSummary is set. Each takes the
                    // name before the matched phrase and the amount inside the first parentheses,
                    // logs a Wins line and adds to playerWon, creating the entry if needed. Only
                    // the first matching phrase handles a line, and it sets sawShowWin so summary
                    // lines won't add the same pot again.
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins pot 1 "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins pot 2 ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins pot 2 "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for pot 1 ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for pot 1 "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for pot 2 ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for pot 2 "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the high pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the high pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the low pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the low pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the high side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the high side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the high main pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the high main pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the low main pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the low main pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the low side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the low side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins high side pot #") > 0) {
                    sawShowWin = true;
                    // The test includes "#", but the name is cut at the phrase without it, so "P1
                    // wins high side pot #2 ($5)" gives "P1" and 5.
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins high side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins low side pot #") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins low side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins side pot #") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" wins the main pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" wins the main pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the main pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the main pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the high pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the high pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the low pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the low pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the low main pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the low main pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the low side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the low side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the high side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the high side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for low side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for low side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for high side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for high side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the high main pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the high main pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.IndexOf(" ties for the side pot ") > 0) {
                    sawShowWin = true;
                    string pName = tlines.Substring(0, tlines.LastIndexOf(" ties for the side pot "));
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Wins", pAmt, ""));
                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;
                } else if (!isSummary && tlines.StartsWith("Uncalled bet of ")) {
                    // An uncalled bet is logged as Returned, added to playerWon and taken back out
                    // of both the hand and street totals. For "Uncalled bet of $4 returned to P1",
                    // P1's put-in drops by 4 and their winnings rise by 4.
                    string pName = CommonFunctions.GetBetween(tlines, "returned to ", "", true);
                    decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "bet of ", " ", true).Replace("$", ""));
                    handLines.Add(new HandLine(pName, "Returned", pAmt, ""));

                    if (!playerWon.ContainsKey(pName))
                        playerWon.Add(pName, 0);
                    playerWon[pName] = playerWon[pName] + pAmt;

                    playerPutInThisHand[pName] = playerPutInThisHand[pName] - pAmt;
                    playerPutInThisRound[pName] = playerPutInThisRound[pName] - pAmt;
                } else if (tlines.IndexOf(" shows [") > 0) {
                    // Shown cards lose spaces and commas, the same as hero and flop cards, and are
                    // logged under the name before " shows [".
                    string pName = tlines.Substring(0, tlines.IndexOf(" shows ["));
                    string pCards = CommonFunctions.GetBetween(tlines, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine(pName, "Shows", 0, pCards));
                } else if (isSummary && tlines.IndexOf(" collected ") > 0) {
                    //first hand bug
                    string pName = (tlines.IndexOf("(") < tlines.IndexOf("collected")) ? CommonFunctions.GetBetween(tlines, ": ", " (") : CommonFunctions.GetBetween(tlines, ": ", " collected ");
                    if (!sawShowWin) {
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "(", ")", true).Replace("$", ""));
                        handLines.Add(new HandLine(pName, "Wins", pAmt, ""));

                        if (!playerWon.ContainsKey(pName))
                            playerWon.Add(pName, 0);
                        playerWon[pName] = playerWon[pName] + pAmt;
                    }
                } else if (isSummary && tlines.IndexOf(" showed ") > 0 && tlines.IndexOf(" and won ") > 0) {
                    //first hand bug
                    string pName = (tlines.IndexOf("(") < tlines.IndexOf("showed")) ? CommonFunctions.GetBetween(tlines, ": ", " (") : CommonFunctions.GetBetween(tlines, ": ", " showed ");
                    if (!sawShowWin) {
                        // The amount is read from "and won (" to ")", so the earlier bracketed
                        // cards on the line are not mistaken for it.
                        decimal pAmt = decimal.Parse(CommonFunctions.GetBetween(tlines, "and won (", ")", true).Replace("$", ""));
                        handLines.Add(new HandLine(pName, "Wins", pAmt, ""));

                        if (!playerWon.ContainsKey(pName))
                            playerWon.Add(pName, 0);
                        playerWon[pName] = playerWon[pName] + pAmt;
                    }
                } else if (tlines.Contains(" mucked [")) {
                    try {
                        // The mucker's name is only the first word after ": ". It is widened to
                        // the last seated name that starts with that word plus a space, so "P1"
                        // becomes "P1 X" when "P1 X" is seated.
                        string pName = CommonFunctions.GetBetween(tlines, ": ", " ");
                        string pCards = CommonFunctions.GetBetween(tlines, "[", "]", true).Replace(" ", "").Replace(",", "");
                        if (!playerStartingStackSize.ContainsKey("PlayerName")) {
                            foreach (var pair in playerStartingStackSize) {
                                if (pair.Key.StartsWith(pName + " ")) pName = pair.Key;
                            }
                        }
                        handLines.Add(new HandLine(pName, "Mucks", 0, pCards));
                    } catch {
                    }
                } else if (tlines.EndsWith("has returned") || tlines.Contains("*** SHOW DOWN ***") || tlines.EndsWith(" stands up") || tlines.EndsWith(" sits down") || tlines.EndsWith(" seconds left to act") || tlines.EndsWith(" has timed out") || tlines.EndsWith(" is sitting out") || tlines.Contains(" adds $") || isSummary || tlines.Contains("You have options at ")) {
                    continue;
                }
            }

            // A hand with no big blind or game number is flagged here. The rest still runs and
            // handLines stays complete, but the result is "Parsing Error".
            if (details.BigBlindAmount == 0 || details.GameNumber == "")
                details.IsError = true;

            // The last street's contributions are passed to UpdateLastStreetBets here, because no
            // later board header will do it.
            UpdateLastStreetBets(playerPutInThisRound, playerLastStackSize);


            decimal totalPutInPot = 0;
            decimal totalWonFromPot = 0;
            decimal rake = 0;
            // The put-in total includes antes and dead blinds and is net of uncalled bets. The won
            // total includes returned uncalled bets.
            foreach (decimal tDec in playerPutInThisHand.Values) {
                decimal tDec2 = tDec;
                totalPutInPot = totalPutInPot + tDec2;
            }
            foreach (decimal tDec in playerWon.Values) {
                decimal tDec2 = tDec;
                totalWonFromPot = totalWonFromPot + tDec2;
            }

            // Rake is estimated only for cash hands that reached a board street: 5% of all chips
            // put in, capped at 5. A total of 40 gives 2; a total of 150 would give 7.5 and is
            // capped to 5.
            if (!details.IsTourney && !sFlop) {
                rake = ((decimal)(double)0.05 * totalPutInPot);
                if (rake > 5)
                    rake = 5;
            }
            //return wagered amounts to all-in folds side pot
            if (totalPutInPot - rake > totalWonFromPot) {
                // If more went in than came out after rake, the player with the highest
                // playerLastStackSize value gets back the gap to the second-highest. Values 10, 4,
                // 4 give max 10 and max2 4, so 6 is returned. Two top values of 10 give a gap of
                // zero, and nothing is returned.
                KeyValuePair<string, decimal> max = new KeyValuePair<string, decimal>(null, 0);
                KeyValuePair<string, decimal> max2 = new KeyValuePair<string, decimal>(null, 0);
                foreach (KeyValuePair<string, decimal> pair in playerLastStackSize) {
                    if (pair.Value > max.Value) {
                        max2 = max;
                        max = pair;
                    } else if (pair.Value == max.Value)
                        max2 = pair; // not my fault if it splits pot between 2 sidepots if they both end up with 0 at start , happens in late push tourneys
                    else if (pair.Value > max2.Value)
                        max2 = pair; // return what was put in during an extra all-in? probably affects pot-splitting too, this part catches it even though it is wrong
                                     //some of these unnecessary sorting rules are guarantees that BB returning never screw up
                }
                if (max.Value > max2.Value)
                {
                    decimal tPaid = (max.Value - max2.Value);
                    handLines.Add(new HandLine(max.Key, "Returned", tPaid, ""));
                    if (!playerWon.ContainsKey(max.Key))
                        playerWon.Add(max.Key, 0);
                    playerWon[max.Key] = playerWon[max.Key] + tPaid;
                }
            }


            if (details.IsTourney) {
                // The chip total divided by 1500 replaces TourneySize only when it exceeds the
                // current size, divides exactly, exceeds the number seated, and equals 2, 6 or 9.
                // A total of 13500 with four seats gives 9. The 20 and 10 checks then set three or
                // two tables from whatever TourneySize is.
                if (Convert.ToInt32(tourneyTotalStacks / 1500) > details.TourneySize) {
                    if ((tourneyTotalStacks % 1500 == 0) && (tourneyTotalStacks / 1500 > playerSeatList.Count)) {
                        int realSize = Convert.ToInt32(tourneyTotalStacks / 1500);
                        if (realSize == 2 || realSize == 6 || realSize == 9)
                            details.TourneySize = Convert.ToInt32(tourneyTotalStacks / 1500);
                        if (details.TourneySize > 20)
                            details.TourneyTables = 3;
                        else if (details.TourneySize > 10)
                            details.TourneyTables = 2;
                    }
                }

                // Particular chip totals fix seats, size, tables and sometimes speed, and only the
                // first matching total applies. If none matches, the final else rounds the highest
                // seat number up to 2, 6 or 9, replacing the 9 set here for totals above 9000.
                if (tourneyTotalStacks > 9000)
                    details.MaxTableSeats = 9;
                // These totals are treated as heads-up only when the total divided by 1500 exceeds
                // the number seated. A total of 3000 with one seat gives 2 > 1 and qualifies.
                if ((tourneyTotalStacks == 3000 || tourneyTotalStacks == 600 || tourneyTotalStacks == 1000) &&
                    (tourneyTotalStacks / 1500 > playerSeatList.Count)) {
                    details.MaxTableSeats = 2;
                    details.TourneySize = 2;
                    details.TourneyTables = 1;

                    if (tourneyTotalStacks == 600)
                        details.TourneySpeed = (int)FTPTourneySpeeds.SuperTurbo;
                    else if (tourneyTotalStacks == 1000) {
                        details.TourneySpeed = (int)FTPTourneySpeeds.SuperTurbo;
                    }
                } else if (tourneyTotalStacks == 9000 || tourneyTotalStacks == 1800) {
                    // Totals of 9000 and 1800 give a six-player single table. 1800 also sets
                    // SuperTurbo, and for that total alone buy-ins of exactly 0.50 and 1.0 are
                    // split into buy-in and fee.
                    details.MaxTableSeats = 6;
                    details.TourneySize = 6;
                    details.TourneyTables = 1;
                    if (tourneyTotalStacks == 1800) {
                        details.TourneySpeed = (int)FTPTourneySpeeds.SuperTurbo;
                        if (details.TourneyBuyin == (decimal)0.50) { //$50 run too good champ tourney
                            details.TourneyBuyin = (decimal)0.45;
                            details.TourneyEntryFee = (decimal)0.05;
                        } else if (details.TourneyBuyin == (decimal)1.0) { //$100 run too good champ tourney
                            details.TourneyBuyin = (decimal)0.92;
                            details.TourneyEntryFee = (decimal)0.08;
                        }
                    }
                } else if (tourneyTotalStacks == 2700) {
                    // A 2700 total gives a nine-player single SuperTurbo table.
                    details.MaxTableSeats = 9;
                    details.TourneySize = 9;
                    details.TourneyTables = 1;
                    details.TourneySpeed = (int)FTPTourneySpeeds.SuperTurbo;
                } else if (tourneyTotalStacks == 6000 && playerSeatList.Count == 2) {
                    details.TourneySize = 2;
                    details.TourneyTables = 1;
                    details.MaxTableSeats = 2;
                } else if (tourneyTotalStacks == 6000 && details.TourneyTables != (int)FTPTourneyTables.ThreeTables) {
                    details.TourneySize = 4;
                    details.TourneyTables = 2;
                    details.MaxTableSeats = 2;
                } else if (tourneyTotalStacks == 13500) {
                    details.MaxTableSeats = 9;
                    details.TourneySize = 9;
                    details.TourneyTables = 1;
                } else if (tourneyTotalStacks == 3000 && details.TableName.Contains("HeadsUp")) {
                    details.TourneySize = 2;
                    details.TourneyTables = 1;
                    details.MaxTableSeats = 2;
                } else if (tourneyTotalStacks == 1000 && playerSeatList.Count == 2) {
                    details.TourneySize = 2;
                    details.TourneyTables = 1;
                    details.MaxTableSeats = 2;
                    details.TourneySpeed = (int)FTPTourneySpeeds.SuperTurbo;
                } else {
                    if (maxTableSeats <= 2)
                        details.MaxTableSeats = 2;
                    else if (maxTableSeats <= 6)
                        details.MaxTableSeats = 6;
                    else
                        details.MaxTableSeats = 9;
                }

                // Step tourneys get a fixed buy-in and fee by step number, with a separate pair
                // when the speed is SuperTurbo. Step 7 has one pair for both speeds. This runs
                // after the chip-total rules because those can change the speed.
                if (details.TourneyType != null && details.TourneyType.StartsWith("Step ")) {
                    if (details.TourneyType.StartsWith("Step 0")) {
                        details.TourneyBuyin = 1;
                        details.TourneyEntryFee = (decimal)0.1;
                    } else if (details.TourneyType.StartsWith("Step 1")) {
                        if (details.TourneySpeed == (int)FTPTourneySpeeds.SuperTurbo) {
                            details.TourneyBuyin = (decimal)3.1;
                            details.TourneyEntryFee = (decimal)0.2;
                        } else {
                            details.TourneyBuyin = (decimal)3;
                            details.TourneyEntryFee = (decimal)0.3;
                        }
                    } else if (details.TourneyType.StartsWith("Step 2")) {
                        if (details.TourneySpeed == (int)FTPTourneySpeeds.SuperTurbo) {
                            details.TourneyBuyin = (decimal)8.3;
                            details.TourneyEntryFee = (decimal)0.4;
                        } else {
                            details.TourneyBuyin = (decimal)8;
                            details.TourneyEntryFee = (decimal)0.7;
                        }
                    } else if (details.TourneyType.StartsWith("Step 3")) {
                        if (details.TourneySpeed == (int)FTPTourneySpeeds.SuperTurbo) {
                            details.TourneyBuyin = (decimal)25;
                            details.TourneyEntryFee = (decimal)1;
                        } else {
                            details.TourneyBuyin = (decimal)24;
                            details.TourneyEntryFee = (decimal)2;
                        }
                    } else if (details.TourneyType.StartsWith("Step 4")) {
                        if (details.TourneySpeed == (int)FTPTourneySpeeds.SuperTurbo) {
                            details.TourneyBuyin = (decimal)72;
                            details.TourneyEntryFee = (decimal)3;
                        } else {
                            details.TourneyBuyin = (decimal)69;
                            details.TourneyEntryFee = (decimal)6;
                        }
                    } else if (details.TourneyType.StartsWith("Step 5")) {
                        if (details.TourneySpeed == (int)FTPTourneySpeeds.SuperTurbo) {
                            details.TourneyBuyin = (decimal)209;
                            details.TourneyEntryFee = (decimal)7;
                        } else {
                            details.TourneyBuyin = (decimal)200;
                            details.TourneyEntryFee = (decimal)16;
                        }
                    } else if (details.TourneyType.StartsWith("Step 6")) {
                        if (details.TourneySpeed == (int)FTPTourneySpeeds.SuperTurbo) {
                            details.TourneyBuyin = (decimal)625;
                            details.TourneyEntryFee = (decimal)15;
                        } else {
                            details.TourneyBuyin = (decimal)600;
                            details.TourneyEntryFee = (decimal)40;
                        }
                    } else if (details.TourneyType.StartsWith("Step 7")) {
                        details.TourneyBuyin = (decimal)2000;
                        details.TourneyEntryFee = (decimal)100;
                    }
                }

                // When a buy-in is known but no fee was found, FindTourney is called with the
                // buy-in, hand text, size and chip total. A match supplies a price that is split
                // into buy-in minus rake, with the rake as the fee.
                if (details.TourneyBuyin > 0 && details.TourneyEntryFee == 0) {
                    FTPTourney t = FindTourney(details.TourneyBuyin, Hand, details.TourneySize, tourneyTotalStacks);
                    if (t != null) {
                        details.TourneyBuyin = t.BuyIn - t.Rake;
                        details.TourneyEntryFee = t.Rake;
                    }
                }

                if (Filename.Contains("), Entry ")) {
                    // The entry number is the text between "), Entry " and " - " in the file name.
                    // If TryParse fails, TourneyEntry is set to 0.
                    int.TryParse(CommonFunctions.GetBetween(Filename, "), Entry ", " - "), out details.TourneyEntry);
                }

                // GetCalculatedFinishes receives the starting stacks, hand totals and winnings.
                // Each returned name and place becomes a TourneyFinished line with the place as
                // its amount. For Step tourneys, the map is first passed to AddStepsFinishes with
                // the step number, speed, size and starting stacks.
                Dictionary<string, int> tFinishes = CommonFunctions.GetCalculatedFinishes(playerStartingStackSize, playerPutInThisHand, playerWon);
                if (tFinishes.Count > 0) {
                    if (details.TourneyType != null && details.TourneyType.StartsWith("Step ")) {
                        // A space is appended so the end marker always exists: "Step 3" gives "3".
                        string stepNo = CommonFunctions.GetBetween(details.TourneyType + " ", "Step ", " ");
                        AddStepsFinishes(stepNo, details.TourneySpeed, details.TourneySize, tFinishes, playerStartingStackSize);
                    }

                    foreach (KeyValuePair<string, int> pair in tFinishes) {
                        handLines.Add(new HandLine(pair.Key, "TourneyFinished", pair.Value, ""));


                        if (details.TourneyType != null && details.TourneyType.StartsWith("Step ")) {
                            string stepNo = CommonFunctions.GetBetween(details.TourneyType + " ", "Step ", " ");
                            // Step payouts come from GetStepsWinnings, and zero amounts are not
                            // logged.
                            decimal tWon = GetStepsWinnings(stepNo, pair.Value, details.TourneySpeed, details.TourneySize);
                            if (tWon != 0) handLines.Add(new HandLine(pair.Key, "TourneyWinnings", tWon, ""));
                        } else if (details.TourneyTables == (int)FTPTourneyTables.OneTable && pair.Value < 4 && details.TourneySize == 9) {
                            decimal tBuyin = details.TourneyBuyin;
                            if (pair.Value == 1)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (tBuyin * (decimal)4.5), ""));
                            else if (pair.Value == 2)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (tBuyin * (decimal)2.7), ""));
                            else if (pair.Value == 3)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (tBuyin * (decimal)1.8), ""));
                            else
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (0), ""));
                        } else if (details.TourneyTables == (int)FTPTourneyTables.OneTable && pair.Value < 3 && details.TourneySize == 6) {
                            decimal tBuyin = details.TourneyBuyin;
                            if (pair.Value == 1)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (tBuyin * (decimal)3.9), ""));
                            else if (pair.Value == 2)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (tBuyin * (decimal)2.1), ""));
                            else
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (0), ""));
                        } else if (details.TourneySize == 2) {
                            decimal tBuyin = details.TourneyBuyin;
                            if (pair.Value == 1)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", tBuyin * 2, ""));
                        } else if (details.TourneySize == 4) {
                            decimal tBuyin = details.TourneyBuyin;
                            if (pair.Value == 1)
                                handLines.Add(new HandLine(pair.Key, "TourneyWinnings", (tBuyin * 4), ""));
                        }
                    }
                }
            } else {
                // Cash tables round the highest seat number up to 2, 6 or 9, so seat 5 gives 6.
                if (maxTableSeats <= 2)
                    details.MaxTableSeats = 2;
                else if (maxTableSeats <= 6)
                    details.MaxTableSeats = 6;
                else
                    details.MaxTableSeats = 9;

                // The first parenthesised text on the first line then adjusts the seat count. "6
                // max" lifts it to at least 6, and text with neither "6 max" nor "heads up",
                // including none at all, lifts it to 9.
                string comments = lines[0];
                string siteName = CommonFunctions.GetBetween(comments, "(", ")");
                if (siteName.Contains("6 max") && details.MaxTableSeats < 6)
                    details.MaxTableSeats = 6;
                if (!siteName.Contains("heads up") && !siteName.Contains("6 max") && details.MaxTableSeats < 9)
                    details.MaxTableSeats = 9;
            }
            // On error the out section stays empty, while handLines keeps everything parsed so
            // far.
            if (details.IsError) {
                return "Parsing Error";
            } else {

                handDetailSection.Ante = details.Ante;
                handDetailSection.BigBlindAmount = details.BigBlindAmount;
                handDetailSection.ButtonSeat = details.ButtonSeat;
                handDetailSection.Currency = details.Currency;
                handDetailSection.GameNumber = details.GameNumber;
                handDetailSection.HandDate = details.HandDate;
                handDetailSection.IsTourney = details.IsTourney;
                handDetailSection.MaxTableSeats = details.MaxTableSeats;
                handDetailSection.RealMoney = details.IsRealMoney;
                handDetailSection.SiteName = details.SiteName;
                handDetailSection.SmallBlindAmount = details.SmallBlindAmount;
                handDetailSection.TableName = details.TableName;
                handDetailSection.ThePokerGame = details.ThePokerGame;
                handDetailSection.ThePokerGameType = details.ThePokerGameType;
                handDetailSection.TourneyBuyin = details.TourneyBuyin;
                handDetailSection.TourneyEntry = details.TourneyEntry;
                handDetailSection.TourneyEntryFee = details.TourneyEntryFee;
                handDetailSection.TourneyNumber = details.TourneyNumber;
                handDetailSection.TourneySpeed = details.TourneySpeed;
                handDetailSection.TourneyTables = details.TourneyTables;
                handDetailSection.TourneyType = details.TourneyType;
                // A null TourneyType, as left by non-tourney hands and untyped tourneys, is stored
                // as "" so the section never carries a null type.
                if (handDetailSection.TourneyType == null) handDetailSection.TourneyType = "";
                handDetailSection.TourneySize = details.TourneySize;
                handDetailSection.IsSummary = false;
                // "Parser_Version_2" is the success marker; every other return string means the
                // hand was skipped or failed.
                return "Parser_Version_2";
            }
        }
    }
}

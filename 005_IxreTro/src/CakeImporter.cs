/*
 * Turns the text of one poker hand history into the program's own hand description. ProcessHand
 * returns it as an XML string, and ProcessHandVersion2 returns a list of HandLine objects plus a
 * HandDetailSection. Both make one pass over the lines, choosing a branch by the text each line
 * holds, and keep running per-player totals in local dictionaries keyed by player name: starting
 * stacks, chips put in this street and this hand, and chips returned or won. The header line sets
 * currency, blinds, game, date and tournament data, and the later lines add output in order. After
 * the pass, tournament size, fee, speed, places and prizes are worked out from those totals,
 * masked names are renamed, and the result is written out.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Threading;
using System.Globalization;
using IxreTro;

namespace IxreTro
{
    public class CakeImporter
    {
        /// <summary>
        /// Static values that identify the importer to callers. SiteName holds the same text that
        /// both parsers write into CurrentHand.SiteName, so a change to one should be mirrored in
        /// the other.
        /// </summary>
        public static string SiteName { get { return "Cake Poker"; } }
        public static int SiteID { get { return 17; } }
        public static string SiteShortName { get { return "CAK"; } }

        /// <summary>
        /// Marker that opens a hand header. ProcessHand recognises a header as a line starting with
        /// this same literal, and GetGameNumber reads the game number straight after it, so all
        /// three have to agree.
        /// </summary>
        public static string HandSplitText { get { return "Hand#"; } }
        /// <summary>
        /// The hand text is ignored and "\n" is always returned. Both parsers replace "\r\n" with
        /// "\n" before calling this, so splitting on "\n" handles files with either of those line
        /// endings. A file that uses bare "\r" would come through as one long line.
        /// </summary>
        private static string GetLineBreak(String TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Reads the text between "Hand#" and the next space, then replaces the letters A to F with
        /// the digits 0 to 5, one replace per letter, so "1A2F" becomes "1025". Lowercase letters
        /// and G to Z pass through unchanged. Both parsers repeat this mapping inline on the header
        /// line, so a change here has to be made there as well or game numbers will differ between
        /// the two paths.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            return CommonFunctions.GetBetween(Hand, "Hand#", " ", false).Replace("A", "0").Replace("B", "1").Replace("C", "2").Replace("D", "3").Replace("E", "4").Replace("F", "5");
        }

        /// <summary>
        /// Rewrites an amount that may use a dot or a comma as decimal mark, and dots, commas or
        /// spaces as digit grouping, into a plain dot-decimal string that callers hand to
        /// decimal.Parse. The rule is positional. When the third character from the end is ',' or
        /// '.', that character is the decimal mark and every earlier separator is dropped.
        /// Otherwise every separator is treated as grouping. So "1.234,56" and "1,234.56" both give
        /// "1234.56", while "1.500" gives "1500".
        /// </summary>
        public static string FixCurrency(string OriginalString)
        {
            string NewString = "";
            // Removes a trailing " in chips)" if the text still carries one; text without that
            // tail is left unchanged.
            OriginalString = OriginalString.Replace(" in chips)", string.Empty);
            // A single digit after a dot, as in "12.5", is padded to "12.50". That puts the dot
            // third from the end, so the positional test below reads it as the decimal mark
            // instead of grouping, which would turn the value into 125.
            if ((OriginalString.Length > 2) && (OriginalString.Substring(OriginalString.Length - 2, 1) == "."))
                OriginalString = OriginalString + "0";
            // Strings of one or two characters, such as "5" or "50", skip the separator logic and
            // are kept as whole units. The Substring calls below need at least three characters to
            // stay in range.
            if (OriginalString.Length < 3) // minimum buyin is oen dollar, but people could to 10 cent tournies in the future
                NewString = OriginalString;
            else
            {
                // Four decimals ending in "00" are cut back to two, so "2.5000" becomes "2.50"
                // before the decimal-mark test. The length check keeps the index at Length - 5
                // from going negative.
                if ((OriginalString.Length >= 5) && (OriginalString.Substring(OriginalString.Length - 5, 1) == "." && OriginalString.EndsWith("00")))
                    OriginalString = OriginalString.Substring(0, OriginalString.Length - 2);

                // When the third character from the end is a comma or a dot, it is the decimal
                // mark. The digits before it lose every ',', '.' and space, and the last two
                // characters become the fraction, so "1.234,56" becomes "1234" + "." + "56". With
                // no mark in that position, every separator and non-breaking space is removed as
                // grouping, so "1,500" and "1.500" both become "1500".
                if (OriginalString.Substring(OriginalString.Length - 3, 1) == ",")
                    NewString = OriginalString.Substring(0, OriginalString.Length - 3).Replace(",", "").Replace(".", "").Replace(" ", "") + "." + OriginalString.Substring(OriginalString.Length - 2);
                else if (OriginalString.Substring(OriginalString.Length - 3, 1) == ".")
                    NewString = OriginalString.Substring(0, OriginalString.Length - 3).Replace(",", "").Replace(".", "").Replace(" ", "") + "." + OriginalString.Substring(OriginalString.Length - 2);
                else
                    NewString = OriginalString.Replace(",", "").Replace(".", "").Replace(" ", "").Replace("\u00A0", "");
            }
            // Removes the two-character sequence 'Â' plus a non-breaking space, which is how a
            // UTF-8 non-breaking space reads when the bytes are decoded as a single-byte code
            // page.
            NewString = NewString.Replace("Â\u00A0", "");

            decimal Result;
            // TryParse here uses the thread's current culture, which both parsers set to en-US
            // before calling. If the text still does not parse, every character except digits and
            // '.' is dropped, so "12.50x" becomes "12.50". Text with no digits comes back empty,
            // and the caller's decimal.Parse then throws.
            if (!decimal.TryParse(NewString, out Result))
            {
                string TempStr = "";
                foreach (char c in NewString)
                {
                    if (char.IsDigit(c) || (c == '.'))
                        TempStr += c.ToString();
                }
                NewString = TempStr;
            }
            return NewString;
        }

        /// <summary>
        /// Splits the card text into two-character cards and appends each one to the running record
        /// of cards seen in this hand, returning the new record through UpdatedCardsUsed. It
        /// returns false at the first card already found in CardsUsed, and every caller then
        /// returns "" so the hand is dropped. For example, CardsUsed "Qs2c" with CardsToProcess
        /// "AhKd" gives "Qs2cAhKd" and true, while a later "Qs" gives false. The test is a
        /// substring search on the record as it was passed in.
        /// </summary>
        private static bool ProcessCakeCards(out string UpdatedCardsUsed, string CardsUsed, string CardsToProcess)
        {
            UpdatedCardsUsed = CardsUsed;
            // The card count is the trimmed length halved by integer division, so a five-character
            // string yields two cards and its last character is ignored. Cards are then cut from
            // the untrimmed string, starting at index 0.
            int NumOfCards = CardsToProcess.Trim().Length / 2;

            string ThisCard;
            for (int x = 0; x < NumOfCards; x++)
            {
                ThisCard = CardsToProcess.Substring(x * 2, 2);
                if (CardsUsed.Contains(ThisCard))
                    return false;

                UpdatedCardsUsed = UpdatedCardsUsed + ThisCard;
            }
            return true;
        }

        /// <summary>
        /// Parses one hand and returns an XML document string: a HandDetails root carrying the
        /// hand's attributes, with a DetailLines block of DetailLine elements inside. Texts under
        /// 20 characters return "SKIP_HAND" and play-money headers return "INVALID_GAME". A
        /// repeated card, a set error flag or a failure while writing returns "". Exceptions from
        /// unguarded parsing, such as the header's blind amounts or date, are not caught here and
        /// reach the caller.
        /// </summary>
        public static string ProcessHand(String Hand, string Filename)
        {
            // Sets en-US on the calling thread so every decimal.Parse, TryParse and ToString in
            // this method and its helpers uses '.' as the decimal mark, which FixCurrency's output
            // relies on. The setting stays on the thread after the method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // DetailLine elements are built as raw text in hand order and later written unescaped
            // into the XML. That is why every player name is escaped for '&', '"' and '<' as each
            // line is appended.
            StringBuilder OutputString = new StringBuilder();
            // Holds the Mucks lines for down cards of players other than the hero. They move into
            // OutputString only when the show-down marker is reached, so they follow the betting
            // actions instead of sitting among them.
            StringBuilder OutputString2 = new StringBuilder();

            HandDetails CurrentHand = new HandDetails();
            CurrentHand.SiteName = "Cake Poker";
            // Becomes true at the show-down marker. After that, most branches skip their line. The
            // kinds still handled are folds, dealer, win, show, muck, finish and rebuy lines, and
            // further header lines are ignored.
            bool StartProcessing = false;
            // Despite its name, this is the stop flag: once it is set, the loop breaks at the top
            // of the next iteration. It is set by a "Player left the table" line, by a seat line
            // after any blind has been posted, and by a dealer line when the button is already
            // known.
            bool ShowDownProcessed = false;
            // Set only in the river branch, so it records that a river was dealt. A second river
            // line finds it true and flags the hand as an error.
            bool PreFlopProcessed = false;
            bool FlopProcessed = false;
            bool TurnProcessed = false;
            // Place read from a "finished N out of M" line. When it is above zero and at most one
            // unmasked deal line was seen, it replaces the computed place for HeroName in the
            // finish output.
            int HandFinishedForHero = 0;
            // Set by the first small-blind post. A later small-blind line is then booked as a
            // big-blind amount, and a seat line after it stops the pass.
            bool BlindPosted = false;
            // Set by the first big-blind post, which is written as PostedBB. Any later big-blind
            // post is written as PostedBlind. A seat line after either flag stops the pass.
            bool BigBlindPosted = false;
            // The hero is the first player with an unmasked "Dealt to" line. If a second unmasked
            // player is dealt cards, the hero's line becomes a Mucks line and these two values are
            // cleared, so a hand that shows several players' cards ends with no hero.
            string HeroName = "";
            string HeroCardsDealtStr = "";
            // Counts unmasked deal lines only. A value of at most one lets show and muck lines add
            // their cards to the duplicate check, and lets the hero's parsed finishing place
            // replace the computed one.
            int NumOfCardsDealt = 0;

            // Maps seat number to seat record for every seated or late-added player. It drives the
            // free-seat search for late joiners and the final renaming of masked names. Its keys
            // must stay unique, because every insertion uses Add, which throws on a repeat.
            Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
            // Chips each player has put in on the current street. It is reset to zero at the flop,
            // turn and river. It is used to find the amount to call (the street maximum minus the
            // caller's own) and to turn "raises to" totals into the chips actually added.
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            // Total chips each player put in over the whole hand, including antes and the dead
            // part of dead blinds, which never reach the street total. Its count also sets the
            // fallback table size when the header gave none.
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            // Starting stack per name. Being in this dictionary is the test for "already known
            // player" in every action branch. A name missing from it gets a late-joiner entry in
            // all four player dictionaries.
            Dictionary<string, decimal> playerStacks = new Dictionary<string, decimal>();
            // Chips handed back as uncalled bets plus chips won, per name. A name is added on
            // first use, so winners who never acted are still included. Together with the stack
            // and put-in totals it feeds GetCalculatedFinishes.
            Dictionary<string, decimal> playerReturnedBets = new Dictionary<string, decimal>();
            // Number of rebuy or add-on lines per name, where the name is the text before the
            // line's first space. Each count is later multiplied by the buy-in.
            Dictionary<string, int> Rebuys = new Dictionary<string, int>();
            // Sum of every starting stack, real or estimated. In a tournament with no size taken
            // from a finish line, it is divided by 1500 to estimate the number of entrants.
            decimal AIP = 0;
            // Counts late-added players whose stack was guessed rather than worked out from their
            // all-in. The size estimate is pulled down to 10 when it is above 10 by no more than
            // this count.
            int TourneyGuarenteedAmountCalculatorBasedUpon = 0;
            string PlayerName = string.Empty;
            int SeatNumber = 0;
            decimal Stack = 0;

            if (Hand.Length < 20)
                return "SKIP_HAND";

            // Normalises the raw text before splitting. "\r\n" becomes "\n", the 'Â' plus
            // non-breaking-space pair is removed, and one digit after "***" is dropped. Masked
            // names such as "abcd***3" and "abcd***7" therefore both read "abcd***", which is the
            // form the four-character masked search further down builds.
            Hand = Hand.Replace("\r\n", "\n").Replace("Â\u00A0", "").Replace("***2", "***").Replace("***3", "***").Replace("***4", "***")
                .Replace("***5", "***").Replace("***6", "***").Replace("***7", "***").Replace("***8", "***").Replace("***9", "***").Replace("***10", "***").Replace("***1", "***").Replace("***0", "***");
            string LineBreak = GetLineBreak(Hand);
            // Empty entries are dropped, so blank lines never reach the branches and x counts only
            // lines that hold text.
            string[] HandLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);
            // Every card seen so far, as concatenated two-character codes. Deal, board, show and
            // muck lines append to it through the card tracker, which rejects a repeat and ends
            // the hand.
            string CardsUsed = string.Empty;
            // The currency symbol stripped from amounts, "€" or "$". The two markers declared next
            // bracket the amount in seat lines and, for euro hands, in every action line. They are
            // "(EUR " and ")" when the header has "(EUR", "EUR " with no closing marker for plain
            // euro, and "(" with " in chips" for dollars.
            string Currency = string.Empty;
            string CurrencyMinusOne = string.Empty;
            string CurrencyMinusTwo = string.Empty;
            // The bounty share of the buy-in. It is set to 30 percent of a split buy-in whose name
            // contains "Bounty", or replaced by the amount on a bounty win line. It is added back
            // to TourneyBuyin when the buy-in attribute is written.
            decimal TourneyBounty = 0;
            for (int x = 0; x < HandLines.Length; x++)
            {
                // Every line after the header gets "EUR " inserted before a bare "€", so "(€1.50)"
                // becomes "(EUR €1.50)" and "€2" becomes "EUR €2". This lets the euro markers
                // chosen from the header find amounts in either style. Lines that already hold
                // "EUR" are left alone, and the rewrite is stored back into HandLines, where
                // FigureOutStackSize also reads it.
                if (!HandLines[x].Contains("(EUR") && (HandLines[x].Contains("(€")) && (x > 0))
                    HandLines[x] = HandLines[x].Replace("(€", "(EUR €");
                else if (!HandLines[x].Contains("EUR") && (HandLines[x].Contains("€")) && (x > 0))
                    HandLines[x] = HandLines[x].Replace("€", "EUR €");


                // Testing at the top of the loop means the line that set the flag has already been
                // fully dispatched; only the lines after it are skipped.
                if (ShowDownProcessed)
                    break;

                string TheLine = HandLines[x];
                // Marks the end of useful lines, but this line still goes through the branches
                // below in the same iteration.
                if (TheLine.Contains("Player left the table"))
                    ShowDownProcessed = true;

                #region Cake Hand Start Line
                // this only happens for the first hand in the group
                if (TheLine.StartsWith("Hand#"))
                {
                    // After the show-down marker, further header lines are ignored. A header seen
                    // before it is parsed again and overwrites the values already set.
                    if (StartProcessing)
                        continue;

                    // From its first " - " onward, the header is split on " -- ", and fields are
                    // read from the end: the last holds the date, the second-last the stakes, the
                    // third-last the table name, and the first the game and tournament prefix. For
                    // " - A -- B -- C -- D" the splits are " - A", "B", "C" and "D". A header with
                    // no " - " makes IndexOf return -1, and the resulting Substring exception
                    // reaches the caller.
                    string TheString = TheLine.Substring(TheLine.IndexOf(" - "));
                    string[] TheSplits = TheString.Split(new string[] { " -- " }, StringSplitOptions.None);

                    // The currency is decided by the stakes field alone: a "€" there makes the
                    // hand euro, and anything else makes it dollars.
                    if (TheSplits[TheSplits.Length - 2].Contains("€"))
                    {
                        CurrentHand.Currency = CurrencyType.Currency_Euro;
                        Currency = "€";
                        // "(EUR" anywhere in the header selects the bracketed markers. Without it,
                        // the amount follows "EUR " and has no closing marker.
                        if (TheLine.Contains("(EUR"))
                        {
                            CurrencyMinusOne = "(EUR ";
                            CurrencyMinusTwo = ")";
                        }
                        else // (EUR first became the currency, but now they have switched back to straight €
                        {
                            CurrencyMinusOne = "EUR ";
                            CurrencyMinusTwo = string.Empty;
                        }
                    }
                    else
                    {
                        // Dollar hands use these markers only for seat stacks. The dollar action
                        // branches read their amounts from the text after the action words
                        // instead.
                        CurrentHand.Currency = CurrencyType.Currency_USD;
                        Currency = "$";
                        CurrencyMinusOne = "(";
                        CurrencyMinusTwo = " in chips";
                    }
                    // A header that mentions "Play Money" stops parsing at once with
                    // "INVALID_GAME", before any output is built.
                    CurrentHand.IsRealMoney = !TheLine.Contains("Play Money");
                    if (!CurrentHand.IsRealMoney) 
                        return "INVALID_GAME"; 

                    CurrentHand.GameNumber = CommonFunctions.GetBetween(TheLine, "Hand#", " ", false).Replace("A", "0").Replace("B", "1").Replace("C", "2").Replace("D", "3").Replace("E", "4").Replace("F", "5");
                    // The table name is the third field from the end. When that is also the first
                    // field, it still starts with " - ", and the text up to and including "- " is
                    // cut off, so " - A" becomes "A".
                    CurrentHand.TableName = TheSplits[TheSplits.Length - 3];
                    if (CurrentHand.TableName.TrimStart().StartsWith("- "))
                        CurrentHand.TableName = CurrentHand.TableName.Substring(CurrentHand.TableName.IndexOf("- ") + 2);

                    #region Determine poker game type
                    // There are many many types of games, especially when processing a report this will need to be updated
                    // if (or when) new types of games arrive that contain the same key text... ;) 
                    if (TheLine.Contains("NL Hold'em"))
                    {
                        // Tests run from the most specific text to the least. "NL Hold'em" and "PL
                        // Hold'em" come before plain "Hold'em", which means fixed limit, and the
                        // hi-lo Omaha forms come before plain "Omaha", because each shorter text
                        // is contained in the longer ones. Reordering them would misfile games. A
                        // header that matches none flags the hand, which then returns "".
                        CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                        CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else if (TheLine.Contains("PL Hold'em"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                        CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else if (TheLine.Contains("Hold'em"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                        CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    else if ((TheLine.Contains("NL Omaha H/L")) || (TheLine.Contains("NL OmahaHiLo")))
                    {
                        CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                        CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else if ((TheLine.Contains("PL Omaha H/L")) || (TheLine.Contains("PL OmahaHiLo")))
                    {
                        CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                        CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else if ((TheLine.Contains("Omaha H/L")) || (TheLine.Contains("OmahaHiLo")))
                    {
                        CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                        CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    else if (TheLine.Contains("NL Omaha"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.Omaha;
                        CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else if (TheLine.Contains("PL Omaha"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.Omaha;
                        CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else if (TheLine.Contains("Omaha"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.Omaha;
                        CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    // we have not discovered this game type before.
                    else
                        CurrentHand.IsError = true;
                    #endregion

                    #region Determine limit amounts - Lim games are larger, otherwise NL or PL
                    // Fixed-limit stakes are halved to give the blinds, so "2/4" yields a small
                    // blind of 1 and a big blind of 2.
                    if (CurrentHand.ThePokerGameType == PokerGameType.LIMHoldem)
                    {
                        string TheAmounts = string.Empty;
                        // The stakes are the second-last field up to its first space, with "$" and
                        // "€" removed, so "$2/$4 X" gives "2/4". A field with no space makes
                        // IndexOf return -1, and the Substring throws to the caller.
                        TheAmounts = TheSplits[TheSplits.Length - 2].Substring(0, TheSplits[TheSplits.Length - 2].IndexOf(" ")).Replace("$", string.Empty).Replace("€", string.Empty);
                        // When the third character from the end of the first value is a comma,
                        // every comma becomes a dot, so "0,50/1,00" reads "0.50/1.00". The try
                        // absorbs the exception from a first value shorter than three characters,
                        // such as "2". In that case the text is used as it is, and the
                        // non-breaking-space removal after the test is skipped too.
                        try
                        {
                            if ((TheAmounts.Split('/')[0]
                                .Substring(TheAmounts.Split('/')[0].Length - 3, 1) == ","))
                            {
                                TheAmounts = TheAmounts.Replace(",", ".");
                            }
                            TheAmounts = TheAmounts.Replace("\u00A0", "");
                        }
                        catch { }
                        // decimal.Parse is not guarded, so stakes that still do not parse throw
                        // out of ProcessHand.
                        CurrentHand.SmallBlindAmount = decimal.Parse(TheAmounts.Split('/')[0]) / 2;
                        CurrentHand.BigBlindAmount = decimal.Parse(TheAmounts.Split('/')[1]) / 2;
                    }
                    else
                    {
                        string TheAmounts = string.Empty;
                        TheAmounts = TheSplits[TheSplits.Length - 2].Substring(0, TheSplits[TheSplits.Length - 2].IndexOf(" ")).Replace("$", string.Empty).Replace("€", string.Empty);
                        try
                        {
                            if ((TheAmounts.Split('/')[0]
                                .Substring(TheAmounts.Split('/')[0].Length - 3, 1) == ","))
                            {
                                TheAmounts = TheAmounts.Replace(",", ".");
                            }
                            TheAmounts = TheAmounts.Replace("\u00A0", "");
                        }
                        catch { }
                        // Two values are the small and big blind. Three values are ante, small
                        // blind and big blind, so "10/25/50" gives ante 10 with blinds 25 and 50.
                        // A single value makes index 1 go out of range, and the exception reaches
                        // the caller.
                        if (TheAmounts.Split('/').Length == 2)
                        {
                            CurrentHand.SmallBlindAmount = decimal.Parse(TheAmounts.Split('/')[0]);
                            CurrentHand.BigBlindAmount = decimal.Parse(TheAmounts.Split('/')[1]);
                        }
                        else
                        {
                            CurrentHand.Ante = decimal.Parse(TheAmounts.Split('/')[0]);
                            CurrentHand.SmallBlindAmount = decimal.Parse(TheAmounts.Split('/')[1]);
                            CurrentHand.BigBlindAmount = decimal.Parse(TheAmounts.Split('/')[2]);
                        }
                    }
                    // Negative blinds flag the hand. The flag is acted on only after the pass,
                    // where the method then returns "".
                    if ((CurrentHand.SmallBlindAmount < 0.0M) || (CurrentHand.BigBlindAmount < 0.0M))
                        CurrentHand.IsError = true;
                    #endregion

                    #region Get Cake Date
                    string CakeDate = "";
                    // The last field holds the start time and goes to the date parser. A field it
                    // cannot read throws out of ProcessHand.
                    CakeDate = TheSplits[TheSplits.Length - 1];
                    CurrentHand.HandDate = GetStartDateFromCakeString(CakeDate);
                    #endregion

                    #region Determine Number of Seats
                    // "10 Max" is tested before "9 Max" and "6 Max". A "-max" entry inside the
                    // prefix's parentheses, read further down, replaces whatever is set here. With
                    // neither, the seat count is derived from the number of players when the
                    // document is written.
                    if ((TheLine.Contains("10 Max")))
                        CurrentHand.MaxTableSeats = 10;
                    else if ((TheLine.Contains("9 Max")))
                        CurrentHand.MaxTableSeats = 9;
                    else if ((TheLine.Contains("6 Max")))
                        CurrentHand.MaxTableSeats = 6;
                    #endregion

                    // for the future... 3 Paid, 5 Paid, 6 Paid, 7 Paid, etc.
                    #region Fetrch the Tournament Data
                    if (TheSplits[0].Replace("Table", "").Contains(" T"))
                    {
                        // This block runs when the prefix, with every "Table" removed, still
                        // contains " T", so " Table 5" alone does not count but " T12345" does.
                        // The hand then defaults to one table and speed 2, which the size
                        // estimate, the fee tables and the type switch after the pass may change.
                        CurrentHand.IsTourney = true;
                        CurrentHand.TourneyTables = 1;
                        CurrentHand.TourneySpeed = 2;
                        #region Get Buyin and Entry Fee and Bounty
                        try
                        {
                            // for freerolls
                            try
                            {
                                // Freerolls get a buy-in of exactly 0.01 and no fee. The fee
                                // section tests for that value to keep the fee at zero.
                                if (TheSplits[0].ToLower().Contains("freeroll"))
                                {
                                    CurrentHand.TourneyBuyin = .01M;
                                    CurrentHand.TourneyEntryFee = 0;
                                    CurrentHand.TourneyType = "Freeroll";
                                }

                                else
                                {
                                    // The buy-in is the text between "- " plus the currency symbol
                                    // and the next space, capped at 500. A parse failure is
                                    // swallowed by the inner catch and leaves the buy-in
                                    // unchanged.
                                    CurrentHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(TheSplits[0], "- " + Currency, " ", false));
                                    if (CurrentHand.TourneyBuyin > 500)
                                        CurrentHand.TourneyBuyin = 500;

                                    // With " Turbo " in the header, buy-ins of 1, 2, 4, 9 and 18
                                    // become 1.15, 2.3, 4.6, 9.2 and 18.4. The 9- and 10-player
                                    // fee table and the fixed prize arrays test for exactly these
                                    // values, so the three lists have to change together.
                                    if (TheLine.Contains(" Turbo "))
                                    {
                                        if (CurrentHand.TourneyBuyin == 1M)
                                            CurrentHand.TourneyBuyin = 1.15M;
                                        else if (CurrentHand.TourneyBuyin == 2)
                                            CurrentHand.TourneyBuyin = 2.3M;
                                        else if (CurrentHand.TourneyBuyin == 4)
                                            CurrentHand.TourneyBuyin = 4.6M;
                                        else if (CurrentHand.TourneyBuyin == 9)
                                            CurrentHand.TourneyBuyin = 9.2M;
                                        else if (CurrentHand.TourneyBuyin == 18)
                                            CurrentHand.TourneyBuyin = 18.4M;
                                    }
                                }
                            }
                            catch { }

                            // Everything up to the end of "Turbo" is cut off first, because "
                            // Turbo" itself contains " T" and would otherwise be taken as the
                            // start of the tournament number.
                            if (TheSplits[0].Contains("Turbo"))
                                TheSplits[0] = TheSplits[0].Substring(TheSplits[0].IndexOf("Turbo") + 5);
                            // The number is the text after " T", then the text after the last "T"
                            // within it, so " T98765" gives "98765". A table name that starts with
                            // "Table " gets the number and " ))(( " in front, so same-named tables
                            // from two tournaments end up with different names.
                            CurrentHand.TourneyNumber = CommonFunctions.GetBetween(TheSplits[0], " T", "", false);
                            CurrentHand.TourneyNumber = CurrentHand.TourneyNumber.Substring(CurrentHand.TourneyNumber.LastIndexOf("T") + 1);
                            if (CurrentHand.TableName.StartsWith("Table "))
                                CurrentHand.TableName = CurrentHand.TourneyNumber + " ))(( " + CurrentHand.TableName;

                            // "Double-up" or "DoubleUp" takes priority over the turbo types.
                            // "Super Turbo" is tested before "Turbo" because it contains it. The
                            // type set here selects the fee rules and the speed after the pass.
                            if ((TheLine.Contains("Double-up")) || (TheLine.Contains("DoubleUp")))
                                CurrentHand.TourneyType = "Double or Nothing";
                            else if (TheLine.Contains("Super Turbo"))
                                CurrentHand.TourneyType = "Super Turbo";
                            else if (TheLine.Contains("Turbo"))
                                CurrentHand.TourneyType = "Turbo";
                        }
                        catch { }

                        // With exactly seven fields and a third field holding the currency and
                        // '+', that field is read as buy-in plus fee: "€10+€1" becomes "10+1",
                        // giving a buy-in of 10 and a fee of 1, with commas read as dots. Both
                        // must parse above zero to replace the values from the prefix. A fee saved
                        // here later overrides the fee tables.
                        if ((TheSplits.Length == 7) && (TheSplits[2].Contains(Currency)) && (TheSplits[2].Contains("+")))
                        {
                            string bntyCheck = TheSplits[2].Replace(Currency, string.Empty);
                            string[] BuyinSplits = bntyCheck.Split('+');
                            decimal Buyin = 0;
                            decimal EntryFee = 0;
                            decimal.TryParse(BuyinSplits[0].Trim().Replace(",", "."), out Buyin);
                            decimal.TryParse(BuyinSplits[1].Trim().Replace(",", "."), out EntryFee);
                            if ((Buyin > 0) && (EntryFee > 0))
                            {
                                CurrentHand.TourneyBuyin = Buyin;
                                CurrentHand.TourneyEntryFee = EntryFee;
                                // A "Bounty" prefix moves 30 percent of the buy-in into
                                // TourneyBounty. A buy-in of 10 becomes 7 with a bounty of 3, and
                                // the written buy-in adds the 3 back.
                                if (TheSplits[0].Contains("Bounty"))
                                {
                                    TourneyBounty = CurrentHand.TourneyBuyin * .3M;
                                    CurrentHand.TourneyBuyin = CurrentHand.TourneyBuyin - TourneyBounty;
                                }
                            }
                        }
                        #endregion
                    }

                    #region Get Maximum Seats
                    try
                    {
                        // The prefix's first parenthesised text is split on commas, and the first
                        // part containing "-max" gives the seat count, so "(6-max, X)" gives 6.
                        // Any failure keeps the earlier value.
                        string[] tableInfos = CommonFunctions.GetBetween(TheSplits[0], "(", ")", false).Split(',');
                        foreach (string tableInfo in tableInfos)
                        {
                            if (tableInfo.ToLower().Contains("-max"))
                            {
                                CurrentHand.MaxTableSeats = int.Parse(tableInfo.ToLower().Replace("-max", "").Trim());
                                break;
                            }
                        }
                    }
                    catch { }
                    #endregion 
                    #endregion
                }
                #endregion

                #region Cake Players at Seats
                else if (TheLine.StartsWith("Seat "))
                {
                    // Seat lines after the show-down marker are ignored.
                    if (StartProcessing)
                        continue;

                    // A seat line after any blind post is taken as the start of another seat
                    // listing, so parsing stops there without reading this line.
                    if (BigBlindPosted || BlindPosted)
                    {
                        ShowDownProcessed = true;
                        continue;
                    }

                    try
                    {
                        if (StartProcessing)
                            break;

                        PlayerName = string.Empty;
                        SeatNumber = 0;
                        Stack = 0;
                        // The name sits between ": " and " (", the seat number between "Seat " and
                        // ": ", and the stack between the currency markers. For the dollar line
                        // "Seat 3: ab (1,500 in chips)" that gives "ab", 3 and "1,500", and
                        // FixCurrency turns the stack into "1500". A failure anywhere in this
                        // block is absorbed by the catch and the seat is not recorded.
                        PlayerName = CommonFunctions.GetBetween(TheLine, ": ", " (");
                        SeatNumber = int.Parse(CommonFunctions.GetBetween(TheLine, "Seat ", ": ", false));
                        string TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        TempStr = TempStr.Replace(Currency, string.Empty);
                        TempStr = FixCurrency(TempStr);
                        Stack = decimal.Parse(TempStr);


                        // A seat line ending in " DEALER" sets the button. A later "Dealer:" line
                        // then stops the pass, because the button is already known.
                        if (TheLine.EndsWith(" DEALER"))
                            CurrentHand.ButtonSeat = SeatNumber;

                        // A name of exactly "***" gets no Seat line but is still recorded below,
                        // so its later actions find it as a known player.
                        if (PlayerName.Trim() != "***")
                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber.ToString() + @""" StackSize=""" + Stack.ToString() + @"""/>" + "\n");

                        PlayerSeat NewSeat = new PlayerSeat();
                        NewSeat.PlayerName = PlayerName;
                        NewSeat.StackSize = Stack;
                        NewSeat.SeatNumber = SeatNumber;
                        // Add throws on a repeated seat number or name, and the catch then skips
                        // the remaining steps. A repeated seat adds nothing, a repeated name
                        // leaves only the seat entry, and AIP is not increased in either case.
                        PlayersAtSeats.Add(SeatNumber, NewSeat);
                        playerStacks.Add(PlayerName, NewSeat.StackSize);
                        playerPutInThisHand.Add(PlayerName, 0);
                        playerPutInThisStreet.Add(PlayerName, 0);
                        AIP = AIP + Stack;
                    }
                    catch { }
                }
                #endregion

                #region Cake Button Seat (got this one too...)
                else if (TheLine.StartsWith("Dealer:"))
                {
                    try
                    {
                        // A dealer line when the button is already known ends the pass. Otherwise
                        // the text after "Seat " is parsed as the button seat, and a zero or
                        // unreadable value leaves the button as it was.
                        if (CurrentHand.ButtonSeat > 0)
                        {
                            ShowDownProcessed = true;
                            continue;
                        }

                        int ButtonSeat = int.Parse(CommonFunctions.GetBetween(TheLine, "Seat ", ""));
                        if (ButtonSeat > 0)
                            CurrentHand.ButtonSeat = ButtonSeat;
                    }
                    catch { }
                }
                #endregion

                #region Cake Hero Cards
                else if (TheLine.Contains("Dealt to "))
                {
                    // Deal lines after the show-down marker are ignored.
                    if (StartProcessing)
                        continue;

                    PlayerName = CommonFunctions.GetBetween(TheLine, "Dealt to ", " [").Trim();
                    // The name lies between "Dealt to " and " [", and the cards are the bracket
                    // contents with commas and spaces removed, so "[Ah, Kd]" gives "AhKd". A card
                    // already seen ends the hand with "".
                    string HeroCardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(",", "").Replace(" ", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, HeroCardsDealt))
                        return "";

                    // we may get this before the hand starts... add them in to test for a buyin fee
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        #region we may have the player but the name is different
                        try
                        {
                            // An unknown dealt name is matched to a seat name that starts with its
                            // first four characters plus "***" (or the whole name plus "***" when
                            // shorter), so "abcdef" looks for "abcd***". On a match, HeroName
                            // takes the real name and PlayerName the masked one. The "***" then
                            // sends the cards to the buffered Mucks lines, and the closing rename
                            // maps the masked name back to HeroName.
                            foreach (KeyValuePair<string, decimal> kvp in playerStacks)
                            {
                                string MinSearch = PlayerName.Length < 4 ? PlayerName.Substring(0, PlayerName.Length) + "***" : PlayerName.Substring(0, 4) + "***";
                                if (kvp.Key.StartsWith(MinSearch))
                                {
                                    HeroName = PlayerName;
                                    PlayerName = kvp.Key;
                                    break;
                                }
                            }
                        }
                        catch { }
                        #endregion

                        // The player is seated as a late joiner only while HeroName is empty, that
                        // is, when no masked seat matched and no earlier deal line set a hero.
                        if (HeroName == "")
                        {
                            #region Add Seat Information

                            try
                            {
                                // A late joiner takes the lowest free seat from 1 to 10 and a
                                // guessed stack of 100 big blinds (50 when the big blind is 0.50),
                                // or 1500 in a tournament. If the player goes all in anywhere in
                                // the hand, the stack becomes the sum of their recorded
                                // contributions instead; otherwise the guess is counted for the
                                // size estimate.
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                // The late joiner's Seat line is appended where the player first
                                // appears, not with the other seats. The same details go into all
                                // four player dictionaries so later branches treat the player as
                                // known.
                                OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack.ToString() + @"""/>" + "\n");

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                                playerStacks.Add(PlayerName, Stack);
                            }
                            catch { }
                            #endregion
                        }
                    }

                    // A masked name's cards are buffered as a Mucks line for the show-down and do
                    // not count toward the hero.
                    if (PlayerName.Contains("***"))
                    {
                        #region Muck
                        OutputString2.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Mucks"" Cards=""" + HeroCardsDealt + @"""" + @"/>" + "\n");
                        #endregion
                    }
                    else
                    {
                        // The first unmasked deal line sets the hero and writes DealingDownCards
                        // followed by HeroCards.
                        NumOfCardsDealt++;
                        if (NumOfCardsDealt == 1)
                        {
                            HeroName = PlayerName;
                            HeroCardsDealtStr = HeroCardsDealt;
                            OutputString.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""HeroCards"" Cards=""" + HeroCardsDealt + @""" />" + "\n");
                        }
                        else
                        {
                            // On a second unmasked deal, the first player's HeroCards line is
                            // removed by exact text replacement, so the text built here must match
                            // the earlier one character for character. It is rebuilt as a buffered
                            // Mucks line and the hero is cleared. Every later dealt player also
                            // gets a Mucks line.
                            if (NumOfCardsDealt == 2)
                            {
                                // we have to remove the first HeroCardsDealt line, it shouldn't be in there to parse the cards normally
                                OutputString.Replace(@"<DetailLine PlayerName=""" + HeroName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""HeroCards"" Cards=""" + HeroCardsDealtStr + @""" />" + "\n", "");
                                OutputString2.Append(@"<DetailLine PlayerName=""" + HeroName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Mucks"" Cards=""" + HeroCardsDealtStr + @"""" + @"/>" + "\n");

                                HeroName = "";
                                HeroCardsDealtStr = "";
                            }

                            OutputString2.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Mucks"" Cards=""" + HeroCardsDealt + @"""" + @"/>" + "\n");
                        }
                    }
                }
                #endregion

                #region Cake Flop
                else if (TheLine.StartsWith("*** FLOP *** "))
                {
                    if (StartProcessing)
                        continue;

                    // A second flop line flags the hand and is skipped; the flag makes the method
                    // return "" after the pass.
                    if (FlopProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }
                    FlopProcessed = true;
                    // Street totals go back to zero so that calls on the new street are measured
                    // against this street's bets only.
                    ZeroOutPlayerPutIn(playerPutInThisStreet);

                    // Board cards lose their spaces and commas, so "[Ah, Kd, 2c]" gives "AhKd2c".
                    // Each card is checked against earlier ones before the DealingFlop line is
                    // written.
                    string CardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "").Replace(",", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, CardsDealt))
                        return "";

                    OutputString.Append(@"<DetailLine Action=""DealingFlop"" Cards=""" + CardsDealt + @""" />" + "\n");
                }
                #endregion

                #region Cake Turn
                else if (TheLine.StartsWith("*** TURN *** "))
                {
                    if (StartProcessing)
                        continue;

                    if (TurnProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }

                    // A turn without a flop, or a second turn, flags the hand and is skipped.
                    if (!FlopProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }

                    TurnProcessed = true;
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    // Only spaces are removed from the turn card text before the repeat check.
                    string CardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, CardsDealt))
                        return "";
                    OutputString.Append(@"<DetailLine Action=""DealingTurn"" Cards=""" + CardsDealt + @""" />" + "\n");
                }
                #endregion

                #region Cake River
                else if (TheLine.StartsWith("*** RIVER *** "))
                {
                    if (StartProcessing)
                        continue;

                    // A second river, or a river without both a flop and a turn, flags the hand
                    // and is skipped.
                    if (PreFlopProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }
                    if (!FlopProcessed || !TurnProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }
                    PreFlopProcessed = true;
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string CardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, CardsDealt))
                        return "";
                    OutputString.Append(@"<DetailLine Action=""DealingRiver"" Cards=""" + CardsDealt + @""" />" + "\n");
                }
                #endregion

                #region Cake Folds
                else if (TheLine.EndsWith(": folds"))
                {
                    // This branch has no show-down check, so fold lines are recorded even after
                    // the marker. The name is everything before ": folds", and an unknown name is
                    // seated as a late joiner first.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": folds")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            // Same late-joiner seating as for deal lines, so a player first seen
                            // folding still gets a Seat line placed just before the Folds line.
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Folds"" />" + "\n");
                }
                #endregion

                #region Cake Calls
                else if (TheLine.Contains(": calls 0"))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": calls")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            // Seating for a caller not yet known, using the same guessed stack,
                            // free-seat search and all-in recount as the deal branch.
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    // The maximum runs over every player's street total, the caller's included,
                    // and starts at zero, so a call with no bets yet on the street comes out as 0.
                    decimal maxbet = 0;
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                    {
                        if (kvp.Value > maxbet)
                            maxbet = kvp.Value;
                    }
                    decimal AmountCalled = maxbet - playerPutInThisStreet[PlayerName];

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Calls"" Amount=""" + AmountCalled.ToString() + @"""/>" + "\n");
                }
                else if (TheLine.Contains(": calls "))
                {
                    if (StartProcessing)
                        continue;

                    // Calls with a stated amount: euro hands read it between the currency markers,
                    // and dollar hands take everything after ": calls ". The amount is added as
                    // read, without comparing it to the street maximum.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": calls")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }

                    // A missing or unreadable amount reaches decimal.Parse unguarded, and the
                    // exception leaves ProcessHand.
                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": calls ", string.Empty);
                    TempStr = TempStr.Replace(Currency, string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountCalled = decimal.Parse(TempStr);

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Calls"" Amount=""" + AmountCalled.ToString() + @"""/>" + "\n");
                }
                else if (TheLine.Contains(": calls"))
                {
                    if (StartProcessing)
                        continue;

                    // ": calls" with nothing after it: the amount is derived from the street
                    // totals, the same way as in the zero-amount branch above.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": calls")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    decimal maxbet = 0;
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                    {
                        if (kvp.Value > maxbet)
                            maxbet = kvp.Value;
                    }
                    decimal AmountCalled = maxbet - playerPutInThisStreet[PlayerName];

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Calls"" Amount=""" + AmountCalled.ToString() + @"""/>" + "\n");
                }
                else if (TheLine.Contains(": is all in "))
                {
                    if (StartProcessing)
                        continue;

                    // The all-in amount is read like a call, with ", " also removed.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": is all in ")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }

                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": is all in ", string.Empty);
                    TempStr = TempStr.Replace(Currency, string.Empty).Replace(", ", string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountBetOrRaised = decimal.Parse(TempStr);

                    decimal maxbet = 0;
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                    {
                        if (kvp.Value > maxbet)
                            maxbet = kvp.Value;
                    }
                    // The label depends on the street. With no bets yet the line is Bets. If the
                    // current maximum is at or above the player's total plus this amount, it is
                    // Calls; anything more is Raises. With a top bet of 4 and 1 already in, all in
                    // for 2 is a call (3 is at most 4) and all in for 5 is a raise. The amount
                    // written is the chips added, and the totals change only after labelling.
                    if (maxbet == 0)
                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Bets"" Amount=""" + AmountBetOrRaised.ToString() + @"""/>" + "\n");
                    else if (maxbet >= AmountBetOrRaised + playerPutInThisStreet[PlayerName])
                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Calls"" Amount=""" + AmountBetOrRaised.ToString() + @"""/>" + "\n");
                    else
                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Raises"" Amount=""" + AmountBetOrRaised.ToString() + @"""/>" + "\n");

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountBetOrRaised;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountBetOrRaised;
                }
                #endregion

                #region Cake Checks
                else if (TheLine.EndsWith(": checks"))
                {
                    if (StartProcessing)
                        continue;

                    // Checks move no chips. The branch only makes sure the player is known and
                    // writes a Checks line.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": checks")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Checks""" + @"/>" + "\n");
                }
                #endregion

                #region Cake Raises
                else if (TheLine.Contains(": raises to"))
                {
                    if (StartProcessing)
                        continue;

                    // The text after "raises to" is the new street total, so the player's earlier
                    // street chips are subtracted to get the chips added. Raising to 6 with 2
                    // already in writes Raises 4 and leaves the street total at 6.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": raises to")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": raises to ", string.Empty);
                    TempStr = TempStr.Replace(Currency, string.Empty).Replace(", ", string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountCalled = decimal.Parse(TempStr);
                    AmountCalled -= playerPutInThisStreet[PlayerName];

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Raises"" Amount=""" + AmountCalled.ToString() + @"""/>" + "\n");
                }
                #endregion

                #region Cake Bets
                else if (TheLine.Contains(": bets"))
                {
                    if (StartProcessing)
                        continue;

                    // Bets are read like calls with a stated amount, and the amount goes into both
                    // the street and hand totals exactly as written.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": bets")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": bets ", string.Empty, false);
                    TempStr = TempStr.Replace(Currency, string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountRaised = decimal.Parse(TempStr);

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountRaised;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountRaised;

                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Bets"" Amount=""" + AmountRaised.ToString() + @"""/>" + "\n");
                }
                #endregion

                #region Cake Return Uncalled Bets
                else if (TheLine.Contains(": returns uncalled bet "))
                {
                    if (StartProcessing)
                        continue;

                    // Uncalled bets are written as Returned and added to the returned-and-won
                    // total. The put-in totals keep the full bet; the finish calculation receives
                    // both dictionaries and can offset them.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": returns uncalled bet")).Trim();
                    string TempString = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempString = CommonFunctions.GetBetween(TheLine, ": returns uncalled bet ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    decimal AmountRecieved = decimal.Parse(TempString);

                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Returned"" Amount=""" + AmountRecieved.ToString() + @"""/>" + "\n");

                    if (!playerReturnedBets.ContainsKey(PlayerName))
                        playerReturnedBets.Add(PlayerName, 0);

                    playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountRecieved;
                }
                #endregion

                #region Cake Wins - Bounties, Winnings, Wins from Side Pots, and 'Wins' with no amount (RUSH Poker Buttons)
                else if (TheLine.Contains(": wins"))
                {
                    try
                    {
                        // Win branches are tried in this order: ": wins", then " wins " with " pot
                        // ", then " wins " with "bounty", then plain " wins ". Each is wrapped in
                        // a try, so an unreadable amount drops the line silently. None of them
                        // checks the show-down flag, so win lines count wherever they appear.
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(": wins")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        }
                        else
                        {
                            // Dollar wins take the text after ": wins ", cut at the first space
                            // when one follows, so "ab: wins 12.50 X" gives "12.50".
                            TempString = CommonFunctions.GetBetween(TheLine, ": wins ", string.Empty);
                            if (CommonFunctions.GetBetween(TheLine, ": wins ", " ") != string.Empty)
                                TempString = CommonFunctions.GetBetween(TheLine, ": wins ", " ");
                        }
                        TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                        decimal AmountWon = decimal.Parse(TempString);

                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Wins"" Amount=""" + AmountWon.ToString() + @"""/>" + "\n");

                        if (!playerReturnedBets.ContainsKey(PlayerName))
                            playerReturnedBets.Add(PlayerName, 0);

                        playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountWon;
                    }
                    catch { }
                }
                // see example in other 4p file
                else if ((TheLine.Contains(" wins ")) && (TheLine.Contains(" pot ")))
                {
                    try
                    {
                        // The name is everything before the last " wins", so a name that itself
                        // contains " wins" stays whole. The amount follows " pot " and, for dollar
                        // hands, is cut at the next space.
                        PlayerName = TheLine.Substring(0, TheLine.LastIndexOf(" wins")).Trim();
                        string TempString = string.Empty;
                        string TempChar = (CurrencyMinusOne == "EUR ") ? " " : CurrencyMinusTwo;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        }
                        else
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, " pot ", string.Empty);
                            if (CommonFunctions.GetBetween(TheLine, " pot ", " ") != "")
                                TempString = CommonFunctions.GetBetween(TheLine, " pot ", " ");
                        }
                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountWon = decimal.Parse(TempString);

                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Wins"" Amount=""" + AmountWon.ToString() + @"""/>" + "\n");

                        if (!playerReturnedBets.ContainsKey(PlayerName))
                            playerReturnedBets.Add(PlayerName, 0);

                        playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountWon;
                    }
                    catch { }
                }
                else if (TheLine.Contains(" wins ") && TheLine.Contains("bounty"))
                {
                    try
                    {
                        decimal TotalBountyCollected = 0;
                        // The name lies between the line's first space and " wins ", and the
                        // amount between " wins " and the next space, with no currency stripping.
                        // A readable number replaces TourneyBounty and is written as
                        // TourneyWinnings, but it is not added to the returned-and-won totals.
                        PlayerName = CommonFunctions.GetBetween(TheLine, " ", " wins ");
                        if (decimal.TryParse(CommonFunctions.GetBetween(TheLine + " ", " wins ", " "), out TotalBountyCollected))
                            TourneyBounty = TotalBountyCollected;
                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + TotalBountyCollected.ToString() + @"""/>" + "\n");
                    }
                    catch { }
                }
                else if (TheLine.Contains(" wins "))
                {
                    try
                    {
                        PlayerName = TheLine.Substring(0, TheLine.LastIndexOf(" wins")).Trim();
                        string TempString = string.Empty;
                        // Euro amounts run from the start marker to a space when the markers are
                        // "EUR ", or to the closing marker otherwise. Dollar amounts run from "
                        // wins " to the next space, with a space appended to the line so an amount
                        // that is the last word is still closed.
                        string TempChar = (CurrencyMinusOne == "EUR ") ? " " : CurrencyMinusTwo;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, TempChar);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine + " ", " wins ", " ");
                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountWon = decimal.Parse(TempString);

                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Wins"" Amount=""" + AmountWon.ToString() + @"""/>" + "\n");

                        if (!playerReturnedBets.ContainsKey(PlayerName))
                            playerReturnedBets.Add(PlayerName, 0);

                        playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountWon;
                    }
                    catch { }
                }
                #endregion

                #region Cake Mucks - this needs to be moved to the showdown section
                else if (TheLine.Contains(": shows ["))
                {
                    // Shown cards are checked for repeats only when at most one unmasked deal line
                    // was seen and they differ from the hero's cards, so the hero's own cards are
                    // not counted twice. An identical Mucks line is removed by exact text and a
                    // Shows line appended. A buffered Mucks line is found only after the show-down
                    // marker has moved the buffer into OutputString.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": shows [")).Trim();
                    string TempString = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "").Replace(",", "");

                    // sometimes we don't get the dealing line... not sure why
                    if ((NumOfCardsDealt <= 1) && (HeroCardsDealtStr != TempString))
                    {
                        if (!ProcessCakeCards(out CardsUsed, CardsUsed, TempString))
                            return "";
                    }

                    OutputString.Replace(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Mucks"" Cards=""" + TempString + @"""" + @"/>" + "\n", "");
                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Shows"" Cards=""" + TempString + @"""" + @"/>" + "\n");
                }
                else if (TheLine.Contains(": mucks ["))
                {
                    // The same removal followed by appending the Mucks line again moves it to the
                    // end and keeps a single copy.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": mucks [")).Trim();
                    string TempString = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "").Replace(",", "");

                    // sometimes we don't get the dealing line... not sure why
                    if ((NumOfCardsDealt <= 1) && (HeroCardsDealtStr != TempString))
                    {
                        if (!ProcessCakeCards(out CardsUsed, CardsUsed, TempString))
                            return "";
                    }

                    OutputString.Replace(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Mucks"" Cards=""" + TempString + @"""" + @"/>" + "\n", "");
                    OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Mucks"" Cards=""" + TempString + @"""" + @"/>" + "\n");
                }
                #endregion

                #region Cake Posted Ante
                else if (TheLine.Contains(" posts ante"))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        // The name is the text before " posts " with colons dropped, so "ab: posts
                        // ante" and "ab posts ante" both give "ab". The amount has commas turned
                        // into dots and non-breaking spaces removed, then is parsed directly, so
                        // "ante of 25" gives 25.
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(" posts ")).Replace(":", "").Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine, "ante of ", "");
                        decimal AmountPosted = decimal.Parse(TempString.Replace(Currency, string.Empty).Replace(",", ".").Replace("\u00A0", ""));
                        // the player should already be in the dictionary, but it's safer this way in case we can't figure out who it is
                        if (!playerPutInThisHand.ContainsKey(PlayerName))
                        {
                            if (Hand.Contains("Dealt to " + PlayerName))
                            {
                                // we have a problem - dunno what to do
                            }
                            else
                            {
                                string minSearch = PlayerName.Length < 4 ? PlayerName.Substring(0, PlayerName.Length) + "***" : PlayerName.Substring(0, 4) + "***";
                                PlayerName = minSearch;
                            }
                        }

                        // The name is looked up alone and with the suffixes 1 to 10 before anyone
                        // is seated, so a masked name already recorded with a number is not added
                        // twice.
                        if (!playerStacks.ContainsKey(PlayerName) && !playerStacks.ContainsKey(PlayerName + "1") && !playerStacks.ContainsKey(PlayerName + "2") && !playerStacks.ContainsKey(PlayerName + "3") && 
                            !playerStacks.ContainsKey(PlayerName + "4") && !playerStacks.ContainsKey(PlayerName + "5") && !playerStacks.ContainsKey(PlayerName + "6") && !playerStacks.ContainsKey(PlayerName + "7") && 
                            !playerStacks.ContainsKey(PlayerName + "8") && !playerStacks.ContainsKey(PlayerName + "9") && !playerStacks.ContainsKey(PlayerName + "10"))
                        {
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                        }

                        // Antes go only into the hand total, never the street total, so they do
                        // not raise the amount later calls must match. When the name exists only
                        // with a suffix, the first suffix found gets the ante and becomes the name
                        // on the PostedAnte line.
                        if (playerPutInThisHand.ContainsKey(PlayerName))
                        {
                            playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountPosted;
                        }
                        else
                        {
                            for (int y = 1; y < 11; y++)
                            {
                                if (playerPutInThisHand.ContainsKey(PlayerName + y.ToString()))
                                {
                                    playerPutInThisHand[PlayerName + y.ToString()] = playerPutInThisHand[PlayerName + y.ToString()] + AmountPosted;
                                    PlayerName += y.ToString();
                                    break;
                                }
                            }
                        }

                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""PostedAnte"" Amount=""" + AmountPosted.ToString() + @"""/>" + "\n");
                    }
                    catch { }
                }
                #endregion

                #region Cake Posts SB
                else if (TheLine.Contains(": posts small blind "))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        // The name is the text before ": posts ". Euro amounts come from the
                        // markers and dollar amounts from everything after "blind ".
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(": posts ")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine, "blind ", string.Empty);
                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountPosted = decimal.Parse(TempString);

                        if (!playerStacks.ContainsKey(PlayerName))
                        {
                            #region Add Seat Information
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                // A small blind from an unseen player seats them as a late joiner
                                // before the post is booked, so the dictionary lookups below find
                                // the name.
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                            #endregion
                        }

                        // After the first small blind, another small-blind line is booked as a big
                        // blind: the hand total takes the full big blind and the street total half
                        // of it. With a big blind of 1, the line is written as PostedSB 1 and adds
                        // 0.50 to the street.
                        if (BlindPosted)
                        {
                            AmountPosted = CurrentHand.BigBlindAmount;
                            playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountPosted / 2;
                        }
                        else
                        {
                            BlindPosted = true;
                            playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountPosted;
                        }

                        playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountPosted;
                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""PostedSB"" Amount=""" + AmountPosted.ToString() + @"""/>" + "\n");
                    }
                    catch { }
                }
                #endregion

                #region Cake Posts BB
                else if (TheLine.Contains(": posts big blind "))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(": posts ")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine, "blind ", "");

                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountPosted = decimal.Parse(TempString);

                        if (!playerStacks.ContainsKey(PlayerName))
                        {
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                // A big blind from an unknown name is seated the same way before
                                // the post is counted.
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                        }

                        // A big blind counts fully toward both totals. The first is labelled
                        // PostedBB and any later one PostedBlind.
                        playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountPosted;
                        playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountPosted;

                        if (BigBlindPosted)
                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""PostedBlind"" Amount=""" + AmountPosted.ToString() + @"""/>" + "\n");
                        else
                        {
                            OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""PostedBB"" Amount=""" + AmountPosted.ToString() + @"""/>" + "\n");
                            BigBlindPosted = true;
                        }
                    }
                    catch { }
                }
                #endregion

                #region Cake Posts Dead
                else if (TheLine.Contains(":posts dead blind "))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        // Dead-blind lines are matched with no space before "posts", so the name
                        // is the text before ":posts ".
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(":posts ")).Trim();
                        string TempString = string.Empty;
                        // The text after ":posts" loses "dead blind ", "and big blind ", "$" and
                        // "EUR €", leaving two amounts separated by a space. ":posts dead blind
                        // 0.50 and big blind 1" gives "0.50 1", read as 0.50 and 1.
                        TempString = TheLine.Substring(TheLine.IndexOf(":posts")).Replace(":posts dead blind ", "").Replace("and big blind ", "").Replace("$", "");
                        string[] blinds = TempString.Replace("EUR €", string.Empty).Split(' ');
                        decimal SmallAmountPosted = decimal.Parse(FixCurrency(blinds[0]));
                        decimal BigAmountPosted = decimal.Parse(FixCurrency(blinds[1]));

                        if (!playerStacks.ContainsKey(PlayerName))
                        {
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""Seat"" SeatNumber=""" + SeatNumber + @""" StackSize=""" + Stack + @"""/>" + "\n");

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                        }

                        // The small part is capped at the table's small blind when that is known,
                        // and otherwise at half the big part. With a small blind of 0.25, a posted
                        // 0.50 counts as 0.25; with no known small blind, 0.50 against a big part
                        // of 0.80 becomes 0.40.
                        if (CurrentHand.SmallBlindAmount != 0 && SmallAmountPosted > CurrentHand.SmallBlindAmount)
                            SmallAmountPosted = CurrentHand.SmallBlindAmount;
                        else if (SmallAmountPosted > BigAmountPosted / 2)
                            SmallAmountPosted = BigAmountPosted / 2;

                        // Only the big part counts toward the street total that calls must match;
                        // both parts go into the hand total and are written as separate lines.
                        playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + BigAmountPosted;
                        playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + BigAmountPosted + SmallAmountPosted;

                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""PostedBlind"" Amount=""" + BigAmountPosted.ToString() + @"""/>" + "\n");
                        OutputString.Append(@"<DetailLine PlayerName=""" + PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""PostedDead"" Amount=""" + SmallAmountPosted.ToString() + @"""/>" + "\n");
                    }
                    catch { }
                }
                #endregion

                #region Cake Finished
                else if (TheLine.Contains(" finished"))
                {
                    // From "ab finished 3 out of 9 players", the size 9 and the place 3 are read,
                    // and a size of "1" is ignored. Any line containing " finished" ends the pass,
                    // whether or not these values could be read.
                    if (TheLine.Contains(" out of "))
                    {
                        try
                        {
                            String Size = CommonFunctions.GetBetween(TheLine, " out of ", " players", false).Trim();
                            if (Size != "1")
                                CurrentHand.TourneySize = int.Parse(Size);
                            string FinishedPlace = CommonFunctions.GetBetween(TheLine, " finished ", " out of ", false).Trim();
                            HandFinishedForHero = int.Parse(FinishedPlace);
                        }
                        catch { }
                    }
                    break;
                }
                #endregion

                #region Cake Total pot - we don't need this info
                else if (TheLine.StartsWith("Total pot"))
                    continue;
                #endregion

                #region Cake Show Down
                else if (TheLine.Contains("***SHOW DOWN***"))
                {
                    // From here on, most branches ignore their lines. The buffered mucks are added
                    // now so they come after the betting.
                    StartProcessing = true;
                    OutputString.Append(OutputString2);
                }
                #endregion

                #region Cake Rebuys
                else if ((TheLine.Contains(" rebuys ")) || (TheLine.Contains(" adds on ")))
                {
                    // The name is the text up to the first space, so a name that contains a space
                    // is counted under its first word only.
                    string TempPName = TheLine.Substring(0, TheLine.IndexOf(" "));
                    if (!Rebuys.ContainsKey(TempPName))
                        Rebuys.Add(TempPName, 0);
                    Rebuys[TempPName] = Rebuys[TempPName] + 1;
                }
                #endregion

                else
                {
                }
            }

            #region 2009/04/01 - Fix up Tournament Data now that we have everything we need.  This will not work if there is only
            #region Fix Tournament Data
            // 2009/04/01 - Fix up Tournament Data now that we have everything we need.  This will not work if there is only
            // one person because cake wont' show that line.
            if (CurrentHand.IsTourney)
            {
                // we may be able to compute the tourney size better with multiple tables
                if ((CurrentHand.TourneySize == 0) && (Convert.ToInt16(AIP / 1500) > CurrentHand.TourneySize))
                {
                    // With no size from a finish line, the size is the summed stacks divided by
                    // 1500, rounded by Convert.ToInt16 to the nearest whole number with ties going
                    // to the even one, so 13,500 gives 9. An estimate above 10 by no more than the
                    // number of guessed stacks becomes 10: 18,000 with three guesses gives 12,
                    // then 10.
                    CurrentHand.TourneySize = Convert.ToInt16(AIP / 1500);
                    if ((CurrentHand.TourneySize > 10) && (CurrentHand.TourneySize <= 10 + TourneyGuarenteedAmountCalculatorBasedUpon))
                        CurrentHand.TourneySize = 10;

                    // Sizes from 11 to 20 mean two tables and sizes above 20 mean three. The prize
                    // branches below pay fixed shares only for one table.
                    if (CurrentHand.TourneySize > 20)
                        CurrentHand.TourneyTables = 3;
                    else if (CurrentHand.TourneySize > 10)
                        CurrentHand.TourneyTables = 2;
                }

                // let's see if we can't use the buyin amount to get a better idea on the entry fee... we should only
                // have to change the Buy-in amounts and types for the tournies we can calculate exact buyin -> entry 
                // amounts for
                decimal origEntryFee = CurrentHand.TourneyEntryFee;
                // Fee rules are keyed by size and then buy-in. The header's fee was saved just
                // above and is put back after the tables whenever it and the buy-in are both
                // positive, so the tables only fill in a fee the header lacked. The 0.01 freeroll
                // buy-in gets no fee.
                if (CurrentHand.TourneyBuyin == .01M)
                {
                    CurrentHand.TourneyEntryFee = 0M;
                }
                else if (CurrentHand.TourneySize == 2) // heads up
                {
                    // Heads-up fees are tiered percentages of the buy-in: a buy-in of 5 pays 0.50
                    // and a buy-in of 50 pays 2.50.
                    if (CurrentHand.TourneyBuyin < 10)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                    else if (CurrentHand.TourneyBuyin < 200)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.05M;
                    else if (CurrentHand.TourneyBuyin < 1000)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.04M;
                    else if (CurrentHand.TourneyBuyin < 2000)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.03M;
                    else if (CurrentHand.TourneyBuyin < 5000)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.025M;
                    else
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.02M;
                }
                else if ((CurrentHand.TourneySize == 10) || (CurrentHand.TourneySize == 9))
                {
                    // Double-or-nothing fees depend on the buy-in and, for several tiers, on
                    // whether the hand date falls after a fixed cutoff: a buy-in of 20 pays 1.40
                    // after it and 1.60 before. Each unbraced inner else binds to the nearest if,
                    // the date test, so the outer else-if chain carries on after it.
                    if (CurrentHand.TourneyType == "Double or Nothing")
                    {
                        if (CurrentHand.TourneyBuyin < 5)
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                        else if (CurrentHand.TourneyBuyin < 50)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.07M;
                            else
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.08M;
                        else if (CurrentHand.TourneyBuyin < 75)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.06M;
                            else
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.07M;
                        else if (CurrentHand.TourneyBuyin == 75)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = 4;
                            else
                                CurrentHand.TourneyEntryFee = 5;
                        else if (CurrentHand.TourneyBuyin == 100)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = 5;
                            else
                                CurrentHand.TourneyEntryFee = 6;
                        else if (CurrentHand.TourneyBuyin == 150)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = 7.5M;
                            else
                                CurrentHand.TourneyEntryFee = 8;
                        else if (CurrentHand.TourneyBuyin < 500)
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.05M;
                        else
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.04M;
                    }
                    else
                    {
                        // Other 9- and 10-player games match exact buy-ins. The fractional turbo
                        // buy-ins also set speed 1 and type "4 Paid", which the prize code depends
                        // on. Unmatched buy-ins pay 10 percent.
                        if (CurrentHand.TourneyBuyin == 1)
                            CurrentHand.TourneyEntryFee = 0.20M;
                        else if (CurrentHand.TourneyBuyin == 5)
                            CurrentHand.TourneyEntryFee = 0.50M;
                        else if (CurrentHand.TourneyBuyin == 10)
                            CurrentHand.TourneyEntryFee = 1;
                        else if (CurrentHand.TourneyBuyin == 20)
                            CurrentHand.TourneyEntryFee = 2;
                        else if (CurrentHand.TourneyBuyin == 30)
                            CurrentHand.TourneyEntryFee = 3;
                        else if (CurrentHand.TourneyBuyin == 50)
                            CurrentHand.TourneyEntryFee = 5;
                        else if (CurrentHand.TourneyBuyin == 100)
                            CurrentHand.TourneyEntryFee = 9;
                        else if (CurrentHand.TourneyBuyin == 200)
                            CurrentHand.TourneyEntryFee = 15;
                        else if (CurrentHand.TourneyBuyin == 1.15M)
                        {
                            CurrentHand.TourneyEntryFee = 0.10M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 2.3M)
                        {
                            CurrentHand.TourneyEntryFee = 0.20M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 4.6M)
                        {
                            CurrentHand.TourneyEntryFee = 0.40M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 9.2M)
                        {
                            CurrentHand.TourneyEntryFee = 0.80M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 18.4M)
                        {
                            CurrentHand.TourneyEntryFee = 1.6M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 25)
                        {
                            CurrentHand.TourneyEntryFee = 2;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 46)
                        {
                            CurrentHand.TourneyEntryFee = 4;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 74)
                        {
                            CurrentHand.TourneyEntryFee = 6;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 92)
                        {
                            CurrentHand.TourneyEntryFee = 8;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 186)
                        {
                            CurrentHand.TourneyEntryFee = 14;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                    }
                }
                else if (CurrentHand.TourneySize == 6)
                {
                    // Six-player games match exact buy-ins. Two groups of values also set speed 1
                    // or speed 3, and anything unmatched pays 10 percent, so a buy-in of 7 pays
                    // 0.70.
                    if (CurrentHand.TourneyBuyin == 23)
                        CurrentHand.TourneyEntryFee = 2;
                    else if (CurrentHand.TourneyBuyin == 45)
                        CurrentHand.TourneyEntryFee = 5;
                    else if (CurrentHand.TourneyBuyin == 70)
                        CurrentHand.TourneyEntryFee = 6;
                    else if (CurrentHand.TourneyBuyin == 118)
                        CurrentHand.TourneyEntryFee = 10;
                    else if (CurrentHand.TourneyBuyin == 185)
                        CurrentHand.TourneyEntryFee = 15;
                    else if (CurrentHand.TourneyBuyin == 250)
                        CurrentHand.TourneyEntryFee = 18;
                    else if (CurrentHand.TourneyBuyin == 400)
                        CurrentHand.TourneyEntryFee = 26;
                    else if (CurrentHand.TourneyBuyin == 6)
                    {
                        CurrentHand.TourneyEntryFee = 0.6M;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 12)
                    {
                        CurrentHand.TourneyEntryFee = 1;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 24)
                    {
                        CurrentHand.TourneyEntryFee = 2;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 72)
                    {
                        CurrentHand.TourneyEntryFee = 6;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 120)
                    {
                        CurrentHand.TourneyEntryFee = 10;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 180)
                    {
                        CurrentHand.TourneyEntryFee = 14;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 240)
                    {
                        CurrentHand.TourneyEntryFee = 17;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 360)
                    {
                        CurrentHand.TourneyEntryFee = 22;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 480)
                    {
                        CurrentHand.TourneyEntryFee = 28;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 600)
                    {
                        CurrentHand.TourneyEntryFee = 30;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 1200)
                    {
                        CurrentHand.TourneyEntryFee = 50;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 1800)
                    {
                        CurrentHand.TourneyEntryFee = 75;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 3)
                    {
                        CurrentHand.TourneyEntryFee = .3M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 8)
                    {
                        CurrentHand.TourneyEntryFee = .75M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 16)
                    {
                        CurrentHand.TourneyEntryFee = 1.35M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 32)
                    {
                        CurrentHand.TourneyEntryFee = 2.5M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 65)
                    {
                        CurrentHand.TourneyEntryFee = 5;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 93)
                    {
                        CurrentHand.TourneyEntryFee = 7;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 125)
                    {
                        CurrentHand.TourneyEntryFee = 9;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 187)
                    {
                        CurrentHand.TourneyEntryFee = 13;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 260)
                    {
                        CurrentHand.TourneyEntryFee = 18;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 420)
                    {
                        CurrentHand.TourneyEntryFee = 25;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                }
                else
                {
                    // Any other size, including 0 when no estimate was possible, pays 10 percent
                    // of the buy-in.
                    CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                }
                // Applied after the fee tables, so a Turbo or Super Turbo type overrides any speed
                // set there. Other types keep the table's speed or the default of 2.
                switch (CurrentHand.TourneyType)
                {
                    case "Turbo":
                        CurrentHand.TourneySpeed = 1;
                        break;
                    case "Super Turbo":
                        CurrentHand.TourneySpeed = 3;
                        break;
                }
                if ((CurrentHand.TourneyBuyin > 0) && (origEntryFee > 0)) // we had an entry fee... use it!
                {
                    CurrentHand.TourneyEntryFee = origEntryFee;
                }

                // Place per player, computed from the stack, put-in and returned-and-won totals.
                // Only players in this map get finish and prize lines below; with an empty map
                // none are written.
                Dictionary<string, int> LastHeroFinishes = CommonFunctions.GetCalculatedFinishes(playerStacks, playerPutInThisHand, playerReturnedBets);

                if (LastHeroFinishes.Count > 0)
                {
                    // In a double-or-nothing game where some player's place equals floor(size/2)+1
                    // (6 of 10), every stack holder missing from the map is written as first with
                    // twice the buy-in, for example 20 on a buy-in of 10.
                    if ((CurrentHand.TourneyType == "Double or Nothing") && ( LastHeroFinishes.ContainsValue((int)Math.Floor((double)CurrentHand.TourneySize / 2) + 1)))
                    {
                        foreach (KeyValuePair<string, decimal> kvp in playerStacks)
                        {
                            if (!LastHeroFinishes.ContainsKey(kvp.Key))
                            {
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyFinished"" Amount=""1""/>" + "\n");
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 2).ToString() + @"""/>" + "\n");
                            }
                        }
                    }

                    foreach (KeyValuePair<string, int> kvp in LastHeroFinishes)
                    {
                        // The hero's place from the finish line replaces the computed one when it
                        // was read and at most one unmasked deal line was seen. Each finisher in
                        // first place also gets the bounty as an extra prize line when one is set.
                        if ((kvp.Key == HeroName) && (HandFinishedForHero > 0) && (NumOfCardsDealt <= 1))
                        {
                            OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyFinished"" Amount=""" + HandFinishedForHero.ToString() + @"""/>" + "\n");
                        }
                        else
                        {
                            OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyFinished"" Amount=""" + kvp.Value.ToString() + @"""/>" + "\n");
                        }

                        // One-table "4 Paid" games pay places 1 to 4 from fixed arrays chosen by
                        // exact buy-in. A buy-in without its own array keeps the zero-filled one.
                        if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 5) && (CurrentHand.TourneyType == "4 Paid"))
                        {
                            decimal[] TourneyWinnings = new decimal[4];
                            if (CurrentHand.TourneyBuyin == 2.3M)
                                TourneyWinnings = new decimal[4] { 10.38M, 5.75M, 4, 2.87M };
                            else if (CurrentHand.TourneyBuyin == 4.6M)
                                TourneyWinnings = new decimal[4] { 20.75M, 11.5M, 8, 5.75M };
                            else if (CurrentHand.TourneyBuyin == 9.2M)
                                TourneyWinnings = new decimal[4] { 41.50M, 23, 16, 11.50M };
                            else if (CurrentHand.TourneyBuyin == 18.4M)
                                TourneyWinnings = new decimal[4] { 83, 46, 32, 23 }; 

                            // Indexing by place minus one maps place 1 to the first entry; a place
                            // at or below zero gets 0.
                            if ((kvp.Value >= 1) && (kvp.Value <= 4))
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + TourneyWinnings[kvp.Value-1] + @"""/>" + "\n");
                            else
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""0""/>" + "\n");
                        }
                        else if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 4) && (CurrentHand.TourneySize == 9))
                        {
                            // Nine players on one table: first to third get 4.5, 2.7 and 1.8 times
                            // the buy-in, which add up to 9 times, so a buy-in of 10 gives 45, 27
                            // and 18. Fourth and lower fall through to the zero line at the end of
                            // this chain.
                            if (kvp.Value == 1)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 4.5M).ToString() + @"""/>" + "\n");
                            else if (kvp.Value == 2)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 2.7M).ToString() + @"""/>" + "\n");
                            else if (kvp.Value == 3)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 1.8M).ToString() + @"""/>" + "\n");
                            else
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""0""/>" + "\n");
                        }
                        else if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 4) && (CurrentHand.TourneySize == 10))
                        {
                            // Ten players on one table: 5, 3 and 2 times the buy-in, adding up to
                            // 10 times; a buy-in of 10 gives 50, 30 and 20.
                            if (kvp.Value == 1)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 5).ToString() + @"""/>" + "\n");
                            else if (kvp.Value == 2)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 3).ToString() + @"""/>" + "\n");
                            else if (kvp.Value == 3)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 2).ToString() + @"""/>" + "\n");
                            else
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""0""/>" + "\n");
                        }
                        else if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 3) && (CurrentHand.TourneySize == 6))
                        {
                            // Six players on one table: the top two get 3.9 and 2.1 times the
                            // buy-in, which add up to 6 times.
                            if (kvp.Value == 1)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 3.9M).ToString() + @"""/>" + "\n");
                            else if (kvp.Value == 2)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 2.1M).ToString() + @"""/>" + "\n");
                            else
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""0""/>" + "\n");
                        }
                        else if (CurrentHand.TourneySize == 2) // heads up
                        {
                            // Heads-up writes a prize line only for the winner, at twice the
                            // buy-in; the loser gets no line at all.
                            if (kvp.Value == 1)
                                OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + (CurrentHand.TourneyBuyin * 2).ToString() + @"""/>" + "\n");
                        }
                        else
                            OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""0""/>" + "\n");

                        // put bounties in
                        if ((kvp.Value == 1) && (TourneyBounty > 0))
                            OutputString.Append(@"<DetailLine PlayerName=""" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyWinnings"" Amount=""" + TourneyBounty.ToString() + @"""/>" + "\n");

                    }
                }
                // Rebuy cost is the count times the buy-in, so two rebuys at 5 give 10.
                foreach (KeyValuePair<string, int> kvp in Rebuys)
                {
                    string player = kvp.Key;
                    decimal finishPlace = CurrentHand.TourneyBuyin * Convert.ToDecimal(kvp.Value);
                    OutputString.Append(@"<DetailLine PlayerName=""" + player.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + @""" Action=""TourneyRebuys"" Amount=""" + finishPlace.ToString() + @"""/>" + "\n");
                }
            }
            #endregion

            // Masked names are replaced throughout the finished text. A seat name that starts with
            // the hero's four-character masked form becomes the hero's name. Other masked names
            // become "Player" plus the seat number, so "wxyz***" in seat 4 reads "Player4". The
            // replace matches the start of the PlayerName attribute, so every line for that player
            // changes at once.
            foreach (KeyValuePair<int, PlayerSeat> kvp in PlayersAtSeats)
            {
                string MinSearch = HeroName.Length < 4 ? HeroName.Substring(0, HeroName.Length) + "***" : HeroName.Substring(0, 4) + "***";
                if (HeroName != "" && kvp.Value.PlayerName.StartsWith(MinSearch))
                    OutputString = OutputString.Replace(" PlayerName=\"" + kvp.Value.PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"), " PlayerName=\"" + HeroName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"));
                else if (kvp.Value.PlayerName.Contains("***"))
                    OutputString = OutputString.Replace(" PlayerName=\"" + kvp.Value.PlayerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"), " PlayerName=\"Player" + kvp.Key.ToString().Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;"));
            }

            // The error flag is checked only here, after all output has been built, and makes the
            // result "".
            if (CurrentHand.IsError)
            {
                return "";
            }
            #endregion

            #region 2009/04/01 - Write it out.
            try
            {
                // Without a seat count from the header, the count follows the number of players: 2
                // or fewer give 2, up to 6 give 6, and more give 10.
                if (CurrentHand.MaxTableSeats == 0)
                {
                    if (playerPutInThisHand.Count <= 2)
                        CurrentHand.MaxTableSeats = 2;
                    else if (playerPutInThisHand.Count <= 6)
                        CurrentHand.MaxTableSeats = 6;
                    else
                        CurrentHand.MaxTableSeats = 10;
                }

                CurrentHand.TableName = CommonFunctions.FixTableName(CurrentHand.TableName);

                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
                // The writer escapes attribute values itself, but the DetailLines block goes in
                // unchanged through WriteRaw, which is why names were escaped while the lines were
                // built. Writing to a StringBuilder makes the XML declaration state UTF-16.
                System.Xml.XmlWriter XmlWriter = System.Xml.XmlWriter.Create(stringBuilder);

                XmlWriter.WriteStartDocument();
                XmlWriter.WriteStartElement("HandDetails");
                XmlWriter.WriteAttributeString("SiteName", CurrentHand.SiteName);
                XmlWriter.WriteAttributeString("GameNumber", CurrentHand.GameNumber);
                XmlWriter.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(CurrentHand.ThePokerGame));
                XmlWriter.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(CurrentHand.ThePokerGameType));
                XmlWriter.WriteAttributeString("BigBlindAmount", CurrentHand.BigBlindAmount.ToString());
                XmlWriter.WriteAttributeString("SmallBlindAmount", CurrentHand.SmallBlindAmount.ToString());
                XmlWriter.WriteAttributeString("Ante", CurrentHand.Ante.ToString());
                // The date is written with a fixed pattern in the en-US culture set at the start:
                // abbreviated month, day, comma, year and 24-hour time.
                XmlWriter.WriteAttributeString("HandDate", CurrentHand.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                XmlWriter.WriteAttributeString("TableName", CurrentHand.TableName);
                XmlWriter.WriteAttributeString("RealMoney", CurrentHand.IsRealMoney.ToString());
                XmlWriter.WriteAttributeString("IsTourney", CurrentHand.IsTourney.ToString());
                // The bounty split off earlier is added back, so a buy-in stored as 7 with a
                // bounty of 3 is written as 10. The bounty attribute itself is written only when
                // above zero.
                XmlWriter.WriteAttributeString("TourneyBuyin", (CurrentHand.TourneyBuyin + TourneyBounty).ToString()); // we had to calculate the TBounty since there are so many types of bounties
                if (TourneyBounty > 0)
                    XmlWriter.WriteAttributeString("TourneyBounty", TourneyBounty.ToString());
                XmlWriter.WriteAttributeString("TourneyEntryFee", CurrentHand.TourneyEntryFee.ToString());
                XmlWriter.WriteAttributeString("TourneyNumber", CurrentHand.TourneyNumber);
                XmlWriter.WriteAttributeString("TourneyType", CurrentHand.TourneyType);
                XmlWriter.WriteAttributeString("TourneyTables", CurrentHand.TourneyTables.ToString());
                XmlWriter.WriteAttributeString("TourneySize", CurrentHand.TourneySize.ToString());
                XmlWriter.WriteAttributeString("TourneySpeed", CurrentHand.TourneySpeed.ToString());
                XmlWriter.WriteAttributeString("ButtonSeat", CurrentHand.ButtonSeat.ToString());
                XmlWriter.WriteAttributeString("MaxSeats", CurrentHand.MaxTableSeats.ToString());
                XmlWriter.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(CurrentHand.Currency));
                XmlWriter.WriteRaw("\n<DetailLines>\n");
                XmlWriter.WriteRaw(OutputString.ToString());
                XmlWriter.WriteRaw("</DetailLines>");
                XmlWriter.WriteEndElement();
                XmlWriter.WriteEndDocument();
                XmlWriter.Flush();
                XmlWriter.Close();

                // Returns the whole document; any exception while writing gives "".
                return stringBuilder.ToString();
            }
            catch { return ""; }
            #endregion
        }

        /// <summary>
        /// Estimates the stack of a player who went all in by adding up every chip that player put
        /// in across the hand: calls, all-ins, bets, antes, blinds, dead blinds and raises. A raise
        /// line gives a total for the street, so the chips already counted on that street are
        /// subtracted. A parse failure throws to the caller, whose try then skips seating the
        /// player.
        /// </summary>
        private static decimal FigureOutStackSize(string[] HandLines, string PlayerName)
        {
            // Starts as "$" and switches to "€" for the rest of the scan at the first line
            // containing "EUR €". Euro amounts are then read between "(EUR " and ")".
            String Currency = "$";
            decimal stackSize = 0;
            decimal SumOfBets = 0;
            bool StreetXOver = false;
            for (int x = 0; x < HandLines.Length; x++)
            {
                if (HandLines[x].Contains("EUR €")) Currency = "€";
                string TempString = "";
                decimal TempDec;
                if (HandLines[x].Contains(PlayerName + ": calls "))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], ": calls ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    TempDec = decimal.Parse(TempString);
                    stackSize = stackSize + TempDec;
                }
                else if (HandLines[x].Contains(PlayerName + ": is all in "))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], ": is all in ", string.Empty).Replace(", ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    TempDec = decimal.Parse(TempString);
                    stackSize = stackSize + TempDec;
                }
                else if (HandLines[x].Contains(PlayerName + ": raises to"))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], " to", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    // Raising to 6 after a big blind of 1 adds 5 and sets the running baseline to
                    // 5.
                    TempDec = decimal.Parse(TempString) - SumOfBets;
                    stackSize = stackSize + TempDec;
                    SumOfBets = TempDec;
                }
                else if (HandLines[x].Contains(PlayerName + ": bets  "))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], ": bets ", string.Empty, false);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    TempDec = decimal.Parse(TempString);
                    stackSize = stackSize + TempDec;
                }
                else if ((HandLines[x].Contains(PlayerName + ": posts ante")) || (HandLines[x].Contains(PlayerName + " posts ante")))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], "ante of ", string.Empty).Replace(", ", string.Empty);
                    // Antes have commas turned into dots and are parsed directly, as in the main
                    // parser's ante branch.
                    decimal ValueTest = decimal.Parse(TempString.Replace(Currency, string.Empty).Replace(",", ".").Replace("\u00A0", ""));
                    stackSize = stackSize + ValueTest;
                }
                else if (HandLines[x].Contains(PlayerName + ": posts small blind "))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], "blind ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    TempDec = decimal.Parse(TempString);
                    stackSize = stackSize + TempDec;
                    SumOfBets = SumOfBets + TempDec;
                }
                else if (HandLines[x].Contains(PlayerName + ": posts big blind "))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], "blind ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    TempDec = decimal.Parse(TempString);
                    stackSize = stackSize + TempDec;
                    SumOfBets = SumOfBets + TempDec;
                }
                else if (HandLines[x].Contains(PlayerName + ":posts dead blind "))
                {
                    if (StreetXOver) continue;
                    TempString = string.Empty;
                    if (Currency == "€") TempString = CommonFunctions.GetBetween(HandLines[x], "(EUR ", ")");
                    else TempString = CommonFunctions.GetBetween(HandLines[x], "blind ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    TempDec = decimal.Parse(TempString);
                    stackSize = stackSize + TempDec;
                    SumOfBets = SumOfBets + TempDec;
                }
                else if ((HandLines[x].Contains("*** FLOP")) || (HandLines[x].Contains("*** TURN")) || (HandLines[x].Contains("*** RIVER")))
                {
                    // Each board line resets the raise baseline to zero, in step with how the main
                    // parser resets street totals.
                    SumOfBets = 0;
                }
            }
            return stackSize;
        }

        /// <summary>
        /// Reads a "date - time" text into a DateTime. The date part is split on '/', '-' or '.',
        /// and the time part on '/', '-', ':' or '.', whichever appears first in that order of
        /// checks. The six numbers are then used as year, month, day, hour, minute and second.
        /// Missing parts or out-of-range values throw, and the header branch does not catch them.
        /// </summary>
        private static DateTime GetStartDateFromCakeString(string DateString)
        {
            string[] DateSplits = DateString.Split(new string[] { " - " }, StringSplitOptions.None);

            string[] FirstDate;
            if (DateSplits[0].Contains("/"))
                FirstDate = DateSplits[0].Split('/');
            else if (DateSplits[0].Contains("-"))
                FirstDate = DateSplits[0].Split('-');
            else
                FirstDate = DateSplits[0].Split('.');

            string[] SecondDate;
            if (DateSplits[1].Contains("/"))
                SecondDate = DateSplits[1].Split('/');
            else if (DateSplits[1].Contains("-"))
                SecondDate = DateSplits[1].Split('-');
            else if (DateSplits[1].Contains(":"))
                SecondDate = DateSplits[1].Split(':');
            else
                SecondDate = DateSplits[1].Split('.');

            return new DateTime(int.Parse(FirstDate[0]), int.Parse(FirstDate[1]), int.Parse(FirstDate[2]), int.Parse(SecondDate[0]), int.Parse(SecondDate[1]), int.Parse(SecondDate[2]));
        }

		/// <summary>
		/// Sets every player's street total to zero while keeping all names, so later lookups by
		/// name still succeed. The keys are copied first and then written back one by one.
		/// </summary>
		private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
		{
			List<string> _Keys = new List<string>(); //can't modify while enumerating
			foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
			{
				_Keys.Add(kvp.Key);
			}
			for (int i = 0; i < _Keys.Count; i++)
			{
				playerPutInThisStreet[_Keys[i]] = 0;
			}
		}      

        #region Get an available seat for a late-joiner
        /// <summary>
        /// Returns the lowest seat number from 1 to 10 not yet taken. With all ten taken it returns
        /// 1, which is already a key, so the caller's Add throws and its catch skips seating the
        /// player.
        /// </summary>
        private static int GetAvailableSeatForLateJoiner(Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            for (int x = 1; x < 11; x++)
            {
                if (!PlayersAtSeats.ContainsKey(x))
                    return x;
            }
            return 1;
        }
        #endregion

        #region V2 Code
        // This is anticipated to be temporary, as the old process_hand is a maintenance issue (and is a bit too convoluted for my taste).
        // This will be a much bigger maintenance issue once the reports has been put in, because that will need to do the same process as well,
        // which is dumb. We should do this once - and so, process hand keeps everything the way it was but uses the new generated objects.
        // If this becomes a problem, then more code will have to refactored so there is only one function per site so we don't have to maintain
        // two sets for each site.
        public static string ProcessHandVersion2(string Hand, string Filename,
                            out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // The out list receives every detail line as a HandLine in output order, and the out
            // section is filled from CurrentHand at the end. Short texts return "SKIP_HAND", play
            // money returns "INVALID_GAME", and repeated cards, a set error flag or a failure at
            // the end return "". Success returns "Parser_Version_2". Other players' down cards
            // wait in mucksFirst until the show-down marker.
            handLines = new List<HandLine>();
            List<HandLine> mucksFirst = new List<HandLine>();
            handDetailSection = new HandDetailSection();

            // Sets en-US on the thread so amounts parse with '.' as the decimal mark; the setting
            // outlives the call.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            HandDetails CurrentHand = new HandDetails();
            CurrentHand.SiteName = "Cake Poker";
            // The stop, board, blind and hero flags play the same roles here as in ProcessHand and
            // decide which later lines are read.
            bool StartProcessing = false;
            bool ShowDownProcessed = false;
            bool PreFlopProcessed = false;
            bool FlopProcessed = false;
            bool TurnProcessed = false;
            int HandFinishedForHero = 0;
            bool BlindPosted = false;
            bool BigBlindPosted = false;
            string HeroName = "";
            string HeroCardsDealtStr = "";
            int NumOfCardsDealt = 0;

            Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerStacks = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerReturnedBets = new Dictionary<string, decimal>();
            Dictionary<string, int> Rebuys = new Dictionary<string, int>();
            decimal AIP = 0;
            int TourneyGuarenteedAmountCalculatorBasedUpon = 0;
            string PlayerName = string.Empty;
            int SeatNumber = 0;
            decimal Stack = 0;

            if (Hand.Length < 20)
                return "SKIP_HAND";

            // The text is normalised before splitting, so line endings agree and masked names lose
            // the single digit after "***".
            Hand = Hand.Replace("\r\n", "\n").Replace("Â\u00A0", "").Replace("***2", "***").Replace("***3", "***").Replace("***4", "***")
                .Replace("***5", "***").Replace("***6", "***").Replace("***7", "***").Replace("***8", "***").Replace("***9", "***").Replace("***10", "***").Replace("***1", "***").Replace("***0", "***");
            string LineBreak = GetLineBreak(Hand);
            string[] HandLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);
            string CardsUsed = string.Empty;
            string Currency = string.Empty;
            string CurrencyMinusOne = string.Empty;
            string CurrencyMinusTwo = string.Empty;
            decimal TourneyBounty = 0;
            for (int x = 0; x < HandLines.Length; x++)
            {
                // Lines after the header get "EUR " before a bare "€" so the euro markers find
                // amounts in either style.
                if (!HandLines[x].Contains("(EUR") && (HandLines[x].Contains("(€")) && (x > 0))
                    HandLines[x] = HandLines[x].Replace("(€", "(EUR €");
                else if (!HandLines[x].Contains("EUR") && (HandLines[x].Contains("€")) && (x > 0))
                    HandLines[x] = HandLines[x].Replace("€", "EUR €");

                if (ShowDownProcessed)
                    break;

                string TheLine = HandLines[x];
                if (TheLine.Contains("Player left the table"))
                    ShowDownProcessed = true;

                #region Cake Hand Start Line
                // this only happens for the first hand in the group
                if (TheLine.StartsWith("Hand#"))
                {
                    if (StartProcessing)
                        continue;

                    // Header fields are read from the end of the " -- " split: date last, stakes
                    // second-last, table third-last, prefix first.
                    string TheString = TheLine.Substring(TheLine.IndexOf(" - "));
                    string[] TheSplits = TheString.Split(new string[] { " -- " }, StringSplitOptions.None);

                    if (TheSplits[TheSplits.Length - 2].Contains("€"))
                    {
                        CurrentHand.Currency = CurrencyType.Currency_Euro;
                        Currency = "€";
                        if (TheLine.Contains("(EUR"))
                        {
                            CurrencyMinusOne = "(EUR ";
                            CurrencyMinusTwo = ")";
                        }
                        else // (EUR first became the currency, but now they have switched back to straight €
                        {
                            CurrencyMinusOne = "EUR ";
                            CurrencyMinusTwo = string.Empty;
                        }
                    }
                    else
                    {
                        CurrentHand.Currency = CurrencyType.Currency_USD;
                        Currency = "$";
                        CurrencyMinusOne = "(";
                        CurrencyMinusTwo = " in chips";
                    }
                    // Play-money headers end parsing at once with "INVALID_GAME", before any
                    // HandLine is added.
                    CurrentHand.IsRealMoney = !TheLine.Contains("Play Money");
                    if (!CurrentHand.IsRealMoney)
                        return "INVALID_GAME";

                    CurrentHand.GameNumber = CommonFunctions.GetBetween(TheLine, "Hand#", " ", false).Replace("A", "0").Replace("B", "1").Replace("C", "2").Replace("D", "3").Replace("E", "4").Replace("F", "5");
                    CurrentHand.TableName = TheSplits[TheSplits.Length - 3];
                    if (CurrentHand.TableName.TrimStart().StartsWith("- "))
                        CurrentHand.TableName = CurrentHand.TableName.Substring(CurrentHand.TableName.IndexOf("- ") + 2);

                    #region Determine poker game type
                    // There are many many types of games, especially when processing a report this will need to be updated
                    // if (or when) new types of games arrive that contain the same key text... ;) 
                    if (TheLine.Contains("NL Hold'em"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                        CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else if (TheLine.Contains("PL Hold'em"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                        CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else if (TheLine.Contains("Hold'em"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.TexasHoldem;
                        CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    else if ((TheLine.Contains("NL Omaha H/L")) || (TheLine.Contains("NL OmahaHiLo")))
                    {
                        CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                        CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else if ((TheLine.Contains("PL Omaha H/L")) || (TheLine.Contains("PL OmahaHiLo")))
                    {
                        CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                        CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else if ((TheLine.Contains("Omaha H/L")) || (TheLine.Contains("OmahaHiLo")))
                    {
                        CurrentHand.ThePokerGame = PokerGame.OmahaHiLo;
                        CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    else if (TheLine.Contains("NL Omaha"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.Omaha;
                        CurrentHand.ThePokerGameType = PokerGameType.NLHoldem;
                    }
                    else if (TheLine.Contains("PL Omaha"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.Omaha;
                        CurrentHand.ThePokerGameType = PokerGameType.PLHoldem;
                    }
                    else if (TheLine.Contains("Omaha"))
                    {
                        CurrentHand.ThePokerGame = PokerGame.Omaha;
                        CurrentHand.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    // we have not discovered this game type before.
                    else
                        CurrentHand.IsError = true;
                    #endregion

                    #region Determine limit amounts - Lim games are larger, otherwise NL or PL
                    if (CurrentHand.ThePokerGameType == PokerGameType.LIMHoldem)
                    {
                        string TheAmounts = string.Empty;
                        TheAmounts = TheSplits[TheSplits.Length - 2].Substring(0, TheSplits[TheSplits.Length - 2].IndexOf(" ")).Replace("$", string.Empty).Replace("€", string.Empty);
                        try
                        {
                            if ((TheAmounts.Split('/')[0]
                                .Substring(TheAmounts.Split('/')[0].Length - 3, 1) == ","))
                            {
                                TheAmounts = TheAmounts.Replace(",", ".");
                            }
                            TheAmounts = TheAmounts.Replace("\u00A0", "");
                        }
                        catch { }
                        // Fixed-limit blinds are half the stated stakes; "2/4" gives 1 and 2, and
                        // an unreadable value throws to the caller.
                        CurrentHand.SmallBlindAmount = decimal.Parse(TheAmounts.Split('/')[0]) / 2;
                        CurrentHand.BigBlindAmount = decimal.Parse(TheAmounts.Split('/')[1]) / 2;
                    }
                    else
                    {
                        string TheAmounts = string.Empty;
                        TheAmounts = TheSplits[TheSplits.Length - 2].Substring(0, TheSplits[TheSplits.Length - 2].IndexOf(" ")).Replace("$", string.Empty).Replace("€", string.Empty);
                        try
                        {
                            if ((TheAmounts.Split('/')[0]
                                .Substring(TheAmounts.Split('/')[0].Length - 3, 1) == ","))
                            {
                                TheAmounts = TheAmounts.Replace(",", ".");
                            }
                            TheAmounts = TheAmounts.Replace("\u00A0", "");
                        }
                        catch { }
                        // Two values mean small and big blind, and three mean ante, small and big
                        // blind.
                        if (TheAmounts.Split('/').Length == 2)
                        {
                            CurrentHand.SmallBlindAmount = decimal.Parse(TheAmounts.Split('/')[0]);
                            CurrentHand.BigBlindAmount = decimal.Parse(TheAmounts.Split('/')[1]);
                        }
                        else
                        {
                            CurrentHand.Ante = decimal.Parse(TheAmounts.Split('/')[0]);
                            CurrentHand.SmallBlindAmount = decimal.Parse(TheAmounts.Split('/')[1]);
                            CurrentHand.BigBlindAmount = decimal.Parse(TheAmounts.Split('/')[2]);
                        }
                    }
                    if ((CurrentHand.SmallBlindAmount < 0.0M) || (CurrentHand.BigBlindAmount < 0.0M))
                        CurrentHand.IsError = true;
                    #endregion

                    #region Get Cake Date
                    string CakeDate = "";
                    CakeDate = TheSplits[TheSplits.Length - 1];
                    // The start time comes from the last field, and a format the date parser
                    // cannot read throws out of this method.
                    CurrentHand.HandDate = GetStartDateFromCakeString(CakeDate);
                    #endregion

                    #region Determine Number of Seats
                    // Here the seat count requires the text framed by dashes, such as "- 10 Max
                    // -", so "10 Max" elsewhere in the header without them does not count. A
                    // "-max" entry in the prefix's parentheses, read below, replaces the value.
                    if ((TheLine.Contains("- 10 Max -")))
                        CurrentHand.MaxTableSeats = 10;
                    else if ((TheLine.Contains("- 9 Max -")))
                        CurrentHand.MaxTableSeats = 9;
                    else if ((TheLine.Contains("- 6 Max -")))
                        CurrentHand.MaxTableSeats = 6;
                    #endregion

                    // for the future... 3 Paid, 5 Paid, 6 Paid, 7 Paid, etc.
                    #region Fetrch the Tournament Data
                    if (TheSplits[0].Replace("Table", "").Contains(" T"))
                    {
                        // This block runs when the prefix, with every "Table" removed, contains "
                        // T". The hand starts as one table at speed 2.
                        CurrentHand.IsTourney = true;
                        CurrentHand.TourneyTables = 1;
                        CurrentHand.TourneySpeed = 2;
                        #region Get Buyin and Entry Fee
                        try
                        {
                            // for freerolls
                            try
                            {
                                if (TheSplits[0].ToLower().Contains("freeroll"))
                                {
                                    CurrentHand.TourneyBuyin = .01M;
                                    CurrentHand.TourneyEntryFee = 0;
                                    CurrentHand.TourneyType = "Freeroll";
                                }
                                else
                                {
                                    // The buy-in lies between "- " plus the currency symbol and
                                    // the next space and is capped at 500. Turbo headers then
                                    // remap buy-ins of 1, 2, 4, 9 and 18 to the fractional values
                                    // the fee and prize tables test for.
                                    CurrentHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(TheSplits[0], "- " + Currency, " ", false));
                                    if (CurrentHand.TourneyBuyin > 500)
                                        CurrentHand.TourneyBuyin = 500;

                                    if (TheLine.Contains(" Turbo "))
                                    {
                                        if (CurrentHand.TourneyBuyin == 1M)
                                            CurrentHand.TourneyBuyin = 1.15M;
                                        else if (CurrentHand.TourneyBuyin == 2)
                                            CurrentHand.TourneyBuyin = 2.3M;
                                        else if (CurrentHand.TourneyBuyin == 4)
                                            CurrentHand.TourneyBuyin = 4.6M;
                                        else if (CurrentHand.TourneyBuyin == 9)
                                            CurrentHand.TourneyBuyin = 9.2M;
                                        else if (CurrentHand.TourneyBuyin == 18)
                                            CurrentHand.TourneyBuyin = 18.4M;
                                    }
                                }
                            }
                            catch { }

                            // Cutting through "Turbo" first keeps the " T" inside " Turbo" from
                            // being read as the tournament number.
                            if (TheSplits[0].Contains("Turbo"))
                                TheSplits[0] = TheSplits[0].Substring(TheSplits[0].IndexOf("Turbo") + 5);
                            CurrentHand.TourneyNumber = CommonFunctions.GetBetween(TheSplits[0], " T", "", false);
                            CurrentHand.TourneyNumber = CurrentHand.TourneyNumber.Substring(CurrentHand.TourneyNumber.LastIndexOf("T") + 1);
                            if (CurrentHand.TableName.StartsWith("Table "))
                                CurrentHand.TableName = CurrentHand.TourneyNumber + " ))(( " + CurrentHand.TableName;

                            if ((TheLine.Contains("Double-up")) || (TheLine.Contains("DoubleUp")))
                                CurrentHand.TourneyType = "Double or Nothing";
                            else if (TheLine.Contains("Super Turbo"))
                                CurrentHand.TourneyType = "Super Turbo";
                            else if (TheLine.Contains("Turbo"))
                                CurrentHand.TourneyType = "Turbo";
                        }
                        catch { }

                        // A seven-field header whose third field has the currency and '+' supplies
                        // both buy-in and fee; a "Bounty" prefix then moves 30 percent of the
                        // buy-in into TourneyBounty.
                        if ((TheSplits.Length == 7) && (TheSplits[2].Contains(Currency)) && (TheSplits[2].Contains("+")))
                        {
                            string bntyCheck = TheSplits[2].Replace(Currency, string.Empty);
                            string[] BuyinSplits = bntyCheck.Split('+');
                            decimal Buyin = 0;
                            decimal EntryFee = 0;
                            decimal.TryParse(BuyinSplits[0].Trim().Replace(",", "."), out Buyin);
                            decimal.TryParse(BuyinSplits[1].Trim().Replace(",", "."), out EntryFee);
                            if ((Buyin > 0) && (EntryFee > 0))
                            {
                                CurrentHand.TourneyBuyin = Buyin;
                                CurrentHand.TourneyEntryFee = EntryFee;
                                if (TheSplits[0].Contains("Bounty"))
                                {
                                    TourneyBounty = CurrentHand.TourneyBuyin * .3M;
                                    CurrentHand.TourneyBuyin = CurrentHand.TourneyBuyin - TourneyBounty;
                                }
                            }
                        }
                        #endregion
                    }

                    #region Get Maximum Seats
                    try
                    {
                        // A "-max" part inside the prefix's first parentheses sets the seat count;
                        // failures keep the earlier value.
                        string[] tableInfos = CommonFunctions.GetBetween(TheSplits[0], "(", ")", false).Split(',');
                        foreach (string tableInfo in tableInfos)
                        {
                            if (tableInfo.ToLower().Contains("-max"))
                            {
                                CurrentHand.MaxTableSeats = int.Parse(tableInfo.ToLower().Replace("-max", "").Trim());
                                break;
                            }
                        }
                    }
                    catch { }
                    #endregion
                    #endregion
                }
                #endregion

                #region Cake Players at Seats
                else if (TheLine.StartsWith("Seat "))
                {
                    if (StartProcessing)
                        continue;

                    // A seat line after any blind post starts another seat listing, so parsing
                    // stops there.
                    if (BigBlindPosted || BlindPosted)
                    {
                        ShowDownProcessed = true;
                        continue;
                    }

                    try
                    {
                        if (StartProcessing)
                            break;

                        PlayerName = string.Empty;
                        SeatNumber = 0;
                        Stack = 0;
                        // Name, seat number and stack are read from the seat line as in the XML
                        // parser, and the stack goes through FixCurrency.
                        PlayerName = CommonFunctions.GetBetween(TheLine, ": ", " (");
                        SeatNumber = int.Parse(CommonFunctions.GetBetween(TheLine, "Seat ", ": ", false));
                        string TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        TempStr = TempStr.Replace(Currency, string.Empty);
                        TempStr = FixCurrency(TempStr);
                        Stack = decimal.Parse(TempStr);


                        if (TheLine.EndsWith(" DEALER"))
                            CurrentHand.ButtonSeat = SeatNumber;

                        // For Seat lines the third constructor argument carries the seat number
                        // and the fourth the stack as text, while action lines pass an amount
                        // third and cards fourth.
                        if (PlayerName.Trim() != "***")
                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                        PlayerSeat NewSeat = new PlayerSeat();
                        NewSeat.PlayerName = PlayerName;
                        NewSeat.StackSize = Stack;
                        NewSeat.SeatNumber = SeatNumber;
                        // A repeated seat or name makes Add throw; the catch skips the rest,
                        // leaving any entries already added.
                        PlayersAtSeats.Add(SeatNumber, NewSeat);
                        playerStacks.Add(PlayerName, NewSeat.StackSize);
                        playerPutInThisStreet.Add(PlayerName, 0);
                        playerPutInThisHand.Add(PlayerName, 0);
                        AIP = AIP + Stack;
                    }
                    catch { }
                }
                #endregion

                #region Cake Button Seat (got this one too...)
                else if (TheLine.StartsWith("Dealer:"))
                {
                    try
                    {
                        // A dealer line after the button is known stops the pass; otherwise it
                        // sets the button from the number after "Seat ".
                        if (CurrentHand.ButtonSeat > 0)
                        {
                            ShowDownProcessed = true;
                            continue;
                        }

                        int ButtonSeat = int.Parse(CommonFunctions.GetBetween(TheLine, "Seat ", ""));
                        if (ButtonSeat > 0)
                            CurrentHand.ButtonSeat = ButtonSeat;
                    }
                    catch { }
                }
                #endregion

                #region Cake Hero Cards
                else if (TheLine.Contains("Dealt to "))
                {
                    if (StartProcessing)
                        continue;

                    // The deal line gives the name and cards. A repeated card returns "" and drops
                    // the hand.
                    PlayerName = CommonFunctions.GetBetween(TheLine, "Dealt to ", " [").Trim();
                    string HeroCardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(",", "").Replace(" ", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, HeroCardsDealt))
                        return "";

                    // we may get this before the hand starts... add them in to test for a buyin fee
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        #region we may have the player but the name is different
                        try
                        {
                            // An unknown dealt name is matched to a masked seat name built from
                            // its first four characters plus "***". On a match, the real name goes
                            // to HeroName and the masked name is used from here on.
                            foreach (KeyValuePair<string, decimal> kvp in playerStacks)
                            {
                                string MinSearch = PlayerName.Length < 4 ? PlayerName.Substring(0, PlayerName.Length) + "***" : PlayerName.Substring(0, 4) + "***";
                                if (kvp.Key.StartsWith(MinSearch))
                                {
                                    HeroName = PlayerName;
                                    PlayerName = kvp.Key;
                                    break;
                                }


                            }
                        }
                        catch { }
                        #endregion

                        // Seating as a late joiner happens only while no hero name is set.
                        if (HeroName == "")
                        {
                            #region Add Seat Information
                            try
                            {
                                // A late joiner gets the first free seat and a guessed stack of
                                // 100 big blinds, or 1500 in a tournament, unless an all-in lets
                                // FigureOutStackSize total their chips.
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                                playerStacks.Add(PlayerName, Stack);
                            }
                            catch { }
                            #endregion
                        }
                    }

                    // A masked player's cards go to mucksFirst and wait there until the show-down
                    // marker.
                    if (PlayerName.Contains("***"))
                    {
                        #region Muck
                        mucksFirst.Add(new HandLine(PlayerName, "Mucks", 0, HeroCardsDealt));
                        #endregion
                    }
                    else
                    {
                        NumOfCardsDealt++;
                        // The first unmasked dealt player becomes the hero, with a
                        // DealingDownCards line followed by a HeroCards line.
                        if (NumOfCardsDealt == 1)
                        {
                            HeroName = PlayerName;
                            HeroCardsDealtStr = HeroCardsDealt;
                            handLines.Add(new HandLine("", "DealingDownCards",0,""));
                            handLines.Add(new HandLine(PlayerName, "HeroCards",0,HeroCardsDealt));
                        }
                        else
                        {
                            // List.Remove compares with HandLine's Equals, so the earlier
                            // HeroCards line is found only if that equality compares field values.
                            // The hero's cards are then re-added as a buffered Mucks line and the
                            // hero is cleared.
                            if (NumOfCardsDealt == 2)
                            {
                                // we have to remove the first HeroCardsDealt line, it shouldn't be in there to parse the cards normally
                                handLines.Remove(new HandLine(HeroName, "HeroCards", 0, HeroCardsDealtStr));
                                mucksFirst.Add(new HandLine(HeroName, "Mucks", 0, HeroCardsDealtStr));
                                
                                HeroName = "";
                                HeroCardsDealtStr = "";
                            }
                            
                            // Every unmasked player after the first gets a buffered Mucks line for
                            // their dealt cards.
                            mucksFirst.Add(new HandLine(PlayerName, "Mucks", 0, HeroCardsDealt));
                        }
                    }
                }
                #endregion

                #region Cake Flop
                else if (TheLine.StartsWith("*** FLOP *** "))
                {
                    if (StartProcessing)
                        continue;

                    // A second flop flags the hand, and the flag makes the method return "" after
                    // the pass.
                    if (FlopProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }
                    FlopProcessed = true;
                    // Street totals reset so calls on the flop measure only flop bets.
                    ZeroOutPlayerPutIn(playerPutInThisStreet);

                    string CardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "").Replace(",", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, CardsDealt))
                        return "";

                    // Board lines carry an empty name and the cards in the last argument.
                    handLines.Add(new HandLine("", "DealingFlop", 0, CardsDealt));
                }
                #endregion

                #region Cake Turn
                else if (TheLine.StartsWith("*** TURN *** "))
                {
                    if (StartProcessing)
                        continue;

                    // A second turn, or a turn before any flop, flags the hand.
                    if (TurnProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }

                    if (!FlopProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }

                    TurnProcessed = true;
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string CardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, CardsDealt))
                        return "";
                    handLines.Add(new HandLine("", "DealingTurn", 0, CardsDealt));
                }
                #endregion

                #region Cake River
                else if (TheLine.StartsWith("*** RIVER *** "))
                {
                    if (StartProcessing)
                        continue;

                    // A second river, or a river missing the flop or turn, flags the hand.
                    if (PreFlopProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }
                    if (!FlopProcessed || !TurnProcessed)
                    {
                        CurrentHand.IsError = true;
                        continue;
                    }
                    PreFlopProcessed = true;
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string CardsDealt = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "");
                    if (!ProcessCakeCards(out CardsUsed, CardsUsed, CardsDealt))
                        return "";
                    handLines.Add(new HandLine("", "DealingRiver", 0, CardsDealt));
                }
                #endregion

                #region Cake Folds
                else if (TheLine.EndsWith(": folds"))
                {
                    // Folds are recorded even after the show-down marker; an unknown name is
                    // seated first so the Folds line has a matching seat.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": folds")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    handLines.Add(new HandLine(PlayerName, "Folds", 0, ""));
                }
                #endregion

                #region Cake Calls
                else if (TheLine.Contains(": calls 0"))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": calls")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            // A caller seen for the first time is seated before the call amount is
                            // worked out, so the street lookup below finds the name.
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    decimal maxbet = 0;
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                    {
                        if (kvp.Value > maxbet)
                            maxbet = kvp.Value;
                    }
                    // The call amount is the highest street total minus the caller's own; with 2
                    // on top and 0.50 in, the call is 1.50.
                    decimal AmountCalled = maxbet - playerPutInThisStreet[PlayerName];

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    handLines.Add(new HandLine(PlayerName, "Calls", AmountCalled, ""));
                }
                else if (TheLine.Contains(": calls "))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": calls")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }

                    // A stated call amount is read between the euro markers or after ": calls "
                    // for dollars, and added as read.
                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": calls ", string.Empty);
                    TempStr = TempStr.Replace(Currency, string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountCalled = decimal.Parse(TempStr);

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    handLines.Add(new HandLine(PlayerName, "Calls", AmountCalled, ""));
                }
                else if (TheLine.Contains(": calls"))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": calls")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    decimal maxbet = 0;
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                    {
                        if (kvp.Value > maxbet)
                            maxbet = kvp.Value;
                    }
                    // A call with no stated amount is derived from the street totals.
                    decimal AmountCalled = maxbet - playerPutInThisStreet[PlayerName];

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    handLines.Add(new HandLine(PlayerName, "Calls", AmountCalled, ""));
                }
                else if (TheLine.Contains(": is all in "))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": is all in ")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }

                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": is all in ", string.Empty);
                    // All-in amounts have the currency symbol and ", " removed before FixCurrency.
                    TempStr = TempStr.Replace(Currency, string.Empty).Replace(", ", string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountBetOrRaised = decimal.Parse(TempStr);

                    decimal maxbet = 0;
                    foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
                    {
                        if (kvp.Value > maxbet)
                            maxbet = kvp.Value;
                    }
                    // With no bet on the street the all-in is a Bets line. It is a Calls line when
                    // the top bet covers the player's total plus this amount, and a Raises line
                    // otherwise. The amount recorded is the chips added.
                    if (maxbet == 0)
                        handLines.Add(new HandLine(PlayerName, "Bets", AmountBetOrRaised, ""));
                    else if (maxbet >= AmountBetOrRaised + playerPutInThisStreet[PlayerName])
                        handLines.Add(new HandLine(PlayerName, "Calls", AmountBetOrRaised, ""));
                    else
                        handLines.Add(new HandLine(PlayerName, "Raises", AmountBetOrRaised, ""));

                    // Totals are updated after labelling, so the comparison uses the street as it
                    // stood before the all-in.
                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountBetOrRaised;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountBetOrRaised;
                }
                #endregion

                #region Cake Checks
                else if (TheLine.EndsWith(": checks"))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": checks")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            // A player whose first line is a check is seated with a guessed stack,
                            // since no chips are needed to check.
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    // Checks carry no amount or cards.
                    handLines.Add(new HandLine(PlayerName, "Checks", 0,""));
                }
                #endregion

                #region Cake Raises
                else if (TheLine.Contains(": raises to "))
                {
                    if (StartProcessing)
                        continue;

                    // Only "raises to " followed by a space matches here; an unknown raiser is
                    // seated first.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": raises to")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": raises to ", string.Empty);
                    TempStr = TempStr.Replace(Currency, string.Empty).Replace(", ", string.Empty);
                    TempStr = FixCurrency(TempStr);
                    decimal AmountCalled = decimal.Parse(TempStr);
                    // The stated total minus the raiser's street chips gives the chips added: to 6
                    // with 2 in records Raises 4.
                    AmountCalled -= playerPutInThisStreet[PlayerName];

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountCalled;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountCalled;

                    handLines.Add(new HandLine(PlayerName, "Raises", AmountCalled, ""));
                }
                #endregion

                #region Cake Bets
                else if (TheLine.Contains(": bets"))
                {
                    if (StartProcessing)
                        continue;

                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": bets")).Trim();
                    if (!playerStacks.ContainsKey(PlayerName))
                    {
                        try
                        {
                            SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                            Stack = CurrentHand.BigBlindAmount * 100;

                            // in case they don't know - just to make sure...
                            if (CurrentHand.IsTourney)
                                Stack = 1500;

                            if (Hand.Contains(PlayerName + ": is all in"))
                                Stack = FigureOutStackSize(HandLines, PlayerName);
                            else
                                TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                            PlayerSeat NewSeat = new PlayerSeat();
                            NewSeat.PlayerName = PlayerName;
                            NewSeat.StackSize = Stack;
                            AIP = AIP + NewSeat.StackSize;
                            NewSeat.SeatNumber = SeatNumber;
                            PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                            playerStacks.Add(PlayerName, Stack);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInThisHand.Add(PlayerName, 0);
                        }
                        catch { }
                    }
                    string TempStr = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempStr = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempStr = CommonFunctions.GetBetween(TheLine, ": bets ", string.Empty, false);
                    TempStr = TempStr.Replace(Currency, string.Empty);
                    TempStr = FixCurrency(TempStr);
                    // A bet's amount goes into both totals unchanged and is recorded as Bets.
                    decimal AmountRaised = decimal.Parse(TempStr);

                    playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountRaised;
                    playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountRaised;

                    handLines.Add(new HandLine(PlayerName, "Bets", AmountRaised, ""));
                }
                #endregion

                #region Cake Return Uncalled Bets
                else if (TheLine.Contains(": returns uncalled bet "))
                {
                    if (StartProcessing)
                        continue;

                    // Returned chips are recorded and added to the returned-and-won total used by
                    // the finish calculation.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": returns uncalled bet")).Trim();
                    string TempString = string.Empty;
                    if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                    else
                        TempString = CommonFunctions.GetBetween(TheLine, ": returns uncalled bet ", string.Empty);
                    TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                    decimal AmountRecieved = decimal.Parse(TempString);

                    handLines.Add(new HandLine(PlayerName, "Returned", AmountRecieved, ""));

                    if (!playerReturnedBets.ContainsKey(PlayerName))
                        playerReturnedBets.Add(PlayerName, 0);

                    playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountRecieved;
                }
                #endregion

                #region Cake Wins - Bounties, Winnings, Wins from Side Pots, and 'Wins' with no amount (RUSH Poker Buttons)
                else if (TheLine.Contains(" wins ") && TheLine.Contains("bounty"))
                {
                    try
                    {
                        decimal TotalBountyCollected = 0;
                        // Checked before ": wins", so a line holding both " wins " and "bounty"
                        // counts as a bounty here. A readable number replaces TourneyBounty and is
                        // recorded as TourneyWinnings, not added to the returned-and-won totals.
                        PlayerName = CommonFunctions.GetBetween(TheLine, " ", " wins ");
                        if (decimal.TryParse(CommonFunctions.GetBetween(TheLine + " ", " wins ", " "), out TotalBountyCollected))
                            TourneyBounty = TotalBountyCollected;
                        handLines.Add(new HandLine(PlayerName, "TourneyWinnings", TotalBountyCollected, ""));
                    }
                    catch { }
                }
                else if (TheLine.Contains(": wins"))
                {
                    try
                    {
                        // ": wins" lines give the name before the colon. Dollar amounts are cut at
                        // the next space when one follows, and the winnings are added to the
                        // returned-and-won total.
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(": wins")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        }
                        else
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, ": wins ", string.Empty);
                            if (CommonFunctions.GetBetween(TheLine, ": wins ", " ") != string.Empty)
                                TempString = CommonFunctions.GetBetween(TheLine, ": wins ", " ");
                        }
                        TempString = FixCurrency(TempString.Replace(Currency, string.Empty));
                        decimal AmountWon = decimal.Parse(TempString);

                        handLines.Add(new HandLine(PlayerName, "Wins", AmountWon, ""));

                        if (!playerReturnedBets.ContainsKey(PlayerName))
                            playerReturnedBets.Add(PlayerName, 0);

                        playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountWon;
                    }
                    catch { }
                }
                // see example in other 4p file
                else if ((TheLine.Contains(" wins ")) && (TheLine.Contains(" pot ")))
                {
                    try
                    {
                        // Lines with " wins " and " pot " take the name before the last " wins"
                        // and the amount after " pot ".
                        PlayerName = TheLine.Substring(0, TheLine.LastIndexOf(" wins")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        }
                        else
                        {
                            TempString = CommonFunctions.GetBetween(TheLine, " pot ", string.Empty);
                            if (CommonFunctions.GetBetween(TheLine, " pot ", " ") != "")
                                TempString = CommonFunctions.GetBetween(TheLine, " pot ", " ");
                        }
                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountWon = decimal.Parse(TempString);

                        handLines.Add(new HandLine(PlayerName, "Wins", AmountWon, ""));

                        if (!playerReturnedBets.ContainsKey(PlayerName))
                            playerReturnedBets.Add(PlayerName, 0);

                        playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountWon;
                    }
                    catch { }
                }
                else if (TheLine.Contains(" wins "))
                {
                    try
                    {
                        PlayerName = TheLine.Substring(0, TheLine.LastIndexOf(" wins")).Trim();
                        string TempString = string.Empty;
                        // Euro amounts end at a space when the markers are "EUR ", otherwise at
                        // the closing marker; dollar amounts are the word after " wins ".
                        string TempChar = (CurrencyMinusOne == "EUR ") ? " " : CurrencyMinusTwo;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, TempChar);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine + " ", " wins ", " ");
                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountWon = decimal.Parse(TempString);

                        handLines.Add(new HandLine(PlayerName, "Wins", AmountWon, ""));

                        if (!playerReturnedBets.ContainsKey(PlayerName))
                            playerReturnedBets.Add(PlayerName, 0);

                        playerReturnedBets[PlayerName] = playerReturnedBets[PlayerName] + AmountWon;
                    }
                    catch { }
                }
                #endregion

                #region Cake Mucks - this needs to be moved to the showdown section
                else if (TheLine.Contains(": shows ["))
                {
                    // Shown cards are checked for repeats only when at most one unmasked deal was
                    // seen and they differ from the hero's cards.
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": shows [")).Trim();
                    string TempString = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "").Replace(",", "");

                    // sometimes we don't get the dealing line... not sure why
                    if ((NumOfCardsDealt <= 1) && (HeroCardsDealtStr != TempString))
                    {
                        if (!ProcessCakeCards(out CardsUsed, CardsUsed, TempString))
                            return "";
                    }

                    // An equal Mucks line, under HandLine's Equals, is removed and a Shows line
                    // added. A buffered Mucks line is in handLines only after the show-down
                    // marker.
                    handLines.Remove(new HandLine(PlayerName, "Mucks", 0, TempString));
                    handLines.Add(new HandLine(PlayerName, "Shows", 0, TempString));
                }
                else if (TheLine.Contains(": mucks ["))
                {
                    PlayerName = TheLine.Substring(0, TheLine.IndexOf(": mucks [")).Trim();
                    string TempString = CommonFunctions.GetBetween(TheLine, "[", "]").Replace(" ", "").Replace(",", "");

                    // sometimes we don't get the dealing line... not sure why
                    if ((NumOfCardsDealt <= 1) && (HeroCardsDealtStr != TempString))
                    {
                        if (!ProcessCakeCards(out CardsUsed, CardsUsed, TempString))
                            return "";
                    }

                    // Removing and re-adding the Mucks line moves it to the end and leaves one
                    // copy where equality matches.
                    handLines.Remove(new HandLine(PlayerName, "Mucks", 0, TempString));
                    handLines.Add(new HandLine(PlayerName, "Mucks", 0, TempString));
                }
                #endregion

                #region Cake Posted Ante
                else if (TheLine.Contains(" posts ante"))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        // Antes give the name before " posts " with colons dropped, and the amount
                        // with commas read as dots.
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(" posts ")).Replace(":", "").Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine, "ante of ", "");
                        decimal AmountPosted = decimal.Parse(TempString.Replace(Currency, string.Empty).Replace(",", ".").Replace("\u00A0", ""));
                        // the player should already be in the dictionary, but it's safer this way in case we can't figure out who it is
                        if (!playerPutInThisHand.ContainsKey(PlayerName))
                        {
                            if (Hand.Contains("Dealt to " + PlayerName))
                            {
                                // we have a problem - dunno what to do
                            }
                            else
                            {
                                // A name with no deal line takes its four-character masked form so
                                // it can match a masked seat.
                                string minSearch = PlayerName.Length < 4 ? PlayerName.Substring(0, PlayerName.Length) + "***" : PlayerName.Substring(0, 4) + "***";
                                PlayerName = minSearch;
                            }
                        }

                        // The name and its suffixed forms 1 to 10 are checked before seating
                        // anyone new.
                        if (!playerStacks.ContainsKey(PlayerName) && !playerStacks.ContainsKey(PlayerName + "1") && !playerStacks.ContainsKey(PlayerName + "2") && !playerStacks.ContainsKey(PlayerName + "3") &&
                            !playerStacks.ContainsKey(PlayerName + "4") && !playerStacks.ContainsKey(PlayerName + "5") && !playerStacks.ContainsKey(PlayerName + "6") && !playerStacks.ContainsKey(PlayerName + "7") &&
                            !playerStacks.ContainsKey(PlayerName + "8") && !playerStacks.ContainsKey(PlayerName + "9") && !playerStacks.ContainsKey(PlayerName + "10"))
                        {
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                        }

                        // Antes add to the hand total only. A suffixed match receives the ante and
                        // renames the PostedAnte line.
                        if (playerPutInThisHand.ContainsKey(PlayerName))
                        {
                            playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountPosted;
                        }
                        else
                        {
                            for (int y = 1; y < 11; y++)
                            {
                                if (playerPutInThisHand.ContainsKey(PlayerName + y.ToString()))
                                {
                                    playerPutInThisHand[PlayerName + y.ToString()] = playerPutInThisHand[PlayerName + y.ToString()] + AmountPosted;
                                    PlayerName += y.ToString();
                                    break;
                                }
                            }
                        }

                        handLines.Add(new HandLine(PlayerName, "PostedAnte", AmountPosted, ""));
                    }
                    catch { }
                }
                #endregion

                #region Cake Posts SB
                else if (TheLine.Contains(": posts small blind "))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        // Small-blind posts read the amount after "blind " for dollars, or between
                        // the markers for euro.
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(": posts ")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine, "blind ", string.Empty);
                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountPosted = decimal.Parse(TempString);

                        if (!playerStacks.ContainsKey(PlayerName))
                        {
                            #region Add Seat Information
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                            #endregion
                        }

                        // Once a small blind is booked, another is treated as a big blind: the
                        // full amount goes to the hand total and half to the street total.
                        if (BlindPosted)
                        {
                            AmountPosted = CurrentHand.BigBlindAmount;
                            playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountPosted / 2;
                        }
                        else
                        {
                            BlindPosted = true;
                            playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountPosted;
                        }

                        playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountPosted;
                        handLines.Add(new HandLine(PlayerName, "PostedSB", AmountPosted, ""));
                    }
                    catch { }
                }
                #endregion

                #region Cake Posts BB
                else if (TheLine.Contains(": posts big blind "))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        // Big-blind posts read their amount the same way and count fully toward
                        // both totals.
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(": posts ")).Trim();
                        string TempString = string.Empty;
                        if (CurrentHand.Currency == CurrencyType.Currency_Euro)
                            TempString = CommonFunctions.GetBetween(TheLine, CurrencyMinusOne, CurrencyMinusTwo);
                        else
                            TempString = CommonFunctions.GetBetween(TheLine, "blind ", "");

                        TempString = TempString.Replace(Currency, string.Empty);
                        TempString = FixCurrency(TempString);
                        decimal AmountPosted = decimal.Parse(TempString);

                        if (!playerStacks.ContainsKey(PlayerName))
                        {
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                        }

                        playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + AmountPosted;
                        playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + AmountPosted;

                        // The first big blind is recorded as PostedBB and any later one as
                        // PostedBlind.
                        if (BigBlindPosted)
                            handLines.Add(new HandLine(PlayerName, "PostedBlind", AmountPosted, ""));
                        else
                        {
                            handLines.Add(new HandLine(PlayerName, "PostedBB", AmountPosted, ""));
                            BigBlindPosted = true;
                        }
                    }
                    catch { }
                }
                #endregion

                #region Cake Posts Dead
                else if (TheLine.Contains(":posts dead blind "))
                {
                    if (StartProcessing)
                        continue;

                    try
                    {
                        PlayerName = TheLine.Substring(0, TheLine.IndexOf(":posts ")).Trim();
                        string TempString = string.Empty;
                        // The dead-blind text loses "dead blind ", "and big blind " and "$", and
                        // the rest is split on spaces into small and big parts, so "0.50 and big
                        // blind 1" gives 0.50 and 1.
                        TempString = TheLine.Substring(TheLine.IndexOf(":posts")).Replace(":posts dead blind ", "").Replace("and big blind ", "").Replace("$", "");
                        string[] blinds = TempString.Split(' ');
                        decimal SmallAmountPosted = decimal.Parse(FixCurrency(blinds[0]));
                        decimal BigAmountPosted = decimal.Parse(FixCurrency(blinds[1]));

                        if (!playerStacks.ContainsKey(PlayerName))
                        {
                            try
                            {
                                SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                Stack = CurrentHand.BigBlindAmount * 100;

                                // in case they don't know - just to make sure...
                                if (CurrentHand.IsTourney)
                                    Stack = 1500;

                                if (Hand.Contains(PlayerName + ": is all in"))
                                    Stack = FigureOutStackSize(HandLines, PlayerName);
                                else
                                    TourneyGuarenteedAmountCalculatorBasedUpon += 1;

                                handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, Stack.ToString()));

                                PlayerSeat NewSeat = new PlayerSeat();
                                NewSeat.PlayerName = PlayerName;
                                NewSeat.StackSize = Stack;
                                AIP = AIP + NewSeat.StackSize;
                                NewSeat.SeatNumber = SeatNumber;
                                PlayersAtSeats.Add(NewSeat.SeatNumber, NewSeat);
                                playerStacks.Add(PlayerName, Stack);
                                playerPutInThisStreet.Add(PlayerName, 0);
                                playerPutInThisHand.Add(PlayerName, 0);
                            }
                            catch { }
                        }

                        // The small part is capped at the table's small blind, or at half the big
                        // part when the small blind is unknown.
                        if (CurrentHand.SmallBlindAmount != 0 && SmallAmountPosted > CurrentHand.SmallBlindAmount)
                            SmallAmountPosted = CurrentHand.SmallBlindAmount;
                        else if (SmallAmountPosted > BigAmountPosted / 2)
                            SmallAmountPosted = BigAmountPosted / 2;

                        // The street total takes only the big part; the hand total takes both,
                        // recorded as PostedBlind and PostedDead.
                        playerPutInThisStreet[PlayerName] = playerPutInThisStreet[PlayerName] + BigAmountPosted;
                        playerPutInThisHand[PlayerName] = playerPutInThisHand[PlayerName] + BigAmountPosted + SmallAmountPosted;

                        handLines.Add(new HandLine(PlayerName, "PostedBlind", BigAmountPosted, ""));
                        handLines.Add(new HandLine(PlayerName, "PostedDead", SmallAmountPosted, ""));
                    }
                    catch { }
                }
                #endregion

                #region Cake Finished
                else if (TheLine.Contains(" finished"))
                {
                    if (TheLine.Contains(" out of "))
                    {
                        try
                        {
                            // The size and the hero's place are read from the " out of " text; a
                            // size of "1" is ignored.
                            String Size = CommonFunctions.GetBetween(TheLine, " out of ", " players", false).Trim();
                            if (Size != "1")
                                CurrentHand.TourneySize = int.Parse(Size);
                            string FinishedPlace = CommonFunctions.GetBetween(TheLine, " finished ", " out of ", false).Trim();
                            HandFinishedForHero = int.Parse(FinishedPlace);
                        }
                        catch { }
                    }
                    // Any " finished" line ends the pass.
                    break;
                }
                #endregion

                #region Cake Total pot - we don't need this info
                else if (TheLine.StartsWith("Total pot"))
                    continue;
                #endregion

                #region Cake Show Down
                else if (TheLine.Contains("***SHOW DOWN***"))
                {
                    StartProcessing = true;
                    // The buffered mucks join the main list at the show-down marker, after the
                    // betting lines.
                    handLines.AddRange(mucksFirst);
                }
                #endregion

                #region Cake Rebuys
                else if ((TheLine.Contains(" rebuys ")) || (TheLine.Contains(" adds on ")))
                {
                    // The rebuy name is the text before the first space, and each line adds one to
                    // that name's count.
                    string TempPName = TheLine.Substring(0, TheLine.IndexOf(" "));
                    if (!Rebuys.ContainsKey(TempPName))
                        Rebuys.Add(TempPName, 0);
                    Rebuys[TempPName] = Rebuys[TempPName] + 1;
                }
                #endregion

                else
                {
                }
            }

            #region 2009/04/01 - Fix up Tournament Data now that we have everything we need.  This will not work if there is only
            #region Fix Tournament Data
            // 2009/04/01 - Fix up Tournament Data now that we have everything we need.  This will not work if there is only
            // one person because cake wont' show that line.
            if (CurrentHand.IsTourney)
            {
                // we may be able to compute the tourney size better with multiple tables
                if ((CurrentHand.TourneySize == 0) && (Convert.ToInt16(AIP / 1500) > CurrentHand.TourneySize))
                {
                    // Without a finish-line size, the size is the summed stacks over 1500, rounded
                    // to the nearest whole number with ties to even, then pulled to 10 when the
                    // excess over 10 is within the guessed-stack count.
                    CurrentHand.TourneySize = Convert.ToInt16(AIP / 1500);
                    if ((CurrentHand.TourneySize > 10) && (CurrentHand.TourneySize <= 10 + TourneyGuarenteedAmountCalculatorBasedUpon))
                        CurrentHand.TourneySize = 10;

                    // An estimated size over 20 means three tables and 11 to 20 means two.
                    if (CurrentHand.TourneySize > 20)
                        CurrentHand.TourneyTables = 3;
                    else if (CurrentHand.TourneySize > 10)
                        CurrentHand.TourneyTables = 2;
                }

                // let's see if we can't use the buyin amount to get a better idea on the entry fee... we should only
                // have to change the Buy-in amounts and types for the tournies we can calculate exact buyin -> entry 
                // amounts for
                decimal origEntryFee = CurrentHand.TourneyEntryFee;
                // The fee is chosen by size and buy-in, and a positive fee from the header is
                // restored afterwards.
                if (CurrentHand.TourneyBuyin == .01M)
                {
                    CurrentHand.TourneyEntryFee = 0M;
                }
                else if (CurrentHand.TourneySize == 2) // heads up
                {
                    // Heads-up fees step down in percentage as the buy-in rises: 10 percent below
                    // 10, then 5 percent below 200.
                    if (CurrentHand.TourneyBuyin < 10)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                    else if (CurrentHand.TourneyBuyin < 200)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.05M;
                    else if (CurrentHand.TourneyBuyin < 1000)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.04M;
                    else if (CurrentHand.TourneyBuyin < 2000)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.03M;
                    else if (CurrentHand.TourneyBuyin < 5000)
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.025M;
                    else
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.02M;
                }
                else if ((CurrentHand.TourneySize == 10) || (CurrentHand.TourneySize == 9))
                {
                    // Double-or-nothing fees use buy-in tiers; for several tiers, hands after a
                    // fixed cutoff date get the lower fee.
                    if (CurrentHand.TourneyType == "Double or Nothing")
                    {
                        if (CurrentHand.TourneyBuyin < 5)
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                        else if (CurrentHand.TourneyBuyin < 50)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.07M;
                            else
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.08M;
                        else if (CurrentHand.TourneyBuyin < 75)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.06M;
                            else
                                CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.07M;
                        else if (CurrentHand.TourneyBuyin == 75)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = 4;
                            else
                                CurrentHand.TourneyEntryFee = 5;
                        else if (CurrentHand.TourneyBuyin == 100)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = 5;
                            else
                                CurrentHand.TourneyEntryFee = 6;
                        else if (CurrentHand.TourneyBuyin == 150)
                            if (CurrentHand.HandDate > new System.DateTime(2009, 07, 06))
                                CurrentHand.TourneyEntryFee = 7.5M;
                            else
                                CurrentHand.TourneyEntryFee = 8;
                        else if (CurrentHand.TourneyBuyin < 500)
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.05M;
                        else
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.04M;
                    }
                    else
                    {
                        // Exact buy-in matches give the fee. The turbo values also set speed 1 and
                        // type "4 Paid", and other buy-ins pay 10 percent.
                        if (CurrentHand.TourneyBuyin == 1)
                            CurrentHand.TourneyEntryFee = 0.20M;
                        else if (CurrentHand.TourneyBuyin == 5)
                            CurrentHand.TourneyEntryFee = 0.50M;
                        else if (CurrentHand.TourneyBuyin == 10)
                            CurrentHand.TourneyEntryFee = 1;
                        else if (CurrentHand.TourneyBuyin == 20)
                            CurrentHand.TourneyEntryFee = 2;
                        else if (CurrentHand.TourneyBuyin == 30)
                            CurrentHand.TourneyEntryFee = 3;
                        else if (CurrentHand.TourneyBuyin == 50)
                            CurrentHand.TourneyEntryFee = 5;
                        else if (CurrentHand.TourneyBuyin == 100)
                            CurrentHand.TourneyEntryFee = 9;
                        else if (CurrentHand.TourneyBuyin == 200)
                            CurrentHand.TourneyEntryFee = 15;
                        else if (CurrentHand.TourneyBuyin == 1.15M)
                        {
                            CurrentHand.TourneyEntryFee = 0.10M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 2.3M)
                        {
                            CurrentHand.TourneyEntryFee = 0.20M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 4.6M)
                        {
                            CurrentHand.TourneyEntryFee = 0.40M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 9.2M)
                        {
                            CurrentHand.TourneyEntryFee = 0.80M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 18.4M)
                        {
                            CurrentHand.TourneyEntryFee = 1.6M;
                            CurrentHand.TourneySpeed = 1;
                            CurrentHand.TourneyType = "4 Paid";
                        }
                        else if (CurrentHand.TourneyBuyin == 25)
                        {
                            CurrentHand.TourneyEntryFee = 2;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 46)
                        {
                            CurrentHand.TourneyEntryFee = 4;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 74)
                        {
                            CurrentHand.TourneyEntryFee = 6;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 92)
                        {
                            CurrentHand.TourneyEntryFee = 8;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else if (CurrentHand.TourneyBuyin == 186)
                        {
                            CurrentHand.TourneyEntryFee = 14;
                            CurrentHand.TourneySpeed = 1;
                        }
                        else
                            CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                    }
                }
                else if (CurrentHand.TourneySize == 6)
                {
                    // Six-player buy-ins map to fixed fees, some also setting speed 1 or 3;
                    // unmatched buy-ins pay 10 percent.
                    if (CurrentHand.TourneyBuyin == 23)
                        CurrentHand.TourneyEntryFee = 2;
                    else if (CurrentHand.TourneyBuyin == 45)
                        CurrentHand.TourneyEntryFee = 5;
                    else if (CurrentHand.TourneyBuyin == 70)
                        CurrentHand.TourneyEntryFee = 6;
                    else if (CurrentHand.TourneyBuyin == 118)
                        CurrentHand.TourneyEntryFee = 10;
                    else if (CurrentHand.TourneyBuyin == 185)
                        CurrentHand.TourneyEntryFee = 15;
                    else if (CurrentHand.TourneyBuyin == 250)
                        CurrentHand.TourneyEntryFee = 18;
                    else if (CurrentHand.TourneyBuyin == 400)
                        CurrentHand.TourneyEntryFee = 26;
                    else if (CurrentHand.TourneyBuyin == 6)
                    {
                        CurrentHand.TourneyEntryFee = 0.6M;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 12)
                    {
                        CurrentHand.TourneyEntryFee = 1;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 24)
                    {
                        CurrentHand.TourneyEntryFee = 2;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 72)
                    {
                        CurrentHand.TourneyEntryFee = 6;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 120)
                    {
                        CurrentHand.TourneyEntryFee = 10;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 180)
                    {
                        CurrentHand.TourneyEntryFee = 14;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 240)
                    {
                        CurrentHand.TourneyEntryFee = 17;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 360)
                    {
                        CurrentHand.TourneyEntryFee = 22;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 480)
                    {
                        CurrentHand.TourneyEntryFee = 28;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 600)
                    {
                        CurrentHand.TourneyEntryFee = 30;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 1200)
                    {
                        CurrentHand.TourneyEntryFee = 50;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 1800)
                    {
                        CurrentHand.TourneyEntryFee = 75;
                        CurrentHand.TourneySpeed = 1;
                    }
                    else if (CurrentHand.TourneyBuyin == 3)
                    {
                        CurrentHand.TourneyEntryFee = .3M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 8)
                    {
                        CurrentHand.TourneyEntryFee = .75M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 16)
                    {
                        CurrentHand.TourneyEntryFee = 1.35M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 32)
                    {
                        CurrentHand.TourneyEntryFee = 2.5M;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 65)
                    {
                        CurrentHand.TourneyEntryFee = 5;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 93)
                    {
                        CurrentHand.TourneyEntryFee = 7;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 125)
                    {
                        CurrentHand.TourneyEntryFee = 9;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 187)
                    {
                        CurrentHand.TourneyEntryFee = 13;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 260)
                    {
                        CurrentHand.TourneyEntryFee = 18;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else if (CurrentHand.TourneyBuyin == 420)
                    {
                        CurrentHand.TourneyEntryFee = 25;
                        CurrentHand.TourneySpeed = 3;
                    }
                    else
                        CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                }
                else
                {
                    // Any other size pays 10 percent of the buy-in.
                    CurrentHand.TourneyEntryFee = CurrentHand.TourneyBuyin * 0.1M;
                }
                // Turbo types override speed after the fee tables have run.
                switch (CurrentHand.TourneyType)
                {
                    case "Turbo":
                        CurrentHand.TourneySpeed = 1;
                        break;
                    case "Super Turbo":
                        CurrentHand.TourneySpeed = 3;
                        break;
                }
                // A fee from the header replaces the table fee whenever both it and the buy-in are
                // positive.
                if ((CurrentHand.TourneyBuyin > 0) && (origEntryFee > 0)) // we had an entry fee... use it!
                {
                    CurrentHand.TourneyEntryFee = origEntryFee;
                }

                // Places come from the stack, put-in and returned-and-won totals; an empty map
                // means no finish lines.
                Dictionary<string, int> LastHeroFinishes = CommonFunctions.GetCalculatedFinishes(playerStacks, playerPutInThisHand, playerReturnedBets);

                if (LastHeroFinishes.Count > 0)
                {
                    // For double-or-nothing, a place of floor(size/2)+1 makes every stack holder
                    // missing from the map a winner with twice the buy-in.
                    if ((CurrentHand.TourneyType == "Double or Nothing") && (LastHeroFinishes.ContainsValue((int)Math.Floor((double)CurrentHand.TourneySize / 2) + 1)))
                    {
                        foreach (KeyValuePair<string, decimal> kvp in playerStacks)
                        {
                            if (!LastHeroFinishes.ContainsKey(kvp.Key))
                            {
                                handLines.Add(new HandLine(kvp.Key, "TourneyFinished", 1, ""));
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 2, ""));
                            }
                        }
                    }

                    foreach (KeyValuePair<string, int> kvp in LastHeroFinishes)
                    {
                        // The hero's parsed place is used when it was read and at most one deal
                        // line was seen; otherwise the computed place is used.
                        if ((kvp.Key == HeroName) && (HandFinishedForHero > 0) && (NumOfCardsDealt <= 1))
                        {
                            handLines.Add(new HandLine(kvp.Key, "TourneyFinished", (decimal)HandFinishedForHero, ""));
                        }
                        else
                        {
                            handLines.Add(new HandLine(kvp.Key, "TourneyFinished", (decimal)kvp.Value, ""));
                        }

                        // One-table "4 Paid" prizes come from fixed arrays per buy-in and are
                        // indexed by place minus one.
                        if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 5) && (CurrentHand.TourneyType == "4 Paid"))
                        {
                            decimal[] TourneyWinnings = new decimal[4];
                            if (CurrentHand.TourneyBuyin == 2.3M)
                                TourneyWinnings = new decimal[4] { 10.38M, 5.75M, 4, 2.87M };
                            else if (CurrentHand.TourneyBuyin == 4.6M)
                                TourneyWinnings = new decimal[4] { 20.75M, 11.5M, 8, 5.75M };
                            else if (CurrentHand.TourneyBuyin == 9.2M)
                                TourneyWinnings = new decimal[4] { 41.50M, 23, 16, 11.50M };
                            else if (CurrentHand.TourneyBuyin == 18.4M)
                                TourneyWinnings = new decimal[4] { 83, 46, 32, 23 };

                            if ((kvp.Value >= 1) && (kvp.Value <= 4))
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TourneyWinnings[kvp.Value - 1], ""));
                            else
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                        }
                        else if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 4) && (CurrentHand.TourneySize == 9))
                        {
                            // Nine players pay 4.5, 2.7 and 1.8 times the buy-in to the top three.
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 4.5M, ""));
                            else if (kvp.Value == 2)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 2.7M, ""));
                            else if (kvp.Value == 3)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 1.8M, ""));
                            else
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                        }
                        else if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 4) && (CurrentHand.TourneySize == 10))
                        {
                            // Ten players pay 5, 3 and 2 times the buy-in to the top three.
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 5, ""));
                            else if (kvp.Value == 2)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 3, ""));
                            else if (kvp.Value == 3)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 2, ""));
                            else
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                        }
                        else if ((CurrentHand.TourneyTables == 1) && (kvp.Value < 3) && (CurrentHand.TourneySize == 6))
                        {
                            // Six players pay 3.9 and 2.1 times the buy-in to the top two.
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 3.9M, ""));
                            else if (kvp.Value == 2)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 2.1M, ""));
                            else
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (CurrentHand.TourneySize == 2) // heads up
                        {
                            // Heads-up pays twice the buy-in to the winner only. Lower places
                            // elsewhere get a zero prize line, and first place also gets any
                            // bounty.
                            if (kvp.Value == 1)
                                handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", CurrentHand.TourneyBuyin * 2, ""));
                        }
                        else
                            handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", 0, ""));

                        // put bounties in
                        if ((kvp.Value == 1) && (TourneyBounty > 0))
                            handLines.Add(new HandLine(kvp.Key, "TourneyWinnings", TourneyBounty, ""));

                    }
                }
                // Each rebuy count times the buy-in is recorded as TourneyRebuys.
                foreach (KeyValuePair<string, int> kvp in Rebuys)
                {
                    string player = kvp.Key;
                    decimal finishPlace = CurrentHand.TourneyBuyin * Convert.ToDecimal(kvp.Value);
                    handLines.Add(new HandLine(player, "TourneyRebuys", finishPlace, string.Empty));
                }
            }
            #endregion

            // A seat name starting with the hero's masked form is renamed to the hero; other
            // masked names become "Player" plus the seat number.
            foreach (KeyValuePair<int, PlayerSeat> kvp in PlayersAtSeats)
            {
                string MinSearch = HeroName.Length < 4 ? HeroName.Substring(0, HeroName.Length) + "***" : HeroName.Substring(0, 4) + "***";
                string rename = "";
                if (HeroName != "" && kvp.Value.PlayerName.StartsWith(MinSearch)) rename = HeroName;
                else if (kvp.Value.PlayerName.Contains("***")) rename = "Player" + kvp.Key.ToString();
                if (rename != "")
                {
                    int handLineCounter = 0;
                    // Every line whose name equals the seat name exactly is rebuilt with the new
                    // name, keeping its action, amount and cards.
                    for (; handLineCounter < handLines.Count; handLineCounter++)
                    {
                        if (handLines[handLineCounter].PlayerName == kvp.Value.PlayerName)
                        {
                            handLines[handLineCounter] = new HandLine(rename, handLines[handLineCounter].Action, handLines[handLineCounter].Amount, handLines[handLineCounter].Cards);
                        }
                    }
                }
            }

            // The error flag, checked only now, turns all the work into an empty result.
            if (CurrentHand.IsError)
            {
                return "";
            }
            #endregion

            #region 2009/04/01 - Write it out.
            try
            {
                // Without a seat count, it follows the player count: 2, 6 or 10.
                if (CurrentHand.MaxTableSeats == 0)
                {
                    if (playerPutInThisHand.Count <= 2)
                        CurrentHand.MaxTableSeats = 2;
                    else if (playerPutInThisHand.Count <= 6)
                        CurrentHand.MaxTableSeats = 6;
                    else
                        CurrentHand.MaxTableSeats = 10;
                }

                // The table name is normalised by FixTableName, and then ToHandDetailsSection
                // fills the out section from CurrentHand; any exception here returns "".
                CurrentHand.TableName = CommonFunctions.FixTableName(CurrentHand.TableName);

                // now write out the old handdetailssection
                IxreTro.Hand.ToHandDetailsSection(CurrentHand, ref handDetailSection, 0);

                // Success is marked by this fixed string, with the lines and section already
                // delivered through the out parameters.
                return "Parser_Version_2";
            }
            catch { return ""; }
            #endregion
        }
        #endregion
    }
}

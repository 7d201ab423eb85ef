/*
 * Turns one poker hand-history text block into either an XML HandDetails document (ProcessHand) or
 * a list of HandLine objects plus a HandDetailSection (ProcessHandVersion2). Both entry points run
 * the same pipeline. They normalize line breaks, rejoin wrapped header and board lines, and split
 * the text into non-empty lines. They then walk those lines in order, tracking seats, per-street
 * and per-hand contributions, winnings and live chips in local dictionaries. Lines inside
 * tournament summary markers fill tournament metadata, and lines inside result markers are
 * buffered for ProcessSummary or ProcessSummaryVersion2 after the walk. An empty string signals a
 * failed parse, and "INVALID_GAME" signals an unsupported game or a table that is not real money.
 */
using System;
 using System.Collections.Generic;
 using System.Linq;
 using System.Text;
using System.Globalization;
using System.Xml;
using System.Threading;
 

 namespace IxreTro 
{  
    /// <summary>
    /// All members are static and keep no state between calls. Each parse builds its own
    /// dictionaries and builders. The only effect outside a call is that both entry points
    /// overwrite the calling thread's culture.
    /// </summary>
    public class AbsoluteImporter
    {
        /// <summary>
        /// Copied into HandDetails.SiteName at the start of both parsers, so it ends up in the
        /// SiteName attribute of the XML output.
        /// </summary>
        public static string SiteName { get { return "Absolute"; } }
        public static int SiteID { get { return 5; } }
        public static string SiteShortName { get { return "ABS"; } }
        /// <summary>
        /// The same header marker that GetGameNumber and the header branches of both parsers search
        /// for.
        /// </summary>
        public static string HandSplitText { get { return "Stage #"; } }

        /// <summary>
        /// Returns "\n" whatever text it gets. Both parsers replace "\r\n" with "\n" before calling
        /// it, so this single separator splits every line. Any stray "\r" left inside a line is
        /// later removed by Trim.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Wraps SecurityElement.Escape, which turns &amp;, &lt;, &gt;, double quote and apostrophe
        /// into entities. A null value becomes an empty string first, so every name or card string
        /// spliced into a DetailLine attribute through this helper arrives escaped.
        /// </summary>
        private static string EscapeXmlAttribute(string value)
        {
            return System.Security.SecurityElement.Escape(value ?? "");
        }

        /// <summary>
        /// Extracts the hand identifier from a header line, starting from the text after "Stage #".
        /// Tournament headers keep that text up to the first space. Other headers keep it up to the
        /// first ':' and then drop one leading letter. A missing ':' or space makes Substring
        /// throw, and the caller's header try turns that into IsError.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            //returns gamenumber including the "O" and ":"
            string sGameNumber = CommonFunctions.GetBetween(Hand, "Stage #", "", false);

            if (sGameNumber.Contains(" Tourney ID "))
                sGameNumber = sGameNumber.Substring(0, sGameNumber.IndexOf(" "));
            else
            {
                // Example: text after the marker "X123: ..." is cut to "X123" here and becomes
                // "123" on the next line.
                sGameNumber = sGameNumber.Substring(0, sGameNumber.IndexOf(":"));
                // If nothing precedes the ':', the string is empty and indexing [0] throws. The
                // caller's header try catches it and flags the hand.
                if (Char.IsLetter(sGameNumber[0])) sGameNumber = sGameNumber.Substring(1);
            }
            return sGameNumber;
        }


        /// <summary>
        /// Parses one hand into an XML string. The HandDetails root carries header and tournament
        /// data as attributes, and a DetailLines child holds one DetailLine element per recorded
        /// action, in text order. The exception is late-joiner Seat lines, which are inserted at
        /// the front. Returns "" when there are too few lines, when too little follows a tournament
        /// summary, when the header failed to parse, or when XML writing fails. Returns
        /// "INVALID_GAME" for games that are neither Hold'em nor Omaha, for unknown betting
        /// structures, and for tables that are not real money.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            // Forces en-US so decimal.Parse accepts '.' as the decimal separator and amounts are
            // written with '.' in the output. The culture is never restored, so it stays set on
            // the calling thread after this method returns.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Collects ready-made DetailLine fragments that are later written raw into the
            // document. Every fragment must therefore be complete, well-formed XML with its
            // attribute values already escaped.
            StringBuilder DetailLines = new StringBuilder();
            HandDetails pokerHand = new HandDetails(); pokerHand.SiteName = SiteName;
            // Set by the "*** SUMMARY ***" line. After that, the jackpot-rake line is recognized,
            // and any line that matches no earlier branch is skipped.
            bool haveSeenSummaryDetails = false;
            // Set by the first live blind post. It stops Seat-line parsing, so seat lines repeated
            // later in the text are not read as new players. It also makes later live posts
            // PostedBlind instead of PostedBB.
            bool haveSeenBigBlind = false;
            // Keyed by seat number. Used for the button correction, the late-joiner seat search
            // and the proposition-pot dead posts.
            Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
            // Chips each player has put in on the current street. Reset on each flop, turn and
            // river, and read only when classifying bare all-in lines.
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            // Chips each player has put in over the whole hand, including antes and dead money. It
            // also serves as the set of known names when resolving mucked-card lines and detecting
            // late joiners.
            Dictionary<string, decimal> playerPutInTotal = new Dictionary<string, decimal>();
            // Starting stacks from Seat lines. Used to recognize an all-in small blind and passed
            // to GetCalculatedFinishes.
            Dictionary<string, decimal> playerStacks = new Dictionary<string, decimal>();
            // Pot collections and returned bets per player. An entry is created on the first
            // amount for that player.
            Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
            // Sum of every parsed starting stack plus the assumed stacks of late joiners. Used
            // after the walk to estimate the tournament field size.
            decimal liveMoney = new decimal(0);
            // Read from the summary's "Jackpot Rake (...)" text. Stays 0 when that text is absent,
            // and is always written as the JackpotRake attribute.
            decimal jackpotRake = new decimal(0);

            // Normalizes Windows line endings so every later search, Remove and Split can rely on
            // '\n' alone.
            Hand = Hand.Replace("\r\n", "\n");

            // Header repair. The header branch reads the table line as the line directly after the
            // header, so a header that wrapped onto a second line must be rejoined first.
            if (Hand.Contains("Table: "))
            {
                // The search starts after any tournament summary block. Adding 21 steps past the
                // 19-character marker and two following characters. Without a summary the search
                // starts at 0, which is the header itself.
                int idx1 = Hand.IndexOf("TOURNEY_SUMMARY_END");
                if (!(idx1 > 0)) idx1 = 0; else idx1 += 21;

                // First "Table: " after the start, used as the boundary for the break check below.
                int idx2 = Hand.IndexOf("Table: ", idx1);
                int idx3 = Hand.IndexOf("\n", idx1);
                // The first line break after the start is removed only when it comes before
                // "Table: " and is not the break directly in front of it. Example: "Stage
                // #...\n(more)\nTable: ..." becomes "Stage #...(more)\nTable: ...". Only one break
                // is ever removed.
                if (idx3 > 0 && idx2 > 0 && idx3 < idx2 - 1)
                    Hand = Hand.Remove(idx3, 1);
            }

            // Card lists that wrapped onto their own line after the "Board" text are glued back
            // onto the line before them.
            if (Hand.Contains("Board"))
            {
                int idxBoardStart = Hand.IndexOf("Board");
                string txtAfterBoard = Hand.Substring(idxBoardStart);
                string[] boardLines = txtAfterBoard.Split(new char[] { '\n' });

                for (int i = 0; i < boardLines.Length; i++)
                {
                    // Board, seat, proposition-bet, separator and empty lines are left alone. Only
                    // other lines containing a bracket count as wrapped continuations.
                    if (!boardLines[i].Contains("Board") && !boardLines[i].Contains("Seat ") && !boardLines[i].Contains("Proposition Bet") &&
                        !boardLines[i].Contains("###########") && boardLines[i].Length != 0)
                    {
                        if (boardLines[i].Contains("[") || boardLines[i].Contains("]"))
                        {
                            // Removes the character just before where that text first occurs in
                            // the whole hand. That character is the line break when the occurrence
                            // starts a line, which joins the fragment to the previous line.
                            Hand = Hand.Remove(Hand.IndexOf(boardLines[i]) - 1, 1);
                        }
                    }
                }
            }


            String theLineBreak = GetLineBreak(Hand);
            // Splitting drops empty entries, so blank lines vanish and Lines[i + 1] below always
            // means the next non-blank line.
            string[] Lines = Hand.Split(new string[] { theLineBreak }, StringSplitOptions.RemoveEmptyEntries);

            // Texts of five lines or fewer are rejected with "" before any parsing.
            if (!(Lines.Length > 5))
            {
                return "";
            }
            // These two flags track which marker block the current line belongs to. The marker
            // lines themselves are consumed by the continue statements below.
            bool isTournamentSummary = false;
            bool isTournamentResults = false;
            List<string> TourneyLines = new List<string>();
            // Main walk. Each line reaches exactly one branch, decided by the order of the tests.
            // Moving a branch changes which pattern wins for lines that match several; for
            // example, the proposition-bet post must stay ahead of the generic " - Posts" branch.
            for (int i = 0; i < Lines.Length; i++)
            {
                // Trim also strips indentation and any leftover '\r', which the EndsWith and
                // equality tests depend on.
                string LineText = Lines[i].Trim();

                if (LineText.Contains("TOURNEY_SUMMARY_START"))
                {
                    isTournamentSummary = true;
                    continue;
                }

                if (LineText.Contains("TOURNEY_SUMMARY_END"))
                {
                    isTournamentSummary = false;
                    // At least six lines must follow the summary end marker (Lines.Length > i +
                    // 6). Otherwise there is not enough hand after the summary, and the whole call
                    // returns "".
                    if (!(Lines.Length > i + 6))
                        return "";
                    continue;
                }

                if (LineText.Contains("TOURNEY_RESULTS_START"))
                {
                    isTournamentResults = true;
                    continue;
                }

                if (LineText.Contains("TOURNEY_RESULTS_END"))
                {
                    isTournamentResults = false;
                    continue;
                }

                // Result lines are only buffered here and are parsed by ProcessSummary after all
                // hand lines, so their DetailLines come last.
                if (isTournamentResults)
                {
                    TourneyLines.Add(LineText);
                }
                else if (!isTournamentSummary)
                {
                    // The button seat is read from "Seat #N is the dealer" or the dead-dealer
                    // form. This sits outside any try, so a non-numeric N lets int.Parse throw out
                    // of ProcessHand.
                    if (LineText.EndsWith(" is the dealer"))
                    {
                        pokerHand.ButtonSeat = int.Parse(CommonFunctions.GetBetween(LineText, "Seat #", " is the dealer", true));
                    }
                    else if (LineText.EndsWith(" is the dead dealer"))
                    {
                        pokerHand.ButtonSeat = int.Parse(CommonFunctions.GetBetween(LineText, "Seat #", " is the dead dealer", true));
                    }
                    else if (LineText.Contains("Stage #"))
                    {
                        // Everything taken from the header and the table line is parsed inside
                        // this try. Any exception sets IsError, which later makes the method
                        // return "". The "INVALID_GAME" returns inside the try leave immediately
                        // instead.
                        try
                        {
                            string NextLine = "";
                            // After the header repair, the table line is the next line. On the
                            // last line NextLine stays empty, so IsRealMoney below is false and
                            // the result is "INVALID_GAME".
                            if (i + 1 < Lines.Length) NextLine = Lines[i + 1];

                            // The seat count starts at 2 for "1 on 1)" headers and at 6 otherwise.
                            // A later Seat line numbered above 6 widens a 6-seat table.
                            if (LineText.Contains("1 on 1)")) pokerHand.MaxTableSeats = 2;
                            else pokerHand.MaxTableSeats = 6;

                            // Lowercased copy used only for game and limit detection. The two
                            // replaces collapse runs of up to four spaces. For ": horse " headers
                            // the game name is on the next line, so that line is appended.
                            string TempText = LineText.Replace("  ", " ").Replace("  ", " ").ToLower();
                            if (TempText.Contains(": horse ")) TempText += NextLine.Replace("  ", " ").Replace("  ", " ").ToLower();

                            // Test order matters: "omaha hi/lo" must be tried before the plain
                            // "omaha" it also contains.
                            if (TempText.Contains("holdem")) pokerHand.ThePokerGame = PokerGame.TexasHoldem;
                            else if (TempText.Contains("omaha hi/lo")) pokerHand.ThePokerGame = PokerGame.OmahaHiLo;
                            else if (TempText.Contains("omaha")) pokerHand.ThePokerGame = PokerGame.Omaha;
                            else return "INVALID_GAME";

                            // "no limit" and "pot limit" both contain "limit", so they are tested
                            // first. A header saying "normal" is treated as fixed limit.
                            if (TempText.Contains("no limit")) pokerHand.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (TempText.Contains("pot limit")) pokerHand.ThePokerGameType = PokerGameType.PLHoldem;
                            else if (TempText.Contains("limit") || TempText.Contains("normal")) pokerHand.ThePokerGameType = PokerGameType.LIMHoldem;
                            else return "INVALID_GAME";

                            // Headers with "($x Ante)  -" (two spaces before the dash) carry the
                            // ante in parentheses. The ante is parsed, then the whole "($x Ante) "
                            // clause is cut out so later searches for "$" and "-" find the blinds
                            // instead of the ante.
                            if (LineText.Contains("($") && LineText.Contains(" Ante)  -"))
                            {
                                // Max %7 Progressive KO ($1 Ante) - Blinds $2/$4
                                pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(LineText, "($", " Ante)", true));
                                int idxstart = LineText.LastIndexOf("($");
                                // 7 is the length of " Ante) ", so idxend lands just past that
                                // clause's trailing space.
                                int idxend = LineText.LastIndexOf(" Ante) ");
                                idxend += 7;
                                // Example: "KO ($1 Ante)  - Blinds" becomes "KO  - Blinds", and
                                // Ante is 1.
                                LineText = LineText.Substring(0, idxstart) + LineText.Substring(idxend);
                            }

                            // Headers containing "(7-2)" take the big blind from the text between
                            // the first "$" and " - ". If that text mentions an ante, the ante is
                            // read and the text is cut before the comma or the opening
                            // parenthesis. Otherwise it is cut at the first space.
                            if (LineText.Contains("(7-2)"))
                            {
                                string theInfo = "";
                                theInfo = CommonFunctions.GetBetween(LineText, "$", " - ", false);
                                if (theInfo.ToLower().Contains(" ante"))   // Max $2 Progressive KO ($150,000 Added), + $0.40 Jackpot ($1) 
                                {
                                    if (theInfo.Contains(", $"))
                                    {
                                        // did have the comma in there: ($150,000 Added), + $0.40 Jackpot 
                                        pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(theInfo.ToLower(), ", $", " ante", false));
                                        theInfo = theInfo.Substring(0, theInfo.IndexOf(","));
                                    }
                                    else
                                    {
                                        // does not have the comma: ($2 Ante) - Blinds $1/$2 Omaha Hi/Lo, @ $1/$2 
                                        pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(theInfo.ToLower(), "($", " ante", false));
                                        theInfo = theInfo.Substring(0, theInfo.IndexOf("("));
                                    }
                                }
                                else
                                {
                                    if (theInfo.Contains(" "))  // not sure what else this would be, so need to get rid (usually it's a space) but in one
                                    {
                                        theInfo = theInfo.Substring(0, theInfo.IndexOf(" "));
                                    }
                                }

                                // Any remaining "(" tail is dropped so only the number is parsed.
                                if (theInfo.Contains("(")) theInfo = theInfo.Substring(0, theInfo.IndexOf("("));
                                pokerHand.BigBlindAmount = decimal.Parse(theInfo);
                                pokerHand.SmallBlindAmount = pokerHand.BigBlindAmount / Convert.ToDecimal(2.0f);
                                // The small blind is half the big blind, except that 0.125 is
                                // replaced by 0.1. A big blind of 0.25 gives 0.125, which becomes
                                // 0.1, while a big blind of 1 gives 0.5.
                                if (pokerHand.SmallBlindAmount == .125M) pokerHand.SmallBlindAmount = 0.1M;
                            }
                            else if (pokerHand.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                // normal $1/$3 [Progressive KO Hold'em Max $2.00] - 22-30023790:25
                                // normal $15/$30 - 22-10429042:32
                                TempText = CommonFunctions.GetBetween(LineText.ToLower(), "normal", "-", true).Replace("$", "");
                                // Fixed-limit headers give a "small/big" pair after "normal" with
                                // dollar signs removed. A "[...]" annotation is cut one character
                                // before the bracket so the separating space goes too.
                                if (TempText.Contains("[")) TempText = TempText.Substring(0, TempText.IndexOf("[") - 1);
                                // When nothing usable follows "normal", the fallback takes the
                                // last space-separated word before the first " - ". If there is no
                                // " - ", Substring throws, the catch leaves TempText empty, and
                                // the parse below throws into the header catch.
                                if (TempText == "")
                                {
                                    // something else like $1/$2 No Ante Shootout Tier I - 20100123.PA-#10-#24862427:0O/Absolute_HoldEm_NL_$1-$2_200.txt
                                    try
                                    {
                                        int idx1 = LineText.IndexOf(" - ");
                                        int idx2 = LineText.Substring(0, idx1).LastIndexOf(" ");
                                        TempText = LineText.Substring(idx2 + 1, idx1 - idx2).Trim().Replace("$", "");
                                    }
                                    catch { }
                                }
                                // Both halves of the pair are halved: "$15/$30" gives
                                // SmallBlindAmount 7.5 and BigBlindAmount 15. Text without '/'
                                // makes index [1] throw, which flags the hand.
                                pokerHand.SmallBlindAmount = decimal.Parse(TempText.Split('/')[0]) / new decimal(2);
                                pokerHand.BigBlindAmount = decimal.Parse(TempText.Split('/')[1]) / new decimal(2);
                            }
                            else
                            {
                                // Remaining no-limit and pot-limit headers take the text after the
                                // first "$" up to "-" as the big blind alone.
                                TempText = "";

                                // $0.25 ante - $0.50/$1 - 3372524297:0022
                                if (LineText.Contains(" ante -") && !LineText.Contains(" Tourney ID "))
                                {
                                    // Cash headers with " ante -" hold the ante between ", $" and
                                    // " ante". The blind text is then cut at the first comma;
                                    // without a comma there, Substring throws and the hand is
                                    // flagged.
                                    TempText = CommonFunctions.GetBetween(LineText, "$", "-", false);
                                    pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(TempText, ", $", " ante", false));
                                    TempText = TempText.Substring(0, TempText.IndexOf(","));
                                }
                                else TempText = CommonFunctions.GetBetween(LineText, "$", "-", true);

                                // Same bracket trimming as the limit branch, dropping the space
                                // before "[".
                                if (TempText.Contains("[")) TempText = TempText.Substring(0, TempText.IndexOf("[") - 1);
                                // Same fallback as the limit branch, except that the word is
                                // neither trimmed nor stripped of "$" before parsing.
                                if (TempText == "")
                                {
                                    // something else like $1/$2 No Ante Shootout Tier I - 20100123.PA-#10-#24862427:0O/Absolute_HoldEm_NL_$1-$2_200.txt
                                    try
                                    {
                                        int idx1 = LineText.IndexOf(" - ");
                                        int idx2 = LineText.Substring(0, idx1).LastIndexOf(" ");
                                        TempText = LineText.Substring(idx2 + 1, idx1 - idx2);
                                    }
                                    catch { }
                                }

                                // " Turbo" and "(Jackpot)" suffixes are removed before parsing.
                                // For example, "2 Turbo " leaves "2 ", which decimal.Parse accepts
                                // with its trailing space, giving a big blind of 2 and a small
                                // blind of 1.
                                TempText = TempText.Replace(" Turbo", "").Replace("(Jackpot)", "");
                                pokerHand.BigBlindAmount = decimal.Parse(TempText);
                                pokerHand.SmallBlindAmount = pokerHand.BigBlindAmount / Convert.ToDecimal(2.0f);
                                if (pokerHand.SmallBlindAmount == .125M) pokerHand.SmallBlindAmount = 0.1M;
                            }

                            // max $4 Progressive KO - Blinds $2/4 - 20101020 12:17:19 EDT - [2010/10/20 9:17:19 ET]
                            string dateString = "";
                            // The date is the text after the first " - ", or the text inside
                            // "[...]" when nothing follows a dash. GetStartDateFromAbsoluteString
                            // needs that text to begin with a dash-separated date and a
                            // colon-separated time. Anything else throws and flags the hand.
                            dateString = CommonFunctions.GetBetween(LineText, " - ", "", true);
                            if (dateString == "")
                            {
                                dateString = CommonFunctions.GetBetween(LineText, "[", "]", true);
                            }
                            pokerHand.HandDate = GetStartDateFromAbsoluteString(dateString);

                            // Table name from the next line, between "Table: " and "Seat", with
                            // "(Real Money)" removed and then normalized by FixTableName.
                            pokerHand.TableName = CommonFunctions.GetBetween(NextLine, "Table: ", "Seat", false).Replace("(Real Money)", "").Trim();
                            pokerHand.TableName = CommonFunctions.FixTableName(pokerHand.TableName);

                            // Only lines saying "Real Money" or "(POINT)" continue. Anything else
                            // returns "INVALID_GAME" at once, so no later line is read.
                            pokerHand.IsRealMoney = NextLine.Contains("Real Money") || NextLine.Contains("(POINT)");
                            if (!pokerHand.IsRealMoney)
                                return "INVALID_GAME";

                            // Tournament hands read their tournament number from the header text
                            // between "Tourney ID" and the game name ("Holdem" or "Omaha").
                            if (LineText.Contains(" Tourney ID "))
                            {
                                pokerHand.GameNumber = GetGameNumber(LineText, Filename);
                                pokerHand.IsTourney = true;

                                string TourneyNumber = "";
                                if (pokerHand.ThePokerGame == PokerGame.TexasHoldem)
                                    TourneyNumber = CommonFunctions.GetBetween(LineText, "Tourney ID", "Holdem", false);
                                else TourneyNumber = CommonFunctions.GetBetween(LineText, "Tourney ID", "Omaha", false);

                                // A numeric table name above 10000 replaces the header's
                                // tournament number. A non-numeric name makes int.Parse throw,
                                // which is ignored. With no number in the header, a table name
                                // longer than four characters is used instead.
                                if (TourneyNumber != "")
                                {
                                    pokerHand.TourneyNumber = TourneyNumber;
                                    try
                                    {
                                        if (int.Parse(pokerHand.TableName) > 10000)
                                            pokerHand.TourneyNumber = pokerHand.TableName;
                                    }
                                    catch { }
                                }
                                else
                                {
                                    if (pokerHand.TableName.Length > 4)
                                        pokerHand.TourneyNumber = pokerHand.TableName;
                                }

                                // Buy-in and entry fee come from the file name only while
                                // TourneyBuyin is still 0, so a summary block parsed earlier keeps
                                // its values. The buy-in marker depends on the game. The fee
                                // follows " + $", or its URL-encoded form " %2B $", up to "(".
                                // Parse failures leave the values unchanged.
                                if (pokerHand.TourneyBuyin == 0)
                                {
                                    try
                                    {
                                        if (pokerHand.ThePokerGame == PokerGame.TexasHoldem)
                                            pokerHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(Filename, "Hold'em $", " ", true));
                                        else if (pokerHand.ThePokerGame == PokerGame.OmahaHiLo)
                                            pokerHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(Filename, "Omaha H-L $", " ", true));
                                        else if (pokerHand.ThePokerGame == PokerGame.Omaha)
                                            pokerHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(Filename, "Omaha $", " ", true));
                                    }
                                    catch { }
                                    try
                                    {
                                        pokerHand.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(Filename, " + $", "(", true));
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            pokerHand.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(Filename, " %2B $", "(", true));
                                        }
                                        catch { }

                                    }
                                }

                                // Defaults for every tournament hand. Later code raises the table
                                // count from TourneySize and sets speed 3 for "300 Chips" file
                                // names.
                                pokerHand.TourneyTables = 1;
                                pokerHand.TourneySpeed = 2;
                                // The composed name uses the number read from the header, not one
                                // taken from the table name. For example, number "123" and table
                                // "7" give "Tournament 123 Table 7".
                                pokerHand.TableName = "Tournament " + TourneyNumber + " Table " + pokerHand.TableName;
                            }
                            else
                            {
                                // Cash hands append the text between "Table " and "." in the file
                                // name to the table name. Any exception is swallowed and leaves
                                // the name unchanged.
                                pokerHand.GameNumber = GetGameNumber(LineText, Filename);

                                try
                                {
                                    string tableNumber = CommonFunctions.GetBetween(Filename, "Table ", ".", true);
                                    pokerHand.TableName = pokerHand.TableName + " " + tableNumber;
                                }
                                catch { }
                            }
                        }
                        catch
                        {
                            // Marks the hand as failed without stopping the walk. The "" result is
                            // decided after all lines and tournament processing have run.
                            pokerHand.IsError = true;
                        }
                    }

                    else if (LineText == "*** POCKET CARDS ***")
                    {
                        // DealingDownCards marks the deal. When the next line is "Dealt to NAME
                        // [cards]", the hero's cards are recorded, and i++ skips that line so no
                        // other branch sees it.
                        DetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");

                        string NextLine = "";
                        if (i + 1 < Lines.Length) NextLine = Lines[i + 1];

                        if (NextLine.StartsWith("Dealt to "))
                        {
                            string PlayerName = CommonFunctions.GetBetween(NextLine, "Dealt to ", " [", false);
                            // Cards are compacted: spaces and commas are removed and "10" becomes
                            // "T", so "[10h, Js]" becomes "ThJs".
                            string PlayerCards = CommonFunctions.GetBetween(NextLine, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"HeroCards\" Cards=\"" + EscapeXmlAttribute(PlayerCards) + "\" />\n");
                            i++;
                        }
                    }

                    else if (LineText.Contains("- Pocket ["))
                    {
                        // Each "NAME - Pocket [...]" line emits its own DealingDownCards marker,
                        // followed by that player's cards.
                        DetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");

                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Pocket"));
                        string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"HeroCards\" Cards=\"" + EscapeXmlAttribute(PlayerCards) + "\" />\n");
                    }

                    else if (!haveSeenBigBlind && LineText.StartsWith("Seat ") && LineText.Contains(" - ") && (LineText.Contains(" (") || LineText.Contains("in chips")))
                    {
                        // Seat 12 - Player ($1.70) 
                        // Seat 11 - Player (0 in chips) 
                        try
                        {
                            // Seat lines are read only until the first live blind. Three layouts
                            // are handled: "(0 in chips)", "NAME $4.23 in chips)" and "($stack)".
                            // In each, the seat number is the text between the first space and " -
                            // ".
                            string PlayerName = "";
                            int SeatNumber = 0;
                            decimal StackSize = 0;

                            if (LineText.Contains("in chips)"))
                            {
                                // Seat 7 - Player (0 in chips) <- happens when hero is at end of stack
                                PlayerName = CommonFunctions.GetBetween(LineText, " - ", " (", false);
                                SeatNumber = int.Parse(CommonFunctions.GetBetween(LineText, " ", " - ", false));
                                StackSize = decimal.Parse(CommonFunctions.GetBetween(LineText, "(", " ", true).Replace("$", ""));
                            }
                            else if (LineText.Contains("in chips"))
                            {
                                // Seat 7 - Player Name $4.23 in chips) <- happens when a late joiner comes on the table (happens a lot in SPINS tournaments: 20100512.CA-19091225:016 3rd paid)
                                PlayerName = CommonFunctions.GetBetween(LineText, " - ", "$", true);
                                SeatNumber = int.Parse(CommonFunctions.GetBetween(LineText, " ", " - ", false));
                                StackSize = decimal.Parse(CommonFunctions.GetBetween(LineText, "$", " in chips", true));
                            }
                            else
                            {
                                PlayerName = CommonFunctions.GetBetween(LineText, " - ", " (", false);
                                SeatNumber = int.Parse(CommonFunctions.GetBetween(LineText, " ", " - ", false));
                                StackSize = decimal.Parse(CommonFunctions.GetBetween(LineText, "(", " ", true).Replace("$", ""));
                            }

                            // StackSize is written with decimal.ToString under the en-US culture
                            // set above, so 1.70 appears as "1.70".
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber + "\" StackSize=\"" + StackSize + "\"/>\n");
                            // Every successfully parsed stack adds to liveMoney, which later
                            // drives the tournament size estimate.
                            liveMoney += StackSize;

                            PlayerSeat ps = new PlayerSeat();
                            ps.PlayerName = PlayerName;
                            ps.StackSize = StackSize;
                            ps.SeatNumber = SeatNumber;
                            // A seat above 6 on a table still set to 6 seats widens it to 10 for
                            // tournaments or 9 for cash games. IsTourney is already known because
                            // the header comes before the seat lines.
                            if (SeatNumber > 6 && pokerHand.MaxTableSeats == 6)
                            {
                                if (pokerHand.IsTourney) pokerHand.MaxTableSeats = 10;
                                else pokerHand.MaxTableSeats = 9;
                            }

                            // Add throws on a repeated seat number or player name. The catch then
                            // skips the remaining registrations, although the Seat line and
                            // liveMoney have already been updated.
                            PlayersAtSeats.Add(SeatNumber, ps);
                            playerStacks.Add(PlayerName, ps.StackSize);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInTotal.Add(PlayerName, 0);
                        }
                        catch { }
                    }

                    else if (LineText.StartsWith("*** FLOP *** "))
                    {
                        // Each new street clears the per-street contributions before its board
                        // cards are recorded, so all-in classification only compares chips from
                        // the current street.
                        ZeroOutPlayerPutIn(playerPutInThisStreet);
                        string boardStr = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        DetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeXmlAttribute(boardStr) + "\" />\n");
                    }

                    else if (LineText.StartsWith("*** TURN *** "))
                    {
                        ZeroOutPlayerPutIn(playerPutInThisStreet);
                        // On the turn only "10" is rewritten; spaces and commas inside the
                        // brackets are kept as they appear.
                        string boardStr = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace("10", "T");
                        DetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeXmlAttribute(boardStr) + "\" />\n");
                    }

                    else if (LineText.StartsWith("*** RIVER *** "))
                    {
                        ZeroOutPlayerPutIn(playerPutInThisStreet);
                        // The river card gets the same treatment as the turn: only "10" is
                        // rewritten.
                        string boardStr = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace("10", "T");
                        DetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeXmlAttribute(boardStr) + "\" />\n");
                    }

                    // Player - Folds 
                    else if (LineText.Contains(" - Folds"))
                    {
                        // Timeout and preselection markers are removed so the name can be cut
                        // cleanly at " - ".
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - "));
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Folds\" />\n");
                    }

                    // Player - Calls $1.75 
                    else if (LineText.Contains(" - Calls "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Calls"));
                        // The call amount is the text after "Calls " with "$" removed, and both
                        // contribution totals grow by it. The indexers are outside any try, so a
                        // name without a Seat line throws KeyNotFoundException out of ProcessHand.
                        decimal TheBet = decimal.Parse(CommonFunctions.GetBetween(LineText, "Calls ", "", true).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += TheBet;
                        playerPutInTotal[PlayerName] += TheBet;
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Calls\" Amount=\"" + TheBet + "\"/>\n");
                    }

                    // Player - Checks 
                    else if (LineText.Contains(" - Checks"))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Checks"));
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Checks\"/>\n");
                    }

                    // Player - Raises $1.70 to $4.00 
                    else if (LineText.Contains(" - Raises "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Raises"));
                        // The recorded amount is the increment between " - Raises " and "to", not
                        // the total. "Raises $1.70 to $4.00" adds 1.70 to both totals.
                        decimal theRaise = decimal.Parse(CommonFunctions.GetBetween(LineText, " - Raises ", "to", false).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += theRaise;
                        playerPutInTotal[PlayerName] += theRaise;
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Raises\" Amount=\"" + theRaise + "\"/>\n");
                    }

                    // Player - Bets $2.00 
                    else if (LineText.Contains(" - Bets "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Bets"));
                        // The bet amount is everything after " - Bets ", with "$" removed.
                        decimal theBet = decimal.Parse(CommonFunctions.GetBetween(LineText, " - Bets ", "", false).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += theBet;
                        playerPutInTotal[PlayerName] += theBet;
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Bets\" Amount=\"" + theBet + "\"/>\n");
                    }

                    // Player - All-In(Raise) $99.88 to $112.63 
                    else if (LineText.Contains(" - All-In(Raise) "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - All-In"));
                        // All-in raises use the increment between "Raise)" and "to" and are
                        // recorded as ordinary Raises lines.
                        decimal theRaise = decimal.Parse(CommonFunctions.GetBetween(LineText, "Raise)", "to", false).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += theRaise;
                        playerPutInTotal[PlayerName] += theRaise;
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Raises\" Amount=\"" + theRaise + "\"/>\n");
                    }

                    // Player - All-In $8.88 
                    else if (LineText.Contains("All-In (Timeout)"))
                    {
                        // Player - All-In (Timeout) - Seat 9 
                        continue;
                    }
                    else if (LineText.Contains(" - All-In "))
                    {
                        // why the hell doesn't this send an(Raise) or (NoRaise) this is really annoying
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - All-In "));
                        // A bare all-in does not say whether it bets, calls or raises, so it is
                        // classified from the street contributions below. The amount is the text
                        // after " - All-In " with "$" removed.
                        decimal theLastBet = decimal.Parse(CommonFunctions.GetBetween(LineText, " - All-In ", "", true).Replace("$", ""));

                        // find any player with more than that player
                        decimal theBiggestBet = new decimal(0);
                        foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
                        {
                            // The largest contribution includes this player's own, so a player who
                            // already leads the street and then shoves more is classified as a
                            // raise.
                            if (entry.Value > theBiggestBet) theBiggestBet = entry.Value;
                        }
                        // No chips yet on this street means a bet. If the largest contribution
                        // covers this player's earlier chips plus the all-in, it is a call;
                        // otherwise it is a raise. Example: largest 4 and player had 1. An all-in
                        // of 2 makes 3, a call; an all-in of 5 makes 6, a raise.
                        if (theBiggestBet == 0)
                        {
                            // bet
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Bets\" Amount=\"" + theLastBet + "\"/>\n");
                        }
                        else if (theBiggestBet >= (theLastBet + playerPutInThisStreet[PlayerName]))
                        {
                            // call
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Calls\" Amount=\"" + theLastBet + "\"/>\n");
                        }
                        else
                        {
                            // raise
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Raises\" Amount=\"" + theLastBet + "\"/>\n");
                        }

                        // Contributions are updated only after classification, so the comparison
                        // above uses the amounts from before this action.
                        playerPutInThisStreet[PlayerName] += theLastBet;
                        playerPutInTotal[PlayerName] += theLastBet;
                    }

                    // Player - returned ($4,576.85) 
                    else if (LineText.Contains(" - returned ("))
                    {
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - returned ("));
                        // Returned amounts have "$" and thousands commas removed. They count as
                        // winnings, which GetCalculatedFinishes receives together with stacks and
                        // totals.
                        decimal theReturn = decimal.Parse(CommonFunctions.GetBetween(LineText, "(", ")", true).Replace("$", "").Replace(",", ""));
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Returned\" Amount=\"" + theReturn + "\"/>\n");

                        if (!playerWinnings.ContainsKey(PlayerName)) playerWinnings.Add(PlayerName, 0);
                        playerWinnings[PlayerName] += theReturn;
                    }

                    // Player - Re-buys($8.00) 
                    else if (LineText.Contains(" - ") && (LineText.Contains(" Re-buys(") || LineText.Contains(" Add-ons(")))
                    {
                        // The name ends at the last " - ". The amount is not read from the line:
                        // it is the tournament buy-in, doubled when " Double " follows the first "
                        // - ". A buy-in of 5 on a "Double" line gives 10.
                        string PlayerName = LineText.Substring(0, LineText.LastIndexOf(" - "));
                        decimal rebuyAmount = pokerHand.TourneyBuyin;
                        if (LineText.IndexOf(" Double ", LineText.IndexOf(" - ")) > 0) rebuyAmount *= new decimal(2);
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + rebuyAmount + "\"/>\n");
                    }

                    // Player - Collects $0.20 from 72 proposition pot 
                    else if (LineText.Contains(" from 72 proposition pot"))
                    {
                        // Proposition-pot wins are recorded like pot wins. Then every seated
                        // player is charged a PostedDead of twice the big blind, for example 1
                        // each when the big blind is 0.5. Any exception skips the rest of the
                        // line's effects.
                        try
                        {
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" Collects "));
                            decimal theReturn = decimal.Parse(CommonFunctions.GetBetween(LineText, " Collects", " from ", true).Replace("$", "").Replace(",", ""));
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Wins\" Amount=\"" + theReturn + "\"/>\n");

                            if (!playerWinnings.ContainsKey(PlayerName)) playerWinnings.Add(PlayerName, 0);
                            playerWinnings[PlayerName] += theReturn;

                            foreach (KeyValuePair<int, PlayerSeat> entry in PlayersAtSeats)
                            {
                                // The dead charge also raises each player's hand total, keeping
                                // totals consistent with the winnings passed to
                                // GetCalculatedFinishes.
                                playerPutInTotal[entry.Value.PlayerName] += (pokerHand.BigBlindAmount * 2);
                                DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(entry.Value.PlayerName) + "\" Action=\"PostedDead\" Amount=\"" + (pokerHand.BigBlindAmount * 2).ToString() + "\"/>\n");
                            }
                        }
                        catch { }
                    }

                    // Player - Collects $90.69 from main pot 
                    else if (!(LineText.IndexOf(" Collects ") <= 0) && (LineText.Contains(" from main pot") || LineText.Contains(" from side pot")))
                    {
                        // Pot collections require " Collects " after position 0, so the name
                        // before it is never empty. Amounts have "$" and "," removed, and parse
                        // failures skip the line.
                        try
                        {
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" Collects "));
                            decimal theReturn = decimal.Parse(CommonFunctions.GetBetween(LineText, " Collects", " from ", true).Replace("$", "").Replace(",", ""));
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Wins\" Amount=\"" + theReturn + "\"/>\n");

                            if (!playerWinnings.ContainsKey(PlayerName)) playerWinnings.Add(PlayerName, 0);
                            playerWinnings[PlayerName] += theReturn;
                        }
                        catch { }
                    }

                    else if (LineText.IndexOf(" - Shows [") > 0)
                    {
                        // "Shows" appears in two capitalizations. The two branches are identical
                        // apart from the text they search for.
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Shows "));
                        string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Shows\" Cards=\"" + EscapeXmlAttribute(PlayerCards) + "\"/>\n");
                    }

                    else if (LineText.IndexOf(" - shows [") > 0)
                    {
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - shows "));
                        string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Shows\" Cards=\"" + EscapeXmlAttribute(PlayerCards) + "\"/>\n");
                    }

                    // Player - Posts small blind $0.40 
                    else if (LineText.IndexOf(" - Posts small blind ") > 0 || LineText.IndexOf(" - Post small blind ") > 0)
                    {
                        try
                        {
                            // The small blind post overrides SmallBlindAmount only in cash games,
                            // and only when the amount differs from the player's starting stack. A
                            // short all-in post therefore does not replace the blind taken from
                            // the header. An unknown name makes playerStacks throw, and the catch
                            // skips the line.
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Post"));
                            decimal NewSmallBlind = decimal.Parse(CommonFunctions.GetBetween(LineText, "blind ", "", true).Replace("$", ""));
                            if (!pokerHand.IsTourney && NewSmallBlind != playerStacks[PlayerName]) pokerHand.SmallBlindAmount = NewSmallBlind;

                            playerPutInThisStreet[PlayerName] += NewSmallBlind;
                            playerPutInTotal[PlayerName] += NewSmallBlind;

                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"PostedSB\" Amount=\"" + NewSmallBlind + "\"/>\n");
                        }
                        catch { }
                    }

                    else if (LineText.Contains(" - Ante "))
                    {
                        try
                        {
                            // Antes count toward the hand total but not the street total, so they
                            // do not affect all-in classification.
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Ante "));
                            decimal theAnte = decimal.Parse(CommonFunctions.GetBetween(LineText, " - Ante ", "", true).Replace("$", ""));

                            playerPutInTotal[PlayerName] += theAnte;
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"PostedAnte\" Amount=\"" + theAnte + "\"/>\n");
                        }
                        catch { }
                    }

                    // Player - Posts 72 proposition bet $4.00, @ $112.67 (free) 
                    else if (LineText.Contains("Posts 72 proposition bet"))
                    {
                        // Proposition-bet posts are skipped. This branch must stay before the
                        // generic " - Posts" branch, which would otherwise treat them as blinds.
                        continue;
                    }

                    else if (LineText.IndexOf(" - Posts big blind ") > 0 || LineText.IndexOf(" - Post big blind ") > 0 || LineText.Contains(" - Posts"))
                    {
                        try
                        {
                            // Every remaining " - Post..." line ends up here. "Posts dead X" is
                            // dead money only, "Post X dead Y" has a live and a dead part, and
                            // anything else is a live post.
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Post"));
                            decimal NewBigBlind = 0;
                            decimal Dead = 0;
                            if (LineText.Contains("Posts dead"))
                            {
                                Dead = decimal.Parse(CommonFunctions.GetBetween(LineText, "Posts dead ", " ", false).Replace("$", ""));
                            }
                            else if (LineText.Contains(" dead $"))
                            {
                                // Player - Post $5.00 dead $10.00, @ $10/$20
                                NewBigBlind = decimal.Parse(CommonFunctions.GetBetween(LineText, "Posts ", " ", false).Replace("$", ""));
                                Dead = decimal.Parse(CommonFunctions.GetBetween(LineText, " dead ", "", false).Replace("$", ""));
                            }
                            else NewBigBlind = decimal.Parse(CommonFunctions.GetBetween(LineText, " ", "", true).Replace("$", ""));

                            // A poster with no Seat line is a late joiner. They get the lowest
                            // free seat and an assumed stack of 100 big blinds (50 when the big
                            // blind is 0.5), which is counted in liveMoney. Their Seat line is
                            // inserted at the front of DetailLines so it precedes every action.
                            // They are not added to playerStacks.
                            if (!playerPutInTotal.ContainsKey(PlayerName))
                            {
                                // late joiner
                                try
                                {
                                    int SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                    decimal StackSize = pokerHand.BigBlindAmount * 100;
                                    DetailLines.Insert(0, "<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"Seat\" SeatNumber=\"" + SeatNumber + "\" StackSize=\"" + StackSize + "\"/>\n");

                                    PlayerSeat ps = new PlayerSeat();
                                    ps.PlayerName = PlayerName;
                                    ps.StackSize = StackSize;
                                    liveMoney += ps.StackSize;
                                    ps.SeatNumber = SeatNumber;

                                    PlayersAtSeats.Add(ps.SeatNumber, ps);
                                    playerPutInThisStreet.Add(PlayerName, 0);
                                    playerPutInTotal.Add(PlayerName, 0);
                                }
                                catch { }
                            }

                            // Live amounts count toward both the street and the hand; dead money
                            // counts toward the hand only.
                            playerPutInThisStreet[PlayerName] += NewBigBlind;
                            playerPutInTotal[PlayerName] += (NewBigBlind + Dead);

                            // The first live post of the hand becomes PostedBB, and setting
                            // haveSeenBigBlind also ends Seat parsing. Later live posts, such as a
                            // second posted blind, become PostedBlind.
                            if (NewBigBlind > 0)
                            {
                                if (haveSeenBigBlind) DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"PostedBlind\" Amount=\"" + NewBigBlind + "\"/>\n");
                                else
                                {
                                    DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"PostedBB\" Amount=\"" + NewBigBlind + "\"/>\n");
                                    haveSeenBigBlind = true;
                                }
                            }
                            // Dead money gets its own PostedDead line, written after any live post
                            // from the same line.
                            if (Dead > 0) DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"PostedDead\" Amount=\"" + Dead + "\"/>\n");
                        }
                        catch { }
                    }

                    else if (LineText.Contains("[Mucked] ["))
                    {
                        // Mucked-card lines carry the name after ": ". If the first word is not a
                        // known player, words are added one at a time until the accumulated text
                        // matches a key in playerPutInTotal. For example, "Blue Fox [Mucked]
                        // [...]" resolves to "Blue Fox".
                        string PlayerName = CommonFunctions.GetBetween(LineText, ": ", " ", false);

                        if (!playerPutInTotal.ContainsKey(PlayerName))
                        {
                            // Absolute sent a name with a space in it... ugh 
                            // 22-10723505:2 Player [Mucked] [Jd,3d] 
                            string TheReminder = LineText.Substring(LineText.IndexOf(": ") + 2);

                            PlayerName = "";
                            string[] parts = TheReminder.Split(' ');
                            foreach (string part in parts)
                            {
                                PlayerName += part + " ";
                                if (playerPutInTotal.ContainsKey(PlayerName.Trim()))
                                {
                                    break;
                                }
                            }
                        }

                        // If no prefix matched, PlayerName holds the whole remainder, which is not
                        // a known key, so nothing is emitted.
                        if (playerPutInTotal.ContainsKey(PlayerName.Trim()))
                        {
                            string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName.Trim()) + "\" Action=\"Shows\" Cards=\"" + EscapeXmlAttribute(PlayerCards) + "\"/>\n");
                        }
                    }

                    else if (LineText == "*** SUMMARY ***")
                    {
                        // From here on the jackpot-rake line is read, and any line that matches
                        // none of the earlier branches is skipped. Lines that do match an earlier
                        // pattern, such as collection lines, are still handled by that earlier
                        // branch.
                        haveSeenSummaryDetails = true;
                    }

                    else if (LineText.StartsWith("Total Pot") && LineText.Contains("Jackpot Rake (") && haveSeenSummaryDetails)
                    {
                        // "$" and thousands commas are removed before parsing.
                        jackpotRake = decimal.Parse(CommonFunctions.GetBetween(LineText, "Jackpot Rake (", ")", true).Replace("$", "").Replace(",", ""));
                    }

                    else if (LineText.StartsWith("*** SHOW DOWN ***") ||
                             haveSeenSummaryDetails ||
                             LineText.EndsWith(" - Mucks") ||
                             LineText.EndsWith("(wait for BB)") ||
                             LineText.EndsWith(" - Does not show"))
                    {
                        // Blah 23:35:50 (wait for BB) <-- this mentions seat number? ugh
                        // Blah 23:35:54 - Mucks <-- does not show cards yet they appear in the logfile so ignore
                        // Seat - Name - Does not show - Collects $14.21 from main pot 
                        continue;
                    }
                }
                else
                {                    
                    // Summary-block fields. The tournament number is the text between "#" and ",",
                    // and exceptions are ignored.
                    if (LineText.Contains("Tournament #"))
                    {
                        try
                        {
                            pokerHand.TourneyNumber = CommonFunctions.GetBetween(LineText, "#", ",", false);
                        }
                        catch { }
                    }

                    else if (LineText.StartsWith("Buy-In: "))
                    {
                        // "Buy-In: $10/$1" splits at '/' into buy-in 10 and fee 1. When the
                        // summary comes before the header, this value also stops the header branch
                        // from reading the buy-in from the file name.
                        string BuyinInfo = CommonFunctions.GetBetween(LineText, "Buy-In: ", "", false);
                        string[] parts = BuyinInfo.Split('/');

                        try
                        {
                            pokerHand.TourneyBuyin = decimal.Parse(parts[0].Replace("$", ""));
                            pokerHand.TourneyEntryFee = decimal.Parse(parts[1].Replace("$", ""));
                        }
                        catch { }
                    }

                    // there may or may not be "Real Money" at the end, so we can't check the end of the line
                    else if (LineText.EndsWith(" players"))
                    {
                        // The player count is accepted only if it round-trips. "9 players" gives
                        // 9, while "09 players" or "Total 9 players" fails the string comparison
                        // and is ignored.
                        string NumberOfPlayers = LineText.Substring(0, LineText.IndexOf(" players"));
                        int playercount = 0;

                        int.TryParse(NumberOfPlayers, out playercount);
                        if (playercount.ToString() == NumberOfPlayers)
                        {
                            pokerHand.TourneySize = playercount;
                        }
                    }
                }
            }

            // This should never happen 
            if (pokerHand.BigBlindAmount == 0 || pokerHand.GameNumber == "") pokerHand.IsError = true;

            /* if for some reason dealer's seat is not occupied, find the last player who is active  (Absolute changed to seat 10 -> 9)*/
            while (PlayersAtSeats.Count > 0 && !PlayersAtSeats.ContainsKey(pokerHand.ButtonSeat))
            {
                // Button correction. When the stated seat has no player, step down one seat at a
                // time, wrapping from below 0 to 10, until an occupied seat is found. Button 1
                // with players on seats 5 and 8 visits 0, 10, 9 and stops at 8.
                pokerHand.ButtonSeat = pokerHand.ButtonSeat - 1;
                if (pokerHand.ButtonSeat < 0) pokerHand.ButtonSeat = 10;
            }

            // Tournament post-processing runs once after the walk because it needs totals gathered
            // from the whole hand.
            if (pokerHand.IsTourney)
            {
                // set the tournament type, which doesn't seem to be on Absolute hand histories..
                if (Filename.Contains("4 paid"))                    
                    pokerHand.TourneyType = "4 Paid";
                else if (Filename.Contains("300 Chips"))
                {
                    // The tournament type comes only from the file name; "300 Chips" also sets
                    // speed 3.
                    pokerHand.TourneyType = "300 Chips";
                    pokerHand.TourneySpeed = 3;
                }

                // Chips each entrant is assumed to start with: 1500, or 300 for "300 Chips".
                decimal StartingAmount = new decimal(1500);
                if (pokerHand.TourneyType == "300 Chips")
                {
                    StartingAmount = new decimal(300);
                }

                // is this a heads up game? (validate the player count)
                if (Convert.ToInt16(liveMoney / StartingAmount) > pokerHand.TourneySize)
                {
                    // The estimated field is liveMoney / StartingAmount, rounded to the nearest
                    // integer by Convert.ToInt16 (ties to even). It replaces TourneySize only when
                    // larger; 13500 live chips at 1500 each gives 9.
                    pokerHand.TourneySize = Convert.ToInt16(liveMoney / StartingAmount);

                    // heads up check (validate the data, since Absolute is wrong so much) 300 chips in the game or
                    // a Heads up tourney (1k in play) but 3 in the tournament  
                    if (pokerHand.TourneySize == 2 && pokerHand.MaxTableSeats != 2)
                    {
                        // An estimate of 2 on a table not marked heads-up switches it to 2 seats.
                        // If any seated player sits outside seats 4 and 6, seats and size are
                        // reset to 6.
                        pokerHand.MaxTableSeats = 2;

                        // check for a hand that is at a heads up tournament but not that table
                        foreach (KeyValuePair<int, PlayerSeat> entry in PlayersAtSeats)
                        {
                            // still playing
                            if (entry.Value.SeatNumber != 4 && entry.Value.SeatNumber != 6)
                            {
                                pokerHand.MaxTableSeats = 6;
                                pokerHand.TourneySize = 6;
                            }                            
                        }
                    }
                    else if (StartingAmount == 300 && liveMoney == 600)
                    {
                        // 300 chip 1st table that has 0 in player, but actually has 2 players
                        pokerHand.TourneySize = 2;
                    }
                    else if (StartingAmount != 300 && liveMoney == 1000)
                    {
                        // 1st table that has 0 in player, but actually has 2 players
                        pokerHand.TourneySize = 2;
                    }
                }

                // set the number of tables
                if (pokerHand.TourneySize > 18) pokerHand.TourneyTables = 3;
                else if (pokerHand.TourneySize > 9) pokerHand.TourneyTables = 2;

                // GetCalculatedFinishes receives starting stacks, hand totals and winnings and
                // returns a place per name. Each name gets a TourneyFinished line and, in most
                // cases, a TourneyWinnings line derived from TourneyBuyin.
                Dictionary<string, int> Finishes = CommonFunctions.GetCalculatedFinishes(playerStacks, playerPutInTotal, playerWinnings);
                if (Finishes.Count > 0)
                {
                    foreach (KeyValuePair<string, int> entry in Finishes)
                    {
                        // These names are escaped inline for &, double quote and <, rather than
                        // through EscapeXmlAttribute.
                        string finishedName = entry.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
                        DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyFinished\" Amount=\"" + entry.Value + "\"/>\n");

                        // For "300 Chips" the field size selects the payout. Nine players pay
                        // 0.45, 0.27 and 0.18 of the buy-in to places 1 to 3, so a buy-in of 10
                        // gives 4.5, 2.7 and 1.8. Six players pay 0.42 and 0.18. Four and two
                        // players pay the winner four and two buy-ins. All other places and sizes
                        // get 0.
                        if (pokerHand.TourneyType == "300 Chips")
                        {
                            if (pokerHand.TourneySize == 9)
                            {
                                if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * .45M + "\"/>\n");
                                else if (entry.Value == 2) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * .27M + "\"/>\n");
                                else if (entry.Value == 3) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * .18M + "\"/>\n");
                                else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                            }
                            else if (pokerHand.TourneySize == 6)
                            {
                                if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * .42M + "\"/>\n");
                                else if (entry.Value == 2) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * .18M + "\"/>\n");
                                else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                            }
                            else if (pokerHand.TourneySize == 4)
                            {
                                if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * 4 + "\"/>\n");
                                else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                            }
                            else if (pokerHand.TourneySize == 2)
                            {
                                if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + pokerHand.TourneyBuyin * 2 + "\"/>\n");
                                else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                            }
                            else
                                DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else
                        {
                            // sometimes they continue a tournament if it not complete, like spins
                            if (pokerHand.TourneyTables == 1 && entry.Value < 5 && pokerHand.TourneySize == 9)
                            {
                                // Other tournaments pay on a single table of 9 for places 1 to 4.
                                // "4 Paid" multiplies the buy-in by 0.45, 2.16, 1.17 and 1.17.
                                // Otherwise places 1 to 3 get 0.45, 0.27 and 0.18, and place 4
                                // gets no TourneyWinnings line at all.
                                if (pokerHand.TourneyType == "4 Paid")
                                {
                                    if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * .45M) + "\"/>\n");
                                    else if (entry.Value == 2) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * 2.16M) + "\"/>\n");
                                    else if (entry.Value == 3) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * 1.17M) + "\"/>\n");
                                    else if (entry.Value == 4) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * 1.17M) + "\"/>\n");
                                    else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                                }
                                else
                                {
                                    if (entry.Value < 4)
                                    {
                                        if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * .45M) + "\"/>\n");
                                        else if (entry.Value == 2) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * .27M) + "\"/>\n");
                                        else if (entry.Value == 3) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * .18M) + "\"/>\n");
                                        else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                                    }
                                }
                            }
                            else if (pokerHand.TourneyTables == 1 && entry.Value < 3 && pokerHand.TourneySize == 6)
                            {
                                // A single table of 6 pays places 1 and 2 at 0.42 and 0.18 of the
                                // buy-in; a buy-in of 5 gives 2.1 and 0.9.
                                if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * .42M) + "\"/>\n");
                                else if (entry.Value == 2) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * .18M) + "\"/>\n");
                                else DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                            }
                            else if (pokerHand.TourneySize == 2)
                            {
                                // In a two-player field only the winner gets a line, worth two
                                // buy-ins; the loser gets none. Every other combination falls
                                // through to a 0 line.
                                if (entry.Value == 1) DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"" + (pokerHand.TourneyBuyin * 2) + "\"/>\n");
                            }
                            else
                                DetailLines.Append("<DetailLine PlayerName=\"" + finishedName + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                    }
                }
            }

            // Results-block lines are parsed last. Their TourneyFinished and TourneyWinnings lines
            // come after any calculated ones, so a player can appear in both.
            if (TourneyLines.Count > 0)
            {
                ProcessSummary(TourneyLines, ref DetailLines);
            }

            // Errors are checked only now, so everything above has already run even when the
            // header failed.
            if (pokerHand.IsError)
            {
                return ""; // error!
            }

            try
            {
                StringBuilder sb = new System.Text.StringBuilder();
                // XmlWriter over a StringBuilder with default settings. WriteStartDocument emits a
                // declaration naming UTF-16, since the target is a string, and no indentation is
                // added.
                System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(sb);
                writer.WriteStartDocument();
                writer.WriteStartElement("HandDetails");
                writer.WriteAttributeString("SiteName", pokerHand.SiteName);
                // Attribute values written through WriteAttributeString are escaped by the writer.
                // Only the detail fragments bypass it.
                writer.WriteAttributeString("GameNumber", pokerHand.GameNumber);
                writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(pokerHand.ThePokerGame));
                writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(pokerHand.ThePokerGameType));
                // Amounts use decimal.ToString under en-US, so a big blind of 0.25 is written as
                // "0.25".
                writer.WriteAttributeString("BigBlindAmount", pokerHand.BigBlindAmount.ToString());
                writer.WriteAttributeString("SmallBlindAmount", pokerHand.SmallBlindAmount.ToString());
                writer.WriteAttributeString("Ante", pokerHand.Ante.ToString());
                // The date is written as abbreviated month, day, a comma, the year with no space
                // before it, and 24-hour time.
                writer.WriteAttributeString("HandDate", pokerHand.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                writer.WriteAttributeString("TableName", pokerHand.TableName);
                writer.WriteAttributeString("RealMoney", pokerHand.IsRealMoney.ToString());
                writer.WriteAttributeString("IsTourney", pokerHand.IsTourney.ToString());
                writer.WriteAttributeString("TourneyBuyin", pokerHand.TourneyBuyin.ToString());
                writer.WriteAttributeString("TourneyEntryFee", pokerHand.TourneyEntryFee.ToString());
                writer.WriteAttributeString("TourneyNumber", pokerHand.TourneyNumber);
                writer.WriteAttributeString("TourneyType", pokerHand.TourneyType);
                writer.WriteAttributeString("TourneyTables", pokerHand.TourneyTables.ToString());
                writer.WriteAttributeString("TourneySize", pokerHand.TourneySize.ToString());
                writer.WriteAttributeString("TourneySpeed", pokerHand.TourneySpeed.ToString());
                writer.WriteAttributeString("ButtonSeat", pokerHand.ButtonSeat.ToString());
                writer.WriteAttributeString("MaxSeats", pokerHand.MaxTableSeats.ToString());
                writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(pokerHand.Currency));
                writer.WriteAttributeString("JackpotRake", jackpotRake.ToString());
                // WriteRaw closes the HandDetails start tag and copies the fragments without
                // escaping or checking. This is why every fragment was escaped when it was built.
                writer.WriteRaw("\n<DetailLines>\n");
                writer.WriteRaw(DetailLines.ToString());
                writer.WriteRaw("</DetailLines>");
                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Flush();
                // Close flushes the writer, so sb then holds the complete document.
                writer.Close();
                return sb.ToString();
            }
            catch
            {
                // Any writer exception yields "", the same result as a parse error.
                return ""; // error!
            }
        }

        /// <summary>
        /// Applies the same parsing rules as ProcessHand, but records actions as HandLine objects
        /// in handLines and copies header data into handDetailSection through
        /// Hand.ToHandDetailsSection. Returns "Parser_Version_2" on success, "" on failure and
        /// "INVALID_GAME" for unsupported games or non-real-money tables. The out values are
        /// created first, so they exist on every return, possibly partly filled.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Same en-US setting as ProcessHand, also left in place on the calling thread after
            // return.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // A new list is created on every call. An error detected after parsing still leaves
            // the lines already added in it.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();

            HandDetails pokerHand = new HandDetails(); pokerHand.SiteName = SiteName;
            bool haveSeenSummaryDetails = false;
            bool haveSeenBigBlind = false;
            Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInTotal = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerStacks = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
            decimal liveMoney = new decimal(0);
            decimal jackpotRake = new decimal(0);

            // Same line-ending, header and board repairs as ProcessHand, so line positions and
            // NextLine work the same way here.
            Hand = Hand.Replace("\r\n", "\n");

            if (Hand.Contains("Table: "))
            {
                int idx1 = Hand.IndexOf("TOURNEY_SUMMARY_END");
                if (!(idx1 > 0)) idx1 = 0; else idx1 += 21;

                int idx2 = Hand.IndexOf("Table: ", idx1);
                int idx3 = Hand.IndexOf("\n", idx1);
                if (idx3 > 0 && idx2 > 0 && idx3 < idx2 - 1)
                    Hand = Hand.Remove(idx3, 1);
            }

            if (Hand.Contains("Board"))
            {
                int idxBoardStart = Hand.IndexOf("Board");
                string txtAfterBoard = Hand.Substring(idxBoardStart);
                string[] boardLines = txtAfterBoard.Split(new char[] { '\n' });

                for (int i = 0; i < boardLines.Length; i++)
                {
                    if (!boardLines[i].Contains("Board") && !boardLines[i].Contains("Seat ") && !boardLines[i].Contains("Proposition Bet") &&
                        !boardLines[i].Contains("###########") && boardLines[i].Length != 0)
                    {
                        if (boardLines[i].Contains("[") || boardLines[i].Contains("]"))
                        {
                            // Removes the break before a wrapped card fragment, joining it to the
                            // previous line.
                            Hand = Hand.Remove(Hand.IndexOf(boardLines[i]) - 1, 1);
                        }
                    }
                }
            }


            String theLineBreak = GetLineBreak(Hand);
            // Empty entries are dropped, so NextLine always means the next non-blank line.
            string[] Lines = Hand.Split(new string[] { theLineBreak }, StringSplitOptions.RemoveEmptyEntries);

            // Texts of five lines or fewer return "" before parsing.
            if (!(Lines.Length > 5))
            {
                return "";
            }
            bool isTournamentSummary = false;
            bool isTournamentResults = false;
            List<string> TourneyLines = new List<string>();
            for (int i = 0; i < Lines.Length; i++)
            {
                string LineText = Lines[i].Trim();

                if (LineText.Contains("TOURNEY_SUMMARY_START"))
                {
                    isTournamentSummary = true;
                    continue;
                }

                if (LineText.Contains("TOURNEY_SUMMARY_END"))
                {
                    isTournamentSummary = false;
                    // At least six lines must follow the summary end marker, or the call returns
                    // "".
                    if (!(Lines.Length > i + 6))
                        return "";
                    continue;
                }

                if (LineText.Contains("TOURNEY_RESULTS_START"))
                {
                    isTournamentResults = true;
                    continue;
                }

                if (LineText.Contains("TOURNEY_RESULTS_END"))
                {
                    isTournamentResults = false;
                    continue;
                }

                if (isTournamentResults)
                {
                    // Buffered for ProcessSummaryVersion2, which runs after the walk.
                    TourneyLines.Add(LineText);
                }
                else if (!isTournamentSummary)
                {
                    if (LineText.EndsWith(" is the dealer"))
                    {
                        // Outside any try, so a non-numeric seat number lets int.Parse throw out
                        // of this method.
                        pokerHand.ButtonSeat = int.Parse(CommonFunctions.GetBetween(LineText, "Seat #", " is the dealer", true));
                    }
                    else if (LineText.EndsWith(" is the dead dealer"))
                    {
                        pokerHand.ButtonSeat = int.Parse(CommonFunctions.GetBetween(LineText, "Seat #", " is the dead dealer", true));
                    }
                    else if (LineText.Contains("Stage #"))
                    {
                        // Header parsing is guarded the same way as in ProcessHand: an exception
                        // sets IsError, and the "INVALID_GAME" returns leave at once.
                        try
                        {
                            string NextLine = "";
                            if (i + 1 < Lines.Length) NextLine = Lines[i + 1];

                            if (LineText.Contains("1 on 1)")) pokerHand.MaxTableSeats = 2;
                            else pokerHand.MaxTableSeats = 6;

                            string TempText = LineText.Replace("  ", " ").Replace("  ", " ").ToLower();
                            if (TempText.Contains(": horse ")) TempText += NextLine.Replace("  ", " ").Replace("  ", " ").ToLower();

                            // "omaha hi/lo" must be tested before "omaha", and the limit tests
                            // below must check "no limit" and "pot limit" before plain "limit".
                            if (TempText.Contains("holdem")) pokerHand.ThePokerGame = PokerGame.TexasHoldem;
                            else if (TempText.Contains("omaha hi/lo")) pokerHand.ThePokerGame = PokerGame.OmahaHiLo;
                            else if (TempText.Contains("omaha")) pokerHand.ThePokerGame = PokerGame.Omaha;
                            else return "INVALID_GAME";

                            if (TempText.Contains("no limit")) pokerHand.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (TempText.Contains("pot limit")) pokerHand.ThePokerGameType = PokerGameType.PLHoldem;
                            else if (TempText.Contains("limit") || TempText.Contains("normal")) pokerHand.ThePokerGameType = PokerGameType.LIMHoldem;
                            else return "INVALID_GAME";

                            if (LineText.Contains("($") && LineText.Contains(" Ante)  -"))
                            {
                                // Max %7 Progressive KO ($1 Ante) - Blinds $2/$4
                                pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(LineText, "($", " Ante)", true));
                                int idxstart = LineText.LastIndexOf("($");
                                int idxend = LineText.LastIndexOf(" Ante) ");
                                idxend += 7;
                                // Cuts out the "($x Ante) " clause after reading the ante, as in
                                // ProcessHand.
                                LineText = LineText.Substring(0, idxstart) + LineText.Substring(idxend);
                            }

                            if (LineText.Contains("(7-2)"))
                            {
                                string theInfo = "";
                                theInfo = CommonFunctions.GetBetween(LineText, "$", " - ", false);
                                if (theInfo.ToLower().Contains(" ante"))   // Max $2 Progressive KO ($150,000 Added), + $0.40 Jackpot ($1) 
                                {
                                    if (theInfo.Contains(", $"))
                                    {
                                        // did have the comma in there: ($150,000 Added), + $0.40 Jackpot 
                                        pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(theInfo.ToLower(), ", $", " ante", false));
                                        theInfo = theInfo.Substring(0, theInfo.IndexOf(","));
                                    }
                                    else
                                    {
                                        // does not have the comma: ($2 Ante) - Blinds $1/$2 Omaha Hi/Lo, @ $1/$2 
                                        pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(theInfo.ToLower(), "($", " ante", false));
                                        theInfo = theInfo.Substring(0, theInfo.IndexOf("("));
                                    }
                                }
                                else
                                {
                                    if (theInfo.Contains(" "))  // not sure what else this would be, so need to get rid (usually it's a space) but in one
                                    {
                                        theInfo = theInfo.Substring(0, theInfo.IndexOf(" "));
                                    }
                                }

                                if (theInfo.Contains("(")) theInfo = theInfo.Substring(0, theInfo.IndexOf("("));
                                pokerHand.BigBlindAmount = decimal.Parse(theInfo);
                                pokerHand.SmallBlindAmount = pokerHand.BigBlindAmount / Convert.ToDecimal(2.0f);
                                // A small blind of 0.125 (from a big blind of 0.25) is replaced by
                                // 0.1.
                                if (pokerHand.SmallBlindAmount == .125M) pokerHand.SmallBlindAmount = 0.1M;
                            }
                            else if (pokerHand.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                // normal $1/$3 [Progressive KO Hold'em Max $2.00] - 22-30023790:25
                                // normal $15/$30 - 22-10429042:32
                                TempText = CommonFunctions.GetBetween(LineText.ToLower(), "normal", "-", true).Replace("$", "");
                                if (TempText.Contains("[")) TempText = TempText.Substring(0, TempText.IndexOf("[") - 1);
                                if (TempText == "")
                                {
                                    // something else like $1/$2 No Ante Shootout Tier I - 20100123.PA-#10-#24862427:0O/Absolute_HoldEm_NL_$1-$2_200.txt
                                    try
                                    {
                                        int idx1 = LineText.IndexOf(" - ");
                                        int idx2 = LineText.Substring(0, idx1).LastIndexOf(" ");
                                        TempText = LineText.Substring(idx2 + 1, idx1 - idx2).Trim().Replace("$", "");
                                    }
                                    catch { }
                                }
                                pokerHand.SmallBlindAmount = decimal.Parse(TempText.Split('/')[0]) / new decimal(2);
                                // Both halves of the fixed-limit pair are halved: "$15/$30" gives
                                // 7.5 and 15.
                                pokerHand.BigBlindAmount = decimal.Parse(TempText.Split('/')[1]) / new decimal(2);
                            }
                            else
                            {
                                TempText = "";

                                // $0.25 ante - $0.50/$1 - 3372524297:0022
                                if (LineText.Contains(" ante -") && !LineText.Contains(" Tourney ID "))
                                {
                                    TempText = CommonFunctions.GetBetween(LineText, "$", "-", false);
                                    pokerHand.Ante = decimal.Parse(CommonFunctions.GetBetween(TempText, ", $", " ante", false));
                                    TempText = TempText.Substring(0, TempText.IndexOf(","));
                                }
                                else TempText = CommonFunctions.GetBetween(LineText, "$", "-", true);

                                if (TempText.Contains("[")) TempText = TempText.Substring(0, TempText.IndexOf("[") - 1);
                                if (TempText == "")
                                {
                                    // something else like $1/$2 No Ante Shootout Tier I - 20100123.PA-#10-#24862427:0O/Absolute_HoldEm_NL_$1-$2_200.txt
                                    try
                                    {
                                        int idx1 = LineText.IndexOf(" - ");
                                        int idx2 = LineText.Substring(0, idx1).LastIndexOf(" ");
                                        TempText = LineText.Substring(idx2 + 1, idx1 - idx2);
                                    }
                                    catch { }
                                }

                                TempText = TempText.Replace(" Turbo", "").Replace("(Jackpot)", "");
                                // The remaining text after the first "$" is parsed as the big
                                // blind, and the small blind is half of it.
                                pokerHand.BigBlindAmount = decimal.Parse(TempText);
                                pokerHand.SmallBlindAmount = pokerHand.BigBlindAmount / Convert.ToDecimal(2.0f);
                                if (pokerHand.SmallBlindAmount == .125M) pokerHand.SmallBlindAmount = 0.1M;
                            }

                            // max $4 Progressive KO - Blinds $2/4 - 20101020 12:17:19 EDT - [2010/10/20 9:17:19 ET]
                            string dateString = "";
                            // The date is the text after the first " - ", or the text inside
                            // brackets; a malformed date flags the hand.
                            dateString = CommonFunctions.GetBetween(LineText, " - ", "", true);
                            if (dateString == "")
                            {
                                dateString = CommonFunctions.GetBetween(LineText, "[", "]", true);
                            }
                            pokerHand.HandDate = GetStartDateFromAbsoluteString(dateString);

                            pokerHand.TableName = CommonFunctions.GetBetween(NextLine, "Table: ", "Seat", false).Replace("(Real Money)", "").Trim();
                            pokerHand.TableName = CommonFunctions.FixTableName(pokerHand.TableName);

                            pokerHand.IsRealMoney = NextLine.Contains("Real Money") || NextLine.Contains("(POINT)");
                            // Tables that are not real money or "(POINT)" return "INVALID_GAME"
                            // immediately.
                            if (!pokerHand.IsRealMoney)
                                return "INVALID_GAME";

                            if (LineText.Contains(" Tourney ID "))
                            {
                                pokerHand.GameNumber = GetGameNumber(LineText, Filename);
                                pokerHand.IsTourney = true;

                                string TourneyNumber = "";
                                if (pokerHand.ThePokerGame == PokerGame.TexasHoldem)
                                    TourneyNumber = CommonFunctions.GetBetween(LineText, "Tourney ID", "Holdem", false);
                                else TourneyNumber = CommonFunctions.GetBetween(LineText, "Tourney ID", "Omaha", false);

                                if (TourneyNumber != "")
                                {
                                    pokerHand.TourneyNumber = TourneyNumber;
                                    try
                                    {
                                        // A numeric table name above 10000 replaces the tournament
                                        // number; non-numeric names are ignored.
                                        if (int.Parse(pokerHand.TableName) > 10000)
                                            pokerHand.TourneyNumber = pokerHand.TableName;
                                    }
                                    catch { }
                                }
                                else
                                {
                                    if (pokerHand.TableName.Length > 4)
                                        pokerHand.TourneyNumber = pokerHand.TableName;
                                }

                                // File-name buy-in and fee are used only when no summary block has
                                // already set TourneyBuyin.
                                if (pokerHand.TourneyBuyin == 0)
                                {
                                    try
                                    {
                                        if (pokerHand.ThePokerGame == PokerGame.TexasHoldem)
                                            pokerHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(Filename, "Hold'em $", " ", true));
                                        else if (pokerHand.ThePokerGame == PokerGame.OmahaHiLo)
                                            pokerHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(Filename, "Omaha H-L $", " ", true));
                                        else if (pokerHand.ThePokerGame == PokerGame.Omaha)
                                            pokerHand.TourneyBuyin = decimal.Parse(CommonFunctions.GetBetween(Filename, "Omaha $", " ", true));
                                    }
                                    catch { }
                                    try
                                    {
                                        pokerHand.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(Filename, " + $", "(", true));
                                    }
                                    catch
                                    {
                                        try
                                        {
                                            pokerHand.TourneyEntryFee = decimal.Parse(CommonFunctions.GetBetween(Filename, " %2B $", "(", true));
                                        }
                                        catch { }

                                    }
                                }

                                pokerHand.TourneyTables = 1;
                                pokerHand.TourneySpeed = 2;
                                // The composed tournament table name uses the number read from the
                                // header.
                                pokerHand.TableName = "Tournament " + TourneyNumber + " Table " + pokerHand.TableName;
                            }
                            else
                            {
                                pokerHand.GameNumber = GetGameNumber(LineText, Filename);

                                try
                                {
                                    string tableNumber = CommonFunctions.GetBetween(Filename, "Table ", ".", true);
                                    pokerHand.TableName = pokerHand.TableName + " " + tableNumber;
                                }
                                catch { }
                            }
                        }
                        catch
                        {
                            // Flags the hand. The walk goes on, and "" is returned after
                            // post-processing.
                            pokerHand.IsError = true;
                        }
                    }

                    else if (LineText == "*** POCKET CARDS ***")
                    {
                        // The HandLine arguments are name, action, amount and cards. Marker lines
                        // use an empty name, a zero amount and empty cards.
                        handLines.Add(new HandLine("", "DealingDownCards", new decimal(0), ""));

                        string NextLine = "";
                        if (i + 1 < Lines.Length) NextLine = Lines[i + 1];

                        if (NextLine.StartsWith("Dealt to "))
                        {
                            string PlayerName = CommonFunctions.GetBetween(NextLine, "Dealt to ", " [", false);
                            string PlayerCards = CommonFunctions.GetBetween(NextLine, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                            handLines.Add(new HandLine(PlayerName, "HeroCards", new decimal(0), PlayerCards));
                            // Skips the "Dealt to" line so no later branch reads it again.
                            i++;
                        }
                    }

                    else if (LineText.Contains("- Pocket ["))
                    {
                        handLines.Add(new HandLine("", "DealingDownCards", new decimal(0), ""));

                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Pocket"));
                        string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handLines.Add(new HandLine(PlayerName, "HeroCards", new decimal(0), PlayerCards));
                    }

                    else if (!haveSeenBigBlind && LineText.StartsWith("Seat ") && LineText.Contains(" - ") && (LineText.Contains(" (") || LineText.Contains("in chips")))
                    {
                        // Seat 12 - Player ($1.70) 
                        // Seat 11 - Player (0 in chips) 
                        try
                        {
                            string PlayerName = "";
                            int SeatNumber = 0;
                            decimal StackSize = 0;

                            if (LineText.Contains("in chips)"))
                            {
                                // Seat 7 - Player (0 in chips) <- happens when hero is at end of stack
                                PlayerName = CommonFunctions.GetBetween(LineText, " - ", " (", false);
                                SeatNumber = int.Parse(CommonFunctions.GetBetween(LineText, " ", " - ", false));
                                StackSize = decimal.Parse(CommonFunctions.GetBetween(LineText, "(", " ", true).Replace("$", ""));
                            }
                            else if (LineText.Contains("in chips"))
                            {
                                // Seat 7 - Player Name $4.23 in chips) <- happens when a late joiner comes on the table (happens a lot in SPINS tournaments: 20100512.CA-19091225:016 3rd paid)
                                PlayerName = CommonFunctions.GetBetween(LineText, " - ", "$", true);
                                SeatNumber = int.Parse(CommonFunctions.GetBetween(LineText, " ", " - ", false));
                                StackSize = decimal.Parse(CommonFunctions.GetBetween(LineText, "$", " in chips", true));
                            }
                            else
                            {
                                PlayerName = CommonFunctions.GetBetween(LineText, " - ", " (", false);
                                SeatNumber = int.Parse(CommonFunctions.GetBetween(LineText, " ", " - ", false));
                                StackSize = decimal.Parse(CommonFunctions.GetBetween(LineText, "(", " ", true).Replace("$", ""));
                            }

                            // For Seat lines the third argument carries the seat number and the
                            // fourth carries the stack as text; seat 3 with 1.70 becomes ("NAME",
                            // "Seat", 3, "1.70").
                            handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, StackSize.ToString()));
                            liveMoney += StackSize;

                            PlayerSeat ps = new PlayerSeat();
                            ps.PlayerName = PlayerName;
                            ps.StackSize = StackSize;
                            ps.SeatNumber = SeatNumber;
                            // Widens a 6-seat table to 10 for tournaments or 9 for cash games when
                            // a seat above 6 appears.
                            if (SeatNumber > 6 && pokerHand.MaxTableSeats == 6)
                            {
                                if (pokerHand.IsTourney) pokerHand.MaxTableSeats = 10;
                                else pokerHand.MaxTableSeats = 9;
                            }

                            // A repeated seat or name makes Add throw. The catch skips the rest of
                            // the registrations after the Seat line and liveMoney were recorded.
                            PlayersAtSeats.Add(SeatNumber, ps);
                            playerStacks.Add(PlayerName, ps.StackSize);
                            playerPutInThisStreet.Add(PlayerName, 0);
                            playerPutInTotal.Add(PlayerName, 0);
                        }
                        catch { }
                    }

                    else if (LineText.StartsWith("*** FLOP *** "))
                    {
                        // Per-street contributions are reset at each new street before its cards
                        // are recorded.
                        ZeroOutPlayerPutIn(playerPutInThisStreet);
                        string boardStr = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handLines.Add(new HandLine("", "DealingFlop", new decimal(0), boardStr));
                    }

                    else if (LineText.StartsWith("*** TURN *** "))
                    {
                        ZeroOutPlayerPutIn(playerPutInThisStreet);
                        // On the turn and river only "10" is rewritten in the cards.
                        string boardStr = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace("10", "T");
                        handLines.Add(new HandLine("", "DealingTurn", new decimal(0), boardStr));
                    }

                    else if (LineText.StartsWith("*** RIVER *** "))
                    {
                        ZeroOutPlayerPutIn(playerPutInThisStreet);
                        string boardStr = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace("10", "T");
                        handLines.Add(new HandLine("", "DealingRiver", new decimal(0), boardStr));
                    }

                    // Player - Folds 
                    else if (LineText.Contains(" - Folds"))
                    {
                        // Timeout and preselection markers are removed before the name is cut at "
                        // - ".
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");

                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - "));

                        handLines.Add(new HandLine(PlayerName, "Folds", new decimal(0), ""));
                    }

                    // Player - Calls $1.75 
                    else if (LineText.Contains(" - Calls "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Calls"));
                        decimal TheBet = decimal.Parse(CommonFunctions.GetBetween(LineText, "Calls ", "", true).Replace("$", ""));

                        // Outside any try, so a name without a Seat line throws
                        // KeyNotFoundException out of the method.
                        playerPutInThisStreet[PlayerName] += TheBet;
                        playerPutInTotal[PlayerName] += TheBet;

                        handLines.Add(new HandLine(PlayerName, "Calls", TheBet, ""));
                    }

                    // Player - Checks 
                    else if (LineText.Contains(" - Checks"))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Checks"));
                        handLines.Add(new HandLine(PlayerName, "Checks", new decimal(0), ""));
                    }

                    // Player - Raises $1.70 to $4.00 
                    else if (LineText.Contains(" - Raises "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Raises"));
                        // Records the raise increment: "Raises $1.70 to $4.00" records 1.70.
                        decimal theRaise = decimal.Parse(CommonFunctions.GetBetween(LineText, " - Raises ", "to", false).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += theRaise;
                        playerPutInTotal[PlayerName] += theRaise;
                        handLines.Add(new HandLine(PlayerName, "Raises", theRaise, ""));
                    }

                    // Player - Bets $2.00 
                    else if (LineText.Contains(" - Bets "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Bets"));
                        decimal theBet = decimal.Parse(CommonFunctions.GetBetween(LineText, " - Bets ", "", false).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += theBet;
                        playerPutInTotal[PlayerName] += theBet;
                        handLines.Add(new HandLine(PlayerName, "Bets", theBet, ""));
                    }

                    // Player - All-In(Raise) $99.88 to $112.63 
                    else if (LineText.Contains(" - All-In(Raise) "))
                    {
                        LineText = LineText.Replace(" (Timeout)", "").Replace(" (Preselection)", "");
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - All-In"));
                        // All-in raises record the increment between "Raise)" and "to".
                        decimal theRaise = decimal.Parse(CommonFunctions.GetBetween(LineText, "Raise)", "to", false).Replace("$", ""));
                        playerPutInThisStreet[PlayerName] += theRaise;
                        playerPutInTotal[PlayerName] += theRaise;
                        handLines.Add(new HandLine(PlayerName, "Raises", theRaise, ""));
                    }

                    // Player - All-In $8.88 
                    else if (LineText.Contains("All-In (Timeout)"))
                    {
                        // Player - All-In (Timeout) - Seat 9 
                        continue;
                    }
                    else if (LineText.Contains(" - All-In "))
                    {
                        // why the hell doesn't this send an(Raise) or (NoRaise) this is really annoying
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - All-In "));
                        // Bare all-ins are classified as Bets, Calls or Raises with the same
                        // street comparison as ProcessHand, using contributions from before this
                        // action.
                        decimal theLastBet = decimal.Parse(CommonFunctions.GetBetween(LineText, " - All-In ", "", true).Replace("$", ""));

                        // find any player with more than that player
                        decimal theBiggestBet = new decimal(0);
                        foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
                        {
                            if (entry.Value > theBiggestBet) theBiggestBet = entry.Value;
                        }
                        if (theBiggestBet == 0)
                        {
                            // bet
                            handLines.Add(new HandLine(PlayerName, "Bets", theLastBet, ""));
                        }
                        else if (theBiggestBet >= (theLastBet + playerPutInThisStreet[PlayerName]))
                        {
                            // call
                            handLines.Add(new HandLine(PlayerName, "Calls", theLastBet, ""));
                        }
                        else
                        {
                            // raise
                            handLines.Add(new HandLine(PlayerName, "Raises", theLastBet, ""));
                        }

                        // Contributions are updated after the classification so that the
                        // comparison uses the earlier amounts.
                        playerPutInThisStreet[PlayerName] += theLastBet;
                        playerPutInTotal[PlayerName] += theLastBet;
                    }

                    // Player - returned ($4,576.85) 
                    else if (LineText.Contains(" - returned ("))
                    {
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - returned ("));
                        // Returned amounts have "$" and "," removed and count as winnings for the
                        // finish calculation.
                        decimal theReturn = decimal.Parse(CommonFunctions.GetBetween(LineText, "(", ")", true).Replace("$", "").Replace(",", ""));

                        handLines.Add(new HandLine(PlayerName, "Returned", theReturn, ""));

                        if (!playerWinnings.ContainsKey(PlayerName)) playerWinnings.Add(PlayerName, 0);
                        playerWinnings[PlayerName] += theReturn;
                    }

                    // Player - Re-buys($8.00) 
                    else if (LineText.Contains(" - ") && (LineText.Contains(" Re-buys(") || LineText.Contains(" Add-ons(")))
                    {
                        string PlayerName = LineText.Substring(0, LineText.LastIndexOf(" - "));
                        // The rebuy amount is the buy-in, doubled for a " Double " line; nothing
                        // is read from the line's own amount.
                        decimal rebuyAmount = pokerHand.TourneyBuyin;
                        if (LineText.IndexOf(" Double ", LineText.IndexOf(" - ")) > 0) rebuyAmount *= new decimal(2);

                        handLines.Add(new HandLine(PlayerName, "TourneyRebuys", rebuyAmount, ""));
                    }

                    // Player - Collects $0.20 from 72 proposition pot 
                    else if (LineText.Contains(" from 72 proposition pot"))
                    {
                        // After a proposition-pot win, every seated player is charged a PostedDead
                        // of twice the big blind.
                        try
                        {
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" Collects "));
                            decimal theReturn = decimal.Parse(CommonFunctions.GetBetween(LineText, " Collects", " from ", true).Replace("$", "").Replace(",", ""));
                            handLines.Add(new HandLine(PlayerName, "Wins", theReturn, ""));

                            if (!playerWinnings.ContainsKey(PlayerName)) playerWinnings.Add(PlayerName, 0);
                            playerWinnings[PlayerName] += theReturn;

                            foreach (KeyValuePair<int, PlayerSeat> entry in PlayersAtSeats)
                            {
                                playerPutInTotal[entry.Value.PlayerName] += (pokerHand.BigBlindAmount * 2);
                                handLines.Add(new HandLine(entry.Value.PlayerName, "PostedDead", (pokerHand.BigBlindAmount * 2), ""));
                            }
                        }
                        catch { }
                    }

                    // Player - Collects $90.69 from main pot 
                    else if (!(LineText.IndexOf(" Collects ") <= 0) && (LineText.Contains(" from main pot") || LineText.Contains(" from side pot")))
                    {
                        try
                        {
                            // The pot collector's name is the text before " Collects ", and the
                            // amount has "$" and "," removed.
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" Collects "));
                            decimal theReturn = decimal.Parse(CommonFunctions.GetBetween(LineText, " Collects", " from ", true).Replace("$", "").Replace(",", ""));
                            handLines.Add(new HandLine(PlayerName, "Wins", theReturn, ""));

                            if (!playerWinnings.ContainsKey(PlayerName)) playerWinnings.Add(PlayerName, 0);
                            playerWinnings[PlayerName] += theReturn;
                        }
                        catch { }
                    }

                    else if (LineText.IndexOf(" - Shows [") > 0)
                    {
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Shows "));
                        string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handLines.Add(new HandLine(PlayerName, "Shows", new decimal(0), PlayerCards));
                    }

                    else if (LineText.IndexOf(" - shows [") > 0)
                    {
                        string PlayerName = LineText.Substring(0, LineText.IndexOf(" - shows "));
                        string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                        handLines.Add(new HandLine(PlayerName, "Shows", new decimal(0), PlayerCards));
                    }

                    // Player - Posts small blind $0.40 
                    else if (LineText.IndexOf(" - Posts small blind ") > 0 || LineText.IndexOf(" - Post small blind ") > 0)
                    {
                        try
                        {
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Post"));
                            decimal NewSmallBlind = decimal.Parse(CommonFunctions.GetBetween(LineText, "blind ", "", true).Replace("$", ""));
                            // Only cash games let a posted small blind override the header value,
                            // and not when the post equals the player's whole starting stack.
                            if (!pokerHand.IsTourney && NewSmallBlind != playerStacks[PlayerName]) pokerHand.SmallBlindAmount = NewSmallBlind;

                            playerPutInThisStreet[PlayerName] += NewSmallBlind;
                            playerPutInTotal[PlayerName] += NewSmallBlind;

                            handLines.Add(new HandLine(PlayerName, "PostedSB", NewSmallBlind, ""));
                        }
                        catch { }
                    }

                    else if (LineText.Contains(" - Ante "))
                    {
                        try
                        {
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Ante "));
                            decimal theAnte = decimal.Parse(CommonFunctions.GetBetween(LineText, " - Ante ", "", true).Replace("$", ""));

                            // Antes raise the hand total only, not the street total.
                            playerPutInTotal[PlayerName] += theAnte;
                            handLines.Add(new HandLine(PlayerName, "PostedAnte", theAnte, ""));
                        }
                        catch { }
                    }

                    // Player - Posts 72 proposition bet $4.00, @ $112.67 (free) 
                    else if (LineText.Contains("Posts 72 proposition bet"))
                    {
                        // Must stay ahead of the generic " - Posts" branch so proposition bets are
                        // not taken as blinds.
                        continue;
                    }

                    else if (LineText.IndexOf(" - Posts big blind ") > 0 || LineText.IndexOf(" - Post big blind ") > 0 || LineText.Contains(" - Posts"))
                    {
                        try
                        {
                            // Splits each post into a live part and a dead part, as in
                            // ProcessHand.
                            string PlayerName = LineText.Substring(0, LineText.IndexOf(" - Post"));
                            decimal NewBigBlind = 0;
                            decimal Dead = 0;
                            if (LineText.Contains("Posts dead"))
                            {
                                Dead = decimal.Parse(CommonFunctions.GetBetween(LineText, "Posts dead ", " ", false).Replace("$", ""));
                            }
                            else if (LineText.Contains(" dead $"))
                            {
                                // Player - Post $5.00 dead $10.00, @ $10/$20
                                NewBigBlind = decimal.Parse(CommonFunctions.GetBetween(LineText, "Posts ", " ", false).Replace("$", ""));
                                Dead = decimal.Parse(CommonFunctions.GetBetween(LineText, " dead ", "", false).Replace("$", ""));
                            }
                            else NewBigBlind = decimal.Parse(CommonFunctions.GetBetween(LineText, " ", "", true).Replace("$", ""));

                            // Late joiners get the lowest free seat and an assumed 100 big blinds.
                            // Their Seat line is appended at the current position rather than
                            // inserted at the front, so it follows earlier actions in handLines.
                            if (!playerPutInTotal.ContainsKey(PlayerName))
                            {
                                // late joiner
                                try
                                {
                                    int SeatNumber = GetAvailableSeatForLateJoiner(PlayersAtSeats);
                                    decimal StackSize = pokerHand.BigBlindAmount * 100;                                    
                                    handLines.Add(new HandLine(PlayerName, "Seat", SeatNumber, StackSize.ToString()));

                                    PlayerSeat ps = new PlayerSeat();
                                    ps.PlayerName = PlayerName;
                                    ps.StackSize = StackSize;
                                    liveMoney += ps.StackSize;
                                    ps.SeatNumber = SeatNumber;

                                    PlayersAtSeats.Add(ps.SeatNumber, ps);
                                    playerPutInThisStreet.Add(PlayerName, 0);
                                    playerPutInTotal.Add(PlayerName, 0);
                                }
                                catch { }
                            }

                            // Live amounts count toward the street and the hand; dead money toward
                            // the hand only.
                            playerPutInThisStreet[PlayerName] += NewBigBlind;
                            playerPutInTotal[PlayerName] += (NewBigBlind + Dead);

                            if (NewBigBlind > 0)
                            {
                                // The first live post is PostedBB and ends Seat parsing; later
                                // live posts are PostedBlind.
                                if (haveSeenBigBlind) handLines.Add(new HandLine(PlayerName, "PostedBlind", NewBigBlind, ""));
                                else
                                {
                                    handLines.Add(new HandLine(PlayerName, "PostedBB", NewBigBlind, ""));
                                    haveSeenBigBlind = true;
                                }
                            }
                            if (Dead > 0) handLines.Add(new HandLine(PlayerName, "PostedDead", Dead, ""));
                        }
                        catch { }
                    }

                    else if (LineText.Contains("[Mucked] ["))
                    {
                        // Resolves names containing spaces by growing the name word by word until
                        // it matches a known player. If nothing matches, no line is added.
                        string PlayerName = CommonFunctions.GetBetween(LineText, ": ", " ", false);

                        if (!playerPutInTotal.ContainsKey(PlayerName))
                        {
                            // Absolute sent a name with a space in it... ugh 
                            // 22-10723505:2 Player [Mucked] [Jd,3d] 
                            string TheReminder = LineText.Substring(LineText.IndexOf(": ") + 2);

                            PlayerName = "";
                            string[] parts = TheReminder.Split(' ');
                            foreach (string part in parts)
                            {
                                PlayerName += part + " ";
                                if (playerPutInTotal.ContainsKey(PlayerName.Trim()))
                                {
                                    break;
                                }
                            }
                        }

                        if (playerPutInTotal.ContainsKey(PlayerName.Trim()))
                        {
                            string PlayerCards = CommonFunctions.GetBetween(LineText, "[", "]", true).Replace(" ", "").Replace(",", "").Replace("10", "T");
                            handLines.Add(new HandLine(PlayerName.Trim(), "Shows", new decimal(0), PlayerCards));
                        }
                    }

                    else if (LineText == "*** SUMMARY ***")
                    {
                        // From here on only the jackpot-rake line and lines matching earlier
                        // branches have any effect.
                        haveSeenSummaryDetails = true;
                    }

                    else if (LineText.StartsWith("Total Pot") && LineText.Contains("Jackpot Rake (") && haveSeenSummaryDetails)
                    {
                        // "$" and thousands commas are removed before parsing the jackpot rake.
                        jackpotRake = decimal.Parse(CommonFunctions.GetBetween(LineText, "Jackpot Rake (", ")", true).Replace("$", "").Replace(",", ""));
                    }

                    else if (LineText.StartsWith("*** SHOW DOWN ***") ||
                             haveSeenSummaryDetails ||
                             LineText.EndsWith(" - Mucks") ||
                             LineText.EndsWith("(wait for BB)") ||
                             LineText.EndsWith(" - Does not show"))
                    {
                        // Blah 23:35:50 (wait for BB) <-- this mentions seat number? ugh
                        // Blah 23:35:54 - Mucks <-- does not show cards yet they appear in the logfile so ignore
                        // Seat - Name - Does not show - Collects $14.21 from main pot 
                        continue;
                    }
                }
                else
                {
                    // Summary-block fields follow the same rules as in ProcessHand.
                    if (LineText.Contains("Tournament #"))
                    {
                        try
                        {
                            pokerHand.TourneyNumber = CommonFunctions.GetBetween(LineText, "#", ",", false);
                        }
                        catch { }
                    }

                    else if (LineText.StartsWith("Buy-In: "))
                    {
                        // "Buy-In: $10/$1" gives buy-in 10 and fee 1.
                        string BuyinInfo = CommonFunctions.GetBetween(LineText, "Buy-In: ", "", false);
                        string[] parts = BuyinInfo.Split('/');

                        try
                        {
                            pokerHand.TourneyBuyin = decimal.Parse(parts[0].Replace("$", ""));
                            pokerHand.TourneyEntryFee = decimal.Parse(parts[1].Replace("$", ""));
                        }
                        catch { }
                    }

                    // there may or may not be "Real Money" at the end, so we can't check the end of the line
                    else if (LineText.EndsWith(" players"))
                    {
                        // The player count is accepted only when it prints back to exactly the
                        // same text.
                        string NumberOfPlayers = LineText.Substring(0, LineText.IndexOf(" players"));
                        int playercount = 0;

                        int.TryParse(NumberOfPlayers, out playercount);
                        if (playercount.ToString() == NumberOfPlayers)
                        {
                            pokerHand.TourneySize = playercount;
                        }
                    }
                }
            }

            // This should never happen 
            if (pokerHand.BigBlindAmount == 0 || pokerHand.GameNumber == "") pokerHand.IsError = true;

            /* if for some reason dealer's seat is not occupied, find the last player who is active  (Absolute changed to seat 10 -> 9)*/
            while (PlayersAtSeats.Count > 0 && !PlayersAtSeats.ContainsKey(pokerHand.ButtonSeat))
            {
                // Steps the button down seat by seat, wrapping from below 0 to 10, until it
                // reaches an occupied seat.
                pokerHand.ButtonSeat = pokerHand.ButtonSeat - 1;
                if (pokerHand.ButtonSeat < 0) pokerHand.ButtonSeat = 10;
            }

            // Tournament size, seat count and payouts are settled here exactly as in ProcessHand.
            if (pokerHand.IsTourney)
            {
                // set the tournament type, which doesn't seem to be on Absolute hand histories..
                if (Filename.Contains("4 paid"))                    
                    pokerHand.TourneyType = "4 Paid";
                else if (Filename.Contains("300 Chips"))
                {
                    pokerHand.TourneyType = "300 Chips";
                    pokerHand.TourneySpeed = 3;
                }

                decimal StartingAmount = new decimal(1500);
                if (pokerHand.TourneyType == "300 Chips")
                {
                    StartingAmount = new decimal(300);
                }

                // is this a heads up game? (validate the player count)
                if (Convert.ToInt16(liveMoney / StartingAmount) > pokerHand.TourneySize)
                {
                    // Rounded liveMoney / StartingAmount replaces TourneySize only when larger;
                    // 9000 chips at 1500 gives 6.
                    pokerHand.TourneySize = Convert.ToInt16(liveMoney / StartingAmount);

                    // heads up check (validate the data, since Absolute is wrong so much) 300 chips in the game or
                    // a Heads up tourney (1k in play) but 3 in the tournament  
                    if (pokerHand.TourneySize == 2 && pokerHand.MaxTableSeats != 2)
                    {
                        // Heads-up is assumed, unless someone sits outside seats 4 and 6, which
                        // resets seats and size to 6.
                        pokerHand.MaxTableSeats = 2;

                        // check for a hand that is at a heads up tournament but not that table
                        foreach (KeyValuePair<int, PlayerSeat> entry in PlayersAtSeats)
                        {
                            // still playing
                            if (entry.Value.SeatNumber != 4 && entry.Value.SeatNumber != 6)
                            {
                                pokerHand.MaxTableSeats = 6;
                                pokerHand.TourneySize = 6;
                            }                            
                        }
                    }
                    else if (StartingAmount == 300 && liveMoney == 600)
                    {
                        // 300 chip 1st table that has 0 in player, but actually has 2 players
                        pokerHand.TourneySize = 2;
                    }
                    else if (StartingAmount != 300 && liveMoney == 1000)
                    {
                        // 1st table that has 0 in player, but actually has 2 players
                        pokerHand.TourneySize = 2;
                    }
                }

                // set the number of tables
                if (pokerHand.TourneySize > 18) pokerHand.TourneyTables = 3;
                else if (pokerHand.TourneySize > 9) pokerHand.TourneyTables = 2;

                // Calculated finishing places for the players in this hand.
                Dictionary<string, int> Finishes = CommonFunctions.GetCalculatedFinishes(playerStacks, playerPutInTotal, playerWinnings);
                if (Finishes.Count > 0)
                {
                    foreach (KeyValuePair<string, int> entry in Finishes)
                    {
                        // Names are stored unescaped because no XML is built here; the place is
                        // passed as the amount.
                        handLines.Add(new HandLine(entry.Key, "TourneyFinished", entry.Value, ""));

                        // "300 Chips" payouts depend on the field size: 9, 6, 4 or 2 players.
                        if (pokerHand.TourneyType == "300 Chips")
                        {
                            if (pokerHand.TourneySize == 9)
                            {
                                if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * .45M, ""));
                                else if (entry.Value == 2) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * .27M, ""));
                                else if (entry.Value == 3) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * .18M, ""));
                                else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                            }
                            else if (pokerHand.TourneySize == 6)
                            {
                                if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * .42M, ""));
                                else if (entry.Value == 2) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * .18M, ""));
                                else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                            }
                            else if (pokerHand.TourneySize == 4)
                            {
                                if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * 4, ""));
                                else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                            }
                            else if (pokerHand.TourneySize == 2)
                            {
                                if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", pokerHand.TourneyBuyin * 2, ""));
                                else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                            }
                            else
                                handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                        }
                        else
                        {
                            // sometimes they continue a tournament if it not complete, like spins
                            if (pokerHand.TourneyTables == 1 && entry.Value < 5 && pokerHand.TourneySize == 9)
                            {
                                // Single-table nine-player payouts. "4 Paid" uses its own factors,
                                // and other tournaments pay places 1 to 3 only.
                                if (pokerHand.TourneyType == "4 Paid")
                                {
                                    if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * .45M), ""));
                                    else if (entry.Value == 2) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * 2.16M), ""));
                                    else if (entry.Value == 3) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * 1.17M), ""));
                                    else if (entry.Value == 4) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * 1.17M), ""));
                                    else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                                }
                                else
                                {
                                    if (entry.Value < 4)
                                    {
                                        if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * .45M), ""));
                                        else if (entry.Value == 2) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * .27M), ""));
                                        else if (entry.Value == 3) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * .18M), ""));
                                        else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                                    }
                                }
                            }
                            else if (pokerHand.TourneyTables == 1 && entry.Value < 3 && pokerHand.TourneySize == 6)
                            {
                                if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * .42M), ""));
                                else if (entry.Value == 2) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * .18M), ""));
                                else handLines.Add(new HandLine(entry.Key, "TourneyWinnings", 0, ""));
                            }
                            else if (pokerHand.TourneySize == 2)
                            {
                                // In a heads-up field only the winner gets a TourneyWinnings line.
                                if (entry.Value == 1) handLines.Add(new HandLine(entry.Key, "TourneyWinnings", (pokerHand.TourneyBuyin * 2), ""));
                            }
                            else
                                handLines.Add(new HandLine(entry.Key, "TourneyWinnings", new decimal(0), ""));
                        }
                    }
                }
            }

            if (TourneyLines.Count > 0)
            {
                // Result-block lines are appended after the calculated ones.
                ProcessSummaryVersion2(TourneyLines, ref handLines);
            }

            // Errors are checked only now, so handLines may already hold entries when "" is
            // returned.
            if (pokerHand.IsError)
            {
                return ""; // error!
            }

            // Hand here means the IxreTro.Hand type, written in full because the string parameter
            // Hand would otherwise be found first. The street argument is 0.
            int street = 0;
            IxreTro.Hand.ToHandDetailsSection(pokerHand, ref handDetailSection, street);

            // The success marker string tells callers to read the out parameters instead of an XML
            // return value.
            return "Parser_Version_2";
        }

        /// <summary>
        /// Parses results-block lines such as "3: NAME, payout €13.88, rebuys(7-€7.00),
        /// addons(3-€3.00)". That line gives TourneyFinished with place 3, TourneyWinnings 13.88
        /// and TourneyRebuys 7 + 3 = 10. The euro sign is mapped to "$" before searching, so both
        /// currencies share one pattern. Amounts that do not parse become 0 through TryParse.
        /// </summary>
        private static void ProcessSummaryVersion2(List<string> Lines, ref List<HandLine> handLines)
        {
            try
            {
                for (int i = 0; i < Lines.Count; i++)
                {
                    string LineText = Lines[i].Trim();

                    // Start-time lines also contain ": " and must be excluded before the generic
                    // branch, or their time would be read as a place.
                    if (LineText.Contains("Start Time: "))
                    {

                    }

                    else if (LineText.Contains(": "))
                    {
                        try
                        {
                            // 2: $14.21 - Player, payout $14.21, rebuys(0-$0.00), addons(0-$0.00)
                            // 3: Player, payout €13.88, rebuys(7-€7.00), addons(3-€3.00)

                            string Place = LineText.Substring(0, LineText.IndexOf(": "));

                            // The name runs from the first ": " to the first ", ".
                            string PlayerName = CommonFunctions.GetBetween(LineText, ": ", ", ", false);
                            // The payout is the text between ", payout $" and the next ", ".
                            string FinishAmount = CommonFunctions.GetBetween(LineText.Replace("€", "$"), ", payout $", ", ", false).Replace("$", "");
                            // The rebuy cost is the text after "-" inside "rebuys(...)":
                            // "(7-$7.00)" gives 7.00. The count before "-" is not used.
                            string RebuyAmount = CommonFunctions.GetBetween(CommonFunctions.GetBetween(LineText.Replace("€", "$"), ", rebuys", ")", false), "-", "", false).Replace("$", "");
                            string AddonAmount = CommonFunctions.GetBetween(CommonFunctions.GetBetween(LineText.Replace("€", "$"), ", addons", ")", false), "-", "", false).Replace("$", "");

                            decimal FinishPosition = 0;
                            decimal RebuyCost = 0;
                            decimal AddonCost = 0;

                            decimal.TryParse(FinishAmount, out FinishPosition);
                            decimal.TryParse(RebuyAmount, out RebuyCost);
                            decimal.TryParse(AddonAmount, out AddonCost);

                            // now add the detail lines
                            handLines.Add(new HandLine(PlayerName, "TourneyFinished", Convert.ToDecimal(Place), ""));
                            handLines.Add(new HandLine(PlayerName, "TourneyWinnings", FinishPosition, ""));
                            // A TourneyRebuys line is added only when rebuys plus add-ons cost
                            // more than 0.
                            if ((RebuyCost + AddonCost) > 0)
                                handLines.Add(new HandLine(PlayerName, "TourneyRebuys", (RebuyCost + AddonCost), ""));
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }


        /// <summary>
        /// Applies the same line rules as ProcessSummaryVersion2 but appends XML fragments to
        /// DetailLines. The place is written as escaped text exactly as found. Winnings are written
        /// with two decimals, so 13.88 stays "13.88" and 5 becomes "5.00".
        /// </summary>
        public static void ProcessSummary(List<string> Lines, ref StringBuilder DetailLines)
        {
            try
            {
                for (int i = 0; i < Lines.Count; i++)
                {
                    string LineText = Lines[i].Trim();

                    // Start-time lines are excluded here because they also contain ": ".
                    if (LineText.Contains("Start Time: "))
                    {

                    }

                    else if (LineText.Contains(": "))
                    {
                        try
                        {
                            // 2: $14.21 - Player, payout $14.21, rebuys(0-$0.00), addons(0-$0.00)
                            // 3: Player, payout €13.88, rebuys(7-€7.00), addons(3-€3.00)

                            string Place = LineText.Substring(0, LineText.IndexOf(": "));

                            string PlayerName = CommonFunctions.GetBetween(LineText, ": ", ", ", false);
                            string FinishAmount = CommonFunctions.GetBetween(LineText.Replace("€", "$"), ", payout $", ", ", false).Replace("$", "");
                            string RebuyAmount = CommonFunctions.GetBetween(CommonFunctions.GetBetween(LineText.Replace("€", "$"), ", rebuys", ")", false), "-", "", false).Replace("$", "");
                            string AddonAmount = CommonFunctions.GetBetween(CommonFunctions.GetBetween(LineText.Replace("€", "$"), ", addons", ")", false), "-", "", false).Replace("$", "");

                            decimal FinishPosition = 0;
                            decimal RebuyCost = 0;
                            decimal AddonCost = 0;

                            decimal.TryParse(FinishAmount, out FinishPosition);
                            decimal.TryParse(RebuyAmount, out RebuyCost);
                            decimal.TryParse(AddonAmount, out AddonCost);

                            // now add the detail lines
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"TourneyFinished\" Amount=\"" + EscapeXmlAttribute(Place.ToString()) + "\"/>\n");
                            DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"TourneyWinnings\" Amount=\"" + FinishPosition.ToString("0.00") + "\"/>\n");
                            if ((RebuyCost + AddonCost) > 0)
                                DetailLines.Append("<DetailLine PlayerName=\"" + EscapeXmlAttribute(PlayerName) + "\" Action=\"TourneyRebuys\" Amount=\"" + (RebuyCost + AddonCost).ToString() + "\"/>\n");
                        }
                        catch { }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds a DateTime from text shaped like "yyyy-MM-dd HH:mm:ss", taking the first
        /// space-separated token as the date and the second as the time. Missing tokens or parts
        /// throw IndexOutOfRangeException, and non-numbers throw FormatException; the header try
        /// catches both. The result has DateTimeKind.Unspecified, and no time zone is applied.
        /// </summary>
        private static DateTime GetStartDateFromAbsoluteString(string DateString)
        {
            string[] TempArray = DateString.Split(' ');

            string[] DateParts = TempArray[0].Split('-');
            string[] TimeParts = TempArray[1].Split(':');

            // Fractional seconds are dropped: "07.250" becomes "07".
            if (TimeParts[2].Contains(".")) TimeParts[2] = TimeParts[2].Substring(0, TimeParts[2].IndexOf("."));

            DateTime TheDate = new DateTime(
                int.Parse(DateParts[0]), int.Parse(DateParts[1]), int.Parse(DateParts[2]),
                int.Parse(TimeParts[0]), int.Parse(TimeParts[1]), int.Parse(TimeParts[2])
                );
            return TheDate;
        }

        /// <summary>
        /// Sets every value to 0 but keeps the keys, so later indexer updates for seated players
        /// still find their entries. The keys are copied first so that values are changed outside
        /// the enumeration of the dictionary.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> list = new List<string>();
            foreach (KeyValuePair<string, decimal> entry in playerPutInThisStreet)
            {
                list.Add(entry.Key);
            }
            for (int i = 0; i < list.Count; i++)
            {
                playerPutInThisStreet[list[i]] = 0;
            }
        }

        /// <summary>
        /// Returns the lowest seat from 1 to 10 not in PlayersAtSeats; with seats 1, 2 and 4 taken
        /// it returns 3. When all ten are taken it returns 1, and the caller's Add for that seat
        /// then throws into its catch.
        /// </summary>
        private static int GetAvailableSeatForLateJoiner(Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            for (int i = 1; i < 11; i++)
            {
                if (!PlayersAtSeats.ContainsKey(i)) return i;
            }
            return 1;
        }
    }
}

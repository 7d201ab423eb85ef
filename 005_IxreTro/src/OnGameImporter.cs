/*
 * Turns one hand from a site's plain-text hand history into normalized records for the rest of the
 * program. ProcessHandNewFormat and ProcessHandNewFormatVersion2 make the same single pass over
 * the text. They normalize line breaks and currency marks, send each line to the first branch
 * whose pattern it matches, and keep per-player seats, stacks and amounts put in, per street and
 * in total, in local dictionaries. After the pass both work out an uncalled-bet return and a stack
 * for players seated with zero. For tournaments they also estimate the field size and produce
 * finishing positions and prize amounts. The first method writes the result as an XML HandDetails
 * document with a raw DetailLines block, while the second fills a HandLine list and a
 * HandDetailSection passed back through out parameters, and small static helpers parse dates and
 * month names, reset and snapshot street amounts, and record pot winnings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Globalization;
using System.Threading;
using System.IO;

namespace IxreTro
{
    public partial class OnGameImporter
    {
        /// <summary>
        /// Fixed identity values for this importer, exposed as static read-only properties;
        /// SiteName holds the same text that both parsers store in handDetails.SiteName.
        /// </summary>
        public static string SiteName { get { return "On Game"; } }
        public static Int32 SiteID { get { return 9; } }
        public static string SiteShortName { get { return "ONG"; } }

        /// <summary>
        /// Three game-title phrases joined into one string with "||" between them.
        /// </summary>
        public static string HandSplitText { get { return "Texas Hold'em ||Omaha Hold'e||Omaha Hi $"; } }
        /// <summary>
        /// The same "***** History for hand " prefix that both parsers treat as the header line of
        /// a hand; GetGameNumberNewFormat reads the hand number right after it.
        /// </summary>
        public static string HandSplitTextNewFormat { get { return "***** History for hand "; } }

        /// <summary>
        /// Public static field, so one value is shared by every caller in the process; it starts as
        /// an empty string.
        /// </summary>
        public static string ModifiedHand = "";


		#region Parsing

        /// <summary>
        /// Returns "\n" whatever text it is given. The parsers call it only after turning each
        /// "\r\n" into "\n", so splitting on its result separates every line of a normalized hand.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
			return "\n";
        }

        /// <summary>
        /// Makes text fit for a double-quoted XML attribute that is built by string concatenation
        /// and later written raw. The ampersand is replaced first; replacing it last would turn the
        /// "&amp;" of an already produced "&amp;quot;" into "&amp;amp;quot;". For example, a name
        /// A&amp;"B becomes A&amp;amp;&amp;quot;B. Apostrophes and "&gt;" are left as they are,
        /// which a double-quoted attribute allows.
        /// </summary>
        private static string EscapeAttribute(string value)
        {
            return value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
        }

        /// <summary>
        /// Reads the hand number from a header. It takes the text after "***** History for hand R"
        /// up to the next space, or after the same prefix with T when no R form is present, and
        /// removes every dash. For example, a header beginning "***** History for hand R12-345 "
        /// gives "12345".
        /// </summary>
        public static string GetGameNumberNewFormat(string Hand, string Filename)
        {
            string retVal = "";
            if (Hand.Contains("***** History for hand R")) retVal = CommonFunctions.GetBetween(Hand, "***** History for hand R", " ", false).Replace("-", "");
            else retVal = CommonFunctions.GetBetween(Hand, "***** History for hand T", " ", false).Replace("-", "");
            return retVal;
        }
        /// <summary>
        /// Reads the hand number from the text after "Hand #P", or after "Hand #T" when there is no
        /// P form, up to the end of that line, with dashes removed. When neither marker occurs the
        /// result stays empty.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            string retVal = "";
            if (Hand.Contains("Hand #P")) retVal = CommonFunctions.GetBetweenStoppingAtLineBreak(Hand, "Hand #P", "", false).Replace("-", "");
            else if (Hand.Contains("Hand #T")) retVal = CommonFunctions.GetBetweenStoppingAtLineBreak(Hand, "Hand #T", "", false).Replace("-", "");
            return retVal;
        }

        /// <summary>
        /// Parses one hand and returns it as an XML HandDetails document whose DetailLines child
        /// holds one DetailLine element per seat, post, action, board deal, show, win, return and
        /// tournament result. It returns "INVALID_GAME" for play-money or five-card draw tables,
        /// and an empty string when HandDetails reports an error or the XML writing throws. The
        /// header and Table lines must come before the action lines, because actions look players
        /// up in the dictionaries the Seat lines fill and blind labelling compares against the
        /// blinds read from the Table line.
        /// </summary>
        public static string ProcessHandNewFormat(string Hand, string Filename)
        {
            // Makes decimal.Parse and ToString use "." for decimals and gives English month names
            // in the HandDate format whatever the machine's settings; the culture is not restored,
            // so it stays in effect on the calling thread after this method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

            // Collects the hand-built DetailLine elements. They are later written into the XML
            // with WriteRaw, which does no escaping, so player names and card text are escaped as
            // each line is appended.
            StringBuilder sbDetailLines = new StringBuilder();
            HandDetails handDetails = new HandDetails();
            handDetails.SiteName = "On Game";

            // Set once the "Summary:" line is reached; from then on Seat lines are no longer read
            // as seating and instead reach the show-down branch that reads shown cards.
            bool CheckForRake = false;
            // Marks that a small blind has been seen, so a later big-blind line carrying the
            // small-blind amount is not relabelled as the small blind.
            bool SBJustPosted = false;
            // Becomes true when the first big blind is recorded as PostedBB; after that, every
            // big-blind line that is not relabelled as a small blind is recorded as PostedBlind.
            bool FirstBlindPosted = false;
            // Text of the header after "hand ", asterisks removed. It supplies the tournament
            // number on the Table line and, once it is not empty, lets the end-of-hand line stop
            // the loop.
            string sHandString = "";
            // Name of the player whose hole cards are shown on a "Dealing to" line; the
            // DidPlayerBuyIn bookkeeping leaves this player out.
            string sHandCheck = "";
            
            // Seat number to PlayerSeat, with the reverse name-to-seat map below; both are filled
            // together from each Seat line, so a call or raise reaches a player's starting stack
            // through name, then seat, then PlayerSeat.
            Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, int> SeatNumberForPlayer = new Dictionary<string, int>();
            // Amount each player has put in on the current street. It is zeroed when a flop, turn
            // or river line arrives, and raise-to figures are turned into added amounts with it.
            Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
            // Copy of the street amounts from the most recent street on which anyone put money in;
            // after the pass it decides which player gets an uncalled bet back.
            Dictionary<string, decimal> PlayerPutInLastStreetWithAction = new Dictionary<string, decimal>();
            // Everything each player put in over the whole hand, including antes and dead blinds.
            // It caps calls and raises at the starting stack, gives the pot size, feeds the finish
            // calculation and picks out zero-stack players for the stack rewrite.
            Dictionary<string, decimal> PlayerPutInTotal = new Dictionary<string, decimal>();
            // Starting stacks by name, passed to the finish calculation and walked for the Double
            // or Nothing results.
            Dictionary<string, decimal> StackAtHandStart = new Dictionary<string, decimal>();
            // Total taken from pots by each player, plus any uncalled amount returned after the
            // pass.
            Dictionary<string, decimal> PlayerWinnings = new Dictionary<string, decimal>();
            // A name is added when a player other than sHandCheck posts, checks, calls, bets or
            // raises, and removed when that player folds, shows, wins a pot or has hole cards
            // shown on a "Dealing to" line.
            List<string> DidPlayerBuyIn = new List<string>();
            // Each street's dealing line is handled only the first time it appears; the flags also
            // tell the rake estimate whether the hand reached a board.
            bool FlopDealt = false, TurnDealt = false, RiverDealt = false;
            // Sum of all starting stacks, used after the pass to estimate the tournament field
            // size when the header gave none.
            decimal TotalBuyIns = 0;
            // Rake printed on a "Rake taken:" line; zero when absent or unparsable. It caps the
            // estimated rake.
            decimal dRake = 0; 

            // Line endings are made uniform before anything else, so the split on "\n" leaves no
            // trailing "\r" that would defeat the EndsWith tests for " folds" and " checks".
            Hand = Hand.Replace("\r\n", "\n");
            // The euro sign or any of the other listed sequences marks a euro hand, and each of
            // them is then replaced with "$", so amount parsing further down only has to strip
            // "$". A Ł marks GBP and is replaced the same way; a hand with neither keeps the
            // currency HandDetails starts with.
            if (Hand.Contains("€") || Hand.Contains("â‚¬") || Hand.Contains("Ă˘â€šÂ¬") || Hand.Contains("\x80") || Hand.Contains("ďż˝") || Hand.Contains("Ђ") || Hand.Contains("ï¿½"))
            {
                handDetails.Currency = CurrencyType.Currency_Euro;
                Hand = Hand.Replace("Ă˘â€šÂ¬", "$").Replace("€", "$").Replace("â‚¬", "$").Replace("\x80", "$").Replace("ďż˝", "$").Replace("Ђ", "$").Replace("ï¿½", "$");
            }
            else if (Hand.Contains("Ł"))
            {
                handDetails.Currency = CurrencyType.Currency_GBP;
                Hand = Hand.Replace("Ł", "$");
            }
            if (Hand.Contains("�"))
            {
                if(Hand.Substring(0,200).Contains("�")) handDetails.Currency = CurrencyType.Currency_Euro;
                Hand = Hand.Replace("�", "$");
            }

            string LineBreak = GetLineBreak(Hand);
            // Empty entries are dropped, so blank lines never reach the branches below.
            string[] HandLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);
        

            // A configured default sub-site is applied only when it is not DotCom and the hand is
            // not in USD; every other hand is filed under DotCom. The same rule runs again before
            // output if SubSite is still 0.
            if (Configuration.DefaultSubSiteOngame != SubSiteType.DotCom && handDetails.Currency != CurrencyType.Currency_USD)
                handDetails.SubSite = Configuration.DefaultSubSiteOngame; else
                handDetails.SubSite = SubSiteType.DotCom;

            int HandLineNumber;
            // Single pass over the lines. Each line goes to the first branch whose test it passes
            // and to no other, so the order of the tests matters: a Seat line before "Summary:" is
            // seating while the same shape after it is a show-down line, and the header test comes
            // first so header text is never read as an action.
            for (HandLineNumber = 0; HandLineNumber < HandLines.Length; HandLineNumber++)
            {
                // Dropping " [all in]" keeps the amount at the end of the line and lets the
                // EndsWith tests match lines that carried the marker.
                string CurLine = HandLines[HandLineNumber].Replace(" [all in]","");

                // Header line: it carries the hand number and, for tournaments, the type id, the
                // quoted description and the printed buy-in.
                if (CurLine.Contains("***** History for hand "))
                {
                    if (CurLine.Contains("***** History for hand R")) handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** History for hand R", " ", false).Replace("-", "");
                    else handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** History for hand T", " ", false).Replace("-", "");
                    // Keeps the rest of the header after "hand " with asterisks stripped and
                    // trimmed; the Table branch later takes the tournament number out of it.
                    sHandString = CommonFunctions.GetBetween(CurLine, "hand ", "", false).Replace("*", "").Trim();

                    // Any header that mentions TOURNAMENT is treated as a tournament; the rest of
                    // this block works out buy-in, fee, type and field size.
                    if (CurLine.Contains("TOURNAMENT"))
                    {
                        handDetails.IsTourney = true;

                        // The type id is the text after one of the S-, O- or R- prefixes up to the
                        // next dash, tried in that order; "(TOURNAMENT: S-970-" followed by more
                        // text gives "970". The quoted-name form below is tried only when all
                        // three fail.
                        string _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "(TOURNAMENT: S-", "-", false);
                        if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "(TOURNAMENT: O-", "-", false);
                        if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "(TOURNAMENT: R-", "-", false);


                        // Use the TOURNAMENT IDs (which are static) instead of the GameName because the GameName can change if the tourney name changes. 
                        if (_OnGameTournyType == "")
                        {
                            //(TOURNAMENT: "Loterie PokerStars (Platinum Star 150 EUR) 27 Players, buy-in: €9.00 + €1.50", R-2750549799)
                            _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "\", S-", "-", false);
                            if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "\", O-", "-", false);
                            if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "\", R-", "-", false);
                        }
                        // A quoted description may end with the field size, as in "… - 9 Players".
                        // That number sets TourneySize and a table count of 1 for up to 10
                        // players, 2 for up to 20 and 3 above, so 18 gives 2 and 27 gives 3.
                        if (CurLine.Contains("TOURNAMENT: \"") && CurLine.Contains("\", "))
                        {
                            string sTourneySizeDesc = CommonFunctions.GetBetween(CurLine, "TOURNAMENT: \"", "\", ", false);

                            if (sTourneySizeDesc.EndsWith(" Players") && sTourneySizeDesc.Contains(" - "))
                            {
                                string sTSN = CommonFunctions.GetBetween(sTourneySizeDesc, " - ", " Players", false);
                                Int32 _tsz = 0;
                                // The Table branch later resets the table count to 1 unless the
                                // values are exactly 30 players on 3 tables, so the 2 or 3 set
                                // here usually does not last.
                                if (Int32.TryParse(sTSN, out _tsz) && _tsz > 0)
                                {
                                    handDetails.TourneySize = _tsz;
                                    if (_tsz > 20) handDetails.TourneyTables = 3;
                                    else if (_tsz > 10) handDetails.TourneyTables = 2;
                                    else handDetails.TourneyTables = 1;
                                }
                            }
                        }

                        // Known type ids map to a fixed buy-in and fee, and some also set the
                        // type, field size or table count. An id that is not listed, or no id at
                        // all, leaves the buy-in at 0 so the printed total below decides the
                        // split.
                        switch (_OnGameTournyType)
                        {
                            //  _970__$1_+_$0.20;                   //          
                            case "970":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _972__$2_+_$0.20;                   //          
                            case "972":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _976__$5_+_$0.50;                   //          
                            case "976":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.50M;
                                break;
                            //  _982__$10_+_$1;                     //          
                            case "982":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1.00M;
                                break;
                            //  _986__$20_+_$2;                     //          
                            case "986":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2.00M;
                                break;
                            //  _991__$30_+_$3;                     //          
                            case "991":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3.00M;
                                break;
                            //  _1401__$100_+_$8;                   //          
                            case "1401":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            //  _1249__$50_+_$4,             // normal extt      500 freebie             ok
                            case "1353":
                            case "1354":
                            case "1249":
                                // Ids 1353, 1354 and 1249 fall through to this one body, giving a
                                // buy-in of 50 and a fee of 4.
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            //  _1258__$100_+_$8;        // normal extt      500 freebie             ok
                            case "1258":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            //  _1266__$200_+_$15        // normal extt      500 freebie             ok
                            case "1266":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;
                            //  _1005__$1_+_$0.20,       // double           500 freebie             ok 
                            //  _978__$2_+_$0.20,        // double           500 freebie             ok               
                            //  _977__$5_+_$0.50,        // double           500 freebie             ok
                            //  _983__$10_+_$1,          // double           500 freebie             ok
                            //  _987__$20_+_$2,          // double           500 freebie             ok
                            //  _992__$30_+_$3,          // double           500 freebie             ok
                            //  _995__$50_+_$4,          // double           500 freebie             ok
                            //  _999__$100_+_$8,         // double           500 freebie             ok
                            //  _1002__$200_+_$15,       // double           500 freebie             ok
                            case "1005":
                                // This run of ids carries the same buy-in and fee figures as their
                                // plain counterparts and also marks the tournament as Double or
                                // Nothing, which later changes how results are written.
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "978":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "977":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "983":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "987":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "992":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "995":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "999":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "1002":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            //  _1070__$1_+_$0.20,       // normal           500 freebie             ok
                            case "1070":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _971__$2_+_$0.20,        // normal           500 freebie             ok
                            case "971":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _1207__$5_+_$0.50,       // normal           500 freebie             ok
                            case "1207":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            //  _981__$10_+_$1,          // normal           500 freebie             ok
                            case "981":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                break;
                            //  _985__$20_+_$2,          // normal           500 freebie             ok
                            case "985":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                break;
                            //  _990__$30_+_$3,          // normal           500 freebie             ok
                            case "990":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                break;
                            //  _1250__$50_+_$4,         // normal           500 freebie             ok
                            case "1250":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            //  _1257__$100_+_$8,        // normal           500 freebie             ok
                            case "1257":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            //  _1265__$200_+_$15,       // normal           500 freebie             ok
                            case "1265":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;
                            //  _1009__$1_+_$0.20,       // double           500 freebie             ok
                            //  _979__$2_+_$0.20,        // double           500 freebie             ok
                            //  _980__$5_+_$0.50,        // double           500 freebie             ok
                            //  _984__$10_+_$1,          // double           500 freebie             ok
                            //  _988__$20_+_$2,          // double           500 freebie             ok
                            //  _989__$30_+_$3,          // double           500 freebie             ok
                            //  _996__$50_+_$4,          // double           500 freebie             ok
                            //  _1000__$100_+_$8,        // double           500 freebie             ok
                            //  _1001__$200_+_$15        // double           500 freebie             ok
                            case "1009":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "979":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "980":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "984":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "988":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "989":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "996":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "1000":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "1001":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            //  _1351_______$50_+_$4,        // double           500 freebie         ok
                            case "1351":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            //  _1011__$1_+_$0.20,       // normal extt      500 freebie             ok
                            //  _1013__$2_+_$0.20,       // normal extt      500 freebie             ok
                            //  _1015__$5_+_$0.50,       // normal extt      500 freebie             ok
                            //  _1017__$10_+_$1,         // normal extt      500 freebie             ok
                            //  _1019__$20_+_$2,         // normal extt      500 freebie             ok
                            //  _1021__$30_+_$3,         // normal extt      500 freebie             ok
                            //  _1252__$50_+_$4,         // normal extt      500 freebie             ok
                            //  _1260__$100_+_$8,        // normal extt      500 freebie             ok
                            //  _1268__$200_+_$15        // normal extt      500 freebie             ok
                            case "1011":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1013":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1015":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            // This id depends on the printed total, parsed as double and compared
                            // within 0.009: about 1.2 gives 1 + 0.2 and about 11 gives 10 + 1. Any
                            // other positive total leaves the buy-in at 0 for the printed-total
                            // logic below, and a header without "buy-in: $" at all gets 10 + 1.
                            case "1017":
                                if (CurLine.Contains("buy-in: $"))
                                {
                                    string _BuyIn = CommonFunctions.GetBetween(CurLine, "buy-in: $", ")", true);
                                    double dTe = 0;
                                    if (double.TryParse(_BuyIn, out dTe) && dTe > 0)
                                    {
                                        if (Math.Abs(dTe - 1.2) < 0.009)
                                        {
                                            handDetails.TourneyBuyin = 1M;
                                            handDetails.TourneyEntryFee = 0.2M;
                                        }
                                        else if (Math.Abs(dTe - 11) < 0.009)
                                        {
                                            handDetails.TourneyBuyin = 10M;
                                            handDetails.TourneyEntryFee = 1M;
                                        }
                                    }
                                }
                                else
                                {
                                    handDetails.TourneyBuyin = 10;
                                    handDetails.TourneyEntryFee = 1;
                                }
                                break;
                            case "1019":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                break;
                            case "1021":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                break;
                            case "1252":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            case "1260":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            case "1268":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;

                            //  _1010__$1_+_$0.20
                            //  _1012__$2_+_$0.20
                            //  _1014__$5_+_$0.50
                            //  _1016__$10_+_$1
                            //  _1018__$20_+_$2
                            //  _1020__$30_+_$3
                            //  _1251__$50_+_$4
                            //  _1259__$100_+_$8
                            //  _1267__$200_+_$15
                            case "1010":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1012":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1014":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            case "1016": // ok normal
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                break;
                            case "1018": // ok normal
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                break;
                            case "1020": // ok normal
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                break;
                            case "1251":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            case "1259":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            case "1267":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;

                            //  _1443__$100_+_$8;                   //          ok
                            case "1443":
                                // These ids fix a field of 5 on one table, which the payout step
                                // later pays at 3.5 and 1.5 times the buy-in.
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                handDetails.TourneySize = 5;
                                handDetails.TourneyTables = 1;
                                break;
                            //  _1358__$50_+_$4,         // normal               500 freebie         ok
                            case "1358":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneySize = 5;
                                handDetails.TourneyTables = 1;
                                break;
                            //  _1966__$5_+_$0.50
                            //  _2134__$2_+_$0.20,       // normal               500 freebie         ok
                            //  _3296__$1_+_$0.20,       // normal               500 freebie         ok
                            case "1966":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            case "2134":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "3296":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _5312__$5_+_$0.50,       // turbo                500 freebie         ok
                            case "5312":
                                // The one id here that sets 30 players on 3 tables; that pair
                                // survives the table reset in the Table branch and selects the
                                // six-place payout.
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                handDetails.TourneySize = 30;
                                handDetails.TourneyTables = 3;
                                handDetails.TourneyType = "Turbo";
                                break;

                            //  _1910__$54.4_+_$5.6,      // normal              5000 freebie        ok
                            case "1910":
                                // The M suffix keeps 54.4 and 5.6 as exact decimal values, so
                                // buy-in plus fee compares exactly against a printed total of 60.
                                handDetails.TourneyBuyin = 54.4M;
                                handDetails.TourneyEntryFee = 5.6M;
                                break;
                            //  _2127__$91_+_$9
                            case "2127":
                                handDetails.TourneyBuyin = 91;
                                handDetails.TourneyEntryFee = 9;
                                break;
                            //  _3364__31.5_+_$3.50;      // normal              100 million freebie ok
                            case "3364":
                                handDetails.TourneyBuyin = 31.5M;
                                handDetails.TourneyEntryFee = 3.5M;
                                break;
                        }

                        // The printed total is read from ", buy-in: $" up to the next ")". The
                        // currency sign was turned into "$" when the hand was loaded. An empty
                        // value skips both branches. A value that is not a number is treated
                        // as empty, so both branches are skipped.
                        string sBuyIn = CommonFunctions.GetBetween(CurLine, ", buy-in: $", ")", false);
                        decimal dParsedBuyIn;
                        if (!decimal.TryParse(sBuyIn, out dParsedBuyIn)) sBuyIn = "";
                        // With a split already chosen, it is kept only when buy-in plus fee equals
                        // the printed total. A split that does not add up is replaced by a fee of
                        // one tenth of the total, cut down to whole cents, and a buy-in of the
                        // rest.
                        if (sBuyIn != "" && handDetails.TourneyBuyin != 0)
                        {
                            decimal dBi = decimal.Parse(sBuyIn);
                            if (handDetails.TourneyBuyin + handDetails.TourneyEntryFee != dBi)
                            {
                                // Guard against multiplication results that have too many decimals.
                                decimal dRemainderPct = (decimal)((int)((dBi / 10) * 100) / 100M);
                                handDetails.TourneyEntryFee = dRemainderPct;
                                handDetails.TourneyBuyin = dBi - handDetails.TourneyEntryFee;
                            }
                        }
                        else if (sBuyIn != "" && handDetails.TourneyBuyin == 0)
                        {
                            // With no split chosen yet, the printed total is split here: first by
                            // a fixed table for ultra turbo names, then by a list of known totals,
                            // then by a rule that depends on the sub-site.
                            decimal dTotalBuyIn = decimal.Parse(sBuyIn);

                            string subTourneyTest = CommonFunctions.GetBetween(CurLine, "TOURNAMENT: \"", "\", ", false).ToLower();

                            // Ultra turbo descriptions with one of five known totals get a fixed
                            // buy-in and fee; any other total leaves the buy-in at 0 and falls
                            // through to the rules below.
                            if (subTourneyTest.Contains("ultra turbo"))
                            {
                                if (dTotalBuyIn == 1) { handDetails.TourneyBuyin = 0.91M; handDetails.TourneyEntryFee = 0.09M; }
                                else if (dTotalBuyIn == 3) { handDetails.TourneyBuyin = 2.79M; handDetails.TourneyEntryFee = 0.24M; }
                                else if (dTotalBuyIn == 6.5M) { handDetails.TourneyBuyin = 6.05M; handDetails.TourneyEntryFee = 0.45M; }
                                else if (dTotalBuyIn == 28) { handDetails.TourneyBuyin = 26.3M; handDetails.TourneyEntryFee = 1.7M; }
                                else if (dTotalBuyIn == 100) { handDetails.TourneyBuyin = 94.5M; handDetails.TourneyEntryFee = 5.5M; }
                            }

                            // The empty branch ends the chain once the ultra turbo table has set a
                            // buy-in, so none of the later rules overwrite it.
                            if (handDetails.TourneyBuyin > 0) // Do nothing 
                            {
                            }
                            else if (dTotalBuyIn == 1.2M)
                            {
                                // Known totals and their fixed splits: 1.2 is 1 + 0.2, 54 is 50 +
                                // 4, 108 is 100 + 8, 215 is 200 + 15, 320 is 300 + 20 and 525 is
                                // 500 + 25.
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                            }
                            else if (dTotalBuyIn == 54)
                            {
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                            }
                            else if (dTotalBuyIn == 108)
                            {
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                            }
                            else if (dTotalBuyIn == 215)
                            {
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                            }
                            else if (dTotalBuyIn == 320)
                            {
                                handDetails.TourneyBuyin = 300;
                                handDetails.TourneyEntryFee = 20;
                            }
                            else if (dTotalBuyIn == 525)
                            {
                                handDetails.TourneyBuyin = 500;
                                handDetails.TourneyEntryFee = 25;
                            }
                            else if (handDetails.SubSite == SubSiteType.DotFr)
                            {
                                // On the DotFr sub-site the fee is a tenth of the total: a total
                                // of 10 gives a fee of 1 and a buy-in of 9.
                                handDetails.TourneyEntryFee = dTotalBuyIn / 10;
                                handDetails.TourneyBuyin = dTotalBuyIn - handDetails.TourneyEntryFee;
                            }
                            else
                            {
                                // Elsewhere the fee first becomes one eleventh of the total and
                                // the buy-in the rest. If that fee has more than two decimals
                                // while a tenth of the total fits in whole cents, the fee becomes
                                // that tenth and the buy-in is set to the whole total.
                                handDetails.TourneyEntryFee = dTotalBuyIn / 11;
                                handDetails.TourneyBuyin = dTotalBuyIn - handDetails.TourneyEntryFee;
                                decimal dRemainderPct = dTotalBuyIn / 10;
                                // Both values are cut, not rounded, to two decimals by scaling by
                                // 100, casting to int and dividing back; comparing each with its
                                // cut form tells whether it had more decimals. For 11 the fee is
                                // exactly 1, so 10 + 1 stays. For 2.5 the eleventh 0.22727…
                                // differs from its cut 0.22 while the tenth 0.25 is already in
                                // cents, so the fee becomes 0.25 and the buy-in 2.5.
                                decimal dEntryFee = (decimal)((int)(handDetails.TourneyEntryFee * 100) / 100M);
                                decimal dOfficialRake = (decimal)((int)(dRemainderPct * 100) / 100M);
                                if (handDetails.TourneyEntryFee != dEntryFee && dRemainderPct == dOfficialRake)
                                {
                                    handDetails.TourneyEntryFee = dRemainderPct;
                                    handDetails.TourneyBuyin = dTotalBuyIn;
                                }
                            }
                        }
                    }

                    // The phrase anywhere on the header sets the type too, including for ids the
                    // switch did not know.
                    if (CurLine.Contains("Double or Nothing"))
                        handDetails.TourneyType = "Double or Nothing";

                    // Speed codes are 3 for "ultra turbo", 1 for any other "turbo" and 2
                    // otherwise, compared in lower case. "ultra turbo" is tested first because it
                    // also contains "turbo". This runs for cash-game headers as well, since it
                    // sits outside the tournament block.
                    if (CurLine.ToLower().Contains("ultra turbo")) handDetails.TourneySpeed = 3;
                    else if (CurLine.ToLower().Contains("turbo"))
                        handDetails.TourneySpeed = 1;
                    else
                        handDetails.TourneySpeed = 2;
                }
                else if (CurLine.StartsWith("Start hand: "))
                {
                    // The date follows the 12-character "Start hand: " prefix; a date that fails
                    // to parse throws out of the method, since this branch has no try.
                    string dtstrNewD = CurLine.Substring(12);
                    handDetails.HandDate = GetStartDateFromOnGameStringNewFormat(dtstrNewD);
                }
                else if (CurLine.StartsWith("Table: "))
                {
                    // Table line: it decides whether the hand is accepted and gives the table
                    // name, game, limit and blinds. It reads IsTourney and the buy-in chosen from
                    // the header, so the header must come first; tournaments count as real money
                    // whatever the line says.
                    handDetails.IsRealMoney = CurLine.Contains("Real money") || handDetails.IsTourney;
                    // Both early returns hand back the "INVALID_GAME" marker instead of XML, so
                    // play-money and five-card draw tables yield no detail at all.
                    if (!handDetails.IsRealMoney) return "INVALID_GAME";
                    if (CurLine.Contains("FIVE_CARD_DRAW")) return "INVALID_GAME";
                    // Failures while naming the table or finding the tournament number are
                    // swallowed, and the game and blind parsing after this block still runs.
                    try
                    {
                        // The table name is the text after "Table: " up to " (".
                        handDetails.TableName = CommonFunctions.GetBetween(CurLine, "Table: ", " (", false);
                        if (handDetails.IsTourney)
                        {
                            // First guess at the tournament number: the bracketed part of the
                            // table name.
                            handDetails.TourneyNumber = CommonFunctions.GetBetween(handDetails.TableName, "[", "]", true);
                            string sTourneyNumber = handDetails.TourneyNumber;
                            string sDefaultTourneyNumber = Filename;

                            try
                            {
                                // Turning ")" and ":" into "," gives every prefixed number a comma
                                // after it, so the search from ", S-", ", O-" or ", R-" stops at
                                // the end of the number. For instance "…, S-970-123)" becomes "…,
                                // S-970-123," and yields "970-123", stored as "970123"; with no
                                // match the bracketed value from the table name is kept.
                                sHandString = sHandString.Replace(")", ",").Replace(":", ",");
                                handDetails.TourneyNumber = CommonFunctions.GetBetween(sHandString, ", S-", ",", false);
                                if (handDetails.TourneyNumber == "") handDetails.TourneyNumber = CommonFunctions.GetBetween(sHandString, ", O-", ",", false);
                                if (handDetails.TourneyNumber == "") handDetails.TourneyNumber = CommonFunctions.GetBetween(sHandString, ", R-", ",", false);
                                if (handDetails.TourneyNumber == "") handDetails.TourneyNumber = sTourneyNumber;
                                else
                                {
                                    handDetails.TourneyNumber = handDetails.TourneyNumber.Replace("-", "");
                                    sDefaultTourneyNumber = handDetails.TourneyNumber;
                                }
                            }
                            catch { }

                            handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName);

                            // Only the exact pair of 30 players on 3 tables is kept; every other
                            // tournament is counted as one table, including sizes above 10 read
                            // from the description.
                            if (handDetails.TourneySize != 30 || handDetails.TourneyTables != 3)
                                handDetails.TourneyTables = 1;

                            // With no buy-in from the header, the configured total and rake are
                            // used: a configured total of 11 with a rake of 1 gives a buy-in of 10
                            // and a fee of 1.
                            if (handDetails.TourneyBuyin == 0)
                            {
                                handDetails.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin
                                    - Configuration.DefaultTourneyRake;
                                handDetails.TourneyEntryFee = Configuration.DefaultTourneyRake;
                            }
                        }
                        else
                        {
                            // Cash tables drop a trailing bracketed part when its "[" sits after
                            // the second character, so "Table A [7]" keeps "Table A " before
                            // FixTableName runs.
                            if (handDetails.TableName.LastIndexOf("[") > 1)
                                handDetails.TableName = handDetails.TableName.Substring(0, handDetails.TableName.LastIndexOf("["));

                            handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName);
                        }
                    }
                    catch { }

                    // Any table line without NO_LIMIT or POT_LIMIT is treated as limit.
                    if (CurLine.Contains("NO_LIMIT")) handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    else if (CurLine.Contains("POT_LIMIT")) handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    else handDetails.ThePokerGameType = PokerGameType.LIMHoldem;

                    // OMAHA_HI_LO is tested before OMAHA because the shorter name is contained in
                    // it; a table matching none of the three keeps the game HandDetails started
                    // with.
                    if (CurLine.Contains("TEXAS_HOLDEM")) handDetails.ThePokerGame = PokerGame.TexasHoldem;
                    else if (CurLine.Contains("OMAHA_HI_LO")) handDetails.ThePokerGame = PokerGame.OmahaHiLo;
                    else if (CurLine.Contains("OMAHA")) handDetails.ThePokerGame = PokerGame.Omaha;

                    // Blinds are read from the first "$" to the next ", ": "$0.50/$1, " gives
                    // "0.50/$1", and after removing "$" the parts are 0.50 and 1.
                    string sBlinds = CommonFunctions.GetBetween(CurLine, "$", ", ", false).Replace("$", "");
                    // Without a "$", as with chip amounts, the blinds are read after the last
                    // underscore from the first space to ", ": a line containing "TEXAS_HOLDEM
                    // 10/20, " gives "10/20".
                    if (sBlinds == "")
                    {
                        int iIndex = CurLine.LastIndexOf("_");
                        sBlinds = CommonFunctions.GetBetween(CurLine.Substring(iIndex), " ", ", ", false);
                    }
                    // For limit games both printed figures are halved before being stored: "$2/$4"
                    // gives a small blind of 1 and a big blind of 2. Blind text that does not
                    // split into two numbers throws out of the method, since no try covers this.
                    if (handDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                    {
                        handDetails.SmallBlindAmount = decimal.Parse(sBlinds.Split('/')[0]) / 2;
                        handDetails.BigBlindAmount = decimal.Parse(sBlinds.Split('/')[1]) / 2;
                    }
                    else
                    {
                        handDetails.SmallBlindAmount = decimal.Parse(sBlinds.Split('/')[0]);
                        handDetails.BigBlindAmount = decimal.Parse(sBlinds.Split('/')[1]);
                    }
                }
                else if (CurLine.StartsWith("Button: "))
                {
                    // Skips the first 13 characters and parses the rest as the button's seat; a
                    // line "Button: seat 4" would give 4.
                    handDetails.ButtonSeat = int.Parse(CurLine.Substring(13).Trim());
                }
                else if (CurLine.StartsWith("Seat ") && !CheckForRake)
                {
                    try
                    {
                        string player_name = "";
                        int iSeatNumber = 0;
                        decimal stackSize = 0;
                        // Seating, recognised only before the summary: name between ": " and " (",
                        // seat between "Seat " and ": ", stack inside the parentheses. "Seat 3: P1
                        // (1,500)" gives seat 3 and a stack of 1500.
                        player_name = CommonFunctions.GetBetween(CurLine, ": ", " (", true);
                        iSeatNumber = int.Parse(CommonFunctions.GetBetween(CurLine, "Seat ", ": ", false));
                        string stack = CommonFunctions.GetBetween(CurLine, "(", ")", true);
                        // Commas and "$" are stripped and "K" is read as three zeros, so "2K"
                        // becomes 2000.
                        stack = stack.Replace(",", "").Replace("$", "").Replace("K", "000");
                        stackSize = decimal.Parse(stack);
                        // The Seat detail line is written before the dictionaries are filled. A
                        // duplicate seat number or name makes an Add throw and the catch swallows
                        // it, so that detail line remains while the later dictionaries lack the
                        // entry; a failure before this point skips the player entirely.
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Seat\" SeatNumber=\"" + iSeatNumber.ToString() + "\" StackSize=\"" + stackSize.ToString() + "\"/>\n");
                        PlayerSeat seat = new PlayerSeat();
                        seat.PlayerName = player_name;
                        seat.StackSize = stackSize;
                        seat.SeatNumber = iSeatNumber;
                        PlayersAtSeats.Add(iSeatNumber, seat);
                        SeatNumberForPlayer.Add(seat.PlayerName, iSeatNumber);
                        StackAtHandStart.Add(player_name, seat.StackSize);
                        PlayerPutInThisStreet.Add(player_name, 0);
                        PlayerPutInTotal.Add(player_name, 0);
                        // Adds to the stack sum that later estimates the tournament field size.
                        TotalBuyIns = TotalBuyIns + stackSize;
                    }
                    catch { }
                }
                else if (CurLine.Contains("Dealing pocket cards"))
                {
                    // Marks the start of the deal as its own detail line.
                    sbDetailLines.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                }
                else if (CurLine.Contains("Dealing to "))
                {
                    // Only a line with cards inside the brackets counts: it names sHandCheck, and
                    // the dealt cards are written with commas and spaces removed.
                    string player_name = CommonFunctions.GetBetween(CurLine, "Dealing to ", ": [", true);
                    string sCards = CommonFunctions.GetBetween(CurLine, "[", "]", true).Replace(",", "").Replace(" ", "");
                    if (sCards != "")
                    {
                        sHandCheck = player_name;
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"HeroCards\" Cards=\"" + EscapeAttribute(sCards) + "\" />\n");
                        if (DidPlayerBuyIn.Contains(sHandCheck)) DidPlayerBuyIn.Remove(sHandCheck);
                    }
                }
                else if (CurLine.StartsWith("--- Dealing flop ") && !FlopDealt)
                {
                    // Each new street first snapshots the previous street's amounts, if anything
                    // was put in, and then zeroes them, so raise-to figures on the new street
                    // start from 0.
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    // Flop cards are written with spaces and commas removed, so "[Ah, Kd, 2c]"
                    // gives "AhKd2c"; the turn and river branches keep the bracket content as
                    // read.
                    string boardCards = CommonFunctions.GetBetween(CurLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    sbDetailLines.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + EscapeAttribute(boardCards) + "\" />\n");
                    FlopDealt = true;
                }
                else if (CurLine.StartsWith("--- Dealing turn ") && !TurnDealt)
                {
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    string boardCards = CommonFunctions.GetBetween(CurLine, "[", "]", true);
                    sbDetailLines.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + EscapeAttribute(boardCards) + "\" />\n");
                    TurnDealt = true;
                }
                else if (CurLine.StartsWith("--- Dealing river ") && !RiverDealt)
                {
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    string boardCards = CommonFunctions.GetBetween(CurLine, "[", "]", true);
                    sbDetailLines.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + EscapeAttribute(boardCards) + "\" />\n");
                    RiverDealt = true;
                }
                else if (CurLine.EndsWith(" folds"))
                {
                    // The name is everything before " folds".
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" folds"));
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Folds\" />\n");
                    if (DidPlayerBuyIn.Contains(player_name)) DidPlayerBuyIn.Remove(player_name);
                }
                else if (CurLine.Contains(" calls "))
                {
                    // The name is everything before " calls"; the amount is the rest of the line
                    // after " calls " with "$" and commas removed and "K" read as three zeros.
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" calls"));
                    string callAmountText = CommonFunctions.GetBetween(CurLine, " calls ", "", true).Replace("$", "").Replace("K", "000");
                    callAmountText = callAmountText.Replace(",", "");
                    decimal amt = decimal.Parse(callAmountText);
                    decimal playerStack = PlayersAtSeats[SeatNumberForPlayer[player_name]].StackSize;
                    // A call is capped so the player's total never passes the starting stack:
                    // stack 100, 80 already in, a call of 30 is recorded as 20. A stack of 0 skips
                    // the cap. The lookups and parse here have no try, so an unseated name or a
                    // bad amount throws out of the method.
                    if ((amt + PlayerPutInTotal[player_name]) > playerStack && playerStack > 0) amt = playerStack - PlayerPutInTotal[player_name];
                    PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + amt;
                    PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + amt;
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Calls\" Amount=\"" + amt.ToString() + "\"/>\n");
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.EndsWith(" checks"))
                {
                    // A check puts nothing in and only updates the DidPlayerBuyIn list.
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" checks"));
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Checks\"/>\n");
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.Contains(" raises "))
                {
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" raises "));
                    // A space is appended to the line so a raise-to figure at the very end still
                    // has a space after it for the search to stop at.
                    string raiseToText = CommonFunctions.GetBetween(CurLine + " ", " to ", " ", true).Replace("$", "");

                    raiseToText = raiseToText.Replace(",", "").Replace("K", "000");
                    decimal amt = decimal.Parse(raiseToText);
                    // The printed figure is what the player has in on this street after the raise,
                    // so the amount added is that figure minus what is already in: with a big
                    // blind of 2 posted, "raises to 6" adds 4. The same stack cap as for calls
                    // follows.
                    decimal tba = amt - PlayerPutInThisStreet[player_name];
                    decimal playerStack = PlayersAtSeats[SeatNumberForPlayer[player_name]].StackSize;
                    if ((tba + PlayerPutInTotal[player_name]) > playerStack && playerStack > 0) tba = playerStack - PlayerPutInTotal[player_name];
                    PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + tba;
                    PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + tba;
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Raises\" Amount=\"" + tba.ToString() + "\"/>\n");
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.Contains(" bets "))
                {
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" bets"));

                    string betAmountText = CommonFunctions.GetBetween(CurLine, " bets ", "", false).Replace("$", "");

                    betAmountText = betAmountText.Replace(",", "").Replace("K", "000");
                    // A bet is taken as printed and added to both the street and total amounts,
                    // without the stack cap used for calls and raises.
                    decimal pi = decimal.Parse(betAmountText);
                    PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + pi;
                    PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + pi;
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Bets\" Amount=\"" + pi.ToString() + "\"/>\n");
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.Contains(" won by"))
                {
                    // Pot lines: if no second "(" appears after the first, there is one winner and
                    // the line goes straight to AddOngameWinnings; otherwise the pot was shared.
                    if (!CurLine.Substring(CurLine.IndexOf("(") + 2).Contains("("))
                        AddOngameWinnings(sbDetailLines, PlayerWinnings, CurLine);
                    else
                    {
                        // Shared pots are cut at each ")": "Main pot: $10 won by P1 ($6), P2 ($4)"
                        // becomes "Main pot: $10 won by P1 ($6" and ", P2 ($4". Each share is
                        // rebuilt into a one-winner line so AddOngameWinnings can read it.
                        string[] parts = CurLine.Split(new string[] { ")" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string potPart in parts)
                        {
                            string player_name = "";
                            string potAmount = "";
                            if (potPart.Contains(" won by "))
                            {
                                player_name = CommonFunctions.GetBetween(potPart, " won by ", " (", false);
                                // The first part names its winner after " won by "; " High" and "
                                // Low" are removed so a split-pot amount such as "$4 High" parses.
                                potAmount = CommonFunctions.GetBetween(potPart, "(", "", false).Replace(" High", "").Replace(" Low", "");
                                AddOngameWinnings(sbDetailLines, PlayerWinnings, "Main pot: 0 won by " + player_name + " (" + potAmount + ")");
                            }
                            else
                            {
                                // Later parts name their winner after ", ".
                                player_name = CommonFunctions.GetBetween(potPart, ", ", " (", false);
                                potAmount = CommonFunctions.GetBetween(potPart, "(", "", false).Replace(" High", "").Replace(" Low", "");
                                AddOngameWinnings(sbDetailLines, PlayerWinnings, "Main pot: 0 won by " + player_name + " (" + potAmount + ")");
                            }
                            if (DidPlayerBuyIn.Contains(player_name)) DidPlayerBuyIn.Remove(player_name);
                        }
                    }
                }
                else if (CurLine.Contains("Rake taken:"))
                {
                    // A failed parse leaves dRake at 0, which turns the cap on the rake estimate
                    // off.
                    decimal.TryParse(CommonFunctions.GetBetween(CurLine, "Rake taken:", "", true).Replace("$", ""), out dRake);
                }
                else if (CurLine.Contains(" posts ante "))
                {
                    try
                    {
                        // Antes go into the total only, not the street amount, so they never count
                        // toward an uncalled bet; handDetails.Ante keeps the largest ante seen. A
                        // line that fails to parse is skipped.
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts ante"));
                        string bigBlindAmount = CommonFunctions.GetBetween(CurLine, "ante ", "", true).Replace("$", "").Replace("K", "000");
                        decimal bba = decimal.Parse(bigBlindAmount);
                        if (bba > handDetails.Ante) handDetails.Ante = bba;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + bba;
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"PostedAnte\" Amount=\"" + bba.ToString() + "\"/>\n");
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch { }
                }
                else if (CurLine.Contains(" posts small blind "))
                {
                    try
                    {
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts small"));
                        string sba = CommonFunctions.GetBetween(CurLine, "blind (", ")", true).Replace("$", "").Replace("K", "000");
                        decimal sba_ = decimal.Parse(sba);
                        // The small blind counts toward the street and the total and sets
                        // SBJustPosted.
                        SBJustPosted = true;
                        PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + sba_;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + sba_;
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"PostedSB\" Amount=\"" + sba_.ToString() + "\"/>\n");
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch
                    {
                    }
                }
                else if (CurLine.Contains(" posts big blind "))
                {
                    try
                    {
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts big"));
                        string bba = CommonFunctions.GetBetween(CurLine, "blind (", ")", true).Replace("$", "").Replace("K", "000");
                        decimal bba_ = decimal.Parse(bba);
                        PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + bba_;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + bba_;
                        // Big-blind lines are labelled by context: with no small blind seen yet,
                        // an amount equal to the table's small blind is written as PostedSB;
                        // otherwise the first becomes PostedBB and later ones PostedBlind. With
                        // blinds 1/2 and no small-blind line, a big-blind line of 1 is written as
                        // PostedSB and a following one of 2 as PostedBB.
                        if (!SBJustPosted && bba_ == handDetails.SmallBlindAmount)
                        {
                            SBJustPosted = true;
                            sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"PostedSB\" Amount=\"" + bba_.ToString() + "\"/>\n");
                        }
                        else if (FirstBlindPosted) sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"PostedBlind\" Amount=\"" + bba_.ToString() + "\"/>\n");
                        else
                        {
                            sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"PostedBB\" Amount=\"" + bba_.ToString() + "\"/>\n");
                            FirstBlindPosted = true;
                        }
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch
                    {
                    }
                }
                else if (CurLine.Contains(" posts dead blind "))
                {
                    try
                    {
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts dead"));
                        string dba = CommonFunctions.GetBetween(CurLine, "blind (", ")", true).Replace("$", "").Replace("K", "000");
                        decimal dba_ = decimal.Parse(dba);
                        // Dead blinds go into the total only. When the table's small and big
                        // blinds are equal and not zero, the amount is replaced by the big blind
                        // whatever was printed.
                        if (handDetails.SmallBlindAmount == handDetails.BigBlindAmount && handDetails.BigBlindAmount != 0)
                            dba_ = handDetails.BigBlindAmount;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + dba_;
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"PostedDead\" Amount=\"" + dba_.ToString() + "\"/>\n");
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch
                    {
                    }
                }
                else if (CurLine.StartsWith("Seat ") && CurLine.Contains("[") && CurLine.Contains("]"))
                {
                    // Show-down lines after the summary may list several seats; splitting on "Seat
                    // " handles each one, and only parts with bracketed cards are written as
                    // Shows, with commas and spaces removed.
                    string[] parts = CurLine.Split(new string[] { "Seat " }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string seatPart in parts)
                    {
                        if (seatPart.Contains("[") && seatPart.Contains("]"))
                        {
                            string player_name = "";
                            player_name = CommonFunctions.GetBetween(seatPart, ": ", " (", false);
                            string cards = CommonFunctions.GetBetween(seatPart, "[", "]", true).Replace(",", "").Replace(" ", "");
                            sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Shows\" Cards=\"" + EscapeAttribute(cards) + "\"/>\n");
                            if (DidPlayerBuyIn.Contains(player_name)) DidPlayerBuyIn.Remove(player_name);
                        }
                    }
                }
                else if (CurLine.StartsWith("***** End of hand"))
                {
                    // When the header gave no hand number, the end line supplies it the same way,
                    // R form first and T form otherwise.
                    if (handDetails.GameNumber == "")
                    {
                        if (CurLine.Contains("***** End of hand R")) handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** End of hand R", " ", false).Replace("-", "");
                        else handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** End of hand T", " ", false).Replace("-", "");
                        sHandString = CommonFunctions.GetBetween(CurLine, "hand ", "", false).Replace("*", "").Trim();
                    }

                    // Once header text is known the loop stops here, so anything after the end
                    // line is never read.
                    if (sHandString != "")
                    {
                        break;
                    }
                }
                else if (CurLine.StartsWith("Summary:"))
                {
                    // From here on Seat lines are show-down lines rather than seating.
                    CheckForRake = true;
                }
                else
                {
                }
            }

            // Takes the snapshot for the last street, which no later dealing line would otherwise
            // take.
            UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
            decimal TotalPotSize = 0;
            decimal TotalCollected = 0;
            decimal EstimatedRake = 0;
            // Pot size is everything put in; collected is everything won from pots so far.
            foreach (decimal amount in PlayerPutInTotal.Values) TotalPotSize += (decimal)amount;
            foreach (decimal amount in PlayerWinnings.Values) TotalCollected += (decimal)amount;

            // Cash hands that reached a board get a rake estimate of 5% of the pot, at most 5, and
            // at most the printed rake when one was read. A pot of 40 gives 2; a pot of 200 gives
            // 10, capped to 5, and to 3 if 3 was printed. Tournaments and hands that ended before
            // the flop get no estimate.
            if (!handDetails.IsTourney && (FlopDealt || TurnDealt || RiverDealt))
            {
                EstimatedRake = 5 * TotalPotSize / 100;
                if (EstimatedRake > 5) EstimatedRake = 5;
                if (dRake > 0 && EstimatedRake > dRake) EstimatedRake = dRake;
            }
            // When the pot minus the estimate is more than was won, the difference is treated as
            // an uncalled bet.
            if ((TotalPotSize - EstimatedRake) > TotalCollected)
            {
                KeyValuePair<string, decimal> player = new KeyValuePair<string, decimal>();
                KeyValuePair<string, decimal> nextplayer = new KeyValuePair<string, decimal>();
                // Finds the largest and second-largest amounts on the last street with money in,
                // whatever order the dictionary yields them in.
                foreach (KeyValuePair<string, decimal> activebet in PlayerPutInLastStreetWithAction)
                {
                    if (activebet.Value > player.Value)
                    {
                        nextplayer = player;
                        player = activebet;
                    }
                    else if (activebet.Value == player.Value)
                        nextplayer = activebet;
                    else if (activebet.Value > nextplayer.Value)
                        nextplayer = activebet;
                }

                // The top bettor gets back the gap to the runner-up: 50 against 20 returns 30 as a
                // Returned line and counts it as winnings. Equal top amounts set the runner-up to
                // the same value, so nothing is returned.
                if (player.Value > nextplayer.Value)
                {
                    decimal retamt = player.Value - nextplayer.Value;
                    // The name is escaped inline with the same three replacements EscapeAttribute
                    // makes.
                    sbDetailLines.Append("<DetailLine PlayerName=\"" + player.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Returned\" Amount=\"" + retamt.ToString() + "\"/>\n");
                    if (!PlayerWinnings.ContainsKey(player.Key))
                        PlayerWinnings.Add(player.Key, 0);
                    PlayerWinnings[player.Key] = PlayerWinnings[player.Key] + retamt;
                }
            }

            foreach (PlayerSeat ps in PlayersAtSeats.Values) //BuyIns and Rebuys
            {
                // A player seated with a stack of 0 who still put money in gets a stack of 100 big
                // blinds written into their Seat line: with a big blind of 2 the line shows 200.
                // The PlayerSeat and the dictionaries keep 0.
                if (ps.StackSize == 0 && PlayerPutInTotal.ContainsKey(ps.PlayerName) && PlayerPutInTotal[ps.PlayerName] > 0)
                {
                    decimal new_bi_amt = 100 * handDetails.BigBlindAmount;
                    // StringBuilder.Replace finds the Seat line only if this text matches the one
                    // appended at seating character for character, so the two must be changed
                    // together.
                    sbDetailLines.Replace("<DetailLine PlayerName=\"" + EscapeAttribute(ps.PlayerName)
                        + "\" Action=\"Seat\" SeatNumber=\"" + ps.SeatNumber.ToString()
                        + "\" StackSize=\"0\"/>\n",
                        "<DetailLine PlayerName=\"" + EscapeAttribute(ps.PlayerName)
                        + "\" Action=\"Seat\" SeatNumber=\"" + ps.SeatNumber.ToString()
                        + "\" StackSize=\"" + new_bi_amt.ToString() + "\"/>\n");
                }
            }

            // Tournament results: estimate the field size if still unknown, then write finishing
            // positions and prize amounts.
            if (handDetails.IsTourney)
            {
                if (handDetails.TourneySize == 0)
                {
                    // Starting stacks adding up to exactly 1000 are taken as a two-player match
                    // with speed 3.
                    if (TotalBuyIns == 1000)
                    {
                        handDetails.TourneySize = 2;
                        handDetails.TourneySpeed = 3;
                    }
                    else if (Convert.ToInt16(TotalBuyIns / 1500) > handDetails.TourneySize)
                    {
                        // Otherwise the field is the stack sum over 1500 when that divides evenly,
                        // else the sum over 2000, with Convert.ToInt16 rounding to the nearest
                        // whole number. A sum of 13500 gives 9; a sum of 20000 gives 13.33,
                        // rounded to 13, and since 19500 does not match, 20000 / 2000 gives 10. A
                        // sum of 750 or less rounds to 0 and leaves the size unknown.
                        handDetails.TourneySize = Convert.ToInt16(TotalBuyIns / 1500);

                        if ((decimal)(handDetails.TourneySize * 1500) != TotalBuyIns)
                            handDetails.TourneySize = Convert.ToInt16(TotalBuyIns / 2000);

                        // More than 20 players means 3 tables and more than 10 means 2; smaller
                        // estimates keep the table count already set.
                        if (handDetails.TourneySize > 20)
                            handDetails.TourneyTables = 3;
                        else if (handDetails.TourneySize > 10)
                            handDetails.TourneyTables = 2;
                    }
                }

                // Finishing positions come from starting stacks, totals put in and winnings; when
                // none come back, no result lines are written.
                Dictionary<string, int> PlayersFinishingPositions = CommonFunctions.GetCalculatedFinishes(StackAtHandStart, PlayerPutInTotal, PlayerWinnings);
                if (PlayersFinishingPositions.Count > 0)
                {
                    // In Double or Nothing, once any player holds position half the field plus one
                    // (6 in a field of 10, 5 in a field of 9 through integer division), every
                    // starting player with no position or a better one gets a TourneyFinished of 1
                    // and winnings of twice the buy-in.
                    if (handDetails.TourneyType == "Double or Nothing" && PlayersFinishingPositions.ContainsValue(handDetails.TourneySize / 2 + 1))
                    {
                        foreach (KeyValuePair<string, decimal> ps in StackAtHandStart)
                        {
                            if (!PlayersFinishingPositions.ContainsKey(ps.Key) || PlayersFinishingPositions[ps.Key] < handDetails.TourneySize / 2 + 1)
                            {
                                sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(ps.Key) + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
                                sbDetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(ps.Key) + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                            }
                        }
                    }
                    // Each position is written, then a prize chosen by field size. The multipliers
                    // in each table add up to the field size, so the prizes share out the buy-ins
                    // exactly: 4.5 + 2.7 + 1.8 = 9, 5 + 3 + 2 = 10, 4.2 + 1.8 = 6, 3.5 + 1.5 = 5,
                    // and 10.8 + 6.9 + 4.95 + 3.45 + 2.4 + 1.5 = 30.
                    foreach (KeyValuePair<string, int> ps in PlayersFinishingPositions)
                    {
                        sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + ps.Value.ToString() + "\"/>\n");

                        // Nine players on one table pay three places: with a buy-in of 10 that is
                        // 45, 27 and 18. Positions from 4 on fall past these blocks to the final
                        // branch and get a prize of 0.
                        if (handDetails.TourneyTables == 1 && ps.Value < 4 && handDetails.TourneySize == 9)
                        {
                            if (ps.Value == 1) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(4.5)).ToString() + "\"/>\n");
                            else if (ps.Value == 2) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(2.7)).ToString() + "\"/>\n");
                            else if (ps.Value == 3) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(1.8)).ToString() + "\"/>\n");
                            else sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (handDetails.TourneyTables == 1 && ps.Value < 4 && handDetails.TourneySize == 10)
                        {
                            // Ten players on one table pay 5, 3 and 2 times the buy-in.
                            if (ps.Value == 1) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 5).ToString() + "\"/>\n");
                            else if (ps.Value == 2) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 3).ToString() + "\"/>\n");
                            else if (ps.Value == 3) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                            else sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (handDetails.TourneyTables == 1 && ps.Value < 3 && handDetails.TourneySize == 6)
                        {
                            // Six players on one table pay 4.2 and 1.8 times the buy-in.
                            if (ps.Value == 1) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(4.2)).ToString() + "\"/>\n");
                            else if (ps.Value == 2) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(1.8)).ToString() + "\"/>\n");
                            else sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (ps.Value < 3 && handDetails.TourneySize == 5)
                        {
                            // Five-player fields pay two places without checking the table count;
                            // from third place on the final branch writes 0.
                            if (ps.Value == 1) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(3.5)).ToString() + "\"/>\n");
                            else if (ps.Value == 2) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(1.5)).ToString() + "\"/>\n");
                        }
                        else if (handDetails.TourneySize == 30)
                        {
                            // Thirty-player fields pay six places and write 0 for everyone else.
                            if (ps.Value == 1) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(10.8)).ToString() + "\"/>\n");
                            else if (ps.Value == 2) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(6.9)).ToString() + "\"/>\n");
                            else if (ps.Value == 3) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(4.95)).ToString() + "\"/>\n");
                            else if (ps.Value == 4) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(3.45)).ToString() + "\"/>\n");
                            else if (ps.Value == 5) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(2.4)).ToString() + "\"/>\n");
                            else if (ps.Value == 6) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * (decimal)(1.5)).ToString() + "\"/>\n");
                            else sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (handDetails.TourneySize == 2)
                        {
                            // A two-player field pays the winner twice the buy-in; the other
                            // player gets no TourneyWinnings line at all.
                            if (ps.Value == 1) sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (handDetails.TourneyBuyin * 2).ToString() + "\"/>\n");
                        }
                        else sbDetailLines.Append("<DetailLine PlayerName=\"" + ps.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                    }
                }
            }
            // An error flag on HandDetails gives an empty result instead of XML.
            if (handDetails.IsError)
            {
                return "";
            }
            else
            {
                try
                {
                    // Seat count follows the number of seated players: up to 2 gives 2, up to 6
                    // gives 6, anything larger 10; so 5 players give 6.
                    if (PlayerPutInTotal.Count <= 2) handDetails.MaxTableSeats = 2;
                    else if (PlayerPutInTotal.Count <= 6) handDetails.MaxTableSeats = 6;
                    else handDetails.MaxTableSeats = 10;

                    // Same sub-site rule as before the loop, applied again only if SubSite is
                    // still 0.
                    if (handDetails.SubSite == 0)
                    {
                        if (Configuration.DefaultSubSiteOngame != SubSiteType.DotCom && handDetails.Currency != CurrencyType.Currency_USD)
                            handDetails.SubSite = Configuration.DefaultSubSiteOngame; else
                            handDetails.SubSite = SubSiteType.DotCom;
                    }

                    // The header fields become attributes written by XmlWriter, which escapes them
                    // itself; the detail lines go in with WriteRaw as already escaped markup.
                    StringBuilder saveDetailStream = new StringBuilder();
                    XmlWriter saveHandXML = XmlWriter.Create(saveDetailStream);
                    saveHandXML.WriteStartDocument();
                    saveHandXML.WriteStartElement("HandDetails");
                    saveHandXML.WriteAttributeString("SiteName", handDetails.SiteName);
                    saveHandXML.WriteAttributeString("GameNumber", handDetails.GameNumber);
                    saveHandXML.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(handDetails.ThePokerGame));
                    saveHandXML.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(handDetails.ThePokerGameType));
                    saveHandXML.WriteAttributeString("BigBlindAmount", handDetails.BigBlindAmount.ToString());
                    saveHandXML.WriteAttributeString("SmallBlindAmount", handDetails.SmallBlindAmount.ToString());
                    saveHandXML.WriteAttributeString("Ante", handDetails.Ante.ToString());
                    // Dates are written as a three-letter month, day, year and 24-hour time, using
                    // the en-US names set at the start.
                    saveHandXML.WriteAttributeString("HandDate", handDetails.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
                    saveHandXML.WriteAttributeString("TableName", handDetails.TableName);
                    saveHandXML.WriteAttributeString("RealMoney", handDetails.IsRealMoney.ToString());
                    saveHandXML.WriteAttributeString("IsTourney", handDetails.IsTourney.ToString());
                    saveHandXML.WriteAttributeString("TourneyBuyin", handDetails.TourneyBuyin.ToString());
                    saveHandXML.WriteAttributeString("TourneyEntryFee", handDetails.TourneyEntryFee.ToString());
                    saveHandXML.WriteAttributeString("TourneyNumber", handDetails.TourneyNumber);
                    saveHandXML.WriteAttributeString("TourneyType", handDetails.TourneyType);
                    saveHandXML.WriteAttributeString("TourneyTables", handDetails.TourneyTables.ToString());
                    saveHandXML.WriteAttributeString("TourneySize", handDetails.TourneySize.ToString());
                    saveHandXML.WriteAttributeString("TourneySpeed", handDetails.TourneySpeed.ToString());
                    saveHandXML.WriteAttributeString("ButtonSeat", handDetails.ButtonSeat.ToString());
                    saveHandXML.WriteAttributeString("MaxSeats", handDetails.MaxTableSeats.ToString());
                    saveHandXML.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(handDetails.Currency));
                    saveHandXML.WriteAttributeString("SubSite", ((int)handDetails.SubSite).ToString());
                    // WriteRaw inserts the DetailLines wrapper and its content exactly as given,
                    // inside the HandDetails element opened above, so that markup must already be
                    // well formed.
                    saveHandXML.WriteRaw("\n<DetailLines>\n");
                    saveHandXML.WriteRaw(sbDetailLines.ToString());
                    saveHandXML.WriteRaw("</DetailLines>");
                    saveHandXML.WriteEndElement();
                    saveHandXML.WriteEndDocument();
                    saveHandXML.Flush();
                    // Closing the writer flushes everything into the StringBuilder before its text
                    // is returned.
                    saveHandXML.Close();

                    return saveDetailStream.ToString();
                }
                catch
                {
                    // Any exception while writing gives an empty string instead of a partial
                    // document.
                    return "";
                }
            }
        }

        /// <summary>
        /// Records one pot win from a line of the form "… won by NAME (AMOUNT)": the name lies
        /// between " won by " and " (", the amount inside the parentheses with "$" and commas
        /// removed and "K" read as three zeros. It appends a Wins line and adds the amount to the
        /// player's winnings, creating the entry at 0 first, so several pots won by one player add
        /// up. "Main pot: 0 won by P2 ($4)" gives P2 and 4, and any failure skips the pot with no
        /// line and no total.
        /// </summary>
        private static void AddOngameWinnings(StringBuilder DetailLines, Dictionary<string, decimal> playerWinnings, string CurLine)
        {
            try
            {
                string player_name = CommonFunctions.GetBetween(CurLine, " won by ", " (", false);
                string winAmountText = "";
                winAmountText = CommonFunctions.GetBetween(CurLine, "(", ")", true).Replace("$", "");

                winAmountText = winAmountText.Replace(",", "").Replace("K", "000");
                decimal amt = decimal.Parse(winAmountText);
                DetailLines.Append("<DetailLine PlayerName=\"" + EscapeAttribute(player_name) + "\" Action=\"Wins\" Amount=\"" + amt.ToString() + "\"/>\n");
                if (!playerWinnings.ContainsKey(player_name)) playerWinnings.Add(player_name, 0);
                playerWinnings[player_name] = playerWinnings[player_name] + amt;
            }
            catch { }
        }

        /// <summary>
        /// Lowercases every second character for strings of 2, 4, 6 or 8 characters, treating them
        /// as rank-suit pairs, so "AHKD" becomes "AhKd"; other lengths come back unchanged.
        /// </summary>
        private static string GetLowerCaseSuit(string Cards)
        {
            if (Cards.Length == 6) Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower() + Cards.Substring(2, 1) + Cards.Substring(3, 1).ToLower() + Cards.Substring(4, 1) + Cards.Substring(5, 1).ToLower();
            else if (Cards.Length == 4) Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower() + Cards.Substring(2, 1) + Cards.Substring(3, 1).ToLower();
            else if (Cards.Length == 2) Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower();
            else if (Cards.Length == 8) Cards = Cards.Substring(0, 1) + Cards.Substring(1, 1).ToLower() + Cards.Substring(2, 1) + Cards.Substring(3, 1).ToLower() + Cards.Substring(4, 1) + Cards.Substring(5, 1).ToLower() + Cards.Substring(6, 1) + Cards.Substring(7, 1).ToLower();
            return Cards;
        }

        /// <summary>
        /// Parses space-separated day, month name, year, "h:mm" time and an AM/PM word, in that
        /// order, with seconds set to 0. Fewer than five fields or a non-numeric part throws.
        /// </summary>
        private static DateTime ParsePTExportDate(string DateString)
        {
            string[] dateParts = DateString.Split(' ');

            int day = int.Parse(dateParts[0]);
            int month = GetMonthInteger(dateParts[1].ToUpper());
            int year = int.Parse(dateParts[2]);
            int hour = int.Parse(dateParts[3].Split(':')[0]);
            int minute = int.Parse(dateParts[3].Split(':')[1]);
            // Only PM with an hour below 12 adds 12, so 3 PM becomes 15 and 12 PM stays 12.
            if (dateParts[4] == "PM" && hour < 12) hour += 12;

            return new DateTime(year, month, day, hour, minute, 0);
        }

        /// <summary>
        /// Reads the month name from the second field, the day from the third, an "hh:mm:ss" time
        /// from the fourth and the year from the sixth; the first and fifth fields are not read,
        /// and the time is taken as a 24-hour clock. Missing fields or non-numeric values throw,
        /// and an unknown month makes GetMonthInteger return 0, which makes the DateTime
        /// constructor throw.
        /// </summary>
        private static DateTime GetStartDateFromOnGameStringNewFormat(string DateString)
        {
            string[] dateParts = DateString.Trim().Split(' ');

            int hour = int.Parse(dateParts[3].Split(':')[0]);
            int minute = int.Parse(dateParts[3].Split(':')[1]);
            int second = int.Parse(dateParts[3].Split(':')[2]);
            int day = int.Parse(dateParts[2]);
            int year = int.Parse(dateParts[5]);
            int month = GetMonthInteger(dateParts[1].ToUpper());
            return new DateTime(year, month, day, hour, minute, second);
        }
        
        /// <summary>
        /// Parses day, month name, year and a time whose seconds are optional; seconds that fail to
        /// parse count as 0.
        /// </summary>
        private static DateTime GetStartDateFromOnGameString(string DateString)
        {
            string[] dateParts = DateString.Trim().Split(' ');

            int hour = int.Parse(dateParts[3].Split(':')[0]);
            int minute = int.Parse(dateParts[3].Split(':')[1]);
            int second = 0;
            if (dateParts[3].Split(':').Length > 2)
            {
                try
                {
                    second = int.Parse(dateParts[3].Split(':')[2]);
                }
                catch
                {
                }
            }
            // AM and PM are found anywhere in the text with spaces around them: 12 PM stays 12,
            // other PM hours add 12, and 12 AM becomes 0.
            if (DateString.Contains(" PM ") && hour != 12) hour += 12;
            else if (DateString.Contains(" AM ") && hour == 12) hour = 0;

            return new DateTime(int.Parse(dateParts[2]), GetMonthInteger(dateParts[1].ToUpper()), int.Parse(dateParts[0]), hour, minute, second);
        }

        /// <summary>
        /// Compares the first three letters, which the callers have already uppercased, with the
        /// English month abbreviations. Unknown names give 0, and so do names shorter than three
        /// letters, where Substring throws and the catch returns 0.
        /// </summary>
        private static int GetMonthInteger(string MonthName)
        {
            try
            {
                MonthName = MonthName.Substring(0, 3);
                if (MonthName == "JAN") return 1;
                if (MonthName == "FEB") return 2;
                if (MonthName == "MAR") return 3;
                if (MonthName == "APR") return 4;
                if (MonthName == "MAY") return 5;
                if (MonthName == "JUN") return 6;
                if (MonthName == "JUL") return 7;
                if (MonthName == "AUG") return 8;
                if (MonthName == "SEP") return 9;
                if (MonthName == "OCT") return 10;
                if (MonthName == "NOV") return 11;
                if (MonthName == "DEC") return 12;
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the next seat after Seat that has a player in PlayersAtSeats, counting up to 10
        /// and wrapping once to 1. With seats 2, 5 and 9, Seat 5 gives 9 and Seat 9 gives 2. If no
        /// seat is found after wrapping, it throws "Seat Not Found".
        /// </summary>
        private static int GetNextAvailableSeat(int Seat, Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            int SearchSeat = Seat;
            bool AtEndOfSearch = false;
            do
            {
                SearchSeat++;
                if (SearchSeat > 10 && !AtEndOfSearch)
                {
                    SearchSeat = 1;
                    AtEndOfSearch = true;
                }
                else if (SearchSeat > 10 && AtEndOfSearch)
                    throw new Exception("Seat Not Found");
                if (PlayersAtSeats.ContainsKey(SearchSeat))
                    return SearchSeat;
            } while (SearchSeat <= 10);
            return 0;
        }

        /// <summary>
        /// Sets every player's street amount back to 0. The keys are copied to a list first, so the
        /// dictionary is written only after its own enumeration has finished.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> players = new List<string>();
            foreach (KeyValuePair<string, decimal> player in playerPutInThisStreet)
                players.Add(player.Key);
            for (int Seat = 0; Seat < players.Count; Seat++)
                playerPutInThisStreet[players[Seat]] = 0;
        }

        /// <summary>
        /// Copies each player's street amount into the last-street snapshot, but only when someone
        /// put something in on this street. A street checked through leaves the previous snapshot
        /// in place, so after a checked river the return logic still looks at the turn amounts.
        /// </summary>
        private static void UpdateLastStreetBets(Dictionary<string, decimal> playerPutInThisStreet, Dictionary<string, decimal> playerPutInLastStreetWithAction)
        {
            decimal TotalBetsUpUntilNow = 0;
            foreach (KeyValuePair<string, decimal> ai in playerPutInThisStreet)
                TotalBetsUpUntilNow += ai.Value;
            if (TotalBetsUpUntilNow > 0)
                foreach (KeyValuePair<string, decimal> ai in playerPutInThisStreet)
                    playerPutInLastStreetWithAction[ai.Key] = ai.Value;
        }

        #region New_ONG_Format

        /// <summary>
        /// Returns the lowest seat from 1 to 10 with no player, or 1 when all ten are taken.
        /// </summary>
        private static int GetAvailableSeatForLateJoiner(Dictionary<int, PlayerSeat> PlayersAtSeats)
        {
            for (int i = 1; i < 11; i++)
                if (!PlayersAtSeats.ContainsKey(i)) return i;
            return 1;
        }

        /// <summary>
        /// Same parse as ProcessHandNewFormat, but results go into out parameters: handLines
        /// receives one HandLine per event in place of each DetailLine string, and
        /// handDetailSection is filled from the collected HandDetails. It returns
        /// "Parser_Version_2" on success, "INVALID_GAME" for play-money or five-card draw tables,
        /// and an empty string on an error flag or a failure while filling the section.
        /// </summary>
        public static string ProcessHandNewFormatVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            // Same en-US setting as the XML parser, with the same lasting effect on the calling
            // thread.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // Both out parameters are assigned before any parsing, so every return leaves them
            // set; an early "INVALID_GAME" return leaves handLines with whatever was added before
            // it.
            handLines = new List<HandLine>();
            handDetailSection = new HandDetailSection();

            HandDetails handDetails = new HandDetails();
            handDetails.SiteName = "On Game";

            bool CheckForRake = false;
            bool SBJustPosted = false;
            bool FirstBlindPosted = false;
            string sHandString = "";
            string sHandCheck = "";

            // Same per-hand state as in ProcessHandNewFormat: seats both ways, street and total
            // amounts, starting stacks, winnings, the DidPlayerBuyIn list, street flags, the stack
            // sum and the printed rake.
            Dictionary<int, PlayerSeat> PlayersAtSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, int> SeatNumberForPlayer = new Dictionary<string, int>();
            Dictionary<string, decimal> PlayerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerPutInLastStreetWithAction = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerPutInTotal = new Dictionary<string, decimal>();
            Dictionary<string, decimal> StackAtHandStart = new Dictionary<string, decimal>();
            Dictionary<string, decimal> PlayerWinnings = new Dictionary<string, decimal>();
            List<string> DidPlayerBuyIn = new List<string>();
            bool FlopDealt = false, TurnDealt = false, RiverDealt = false;
            decimal TotalBuyIns = 0;
            decimal dRake = 0;

            // Line endings and currency marks are normalized exactly as in the XML parser, so
            // later parsing strips only "$".
            Hand = Hand.Replace("\r\n", "\n");
            if (Hand.Contains("€") || Hand.Contains("â‚¬") || Hand.Contains("Ă˘â€šÂ¬") || Hand.Contains("\x80") || Hand.Contains("ďż˝") || Hand.Contains("Ђ") || Hand.Contains("ï¿½"))
            {
                handDetails.Currency = CurrencyType.Currency_Euro;
                Hand = Hand.Replace("Ă˘â€šÂ¬", "$").Replace("€", "$").Replace("â‚¬", "$").Replace("\x80", "$").Replace("ďż˝", "$").Replace("Ђ", "$").Replace("ï¿½", "$");
            }
            else if (Hand.Contains("Ł"))
            {
                handDetails.Currency = CurrencyType.Currency_GBP;
                Hand = Hand.Replace("Ł", "$");
            }
            if (Hand.Contains("�"))
            {
                if (Hand.Substring(0, 200).Contains("�")) handDetails.Currency = CurrencyType.Currency_Euro;
                Hand = Hand.Replace("�", "$");
            }

            string LineBreak = GetLineBreak(Hand);
            // The split drops empty entries, so blank lines never reach a branch.
            string[] HandLines = Hand.Split(new string[] { LineBreak }, StringSplitOptions.RemoveEmptyEntries);


            // Initial sub-site: a non-DotCom configured default for non-USD hands, DotCom
            // otherwise.
            if (Configuration.DefaultSubSiteOngame != SubSiteType.DotCom && handDetails.Currency != CurrencyType.Currency_USD)
                handDetails.SubSite = Configuration.DefaultSubSiteOngame; else
                handDetails.SubSite = SubSiteType.DotCom;

            int HandLineNumber;
            // Same single pass and branch order as the XML parser; each matching branch adds a
            // HandLine instead of appending markup, so no escaping is done here.
            for (HandLineNumber = 0; HandLineNumber < HandLines.Length; HandLineNumber++)
            {
                // Removing " [all in]" keeps trailing amounts parsable and EndsWith tests working.
                string CurLine = HandLines[HandLineNumber].Replace(" [all in]", "");

                if (CurLine.Contains("***** History for hand "))
                {
                    if (CurLine.Contains("***** History for hand R")) handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** History for hand R", " ", false).Replace("-", "");
                    else handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** History for hand T", " ", false).Replace("-", "");
                    // Header text after "hand " is kept for the tournament number lookup and for
                    // stopping the loop at the end line.
                    sHandString = CommonFunctions.GetBetween(CurLine, "hand ", "", false).Replace("*", "").Trim();

                    if (CurLine.Contains("TOURNAMENT"))
                    {
                        handDetails.IsTourney = true;

                        // Type id taken after S-, O- or R- up to the next dash, with the
                        // quoted-name form as the fallback.
                        string _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "(TOURNAMENT: S-", "-", false);
                        if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "(TOURNAMENT: O-", "-", false);
                        if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "(TOURNAMENT: R-", "-", false);


                        // Use the TOURNAMENT IDs (which are static) instead of the GameName because the GameName can change if the tourney name changes. 
                        if (_OnGameTournyType == "")
                        {
                            //(TOURNAMENT: "Loterie PokerStars (Platinum Star 150 EUR) 27 Players, buy-in: €9.00 + €1.50", R-2750549799)
                            _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "\", S-", "-", false);
                            if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "\", O-", "-", false);
                            if (_OnGameTournyType == "") _OnGameTournyType = CommonFunctions.GetBetween(CurLine, "\", R-", "-", false);
                        }
                        if (CurLine.Contains("TOURNAMENT: \"") && CurLine.Contains("\", "))
                        {
                            string sTourneySizeDesc = CommonFunctions.GetBetween(CurLine, "TOURNAMENT: \"", "\", ", false);

                            // A description ending in "- N Players" sets the field size and a
                            // provisional table count.
                            if (sTourneySizeDesc.EndsWith(" Players") && sTourneySizeDesc.Contains(" - "))
                            {
                                string sTSN = CommonFunctions.GetBetween(sTourneySizeDesc, " - ", " Players", false);
                                Int32 _tsz = 0;
                                if (Int32.TryParse(sTSN, out _tsz) && _tsz > 0)
                                {
                                    handDetails.TourneySize = _tsz;
                                    if (_tsz > 20) handDetails.TourneyTables = 3;
                                    else if (_tsz > 10) handDetails.TourneyTables = 2;
                                    else handDetails.TourneyTables = 1;
                                }
                            }
                        }

                        // Same id table as the XML parser; unlisted ids leave the buy-in at 0 for
                        // the printed total to decide.
                        switch (_OnGameTournyType)
                        {
                            //  _970__$1_+_$0.20;                   //          
                            case "970":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _972__$2_+_$0.20;                   //          
                            case "972":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _976__$5_+_$0.50;                   //          
                            case "976":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.50M;
                                break;
                            //  _982__$10_+_$1;                     //          
                            case "982":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1.00M;
                                break;
                            //  _986__$20_+_$2;                     //          
                            case "986":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2.00M;
                                break;
                            //  _991__$30_+_$3;                     //          
                            case "991":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3.00M;
                                break;
                            //  _1401__$100_+_$8;                   //          
                            case "1401":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            //  _1249__$50_+_$4,             // normal extt      500 freebie             ok
                            case "1353":
                            case "1354":
                            case "1249":
                                // Three ids share this body through fall-through: 50 buy-in, 4
                                // fee.
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            //  _1258__$100_+_$8;        // normal extt      500 freebie             ok
                            case "1258":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            //  _1266__$200_+_$15        // normal extt      500 freebie             ok
                            case "1266":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;
                            //  _1005__$1_+_$0.20,       // double           500 freebie             ok 
                            //  _978__$2_+_$0.20,        // double           500 freebie             ok               
                            //  _977__$5_+_$0.50,        // double           500 freebie             ok
                            //  _983__$10_+_$1,          // double           500 freebie             ok
                            //  _987__$20_+_$2,          // double           500 freebie             ok
                            //  _992__$30_+_$3,          // double           500 freebie             ok
                            //  _995__$50_+_$4,          // double           500 freebie             ok
                            //  _999__$100_+_$8,         // double           500 freebie             ok
                            //  _1002__$200_+_$15,       // double           500 freebie             ok
                            case "1005":
                                // These ids also mark the tournament as Double or Nothing, which
                                // switches on the Double or Nothing result lines after the pass.
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "978":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "977":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "983":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "987":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "992":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "995":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "999":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "1002":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            //  _1070__$1_+_$0.20,       // normal           500 freebie             ok
                            case "1070":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _971__$2_+_$0.20,        // normal           500 freebie             ok
                            case "971":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _1207__$5_+_$0.50,       // normal           500 freebie             ok
                            case "1207":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            //  _981__$10_+_$1,          // normal           500 freebie             ok
                            case "981":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                break;
                            //  _985__$20_+_$2,          // normal           500 freebie             ok
                            case "985":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                break;
                            //  _990__$30_+_$3,          // normal           500 freebie             ok
                            case "990":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                break;
                            //  _1250__$50_+_$4,         // normal           500 freebie             ok
                            case "1250":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            //  _1257__$100_+_$8,        // normal           500 freebie             ok
                            case "1257":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            //  _1265__$200_+_$15,       // normal           500 freebie             ok
                            case "1265":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;
                            //  _1009__$1_+_$0.20,       // double           500 freebie             ok
                            //  _979__$2_+_$0.20,        // double           500 freebie             ok
                            //  _980__$5_+_$0.50,        // double           500 freebie             ok
                            //  _984__$10_+_$1,          // double           500 freebie             ok
                            //  _988__$20_+_$2,          // double           500 freebie             ok
                            //  _989__$30_+_$3,          // double           500 freebie             ok
                            //  _996__$50_+_$4,          // double           500 freebie             ok
                            //  _1000__$100_+_$8,        // double           500 freebie             ok
                            //  _1001__$200_+_$15        // double           500 freebie             ok
                            case "1009":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "979":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "980":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "984":
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "988":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "989":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "996":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "1000":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            case "1001":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            //  _1351_______$50_+_$4,        // double           500 freebie         ok
                            case "1351":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneyType = "Double or Nothing";
                                break;
                            //  _1011__$1_+_$0.20,       // normal extt      500 freebie             ok
                            //  _1013__$2_+_$0.20,       // normal extt      500 freebie             ok
                            //  _1015__$5_+_$0.50,       // normal extt      500 freebie             ok
                            //  _1017__$10_+_$1,         // normal extt      500 freebie             ok
                            //  _1019__$20_+_$2,         // normal extt      500 freebie             ok
                            //  _1021__$30_+_$3,         // normal extt      500 freebie             ok
                            //  _1252__$50_+_$4,         // normal extt      500 freebie             ok
                            //  _1260__$100_+_$8,        // normal extt      500 freebie             ok
                            //  _1268__$200_+_$15        // normal extt      500 freebie             ok
                            case "1011":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1013":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1015":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            // The split for this id again depends on a printed total near 1.2 or
                            // 11, with 10 + 1 when no total is printed.
                            case "1017":
                                if (CurLine.Contains("buy-in: $"))
                                {
                                    string _BuyIn = CommonFunctions.GetBetween(CurLine, "buy-in: $", ")", true);
                                    double dTe = 0;
                                    if (double.TryParse(_BuyIn, out dTe) && dTe > 0)
                                    {
                                        if (Math.Abs(dTe - 1.2) < 0.009)
                                        {
                                            handDetails.TourneyBuyin = 1M;
                                            handDetails.TourneyEntryFee = 0.2M;
                                        }
                                        else if (Math.Abs(dTe - 11) < 0.009)
                                        {
                                            handDetails.TourneyBuyin = 10M;
                                            handDetails.TourneyEntryFee = 1M;
                                        }
                                    }
                                }
                                else
                                {
                                    handDetails.TourneyBuyin = 10;
                                    handDetails.TourneyEntryFee = 1;
                                }
                                break;
                            case "1019":
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                break;
                            case "1021":
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                break;
                            case "1252":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            case "1260":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            case "1268":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;

                            //  _1010__$1_+_$0.20
                            //  _1012__$2_+_$0.20
                            //  _1014__$5_+_$0.50
                            //  _1016__$10_+_$1
                            //  _1018__$20_+_$2
                            //  _1020__$30_+_$3
                            //  _1251__$50_+_$4
                            //  _1259__$100_+_$8
                            //  _1267__$200_+_$15
                            case "1010":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1012":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "1014":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            case "1016": // ok normal
                                handDetails.TourneyBuyin = 10;
                                handDetails.TourneyEntryFee = 1;
                                break;
                            case "1018": // ok normal
                                handDetails.TourneyBuyin = 20;
                                handDetails.TourneyEntryFee = 2;
                                break;
                            case "1020": // ok normal
                                handDetails.TourneyBuyin = 30;
                                handDetails.TourneyEntryFee = 3;
                                break;
                            case "1251":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                break;
                            case "1259":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                break;
                            case "1267":
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                                break;

                            //  _1443__$100_+_$8;                   //          ok
                            case "1443":
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                                handDetails.TourneySize = 5;
                                handDetails.TourneyTables = 1;
                                break;
                            //  _1358__$50_+_$4,         // normal               500 freebie         ok
                            case "1358":
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                                handDetails.TourneySize = 5;
                                handDetails.TourneyTables = 1;
                                break;
                            //  _1966__$5_+_$0.50
                            //  _2134__$2_+_$0.20,       // normal               500 freebie         ok
                            //  _3296__$1_+_$0.20,       // normal               500 freebie         ok
                            case "1966":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                break;
                            case "2134":
                                handDetails.TourneyBuyin = 2;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            case "3296":
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                                break;
                            //  _5312__$5_+_$0.50,       // turbo                500 freebie         ok
                            case "5312":
                                handDetails.TourneyBuyin = 5;
                                handDetails.TourneyEntryFee = 0.5M;
                                handDetails.TourneySize = 30;
                                handDetails.TourneyTables = 3;
                                handDetails.TourneyType = "Turbo";
                                break;

                            //  _1910__$54.4_+_$5.6,      // normal              5000 freebie        ok
                            case "1910":
                                handDetails.TourneyBuyin = 54.4M;
                                handDetails.TourneyEntryFee = 5.6M;
                                break;
                            //  _2127__$91_+_$9
                            case "2127":
                                handDetails.TourneyBuyin = 91;
                                handDetails.TourneyEntryFee = 9;
                                break;
                            //  _3364__31.5_+_$3.50;      // normal              100 million freebie ok
                            case "3364":
                                handDetails.TourneyBuyin = 31.5M;
                                handDetails.TourneyEntryFee = 3.5M;
                                break;
                        }

                        // Same printed-total handling as the XML parser: the total runs from ",
                        // buy-in: $" to the next ")", and anything that does not parse as a
                        // decimal counts as no total.
                        string sBuyIn = CommonFunctions.GetBetween(CurLine, ", buy-in: $", ")", false);
                        decimal dParsedBuyIn;
                        if (!decimal.TryParse(sBuyIn, out dParsedBuyIn)) sBuyIn = "";
                        // A chosen split is kept only if buy-in plus fee equals the printed total.
                        if (sBuyIn != "" && handDetails.TourneyBuyin != 0)
                        {
                            decimal dBi = decimal.Parse(sBuyIn);
                            if (handDetails.TourneyBuyin + handDetails.TourneyEntryFee != dBi)
                            {
                                // Guard against multiplication results that have too many decimals.
                                decimal dRemainderPct = (decimal)((int)((dBi / 10) * 100) / 100M);
                                handDetails.TourneyEntryFee = dRemainderPct;
                                handDetails.TourneyBuyin = dBi - handDetails.TourneyEntryFee;
                            }
                        }
                        else if (sBuyIn != "" && handDetails.TourneyBuyin == 0)
                        {
                            // No split yet: ultra turbo table, then known totals, then the
                            // sub-site rule.
                            decimal dTotalBuyIn = decimal.Parse(sBuyIn);

                            string subTourneyTest = CommonFunctions.GetBetween(CurLine, "TOURNAMENT: \"", "\", ", false).ToLower();

                            // Five ultra turbo totals have fixed pairs; others fall through.
                            if (subTourneyTest.Contains("ultra turbo"))
                            {
                                if (dTotalBuyIn == 1) { handDetails.TourneyBuyin = 0.91M; handDetails.TourneyEntryFee = 0.09M; }
                                else if (dTotalBuyIn == 3) { handDetails.TourneyBuyin = 2.79M; handDetails.TourneyEntryFee = 0.24M; }
                                else if (dTotalBuyIn == 6.5M) { handDetails.TourneyBuyin = 6.05M; handDetails.TourneyEntryFee = 0.45M; }
                                else if (dTotalBuyIn == 28) { handDetails.TourneyBuyin = 26.3M; handDetails.TourneyEntryFee = 1.7M; }
                                else if (dTotalBuyIn == 100) { handDetails.TourneyBuyin = 94.5M; handDetails.TourneyEntryFee = 5.5M; }
                            }

                            // A buy-in already set by the ultra turbo table stops the chain here.
                            if (handDetails.TourneyBuyin > 0) // Do nothing 
                            {
                            }
                            else if (dTotalBuyIn == 1.2M)
                            {
                                handDetails.TourneyBuyin = 1;
                                handDetails.TourneyEntryFee = 0.2M;
                            }
                            else if (dTotalBuyIn == 54)
                            {
                                handDetails.TourneyBuyin = 50;
                                handDetails.TourneyEntryFee = 4;
                            }
                            else if (dTotalBuyIn == 108)
                            {
                                handDetails.TourneyBuyin = 100;
                                handDetails.TourneyEntryFee = 8;
                            }
                            else if (dTotalBuyIn == 215)
                            {
                                handDetails.TourneyBuyin = 200;
                                handDetails.TourneyEntryFee = 15;
                            }
                            else if (dTotalBuyIn == 320)
                            {
                                handDetails.TourneyBuyin = 300;
                                handDetails.TourneyEntryFee = 20;
                            }
                            else if (dTotalBuyIn == 525)
                            {
                                handDetails.TourneyBuyin = 500;
                                handDetails.TourneyEntryFee = 25;
                            }
                            else if (handDetails.SubSite == SubSiteType.DotFr)
                            {
                                // DotFr: fee is a tenth, so 20 gives 2 and 18.
                                handDetails.TourneyEntryFee = dTotalBuyIn / 10;
                                handDetails.TourneyBuyin = dTotalBuyIn - handDetails.TourneyEntryFee;
                            }
                            else
                            {
                                // Elsewhere one eleventh first: 22 gives a fee of exactly 2 and a
                                // buy-in of 20, which stays.
                                handDetails.TourneyEntryFee = dTotalBuyIn / 11;
                                handDetails.TourneyBuyin = dTotalBuyIn - handDetails.TourneyEntryFee;
                                decimal dRemainderPct = dTotalBuyIn / 10;
                                // When the eleventh has more than two decimals and the tenth fits
                                // in whole cents, the fee becomes the tenth and the buy-in the
                                // full total, as for 2.5 giving 0.25 and 2.5.
                                decimal dEntryFee = (decimal)((int)(handDetails.TourneyEntryFee * 100) / 100M);
                                decimal dOfficialRake = (decimal)((int)(dRemainderPct * 100) / 100M);
                                if (handDetails.TourneyEntryFee != dEntryFee && dRemainderPct == dOfficialRake)
                                {
                                    handDetails.TourneyEntryFee = dRemainderPct;
                                    handDetails.TourneyBuyin = dTotalBuyIn;
                                }
                            }
                        }
                    }

                    // The Double or Nothing phrase anywhere on the header sets the type as well.
                    if (CurLine.Contains("Double or Nothing"))
                        handDetails.TourneyType = "Double or Nothing";

                    // Here any "turbo" in the header, "ultra turbo" included, gives speed 1, and
                    // everything else 2; the XML parser gives ultra turbo its own code 3.
                    if (CurLine.ToLower().Contains("turbo")) handDetails.TourneySpeed = 1;
                    else
                        handDetails.TourneySpeed = 2;
                }
                else if (CurLine.StartsWith("Start hand: "))
                {
                    // Date after the 12-character "Start hand: " prefix; a bad date throws out of
                    // the method.
                    string dtstrNewD = CurLine.Substring(12);
                    handDetails.HandDate = GetStartDateFromOnGameStringNewFormat(dtstrNewD);
                }
                else if (CurLine.StartsWith("Table: "))
                {
                    // Tournaments count as real money; the header must come first for IsTourney to
                    // be set here.
                    handDetails.IsRealMoney = CurLine.Contains("Real money") || handDetails.IsTourney;
                    // Play-money and five-card draw tables return the "INVALID_GAME" marker at
                    // once.
                    if (!handDetails.IsRealMoney) return "INVALID_GAME";
                    if (CurLine.Contains("FIVE_CARD_DRAW")) return "INVALID_GAME";
                    // Table-name and tournament-number failures are swallowed, and the game and
                    // blind parsing below still runs.
                    try
                    {
                        handDetails.TableName = CommonFunctions.GetBetween(CurLine, "Table: ", " (", false);
                        if (handDetails.IsTourney)
                        {
                            handDetails.TourneyNumber = CommonFunctions.GetBetween(handDetails.TableName, "[", "]", true);
                            string sTourneyNumber = handDetails.TourneyNumber;
                            string sDefaultTourneyNumber = Filename;

                            try
                            {
                                // After ")" and ":" become ",", the number after ", S-", ", O-" or
                                // ", R-" ends at a comma and has its dashes removed; without a
                                // match the bracketed table-name value stays.
                                sHandString = sHandString.Replace(")", ",").Replace(":", ",");
                                handDetails.TourneyNumber = CommonFunctions.GetBetween(sHandString, ", S-", ",", false);
                                if (handDetails.TourneyNumber == "") handDetails.TourneyNumber = CommonFunctions.GetBetween(sHandString, ", O-", ",", false);
                                if (handDetails.TourneyNumber == "") handDetails.TourneyNumber = CommonFunctions.GetBetween(sHandString, ", R-", ",", false);
                                if (handDetails.TourneyNumber == "") handDetails.TourneyNumber = sTourneyNumber;
                                else
                                {
                                    handDetails.TourneyNumber = handDetails.TourneyNumber.Replace("-", "");
                                    sDefaultTourneyNumber = handDetails.TourneyNumber;
                                }
                            }
                            catch { }

                            handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName);

                            // Anything other than 30 players on 3 tables is counted as one table.
                            if (handDetails.TourneySize != 30 || handDetails.TourneyTables != 3)
                                handDetails.TourneyTables = 1;

                            if (handDetails.TourneyBuyin == 0)
                            {
                                // Configured total minus rake becomes the buy-in when nothing else
                                // set one.
                                handDetails.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin
                                    - Configuration.DefaultTourneyRake;
                                handDetails.TourneyEntryFee = Configuration.DefaultTourneyRake;
                            }
                        }
                        else
                        {
                            // Cash table names lose a trailing bracketed part before FixTableName.
                            if (handDetails.TableName.LastIndexOf("[") > 1)
                                handDetails.TableName = handDetails.TableName.Substring(0, handDetails.TableName.LastIndexOf("["));

                            handDetails.TableName = CommonFunctions.FixTableName(handDetails.TableName);
                        }
                    }
                    catch { }

                    // Limit type by text, with limit as the fallback.
                    if (CurLine.Contains("NO_LIMIT")) handDetails.ThePokerGameType = PokerGameType.NLHoldem;
                    else if (CurLine.Contains("POT_LIMIT")) handDetails.ThePokerGameType = PokerGameType.PLHoldem;
                    else handDetails.ThePokerGameType = PokerGameType.LIMHoldem;

                    // OMAHA_HI_LO must be tested before OMAHA, which it contains.
                    if (CurLine.Contains("TEXAS_HOLDEM")) handDetails.ThePokerGame = PokerGame.TexasHoldem;
                    else if (CurLine.Contains("OMAHA_HI_LO")) handDetails.ThePokerGame = PokerGame.OmahaHiLo;
                    else if (CurLine.Contains("OMAHA")) handDetails.ThePokerGame = PokerGame.Omaha;

                    // Blinds read between the first "$" and ", ", or after the last underscore for
                    // chip games.
                    string sBlinds = CommonFunctions.GetBetween(CurLine, "$", ", ", false).Replace("$", "");
                    if (sBlinds == "")
                    {
                        int iIndex = CurLine.LastIndexOf("_");
                        sBlinds = CommonFunctions.GetBetween(CurLine.Substring(iIndex), " ", ", ", false);
                    }
                    // Limit blinds are halved, so "$2/$4" gives 1 and 2; a blind text that fails
                    // to parse throws out of the method.
                    if (handDetails.ThePokerGameType == PokerGameType.LIMHoldem)
                    {
                        handDetails.SmallBlindAmount = decimal.Parse(sBlinds.Split('/')[0]) / 2;
                        handDetails.BigBlindAmount = decimal.Parse(sBlinds.Split('/')[1]) / 2;
                    }
                    else
                    {
                        handDetails.SmallBlindAmount = decimal.Parse(sBlinds.Split('/')[0]);
                        handDetails.BigBlindAmount = decimal.Parse(sBlinds.Split('/')[1]);
                    }
                }
                else if (CurLine.StartsWith("Button: "))
                {
                    // The seat number is read after the first 13 characters.
                    handDetails.ButtonSeat = int.Parse(CurLine.Substring(13).Trim());
                }
                else if (CurLine.StartsWith("Seat ") && !CheckForRake)
                {
                    // Seating before the summary; parse errors and duplicates are swallowed by the
                    // catch.
                    try
                    {
                        string player_name = "";
                        int iSeatNumber = 0;
                        decimal stackSize = 0;
                        player_name = CommonFunctions.GetBetween(CurLine, ": ", " (", true);
                        iSeatNumber = int.Parse(CommonFunctions.GetBetween(CurLine, "Seat ", ": ", false));
                        string stack = CommonFunctions.GetBetween(CurLine, "(", ")", true);
                        stack = stack.Replace(",", "").Replace("$", "").Replace("K", "000");
                        stackSize = decimal.Parse(stack);

                        // The Seat entry keeps the seat number in the amount slot and the stack,
                        // as text, in the cards slot; the stack rewrite after the pass matches on
                        // exactly these two values.
                        handLines.Add(new HandLine(player_name, "Seat", iSeatNumber, stackSize.ToString()));

                        PlayerSeat seat = new PlayerSeat();
                        seat.PlayerName = player_name;
                        seat.StackSize = stackSize;
                        seat.SeatNumber = iSeatNumber;
                        // A duplicate seat or name throws here after the Seat entry was already
                        // added, so the entry stays while later maps lack the player.
                        PlayersAtSeats.Add(iSeatNumber, seat);
                        SeatNumberForPlayer.Add(seat.PlayerName, iSeatNumber);
                        StackAtHandStart.Add(player_name, seat.StackSize);
                        PlayerPutInThisStreet.Add(player_name, 0);
                        PlayerPutInTotal.Add(player_name, 0);
                        // Starting stacks are summed for the field-size estimate.
                        TotalBuyIns = TotalBuyIns + stackSize;
                    }
                    catch { }
                }
                else if (CurLine.Contains("Dealing pocket cards"))
                {
                    // Deal marker entry with no player, amount or cards.
                    handLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                }
                else if (CurLine.Contains("Dealing to "))
                {
                    // Only a non-empty card list names the player in sHandCheck.
                    string player_name = CommonFunctions.GetBetween(CurLine, "Dealing to ", ": [", true);
                    string sCards = CommonFunctions.GetBetween(CurLine, "[", "]", true).Replace(",", "").Replace(" ", "");
                    if (sCards != "")
                    {
                        sHandCheck = player_name;
                        handLines.Add(new HandLine(player_name, "HeroCards", 0, sCards));
                        if (DidPlayerBuyIn.Contains(sHandCheck)) DidPlayerBuyIn.Remove(sHandCheck);
                    }
                }
                else if (CurLine.StartsWith("--- Dealing flop ") && !FlopDealt)
                {
                    // Snapshot then reset before each new street, so raise-to figures restart from
                    // 0.
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    string boardCards = CommonFunctions.GetBetween(CurLine, "[", "]", true).Replace(" ", "").Replace(",", "");
                    handLines.Add(new HandLine("", "DealingFlop", 0, boardCards));
                    FlopDealt = true;
                }
                else if (CurLine.StartsWith("--- Dealing turn ") && !TurnDealt)
                {
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    // Turn and river cards keep the bracket content as read, while the flop's are
                    // compacted.
                    string boardCards = CommonFunctions.GetBetween(CurLine, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingTurn", 0, boardCards));
                    TurnDealt = true;
                }
                else if (CurLine.StartsWith("--- Dealing river ") && !RiverDealt)
                {
                    UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
                    ZeroOutPlayerPutIn(PlayerPutInThisStreet);
                    string boardCards = CommonFunctions.GetBetween(CurLine, "[", "]", true);
                    handLines.Add(new HandLine("", "DealingRiver", 0, boardCards));
                    RiverDealt = true;
                }
                else if (CurLine.EndsWith(" folds"))
                {
                    // A fold records the name before " folds".
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" folds"));
                    handLines.Add(new HandLine(player_name, "Folds", 0, ""));
                    if (DidPlayerBuyIn.Contains(player_name)) DidPlayerBuyIn.Remove(player_name);
                }
                else if (CurLine.Contains(" calls "))
                {
                    // Calls are capped at the starting stack unless that stack is 0; an unseated
                    // name throws out of the method.
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" calls"));
                    string callAmountText = CommonFunctions.GetBetween(CurLine, " calls ", "", true).Replace("$", "").Replace("K", "000");
                    callAmountText = callAmountText.Replace(",", "");
                    decimal amt = decimal.Parse(callAmountText);
                    decimal playerStack = PlayersAtSeats[SeatNumberForPlayer[player_name]].StackSize;
                    if ((amt + PlayerPutInTotal[player_name]) > playerStack && playerStack > 0) amt = playerStack - PlayerPutInTotal[player_name];
                    PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + amt;
                    PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + amt;
                    handLines.Add(new HandLine(player_name, "Calls", amt, ""));
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.EndsWith(" checks"))
                {
                    // A check adds an entry and nothing to the amounts.
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" checks"));
                    handLines.Add(new HandLine(player_name, "Checks", 0, ""));
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.Contains(" raises "))
                {
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" raises "));
                    // The appended space lets a raise-to figure at the very end of the line be
                    // read.
                    string raiseToText = CommonFunctions.GetBetween(CurLine + " ", " to ", " ", true).Replace("$", "");
                    raiseToText = raiseToText.Replace(",", "").Replace("K", "000");
                    decimal amt = decimal.Parse(raiseToText);
                    // Raise amount is the raise-to figure minus what is already in on this street,
                    // then capped at the stack.
                    decimal tba = amt - PlayerPutInThisStreet[player_name];
                    decimal playerStack = PlayersAtSeats[SeatNumberForPlayer[player_name]].StackSize;
                    if ((tba + PlayerPutInTotal[player_name]) > playerStack && playerStack > 0) tba = playerStack - PlayerPutInTotal[player_name];
                    PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + tba;
                    PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + tba;
                    handLines.Add(new HandLine(player_name, "Raises", tba, ""));
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.Contains(" bets "))
                {
                    string player_name = CurLine.Substring(0, CurLine.IndexOf(" bets"));

                    string betAmountText = CommonFunctions.GetBetween(CurLine, " bets ", "", false).Replace("$", "");

                    betAmountText = betAmountText.Replace(",", "").Replace("K", "000");
                    // Bets are added as printed, with no stack cap.
                    decimal pi = decimal.Parse(betAmountText);
                    PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + pi;
                    PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + pi;
                    handLines.Add(new HandLine(player_name, "Bets", pi, ""));
                    if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                }
                else if (CurLine.Contains(" won by"))
                {
                    // A single "(" group means one winner; more mean a shared pot split at each
                    // ")".
                    if (!CurLine.Substring(CurLine.IndexOf("(") + 2).Contains("("))
                        AddOngameWinningsVersion2(handLines, PlayerWinnings, CurLine);
                    else
                    {
                        // Each share is rebuilt as a one-winner line so AddOngameWinningsVersion2
                        // can read it, with " High" and " Low" removed from the amount.
                        string[] parts = CurLine.Split(new string[] { ")" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string potPart in parts)
                        {
                            string player_name = "";
                            string potAmount = "";
                            if (potPart.Contains(" won by "))
                            {
                                player_name = CommonFunctions.GetBetween(potPart, " won by ", " (", false);
                                potAmount = CommonFunctions.GetBetween(potPart, "(", "", false).Replace(" High", "").Replace(" Low", "");
                                AddOngameWinningsVersion2(handLines, PlayerWinnings, "Main pot: 0 won by " + player_name + " (" + potAmount + ")");
                            }
                            else
                            {
                                // Shares after the first name their winner after ", ".
                                player_name = CommonFunctions.GetBetween(potPart, ", ", " (", false);
                                potAmount = CommonFunctions.GetBetween(potPart, "(", "", false).Replace(" High", "").Replace(" Low", "");
                                AddOngameWinningsVersion2(handLines, PlayerWinnings, "Main pot: 0 won by " + player_name + " (" + potAmount + ")");
                            }
                            if (DidPlayerBuyIn.Contains(player_name)) DidPlayerBuyIn.Remove(player_name);
                        }
                    }
                }
                else if (CurLine.Contains("Rake taken:"))
                {
                    // An unparsable rake leaves dRake at 0 and disables the cap on the estimate.
                    decimal.TryParse(CommonFunctions.GetBetween(CurLine, "Rake taken:", "", true).Replace("$", ""), out dRake);
                }
                else if (CurLine.Contains(" posts ante "))
                {
                    try
                    {
                        // Antes count in the total only; the largest becomes handDetails.Ante.
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts ante"));
                        string bigBlindAmount = CommonFunctions.GetBetween(CurLine, "ante ", "", true).Replace("$", "").Replace("K", "000");
                        decimal bba = decimal.Parse(bigBlindAmount);
                        if (bba > handDetails.Ante) handDetails.Ante = bba;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + bba;
                        handLines.Add(new HandLine(player_name, "PostedAnte", bba, ""));
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch { }
                }
                else if (CurLine.Contains(" posts small blind "))
                {
                    try
                    {
                        // The small blind counts on the street and in the total and sets
                        // SBJustPosted.
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts small"));
                        string sba = CommonFunctions.GetBetween(CurLine, "blind (", ")", true).Replace("$", "").Replace("K", "000");
                        decimal sba_ = decimal.Parse(sba);
                        SBJustPosted = true;
                        PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + sba_;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + sba_;
                        handLines.Add(new HandLine(player_name, "PostedSB", sba_, ""));
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch
                    {
                    }
                }
                else if (CurLine.Contains(" posts big blind "))
                {
                    try
                    {
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts big"));
                        string bba = CommonFunctions.GetBetween(CurLine, "blind (", ")", true).Replace("$", "").Replace("K", "000");
                        decimal bba_ = decimal.Parse(bba);
                        PlayerPutInThisStreet[player_name] = PlayerPutInThisStreet[player_name] + bba_;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + bba_;
                        // A big blind equal to the table's small blind with no small blind yet
                        // becomes PostedSB; then the first is PostedBB and later ones PostedBlind.
                        if (!SBJustPosted && bba_ == handDetails.SmallBlindAmount)
                        {
                            SBJustPosted = true;
                            handLines.Add(new HandLine(player_name, "PostedSB", bba_, ""));
                        }
                        else if (FirstBlindPosted) handLines.Add(new HandLine(player_name, "PostedBlind", bba_, ""));
                        else
                        {
                            handLines.Add(new HandLine(player_name, "PostedBB", bba_, ""));
                            FirstBlindPosted = true;
                        }
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch
                    {
                    }
                }
                else if (CurLine.Contains(" posts dead blind "))
                {
                    try
                    {
                        // Dead blinds count in the total only and become the big blind when both
                        // blinds are equal and not zero.
                        string player_name = CurLine.Substring(0, CurLine.IndexOf(" posts dead"));
                        string dba = CommonFunctions.GetBetween(CurLine, "blind (", ")", true).Replace("$", "").Replace("K", "000");
                        decimal dba_ = decimal.Parse(dba);
                        if (handDetails.SmallBlindAmount == handDetails.BigBlindAmount && handDetails.BigBlindAmount != 0)
                            dba_ = handDetails.BigBlindAmount;
                        PlayerPutInTotal[player_name] = PlayerPutInTotal[player_name] + dba_;
                        handLines.Add(new HandLine(player_name, "PostedDead", dba_, ""));
                        if (!DidPlayerBuyIn.Contains(player_name) && player_name != sHandCheck) DidPlayerBuyIn.Add(player_name);
                    }
                    catch
                    {
                    }
                }
                else if (CurLine.StartsWith("Seat ") && CurLine.Contains("[") && CurLine.Contains("]"))
                {
                    // Show-down parts with bracketed cards each become a Shows entry.
                    string[] parts = CurLine.Split(new string[] { "Seat " }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string seatPart in parts)
                    {
                        if (seatPart.Contains("[") && seatPart.Contains("]"))
                        {
                            string player_name = "";
                            player_name = CommonFunctions.GetBetween(seatPart, ": ", " (", false);
                            string cards = CommonFunctions.GetBetween(seatPart, "[", "]", true).Replace(",", "").Replace(" ", "");
                            handLines.Add(new HandLine(player_name, "Shows", 0, cards));
                            if (DidPlayerBuyIn.Contains(player_name)) DidPlayerBuyIn.Remove(player_name);
                        }
                    }
                }
                else if (CurLine.StartsWith("***** End of hand"))
                {
                    // The end line fills a missing hand number, and the loop stops once header
                    // text is known.
                    if (handDetails.GameNumber == "")
                    {
                        if (CurLine.Contains("***** End of hand R")) handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** End of hand R", " ", false).Replace("-", "");
                        else handDetails.GameNumber = CommonFunctions.GetBetween(CurLine, "***** End of hand T", " ", false).Replace("-", "");
                        sHandString = CommonFunctions.GetBetween(CurLine, "hand ", "", false).Replace("*", "").Trim();
                    }

                    if (sHandString != "")
                    {
                        break;
                    }
                }
                else if (CurLine.StartsWith("Summary:"))
                {
                    // Seat lines after this point are show-down lines.
                    CheckForRake = true;
                }
                else
                {
                }
            }

            // Final snapshot for the last street.
            UpdateLastStreetBets(PlayerPutInThisStreet, PlayerPutInLastStreetWithAction);
            decimal TotalPotSize = 0;
            decimal TotalCollected = 0;
            decimal EstimatedRake = 0;
            // Pot size from everything put in, collected from everything won.
            foreach (decimal amount in PlayerPutInTotal.Values) TotalPotSize += (decimal)amount;
            foreach (decimal amount in PlayerWinnings.Values) TotalCollected += (decimal)amount;

            // Rake estimate of 5% capped at 5 and at the printed rake, for cash hands that reached
            // a board.
            if (!handDetails.IsTourney && (FlopDealt || TurnDealt || RiverDealt))
            {
                EstimatedRake = 5 * TotalPotSize / 100;
                if (EstimatedRake > 5) EstimatedRake = 5;
                if (dRake > 0 && EstimatedRake > dRake) EstimatedRake = dRake;
            }
            // A shortfall means an uncalled bet; the largest and second-largest last-street
            // amounts are found whatever the dictionary order.
            if ((TotalPotSize - EstimatedRake) > TotalCollected)
            {
                KeyValuePair<string, decimal> player = new KeyValuePair<string, decimal>();
                KeyValuePair<string, decimal> nextplayer = new KeyValuePair<string, decimal>();
                foreach (KeyValuePair<string, decimal> activebet in PlayerPutInLastStreetWithAction)
                {
                    if (activebet.Value > player.Value)
                    {
                        nextplayer = player;
                        player = activebet;
                    }
                    else if (activebet.Value == player.Value)
                        nextplayer = activebet;
                    else if (activebet.Value > nextplayer.Value)
                        nextplayer = activebet;
                }

                // The gap between the top two goes back to the top bettor as a Returned entry and
                // as winnings; a tie returns nothing.
                if (player.Value > nextplayer.Value)
                {
                    decimal retamt = player.Value - nextplayer.Value;
                    handLines.Add(new HandLine(player.Key, "Returned", retamt, ""));
                    if (!PlayerWinnings.ContainsKey(player.Key))
                        PlayerWinnings.Add(player.Key, 0);
                    PlayerWinnings[player.Key] = PlayerWinnings[player.Key] + retamt;
                }
            }

            foreach (PlayerSeat ps in PlayersAtSeats.Values) //BuyIns and Rebuys
            {
                // Zero-stack players who put money in get 100 big blinds written into their Seat
                // entry.
                if (ps.StackSize == 0 && PlayerPutInTotal.ContainsKey(ps.PlayerName) && PlayerPutInTotal[ps.PlayerName] > 0)
                {
                    decimal new_bi_amt = 100 * handDetails.BigBlindAmount;
                    // The Seat entry is found by player name, the "Seat" action, the seat number
                    // in the amount slot and the stack text in the cards slot, and only its cards
                    // text is replaced.
                    for (int i = 0; i < handLines.Count; i++)
                    {
                        HandLine handLine = handLines[i];
                        if (handLine.PlayerName == ps.PlayerName && handLine.Action == "Seat"
                            && handLine.Amount == ps.SeatNumber
                            && handLine.Cards == ps.StackSize.ToString())
                            handLine.Cards = new_bi_amt.ToString();
                    }
                }
            }

            if (handDetails.IsTourney)
            {
                // The field size is estimated only when still unknown.
                if (handDetails.TourneySize == 0)
                {
                    // A stack sum of exactly 1000 means a two-player match with speed 3.
                    if (TotalBuyIns == 1000)
                    {
                        handDetails.TourneySize = 2;
                        handDetails.TourneySpeed = 3;
                    }
                    else if (Convert.ToInt16(TotalBuyIns / 1500) > handDetails.TourneySize)
                    {
                        // Stack sum over 1500 when it divides evenly, else over 2000, rounded by
                        // Convert.ToInt16; 13500 gives 9, 20000 gives 10.
                        handDetails.TourneySize = Convert.ToInt16(TotalBuyIns / 1500);

                        if ((decimal)(handDetails.TourneySize * 1500) != TotalBuyIns)
                            handDetails.TourneySize = Convert.ToInt16(TotalBuyIns / 2000);

                        // Above 20 players, 3 tables; above 10, 2.
                        if (handDetails.TourneySize > 20)
                            handDetails.TourneyTables = 3;
                        else if (handDetails.TourneySize > 10)
                            handDetails.TourneyTables = 2;
                    }
                }

                // Finishing positions come from starting stacks, totals put in and winnings; none
                // means no result entries.
                Dictionary<string, int> PlayersFinishingPositions = CommonFunctions.GetCalculatedFinishes(StackAtHandStart, PlayerPutInTotal, PlayerWinnings);
                if (PlayersFinishingPositions.Count > 0)
                {
                    // Same Double or Nothing rule as the XML path. The first-place TourneyFinished
                    // entry here carries an amount of 1.
                    if (handDetails.TourneyType == "Double or Nothing" && PlayersFinishingPositions.ContainsValue(handDetails.TourneySize / 2 + 1))
                    {
                        foreach (KeyValuePair<string, decimal> ps in StackAtHandStart)
                        {
                            // The cutoff is half the field plus one with integer division, for
                            // example 5 in a field of 9; players the finish calculation did not
                            // place also qualify.
                            if (!PlayersFinishingPositions.ContainsKey(ps.Key) || PlayersFinishingPositions[ps.Key] < handDetails.TourneySize / 2 + 1)
                            {
                                handLines.Add(new HandLine(ps.Key, "TourneyFinished", 1, ""));
                                handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * 2), ""));
                            }
                        }
                    }
                    // Each placed player gets a TourneyFinished entry with the position, then a
                    // prize by field size.
                    foreach (KeyValuePair<string, int> ps in PlayersFinishingPositions)
                    {
                        handLines.Add(new HandLine(ps.Key, "TourneyFinished", ps.Value, ""));

                        // Nine players on one table: 4.5, 2.7 and 1.8 times the buy-in for the top
                        // three.
                        if (handDetails.TourneyTables == 1 && ps.Value < 4 && handDetails.TourneySize == 9)
                        {
                            if (ps.Value == 1) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(4.5)), ""));
                            else if (ps.Value == 2) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(2.7)), ""));
                            else if (ps.Value == 3) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(1.8)), ""));
                            else handLines.Add(new HandLine(ps.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (handDetails.TourneyTables == 1 && ps.Value < 4 && handDetails.TourneySize == 10)
                        {
                            // Ten players on one table: 5, 3 and 2 times the buy-in.
                            if (ps.Value == 1) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * 5), ""));
                            else if (ps.Value == 2) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * 3), ""));
                            else if (ps.Value == 3) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * 2), ""));
                            else handLines.Add(new HandLine(ps.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (handDetails.TourneyTables == 1 && ps.Value < 3 && handDetails.TourneySize == 6)
                        {
                            // Six players on one table: 4.2 and 1.8 times the buy-in.
                            if (ps.Value == 1) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(4.2)), ""));
                            else if (ps.Value == 2) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(1.8)), ""));
                            else handLines.Add(new HandLine(ps.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (ps.Value < 3 && handDetails.TourneySize == 5)
                        {
                            // Five players: 3.5 and 1.5 times the buy-in, without a table check.
                            if (ps.Value == 1) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(3.5)), ""));
                            else if (ps.Value == 2) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(1.5)), ""));
                        }
                        else if (handDetails.TourneySize == 30)
                        {
                            // Thirty players: six paid places summing to 30 times the buy-in, 0
                            // for the rest.
                            if (ps.Value == 1) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(10.8)), ""));
                            else if (ps.Value == 2) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(6.9)), ""));
                            else if (ps.Value == 3) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(4.95)), ""));
                            else if (ps.Value == 4) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(3.45)), ""));
                            else if (ps.Value == 5) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(2.4)), ""));
                            else if (ps.Value == 6) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * (decimal)(1.5)), ""));
                            else handLines.Add(new HandLine(ps.Key, "TourneyWinnings", 0, ""));
                        }
                        else if (handDetails.TourneySize == 2)
                        {
                            // Two players: only the winner gets a TourneyWinnings entry.
                            if (ps.Value == 1) handLines.Add(new HandLine(ps.Key, "TourneyWinnings", (handDetails.TourneyBuyin * 2), ""));
                        }
                        else handLines.Add(new HandLine(ps.Key, "TourneyWinnings", 0, ""));
                    }
                }
            }
            // An error flag on HandDetails returns an empty string and leaves handDetailSection as
            // created at the start.
            if (handDetails.IsError)
            {
                return "";
            }
            else
            {
                try
                {
                    // Seat count from the number of seated players: 2, 6 or 10.
                    if (PlayerPutInTotal.Count <= 2) handDetails.MaxTableSeats = 2;
                    else if (PlayerPutInTotal.Count <= 6) handDetails.MaxTableSeats = 6;
                    else handDetails.MaxTableSeats = 10;

                    // The sub-site rule is applied again only if SubSite is still 0.
                    if (handDetails.SubSite == 0)
                    {
                        if (Configuration.DefaultSubSiteOngame != SubSiteType.DotCom && handDetails.Currency != CurrencyType.Currency_USD)
                            handDetails.SubSite = Configuration.DefaultSubSiteOngame; else
                            handDetails.SubSite = SubSiteType.DotCom;
                    }

                    // The class is named with its namespace because inside this method Hand refers
                    // to the string parameter; comparability is passed as 0.
                    int comparability = 0;
                    IxreTro.Hand.ToHandDetailsSection(handDetails, ref handDetailSection, comparability);

                    // The "Parser_Version_2" marker signals success; the parsed data is in the out
                    // parameters.
                    return "Parser_Version_2";
                }
                catch
                {
                    // A failure while filling the section gives an empty string.
                    return "";
                }
            }
        }

        /// <summary>
        /// Same reading as AddOngameWinnings, but the win becomes a Wins HandLine with the parsed
        /// amount; the amount also adds to the player's winnings, and a failure skips the pot.
        /// </summary>
        private static void AddOngameWinningsVersion2(List<HandLine> handLines, Dictionary<string, decimal> playerWinnings, string CurLine)
        {
            try
            {
                string player_name = CommonFunctions.GetBetween(CurLine, " won by ", " (", false);
                string winAmountText = "";
                winAmountText = CommonFunctions.GetBetween(CurLine, "(", ")", true).Replace("$", "");

                winAmountText = winAmountText.Replace(",", "").Replace("K", "000");
                decimal amt = decimal.Parse(winAmountText);
                handLines.Add(new HandLine(player_name, "Wins", amt, ""));
                if (!playerWinnings.ContainsKey(player_name)) playerWinnings.Add(player_name, 0);
                playerWinnings[player_name] = playerWinnings[player_name] + amt;
            }
            catch { }
        }
        #endregion

		#endregion

    }
}

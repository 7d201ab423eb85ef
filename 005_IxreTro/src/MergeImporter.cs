/*
 * Turns the text of one hand whose site is "Merge" into a HandDetailSection (HD) and an ordered
 * list of HandLine records, and it accepts three layouts. The static entry points build one
 * importer per hand, and Import picks a parser by marker: an XML game element, a "Merge Game #"
 * header, or else a "MERGE_GAME #" header. Each parser fills HD with the game, stakes, blinds,
 * date, table and button, and appends HandLine entries in the order the hand was played. It
 * returns null on success or a short status string. For tournaments the XML path also estimates
 * field size, finishes, payouts and hero rebuys. It keeps two static dictionaries across hands, so
 * those results depend on the hands imported earlier in the same process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace IxreTro
{
    /// <summary>
    /// One instance handles one hand. The constructor passes the text, file name and version to the
    /// base class. The per-hand fields below start again from their initializers for every
    /// instance, but TourneyStartingStackSizes and ExpectedHeroStack are static, so they carry
    /// values from one hand to the next.
    /// </summary>
    public class MergeImporter : BaseImporter
    {
        public static string SiteName { get { return "Merge"; } }
        public static int SiteID { get { return 19; } }
        public static string SiteShortName { get { return "MER"; } }

        /// <summary>
        /// Holds three markers separated by "||". The first two are the same strings Import tests
        /// for, and the third is the header prefix that ProcessPTExportHand looks for, so one hand
        /// of each layout begins at one of them.
        /// </summary>
        public static string HandSplitText { get { return "<game id=||MERGE_GAME #||Merge Game #"; } }

        /// <summary>
        /// Returns the raw id attribute of the XML game element, dashes included, while
        /// ProcessXmlHand stores that id in HD.GameNumber with every dash removed. For the two text
        /// layouts the result depends on what CommonFunctions.GetBetween returns when the marker is
        /// absent.
        /// </summary>
        public static string GetGameNumber(string Hand, string Filename)
        {
            return CommonFunctions.GetBetween(Hand, "<game id=\"", "\"", false);
        }

        /// <summary>
        /// Builds a version-1 importer for the given text and returns its string form. Everything
        /// the parsers put into HD and HandLines is reached only through the base class's ToString
        /// here.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            MergeImporter SI = new MergeImporter(Hand, Filename, 1);
            return SI.ToString();
        }

        /// <summary>
        /// Same as ProcessHand but with version 2. It also copies out references to the instance's
        /// HandLines list and HD section before calling ToString, so the caller can read the
        /// structured results as well as the text.
        /// </summary>
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            MergeImporter SI = new MergeImporter(Hand, Filename, 2);
            handLines = SI.HandLines;
            handDetailSection = SI.HD;
            return SI.ToString();
        }

        private static DateTime Oct14Update = DateTime.ParseExact("20101014190000", "yyyyMMddHHmmss", new System.Globalization.DateTimeFormatInfo());
        private static DateTime Aug21Update = DateTime.ParseExact("20120821000000", "yyyyMMddHHmmss", new System.Globalization.DateTimeFormatInfo());

        /// <summary>
        /// Sum of every seated player's starting balance, filled only by the XML parser.
        /// CheckTourneyFinishes divides it by a starting stack to estimate how many players
        /// entered, and compares it with fixed totals to choose a table size.
        /// </summary>
        private decimal TotalStackSize = 0;
        /// <summary>
        /// Highest 1-based seat number seen in the XML player list. It sets the 2, 6 or 10 seat
        /// bucket and feeds some of the tournament size rules.
        /// </summary>
        private int MaxSeatNumber = 0;

        /// <summary>
        /// Highest street total that a bet, raise or big blind has reached on the current street in
        /// the XML path. ZeroOutPlayerPutIn resets it at each new board round, and it lets an
        /// ALL_IN event be recognised as a mere call.
        /// </summary>
        private decimal LastBetValue = 0;
        /// <summary>
        /// Largest street total that has been called on the current street, capped at LastBetValue
        /// by CallBet. It is reset together with LastBetValue.
        /// </summary>
        private decimal LastCalledBet = 0;

        private bool CompletedHand = false;
        /// <summary>
        /// Read by CheckTourneyFinishes. When it is true and someone finishes just below half the
        /// field, every player without a finish is credited with first place and twice the buy-in.
        /// </summary>
        private bool DoubleOrNothing = false;
        private bool RaisedPreflop = false;
        /// <summary>
        /// Set by CheckTourneyFinishes when the chip total equals 300 per player. It also marks the
        /// tournament as "Hyper Turbo" with speed 3.
        /// </summary>
        private bool is3minuteLevels = false;
        bool isGuarantee = false;

        /// <summary>
        /// Name of the player whose HOLE cards appear in the XML hand. It is the last such player
        /// if more than one appears. CheckTourneyFinishes and CheckRebuys use it to read the hero's
        /// stack.
        /// </summary>
        string HeroName = null;

        List<string> FullPFRPositions = new List<string>();

        /// <summary>
        /// Adds no work of its own. Hand, Filename and the version number are handed straight to
        /// BaseImporter.
        /// </summary>
        public MergeImporter(string Hand, string Filename, int Version) : base(Hand, Filename, Version) { }

        /// <summary>
        /// The order of the tests matters. An XML hand may contain other text, so "&lt;game id=" is
        /// checked first, and any hand with neither marker goes to the older text parser, which
        /// returns its own error strings when its header is missing.
        /// </summary>
        protected override string Import()
        {
            if (Hand.Contains("<game id=")) return ProcessXmlHand();
            if (Hand.Contains("Merge Game #")) return ProcessPTExportHandV6();
            return ProcessPTExportHand();
        }

        /// <summary>
        /// The XML form: a description element (type, stakes) before the game element, whose
        /// players (seat, nickname, balance) are referred to by seat in the events of each round
        /// (BLINDS, PREFLOP, POSTFLOP, POSTTURN, POSTRIVER ...); event amounts are what the action
        /// adds; cards elements give the hole and community cards; winner elements the pots,
        /// uncalled="true" marking a bet handed back.
        /// </summary>
        private string ProcessXmlHand()
        {
            // Marks every XML hand as a real-money hand up front. Play-money games are rejected
            // below through the realmoney attribute rather than flagged.
            HD.SiteName = "Merge";
            HD.RealMoney = true;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            // Cuts the description element down to its opening tag and turns it into a
            // self-closing tag. For example, <description type="x" stakes="y"> becomes
            // <description type="x" stakes="y"/>, so it parses whether or not the source closes
            // it.
            string description = Hand.Contains("<description ") ? Hand.Substring(Hand.IndexOf("<description ")) : "";
            if (description != "") description = description.Substring(0, description.IndexOf(">") + 1).TrimEnd('>').TrimEnd('/') + "/>";
            int end = Hand.IndexOf("</game>");
            // Without a closing game tag the XML cannot be loaded, so the hand is skipped rather
            // than half-parsed.
            if (end < 0) return "SKIP_HAND";
            // The extra 7 characters are the length of "</game>", so the cut keeps the closing
            // tag. Wrapping the description and game in one <hand> element gives the XmlDocument
            // the single root it requires.
            doc.LoadXml("<hand>" + description + Hand.Substring(Hand.IndexOf("<game id="), end + 7 - Hand.IndexOf("<game id=")) + "</hand>");
            System.Xml.XmlNode header = doc.SelectSingleNode("hand/description");
            // The header sets tournament flag, game, limit type and blinds before the players are
            // read. Without it HD keeps whatever the base class set.
            if (header != null) ProccessFileHeader(header);
            System.Xml.XmlElement game = (System.Xml.XmlElement)doc.SelectSingleNode("hand/game");
            // Only an explicit "false" rejects the hand; a missing realmoney attribute is
            // accepted.
            if (game.GetAttribute("realmoney") == "false") return "INVALID_GAME";
            // The game number is stored with every dash removed, e.g. "123-456" becomes "123456".
            // The start time must be a 14-digit yyyyMMddHHmmss value or GetStartDateFromSerial
            // throws.
            HD.GameNumber = game.GetAttribute("id").Replace("-", "");
            HD.HandDate = GetStartDateFromSerial(game.GetAttribute("starttime"));
            // Only fills the table name if nothing set it yet. It takes the second "|"-separated
            // field of the data attribute, e.g. "x|Table A" gives "Table A", and an empty string
            // when there is no "|".
            if (HD.TableName == null) HD.TableName = game.GetAttribute("data").Split('|').Length > 1 ? game.GetAttribute("data").Split('|')[1] : "";
            Dictionary<string, string> names = new Dictionary<string, string>();
            System.Xml.XmlElement players = (System.Xml.XmlElement)game.SelectSingleNode("players");
            foreach (System.Xml.XmlElement p in players.SelectNodes("player"))
            {
                PlayerSeat seat = new PlayerSeat();
                seat.PlayerName = p.GetAttribute("nickname");
                // XML seats count from 0, so they are shifted to 1-based numbers: seat="0" becomes
                // seat 1. The raw seat string is kept in names, because events and cards refer to
                // players by that same string.
                seat.SeatNumber = int.Parse(p.GetAttribute("seat")) + 1;
                // Strips "$" and thousands commas and parses with the invariant culture, so
                // "$1,234.50" becomes 1234.50 whatever the machine's locale.
                seat.StackSize = decimal.Parse(p.GetAttribute("balance").Replace("$", "").Replace(",", ""), CultureInfo.InvariantCulture);
                names[p.GetAttribute("seat")] = seat.PlayerName;
                playersAtSeats[seat.SeatNumber] = seat;
                playerStackSizes[seat.PlayerName] = seat.StackSize;
                // Every seated player gets zero hand and street totals here. The event code below
                // indexes these dictionaries by name without checking for the key.
                playerPutInThisHand[seat.PlayerName] = 0;
                playerPutInThisStreet[seat.PlayerName] = 0;
                TotalStackSize += seat.StackSize;
                if (seat.SeatNumber > MaxSeatNumber) MaxSeatNumber = seat.SeatNumber;
                HandLines.Add(new HandLine(seat.PlayerName, "Seat", seat.SeatNumber, seat.StackSize.ToString(CultureInfo.InvariantCulture)));
            }
            // The dealer attribute is 0-based like the seats, so it gets the same +1. When it is
            // absent ButtonSeat is left as it was.
            if (players.GetAttribute("dealer") != "") HD.ButtonSeat = int.Parse(players.GetAttribute("dealer")) + 1;
            // Maps the round ids that deal board cards to the HandLine action for that street. The
            // same keys decide when street totals are reset.
            Dictionary<string, string> boards = new Dictionary<string, string> { { "POSTFLOP", "DealingFlop" }, { "POSTTURN", "DealingTurn" }, { "POSTRIVER", "DealingRiver" } };
            // Maps XML event types to HandLine actions. ALL_IN is written as a raise unless it is
            // turned into a call below, and any event type missing here is ignored.
            Dictionary<string, string> actions = new Dictionary<string, string> { { "SMALL_BLIND", "PostedSB" }, { "BIG_BLIND", "PostedBB" }, { "INITIAL_BLIND", "PostedBlind" },
                { "DEAD_BLIND", "PostedDead" }, { "ANTE", "PostedAnte" }, { "FOLD", "Folds" }, { "CHECK", "Checks" }, { "CALL", "Calls" }, { "BET", "Bets" }, { "RAISE", "Raises" }, { "ALL_IN", "Raises" } };
            // Holds the community cards seen so far. The XML repeats the whole board each street,
            // so this is needed to pull out only the new cards.
            string board = "";
            foreach (System.Xml.XmlElement round in game.SelectNodes("round"))
            {
                string id = round.GetAttribute("id");
                // The hole-card marker is written when the PREFLOP round starts. Blinds from an
                // earlier round therefore come before it in HandLines.
                if (id == "PREFLOP") HandLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                // Entering the flop, turn or river round resets every street total and both bet
                // trackers before that round's events are applied.
                if (boards.ContainsKey(id)) ZeroOutPlayerPutIn();
                foreach (System.Xml.XmlElement e in round.ChildNodes.OfType<System.Xml.XmlElement>())
                {
                    string name = names.ContainsKey(e.GetAttribute("player")) ? names[e.GetAttribute("player")] : "";
                    // A missing amount counts as 0. Amounts are parsed with the invariant culture
                    // and are what the action adds, not the new street total.
                    decimal amount = e.GetAttribute("amount") == "" ? 0 : decimal.Parse(e.GetAttribute("amount"), CultureInfo.InvariantCulture);
                    if (e.Name == "cards")
                    {
                        // Cards lose their commas and "10" becomes "T", so each card is two
                        // characters, e.g. "10h,As" becomes "ThAs".
                        string cards = e.GetAttribute("cards").Replace(",", "").Replace("10", "T");
                        if (e.GetAttribute("type") == "HOLE" && name != "")
                        {
                            // Whoever receives HOLE cards is treated as the hero. If several
                            // players do, the last one wins.
                            HeroName = name;
                            HandLines.Add(new HandLine(name, "HeroCards", 0, cards));
                        }
                        else if (e.GetAttribute("type") == "SHOWN" && name != "") HandLines.Add(new HandLine(name, "Shows", 0, cards));
                        else if (e.GetAttribute("type") == "COMMUNITY" && boards.ContainsKey(id))
                        {
                            // On the flop all cards are new. On later streets the cards already
                            // stored in board are cut off the front, e.g. board "AsKd7c" and turn
                            // cards "AsKd7c2h" give "2h".
                            HandLines.Add(new HandLine("", boards[id], 0, id == "POSTFLOP" ? cards : cards.Substring(board.Length)));
                            board = cards;
                        }
                    }
                    else if (e.Name == "event" && actions.ContainsKey(e.GetAttribute("type")))
                    {
                        string type = e.GetAttribute("type");
                        // An all-in that does not lift the player's street total above the current
                        // bet is a call. For example, with LastBetValue 4, 1 already in and amount
                        // 2, the total 3 is not above 4, so the line says "Calls".
                        if (type == "ALL_IN" && amount + playerPutInThisStreet[name] <= LastBetValue) type = "CALL";
                        // The helpers get the street total the player reaches (amount plus what is
                        // already in), not the increment. They run before the totals are updated,
                        // so the hand total they read excludes this amount. A big blind goes
                        // through IncreaseBet so it sets the bet to call.
                        if (type == "RAISE" || type == "BET" || type == "ALL_IN" || type == "BIG_BLIND") IncreaseBet(amount + playerPutInThisStreet[name], name);
                        else if (type == "CALL") CallBet(amount + playerPutInThisStreet[name], name);
                        // Antes and dead blinds count toward the hand total but not the street
                        // total, so they do not change what a player must call. Zero amounts are
                        // skipped here.
                        if (amount > 0 && type != "ANTE" && type != "DEAD_BLIND") playerPutInThisStreet[name] += amount;
                        playerPutInThisHand[name] += amount;
                        HandLines.Add(new HandLine(name, actions[type], amount, ""));
                    }
                    else if (e.Name == "winner")
                    {
                        // A winner marked uncalled="true" is a bet handed back. It is written as
                        // "Returned" and not added to playerWinnings, so finish and rebuy maths
                        // only count real pot wins.
                        bool returned = e.GetAttribute("uncalled") == "true";
                        if (!returned) playerWinnings[name] = (playerWinnings.ContainsKey(name) ? playerWinnings[name] : 0) + amount;
                        HandLines.Add(new HandLine(name, returned ? "Returned" : "Wins", amount, ""));
                    }
                }
            }
            // Tournament finishes and rebuys are worked out only after every event has updated the
            // hand totals and winnings they read.
            if (HD.IsTourney)
            {
                CheckTourneyFinishes();
                CheckRebuys();
            }
            // Chooses 2, 6 or 10 seats from the highest seat, e.g. highest seat 4 gives 6. This
            // runs after the tournament checks, so it replaces any MaxTableSeats value they set.
            HD.MaxTableSeats = MaxSeatNumber <= 2 ? 2 : MaxSeatNumber <= 6 ? 6 : 10;
            return null;
        }

        private string ProcessPTExportHandV6()
        {
            bool AddedReturnedUncalled = false;
            HD.SiteName = "Merge";
            HD.RealMoney = true;

            bool PostedSmallBlind = false;
            bool PostedBigBlind = false;

            Dictionary<int, PlayerSeat> AllTableSeats = new Dictionary<int, PlayerSeat>();
            // These locals hide the inherited dictionaries of the same names inside this method.
            // The totals kept here stay local and are discarded when the method returns.
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerEVs = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerEquities = new Dictionary<string, decimal>();
            Dictionary<string, string> playerHoleCards = new Dictionary<string, string>();
            Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerStackSizes = new Dictionary<string, decimal>();
            // Hole and shown cards are held here and copied into HandLines only when the first
            // "wins" line is met, so every show comes before every win.
            List<HandLine> ShowDown = new List<HandLine>();
            // Get Currency Symbol (if any)
            if (!Hand.Contains("$"))
            {
                string CurrencySymbol = "";
                string CurrencyReferenceBit = "";
                try
                {
                    if (Hand.Contains("Tournament"))
                    {
                        // In tournaments the symbol is looked for in the text after "Table " up to
                        // the line end. In cash games it is in the third-last space-separated word
                        // after the first ": ".
                        CurrencyReferenceBit = CommonFunctions.GetBetween(Hand, "Table ", "\n");
                    }
                    else
                    {
                        string[] splitCurrencyReferenceBit = CommonFunctions.GetBetween(Hand, ": ", "\n").Split(' ');
                        CurrencyReferenceBit = splitCurrencyReferenceBit[splitCurrencyReferenceBit.Length - 3];
                    }
                    CurrencySymbol = GetCurrency(CurrencyReferenceBit);
                    if (CurrencySymbol != "" && CurrencySymbol != "$")
                    {
                        Hand = Hand.Replace(CurrencySymbol, "$");
                        // Either spelling of the pound sign gives GBP. Any other non-dollar symbol
                        // is treated as euro, and an empty result or any exception falls back to
                        // USD.
                        if (CurrencySymbol == "£" || CurrencySymbol == "Â£") HD.Currency = CurrencyType.Currency_GBP;
                        else HD.Currency = CurrencyType.Currency_Euro;
                    }
                    else
                        HD.Currency = CurrencyType.Currency_USD;
                }
                catch
                {
                    HD.Currency = CurrencyType.Currency_USD;
                }
            }

            // Windows line ends are turned into "\n" first, because GetLineBreak always returns
            // "\n". RemoveEmptyEntries then drops blank lines.
            Hand = Hand.Replace("\r\n", "\n");

            string SplitToken = GetLineBreak(Hand);
            string[] Lines = Hand.Split(new string[] { SplitToken }, StringSplitOptions.RemoveEmptyEntries);
            for (int Count = 0; Count < Lines.Length; Count++)
            {
                // Only the current line is trimmed; NextLine keeps its leading spaces, so the
                // StartsWith("Table ") tests on it depend on that.
                string Line = Lines[Count].Trim();
                string NextLine = "";
                if (Count + 1 < Lines.Length)
                    NextLine = Lines[Count + 1];
                if (Line.StartsWith("Merge Game #"))
                {   //Get Game Number
                    // The number runs from "Merge Game #" to the next space, and its first dash is
                    // removed, e.g. "1234-56" gives "123456". With no dash IndexOf returns -1,
                    // Remove throws, and the empty catch keeps the number as is.
                    HD.GameNumber = CommonFunctions.GetBetween(Line, "Merge Game #", " ");
                    try
                    {
                        HD.GameNumber = HD.GameNumber.Remove(HD.GameNumber.IndexOf('-'), 1);
                    }
                    catch { }

                    // Holdem limit type comes from " NL ", " PL ", " L " or " Limit " on the
                    // header line. A Holdem header with none of these leaves ThePokerGameType
                    // unchanged.
                    if (Line.Contains(" Holdem"))
                    {
                        HD.ThePokerGame = PokerGame.TexasHoldem;
                        if (Line.Contains(" NL "))
                            HD.ThePokerGameType = PokerGameType.NLHoldem;
                        else if (Line.Contains(" PL "))
                            HD.ThePokerGameType = PokerGameType.PLHoldem;
                        else if (Line.Contains(" L "))
                            HD.ThePokerGameType = PokerGameType.LIMHoldem;
                        else if (Line.Contains(" Limit "))
                            HD.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    else if (Line.Contains(" Omaha"))
                    {
                        // Hi/Lo Omaha only knows NL and PL. For plain Omaha the NL test uses the
                        // header line, but the PL, L and Limit tests search the whole hand text.
                        if (Line.Contains(" Hi/Lo "))
                        {
                            HD.ThePokerGame = PokerGame.OmahaHiLo;
                            if (Line.Contains(" NL "))
                                HD.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (Line.Contains(" PL "))
                                HD.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (Line.Contains(" NL "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.NLHoldem;
                        }
                        else if (Hand.Contains(" PL "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (Hand.Contains(" L "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                        else if (Hand.Contains(" Limit "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                    }
                    else
                    {
                        // A header naming neither Holdem nor Omaha stops the parse at once, so
                        // nothing after it is read.
                        return ("INVALID_GAME");
                    }
                    string[] TheBetting = null;
                    string TheCurrency;

                    HD.IsTourney = Line.Contains("Tournament");
                    if (HD.IsTourney)
                    {
                        TheCurrency = "";
                        string BuyInFee = "";
                        // Buy-in is the text between "Buy-In: $" and "+" on the next line, or else
                        // between the first "$" and "+". Parse failures leave TourneyBuyin and
                        // TourneyEntryFee as they were.
                        if (NextLine.Contains("Buy-In: ")) BuyInFee = CommonFunctions.GetBetween(NextLine, "Buy-In: $", "+");
                        else BuyInFee = CommonFunctions.GetBetween(NextLine, "$", "+");
                        try
                        {
                            HD.TourneyBuyin = Decimal.Parse(BuyInFee);
                        }
                        catch
                        {
                        }

                        string FeeString = CommonFunctions.GetBetween(NextLine, "+$", ")", true);
                        try
                        {
                            HD.TourneyEntryFee = Decimal.Parse(FeeString);
                        }
                        catch
                        {
                        }
                        if (NextLine.StartsWith("Table "))
                        {
                            string TableInfo = CommonFunctions.GetBetween(NextLine, "Table ", " (");
                            // Only the tournament number is taken from the table text here;
                            // HD.TableName is not set in this branch.
                            HD.TourneyNumber = ExtractTourneyNumber(TableInfo);
                        }
                        // Fill HD with game info
                        string DateString = CommonFunctions.GetBetween(Line, " | ", "", true);
                        //2011/07/01 22:35:55 ET
                        string[] Date = DateString.Split(' ');
                        // The date is the first space-separated word after " | " and the time is
                        // the second. The date is tried with "-" separators first and falls back
                        // to "/".
                        string[] Ds = Date[0].Split('-');
                        string[] Ts = Date[1].Split(':');
                        // A "/" date is read as M/D/Y first. If that throws it is read as Y/M/D,
                        // e.g. "2011/07/01" would put 2011 in the month, so it becomes 1 July
                        // 2011.
                        if (Ds.Length == 1)
                        {
                            Ds = Date[0].Split('/');
                            if (Ds.Length == 3)
                            {
                                try
                                {
                                    HD.HandDate = new DateTime(int.Parse(Ds[2]), int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                                }
                                catch
                                {
                                    HD.HandDate = new DateTime(int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ds[2]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                                }
                            }
                        }
                        else if (!char.IsNumber(Ds[1][0]))
                            HD.HandDate = new DateTime(int.Parse(Ds[2]), GetMonthInteger(Ds[1].ToUpper()), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                        else
                        {
                            // A numeric "-" date is tried as M-D-Y and then as D-M-Y, e.g.
                            // "13-07-2011" has month 13, so it becomes 13 July 2011.
                            try
                            {
                                HD.HandDate = new DateTime(int.Parse(Ds[2]), int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                            }
                            catch
                            {
                                HD.HandDate = new DateTime(int.Parse(Ds[2]), int.Parse(Ds[1]), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                            }
                        }
                    }
                    else
                    {
                        // Stakes are the text from the first "$" to the next space. "$" and ")"
                        // are then removed and the rest split on "/", e.g. "0.05/$0.10" gives SB
                        // 0.05 and BB 0.10.
                        TheCurrency = CommonFunctions.GetBetween(Line, "$", " ");
                        TheBetting = TheCurrency.Replace("$", "").Replace(")", "").Split('/');
                        HD.SmallBlindAmount = Decimal.Parse(TheBetting[0]);
                        HD.BigBlindAmount = Decimal.Parse(TheBetting[1]);
                        // For limit games both stakes are halved, so $0.50/$1 limit is stored as
                        // SB 0.25 and BB 0.50.
                        if (HD.ThePokerGameType == PokerGameType.LIMHoldem)
                        {
                            HD.BigBlindAmount = HD.BigBlindAmount / 2;
                            HD.SmallBlindAmount = HD.SmallBlindAmount / 2;
                        }
                        if (NextLine.StartsWith("Table "))
                        {
                            HD.TableName = CommonFunctions.FixTableName(NextLine.Substring(6));
                        }
                        // Fill HD with game info
                        string DateString = Line.Substring(Line.IndexOf(TheCurrency) + TheCurrency.Length + 2).Trim();
                        string[] Date = DateString.Split(' ');
                        string[] Ds = Date[0].Split('/');
                        string[] Ts = Date[1].Split(':');
                        if (Ds.Length == 1)
                        {
                            Ds = Date[0].Split('/');
                            if (Ds.Length == 3)
                            {
                                if (!char.IsNumber(Ds[1][0]))
                                    HD.HandDate = new DateTime(int.Parse(Ds[2]), GetMonthInteger(Ds[1].ToUpper()), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                                else
                                {
                                    try
                                    {
                                        HD.HandDate = new DateTime(int.Parse(Ds[2]), int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                                    }
                                    catch
                                    {
                                        HD.HandDate = new DateTime(int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ds[2]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                                    }
                                }
                            }
                        }
                        else if (!char.IsNumber(Ds[1][0]))
                            HD.HandDate = new DateTime(int.Parse(Ds[2]), GetMonthInteger(Ds[1].ToUpper()), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                        else
                        {
                            try
                            {
                                HD.HandDate = new DateTime(int.Parse(Ds[2]), int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                            }
                            catch
                            {
                                HD.HandDate = new DateTime(int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ds[2]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                            }
                        }
                    }
                    continue;
                }
                else if (Line.StartsWith("Seat ") && Line.Contains(": "))
                {   //Seat 1: PlayerName ($0.06)
                    try
                    {
                        // Name is the text between ": " and " (", and the seat number is between
                        // the first space and ":". The stack loses "$" and " in chips", e.g. "Seat
                        // 3: Bob ($12.50)" gives Bob, 3, 12.50.
                        string Username = CommonFunctions.GetBetween(Line, ": ", " (");
                        int SeatNumber = int.Parse(CommonFunctions.GetBetween(Line, " ", ":"));
                        string PlayerStack = CommonFunctions.GetBetween(Line, "(", ")").Replace("$", "").Replace(" in chips", "");

                        // Fix big merge max deposit stack
                        if (PlayerStack.StartsWith("10.000."))
                            PlayerStack = "10000000";

                        decimal ActualStackSize = Decimal.Parse(PlayerStack);
                        // If stack is merge max deposit, set stack to a multiple of the big blind
                        // NL = 200 x BB
                        // Tournament = 100 x BB
                        if (ActualStackSize == 10000000)
                        {
                            if (!HD.IsTourney)
                                ActualStackSize = HD.BigBlindAmount * 200;
                            else
                                ActualStackSize = HD.BigBlindAmount * 100;
                        }

                        // The Seat line is added before the dictionaries are filled. A seat that
                        // then fails, for example on a repeated seat number, still appears in
                        // HandLines but not in the dictionaries.
                        HandLines.Add(new HandLine(Username, "Seat", SeatNumber, ActualStackSize.ToString()));

                        // The button is the seat whose line has ") DEALER" right after the stack.
                        if (Line.Contains(") DEALER"))
                        {
                            HD.ButtonSeat = SeatNumber;
                        }
                        PlayerSeat p;
                        p.PlayerName = Username;
                        p.StackSize = ActualStackSize;
                        p.SeatNumber = SeatNumber;
                        AllTableSeats.Add(SeatNumber, p);
                        playerPutInThisStreet.Add(Username, 0);
                        playerPutInThisHand.Add(Username, 0);
                        playerStackSizes.Add(Username, ActualStackSize);
                    }
                    catch (Exception)
                    {
                        // Malformed seat lines are skipped so that the rest of the hand can still be processed
                    }
                    continue;
                }
                else if (Line.EndsWith(": Fold"))
                {
                    // The name is everything before the last ": Fold", so names that contain ": "
                    // still parse. Folds add nothing to any total.
                    string Username = Line.Substring(0, Line.LastIndexOf(": Fold"));
                    HandLines.Add(new HandLine(Username, "Folds", 0, ""));
                    continue;
                }
                else if (Line.Contains(": Call "))
                {
                    string Username = Line.Substring(0, Line.IndexOf(": Call "));
                    // The called amount is an increment. It is added to the player's street total
                    // so later all-in lines can compare against it, and an unseated name throws
                    // KeyNotFoundException.
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Call ", "", true).Replace("$", ""));
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    HandLines.Add(new HandLine(Username, "Calls", TheBet, ""));
                    continue;
                }
                else if (Line.EndsWith(": Check"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Check"));
                    HandLines.Add(new HandLine(Username, "Checks", 0, ""));
                    continue;
                }
                else if (Line.Contains(": Bet "))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Bet "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Bet ", "", true).Replace("$", ""));
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    HandLines.Add(new HandLine(Username, "Bets", TheBet, ""));
                    continue;
                }
                else if (Line.Contains(": Raise "))
                {
                    // In this layout the amount after ": Raise " is taken as the street total the
                    // player raises to. Subtracting what they already put in gives the increment
                    // recorded, e.g. 2 already in and "Raise $6" gives Raises 4 and a street total
                    // of 6. A " (NF) " marker is removed first.
                    bool IsNotRaise = true;
                    if (Line.Contains(" (NF) "))
                    {
                        Line = Line.Replace(" (NF) ", " ");
                        IsNotRaise = true;
                    }
                    string Username = Line.Substring(0, Line.LastIndexOf(": Raise "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Raise ", "", true).Replace("$", ""));
                    if (IsNotRaise)
                        TheBet -= playerPutInThisStreet[Username];
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    HandLines.Add(new HandLine(Username, "Raises", TheBet, ""));
                    continue;
                }
                else if (Line.Contains(": Allin "))
                {
                    string Username = Line.Substring(0, Line.IndexOf(": Allin "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Allin ", "", true).Replace("$", ""));
                    // The current bet is the highest street total of any player. With none the
                    // all-in is a bet. If that highest total is at least the player's total after
                    // the all-in it is a call, otherwise a raise. E.g. highest 10, own 2: all-in 5
                    // (total 7) calls, all-in 12 (total 14) raises.
                    decimal currentBet = 0;
                    foreach (KeyValuePair<string, decimal> t in playerPutInThisStreet)
                    {
                        if (t.Value > currentBet) currentBet = t.Value;
                    }
                    if (currentBet == 0)
                        HandLines.Add(new HandLine(Username, "Bets", TheBet, ""));
                    else if (currentBet >= TheBet + playerPutInThisStreet[Username])
                        HandLines.Add(new HandLine(Username, "Calls", TheBet, ""));
                    else
                        HandLines.Add(new HandLine(Username, "Raises", TheBet, ""));
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    playerPutInThisHand[Username] = (playerPutInThisHand[Username] + TheBet);
                    continue;
                }
                else if (Line.StartsWith("*** FLOP *** ["))
                {
                    // Each new board street resets all street totals before its cards are written,
                    // so bet, raise and all-in maths start from zero.
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    // "10" becomes "T" first so each card is two characters. Each space-separated
                    // card is then cut to its first two characters, e.g. "[10h As 7c]" gives
                    // "ThAs7c".
                    string TheCards = CommonFunctions.GetBetween(Line, "[", "]", true).Replace("10", "T");
                    string Sds = "";
                    string[] SplitCards = TheCards.Split(' ');
                    foreach (string s in SplitCards)
                    {
                        Sds += s[0] + s[1].ToString();
                    }
                    HandLines.Add(new HandLine("", "DealingFlop", 0, Sds));
                    continue;
                }
                else if (Line.StartsWith("*** TURN *** ["))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string TheCards = CommonFunctions.GetBetween(Line, "[", "]", true).Replace("10", "T");
                    // Turn and river keep only the first two characters of the bracketed text as
                    // the new card.
                    HandLines.Add(new HandLine("", "DealingTurn", 0, TheCards[0] + TheCards[1].ToString()));
                    continue;
                }
                else if (Line.StartsWith("*** RIVER *** ["))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string TheCards = CommonFunctions.GetBetween(Line, "[", "]", true).Replace("10", "T");
                    HandLines.Add(new HandLine("", "DealingRiver", 0, TheCards[0] + TheCards[1].ToString()));
                    continue;
                }
                else if (Line.Contains(": Post SB"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post SB")).Trim();
                    decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post SB", "", true).Replace("$", ""));//Amount BB
                    // Only the first small blind is a live PostedSB that counts toward the street.
                    // Any later SB post in the same hand is written as a dead post and leaves the
                    // street total alone.
                    if (PostedSmallBlind)
                        HandLines.Add(new HandLine(Username, "PostedDead", Amount, ""));
                    else
                    {
                        HandLines.Add(new HandLine(Username, "PostedSB", Amount, ""));
                        playerPutInThisStreet[Username] = playerPutInThisStreet[Username] + Amount;
                        PostedSmallBlind = true;
                    }
                    // In tournaments the small blind is learned from the post, unless the amount
                    // reaches the poster's whole starting stack. A short all-in post therefore
                    // does not set the level, e.g. SB 25 from a stack of 1500 sets 25, and 20 from
                    // a stack of 20 does not.
                    if (HD.IsTourney && Amount < playerStackSizes[Username])
                        HD.SmallBlindAmount = Amount;
                    continue;
                }
                else if (Line.Contains(": Post Ante"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post Ante")).Trim();
                    decimal BlindTotal = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post Ante", "", true).Replace("$", ""));
                    HandLines.Add(new HandLine(Username, "PostedAnte", BlindTotal, ""));
                    // Antes go only into the hand total, not the street total, so they never
                    // change the bet to call.
                    playerPutInThisHand[Username] = playerPutInThisHand[Username] + BlindTotal;
                    continue;
                }
                else if (Line.Contains(": Post DB"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post DB")).Trim();
                    decimal BlindTotal = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post DB", "", true).Replace("$", ""));
                    HandLines.Add(new HandLine(Username, "PostedDead", BlindTotal, ""));
                    playerPutInThisStreet[Username] = playerPutInThisStreet[Username] + BlindTotal;
                    if (HD.IsTourney && BlindTotal < playerStackSizes[Username])
                        HD.SmallBlindAmount = BlindTotal;
                    continue;
                }
                else if (Line.Contains(": Post BB"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post BB")).Trim();
                    decimal BlindTotal = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post BB", "", true).Replace("$", ""));
                    // With a known big blind, a larger post is split into a dead part and a live
                    // blind. E.g. BB 0.10 and a post of 0.15 give PostedDead 0.05 and PostedBlind
                    // 0.10, and only 0.10 is added to the street below.
                    if (HD.BigBlindAmount > 0 && HD.BigBlindAmount < BlindTotal)
                    {
                        decimal DeadBlind = BlindTotal - HD.BigBlindAmount;
                        BlindTotal -= DeadBlind;
                        HandLines.Add(new HandLine(Username, "PostedDead", DeadBlind, ""));
                        HandLines.Add(new HandLine(Username, "PostedBlind", BlindTotal, ""));
                    }
                    else
                    {
                        // Without a split, the first big blind is PostedBB and any later one is
                        // PostedBlind.
                        if (PostedBigBlind)
                            HandLines.Add(new HandLine(Username, "PostedBlind", BlindTotal, ""));
                        else
                        {
                            HandLines.Add(new HandLine(Username, "PostedBB", BlindTotal, ""));
                            PostedBigBlind = true;
                        }
                    }
                    playerPutInThisStreet[Username] = playerPutInThisStreet[Username] + BlindTotal;
                    if (HD.IsTourney && BlindTotal < playerStackSizes[Username])
                        HD.BigBlindAmount = BlindTotal;
                    continue;
                }
                else if (Line.Contains(": wins "))
                {

                    // The first win line flushes the collected hole and shown cards. That puts the
                    // showdown in HandLines just before the pot results, and the flag stops the
                    // same cards being added twice.
                    if (!AddedReturnedUncalled)
                    {
                        AddedReturnedUncalled = true;
                        HandLines.AddRange(ShowDown);
                    }

                    // Lines containing "uncalled" hand back a bet. Their amount ends at the next
                    // space after ": wins ", while a real win takes the rest of the line.
                    if (Line.Contains("uncalled"))
                    {
                        string Username = Line.Substring(0, Line.LastIndexOf(": wins "));
                        decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": wins ", " ", true).Replace("$", ""));
                        HandLines.Add(new HandLine(Username, "Returned", TheBet, ""));
                    }
                    else
                    {
                        string Username = Line.Substring(0, Line.LastIndexOf(": wins "));
                        decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": wins ", "", true).Replace("$", ""));
                        HandLines.Add(new HandLine(Username, "Wins", TheBet, ""));
                    }
                    continue;
                }
                else if (Line.StartsWith("Dealt to "))
                {
                    string Username = CommonFunctions.GetBetween(Line, "Dealt to ", " [");
                    // Spaces are removed and "10" becomes "T", then the first 4 characters are
                    // kept for Holdem and the first 8 for other games, e.g. "[Ah 10d]" gives
                    // "AhTd". Shorter text throws IndexOutOfRangeException out of Import.
                    string HC = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "").Replace("10", "T");
                    string ThePlayerHoleCards = "";
                    if (HD.ThePokerGame == PokerGame.TexasHoldem)
                        ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString();
                    else ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString() + HC[4].ToString() + HC[5].ToString() + HC[6].ToString() + HC[7].ToString();
                    // The hero's dealt cards are stored as a "Shows" line in the showdown list, so
                    // they are written with the other shown hands.
                    ShowDown.Add(new HandLine(Username, "Shows", 0, ThePlayerHoleCards));
                    continue;
                }
                else if (Line.Contains(": Shows"))
                {
                    string Username = Line.Substring(0, Line.IndexOf(": Shows "));
                    string ThePlayerHoleCards = "";
                    try
                    {
                        string HC = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "").Replace("10", "T");
                        // "xx" stands for hidden cards and gives an empty card string. Any parse
                        // failure also leaves it empty, but a Shows line is still added for the
                        // player.
                        if (HC != "xx")
                        {
                            if (HD.ThePokerGame == PokerGame.TexasHoldem)
                                ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString();
                            else ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString() + HC[4].ToString() + HC[5].ToString() + HC[6].ToString() + HC[7].ToString();
                        }
                    }
                    catch
                    {
                    }
                    ShowDown.Add(new HandLine(Username, "Shows", 0, ThePlayerHoleCards));
                    continue;
                }
                else if (Line == "*** HOLE CARDS ***")
                {
                    HandLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                    continue;
                }
                else if (Line == "*** SUMMARY ***")
                {
                    continue;
                }
            }
            // Each missing blind is derived from the other, e.g. BB 0.10 with no SB gives SB 0.05.
            // This matters for tournaments, where only post lines supply them.
            if (HD.SmallBlindAmount == 0)
                HD.SmallBlindAmount = HD.BigBlindAmount / 2;
            if (HD.BigBlindAmount == 0)
                HD.BigBlindAmount = HD.SmallBlindAmount * 2;


            // A hand with no big blind or no game number is reported as "Parsing Error". With
            // fewer than two parsed seats it returns an empty string instead of null.
            if (HD.BigBlindAmount == 0 || HD.GameNumber == "")
                IsError = true;

            if (IsError)
                return ("Parsing Error");
            else if (AllTableSeats.Count < 2)
                return "";
            else
            {
                // The street dictionary has one entry per parsed seat, so its count is the number
                // of seated players. 2 or fewer gives 2 seats, up to 6 gives 6, and more gives 10.
                if (playerPutInThisStreet.Count <= 2)
                    HD.MaxTableSeats = 2;
                else if (playerPutInThisStreet.Count <= 6)
                    HD.MaxTableSeats = 6;
                else
                    HD.MaxTableSeats = 10;
                return null;
            }
        }

        private string ProcessPTExportHand()
        {
            // Same line-by-line parser as ProcessPTExportHandV6 for the "MERGE_GAME #" layout. The
            // differences are in the header, tournament table text, date order, raises and win
            // lines.
            bool AddedReturnedUncalled = false;
            HD.SiteName = "Merge";
            HD.RealMoney = true;

            bool PostedSmallBlind = false;
            bool PostedBigBlind = false;

            Dictionary<int, PlayerSeat> AllTableSeats = new Dictionary<int, PlayerSeat>();
            Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerEVs = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerEquities = new Dictionary<string, decimal>();
            Dictionary<string, string> playerHoleCards = new Dictionary<string, string>();
            Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
            Dictionary<string, decimal> playerStackSizes = new Dictionary<string, decimal>();
            List<HandLine> ShowDown = new List<HandLine>();
            // Get Currency Symbol (if any)
            if (!Hand.Contains("$"))
            {
                string CurrencySymbol = "";
                string CurrencyReferenceBit = "";
                try
                {
                    // Here a tournament is only recognised by " Tournament " with spaces on both
                    // sides, both for the currency lookup and for HD.IsTourney below.
                    if (Hand.Contains(" Tournament "))
                    {
                        CurrencyReferenceBit = CommonFunctions.GetBetween(Hand, "Table ", "\n");
                    }
                    else
                    {
                        string[] splitCurrencyReferenceBit = CommonFunctions.GetBetween(Hand, ": ", "\n").Split(' ');
                        CurrencyReferenceBit = splitCurrencyReferenceBit[splitCurrencyReferenceBit.Length - 3];
                    }
                    CurrencySymbol = GetCurrency(CurrencyReferenceBit);
                    if (CurrencySymbol != "" && CurrencySymbol != "$")
                    {
                        Hand = Hand.Replace(CurrencySymbol, "$");
                        if (CurrencySymbol == "£" || CurrencySymbol == "Â£") HD.Currency = CurrencyType.Currency_GBP;
                        else HD.Currency = CurrencyType.Currency_Euro;
                    }
                    else
                        HD.Currency = CurrencyType.Currency_USD;
                }
                catch
                {
                    HD.Currency = CurrencyType.Currency_USD;
                }
            }

            Hand = Hand.Replace("\r\n", "\n");

            string SplitToken = GetLineBreak(Hand);
            string[] Lines = Hand.Split(new string[] { SplitToken }, StringSplitOptions.RemoveEmptyEntries);
            for (int Count = 0; Count < Lines.Length; Count++)
            {
                string Line = Lines[Count].Trim();
                string NextLine = "";
                if (Count + 1 < Lines.Length)
                    NextLine = Lines[Count + 1];
                if (Line.StartsWith("MERGE_GAME #"))
                {   //Get Game Number
                    // The game number ends at ":" rather than at a space. As in the other layout,
                    // only its first dash is removed.
                    HD.GameNumber = CommonFunctions.GetBetween(Line, "MERGE_GAME #" , ":");
                    try
                    {
                        HD.GameNumber = HD.GameNumber.Remove(HD.GameNumber.IndexOf('-'), 1);
                    }
                    catch { }

                    // This layout has no " Limit " test, so a Holdem or plain Omaha header must
                    // use " NL ", " PL " or " L " to set the limit type.
                    if (Line.Contains(" Holdem"))
                    {
                        HD.ThePokerGame = PokerGame.TexasHoldem;
                        if (Line.Contains(" NL "))
                            HD.ThePokerGameType = PokerGameType.NLHoldem;
                        else if (Line.Contains(" PL "))
                            HD.ThePokerGameType = PokerGameType.PLHoldem;
                        else if (Line.Contains(" L "))
                            HD.ThePokerGameType = PokerGameType.LIMHoldem;
                    }
                    else if (Line.Contains(" Omaha"))
                    {
                        if (Line.Contains(" Hi/Lo "))
                        {
                            HD.ThePokerGame = PokerGame.OmahaHiLo;
                            if (Line.Contains(" NL "))
                                HD.ThePokerGameType = PokerGameType.NLHoldem;
                            else if (Line.Contains(" PL "))
                                HD.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (Line.Contains(" NL "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.NLHoldem;
                        }
                        else if (Hand.Contains(" PL "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.PLHoldem;
                        }
                        else if (Hand.Contains(" L "))
                        {
                            HD.ThePokerGame = PokerGame.Omaha;
                            HD.ThePokerGameType = PokerGameType.LIMHoldem;
                        }
                    }
                    else
                    {
                        return ("INVALID_GAME");
                    }
                    string[] TheBetting = null;
                    string TheCurrency;

                    HD.IsTourney = Line.Contains(" Tournament ");
                    if (HD.IsTourney)
                    {
                        TheCurrency = "";
                        string BuyInFee = "";
                        if (NextLine.Contains("Buy-In: ")) BuyInFee = CommonFunctions.GetBetween(NextLine, "Buy-In: $", "+");
                        else BuyInFee = CommonFunctions.GetBetween(NextLine, "$", "+");
                        try
                        {
                            HD.TourneyBuyin = Decimal.Parse(BuyInFee);
                        }
                        catch
                        {
                        }

                        string FeeString = CommonFunctions.GetBetween(NextLine, "+$", ")", true);
                        try
                        {
                            HD.TourneyEntryFee = Decimal.Parse(FeeString);
                        }
                        catch
                        {
                        }
                        if (NextLine.StartsWith("Table "))
                        {
                            string TableInfo = CommonFunctions.GetBetween(NextLine, "Table ", " (");
                            // Table text with a comma is split into table name and tournament
                            // number, e.g. "Alpha,12345" gives table "Alpha" and number "12345".
                            // Without a comma the table name is also used as the number.
                            if (TableInfo.Contains(","))
                            {
                                string[] sTemp = TableInfo.Split(',');
                                HD.TableName = CommonFunctions.FixTableName(sTemp[0]);
                                HD.TourneyNumber = sTemp[1];
                            }
                            else
                            {
                                HD.TableName = CommonFunctions.FixTableName(TableInfo);
                                HD.TourneyNumber = HD.TableName;
                            }
                        }
                        // Fill HD with game info
                        string TourneyString = CommonFunctions.GetBetween(Line,"Tournament ","", true);
                        //2011/07/01 22:35:55 ET
                        string[] Date = TourneyString.Split(' ');
                        string[] Ds = Date[0].Split('-');
                        string[] Ts = Date[1].Split(':');
                        if (Ds.Length == 1)
                        {
                            Ds = Date[0].Split('/');
                            if (Ds.Length == 3)
                                HD.HandDate = new DateTime(int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ds[2]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                        }
                        else if (!char.IsNumber(Ds[1][0]))
                            HD.HandDate = new DateTime(int.Parse(Ds[2]), GetMonthInteger(Ds[1].ToUpper()), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                        else
                            HD.HandDate = new DateTime(int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ds[2]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                    }
                    else
                    {
                        TheCurrency = CommonFunctions.GetBetween(Line, "$", " ");
                        TheBetting = TheCurrency.Replace("$", "").Split('/');
                        HD.SmallBlindAmount = Decimal.Parse(TheBetting[0]);
                        HD.BigBlindAmount = Decimal.Parse(TheBetting[1]);
                        if (HD.ThePokerGameType == PokerGameType.LIMHoldem)
                        {
                            HD.BigBlindAmount = HD.BigBlindAmount / 2;
                            HD.SmallBlindAmount = HD.SmallBlindAmount / 2;
                        }
                        if (NextLine.StartsWith("Table "))
                        {
                            HD.TableName = CommonFunctions.FixTableName(NextLine.Substring(6));
                        }
                        // Fill HD with game info
                        string DateString = Line.Substring(Line.IndexOf(TheCurrency) + TheCurrency.Length).Trim();
                        string[] Date = DateString.Split(' ');
                        string[] Ds = Date[0].Split('/');
                        string[] Ts = Date[1].Split(':');
                        if (Ds.Length == 1)
                        {
                            Ds = Date[0].Split('/');
                            if (Ds.Length == 3)
                            {
                                if (!char.IsNumber(Ds[1][0]))
                                    HD.HandDate = new DateTime(int.Parse(Ds[2]), GetMonthInteger(Ds[1].ToUpper()), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                                else
                                    HD.HandDate = new DateTime(int.Parse(Ds[0]), int.Parse(Ds[1]), int.Parse(Ds[2]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                            }
                        }
                        else if (!char.IsNumber(Ds[1][0]))
                            HD.HandDate = new DateTime(int.Parse(Ds[2]), GetMonthInteger(Ds[1].ToUpper()), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                        else
                            HD.HandDate = new DateTime(int.Parse(Ds[2]), int.Parse(Ds[1]), int.Parse(Ds[0]), int.Parse(Ts[0]), int.Parse(Ts[1]), int.Parse(Ts[2]));
                    }
                    continue;
                }
                else if (Line.StartsWith("Seat ") && Line.Contains(": "))
                {   //Seat 1: PlayerName ($0.06)
                    try
                    {
                        string Username = CommonFunctions.GetBetween(Line, ": ", " (");
                        int SeatNumber = int.Parse(CommonFunctions.GetBetween(Line, " ",":"));
                        string PlayerStack = CommonFunctions.GetBetween(Line, "(", ")").Replace("$", "").Replace(" in chips", "");

                        // Fix big merge max deposit stack
                        if (PlayerStack.StartsWith("10.000."))
                            PlayerStack = "10000000";
                        
                        decimal ActualStackSize = Decimal.Parse(PlayerStack);
                        // If stack is merge max deposit, set stack to a multiple of the big blind
                        // NL = 200 x BB
                        // Tournament = 100 x BB
                        if (ActualStackSize == 10000000)
                        {
                            if(!HD.IsTourney)
                                ActualStackSize = HD.BigBlindAmount * 200;
                            else
                                ActualStackSize = HD.BigBlindAmount * 100;
                        }
                            
                        HandLines.Add(new HandLine(Username, "Seat", SeatNumber, ActualStackSize.ToString()));

                        if (Line.Contains(") DEALER"))
                        {
                            HD.ButtonSeat = SeatNumber;
                        }
                        PlayerSeat p;
                        p.PlayerName = Username;
                        p.StackSize = ActualStackSize;
                        p.SeatNumber = SeatNumber;
                        AllTableSeats.Add(SeatNumber, p);
                        playerPutInThisStreet.Add(Username, 0);
                        playerPutInThisHand.Add(Username, 0);
                        playerStackSizes.Add(Username, ActualStackSize);
                    }
                    catch (Exception)
                    {
                        // Malformed seat lines are skipped so that the rest of the hand can still be processed
                    }
                    continue;
                }
                else if (Line.EndsWith(": Fold"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Fold"));
                    HandLines.Add(new HandLine(Username, "Folds", 0, ""));
                    continue;
                }
                else if (Line.Contains(": Call "))
                {
                    string Username = Line.Substring(0, Line.IndexOf(": Call "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Call ", "", true).Replace("$", ""));
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    HandLines.Add(new HandLine(Username, "Calls", TheBet, ""));
                    continue;
                }
                else if (Line.EndsWith(": Check"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Check"));
                    HandLines.Add(new HandLine(Username, "Checks", 0, ""));
                    continue;
                }
                else if (Line.Contains(": Bet "))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Bet "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Bet ", "", true).Replace("$", ""));
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    HandLines.Add(new HandLine(Username, "Bets", TheBet, ""));
                    continue;
                }
                else if (Line.Contains(": Raise "))
                {
                    // Only raise lines carrying " (NF) " are treated as raise-to amounts and
                    // reduced by what the player already put in this street. Other raise amounts
                    // are recorded as they stand.
                    bool IsNotRaise = false;
                    if (Line.Contains(" (NF) "))
                    {
                        Line = Line.Replace(" (NF) ", " ");
                        IsNotRaise = true;
                    }
                    string Username = Line.Substring(0, Line.LastIndexOf(": Raise "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Raise ", "", true).Replace("$", ""));
                    if (IsNotRaise)
                        TheBet -= playerPutInThisStreet[Username];
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    HandLines.Add(new HandLine(Username, "Raises", TheBet, ""));
                    continue;
                }
                else if (Line.Contains(": Allin "))
                {
                    string Username = Line.Substring(0, Line.IndexOf(": Allin "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Allin ", "", true).Replace("$", ""));
                    decimal currentBet = 0;
                    foreach (KeyValuePair<string, decimal> t in playerPutInThisStreet)
                    {
                        if (t.Value > currentBet) currentBet = t.Value;
                    }
                    if (currentBet == 0)
                        HandLines.Add(new HandLine(Username, "Bets", TheBet, ""));
                    else if (currentBet >= TheBet + playerPutInThisStreet[Username])
                        HandLines.Add(new HandLine(Username, "Calls", TheBet, ""));
                    else
                        HandLines.Add(new HandLine(Username, "Raises", TheBet, ""));
                    playerPutInThisStreet[Username] = (playerPutInThisStreet[Username] + TheBet);
                    playerPutInThisHand[Username] = (playerPutInThisHand[Username] + TheBet);
                    continue;
                }
                else if (Line.StartsWith("*** FLOP *** ["))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string TheCards = CommonFunctions.GetBetween(Line, "[", "]", true).Replace("10","T");
                    string Sds = "";
                    string[] SplitCards = TheCards.Split(' ');
                    foreach (string s in SplitCards)
                    {
                        Sds += s[0] + s[1].ToString();
                    }
                    HandLines.Add(new HandLine("", "DealingFlop", 0, Sds));
                    continue;
                }
                else if (Line.StartsWith("*** TURN *** ["))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string TheCards = CommonFunctions.GetBetween(Line, "[", "]", true).Replace("10", "T");
                    HandLines.Add(new HandLine("", "DealingTurn", 0, TheCards[0] + TheCards[1].ToString()));
                    continue;
                }
                else if (Line.StartsWith("*** RIVER *** ["))
                {
                    ZeroOutPlayerPutIn(playerPutInThisStreet);
                    string TheCards = CommonFunctions.GetBetween(Line, "[", "]", true).Replace("10", "T");
                    HandLines.Add(new HandLine("", "DealingRiver", 0, TheCards[0] + TheCards[1].ToString()));
                    continue;
                }
                else if (Line.Contains(": Post SB"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post SB")).Trim();
                    decimal Amount = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post SB", "", true).Replace("$", ""));//Amount BB
                    if (PostedSmallBlind)
                        HandLines.Add(new HandLine(Username, "PostedDead", Amount, ""));
                    else
                    {
                        HandLines.Add(new HandLine(Username, "PostedSB", Amount, ""));
                        playerPutInThisStreet[Username] = playerPutInThisStreet[Username] + Amount;
                        PostedSmallBlind = true;
                    }
                    if (HD.IsTourney && Amount < playerStackSizes[Username])
                        HD.SmallBlindAmount = Amount;
                    continue;
                }
                else if (Line.Contains(": Post Ante"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post Ante")).Trim();
                    decimal BlindTotal = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post Ante", "", true).Replace("$", ""));
                    HandLines.Add(new HandLine(Username, "PostedAnte", BlindTotal, ""));
                    playerPutInThisHand[Username] = playerPutInThisHand[Username] + BlindTotal;
                    continue;
                }
                else if (Line.Contains(": Post DB"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post DB")).Trim();
                    decimal BlindTotal = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post DB", "", true).Replace("$", ""));
                    HandLines.Add(new HandLine(Username, "PostedDead", BlindTotal, ""));
                    playerPutInThisStreet[Username] = playerPutInThisStreet[Username] + BlindTotal;
                    if (HD.IsTourney && BlindTotal < playerStackSizes[Username])
                        HD.SmallBlindAmount = BlindTotal;
                    continue;
                }
                else if (Line.Contains(": Post BB"))
                {
                    string Username = Line.Substring(0, Line.LastIndexOf(": Post BB")).Trim();
                    decimal BlindTotal = Decimal.Parse(CommonFunctions.GetBetween(Line, ": Post BB", "", true).Replace("$", ""));
                    if (HD.BigBlindAmount > 0 && HD.BigBlindAmount < BlindTotal)
                    {
                        decimal DeadBlind = BlindTotal - HD.BigBlindAmount;
                        BlindTotal -= DeadBlind;
                        HandLines.Add(new HandLine(Username, "PostedDead", DeadBlind, ""));
                        HandLines.Add(new HandLine(Username, "PostedBlind", BlindTotal, ""));
                    }
                    else
                    {
                        if (PostedBigBlind)
                            HandLines.Add(new HandLine(Username, "PostedBlind", BlindTotal, ""));
                        else
                        {
                            HandLines.Add(new HandLine(Username, "PostedBB", BlindTotal, ""));
                            PostedBigBlind = true;
                        }
                    }
                    playerPutInThisStreet[Username] = playerPutInThisStreet[Username] + BlindTotal;
                    if (HD.IsTourney && BlindTotal < playerStackSizes[Username])
                        HD.BigBlindAmount = BlindTotal;
                    continue;
                }
                else if (Line.Contains(": wins "))
                {
                    
                    if (!AddedReturnedUncalled)
                    {
                        AddedReturnedUncalled = true;
                        HandLines.AddRange(ShowDown);
                    }
                    
                    // This layout does not tell returned bets apart, so every win line is a "Wins"
                    // with the rest of the line as amount.
                    string Username = Line.Substring(0, Line.LastIndexOf(": wins "));
                    decimal TheBet = Decimal.Parse(CommonFunctions.GetBetween(Line, ": wins ", "", true).Replace("$", ""));
                    HandLines.Add(new HandLine(Username, "Wins", TheBet, ""));
                    continue;
                }
                else if (Line.StartsWith("Dealt to "))
                {
                    string Username = CommonFunctions.GetBetween(Line, "Dealt to ", " [");
                    string HC = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "").Replace("10", "T");
                    string ThePlayerHoleCards = "";
                    if (HD.ThePokerGame == PokerGame.TexasHoldem)
                        ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString();
                    else ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString() + HC[4].ToString() + HC[5].ToString() + HC[6].ToString() + HC[7].ToString();
                    ShowDown.Add(new HandLine(Username, "Shows", 0, ThePlayerHoleCards));
                    continue;
                }
                else if (Line.Contains(": Shows"))
                {
                    string Username = Line.Substring(0, Line.IndexOf(": Shows "));
                    string ThePlayerHoleCards = "";
                    try
                    {
                        string HC = CommonFunctions.GetBetween(Line, "[", "]", true).Replace(" ", "").Replace("10", "T");
                        if (HC != "xx")
                        {
                            if (HD.ThePokerGame == PokerGame.TexasHoldem)
                                ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString();
                            else ThePlayerHoleCards = HC[0].ToString() + HC[1].ToString() + HC[2].ToString() + HC[3].ToString() + HC[4].ToString() + HC[5].ToString() + HC[6].ToString() + HC[7].ToString();
                        }
                    }
                    catch
                    {
                    }
                    ShowDown.Add(new HandLine(Username, "Shows", 0, ThePlayerHoleCards));
                    continue;
                }
                else if (Line == "*** HOLE CARDS ***")
                {
                    HandLines.Add(new HandLine("", "DealingDownCards", 0, ""));
                    continue;
                }
                else if (Line == "*** SUMMARY ***")
                {
                    continue;
                }
            }
            // Same blind fallback and result codes as the other text parser: null on success,
            // "Parsing Error" without a big blind or game number, and an empty string for fewer
            // than two seats.
            if (HD.SmallBlindAmount == 0)
                HD.SmallBlindAmount = HD.BigBlindAmount / 2;
            if (HD.BigBlindAmount == 0)
                HD.BigBlindAmount = HD.SmallBlindAmount * 2;


            if (HD.BigBlindAmount == 0 || HD.GameNumber == "")
                IsError = true;

            if (IsError)
                return ("Parsing Error");
            else if (AllTableSeats.Count < 2)
                return "";
            else
            {
                if (playerPutInThisStreet.Count <= 2)
                    HD.MaxTableSeats = 2;
                else if (playerPutInThisStreet.Count <= 6)
                    HD.MaxTableSeats = 6;
                else
                    HD.MaxTableSeats = 10;
                return null;
            }
        }

        /// <summary>
        /// Returns the leading non-digit characters of the last space-separated word, e.g.
        /// "£0.05/£0.10" gives "£". An empty input or a word that starts with a digit gives "".
        /// </summary>
        private static string GetCurrency(string GameTypeString)
        {
            string TheCurrency = "";
            string[] SplitTypeStringBits = GameTypeString.Split(' ');
            string SplitGameTypeBits = SplitTypeStringBits[SplitTypeStringBits.Length - 1];
            foreach (char c in SplitGameTypeBits)
            {
                if (char.IsDigit(c))
                    break;
                else
                    TheCurrency += c.ToString();
            }
            return TheCurrency;
        }

        /// <summary>
        /// Always "\n". Both text parsers turn "\r\n" into "\n" before splitting, so this matches
        /// either line ending.
        /// </summary>
        private static string GetLineBreak(string TheHand)
        {
            return "\n";
        }

        /// <summary>
        /// Expects an upper-case three-letter month abbreviation; the callers call ToUpper first.
        /// Anything else gives 0, which the DateTime constructor rejects with
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static int GetMonthInteger(string MonthName)
        {
            if (MonthName == "JAN")
                return 1;
            else if (MonthName == "FEB")
                return 2;
            else if (MonthName == "MAR")
                return 3;
            else if (MonthName == "APR")
                return 4;
            else if (MonthName == "MAY")
                return 5;
            else if (MonthName == "JUN")
                return 6;
            else if (MonthName == "JUL")
                return 7;
            else if (MonthName == "AUG")
                return 8;
            else if (MonthName == "SEP")
                return 9;
            else if (MonthName == "OCT")
                return 10;
            else if (MonthName == "NOV")
                return 11;
            else if (MonthName == "DEC")
                return 12;
            else
                return 0;
        }

        /// <summary>
        /// Sets every player's street total to 0. The keys are copied into a list first, so the
        /// dictionary is not changed while it is being enumerated.
        /// </summary>
        private static void ZeroOutPlayerPutIn(Dictionary<string, decimal> playerPutInThisStreet)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
            {
                keys.Add(kvp.Key);
            }
            for (int i = 0; i < keys.Count; i++)
                playerPutInThisStreet[keys[i]] = 0;
        }


        /// <summary>
        /// Reads the XML description tag's type and stakes attributes, in lower case. The type sets
        /// the tournament flag and game ("omaha h/l8" before plain "omaha"), and the stakes prefix
        /// sets limit, pot or no limit.
        /// </summary>
        private void ProccessFileHeader(System.Xml.XmlNode header)
        {
            string type = header.Attributes["type"].Value.ToLower();
            string stakes = header.Attributes["stakes"].Value.ToLower();
            if (type.Contains("tournament"))
                HD.IsTourney = true;
            else
                HD.IsTourney = false;

            if (type.Contains("holdem"))
                HD.ThePokerGame = PokerGame.TexasHoldem;
            else if (type.Contains("omaha h/l8"))
                HD.ThePokerGame = PokerGame.OmahaHiLo;
            else if (type.Contains("omaha"))
                HD.ThePokerGame = PokerGame.Omaha;

            if (stakes.StartsWith("limit"))
                HD.ThePokerGameType = PokerGameType.LIMHoldem;
            else if (stakes.StartsWith("pot"))
                HD.ThePokerGameType = PokerGameType.PLHoldem;
            else if (stakes.StartsWith("no"))
                HD.ThePokerGameType = PokerGameType.NLHoldem;

            // Blinds come from the last space-separated word of the stakes, with parentheses,
            // spaces and "$" stripped, e.g. "no limit ($0.05/$0.10)" gives 0.05 and 0.10. They are
            // stored only when both parse above zero.
            if (stakes.Contains(" ") && stakes.Contains("/"))
            {
                try
                {
                    string blinds = stakes.Substring(stakes.LastIndexOf(' '));
                    if (blinds.Contains("/"))
                    {
                        string[] BlindSplit = blinds.Trim('(', ')', ' ').Replace("$", "").Split('/');
                        decimal sB = 0;
                        decimal bB = 0;
                        // TryParse without a culture uses the current culture, so where the
                        // decimal separator is a comma these amounts may fail to parse and HD
                        // keeps its blinds.
                        decimal.TryParse(BlindSplit[0], out sB);
                        decimal.TryParse(BlindSplit[1], out bB);
                        if (sB > 0 && bB > 0)
                        {
                            HD.SmallBlindAmount = sB;
                            HD.BigBlindAmount = bB;
                            // For limit stakes the big blind is halved. The small blind follows a
                            // fixed table for three values and is otherwise halved, e.g. "limit
                            // $0.50/$1" gives SB 0.25 and BB 0.50, and a stakes value of 0.25 as
                            // small blind gives 0.10.
                            if (HD.ThePokerGameType == PokerGameType.LIMHoldem)
                            {
                                if (HD.SmallBlindAmount == 0.25M)
                                    HD.SmallBlindAmount = 0.10M;
                                else if (HD.SmallBlindAmount == 2.50M)
                                    HD.SmallBlindAmount = 1.00M;
                                else if (HD.SmallBlindAmount == 25)
                                    HD.SmallBlindAmount = 10;
                                else
                                    HD.SmallBlindAmount /= 2;
                                HD.BigBlindAmount /= 2;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private DateTime GetStartDateFromSerial(string dateString)
        {
            // Needs exactly 14 digits in yyyyMMddHHmmss order, e.g. "20110701223555" gives 1 July
            // 2011 22:35:55. Any other text throws FormatException out of ProcessXmlHand.
            return DateTime.ParseExact(dateString, "yyyyMMddHHmmss", new System.Globalization.DateTimeFormatInfo());
        }

        private static DateTime GetStartDateFromNewFormat(string DateString)
        {
            // Reads a Y/M/D date and H:M:S time from the first two space-separated words and
            // ignores anything after them. For example "2011/07/01 22:35:55 ET" gives 1 July 2011
            // 22:35:55, and fewer than two words throws.
            string[] TheDateBits = DateString.Split(new string[] { " " }, System.StringSplitOptions.None); // split up into individual sections ie. time, timezone
            string[] s1 = TheDateBits[0].Split('/');
            string[] s2 = TheDateBits[1].Split(':');
            return new DateTime(int.Parse(s1[0]), int.Parse(s1[1]), int.Parse(s1[2]), int.Parse(s2[0]), int.Parse(s2[1]), int.Parse(s2[2]));
        }

        /// <summary>
        /// Static, so shared by every importer in the process. The key is the tournament number and
        /// the value is the starting stack once one has been accepted, letting later hands of that
        /// tournament divide by a known stack.
        /// </summary>
        private static Dictionary<string, decimal> TourneyStartingStackSizes = new Dictionary<string, decimal>();
        /// <summary>
        /// Static per-tournament record of the hero's stack expected at the next hand and the time
        /// of the hand that set it. CheckRebuys compares the next hand's starting stack against it.
        /// </summary>
        private static Dictionary<string, KeyValuePair<decimal, DateTime>> ExpectedHeroStack = new Dictionary<string, KeyValuePair<decimal, DateTime>>();

        /// <summary>
        /// Called when the flop, turn or river round starts in the XML path. It zeroes every street
        /// total and also clears both bet trackers, so the first bet of the new street is measured
        /// from zero.
        /// </summary>
        private void ZeroOutPlayerPutIn()
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, decimal> kvp in playerPutInThisStreet)
            {
                keys.Add(kvp.Key);
            }
            for (int i = 0; i < keys.Count; i++)
                playerPutInThisStreet[keys[i]] = 0;
            LastBetValue = 0;
            LastCalledBet = 0;
        }

        /// <summary>
        /// CallBet runs first so the called level is updated against the old bet. The value is then
        /// capped at what the player can still reach, and LastBetValue only rises. E.g. stack 100
        /// with 30 in the hand, 10 of it this street: a bet to 90 is capped at 100 - 30 + 10 = 80.
        /// </summary>
        private void IncreaseBet(decimal betValue, string playerName)
        {
            CallBet(betValue, playerName);
            if (betValue + playerPutInThisHand[playerName] > playerStackSizes[playerName])
                betValue = playerStackSizes[playerName] - playerPutInThisHand[playerName] + playerPutInThisStreet[playerName];
            if (betValue > LastBetValue) // this is a raise
                LastBetValue = betValue;
        }

        /// <summary>
        /// Applies the same stack cap, then raises LastCalledBet to the called value but never past
        /// LastBetValue. With LastBetValue 6, a short call to 4 sets it to 4 and a full call to 6
        /// sets it to 6.
        /// </summary>
        private void CallBet(decimal calledValue, string playerName)
        {
            if (calledValue + playerPutInThisHand[playerName] > playerStackSizes[playerName])
                calledValue = playerStackSizes[playerName] - playerPutInThisHand[playerName] + playerPutInThisStreet[playerName];
            if (calledValue > LastCalledBet)
                if (calledValue < LastBetValue)
                    LastCalledBet = calledValue;
                else
                    LastCalledBet = LastBetValue;
        }

        private void CheckTourneyFinishes()
        {
            // When this tournament's starting stack is already known, the field size is the chip
            // total divided by it and rounded, e.g. 13500 / 1500 gives 9.
            if (TourneyStartingStackSizes.ContainsKey(HD.TourneyNumber))
            {
                HD.TourneySize = System.Convert.ToInt32(TotalStackSize / TourneyStartingStackSizes[HD.TourneyNumber]);
            }
            else
            {
                bool isGuess = false;
                if (!string.IsNullOrEmpty(HeroName))
                {
                    if (playerStackSizes.ContainsKey(HeroName) && playerStackSizes[HeroName] > 0)
                    {
                        // The hero's balance at hand start is accepted as the starting stack if it
                        // is a whole multiple of 500 or exactly 300 (0.6 × 500). E.g. 1500 / 500 =
                        // 3 is accepted and stored for later hands, while 1480 is not.
                        decimal remainder = playerStackSizes[HeroName] / 500M;
                        if ((decimal)(int)remainder == remainder || remainder == 0.6M)
                        {
                            TourneyStartingStackSizes[HD.TourneyNumber] = playerStackSizes[HeroName];
                            HD.TourneySize = System.Convert.ToInt32(TotalStackSize / playerStackSizes[HeroName]);
                            isGuess = true;
                        }
                    }
                }

                // Without an accepted stack, the size is estimated from 1500 chips per player, or
                // from 1000 when the speed is 3. It only applies if that estimate exceeds the
                // current size, and sizes above 20 or 10 set three or two tables.
                if (!isGuess && System.Convert.ToInt32(TotalStackSize / 1500) > HD.TourneySize)
                {
                    if (HD.TourneySpeed == 3) // it can't be a turbo then
                    {
                        if (HD.MaxTableSeats == 6 && HD.TourneyTables == 1 && is3minuteLevels)
                            HD.TourneySize = 6;
                        else
                            HD.TourneySize = System.Convert.ToInt32(TotalStackSize / 1000);
                    }
                    else
                        HD.TourneySize = System.Convert.ToInt32(TotalStackSize / 1500);
                    if (HD.TourneySize > 20)
                        HD.TourneyTables = 3;
                    else if (HD.TourneySize > 10)
                        HD.TourneyTables = 2;
                }
            }
            // A chip total of exactly 300 per estimated player marks the game as 3-minute levels,
            // speed 3 and "Hyper Turbo", which changes the six-player payouts below.
            if (!is3minuteLevels && HD.TourneySize * 300 == TotalStackSize)
            {
                is3minuteLevels = true;
                HD.TourneySpeed = 3;
                HD.TourneyType = "Hyper Turbo";
            }
            // The seat count chosen from the chip total below only sticks when HD had no seat
            // count yet. Otherwise the saved value is restored, e.g. 13500 chips gives 9 seats
            // only if MaxTableSeats was 0.
            int savedMaxTableSeats = HD.MaxTableSeats;
            if (TotalStackSize == 13500)
                HD.MaxTableSeats = 9;
            else if (TotalStackSize > 9000)
                HD.MaxTableSeats = 10;
            else if (TotalStackSize == 3000)
            {
                HD.MaxTableSeats = 2;
                HD.TourneySize = 2;
                HD.TourneyTables = 1;
            }
            else if (TotalStackSize == 9000 && MaxSeatNumber < 6)
            {
                HD.MaxTableSeats = 6;
                HD.TourneySize = 6;
                HD.TourneyTables = 1;
            }
            else
            {
                if (MaxSeatNumber < 2)
                    HD.MaxTableSeats = 2;
                else if (MaxSeatNumber < 6)
                    HD.MaxTableSeats = 6;
                else
                    HD.MaxTableSeats = 10;
            }

            if (savedMaxTableSeats > 0)
                HD.MaxTableSeats = savedMaxTableSeats;
            // Integer division of players by seats gives the table count when it exceeds the
            // current one, e.g. 20 players at 9 seats: 20 / 9 = 2, so three tables.
            if (HD.TourneySize / HD.MaxTableSeats > HD.TourneyTables)
                HD.TourneyTables = System.Convert.ToInt32(HD.TourneySize / HD.MaxTableSeats) + 1;

            // The helper gets each player's starting stack, chips put in and pot winnings for this
            // hand. The returned name-to-number pairs are written as TourneyFinished places with
            // payouts.
            Dictionary<string, int> newTourneyFinishes = CommonFunctions.GetCalculatedFinishes(playerStackSizes, playerPutInThisHand, playerWinnings);
            if (newTourneyFinishes.Count > 0)
            {
                // When someone finishes in the place just below half the field, e.g. 6th of 10,
                // everyone not in the finish list is recorded as first with twice the buy-in.
                if (DoubleOrNothing && newTourneyFinishes.ContainsValue(HD.TourneySize / 2 + 1))
                {
                    // Add other players losses for x2 or nothing on first double up
                    foreach (KeyValuePair<string, decimal> kvp in playerStackSizes)
                    {
                        if (!newTourneyFinishes.ContainsKey(kvp.Key))
                        {
                            HandLines.Add(new HandLine(kvp.Key, "TourneyFinished", 1, string.Empty));
                            HandLines.Add(new HandLine(kvp.Key, "TourneyWinnings", HD.TourneyBuyin * 2, string.Empty));
                        }
                    }
                }
                foreach (KeyValuePair<string, int> kvp in newTourneyFinishes)
                {
                    HandLine hl = new HandLine();
                    HandLine hlWon = new HandLine();
                    hl.PlayerName = kvp.Key;
                    hl.Action = "TourneyFinished";
                    hl.Amount = kvp.Value;
                    HandLines.Add(hl);
                    // Payouts are multiples of the buy-in by field size. Ten players pay 5, 3 and
                    // 2, nine pay 4.5, 2.7 and 1.8, six pay the top two, and heads-up pays the
                    // winner 2. Places outside these rules get no line, since zero amounts are
                    // skipped.
                    if (HD.TourneyType == "$11 Coupon")
                    {
                        if (kvp.Value == 1)
                            hlWon.Amount = 11m;
                        else if (kvp.Value == 2)
                            hlWon.Amount = 1m;
                        else
                            hlWon.Amount = 0m;
                    }
                    else if (HD.TourneyTables == 1 && kvp.Value < 4 && HD.TourneySize == 10)
                    {
                        if (kvp.Value == 1) hlWon.Amount = HD.TourneyBuyin * 5M;
                        else if (kvp.Value == 2) hlWon.Amount = HD.TourneyBuyin * 3M;
                        else if (kvp.Value == 3) hlWon.Amount = HD.TourneyBuyin * 2M;
                        else
                            hlWon.Amount = 0;
                    }
                    else if (HD.TourneyTables == 1 && kvp.Value < 4 && HD.TourneySize == 9)
                    {
                        if (kvp.Value == 1) hlWon.Amount = HD.TourneyBuyin * 4.5M;
                        else if (kvp.Value == 2) hlWon.Amount = HD.TourneyBuyin * 2.7M;
                        else if (kvp.Value == 3) hlWon.Amount = HD.TourneyBuyin * 1.8M;
                        else
                            hlWon.Amount = 0;
                    }
                    else if (HD.TourneyTables == 1 && kvp.Value < 3 && HD.TourneySize == 6)
                    {
                        if (kvp.Value == 1)
                        {
                            if (HD.TourneyType == "Hyper Turbo")
                                hlWon.Amount = HD.TourneyBuyin * 3.9M;
                            else
                                hlWon.Amount = HD.TourneyBuyin * 4.2M;
                        }
                        else if (kvp.Value == 2)
                        {
                            if (HD.TourneyType == "Hyper Turbo")
                                hlWon.Amount = HD.TourneyBuyin * 2.1M;
                            else hlWon.Amount = HD.TourneyBuyin * 1.8M;
                        }
                        else
                            hlWon.Amount = 0;
                    }
                    else if (HD.TourneySize == 2)
                    {
                        if (kvp.Value == 1)
                            hlWon.Amount = HD.TourneyBuyin * 2M;
                    }
                    if (hlWon.Amount != 0)
                    {
                        hlWon.PlayerName = kvp.Key;
                        hlWon.Action = "TourneyWinnings";
                        HandLines.Add(hlWon);
                    }
                }
                if (HD.TourneyBounty > 0)
                {
                    // Each finish adds one bounty, and the total is split evenly among this hand's
                    // pot winners in whole cents. E.g. one bounty of 1.00 among three winners
                    // gives 0.33 each, with 1 cent left over.
                    decimal TotalBounty = HD.TourneyBounty * newTourneyFinishes.Count;
                    decimal RoundedBounty = decimal.Floor(TotalBounty * 100M / playerWinnings.Count) / 100;
                    Dictionary<string, decimal> bountyWinnings = new Dictionary<string, decimal>();
                    foreach (string s in playerWinnings.Keys)
                    {
                        string playerName = s;
                        bountyWinnings.Add(playerName, RoundedBounty);
                    }

                    // Leftover cents are handed out one at a time, walking seats from the one
                    // after the button and wrapping after seat 10. Only seats held by pot winners
                    // take a cent, so in the example the first winner after the button gets 0.34.
                    int remainder = decimal.ToInt32(TotalBounty * 100M - RoundedBounty * 100M * playerWinnings.Count);
                    if (remainder > 0)
                    {
                        int SeatNumber = HD.ButtonSeat;
                        while (remainder > 0)
                        {
                            SeatNumber++;
                            if (SeatNumber > 10)
                                SeatNumber = 1;
                            if (playersAtSeats.ContainsKey(SeatNumber))
                                foreach (string s in playerWinnings.Keys)
                                {
                                    string playerName = s;
                                    if (playerName == playersAtSeats[SeatNumber].PlayerName)
                                    {
                                        remainder--;
                                        bountyWinnings[playerName] = bountyWinnings[playerName] + .01M;
                                        break;
                                    }
                                }
                        }
                    }
                    foreach (KeyValuePair<string, decimal> kvp in bountyWinnings)
                    {
                        HandLine hlWon = new HandLine();
                        hlWon.PlayerName = kvp.Key;
                        hlWon.Action = "TourneyWinnings";
                        hlWon.Amount = kvp.Value;
                        HandLines.Add(hlWon);
                    }
                }
            }
        }

        private void CheckRebuys()
        {
            // Works only from the hero's starting stack. The expected stack for the next hand is
            // this stack minus what the hero put in plus pot winnings, e.g. 1500 - 400 + 0 gives
            // 1100.
            if (playerStackSizes.ContainsKey(HeroName))
            {
                decimal startStack = playerStackSizes[HeroName];

                if (startStack > 0)
                {
                    decimal newExpectedStack = startStack;
                    if (playerPutInThisHand.ContainsKey(HeroName))
                        newExpectedStack -= playerPutInThisHand[HeroName];
                    if (playerWinnings.ContainsKey(HeroName))
                        newExpectedStack += playerWinnings[HeroName];

                    // Stack sizes can only go down, and record addon time in HD
                    if (ExpectedHeroStack.ContainsKey(HD.TourneyNumber))
                    {
                        KeyValuePair<decimal, DateTime> expectedStackInfo = ExpectedHeroStack[HD.TourneyNumber];
                        // A rebuy is recorded when the hero starts with more than one big blind
                        // above the expected stack. The hand must also be less than 30 minutes
                        // after the hand that set that expectation, e.g. expected 0, BB 20, new
                        // stack 1500 five minutes later.
                        if (expectedStackInfo.Key + HD.BigBlindAmount < startStack)
                        {
                            // Rebuys are only possible within a limited time, so add a rebuy only then
                            if (HD.HandDate > expectedStackInfo.Value && HD.HandDate < expectedStackInfo.Value.AddMinutes(30.0))
                            {
                                HandLine rebuy = new HandLine();
                                rebuy.PlayerName = HeroName;
                                rebuy.Action = "TourneyRebuys";
                                rebuy.Amount = HD.TourneyBuyin;
                                HandLines.Add(rebuy);
                            }
                        }
                        // The expectation is replaced after every hand of the tournament, so each
                        // hand is only compared with the one imported just before it.
                        ExpectedHeroStack[HD.TourneyNumber] = new KeyValuePair<decimal, DateTime>(newExpectedStack, HD.HandDate);
                    }
                    else
                    {
                        ExpectedHeroStack.Add(HD.TourneyNumber, new KeyValuePair<decimal, DateTime>(newExpectedStack, HD.HandDate));
                    }
                }
            }
        }

        private decimal[] GetBuyInInfo(string TableName)
        {
            decimal buyin = 0;
            decimal bounty = 0;
            decimal fee = 0;
            try
            {
                // The buy-in is the amount after the first "$" up to a space. If that gives 0, a
                // space is appended and it is read again so a name ending in the amount still
                // parses. A name with no amount returns three zeros.
                decimal.TryParse(CommonFunctions.GetBetween(TableName, "$", " "), out buyin);
                
                if (buyin == 0)
                {
                    string test = TableName + " ";
                    decimal.TryParse(CommonFunctions.GetBetween(test, "$", " "), out buyin);
                }
            }
            catch
            { }
            if (buyin == 0)
                return new decimal[] { buyin, bounty, fee };

            // Bounty games charge 10% fee and split off a bounty, usually half the buy-in, with
            // fixed values for 30, 75 and 100. E.g. "$20 Bounty" gives buy-in 10, bounty 10, fee
            // 2.
            if (TableName.Contains("Bounty"))
            {
                fee = buyin / 10;
                if (buyin == 30)
                    bounty = 10;
                else if (buyin == 75)
                    bounty = 25;
                else if (buyin == 100)
                {
                    bounty = 25;
                    fee = 9;
                }
                else 
                    bounty = buyin / 2;
                buyin -= bounty;
            }
            else if (TableName.Contains("Turbo - "))
            {
                if (buyin == 82)
                    fee = 7;
                else fee = buyin / 11;
                buyin -= fee;
            }
            else if (TableName.Contains("Heads Up"))
            {
                // Heads-up fees are 5% (9 for 200) and are not subtracted from the buy-in.
                if (buyin == 200)
                    fee = 9;
                else fee = buyin * 5 / 100;
            }
            else if (TableName.Contains("Coupon"))
            {
                // An 11 coupon game becomes buy-in 2, fee 0.2 and sets TourneyType to "$11
                // Coupon", which selects the coupon payouts in CheckTourneyFinishes.
                if (buyin == 11)
                {
                    buyin = 2;
                    fee = 0.2M;
                    HD.TourneyType = "$11 Coupon";
                }
            }
            else if (buyin == 60)
            {
                fee = 5;
                buyin -= fee;
            }
            else if (buyin == 82) // Sat N 15
            {
                fee = 7;
                buyin -= fee;
            }
            else if (buyin == 118.8M)// Sat H 15
            {
                fee = 8.8M;
                buyin -= fee;
            }
            else
                fee = buyin * 8 / 100;
            return new decimal[] { buyin, bounty, fee };
        }

        private static string ExtractTourneyNumber(string tablename)
        {
            int flag = 0;
            StringBuilder sb = new StringBuilder(50);

            // Returns the first run of digits that follows a space. 48 to 57 are the character
            // codes of '0' to '9'. E.g. "Turbo 12345 - 2" gives "12345", and text with no space
            // before a digit gives "".
            for (int i = 0; i < tablename.Length; i++)
            {
                if (flag == 1)
                {
                    if ((tablename[i] >= 48) && (tablename[i] <= 57))
                    {
                        sb.Append(tablename.Substring(i, 1));
                    }
                    else
                    {
                        break;
                    }
                }
                if (tablename[i] == ' ')
                    if ((tablename[i + 1] >= 48) && (tablename[i + 1] <= 57))
                        flag = 1;
            }
            return sb.ToString();
        }      
    }
}

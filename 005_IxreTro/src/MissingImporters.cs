using System.Collections.Generic;
using System.Linq;

namespace IxreTro
{
    // Importers the dispatch in SiteParsers calls; written from their callers.
    /// <summary>
    /// Collects one hand's details and lines for the importers below: amounts are what each
    /// action adds, and a bet nobody called is handed back as a Returned line.
    /// </summary>
    internal class HandBuilder
    {
        public HandDetails HD;
        public List<HandLine> Lines = new List<HandLine>();
        private Dictionary<string, decimal> street = new Dictionary<string, decimal>();
        private static readonly System.Globalization.CultureInfo us = System.Globalization.CultureInfo.InvariantCulture;

        public HandBuilder(string site)
        {
            HD.SiteName = site;
            HD.IsRealMoney = true;
            HD.Currency = CurrencyType.Currency_USD;
        }

        public static decimal Money(string text)
        {
            return decimal.Parse(text.Replace("$", "").Replace("€", "").Replace("£", "").Replace(",", "").Replace("[", "").Replace("]", "").Trim(), us);
        }

        private decimal In(string name)
        {
            return street.ContainsKey(name) ? street[name] : 0;
        }

        public void Seat(string name, int seat, decimal stack)
        {
            Lines.Add(new HandLine(name, "Seat", seat, stack.ToString(us)));
        }

        public void Line(string name, string action, decimal amount, string cards)
        {
            if (action == "Calls" || action == "Bets" || action == "Raises" || action == "PostedSB" || action == "PostedBB" || action == "PostedBlind")
                street[name] = In(name) + amount;
            Lines.Add(new HandLine(name, action, amount, cards));
        }

        /// <summary>A raise given as the player's new total on the street.</summary>
        public void RaiseTo(string name, decimal total)
        {
            Line(name, "Raises", total - In(name), "");
        }

        /// <summary>An all-in or other amount that is a call, bet or raise by what it adds.</summary>
        public void Wager(string name, decimal amount)
        {
            decimal top = street.Count == 0 ? 0 : street.Values.Max();
            Line(name, In(name) + amount <= top ? "Calls" : top == 0 ? "Bets" : "Raises", amount, "");
        }

        public void Board(string action, string cards)
        {
            ReturnUncalled();
            street.Clear();
            Lines.Add(new HandLine("", action, 0, cards));
        }

        /// <summary>False where the site's win amounts already hold the uncalled part.</summary>
        public bool ReturnsUncalled = true;

        private void ReturnUncalled()
        {
            if (street.Count == 0 || !ReturnsUncalled) return;
            decimal top = street.Values.Max();
            decimal second = street.Values.OrderByDescending(v => v).Skip(1).DefaultIfEmpty(0).First();
            if (top > second)
            {
                string bettor = street.First(kv => kv.Value == top).Key;
                Lines.Add(new HandLine(bettor, "Returned", top - second, ""));
                street[bettor] = second;
            }
        }

        public string Xml()
        {
            ReturnUncalled();
            HandDetailSection section = new HandDetailSection();
            IxreTro.Hand.ToHandDetailsSection(HD, ref section, 0);
            return IxreTro.Hand.ToXml(section, Lines);
        }
    }

    public static class PacificImporter
    {
        public static string SiteName { get { return "Pacific"; } }
        public static int SiteID { get { return 12; } }
        public static string SiteShortName { get { return "PAC"; } }
        public static string HandSplitText { get { return "***** Pacific Hand History for Game||***** Cassava Hand History ||Snap Poker Hand History ||***** 888poker Hand History ||***** LuckyAcePoker.com Hand History ||***** LotosPoker Hand History ||***** 888Poker NJ Hand History for Game||***** WSOP.com Hand History for Game"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, " for Game ", " "); }

        /// <summary>
        /// The 888 text form: "$0.05/$0.10 Blinds No Limit Holdem - *** 05 03 2010 21:07:33",
        /// "Table Name 6 Max (Real Money)", "Seat 1: Name ( $10 )", "Name posts small blind [$0.05]",
        /// "** Dealing flop ** [ 2c, 7d, 9h ]", actions with the added amount in brackets,
        /// "Name collected [ $0.65 ]".
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            HandBuilder b = new HandBuilder(SiteName);
            if (Hand.Contains("€")) b.HD.Currency = CurrencyType.Currency_Euro;
            foreach (string raw in Hand.Replace("\r", "").Split('\n'))
            {
                string line = raw.Trim();
                string amount = CommonFunctions.GetBetween(line, "[", "]");
                if (line.Contains(" Hand History for Game ")) b.HD.GameNumber = GetGameNumber(line, Filename);
                else if (line.Contains(" Blinds ") && line.Contains(" - *** "))
                {
                    string[] blinds = line.Substring(0, line.IndexOf(" Blinds ")).Split('/');
                    b.HD.SmallBlindAmount = HandBuilder.Money(blinds[0]);
                    b.HD.BigBlindAmount = HandBuilder.Money(blinds[1]);
                    b.HD.ThePokerGameType = line.Contains("No Limit") ? PokerGameType.NLHoldem : line.Contains("Pot Limit") ? PokerGameType.PLHoldem : PokerGameType.LIMHoldem;
                    b.HD.ThePokerGame = line.Contains("Omaha Hi/Lo") ? PokerGame.OmahaHiLo : line.Contains("Omaha") ? PokerGame.Omaha : PokerGame.TexasHoldem;
                    b.HD.HandDate = System.DateTime.ParseExact(CommonFunctions.GetBetween(line, " - *** ", "", true), "dd MM yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                }
                else if (line.StartsWith("Tournament #")) { b.HD.IsTourney = true; b.HD.TourneyNumber = CommonFunctions.GetBetween(line + " ", "Tournament #", " "); }
                else if (line.StartsWith("Table "))
                {
                    if (line.Contains("(Play Money)")) return "INVALID_GAME";
                    string table = CommonFunctions.GetBetween(line, "Table ", " (");
                    foreach (int seats in new[] { 10, 9, 6, 2 })
                        if (table.EndsWith(" " + seats + " Max")) { b.HD.MaxTableSeats = seats; table = table.Substring(0, table.Length - (" " + seats + " Max").Length); }
                    b.HD.TableName = table;
                }
                else if (line.StartsWith("Seat ") && line.EndsWith(" is the button")) b.HD.ButtonSeat = int.Parse(CommonFunctions.GetBetween(line, "Seat ", " is"));
                else if (line.StartsWith("Seat ") && line.Contains(": "))
                    b.Seat(CommonFunctions.GetBetween(line, ": ", " ( "), int.Parse(CommonFunctions.GetBetween(line, "Seat ", ":")), HandBuilder.Money(CommonFunctions.GetBetween(line, "( ", " )", true)));
                else if (line == "** Dealing down cards **") b.Lines.Add(new HandLine("", "DealingDownCards", 0, ""));
                else if (line.StartsWith("** Dealing "))
                    b.Board(line.StartsWith("** Dealing flop") ? "DealingFlop" : line.StartsWith("** Dealing turn") ? "DealingTurn" : "DealingRiver", amount.Replace(",", "").Replace(" ", ""));
                else if (line.StartsWith("Dealt to ")) b.Line(CommonFunctions.GetBetween(line, "Dealt to ", " ["), "HeroCards", 0, amount.Replace(",", "").Replace(" ", ""));
                else
                {
                    string[][] verbs = { new[] { " posts small blind", "PostedSB" }, new[] { " posts big blind", "PostedBB" }, new[] { " posts dead blind", "PostedDead" },
                        new[] { " posts ante", "PostedAnte" }, new[] { " folds", "Folds" }, new[] { " checks", "Checks" }, new[] { " calls ", "Calls" },
                        new[] { " bets ", "Bets" }, new[] { " raises ", "Raises" }, new[] { " is all-In", "" }, new[] { " shows ", "Shows" },
                        new[] { " mucks ", "Mucks" }, new[] { " collected ", "Wins" } };
                    foreach (string[] verb in verbs)
                    {
                        int at = line.IndexOf(verb[0]);
                        if (at <= 0) continue;
                        string name = line.Substring(0, at);
                        if (verb[1] == "") b.Wager(name, HandBuilder.Money(amount));
                        else if (verb[1] == "Shows" || verb[1] == "Mucks") b.Line(name, verb[1], 0, amount.Replace(",", "").Replace(" ", ""));
                        else b.Line(name, verb[1], amount == "" ? 0 : HandBuilder.Money(amount), "");
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(b.HD.GameNumber)) return "SKIP_HAND";
            return b.Xml();
        }

        /// <summary>
        /// The tournament summary: "***** Cassava Tournament Summary *****", "Tournament ID: n",
        /// "Buy-In: $5 + $0.50", the game ("No Limit Holdem"), "Players: n", "Tournament started:"
        /// and "Tournament ended:" dates ("2010/03/05 21:00:00" or "05 03 2010 21:00:00") and one
        /// line a place, best first: "1: Name, $10.50" (or "1st: Name"), the prize left out where
        /// there is none. Gives a summary HandDetails with TourneyFinished and TourneyWinnings lines.
        /// </summary>
        public static string ProcessCassavaSummary(string Hand, string Filename)
        {
            System.Globalization.CultureInfo us = System.Globalization.CultureInfo.InvariantCulture;
            string[] formats = { "yyyy/MM/dd HH:mm:ss", "dd MM yyyy HH:mm:ss" };
            System.Text.RegularExpressions.Regex place = new System.Text.RegularExpressions.Regex(@"^(\d+)(?:st|nd|rd|th)?:\s*(.+?)(?:,\s*([$€£][\d,.]+))?$");
            HandDetailSection hd = new HandDetailSection();
            List<HandLine> lines = new List<HandLine>();
            hd.SiteName = SiteName;
            hd.IsSummary = hd.IsTourney = hd.RealMoney = true;
            hd.Currency = hd.TourneyCurrency = Hand.Contains("€") ? CurrencyType.Currency_Euro : CurrencyType.Currency_USD;
            try
            {
                foreach (string raw in Hand.Replace("\r", "").Split('\n'))
                {
                    string line = raw.Trim();
                    System.Text.RegularExpressions.Match m = place.Match(line);
                    if (line.StartsWith("Tournament ID: ")) hd.TourneyNumber = line.Substring(15).Trim();
                    else if (line.StartsWith("Buy-In: "))
                    {
                        string[] parts = line.Substring(8).Split('+');
                        hd.TourneyBuyin = HandBuilder.Money(parts[0]);
                        if (parts.Length > 1) hd.TourneyEntryFee = HandBuilder.Money(parts[1]);
                    }
                    else if (line.StartsWith("Players: ")) hd.TourneySize = int.Parse(line.Substring(9));
                    else if (line.StartsWith("Tournament started: ")) hd.HandDate = System.DateTime.ParseExact(line.Substring(20), formats, us, System.Globalization.DateTimeStyles.None);
                    else if (line.StartsWith("Tournament ended: ")) hd.LastTourneyHandDate = System.DateTime.ParseExact(line.Substring(18), formats, us, System.Globalization.DateTimeStyles.None);
                    else if (line.Contains("Holdem") || line.Contains("Omaha"))
                    {
                        hd.ThePokerGameType = line.Contains("No Limit") ? PokerGameType.NLHoldem : line.Contains("Pot Limit") ? PokerGameType.PLHoldem : PokerGameType.LIMHoldem;
                        hd.ThePokerGame = line.Contains("Omaha Hi/Lo") ? PokerGame.OmahaHiLo : line.Contains("Omaha") ? PokerGame.Omaha : PokerGame.TexasHoldem;
                    }
                    else if (m.Success)
                    {
                        lines.Add(new HandLine(m.Groups[2].Value, "TourneyFinished", int.Parse(m.Groups[1].Value), ""));
                        lines.Add(new HandLine(m.Groups[2].Value, "TourneyWinnings", m.Groups[3].Success ? HandBuilder.Money(m.Groups[3].Value) : 0, ""));
                    }
                }
            }
            catch (System.Exception)
            {
                return "Parsing Error";
            }
            if (string.IsNullOrEmpty(hd.TourneyNumber) || lines.Count == 0) return "SKIP_HAND";
            return IxreTro.Hand.ToXml(hd, lines);
        }
    }

    public static class IPokerImporter
    {
        public static string SiteName { get { return "IPoker"; } }
        public static int SiteID { get { return 4; } }
        public static string SiteShortName { get { return "IPN"; } }
        public static string HandSplitText { get { return "<game gamecode||GAME #"; } }
        public static string GetGameNumber(string Hand, string Filename) { return Hand.Contains("gamecode=\"") ? CommonFunctions.GetBetween(Hand, "gamecode=\"", "\"") : CommonFunctions.GetBetween(Hand, "GAME #", ":"); }

        /// <summary>
        /// The XML form: the session's general part (gametype "Holdem NL $0.05/$0.10", tablename,
        /// currency) and one game element with its players and rounds; action types 0 fold,
        /// 1 small blind, 2 big blind, 3 call, 4 check, 5 bet, 7 all-in, 15 ante, 23 raise, each
        /// sum the amount added; cards as suit and rank ("HA D10"); a player's win holds all he
        /// took back, an uncalled bet included.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            int start = Hand.IndexOf("<game gamecode"), end = Hand.IndexOf("</game>");
            if (start < 0 && Hand.Contains("GAME #")) return ProcessTextHand(Hand, Filename);
            if (start < 0 || end < start) return "SKIP_HAND";
            HandBuilder b = new HandBuilder(SiteName);
            b.ReturnsUncalled = false;
            System.Xml.XmlDocument game = new System.Xml.XmlDocument();
            try
            {
                game.LoadXml(Hand.Substring(start, end + 7 - start));
                string head = Hand.Substring(0, start);
                string gametype = CommonFunctions.GetBetween(head, "<gametype>", "</gametype>");
                if (head.Contains("<mode>play</mode>") || head.Contains("<mode>fun</mode>")) return "INVALID_GAME";
                b.HD.TableName = CommonFunctions.GetBetween(head, "<tablename>", "</tablename>");
                if (CommonFunctions.GetBetween(head, "<currency>", "</currency>") == "EUR") b.HD.Currency = CurrencyType.Currency_Euro;
                GameType(b, gametype);
                System.Xml.XmlElement g = game.DocumentElement;
                b.HD.GameNumber = g.GetAttribute("gamecode");
                b.HD.HandDate = System.DateTime.ParseExact(g.SelectSingleNode("general/startdate").InnerText, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                b.HD.MaxTableSeats = g.SelectNodes("general/players/player").Count;
                List<KeyValuePair<string, decimal>> wins = new List<KeyValuePair<string, decimal>>();
                foreach (System.Xml.XmlElement p in g.SelectNodes("general/players/player"))
                {
                    int seat = int.Parse(p.GetAttribute("seat"));
                    b.Seat(p.GetAttribute("name"), seat, HandBuilder.Money(p.GetAttribute("chips")));
                    if (p.GetAttribute("dealer") == "1") b.HD.ButtonSeat = seat;
                    decimal win = p.GetAttribute("win") == "" ? 0 : HandBuilder.Money(p.GetAttribute("win"));
                    if (win > 0) wins.Add(new KeyValuePair<string, decimal>(p.GetAttribute("name"), win));
                }
                string[] boards = { "", "DealingDownCards", "DealingFlop", "DealingTurn", "DealingRiver" };
                foreach (System.Xml.XmlElement round in g.SelectNodes("round"))
                {
                    int no = int.Parse(round.GetAttribute("no"));
                    if (no == 1) b.Lines.Add(new HandLine("", boards[1], 0, ""));
                    foreach (System.Xml.XmlElement e in round.ChildNodes.OfType<System.Xml.XmlElement>())
                    {
                        if (e.Name == "cards")
                        {
                            string cards = string.Join("", e.InnerText.Split(' ').Where(c => c.Length > 1).Select(c => c.Substring(1).Replace("10", "T") + c.Substring(0, 1).ToLower()).ToArray());
                            if (e.GetAttribute("type") == "Pocket") { if (cards != "") b.Line(e.GetAttribute("player"), "HeroCards", 0, cards); }
                            else if (no >= 2) b.Board(boards[no], cards);
                            continue;
                        }
                        string name = e.GetAttribute("player");
                        decimal sum = e.GetAttribute("sum") == "" ? 0 : HandBuilder.Money(e.GetAttribute("sum"));
                        switch (e.GetAttribute("type"))
                        {
                            case "0": b.Line(name, "Folds", 0, ""); break;
                            case "1": b.Line(name, "PostedSB", sum, ""); break;
                            case "2": b.Line(name, "PostedBB", sum, ""); break;
                            case "3": b.Line(name, "Calls", sum, ""); break;
                            case "4": b.Line(name, "Checks", 0, ""); break;
                            case "5": b.Line(name, "Bets", sum, ""); break;
                            case "23": b.Line(name, "Raises", sum, ""); break;
                            case "7": b.Wager(name, sum); break;
                            case "15": b.Line(name, "PostedAnte", sum, ""); break;
                        }
                    }
                }
                foreach (KeyValuePair<string, decimal> win in wins) b.Lines.Add(new HandLine(win.Key, "Wins", win.Value, ""));
            }
            catch (System.Exception)
            {
                return "Parsing Error";
            }
            return b.Xml();
        }

        /// <summary>The game, limit and blinds from a game type such as "Holdem NL $0.05/$0.10".</summary>
        private static void GameType(HandBuilder b, string gametype)
        {
            b.HD.ThePokerGame = gametype.Contains("Omaha Hi-Lo") ? PokerGame.OmahaHiLo : gametype.Contains("Omaha") ? PokerGame.Omaha : PokerGame.TexasHoldem;
            b.HD.ThePokerGameType = gametype.Contains(" NL") ? PokerGameType.NLHoldem : gametype.Contains(" PL") ? PokerGameType.PLHoldem : PokerGameType.LIMHoldem;
            string[] blinds = gametype.Substring(gametype.LastIndexOf(' ') + 1).Split('/');
            b.HD.SmallBlindAmount = HandBuilder.Money(blinds[0]);
            b.HD.BigBlindAmount = HandBuilder.Money(blinds[1]);
        }

        /// <summary>
        /// The text form, one hand from each "GAME #": "GAME #2700000001: Holdem NL $0.05/$0.10
        /// 2010-03-05 21:07:33" (the XML form's game type, then the start), "Table Aqua", "Seat 1:
        /// Name ($10) DEALER", "*** HOLE CARDS ***", "Dealt to Name [Ah Kd]", "Name: Post SB $0.05"
        /// (Post BB, Post DB, Post Ante), "Name: Fold", "Check", "Call $x", "Bet $x", "Raise $x",
        /// "Allin $x", each amount what the action adds, "*** FLOP *** [2c 7d 9h]", "*** TURN ***
        /// [8d]", "*** RIVER *** [4s]", "Name: Shows [Qd Tc]" and "Name: wins $x", which, as in the
        /// XML form, holds all he took back.
        /// </summary>
        private static string ProcessTextHand(string Hand, string Filename)
        {
            HandBuilder b = new HandBuilder(SiteName);
            b.ReturnsUncalled = false;
            if (Hand.Contains("€")) b.HD.Currency = CurrencyType.Currency_Euro;
            else if (Hand.Contains("£")) b.HD.Currency = CurrencyType.Currency_GBP;
            string[][] verbs = { new[] { ": Post SB ", "PostedSB" }, new[] { ": Post BB ", "PostedBB" }, new[] { ": Post DB ", "PostedDead" },
                new[] { ": Post Ante ", "PostedAnte" }, new[] { ": Fold", "Folds" }, new[] { ": Check", "Checks" }, new[] { ": Call ", "Calls" },
                new[] { ": Bet ", "Bets" }, new[] { ": Raise ", "Raises" }, new[] { ": Allin ", "" }, new[] { ": Shows ", "Shows" }, new[] { ": wins ", "Wins" } };
            try
            {
                foreach (string raw in Hand.Replace("\r", "").Split('\n'))
                {
                    string line = raw.Trim();
                    string cards = CommonFunctions.GetBetween(line, "[", "]", true).Replace(" ", "").Replace("10", "T");
                    if (line.StartsWith("GAME #"))
                    {
                        b.HD.GameNumber = GetGameNumber(line, Filename);
                        string[] words = line.Substring(line.IndexOf(": ") + 2).Split(' ');
                        GameType(b, string.Join(" ", words.Take(words.Length - 2).ToArray()));
                        b.HD.HandDate = System.DateTime.ParseExact(words[words.Length - 2] + " " + words[words.Length - 1], "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (line.StartsWith("Table ")) b.HD.TableName = line.Substring(6);
                    else if (line.StartsWith("Seat ") && line.Contains(": "))
                    {
                        int seat = int.Parse(CommonFunctions.GetBetween(line, "Seat ", ":"));
                        b.Seat(CommonFunctions.GetBetween(line, ": ", " ("), seat, HandBuilder.Money(CommonFunctions.GetBetween(line, "(", ")", true).Replace(" in chips", "")));
                        if (line.EndsWith(" DEALER")) b.HD.ButtonSeat = seat;
                        b.HD.MaxTableSeats++;
                    }
                    else if (line == "*** HOLE CARDS ***") b.Lines.Add(new HandLine("", "DealingDownCards", 0, ""));
                    else if (line.StartsWith("Dealt to ")) b.Line(CommonFunctions.GetBetween(line, "Dealt to ", " ["), "HeroCards", 0, cards);
                    else if (line.StartsWith("*** FLOP *** ")) b.Board("DealingFlop", cards);
                    else if (line.StartsWith("*** TURN *** ")) b.Board("DealingTurn", cards);
                    else if (line.StartsWith("*** RIVER *** ")) b.Board("DealingRiver", cards);
                    else
                        foreach (string[] verb in verbs)
                        {
                            int at = line.IndexOf(verb[0]);
                            if (at <= 0) continue;
                            string name = line.Substring(0, at), amount = line.Substring(at + verb[0].Length).Trim();
                            if (verb[1] == "") b.Wager(name, HandBuilder.Money(amount));
                            else if (verb[1] == "Shows") b.Line(name, verb[1], 0, cards);
                            else b.Line(name, verb[1], amount == "" ? 0 : HandBuilder.Money(amount), "");
                            break;
                        }
                }
            }
            catch (System.Exception)
            {
                return "Parsing Error";
            }
            if (string.IsNullOrEmpty(b.HD.GameNumber) || b.Lines.Count == 0) return "SKIP_HAND";
            return b.Xml();
        }
    }

    /// <summary>
    /// The plain text hand most of the smaller sites write: a header line with "Game #number",
    /// the stakes ("$0.05/$0.10"), the limit (NL/No Limit, PL/Pot Limit, else limit) and the
    /// date ("2010/03/05 21:07:33"), seat lines "Seat 1: Name ($10)", "Seat 1 is the button" or
    /// "Dealer: Seat 1", "Dealt to Name [Ah Kd]", street markers with the board in brackets and
    /// action lines "Name: folds / checks / calls $x / bets $x / raises [$x] to $y / posts small
    /// blind $x / shows [..] / wins $x" (the colon may be left out).
    /// </summary>
    internal static class TextHand
    {
        static readonly System.Text.RegularExpressions.Regex Amount = new System.Text.RegularExpressions.Regex(@"[$€£]?\d[\d,]*(\.\d+)?");
        static readonly System.Text.RegularExpressions.Regex Date = new System.Text.RegularExpressions.Regex(@"(\d{4})[/-](\d{1,2})[/-](\d{1,2})\D+(\d{1,2}):(\d{2}):(\d{2})");
        static readonly string[][] Verbs = { new[] { " posts small blind", "PostedSB" }, new[] { " posts the small blind", "PostedSB" },
            new[] { " posts big blind", "PostedBB" }, new[] { " posts the big blind", "PostedBB" }, new[] { " posts dead blind", "PostedDead" },
            new[] { " posts ante", "PostedAnte" }, new[] { " folds", "Folds" }, new[] { " checks", "Checks" }, new[] { " calls", "Calls" },
            new[] { " bets", "Bets" }, new[] { " raises", "Raises" }, new[] { " is all-in", "" }, new[] { " shows", "Shows" },
            new[] { " mucks", "Mucks" }, new[] { " wins", "Wins" }, new[] { " collected", "Wins" }, new[] { " collects", "Wins" } };

        public static string Parse(string site, string Hand)
        {
            HandBuilder b = new HandBuilder(site);
            if (Hand.Contains("€")) b.HD.Currency = CurrencyType.Currency_Euro;
            foreach (string raw in Hand.Replace("\r", "").Split('\n'))
            {
                string line = raw.Trim();
                string cards = CommonFunctions.GetBetween(line, "[", "]", true).Replace(",", "").Replace(" ", "");
                string upper = line.ToUpper();
                if (line == "") continue;
                if (string.IsNullOrEmpty(b.HD.GameNumber) && line.Contains("Game #"))
                {
                    b.HD.GameNumber = new string(line.Substring(line.IndexOf("Game #") + 6).TakeWhile(char.IsDigit).ToArray());
                    System.Text.RegularExpressions.Match stakes = new System.Text.RegularExpressions.Regex(@"([$€£]?[\d.]+)/([$€£]?[\d.]+)").Match(line);
                    b.HD.SmallBlindAmount = HandBuilder.Money(stakes.Groups[1].Value);
                    b.HD.BigBlindAmount = HandBuilder.Money(stakes.Groups[2].Value);
                    b.HD.ThePokerGameType = line.Contains(" NL") || line.Contains("No Limit") ? PokerGameType.NLHoldem : line.Contains(" PL") || line.Contains("Pot Limit") ? PokerGameType.PLHoldem : PokerGameType.LIMHoldem;
                    b.HD.ThePokerGame = upper.Contains("OMAHA H") ? PokerGame.OmahaHiLo : upper.Contains("OMAHA") ? PokerGame.Omaha : PokerGame.TexasHoldem;
                    System.Text.RegularExpressions.Match d = Date.Match(line);
                    if (d.Success) b.HD.HandDate = new System.DateTime(int.Parse(d.Groups[1].Value), int.Parse(d.Groups[2].Value), int.Parse(d.Groups[3].Value), int.Parse(d.Groups[4].Value), int.Parse(d.Groups[5].Value), int.Parse(d.Groups[6].Value));
                }
                else if (line.StartsWith("Table")) b.HD.TableName = line.Substring(5).TrimStart(':', ' ').Split(new[] { " (", " - " }, System.StringSplitOptions.None)[0].Trim('\'', '"');
                else if (line.EndsWith(" is the button") || line.StartsWith("Dealer: Seat ")) b.HD.ButtonSeat = int.Parse(new string(line.Substring(line.IndexOf("Seat ") + 5).TakeWhile(char.IsDigit).ToArray()));
                else if (line.StartsWith("Seat ") && line.Contains(": ") && line.Contains(" ("))
                    b.Seat(CommonFunctions.GetBetween(line, ": ", " ("), int.Parse(CommonFunctions.GetBetween(line, "Seat ", ":")), HandBuilder.Money(Amount.Match(line.Substring(line.LastIndexOf(" ("))).Value));
                else if (upper.Contains("HOLE CARDS") || upper.Contains("POCKET CARDS")) b.Lines.Add(new HandLine("", "DealingDownCards", 0, ""));
                else if (line.StartsWith("Dealt to ")) b.Line(CommonFunctions.GetBetween(line, "Dealt to ", " [").TrimEnd(':'), "HeroCards", 0, cards);
                else if ((upper.Contains("FLOP") || upper.Contains("TURN") || upper.Contains("RIVER")) && line.Contains("[") && !line.Contains(": "))
                    b.Board(upper.Contains("FLOP") ? "DealingFlop" : upper.Contains("TURN") ? "DealingTurn" : "DealingRiver",
                        upper.Contains("FLOP") ? cards : cards.Substring(System.Math.Max(0, cards.Length - 2)));
                else
                {
                    string l = line.Replace(": ", " ");
                    foreach (string[] verb in Verbs)
                    {
                        int at = l.IndexOf(verb[0]);
                        if (at <= 0) continue;
                        string name = l.Substring(0, at);
                        System.Text.RegularExpressions.MatchCollection amounts = Amount.Matches(l.Substring(at + verb[0].Length));
                        decimal amount = amounts.Count == 0 ? 0 : HandBuilder.Money(amounts[amounts.Count - 1].Value);
                        if (verb[1] == "Shows" || verb[1] == "Mucks") b.Line(name, verb[1], 0, cards);
                        else if (verb[1] == "") b.Wager(name, amount);
                        else if (verb[1] == "Raises" && l.Contains(" to ")) b.RaiseTo(name, amount);
                        else b.Line(name, verb[1], amount, "");
                        break;
                    }
                }
            }
            if (string.IsNullOrEmpty(b.HD.GameNumber)) return "SKIP_HAND";
            return b.Xml();
        }
    }

    public static class CryptoImporter
    {
        public static string SiteName { get { return "Crypto"; } }
        public static int SiteID { get { return 6; } }
        public static string SiteShortName { get { return "CRY"; } }
        public static string HandSplitText { get { return "Game #"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "Game #", ":"); }
        /// <summary>"Game #n: Hold'em NL ($0.05/$0.10) - 2010/03/05 21:07:33" and "----- HOLE CARDS -----" / "----- FLOP ----- [..]" sections, in the TextHand form.</summary>
        public static string ProcessHand(string Hand, string Filename) { return TextHand.Parse(SiteName, Hand); }
    }

    public static class EntractionImporter
    {
        public static string SiteName { get { return "Entraction"; } }
        public static int SiteID { get { return 16; } }
        public static string SiteShortName { get { return "ENT"; } }
        public static string HandSplitText { get { return "Game #"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "Game #", " "); }
        /// <summary>"Game #n - $0.05/$0.10 NL Texas Hold'em - 2010-03-05 21:07:33", "Dealer: Seat 1", "Players: n", "Flop [..]" and a closing "Game ended" line, in the TextHand form.</summary>
        public static string ProcessHand(string Hand, string Filename) { return TextHand.Parse(SiteName, Hand); }
    }

    public static class DraculaImporter
    {
        public static string SiteName { get { return "Dracula"; } }
        public static int SiteID { get { return 15; } }
        public static string SiteShortName { get { return "DRA"; } }
        public static string HandSplitText { get { return "DraculaHoldem Game"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "Game #", ":"); }
        /// <summary>"DraculaHoldem Game #n: Hold'em No Limit ($0.05/$0.10) - 2010/03/05 21:07:33" and "*** FLOP *** [..]" markers, in the TextHand form.</summary>
        public static string ProcessHand(string Hand, string Filename) { return TextHand.Parse(SiteName, Hand); }
    }

    public static class BossImporter
    {
        public static string SiteName { get { return "Boss"; } }
        public static int SiteID { get { return 18; } }
        public static string SiteShortName { get { return "BOS"; } }
        public static string HandSplitText { get { return "<HISTORY ID="; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "<HISTORY ID=\"", "\""); }

        /// <summary>A card LINK 0..51: rank by the rest of 13 (0 = deuce), suit by the thirteens in c, d, h, s order; any other LINK is a hidden card.</summary>
        private static string Cards(System.Xml.XmlElement e)
        {
            string cards = "";
            foreach (System.Xml.XmlElement c in e.SelectNodes("CARD"))
            {
                int link;
                if (int.TryParse(c.GetAttribute("LINK"), out link) && link >= 0 && link < 52)
                    cards += "23456789TJQKA"[link % 13].ToString() + "cdhs"[link / 13];
            }
            return cards;
        }

        /// <summary>
        /// The XML form, one &lt;HISTORY ID=".." TABLE GAME (GAME_THM, GAME_OMA, GAME_OMA8) GAMETYPE
        /// GAMEKIND TABLECURRENCY LIMIT (NL, PL, FL) STAKES="0.05/0.10" DATE (unix seconds)
        /// TABLETOURNEYID&gt; per hand, a file being &lt;ROOT&gt; around them: &lt;PLAYER NAME SEAT AMOUNT
        /// STATE&gt;, then ACTION elements in order (HAND_BLINDS with KIND HAND_SB/HAND_BB, HAND_ANTE,
        /// HAND_DEAL with its CARD LINKs, ACTION_FOLD/CHECK/CALL/BET/RAISE/ALLIN with VALUE, the
        /// amount added, and HAND_BOARD with VALUE BOARD_FLOP/TURN/RIVER) and a SHOWDOWN whose
        /// RESULT PLAYER WIN holds the pot won and the cards shown. The button is dealt last.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            int start = Hand.IndexOf("<HISTORY ID="), end = Hand.IndexOf("</HISTORY>");
            if (start < 0 || end < start) return "SKIP_HAND";
            HandBuilder b = new HandBuilder(SiteName);
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            try
            {
                doc.LoadXml(Hand.Substring(start, end + 10 - start));
                System.Xml.XmlElement h = doc.DocumentElement;
                string game = h.GetAttribute("GAME");
                if (h.GetAttribute("GAMETYPE") != "" && h.GetAttribute("GAMETYPE") != "GAMETYPE_REAL") return "INVALID_GAME";
                if (game == "GAME_THM") b.HD.ThePokerGame = PokerGame.TexasHoldem;
                else if (game == "GAME_OMA") b.HD.ThePokerGame = PokerGame.Omaha;
                else if (game == "GAME_OMA8") b.HD.ThePokerGame = PokerGame.OmahaHiLo;
                else return "INVALID_GAME";
                string limit = h.GetAttribute("LIMIT");
                b.HD.ThePokerGameType = limit == "NL" ? PokerGameType.NLHoldem : limit == "PL" ? PokerGameType.PLHoldem : PokerGameType.LIMHoldem;
                string[] stakes = h.GetAttribute("STAKES").Split('/');
                b.HD.SmallBlindAmount = HandBuilder.Money(stakes[0]);
                b.HD.BigBlindAmount = HandBuilder.Money(stakes[1]);
                b.HD.GameNumber = h.GetAttribute("ID");
                b.HD.TableName = h.GetAttribute("TABLE");
                b.HD.HandDate = new System.DateTime(1970, 1, 1).AddSeconds(long.Parse(h.GetAttribute("DATE")));
                string currency = h.GetAttribute("TABLECURRENCY");
                b.HD.Currency = currency == "EUR" ? CurrencyType.Currency_Euro : currency == "GBP" ? CurrencyType.Currency_GBP : currency == "SEK" ? CurrencyType.Currency_SEK : CurrencyType.Currency_USD;
                if (h.GetAttribute("TABLETOURNEYID") != "") { b.HD.IsTourney = true; b.HD.TourneyNumber = h.GetAttribute("TABLETOURNEYID"); }
                Dictionary<string, int> seats = new Dictionary<string, int>();
                System.Xml.XmlNodeList players = h.SelectNodes("PLAYER");
                b.HD.MaxTableSeats = players.Count;
                foreach (System.Xml.XmlElement p in players)
                {
                    if (p.GetAttribute("STATE") != "" && p.GetAttribute("STATE") != "STATE_PLAYING") continue;
                    seats[p.GetAttribute("NAME")] = int.Parse(p.GetAttribute("SEAT"));
                    b.Seat(p.GetAttribute("NAME"), seats[p.GetAttribute("NAME")], HandBuilder.Money(p.GetAttribute("AMOUNT")));
                }
                bool dealt = false;
                foreach (System.Xml.XmlElement e in h.ChildNodes.OfType<System.Xml.XmlElement>())
                {
                    string name = e.GetAttribute("PLAYER"), type = e.GetAttribute("TYPE");
                    decimal value = 0;
                    decimal.TryParse(e.GetAttribute("VALUE"), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out value);
                    if (e.Name == "SHOWDOWN")
                        foreach (System.Xml.XmlElement r in e.SelectNodes("RESULT"))
                        {
                            string shown = Cards(r);
                            decimal win = r.GetAttribute("WIN") == "" ? 0 : HandBuilder.Money(r.GetAttribute("WIN"));
                            if (shown != "") b.Line(r.GetAttribute("PLAYER"), "Shows", 0, shown);
                            if (win > 0) b.Line(r.GetAttribute("PLAYER"), "Wins", win, "");
                        }
                    else if (e.Name != "ACTION") continue;
                    else if (type == "HAND_BLINDS")
                        b.Line(name, e.GetAttribute("KIND") == "HAND_SB" ? "PostedSB" : e.GetAttribute("KIND") == "HAND_BB" ? "PostedBB" : "PostedBlind", value, "");
                    else if (type == "HAND_ANTE") b.Line(name, "PostedAnte", value, "");
                    else if (type == "HAND_DEAL")
                    {
                        if (!dealt) b.Lines.Add(new HandLine("", "DealingDownCards", 0, ""));
                        dealt = true;
                        if (seats.ContainsKey(name)) b.HD.ButtonSeat = seats[name];
                        if (Cards(e) != "") b.Line(name, "HeroCards", 0, Cards(e));
                    }
                    else if (type == "HAND_BOARD")
                    {
                        string board = Cards(e);
                        b.Board(e.GetAttribute("VALUE") == "BOARD_FLOP" ? "DealingFlop" : e.GetAttribute("VALUE") == "BOARD_TURN" ? "DealingTurn" : "DealingRiver",
                            e.GetAttribute("VALUE") == "BOARD_FLOP" ? board : board.Substring(System.Math.Max(0, board.Length - 2)));
                    }
                    else if (type == "ACTION_FOLD") b.Line(name, "Folds", 0, "");
                    else if (type == "ACTION_CHECK") b.Line(name, "Checks", 0, "");
                    else if (type == "ACTION_CALL") b.Line(name, "Calls", value, "");
                    else if (type == "ACTION_BET") b.Line(name, "Bets", value, "");
                    else if (type == "ACTION_RAISE") b.Line(name, "Raises", value, "");
                    else if (type == "ACTION_ALLIN") b.Wager(name, value);
                }
            }
            catch (System.Exception)
            {
                return "Parsing Error";
            }
            if (string.IsNullOrEmpty(b.HD.GameNumber) || b.Lines.Count == 0) return "SKIP_HAND";
            return b.Xml();
        }

        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            return IxreTro.Hand.ToVersion2(ProcessHand(Hand, Filename), out handLines, out handDetailSection);
        }
    }

    public partial class OnGameImporter
    {
        /// <summary>
        /// The old text form, as Hands writes it from an Ongame .DB: a header ("Texas Hold'em
        /// $0.05-0.10 NL (real money)", "Table ", "Hand #", "Started At "), the seats, then
        /// ANTES/BLINDS, PRE-FLOP, FLOP/TURN/RIVER [ board cards .. ] sections whose actions are
        /// joined by ", ", and SHOWDOWN with "shows [ .. ]" and "wins $x." lines.
        /// </summary>
        public static string ProcessHand(string Hand, string Filename)
        {
            ModifiedHand = Hand;
            HandDetails hd = new HandDetails();
            hd.SiteName = SiteName;
            hd.IsRealMoney = true;
            hd.Currency = CurrencyType.Currency_USD;
            List<HandLine> lines = new List<HandLine>();
            List<string> seats = new List<string>();
            List<HandLine> shown = new List<HandLine>();
            System.Globalization.CultureInfo us = System.Globalization.CultureInfo.InvariantCulture;
            System.Func<string, decimal> money = t => decimal.Parse(t.Trim().TrimEnd('.', ',').Replace("$", "").Replace(",", ""), us);
            try
            {
                foreach (string raw in Hand.Replace("\r", "").Split('\n'))
                {
                    string line = raw.Trim();
                    if (line == "") continue;
                    if (line.StartsWith("Texas Hold'em ") || line.StartsWith("Omaha Hold'em"))
                    {
                        hd.ThePokerGame = line.StartsWith("Texas") ? PokerGame.TexasHoldem : line.Contains(" HiLo ") ? PokerGame.OmahaHiLo : PokerGame.Omaha;
                        hd.ThePokerGameType = line.Contains(" NL") ? PokerGameType.NLHoldem : line.Contains(" PL") ? PokerGameType.PLHoldem : PokerGameType.LIMHoldem;
                        string[] blinds = CommonFunctions.GetBetween(line, "$", " ").Split('-');
                        hd.SmallBlindAmount = money(blinds[0]);
                        hd.BigBlindAmount = money(blinds[1]);
                    }
                    else if (line.StartsWith("Table ")) hd.TableName = line.Substring(6);
                    else if (line.StartsWith("Hand #")) hd.GameNumber = line.Substring(6).Replace("P", "").Replace("T", "").Replace("-", "");
                    else if (line.StartsWith("Tourney #")) { hd.IsTourney = true; hd.TourneyNumber = line.Substring(9); }
                    else if (line.StartsWith("Tourney Buyin: "))
                    {
                        string[] parts = line.Substring(15).Split('+');
                        hd.TourneyBuyin = money(parts[0]);
                        hd.TourneyEntryFee = money(parts[1]);
                    }
                    else if (line.StartsWith("Tourney Size: ")) hd.TourneySize = int.Parse(line.Substring(14));
                    else if (line.StartsWith("Started At "))
                        hd.HandDate = System.DateTime.ParseExact(line.Substring(11).Replace(" ET", ""), "d MMM yyyy hh:mm:ss tt", us);
                    else if (line.StartsWith("Button is Seat ")) hd.ButtonSeat = int.Parse(line.Substring(15));
                    else if (line.StartsWith("Seat ") && line.EndsWith(" in chips)"))
                    {
                        int seat = int.Parse(CommonFunctions.GetBetween(line, "Seat ", ":"));
                        string rest = line.Substring(line.IndexOf(": ") + 2);
                        string name = rest.Substring(0, rest.LastIndexOf(" ($"));
                        if (name.EndsWith(" ]"))
                        {
                            shown.Add(new HandLine(name.Substring(0, name.LastIndexOf(" [ ")), "HeroCards", 0, CommonFunctions.GetBetween(name, " [ ", " ]").Replace(", ", "")));
                            name = shown[shown.Count - 1].PlayerName;
                        }
                        seats.Add(name);
                        lines.Add(new HandLine(name, "Seat", seat, money(CommonFunctions.GetBetween(line, " ($", " in chips)", true)).ToString(us)));
                    }
                    else if (line == "PRE-FLOP")
                    {
                        lines.Add(new HandLine("", "DealingDownCards", 0, ""));
                        lines.AddRange(shown);
                    }
                    else if (line.StartsWith("FLOP [ ") || line.StartsWith("TURN [ ") || line.StartsWith("RIVER [ "))
                    {
                        string[] cards = CommonFunctions.GetBetween(line, "board cards ", " ]").Split(',');
                        string street = line.StartsWith("FLOP") ? "DealingFlop" : line.StartsWith("TURN") ? "DealingTurn" : "DealingRiver";
                        lines.Add(new HandLine("", street, 0, street == "DealingFlop" ? string.Join("", cards) : cards[cards.Length - 1].Trim()));
                    }
                    else if (line.Contains(" shows [ "))
                        lines.Add(new HandLine(line.Substring(0, line.IndexOf(" shows [ ")), "Shows", 0, CommonFunctions.GetBetween(line, "[ ", " ]").Replace(", ", "")));
                    else if (line.Contains(" wins $"))
                        lines.Add(new HandLine(line.Substring(0, line.IndexOf(" wins $")), "Wins", money(CommonFunctions.GetBetween(line, " wins ", "", true)), ""));
                    else
                    {
                        foreach (string part in line.TrimEnd('.').Split(new[] { ", " }, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            string name = seats.Find(n => part.StartsWith(n + " "));
                            if (name == null) continue;
                            string act = part.Substring(name.Length + 1).Replace(" and is all-in", "");
                            if (act.StartsWith("posts small blind")) lines.Add(new HandLine(name, "PostedSB", money(CommonFunctions.GetBetween(act, "(", ")")), ""));
                            else if (act.StartsWith("posts big blind")) lines.Add(new HandLine(name, "PostedBB", money(CommonFunctions.GetBetween(act, "(", ")")), ""));
                            else if (act.StartsWith("posts dead blind")) lines.Add(new HandLine(name, "PostedDead", money(CommonFunctions.GetBetween(act, "(", ")")), ""));
                            else if (act == "folds") lines.Add(new HandLine(name, "Folds", 0, ""));
                            else if (act == "checks") lines.Add(new HandLine(name, "Checks", 0, ""));
                            else if (act.StartsWith("calls ")) lines.Add(new HandLine(name, "Calls", money(act.Substring(6)), ""));
                            else if (act.StartsWith("bets ")) lines.Add(new HandLine(name, "Bets", money(act.Substring(5)), ""));
                            else if (act.StartsWith("raises ")) lines.Add(new HandLine(name, "Raises", money(act.Substring(7)), ""));
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                return "Parsing Error";
            }
            if (string.IsNullOrEmpty(hd.GameNumber) || seats.Count == 0) return "SKIP_HAND";
            hd.MaxTableSeats = seats.Count <= 2 ? 2 : seats.Count <= 6 ? 6 : 10;
            HandDetailSection section = new HandDetailSection();
            IxreTro.Hand.ToHandDetailsSection(hd, ref section, 0);
            return IxreTro.Hand.ToXml(section, lines);
        }
    }
}

namespace IxreTro.Parsers
{
    /// <summary>Barriere writes its hands in the PokerStars form under its own header.</summary>
    class Barriere : PokerStars
    {
        public static new SitesType Site = SitesType.Barriere;
        public static new string[] HandSplitText = new string[] { "BarrierePoker.fr Game #" };

        public static new int Match(string Hand, string Filename)
        {
            return Hand.Contains("BarrierePoker.fr Game #") ? 100 : -1;
        }

        protected override void PreProcessHand()
        {
            Hand = Hand.Replace("BarrierePoker.fr Game #", "PokerStars Game #");
            base.PreProcessHand();
        }
    }
}

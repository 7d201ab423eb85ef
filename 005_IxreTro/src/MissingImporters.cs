using System.Collections.Generic;

namespace IxreTro
{
    // Importers the dispatch in SiteParsers calls; written from their callers.
    public static class PacificImporter
    {
        public static string SiteName { get { return "Pacific"; } }
        public static int SiteID { get { return 12; } }
        public static string SiteShortName { get { return "PAC"; } }
        public static string HandSplitText { get { return "***** Pacific Hand History for Game||***** Cassava Hand History ||Snap Poker Hand History ||***** 888poker Hand History ||***** LuckyAcePoker.com Hand History ||***** LotosPoker Hand History ||***** 888Poker NJ Hand History for Game||***** WSOP.com Hand History for Game"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, " for Game ", " "); }
        public static string ProcessHand(string Hand, string Filename) { return "SKIP_HAND"; }
        public static string ProcessCassavaSummary(string Hand, string Filename) { return "SKIP_HAND"; }
    }

    public static class IPokerImporter
    {
        public static string SiteName { get { return "IPoker"; } }
        public static int SiteID { get { return 4; } }
        public static string SiteShortName { get { return "IPN"; } }
        public static string HandSplitText { get { return "<game gamecode||GAME #"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "gamecode=\"", "\""); }
        public static string ProcessHand(string Hand, string Filename) { return "SKIP_HAND"; }
    }

    public static class CryptoImporter
    {
        public static string SiteName { get { return "Crypto"; } }
        public static int SiteID { get { return 6; } }
        public static string SiteShortName { get { return "CRY"; } }
        public static string HandSplitText { get { return "Game #"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "Game #", ":"); }
        public static string ProcessHand(string Hand, string Filename) { return "SKIP_HAND"; }
    }

    public static class EntractionImporter
    {
        public static string SiteName { get { return "Entraction"; } }
        public static int SiteID { get { return 16; } }
        public static string SiteShortName { get { return "ENT"; } }
        public static string HandSplitText { get { return "Game #"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "Game #", " "); }
        public static string ProcessHand(string Hand, string Filename) { return "SKIP_HAND"; }
    }

    public static class DraculaImporter
    {
        public static string SiteName { get { return "Dracula"; } }
        public static int SiteID { get { return 15; } }
        public static string SiteShortName { get { return "DRA"; } }
        public static string HandSplitText { get { return "DraculaHoldem Game"; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "Game #", ":"); }
        public static string ProcessHand(string Hand, string Filename) { return "SKIP_HAND"; }
    }

    public static class BossImporter
    {
        public static string SiteName { get { return "Boss"; } }
        public static int SiteID { get { return 18; } }
        public static string SiteShortName { get { return "BOS"; } }
        public static string HandSplitText { get { return "<HISTORY ID="; } }
        public static string GetGameNumber(string Hand, string Filename) { return CommonFunctions.GetBetween(Hand, "<HISTORY ID=\"", "\""); }
        public static string ProcessHand(string Hand, string Filename) { return "SKIP_HAND"; }
        public static string ProcessHandVersion2(string Hand, string Filename, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            return IxreTro.Hand.ToVersion2(ProcessHand(Hand, Filename), out handLines, out handDetailSection);
        }
    }

    public partial class OnGameImporter
    {
        /// <summary>
        /// The old text form, as Hands writes it from an Ongame .DB: a header ("Texas Hold'em
        /// $0.05-$0.10 NL (real money)", "Table ", "Hand #", "Started At "), the seats, then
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
                        string[] blinds = CommonFunctions.GetBetween(line, "$", " ").Split(new[] { "-$" }, System.StringSplitOptions.None);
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

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Xml;

namespace IxreTro
{
    /// <summary>
    /// One imported hand: the site text is parsed by SiteParsers.ParseHand into the standard
    /// HandDetails XML (StandardizedHandString), which is read back into the hand's details and
    /// one PlayerHand per player.
    /// </summary>
    public partial class Hand
    {
        private static Dictionary<string, int> siteIDs;

        public string StandardizedHandString { get; private set; }
        /// <summary>1 when the site parser gave XML, 2 when it gave HandLines (Parser_Version_2).</summary>
        public int ImporterVersion { get; private set; }
        public bool IsHandSuccessfullyImported { get; private set; }
        /// <summary>Set by the host when the hand is already stored.</summary>
        public bool ExistsInDB { get; set; }

        public string SiteName { get; private set; }
        public int SiteID { get; private set; }
        public string GameNumber { get; private set; }
        public DateTime StartDate { get; private set; }
        public string TableName { get; set; }
        public PokerGame PokerGame { get; private set; }
        public PokerGameType PokerGameType { get; private set; }
        public CurrencyType Currency { get; private set; }
        public decimal BigBlindAmount { get; private set; }
        public decimal SmallBlindAmount { get; private set; }
        public decimal AnteAmount { get; private set; }
        public decimal RakeAmount { get; private set; }
        public bool RealMoney { get; private set; }
        public int ButtonSeat { get; private set; }
        public int TableSize { get; private set; }
        public int NumberOfPlayers { get; private set; }

        public bool IsTourney { get; private set; }
        public bool IsTourneySummary { get; private set; }
        public string TourneyNumber { get; set; }
        public string TourneyType { get; private set; }
        public decimal TourneyBuyin { get; private set; }
        public decimal TourneyBounty { get; private set; }
        public decimal TourneyEntryFee { get; private set; }
        public int TourneyTables { get; private set; }
        public int TourneySize { get; private set; }
        public int TourneySpeed { get; private set; }
        public DateTime? TourneySummaryEndTime { get; private set; }

        public bool FlopHappened { get; private set; }
        public bool TurnHappened { get; private set; }
        public bool RiverHappened { get; private set; }
        public Cards FlopCards { get; private set; }
        public Card TurnCard { get; private set; }
        public Card RiverCard { get; private set; }
        /// <summary>Pot entering the flop, turn and river, then the final pot.</summary>
        public decimal[] PotSizePerStreet { get; private set; }
        /// <summary>SeatPositionType value of the player, -1 when nobody did it.</summary>
        public int PositionOfFirstRaiserPreflop { get; private set; }
        public int PositionOfFirstThreeBetPreflop { get; private set; }
        public int PositionOfFirstLimperPreflop { get; private set; }
        public bool IsLimpedFlop { get; private set; }

        public PlayerHands Players { get; private set; }
        /// <summary>The hand's detail lines as read from the XML.</summary>
        public List<HandLine> Lines { get; private set; }

        public GameType GameType
        {
            get
            {
                GameType gt = new GameType();
                gt.GameTypeDescription = CommonFunctions.GetPokerGameString(PokerGame) + " " + CommonFunctions.GetPokerGameTypeString(PokerGameType);
                gt.BigBlind = BigBlindAmount;
                gt.SmallBlind = SmallBlindAmount;
                gt.Ante = AnteAmount;
                gt.IsTourney = IsTourney;
                gt.PokerGameType = (int)PokerGameType;
                gt.PokerGame = (int)PokerGame;
                gt.Currency_ID = (int)Currency;
                return gt;
            }
        }

        public Hand()
        {
            Players = new PlayerHands();
            Lines = new List<HandLine>();
            FlopCards = new Cards();
            PotSizePerStreet = new decimal[4];
            TableName = "";
            TourneyNumber = "";
            StandardizedHandString = "";
            PositionOfFirstRaiserPreflop = PositionOfFirstThreeBetPreflop = PositionOfFirstLimperPreflop = -1;
        }

        public Hand(string HandText, string Filename) : this(HandText, Filename, new List<string>())
        {
        }

        /// <summary>
        /// Parses the text; when the result is not XML ("SKIP_HAND", "INVALID_GAME", "Parsing
        /// Error"...) StandardizedHandString holds that result and the hand stays empty.
        /// </summary>
        public Hand(string HandText, string Filename, List<string> HandsToSkip) : this()
        {
            List<HandLine> handLines;
            HandDetailSection section;
            string result = SiteParsers.ParseHand(HandText, Filename, HandsToSkip, false, out handLines, out section, false) ?? "";
            ImporterVersion = 1;
            if (result == "Parser_Version_2")
            {
                ImporterVersion = 2;
                result = ToXml(section, handLines);
            }
            // The OnGame parser puts its rewritten hand text in front of the XML.
            if (result.StartsWith("OGMODSTART") && result.Contains("OGMODEND"))
                result = result.Substring(result.IndexOf("OGMODEND") + "OGMODEND".Length);
            StandardizedHandString = result;
            if (result.Contains("<HandDetails"))
            {
                LoadXml(result);
                IsHandSuccessfullyImported = true;
            }
        }

        /// <summary>Copies the importers' hand details into the version 2 section.</summary>
        public static void ToHandDetailsSection(HandDetails hd, ref HandDetailSection hds, int Unused)
        {
            hds.SiteName = hd.SiteName;
            hds.GameNumber = hd.GameNumber;
            hds.ThePokerGame = hd.ThePokerGame;
            hds.ThePokerGameType = hd.ThePokerGameType;
            hds.BigBlindAmount = hd.BigBlindAmount;
            hds.SmallBlindAmount = hd.SmallBlindAmount;
            hds.Ante = hd.Ante;
            hds.HandDate = hd.HandDate;
            hds.TableName = hd.TableName;
            hds.RealMoney = hd.IsRealMoney;
            hds.IsTourney = hd.IsTourney;
            hds.TourneyBuyin = hd.TourneyBuyin;
            hds.TourneyEntry = hd.TourneyEntry;
            hds.TourneyEntryFee = hd.TourneyEntryFee;
            hds.TourneyNumber = hd.TourneyNumber;
            hds.TourneyType = hd.TourneyType;
            hds.TourneyTables = hd.TourneyTables;
            hds.TourneySpeed = hd.TourneySpeed;
            hds.ButtonSeat = hd.ButtonSeat;
            hds.Currency = hd.Currency;
            hds.MaxTableSeats = hd.MaxTableSeats;
            hds.TourneySize = hd.TourneySize;
            hds.TourneyCurrency = hd.TourneyCurrency;
            hds.SubSite = hd.SubSite;
            hds.isRunItTwice = hd.isRunItTwice;
        }

        /// <summary>Inserts NewLine just before Before in the list, or at the end when Before is not in it.</summary>
        public static void HLInsertBefore(HandLine NewLine, List<HandLine> Lines, HandLine Before)
        {
            int index = Lines.IndexOf(Before);
            if (index < 0) Lines.Add(NewLine);
            else Lines.Insert(index, NewLine);
        }

        /// <summary>Writes version 2 results in the same HandDetails form as the version 1 parsers.</summary>
        public static string ToXml(HandDetailSection HD, List<HandLine> HandLines)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("HandDetails");
                writer.WriteAttributeString("SiteName", HD.SiteName);
                if (HD.IsSummary) writer.WriteAttributeString("IsSummary", "true");
                writer.WriteAttributeString("GameNumber", HD.GameNumber);
                writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(HD.ThePokerGame));
                writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(HD.ThePokerGameType));
                writer.WriteAttributeString("BigBlindAmount", HD.BigBlindAmount.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("SmallBlindAmount", HD.SmallBlindAmount.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("Ante", HD.Ante.ToString(CultureInfo.InvariantCulture));
                string date = HD.HandDate.ToString("MMM dd,yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                if (HD.IsSummary && HD.LastTourneyHandDate > HD.HandDate)
                    date += "|" + HD.LastTourneyHandDate.ToString("MMM dd,yyyy HH:mm:ss", CultureInfo.InvariantCulture);
                writer.WriteAttributeString("HandDate", date);
                writer.WriteAttributeString("TableName", HD.TableName);
                writer.WriteAttributeString("RealMoney", HD.RealMoney.ToString());
                writer.WriteAttributeString("IsTourney", HD.IsTourney.ToString());
                writer.WriteAttributeString("TourneyBuyin", HD.TourneyBuyin.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("TourneyBounty", HD.TourneyBounty.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("TourneyEntryFee", HD.TourneyEntryFee.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("TourneyNumber", HD.TourneyNumber);
                writer.WriteAttributeString("TourneyType", HD.TourneyType);
                writer.WriteAttributeString("TourneyTables", HD.TourneyTables.ToString());
                writer.WriteAttributeString("TourneySize", HD.TourneySize.ToString());
                writer.WriteAttributeString("TourneySpeed", HD.TourneySpeed.ToString());
                writer.WriteAttributeString("ButtonSeat", HD.ButtonSeat.ToString());
                writer.WriteAttributeString("MaxSeats", HD.MaxTableSeats.ToString());
                writer.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(HD.Currency));
                writer.WriteStartElement("DetailLines");
                foreach (HandLine line in HandLines)
                {
                    writer.WriteStartElement("DetailLine");
                    if (line.Action == "Seat")
                    {
                        writer.WriteAttributeString("PlayerName", line.PlayerName);
                        writer.WriteAttributeString("Action", "Seat");
                        writer.WriteAttributeString("SeatNumber", line.Amount.ToString(CultureInfo.InvariantCulture));
                        writer.WriteAttributeString("StackSize", line.Cards);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(line.PlayerName)) writer.WriteAttributeString("PlayerName", line.PlayerName);
                        if (!string.IsNullOrEmpty(line.Action)) writer.WriteAttributeString("Action", line.Action);
                        if (line.Amount != 0) writer.WriteAttributeString("Amount", line.Amount.ToString(CultureInfo.InvariantCulture));
                        if (!string.IsNullOrEmpty(line.Cards)) writer.WriteAttributeString("Cards", line.Cards);
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads a version 1 XML result back into version 2 lines and section; any other result
        /// (SKIP_HAND ...) is handed back as it is.
        /// </summary>
        public static string ToVersion2(string Result, out List<HandLine> handLines, out HandDetailSection handDetailSection)
        {
            handLines = new List<HandLine>();
            handDetailSection = default(HandDetailSection);
            if (Result == null || !Result.Contains("<HandDetails")) return Result;
            Hand h = new Hand();
            h.LoadXml(Result);
            handLines = h.Lines;
            handDetailSection.SiteName = h.SiteName;
            handDetailSection.GameNumber = h.GameNumber;
            handDetailSection.ThePokerGame = h.PokerGame;
            handDetailSection.ThePokerGameType = h.PokerGameType;
            handDetailSection.BigBlindAmount = h.BigBlindAmount;
            handDetailSection.SmallBlindAmount = h.SmallBlindAmount;
            handDetailSection.Ante = h.AnteAmount;
            handDetailSection.HandDate = h.StartDate;
            if (h.TourneySummaryEndTime != null) handDetailSection.LastTourneyHandDate = h.TourneySummaryEndTime.Value;
            handDetailSection.TableName = h.TableName;
            handDetailSection.RealMoney = h.RealMoney;
            handDetailSection.IsTourney = h.IsTourney;
            handDetailSection.IsSummary = h.IsTourneySummary;
            handDetailSection.TourneyBuyin = h.TourneyBuyin;
            handDetailSection.TourneyBounty = h.TourneyBounty;
            handDetailSection.TourneyEntryFee = h.TourneyEntryFee;
            handDetailSection.TourneyNumber = h.TourneyNumber;
            handDetailSection.TourneyType = h.TourneyType;
            handDetailSection.TourneyTables = h.TourneyTables;
            handDetailSection.TourneySize = h.TourneySize;
            handDetailSection.TourneySpeed = h.TourneySpeed;
            handDetailSection.ButtonSeat = h.ButtonSeat;
            handDetailSection.MaxTableSeats = h.TableSize;
            handDetailSection.Currency = h.Currency;
            return "Parser_Version_2";
        }

        private static decimal Dec(string s)
        {
            decimal d;
            return decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d) ? d : 0M;
        }

        private static int Int(string s)
        {
            return (int)Dec(s);
        }

        private static DateTime Date(string s)
        {
            DateTime d;
            return DateTime.TryParseExact(s.Trim(), "MMM dd,yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
        }

        private static int GetSiteID(string Name)
        {
            if (siteIDs == null)
            {
                // Every importer names its site with static SiteName and SiteID members.
                Dictionary<string, int> ids = new Dictionary<string, int>();
                foreach (Type t in typeof(Hand).Assembly.GetTypes())
                {
                    PropertyInfo n = t.GetProperty("SiteName", BindingFlags.Public | BindingFlags.Static);
                    PropertyInfo i = t.GetProperty("SiteID", BindingFlags.Public | BindingFlags.Static);
                    if (n != null && i != null && n.PropertyType == typeof(string) && i.PropertyType == typeof(int))
                        ids[(string)n.GetValue(null, null)] = (int)i.GetValue(null, null);
                }
                siteIDs = ids;
            }
            if (Name == null) return -1;
            if (siteIDs.ContainsKey(Name)) return siteIDs[Name];
            Parsers.SitesType site;
            if (Enum.TryParse(Name.Replace(" ", ""), true, out site)) return (int)site;
            return -1;
        }

        private void LoadXml(string Xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Xml.Substring(Xml.IndexOf("<HandDetails")));
            XmlElement hd = doc.DocumentElement;
            Func<string, string> a = name => hd.GetAttribute(name);

            SiteName = a("SiteName");
            SiteID = GetSiteID(SiteName);
            GameNumber = a("GameNumber");
            PokerGame = CommonFunctions.GetPokerGameFromString(a("PokerGame"));
            PokerGameType = CommonFunctions.GetPokerGameTypeFromString(a("PokerGameType"));
            Currency = CommonFunctions.GetCurrencyFromString(a("Currency"));
            BigBlindAmount = Dec(a("BigBlindAmount"));
            SmallBlindAmount = Dec(a("SmallBlindAmount"));
            AnteAmount = Dec(a("Ante"));
            string[] dates = a("HandDate").Split('|');
            StartDate = Date(dates[0]);
            if (dates.Length > 1) TourneySummaryEndTime = Date(dates[1]);
            TableName = a("TableName");
            RealMoney = a("RealMoney").ToLower() == "true";
            IsTourney = a("IsTourney").ToLower() == "true";
            IsTourneySummary = a("IsSummary").ToLower() == "true";
            TourneyNumber = a("TourneyNumber");
            TourneyType = a("TourneyType");
            TourneyBuyin = Dec(a("TourneyBuyin"));
            TourneyBounty = Dec(a("TourneyBounty"));
            TourneyEntryFee = Dec(a("TourneyEntryFee"));
            TourneyTables = Int(a("TourneyTables"));
            TourneySize = Int(a("TourneySize"));
            TourneySpeed = Int(a("TourneySpeed"));
            ButtonSeat = Int(a("ButtonSeat"));
            TableSize = Int(a("MaxSeats"));

            foreach (XmlElement e in hd.GetElementsByTagName("DetailLine"))
            {
                HandLine line = new HandLine(e.GetAttribute("PlayerName"), e.GetAttribute("Action"), Dec(e.GetAttribute("Amount")), e.GetAttribute("Cards"));
                if (line.Action == "Seat")
                {
                    line.Amount = Dec(e.GetAttribute("SeatNumber"));
                    line.Cards = e.GetAttribute("StackSize");
                }
                // Summary lines that carry both the prize and the place keep the place in Cards.
                if (line.Action == "TourneyWinningsAndFinished") line.Cards = e.GetAttribute("Position");
                Lines.Add(line);
            }
            ReadLines();
        }

        /// <summary>A board card text such as "Ah Kd 2c" (or run together) as its cards.</summary>
        private static List<Card> BoardCards(string Text)
        {
            List<Card> cards = new List<Card>();
            string s = (Text ?? "").Replace(" ", "").Replace(",", "").Replace("[", "").Replace("]", "");
            for (int i = 0; i + 1 < s.Length; i += 2) cards.Add(new Card(s.Substring(i, 2)));
            return cards;
        }
    }

    /// <summary>The players of one hand, in seat order as read.</summary>
    public class PlayerHands
    {
        private List<PlayerHand> player = new List<PlayerHand>();

        public List<PlayerHand> Player
        {
            get { return player; }
        }

        public int PlayerCount
        {
            get { return player.Count; }
        }

        public PlayerHand this[int index]
        {
            get { return player[index]; }
        }
    }
}

/*
 * Turns a raw hand into a result string, all from the constructor. It pins the thread culture,
 * then calls the subclass's Import, which fills HD, HandLines and the per-player dictionaries. If
 * Import returns null, Version 1 serializes that collected state into indented XML through
 * Convert, and any other version yields a fixed marker string. A non-null Import result is kept as
 * is. ToString exposes the final Result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;

namespace IxreTro
{
    public abstract class BaseImporter
    {
        /// <summary>
        /// Per-player bookkeeping keyed by player name, or by seat number in playersAtSeats.
        /// Convert reads only playerPutInThisHand, and only its entry count.
        /// </summary>
        protected Dictionary<int, PlayerSeat> playersAtSeats = new Dictionary<int, PlayerSeat>();
        protected Dictionary<string, decimal> playerPutInThisStreet = new Dictionary<string, decimal>();
        protected Dictionary<string, decimal> playerStackSizes = new Dictionary<string, decimal>();
        protected Dictionary<string, decimal> playerPutInThisHand = new Dictionary<string, decimal>();
        protected Dictionary<string, decimal> playerWinnings = new Dictionary<string, decimal>();
        protected List<string> sittingOutList = new List<string>();
        protected Dictionary<string, int> seatMap = new Dictionary<string, int>();

        protected HandDetailSection HD = new HandDetailSection();
        protected List<HandLine> HandLines = new List<HandLine>();
        protected string Result;
        protected string Hand;
        protected string Filename;
        protected bool IsError = false;

        /// <summary>
        /// Import runs inside this base constructor, before any subclass constructor body. So
        /// Import can rely only on field initializers and the Hand and Filename set just above.
        /// </summary>
        public BaseImporter(string Hand, string Filename, int Version)
        {
            this.Hand = Hand;
            this.Filename = Filename;

            // en-US makes the decimal and date ToString calls in Convert use a dot separator and
            // English month names. The culture is not restored, so it stays on the calling thread
            // after construction.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Result = Import();

            // Null from Import is the only case that reaches conversion. Any other string becomes
            // the result unchanged.
            if (Result == null)
            {
                if(Version == 1)
                {
                    Result = Convert();
                }
                else
                {
                    Result = "Parser_Version_2";
                }
            }
        }

        public override string ToString()
        {
            return Result;
        }

        protected abstract string Import();

        protected static void addHandLine(List<HandLine> handLines, HandLine line)
        {
            // Adds a fresh HandLine built from the argument's four fields. Later changes to the
            // caller's object then do not alter the stored entry.
            handLines.Add(new HandLine(line.PlayerName, line.Action, line.Amount, line.Cards));
        }

        protected string Convert()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);

            writer.WriteStartDocument();

            // Zero means the importer found no table size, so it is guessed from the number of
            // players in playerPutInThisHand. For example, 0 to 2 players gives 2, 5 gives 6, and
            // 7 gives 10.
            if (HD.MaxTableSeats == 0)
            {
                if (playerPutInThisHand.Count <= 2)
                {
                    HD.MaxTableSeats = 2;
                }
                else if (playerPutInThisHand.Count <= 6)
                {
                    HD.MaxTableSeats = 6;
                }
                else
                {
                    HD.MaxTableSeats = 10;
                }
            }

            writer.WriteStartElement("HandDetails");
            writer.WriteAttributeString("SiteName", HD.SiteName);
            writer.WriteAttributeString("GameNumber", HD.GameNumber);
            writer.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(HD.ThePokerGame));
            writer.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(HD.ThePokerGameType));
            writer.WriteAttributeString("BigBlindAmount", HD.BigBlindAmount.ToString());
            writer.WriteAttributeString("SmallBlindAmount", HD.SmallBlindAmount.ToString());
            writer.WriteAttributeString("Ante", HD.Ante.ToString());
            // The month-abbreviation pattern relies on the en-US culture set in the constructor.
            writer.WriteAttributeString("HandDate", HD.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
            writer.WriteAttributeString("TableName", HD.TableName);
            writer.WriteAttributeString("RealMoney", HD.RealMoney.ToString());
            writer.WriteAttributeString("IsTourney", HD.IsTourney.ToString());
            writer.WriteAttributeString("TourneyBuyin", HD.TourneyBuyin.ToString());
            writer.WriteAttributeString("TourneyBounty", HD.TourneyBounty.ToString());
            writer.WriteAttributeString("TourneyEntryFee", HD.TourneyEntryFee.ToString());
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
                // Seat lines reuse fields: Amount holds the seat number and Cards holds the stack
                // size text. All four attributes are written for them, with no null or zero
                // checks.
                if (line.Action == "Seat")
                {
                    writer.WriteAttributeString("PlayerName", line.PlayerName);
                    writer.WriteAttributeString("Action", "Seat");
                    writer.WriteAttributeString("SeatNumber", line.Amount.ToString());
                    writer.WriteAttributeString("StackSize", line.Cards);
                }
                else
                {
                    if (line.PlayerName != null) writer.WriteAttributeString("PlayerName", line.PlayerName);
                    if (line.Action != null) writer.WriteAttributeString("Action", line.Action);
                    // A zero Amount is left out, so actions without a chip amount carry no Amount
                    // attribute.
                    if (line.Amount != 0) writer.WriteAttributeString("Amount", line.Amount.ToString());
                    if (line.Cards != null) writer.WriteAttributeString("Cards", line.Cards);
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Flushing and closing before reading the builder makes sure all buffered XML,
            // including the closing tags, is in sb.
            writer.Flush();
            writer.Close();
            return sb.ToString();
        }
    }
}

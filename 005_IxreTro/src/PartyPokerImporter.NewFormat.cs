/*
 * Turns one hand record, given as a fragment of XML elements, into a HandDetails XML string, or
 * into a status string: "SKIP_HAND" for incomplete or unparsable input, "INVALID_GAME" for missing
 * header attributes, and an empty string when the hand is flagged as an error. The record is
 * wrapped in a root element and queried by XPath. Header fields go into a HandDetails object, and
 * each seat, action, win and showdown becomes a DetailLine fragment in one StringBuilder.
 * Name-keyed dictionaries of stacks, contributions and winnings feed tournament finish and payout
 * estimation. Last, XmlWriter writes the header and inserts the fragments raw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Linq;

namespace IxreTro
{
    public partial class PartyPokerImporter
    {
        /// <summary>
        /// Returns one of three status strings or the finished XML, and callers must tell them
        /// apart. Parse failures on header numbers such as max_seats, smallblind or dealer_seat are
        /// not caught here and reach the caller as exceptions. Failures inside the per-player,
        /// per-action, winner and showdown loops are caught and only drop that one entry.
        /// </summary>
        public static string ProcessHandNewFormat(string Hand, string Filename)
        {
            // The culture is set on the whole thread and stays set after return. Every
            // Decimal.Parse, TryParse and decimal ToString below, and the month name in HandDate,
            // depends on it, for example "0.25" rather than "0,25".
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Hand = Hand.Replace("Ã¢", ""); //very annoying copyright char for some reason inserted into filename
            // This text check runs before XML parsing, so a record without its closing rounds
            // element is skipped without trying to load it.
            if (!Hand.Contains("</rounds>")) return "SKIP_HAND";

            // The record holds sibling top-level elements such as tabletype and gametype.
            // XmlDocument needs a single root, and every XPath below starts from this added /hand
            // element.
            Hand = "<hand>" + Hand + "</hand>";

            XmlDocument xhd = new XmlDocument();
            try
            {
                xhd.Load(new System.IO.StringReader(Hand));
            }
            catch
            {
                // Any malformed markup is reported the same way as an incomplete hand.
                return "SKIP_HAND";
            }
            XmlElement root = xhd.DocumentElement;
            // SelectNodes(...).Item(0) yields null when nothing matches. That is what the null
            // checks below rely on, while the XmlNodeList queries are checked by Count instead.
            XmlNode ndTName = root.SelectNodes("/hand/tabletype").Item(0); //Table type
            XmlNode ndTNum = root.SelectNodes("/hand/tabletype/table").Item(0);
            XmlNode ndGType = root.SelectNodes("/hand/gametype").Item(0); //Hand Data
            XmlNode ndButton = root.SelectNodes("/hand/gametype/players/@dealer_seat").Item(0);
            XmlNodeList ndPlayers = root.SelectNodes("/hand/gametype/players/player");
            XmlNodeList ndRounds = root.SelectNodes("/hand/gametype/rounds/round");
            // Winners are read from every pot under result/pots. A player who wins several pots
            // appears once per pot and is summed later.
            XmlNodeList ndWinners = root.SelectNodes("/hand/gametype/result/pots/pot/winners/winner");
            XmlNodeList ndShowDown = root.SelectNodes("/hand/gametype/results/players/player");
            // Missing structural parts mean the hand is skipped, while missing header attributes
            // below mean the game is reported as invalid. The caller gets different strings for
            // the two cases.
            if (ndTName == null) return "SKIP_HAND";
            if (ndGType == null) return "SKIP_HAND";
            if (ndButton == null) return "SKIP_HAND";
            if (ndPlayers.Count == 0) return "SKIP_HAND";
            if (ndRounds.Count == 0) return "SKIP_HAND";

            if (ndGType.Attributes["type"] == null) return "INVALID_GAME";
            if (ndGType.Attributes["id"] == null) return "INVALID_GAME";
            if (ndGType.Attributes["startdate"] == null) return "INVALID_GAME";
            if (ndGType.Attributes["smallblind"] == null) return "INVALID_GAME";
            if (ndGType.Attributes["bigblind"] == null) return "INVALID_GAME";
            if (ndTName.Attributes["type"] == null) return "INVALID_GAME"; //type = cashgame|tournament
            if (ndTNum.Attributes["name"] == null) return "INVALID_GAME";
            if (ndTNum.Attributes["max_seats"] == null) return "INVALID_GAME";
            if (ndTNum.Attributes["currency"] == null) return "INVALID_GAME"; // currency = EUR|USD|GBP
            if (ndTNum.Attributes["betting_type"] == null) return "INVALID_GAME"; // nolimit|limit|potlimit|fixedlimit

            // Sums the starting stacks of every seated, non-sitting-out player. For tournaments
            // this total is the only input to the field-size estimate further down.
            decimal totPotAmt = 0;
            bool closedCards = false;
            bool ppDescCounted = false;
            bool blindsPosted = false;
            bool blindPosted = true;
            // The three street flags label successive deal_to_board actions in the order they
            // arrive: first flop, then turn, then river.
            bool flopDesc = false;
            bool turnDesc = false;
            bool riverDesc = false;
            // The gotSB and gotBB flags mark the first small and big blind post of the hand, so
            // later posts of the same type are written as dead or extra blinds instead.
            bool gotSB = false;
            bool gotBB = false;
            List<string> shownCards = new List<string>();
            // Action elements carry only a seat number, so this map turns seats back into names. A
            // seat missing here makes later lookups fail for that action.
            Dictionary<int, PlayerSeat> playerSeatByNum = new Dictionary<int, PlayerSeat>(); //playerSeat by seat number. Used for action lookup.
            // Total each player puts into the pot over the whole hand, including antes and blinds.
            // It is passed to the finish calculation.
            Dictionary<string, decimal> tPlayerPotAmt = new Dictionary<string, decimal>();
            // Amount each player has put in on the current street. ZeroOutPlayerPutIn resets it at
            // every board deal.
            Dictionary<string, decimal> tPlayerRaiseAmt = new Dictionary<string, decimal>();
            // Starting stack per player name. It is also used to detect a blind that is the
            // player's whole stack.
            Dictionary<string, decimal> tPlayerStack = new Dictionary<string, decimal>();
            // Total won per player name, summed over all pots.
            Dictionary<string, decimal> finishLookup = new Dictionary<string, decimal>();
            // Collects DetailLine fragments as plain text. They are later inserted with WriteRaw,
            // which does no escaping, so each name and card value is escaped by hand for &, " and
            // < before it is appended.
            StringBuilder tDetail = new StringBuilder();

            HandDetails thd = new HandDetails();

            thd.SiteName = "Party";
            thd.IsRealMoney = true;
            // Any table type other than "cashgame" counts as a tournament.
            thd.IsTourney = ndTName.Attributes["type"].Value == "cashgame" ? false : true;
            thd.TableName = CommonFunctions.FixTableName(ndTNum.Attributes["name"].Value);
            // Int32.Parse throws on a non-numeric value. Nothing here catches it, so the exception
            // reaches the caller instead of a status string.
            thd.MaxTableSeats = Int32.Parse(ndTNum.Attributes["max_seats"].Value);

            // An unrecognised currency falls back to USD rather than rejecting the hand.
            switch (ndTNum.Attributes["currency"].Value)
            {
                case "USD":
                    thd.Currency = CurrencyType.Currency_USD;
                    break;
                case "EUR":
                    thd.Currency = CurrencyType.Currency_Euro;
                    break;
                case "GBP":
                    thd.Currency = CurrencyType.Currency_GBP;
                    break;
                default:
                    thd.Currency = CurrencyType.Currency_USD;
                    break;
            }

            // "fixedlimit" and "limit" both map to limit; any other value falls back to no-limit.
            switch (ndTNum.Attributes["betting_type"].Value)
            {
                case "nolimit":
                    thd.ThePokerGameType = PokerGameType.NLHoldem;
                    break;
                case "potlimit":
                    thd.ThePokerGameType = PokerGameType.PLHoldem;
                    break;
                case "fixedlimit":
                case "limit":
                    thd.ThePokerGameType = PokerGameType.LIMHoldem;
                    break;
                default:
                    thd.ThePokerGameType = PokerGameType.NLHoldem;
                    break;
            }

            // Both arguments are passed by reference, so the call may change thd fields and the
            // Hand text. The changed text is what the sitout search below scans, and the
            // tournament section reads thd fields that may have been set here.
            IdentifyFastForwardHand(ref thd, ref Hand);

            // Speed codes are 1, 2 and 3, with 2 as the default. A 2 can still be overridden from
            // the table name further down.
            if (thd.IsTourney)
            {
                switch (ndTNum.Attributes["speed"].Value)
                {
                    case "normal":
                        thd.TourneySpeed = 2;
                        break;
                    case "speed":
                        thd.TourneySpeed = 1;
                        break;
                    case "turbo":
                        thd.TourneySpeed = 3;
                        break;
                    default:
                        thd.TourneySpeed = 2;
                        break;
                }
            }

            thd.GameNumber = ndGType.Attributes["id"].Value;
            // The helper receives the startdate attribute with a single leading space added in
            // front of it.
            thd.HandDate = GetStartDateFromPartyString(" " + ndGType.Attributes["startdate"].Value);
            // Unknown game types are treated as Texas Hold'em.
            switch (ndGType.Attributes["type"].Value)
            {
                case "holdem":
                    thd.ThePokerGame = PokerGame.TexasHoldem;
                    break;
                case "omaha":
                case "omahahi":
                    thd.ThePokerGame = PokerGame.Omaha;
                    break;
                case "omaha8":
                case "omahahilo":
                    thd.ThePokerGame = PokerGame.OmahaHiLo;
                    break;
                default:
                    thd.ThePokerGame = PokerGame.TexasHoldem;
                    break;
            }

            // Amounts in the source are whole hundredths of the currency, for example smallblind
            // "25" becomes 0.25 and bigblind "50" becomes 0.50. Stacks, actions and winnings are
            // scaled the same way.
            thd.SmallBlindAmount = Decimal.Parse(ndGType.Attributes["smallblind"].Value) / 100m;
            thd.BigBlindAmount = Decimal.Parse(ndGType.Attributes["bigblind"].Value) / 100m;
            thd.ButtonSeat = Int32.Parse(ndButton.Value);

            // Locate all the players in the Hand (could be people present who don't play).
            foreach (XmlNode tPlayer in ndPlayers)
            {
                // A missing or unparsable attribute throws and the catch skips the player. If a
                // seat or name repeats, Add throws after the Seat line has already been appended,
                // so that line stays while the dictionaries keep only the first entry.
                try
                {
                    // Only players marked active are seated; others in the list are ignored.
                    if (tPlayer.Attributes["active"].Value != "true")
                    {
                        continue;
                    }
                    string playerName = tPlayer.Attributes["screen_name"].Value;
                    int playerSeat = Int32.Parse(tPlayer.Attributes["seat"].Value);
                    decimal stackSize = Decimal.Parse(tPlayer.Attributes["stack"].Value) / 100m;

                    // Searched in the raw text, with the attribute order exactly type then seat.
                    // For seat 3 the search string is <action type="sitout" seat="3", and the
                    // closing quote stops seat 3 from matching seat 30.
                    if (Hand.Contains("<action type=\"sitout\" seat=\"" + playerSeat + "\""))
                    {
                        continue; // <sitout>true</sitout> in Actions.
                    }

                    tDetail.Append("<DetailLine PlayerName=\"" + playerName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Seat\" SeatNumber=\"" + playerSeat + "\"" + " StackSize=\"" + stackSize + "\"/>\n");
                    PlayerSeat pSeat = new PlayerSeat();

                    pSeat.PlayerName = playerName;
                    pSeat.StackSize = stackSize;
                    // Only players that reach this point add to the stack total used for
                    // tournament sizing.
                    totPotAmt += pSeat.StackSize;
                    pSeat.SeatNumber = playerSeat;

                    playerSeatByNum.Add(playerSeat, pSeat);
                    tPlayerStack.Add(playerName, pSeat.StackSize);
                    tPlayerRaiseAmt.Add(playerName, 0);
                    tPlayerPotAmt.Add(playerName, 0);
                }
                catch
                {
                }
            }

            // Now scan each Round for an Actions tag to search.
            foreach (XmlNode ndActions in ndRounds)
            {
                // Actions are processed across all rounds in document order. The blind, street and
                // board flags depend on that order.
                XmlNodeList ndAction = ndActions.SelectNodes("actions/action");
                foreach (XmlNode ndThis in ndAction)
                {
                    int tActSeat = 0;
                    string tActType = null;
                    decimal tActAmt = 0;
                    decimal tActDead = 0;
                    string tActPName = "";
                    // TryParse leaves 0 when a value is absent or unparsable. A seat of 0 gives an
                    // empty name, and a bad amount becomes 0 after scaling.
                    if (ndThis.Attributes["seat"] != null) Int32.TryParse(ndThis.Attributes["seat"].Value, out tActSeat);
                    if (ndThis.Attributes["type"] != null) tActType = ndThis.Attributes["type"].Value;
                    if (ndThis.Attributes["amount"] != null)
                    {
                        Decimal.TryParse(ndThis.Attributes["amount"].Value, out tActAmt); tActAmt /= 100m;
                    }
                    if (ndThis.Attributes["deadamount"] != null)
                    {
                        Decimal.TryParse(ndThis.Attributes["deadamount"].Value, out tActDead); tActDead /= 100m;
                    }
                    // When the seat is unknown the name stays empty. Dictionary lookups with it
                    // throw inside the try below, which drops amount-bearing actions, while fold
                    // and check are still written with an empty name.
                    if (tActSeat > 0) if (playerSeatByNum.ContainsKey(tActSeat)) tActPName = playerSeatByNum[tActSeat].PlayerName;
                    string tActPNameXml = tActPName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
                    // Actions without a type produce no detail line.
                    if (tActType == null)
                    {
                        continue; // Null.  This failed, probably a pocket card line.
                    }
                    try
                    {
                        switch (tActType)
                        {
                            // Card values are concatenated with no separator. Each board deal
                            // first resets the per-street amounts, then takes the next unused
                            // street label. A fourth board deal sets IsError, which later makes
                            // the method return an empty string.
                            case "deal_to_board": //deal board cards
                                XmlNodeList ndCards01 = ndThis.SelectNodes("cards/card/@value");
                                string tCards = "";
                                foreach (XmlNode ndCard in ndCards01)
                                {
                                    XmlNode ndCard1 = (ndCard as XmlNode);
                                    tCards += ndCard1.Value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
                                }
                                ZeroOutPlayerPutIn(tPlayerRaiseAmt);

                                if (flopDesc == false)
                                {
                                    tDetail.Append("<DetailLine Action=\"DealingFlop\" Cards=\"" + tCards + "\" />\n");
                                    flopDesc = true;
                                }
                                else if (turnDesc == false)
                                {
                                    tDetail.Append("<DetailLine Action=\"DealingTurn\" Cards=\"" + tCards + "\" />\n");
                                    turnDesc = true;
                                }
                                else if (riverDesc == false)
                                {
                                    tDetail.Append("<DetailLine Action=\"DealingRiver\" Cards=\"" + tCards + "\" />\n");
                                    riverDesc = true;
                                }
                                else
                                {
                                    thd.IsError = true;
                                }
                                break;
                            // Writes one DealingDownCards line for each deal_to_player action, and
                            // a HeroCards line only when that action lists card values.
                            case "deal_to_player":
                                XmlNodeList ndCards = ndThis.SelectNodes("cards/card/@value");
                                string tCards2 = "";
                                foreach (XmlNode ndCard in ndCards)
                                {
                                    XmlNode ndCard1 = (ndCard as XmlNode);
                                    tCards2 += ndCard1.Value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
                                }
                                closedCards = true;
                                tDetail.Append("<DetailLine Action=\"DealingDownCards\" />\n");
                                if (tCards2 != "")
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"HeroCards\" Cards=\"" + tCards2 + "\" />\n");
                                break;
                            case "smallblind":
                                // The posted amount replaces the header small blind for cash
                                // games, or for tournaments whose header value is zero. This does
                                // not happen when the post equals the player's whole starting
                                // stack: a player with 0.10 left who posts 0.10 leaves the header
                                // value as it was.
                                if ((thd.IsTourney == false || thd.SmallBlindAmount == 0) && tActAmt != tPlayerStack[tActPName])
                                {
                                    thd.SmallBlindAmount = tActAmt; //assign SB if none exists already. P.S tournaments don't show the new blinds in hand histories only in tourneys
                                }

                                tPlayerPotAmt[tActPName] += tActAmt;
                                // Only the first small blind counts toward the street total. Later
                                // ones go to the pot only and are written as dead money.
                                if (gotSB)
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedDead\" Amount=\"" + tActAmt + "\"/>\n");
                                }
                                else
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedSB\" Amount=\"" + tActAmt + "\"/>\n");
                                    tPlayerRaiseAmt[tActPName] += tActAmt;
                                    gotSB = true;
                                }
                                blindsPosted = true;
                                break;
                            case "bigblind":
                                // Same replacement rule as the small blind, using the big blind
                                // header value.
                                if ((thd.IsTourney == false || thd.BigBlindAmount == 0) && tActAmt != tPlayerStack[tActPName])
                                {
                                    thd.BigBlindAmount = tActAmt;
                                }

                                // Every big blind post counts toward both the street and hand
                                // totals. The first is written as the big blind and later ones as
                                // extra blinds.
                                tPlayerRaiseAmt[tActPName] += tActAmt; //Would typically be a raise
                                tPlayerPotAmt[tActPName] += tActAmt;

                                if (gotBB == false)
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedBB\" Amount=\"" + tActAmt + "\"/>\n");
                                    gotBB = true;
                                }
                                else
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedBlind\" Amount=\"" + tActAmt + "\"/>\n");
                                }
                                // Only a separate PostedDead line is written for the dead part; it
                                // is not added to either total.
                                if (tActDead > 0)
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedDead\" Amount=\"" + tActDead + "\"/>\n");
                                }
                                blindsPosted = true;
                                break;
                            case "ante":
                                // Antes go into the hand total but not the street total, so they
                                // do not count toward matching bets on the street.
                                tPlayerPotAmt[tActPName] += tActAmt;
                                tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedAnte\" Amount=\"" + tActAmt + "\"/>\n");
                                break;
                            case "dead":
                                // A "dead" action's amount counts toward both totals, and its
                                // deadamount only adds a PostedDead line.
                                tPlayerRaiseAmt[tActPName] += tActAmt;
                                tPlayerPotAmt[tActPName] += tActAmt;
                                if (tActAmt > 0)
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedBlind\" Amount=\"" + tActAmt + "\"/>\n");
                                }
                                if (tActDead > 0)
                                {
                                    tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"PostedDead\" Amount=\"" + tActDead + "\"/>\n");
                                }
                                break;
                            case "fold":
                                tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"Folds\"/>\n");
                                break;
                            case "check":
                                tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"Checks\"/>\n");
                                break;
                            case "call":
                                // Call, bet, betto, raise and raiseto all add their amount
                                // unchanged to both the street and hand totals.
                                tPlayerRaiseAmt[tActPName] += tActAmt;
                                tPlayerPotAmt[tActPName] += tActAmt;
                                tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"Calls\" Amount=\"" + tActAmt + "\"/>\n");
                                break;
                            case "bet":
                            case "betto":
                                tPlayerRaiseAmt[tActPName] += tActAmt;
                                tPlayerPotAmt[tActPName] += tActAmt;
                                tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"Bets\" Amount=\"" + tActAmt + "\"/>\n");
                                break;
                            case "raise":
                            case "raiseto":
                                tPlayerRaiseAmt[tActPName] += tActAmt;
                                tPlayerPotAmt[tActPName] += tActAmt;
                                tDetail.Append("<DetailLine PlayerName=\"" + tActPNameXml + "\" Action=\"Raises\" Amount=\"" + tActAmt + "\"/>\n");
                                break;
                            // Sit-outs produce no detail line; the player was already left out
                            // when seats were read.
                            case "sitout":
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Find all the actual winners.
            foreach (XmlNode ndWinner in ndWinners)
            {
                // A winner whose seat was never seated throws on the map lookup and is skipped by
                // the catch.
                try
                {
                    if (ndWinner.Attributes["seat"] == null) continue;
                    if (ndWinner.Attributes["amount"] == null) continue;
                    int tWinSeat = Int32.Parse(ndWinner.Attributes["seat"].Value);
                    decimal tWinAmt = Decimal.Parse(ndWinner.Attributes["amount"].Value) / 100m;
                    string tWinPName = playerSeatByNum[tWinSeat].PlayerName;

                    tDetail.Append("<DetailLine PlayerName=\"" + tWinPName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Wins\" Amount=\"" + tWinAmt + "\"/>\n");
                    // Winnings are added per name, so a player winning a main pot of 4.00 and a
                    // side pot of 1.50 ends with 5.50 here. Each pot still gets its own Wins line.
                    if (!finishLookup.ContainsKey(tWinPName))
                    {
                        finishLookup.Add(tWinPName, 0);
                    }
                    finishLookup[tWinPName] += tWinAmt;
                }
                catch
                {
                }
            }

            // Find any hole cards shown.
            foreach (XmlNode ndShowing in ndShowDown)
            {
                try
                {
                    // A showdown entry for an unknown seat or with no seat attribute is skipped. A
                    // Shows line is written only when card values are present.
                    int tShowSeat = Int32.Parse(ndShowing.Attributes["seat"].Value);
                    string tShowPName = playerSeatByNum[tShowSeat].PlayerName;
                    XmlNodeList ndCards01 = ndShowing.SelectNodes("cards/card/@value");
                    string tCards = "";
                    foreach (XmlNode ndCard in ndCards01)
                    {
                        XmlNode ndCard1 = (ndCard as XmlNode);
                        tCards += ndCard1.Value.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;");
                    }

                    if (tCards != "")
                        tDetail.Append("<DetailLine PlayerName=\"" + tShowPName.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"Shows\" Cards=\"" + tCards + "\"/>\n");
                }
                catch
                {
                }
            }

            if (thd.IsTourney)
            {

                // The tournament type is guessed from the table name only while it is still empty.
                // The second match sets fixed tables, size, buy-in and fee in one step.
                if (thd.TourneyType == "")
                {
                    if (thd.TableName.Contains("Double or Nothing")) thd.TourneyType = "Double or Nothing";
                    else if (thd.TableName.Contains("300K Guaranteed"))
                    {
                        thd.TourneyType = "300K Guaranteed";
                        thd.TourneyTables = 3;
                        thd.TourneySize = 1600;
                        thd.TourneyBuyin = 200;
                        thd.TourneyEntryFee = 15;
                    }
                }

                // Tournaments default to a single table when nothing set a table count.
                if (thd.TourneyTables == 0) thd.TourneyTables = 1;

                // Only the default or unset speed is re-derived from the name. "Hyper Turbo" is
                // tested before "Turbo" because the longer name also contains the shorter one.
                if (thd.TourneySpeed == 0 || thd.TourneySpeed == 2)
                {
                    if (thd.TableName.Contains("Speed")) thd.TourneySpeed = 1;
                    else if (thd.TableName.Contains("Hyper Turbo"))
                    {
                        thd.TourneySpeed = 3;
                        thd.TourneyType = "Hyper Turbo";
                    }
                    else if (thd.TableName.Contains("Turbo")) thd.TourneySpeed = 1;
                    else thd.TourneySpeed = 2;
                }

                // The field size is inferred from the summed starting stacks. An exact total of
                // 8000 forces ten players on one table. Otherwise the stack total is divided by
                // 500 for the hyper turbo type or by 2000 for the others, and the result is used
                // only when it is larger than the current size.
                if (totPotAmt == 8000)
                {
                    thd.TourneySize = 10;
                    thd.TourneyTables = 1;
                }
                else if (thd.TourneyType == "Hyper Turbo" && Convert.ToInt16(totPotAmt / 500) > thd.TourneySize)
                {
                    thd.TourneySize = Convert.ToInt16(totPotAmt / 500);
                    if (thd.TourneySize > 20) thd.TourneyTables = 3;
                    else if (thd.TourneySize > 10) thd.TourneyTables = 2;
                }
                else if (Convert.ToInt16(totPotAmt / 2000) > thd.TourneySize && thd.TourneyType != "300K Guaranteed")
                {
                    thd.TourneySize = Convert.ToInt16(totPotAmt / 2000);
                    if (thd.TourneySize > 20) thd.TourneyTables = 3;
                    else if (thd.TourneySize > 10) thd.TourneyTables = 2;
                }

                // On multi-table events, a buy-in of exactly 0.85 with a fee of 0.15 is replaced
                // by 0.80 and 0.20.
                if (thd.TourneyTables > 1 && thd.TourneyBuyin == 0.85m && thd.TourneyEntryFee == 0.15m)
                {
                    thd.TourneyBuyin = 0.80m;
                    thd.TourneyEntryFee = 0.20m;
                }

                // The name test ignores case, but the event-number extraction below searches the
                // original name as written.
                if ((thd.TableName.ToLower().Contains("pokerfest") || thd.TableName.ToLower().Contains("poker fest")))
                {
                    try
                    {
                        string tName = ndTNum.Attributes["name"].Value; int tEvt = 0;
                        // The event number is the text after "#" or after "event " up to the next
                        // space. If that text is not a number, tEvt stays 0 and no lookup is made.
                        if (tName.Contains("#")) int.TryParse(CommonFunctions.GetBetween(tName, "#", " ", false), out tEvt);
                        else if (tName.Contains("event ")) int.TryParse(CommonFunctions.GetBetween(tName, "event ", " ", false), out tEvt);

                        if (tEvt > 0)
                        {
                            // PokerFest2Events is treated as a table of three-column rows: event
                            // number, buy-in and fee. Length / 3 is the row count, and the scan
                            // also stops at the first row whose event number is 0. The first match
                            // sets buy-in, fee and three tables.
                            for (int row = 0; row < (PokerFest2Events.Length / 3) && PokerFest2Events[row, 0] != 0; row++)
                            {
                                if (PokerFest2Events[row, 0] == tEvt)
                                {
                                    thd.TourneyBuyin = PokerFest2Events[row, 1];
                                    thd.TourneyEntryFee = PokerFest2Events[row, 2];
                                    thd.TourneyTables = 3;
                                    break;
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }

                // Receives starting stacks, total contributions and winnings, and returns places
                // keyed by player name. An empty result means no tournament lines are written for
                // this hand.
                Dictionary<string, int> finishes = CommonFunctions.GetCalculatedFinishes(tPlayerStack, tPlayerPotAmt, finishLookup);

                if (finishes.Count > 0)
                {
                    // A buy-in of 0.01 or less is treated as a freeroll, so the finished lines
                    // below carry no winnings lines.
                    if (thd.TourneyBuyin <= 0.01m)
                    {
                        // Freeroll
                    }
                    else if (thd.TourneyType == "Double or Nothing" && finishes.ContainsValue(thd.TourneySize / 2 + 1))
                    {
                        foreach (KeyValuePair<string, decimal> kvp in tPlayerStack)
                        {
                            if (!finishes.ContainsKey(kvp.Key))
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 2) + "\"/>\n");
                            }
                        }
                    }

                    // Each placed player gets a TourneyFinished line with their place, then at
                    // most one payout branch applies: double or nothing, a ten-player single
                    // table, a six-player single table, a heads-up table, or zero winnings.
                    foreach (KeyValuePair<string, int> kvp in finishes)
                    {
                        tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"" + kvp.Value + "\"/>\n");
                        if (thd.TourneyBuyin <= 0.01m)
                        {
                            // Freeroll
                        }
                        else if (thd.TourneyType == "Double or Nothing" && kvp.Value <= 6)
                        {
                            if (kvp.Value < 6)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyFinished\" Amount=\"1\"/>\n");
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 2) + "\"/>\n");
                            }
                        }
                        else if (thd.TourneyTables == 1 && kvp.Value < 4 && thd.TourneySize == 10)
                        {
                            if (kvp.Value == 1)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 5) + "\"/>\n");
                            }
                            else if (kvp.Value == 2)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 3) + "\"/>\n");
                            }
                            else if (kvp.Value == 3)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 2) + "\"/>\n");
                            }
                            else tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (thd.TourneyTables == 1 && kvp.Value < 3 && thd.TourneySize == 6)
                        {
                            if (kvp.Value == 1)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 3.6m) + "\"/>\n");
                            }
                            else if (kvp.Value == 2)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 2.4m) + "\"/>\n");
                            }
                            else tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else if (thd.TourneyTables == 1 && kvp.Value < 2 && thd.TourneySize == 2)
                        {
                            if (kvp.Value == 1)
                            {
                                tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"" + (thd.TourneyBuyin * 2) + "\"/>\n");
                            }
                            else tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");
                        }
                        else tDetail.Append("<DetailLine PlayerName=\"" + kvp.Key.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;") + "\" Action=\"TourneyWinnings\" Amount=\"0\"/>\n");

                    }
                }
            }

            // A hand with no big blind or no game number is flagged as an error. This check runs
            // after the tournament section, so all of that work is discarded when it fails.
            if (thd.BigBlindAmount == 0 || thd.GameNumber == "") thd.IsError = true;
            if (thd.IsError)
            {
                // The error result is an empty string, which is different from the SKIP_HAND and
                // INVALID_GAME sentinels.
                return "";
            }

            // Inside a rake-free window the fee is folded into the buy-in and set to zero. The
            // comparisons are strict, so hands exactly at a window's start or end are not changed.
            // The second window applies only to multi-table events.
            if (thd.IsTourney && thd.HandDate > RakeFreeStart && thd.HandDate < RakeFreeEnd)
            {
                thd.TourneyBuyin = thd.TourneyBuyin + thd.TourneyEntryFee;
                thd.TourneyEntryFee = 0;
            }
            else if (thd.IsTourney && thd.TourneyTables > 1 && thd.HandDate > RakeFreeStart2 && thd.HandDate < RakeFreeEnd2)
            {
                thd.TourneyBuyin = thd.TourneyBuyin + thd.TourneyEntryFee;
                thd.TourneyEntryFee = 0;
            }

            // A tournament with no buy-in gets the configured default split into buy-in and rake.
            // The payout lines above were already written using the zero value, so they carry no
            // winnings.
            if (thd.IsTourney && thd.TourneyBuyin == 0)
            {
                thd.TourneyBuyin = Configuration.DefaultTourneyTotalBuyin - Configuration.DefaultTourneyRake;
                thd.TourneyEntryFee = Configuration.DefaultTourneyRake;
            }

            // Applied only while the sub-site is still undefined. A non-DotCom default is used
            // only for non-USD tables; every other case becomes DotCom.
            if (thd.SubSite == SubSiteType.Undefined)
            {
                if (Configuration.DefaultSubSiteParty != SubSiteType.DotCom && thd.Currency != CurrencyType.Currency_USD) thd.SubSite = Configuration.DefaultSubSiteParty;
                else thd.SubSite = SubSiteType.DotCom;
            }

            StringBuilder tXmlStr = new StringBuilder();
            // XmlWriter escapes attribute values written through WriteAttributeString. Decimal
            // values are formatted under the culture set at the top.
            XmlWriter tXml = XmlWriter.Create(tXmlStr);

            tXml.WriteStartDocument();
            tXml.WriteStartElement("HandDetails");
            tXml.WriteAttributeString("SiteName", thd.SiteName);
            tXml.WriteAttributeString("GameNumber", thd.GameNumber);
            tXml.WriteAttributeString("PokerGame", CommonFunctions.GetPokerGameString(thd.ThePokerGame));
            tXml.WriteAttributeString("PokerGameType", CommonFunctions.GetPokerGameTypeString(thd.ThePokerGameType));
            tXml.WriteAttributeString("BigBlindAmount", thd.BigBlindAmount.ToString());
            tXml.WriteAttributeString("SmallBlindAmount", thd.SmallBlindAmount.ToString());
            tXml.WriteAttributeString("Ante", thd.Ante.ToString());
            // The pattern gives an abbreviated English month name, a two-digit day, a comma with
            // no space before the year, and 24-hour time.
            tXml.WriteAttributeString("HandDate", thd.HandDate.ToString("MMM dd,yyyy HH:mm:ss"));
            tXml.WriteAttributeString("TableName", thd.TableName);
            tXml.WriteAttributeString("RealMoney", thd.IsRealMoney.ToString());
            tXml.WriteAttributeString("IsTourney", thd.IsTourney.ToString());
            tXml.WriteAttributeString("TourneyBuyin", thd.TourneyBuyin.ToString());
            tXml.WriteAttributeString("TourneyEntryFee", thd.TourneyEntryFee.ToString());
            tXml.WriteAttributeString("TourneyNumber", thd.TourneyNumber);
            tXml.WriteAttributeString("TourneyType", thd.TourneyType);
            tXml.WriteAttributeString("TourneyTables", thd.TourneyTables.ToString());
            tXml.WriteAttributeString("TourneySpeed", thd.TourneySpeed.ToString());
            // TourneySize is left out when it is zero, which covers cash games and tournaments
            // whose size was never found.
            if (thd.TourneySize > 0) tXml.WriteAttributeString("TourneySize", thd.TourneySize.ToString());
            tXml.WriteAttributeString("ButtonSeat", thd.ButtonSeat.ToString());
            tXml.WriteAttributeString("Currency", CommonFunctions.GetCurrencyString(thd.Currency));
            tXml.WriteAttributeString("MaxSeats", thd.MaxTableSeats.ToString());
            // The sub-site is written as its numeric enum value, not its name.
            tXml.WriteAttributeString("SubSite", ((int)thd.SubSite).ToString());
            // WriteRaw inserts the collected fragments with no escaping or checking. Output stays
            // well formed only because each value in them was escaped when it was appended.
            tXml.WriteRaw("\n<DetailLines>\n");
            tXml.WriteRaw(tDetail.ToString());
            tXml.WriteRaw("</DetailLines>");
            tXml.WriteEndElement();
            tXml.WriteEndDocument();
            // Flush and Close push the buffered output into the StringBuilder. Reading it before
            // they run could return incomplete text.
            tXml.Flush();
            tXml.Close();
            return tXmlStr.ToString();
        }
    }
}

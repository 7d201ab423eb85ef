/*
 * Represents one stored poker hand row and loads lists of such rows from PostgreSQL through the
 * gateway, building each SQL text from string-table pieces, application settings and caller flags.
 * Every loader opens its own gateway, reads rows into records (mostly through ReadHand) and closes
 * the connection. LoadHandsBetween, LoadHandsWithTotal and LoadFilteredHands then pass the list to
 * ResolveActionCodes, which queries again for each hand to fill action labels, profit, pot, table
 * and seat. The card-image half shares static state: the static constructor binds CardSheet,
 * GetCardImage cuts cards from it, and LoadCardImages must run before BuildHandImage, which reads
 * the cached images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AppConfiguration;
using CalleDor._5Limit.Properties;
using Localization;
using Npgsql;
using StatisticsReports;
using Database = DataAccess2.PostgresGateway;

namespace PokerHistory
{
    /// <summary>
    /// Almost all values are kept as text exactly as read from the reader, so numeric ones such as
    /// NetAmountWon, BigBlind, SklanskyBucks and the card numbers are parsed where they are used,
    /// and a parse failure surfaces there rather than at load time.
    /// </summary>
    internal class PokerHandRecord
    {
        private string pokerHandId;
        private string sessionId;
        private string playerName;
        /// <summary>
        /// Set only by ReadHand, from comparing the name at the start of the hand text with the
        /// player name; stays false when that comparison cannot be made.
        /// </summary>
        private bool isHeroWinner;
        /// <summary>
        /// Filled by ReadHand from the TablePositionType_ID column, and LoadHand puts it into its
        /// query text twice.
        /// </summary>
        private string owner;
        private string streetWentAllin;
        private string handTimeStamp;
        private string gameTypeDescription;
        private string pokerGame;
        /// <summary>
        /// Hole cards hold card numbers 1..52 as text; GetHandKey parses only the first two.
        /// </summary>
        private string holeCardOne;
        private string holeCardTwo;
        private string holeCardThree;
        private string holeCardFour;
        /// <summary>
        /// Board cards are card numbers as text; ResolveActionCodes treats "0" on the flop, turn or
        /// river as a street that was not dealt, and BuildHandImage returns a 1x1 image when any
        /// card passed to it is "0".
        /// </summary>
        private string flopCard1int;
        private string flopCardTwo;
        private string flopCardThree;
        private string turnCardint;
        private string riverCardint;
        private string preFlopPlayerActionTypeId;
        /// <summary>
        /// Filled by ReadHand from showedHand, shownString and winningString; ResolveActionCodes
        /// sends these, with the preflop and position codes, as lookup keys and matches the
        /// returned CodeId values against them.
        /// </summary>
        private string flopKey;
        private string turnKey;
        private string riverKey;
        private string action;
        private string preFlopPlayerActionType;
        private string flopPlayerActionType;
        private string turnPlayerActionType;
        private string riverPlayerActionType;
        /// <summary>
        /// Computed only in ResolveActionCodes, from SklanskyBucks and NetAmountWon divided by 100;
        /// stays 0 when SklanskyBucks is not numeric or when no lookup row came back for the hand.
        /// </summary>
        private double profit;
        /// <summary>
        /// Read as text from the NetAmountWon column; LoadPositionHands instead writes a figure it
        /// computes from BigBlind and TotalPotCents.
        /// </summary>
        private string netAmountWon;
        private string bigBlind;
        private string positionTypeId;
        private string preflopKey;
        private string positionType;
        private string preflopAction;
        private string riverAction;
        /// <summary>
        /// Read from EquityBucketBackup; ResolveActionCodes copies it to Action only when it is "B"
        /// or "A".
        /// </summary>
        private string actionKey;
        private string sklanskyBucks;
        private string equityPct;
        /// <summary>
        /// Text whose leading name decides isHeroWinner, and from which ResolveActionCodes cuts pot
        /// size, table name and seat number by fixed offsets.
        /// </summary>
        private string handText;
        private string tableName;
        private string seatNumber;
        private string potSize;
        /// <summary>
        /// LoadPositionHands stores the trimmed PokerHand_ID column here, not card text.
        /// </summary>
        private string playerCards;
        /// <summary>
        /// These public flags are set only by LoadFilteredHands and LoadPositionHands, each true
        /// only when its column holds one exact code; stake is parsed from the EquityPct column by
        /// those loaders and by LoadResultsWithLossCount.
        /// </summary>
        public bool isFlopSeen;
        public bool isShowdown;
        public bool isButton;
        public bool isRaised;
        public bool isSmallBlindPosted;
        public double stake;
        /// <summary>
        /// Holds the trimmed StartTimestamp column in records from LoadResultsWithLossCount.
        /// </summary>
        public string seat;
        private bool isTournamentHand;
        /// <summary>
        /// Null until LoadCardImages runs; afterwards index i holds the image of card i+1, which is
        /// how BuildHandImage indexes it.
        /// </summary>
        private static Image[] cardImages;
        public static Bitmap CardSheet;

        /// <summary>
        /// A static constructor runs before any static member is used, so CardSheet is set before
        /// GetCardImage clones from it; since the field is public, it can still be reassigned
        /// later.
        /// </summary>
        static PokerHandRecord()
        {
            CardSheet = Resources.Cards31;
        }

        public string PokerHand_ID
        {
            get { return pokerHandId; }
            set { pokerHandId = value; }
        }

        public string GetSessionId()
        {
            return sessionId;
        }

        public void SetSessionId(string e)
        {
            sessionId = e;
        }

        public string GetPlayerName()
        {
            return playerName;
        }

        public void SetPlayerName(string e)
        {
            playerName = e;
        }

        public bool GetIsHeroWinner()
        {
            return isHeroWinner;
        }

        public void SetIsHeroWinner(bool e)
        {
            isHeroWinner = e;
        }

        public string GetOwner()
        {
            return owner;
        }

        public void SetOwner(string e)
        {
            owner = e;
        }

        public string StreetWentAllin
        {
            get { return streetWentAllin; }
            set { streetWentAllin = value; }
        }

        public string HandTimeStamp
        {
            get { return handTimeStamp; }
            set { handTimeStamp = value; }
        }

        public string GameTypeDescription
        {
            get { return gameTypeDescription; }
            set { gameTypeDescription = value; }
        }

        public string PokerGame
        {
            get { return pokerGame; }
            set { pokerGame = value; }
        }

        public string GetHoleCardOne()
        {
            return holeCardOne;
        }

        public void SetHoleCardOne(string e)
        {
            holeCardOne = e;
        }

        public string GetHoleCardTwo()
        {
            return holeCardTwo;
        }

        public void SetHoleCardTwo(string e)
        {
            holeCardTwo = e;
        }

        public string GetHoleCardThree()
        {
            return holeCardThree;
        }

        public void SetHoleCardThree(string e)
        {
            holeCardThree = e;
        }

        public string GetHoleCardFour()
        {
            return holeCardFour;
        }

        public void SetHoleCardFour(string e)
        {
            holeCardFour = e;
        }

        public string FlopCard1int
        {
            get { return flopCard1int; }
            set { flopCard1int = value; }
        }

        public string GetFlopCardTwo()
        {
            return flopCardTwo;
        }

        public void SetFlopCardTwo(string e)
        {
            flopCardTwo = e;
        }

        public string GetFlopCardThree()
        {
            return flopCardThree;
        }

        public void SetFlopCardThree(string e)
        {
            flopCardThree = e;
        }

        public string TurnCardint
        {
            get { return turnCardint; }
            set { turnCardint = value; }
        }

        public string RiverCardint
        {
            get { return riverCardint; }
            set { riverCardint = value; }
        }

        public string PreFlopPlayerActionType_ID
        {
            get { return preFlopPlayerActionTypeId; }
            set { preFlopPlayerActionTypeId = value; }
        }

        public string GetFlopKey()
        {
            return flopKey;
        }

        public void SetFlopKey(string e)
        {
            flopKey = e;
        }

        public string GetTurnKey()
        {
            return turnKey;
        }

        public void SetTurnKey(string e)
        {
            turnKey = e;
        }

        public string GetRiverKey()
        {
            return riverKey;
        }

        public void SetRiverKey(string e)
        {
            riverKey = e;
        }

        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        public string PreFlopPlayerActionType
        {
            get { return preFlopPlayerActionType; }
            set { preFlopPlayerActionType = value; }
        }

        public string FlopplayerActionType
        {
            get { return flopPlayerActionType; }
            set { flopPlayerActionType = value; }
        }

        public string TurnplayerActionType
        {
            get { return turnPlayerActionType; }
            set { turnPlayerActionType = value; }
        }

        public string RiverplayerActionType
        {
            get { return riverPlayerActionType; }
            set { riverPlayerActionType = value; }
        }

        public double GetProfit()
        {
            return profit;
        }

        public void SetProfit(double e)
        {
            profit = e;
        }

        public string NetAmountWon
        {
            get { return netAmountWon; }
            set { netAmountWon = value; }
        }

        public string BigBlind
        {
            get { return bigBlind; }
            set { bigBlind = value; }
        }

        public string PositionType_ID
        {
            get { return positionTypeId; }
            set { positionTypeId = value; }
        }

        public string GetPreflopKey()
        {
            return preflopKey;
        }

        public void SetPreflopKey(string e)
        {
            preflopKey = e;
        }

        public string PositionType
        {
            get { return positionType; }
            set { positionType = value; }
        }

        public string Preflopaction
        {
            get { return preflopAction; }
            set { preflopAction = value; }
        }

        public string GetRiverAction()
        {
            return riverAction;
        }

        public void SetRiverAction(string e)
        {
            riverAction = e;
        }

        public string GetActionKey()
        {
            return actionKey;
        }

        public void SetActionKey(string e)
        {
            actionKey = e;
        }

        public string SklanskyBucks
        {
            get { return sklanskyBucks; }
            set { sklanskyBucks = value; }
        }

        public string EquityPct
        {
            get { return equityPct; }
            set { equityPct = value; }
        }

        public string GetHandText()
        {
            return handText;
        }

        public void SetHandText(string e)
        {
            handText = e;
        }

        public string GetTableName()
        {
            return tableName;
        }

        public void SetTableName(string e)
        {
            tableName = e;
        }

        public string GetSeatNumber()
        {
            return seatNumber;
        }

        public void SetSeatNumber(string e)
        {
            seatNumber = e;
        }

        public string GetPotSize()
        {
            return potSize;
        }

        public void SetPotSize(string e)
        {
            potSize = e;
        }

        public string GetPlayerCards()
        {
            return playerCards;
        }

        public void SetPlayerCards(string e)
        {
            playerCards = e;
        }

        public bool GetIsTournamentHand()
        {
            return isTournamentHand;
        }

        public void SetIsTournamentHand(bool e)
        {
            isTournamentHand = e;
        }

        /// <summary>
        /// Reads at most one row. The query is built from owner (twice), session id and hand id,
        /// and if no row matches, the caller gets a fresh record whose fields are all null or
        /// default rather than a null reference. Action labels are not resolved here.
        /// </summary>
        public PokerHandRecord LoadHand()
        {
            Database sql = new Database();
            string dmlq = StringTable.a4hP92QMpn(251348) + GetOwner() + StringTable.a4hP92QMpn(253246) + GetOwner() + StringTable.a4hP92QMpn(253288) + GetSessionId() + StringTable.a4hP92QMpn(253334) + PokerHand_ID + StringTable.a4hP92QMpn(253380);
            // Removes every occurrence of one fixed piece from the finished query text; the other
            // loaders do the same after building their queries, some of them only when IsRunning
            // is false.
            dmlq = dmlq.Replace(StringTable.a4hP92QMpn(253550), "");
            var reader = sql.ExecuteReader(dmlq);
            var hh = new PokerHandRecord();
            if (reader.Read())
                hh = ReadHand(reader);
            // Reader and connection are closed before returning, so the returned record holds no
            // database resources.
            reader.Close();
            sql.CloseConnection();
            return hh;
        }

        /// <summary>
        /// Maps the current reader row into a new record without advancing the reader. The four
        /// columns wrapped in try blocks may be absent from a result set: the reader's indexer
        /// throws for an unknown column name, and those fields then stay null. Every other column
        /// named here must exist, or the exception goes to the caller.
        /// </summary>
        public static PokerHandRecord ReadHand(NpgsqlDataReader reader)
        {
            var hn = new PokerHandRecord();
            hn.PokerHand_ID = reader["PokerHand_ID"].ToString();
            try
            {
                hn.SetSessionId(reader["Room"].ToString());
            }
            catch
            {
            }
            try
            {
                hn.SetPlayerName(reader["Username"].ToString());
            }
            catch
            {
            }
            try
            {
                hn.SetOwner(reader["TablePositionType_ID"].ToString());
            }
            catch
            {
            }
            try
            {
                hn.SetSeatNumber(reader["SeatNumber"].ToString());
            }
            catch
            {
            }
            hn.PreFlopPlayerActionType_ID = reader["PreFlopPlayerActionType_ID"].ToString();
            hn.StreetWentAllin = reader["StreetWentAllin"].ToString();
            hn.HandTimeStamp = reader["HandTimeStamp"].ToString();
            hn.GameTypeDescription = reader["GameTypeDescription"].ToString();
            hn.PokerGame = reader["PokerGame"].ToString();
            hn.SetHoleCardOne(reader["HomeCard1"].ToString());
            hn.SetHoleCardTwo(reader["HomeCard2"].ToString());
            hn.SetHoleCardThree(reader["HomeCard3"].ToString());
            hn.SetHoleCardFour(reader["HomeCard4"].ToString());
            hn.FlopCard1int = reader["FlopCard1int"].ToString();
            hn.SetFlopCardTwo(reader["FlopCard2int"].ToString());
            hn.SetFlopCardThree(reader["FlopCard3int"].ToString());
            hn.TurnCardint = reader["TurnCardint"].ToString();
            hn.RiverCardint = reader["RiverCardint"].ToString();
            // The three street keys come from columns with unrelated names; ResolveActionCodes
            // later uses them as the flop, river and turn lookup codes.
            hn.SetFlopKey(reader["showedHand"].ToString());
            hn.SetTurnKey(reader["shownString"].ToString());
            hn.SetRiverKey(reader["winningString"].ToString());
            hn.NetAmountWon = reader["NetAmountWon"].ToString();
            hn.BigBlind = reader["BigBlind"].ToString();
            hn.PositionType_ID = reader["PositionType_ID"].ToString();
            // PreFlopPositionType goes to preflopKey and FlopPositionType to riverAction; of the
            // two, only preflopKey is used by ResolveActionCodes.
            hn.SetPreflopKey(reader["PreFlopPositionType"].ToString());
            hn.SetRiverAction(reader["FlopPositionType"].ToString());
            hn.SetActionKey(reader["EquityBucketBackup"].ToString());
            hn.SklanskyBucks = reader["SklanskyBucks"].ToString();
            hn.EquityPct = reader["EquityPct"].ToString();
            hn.SetHandText(reader["ShowedString"].ToString());
            try
            {
                // Takes the text before the first " (" and compares it case-insensitively with the
                // player name: hand text "Player1 (..." with name "player1" sets true. With no "
                // (" present, IndexOf gives -1, Substring throws and the flag stays false; a null
                // name or hand text ends the same way.
                hn.SetIsHeroWinner(hn.GetHandText().Substring(0, hn.GetHandText().IndexOf(" (")).ToLower().Equals(hn.GetPlayerName().ToLower()));
            }
            catch
            {
            }
            return hn;
        }

        /// <summary>
        /// Loads every hand matched by the caller's SQL fragment within the date range, then
        /// resolves action codes. datefrom and dateto are formatted into the text with
        /// string.Format, forOppVillian picks one of two fixed pieces, and with IsExtended on and
        /// IsCompact off a piece plus PerformanceRecord.DefaultLimit is added.
        /// </summary>
        public static List<PokerHandRecord> LoadHandsBetween(string priorSqlStatement, bool forOppVillian, DateTime datefrom, DateTime dateto)
        {
            Database sql = new Database();
            string dateqry = StringTable.a4hP92QMpn(254520) + string.Format(StringTable.a4hP92QMpn(254610), datefrom) + StringTable.a4hP92QMpn(254660) + string.Format(StringTable.a4hP92QMpn(254754), dateto) + StringTable.a4hP92QMpn(254804);
            string vill = forOppVillian ? StringTable.a4hP92QMpn(255148) : StringTable.a4hP92QMpn(255052);
            // The schema name appears twice, the second time lowercased and with one piece
            // replaced; priorSqlStatement is inserted verbatim, so it must already be SQL text
            // that fits this position.
            string sqlStatement = StringTable.a4hP92QMpn(257504) + AppSettings.SchemaName + StringTable.a4hP92QMpn(259376) +
                                  AppSettings.SchemaName.ToLower().Replace(StringTable.a4hP92QMpn(259390), StringTable.a4hP92QMpn(259400)) +
                                  StringTable.a4hP92QMpn(259412) + priorSqlStatement + StringTable.a4hP92QMpn(259458) +
                                  (AppSettings.IsExtended && !AppSettings.IsCompact ? StringTable.a4hP92QMpn(259658) + PerformanceRecord.DefaultLimit : "") +
                                  StringTable.a4hP92QMpn(259694) + vill + StringTable.a4hP92QMpn(259702) + dateqry + StringTable.a4hP92QMpn(259708);
            sqlStatement = sqlStatement.Replace(StringTable.a4hP92QMpn(259770), "");
            List<PokerHandRecord> allHands = new List<PokerHandRecord>();
            var reader = sql.ExecuteReader(sqlStatement);
            while (reader.Read())
            {
                allHands.Add(ReadHand(reader));
            }
            reader.Close();
            sql.CloseConnection();
            // Runs after the connection is closed: ResolveActionCodes opens its own gateway and
            // sends one query per hand, so a list of n hands costs n further round trips.
            ResolveActionCodes(allHands);
            return allHands;
        }

        /// <summary>
        /// For each hand, sends one query built from six of its codes and walks the returned rows,
        /// copying each row's Action into whichever label field's key equals the row's CodeId. All
        /// the remaining work (the "Missed" defaults, the position and preflop switches, profit and
        /// hand-text parsing) sits inside that row loop, so a hand whose query returns no rows
        /// keeps all of those fields unset.
        /// </summary>
        private static void ResolveActionCodes(List<PokerHandRecord> allHands)
        {
            Database sql = new Database();
            string qry;
            NpgsqlDataReader reader = null;
            foreach (PokerHandRecord x in allHands)
            {
                // lk holds the keys in the order they go into the query; lk[1], the position code,
                // is queried, but its label comes from the switch on PositionType_ID below rather
                // than from a CodeId match.
                var lk = new[] { x.GetFlopKey(), x.PositionType_ID, x.GetPreflopKey(), x.PreFlopPlayerActionType_ID, x.GetRiverKey(), x.GetTurnKey() };
                qry = StringTable.a4hP92QMpn(259784) + x.GetFlopKey() +
                      StringTable.a4hP92QMpn(259888) + x.PositionType_ID +
                      StringTable.a4hP92QMpn(259894) + x.GetPreflopKey() +
                      StringTable.a4hP92QMpn(259900) + x.PreFlopPlayerActionType_ID +
                      StringTable.a4hP92QMpn(259906) + x.GetRiverKey() +
                      StringTable.a4hP92QMpn(259912) + x.GetTurnKey() +
                      StringTable.a4hP92QMpn(259918);
                reader = sql.ExecuteReader(qry);
                while (reader.Read())
                {
                    var action = reader["Action"].ToString();
                    var codeid = reader["CodeId"].ToString();
                    // Matches are tested independently, so one row can fill several labels when
                    // two keys share a code, and a later matching row overwrites an earlier one.
                    if (codeid.Equals(lk[0])) x.FlopplayerActionType = action;
                    if (codeid.Equals(lk[2])) x.Preflopaction = action;
                    if (codeid.Equals(lk[3])) x.PreFlopPlayerActionType = action;
                    if (codeid.Equals(lk[4])) x.RiverplayerActionType = action;
                    if (codeid.Equals(lk[5])) x.TurnplayerActionType = action;
                    // A street with a dealt card (its card text not "0") but no matched label yet
                    // gets "Missed"; because this runs once per row, a CodeId match on a later row
                    // still replaces it.
                    if ((x.FlopplayerActionType == null || x.FlopplayerActionType.Trim().Equals("")) && !x.FlopCard1int.Trim().Equals("0"))
                        x.FlopplayerActionType = "Missed";
                    if ((x.RiverplayerActionType == null || x.RiverplayerActionType.Trim().Equals("")) && !x.RiverCardint.Trim().Equals("0"))
                        x.RiverplayerActionType = "Missed";
                    if ((x.TurnplayerActionType == null || x.TurnplayerActionType.Trim().Equals("")) && !x.TurnCardint.Trim().Equals("0"))
                        x.TurnplayerActionType = "Missed";
                    // Each case copies its code unchanged, so only these six codes set
                    // PositionType; any other code leaves it as it was.
                    switch (x.PositionType_ID)
                    {
                        case "BT":
                            x.PositionType = "BT";
                            break;
                        case "BB":
                            x.PositionType = "BB";
                            break;
                        case "BTS":
                            x.PositionType = "BTS";
                            break;
                        case "BBTS":
                            x.PositionType = "BBTS";
                            break;
                        case "STS":
                            x.PositionType = "STS";
                            break;
                        case "OB":
                            x.PositionType = "OB";
                            break;
                    }
                    // These cases overwrite any label a CodeId match already gave Preflopaction;
                    // "LIMP" is the only key whose label differs from the key, becoming "Limp".
                    switch (x.GetPreflopKey())
                    {
                        case "RFI":
                            x.Preflopaction = "RFI";
                            break;
                        case "LIMP":
                            x.Preflopaction = "Limp";
                            break;
                        case "FO-BC":
                            x.Preflopaction = "FO-BC";
                            break;
                        case "FO-BRk":
                            x.Preflopaction = "FO-BRk";
                            break;
                        case "VS-RFI":
                            x.Preflopaction = "VS-RFI";
                            break;
                        case "VS-RR":
                            x.Preflopaction = "VS-RR";
                            break;
                    }
                    // Action is set only for these two keys and keeps its earlier value otherwise.
                    switch (x.GetActionKey())
                    {
                        case "B":
                            x.Action = "B";
                            break;
                        case "A":
                            x.Action = "A";
                            break;
                    }
                    // Profit is (SklanskyBucks − NetAmountWon) / 100, computed only if
                    // SklanskyBucks parses: "1250" and "-250" give (1250 + 250) / 100 = 15.
                    // NetAmountWon must then be numeric, as a Double.Parse error here propagates
                    // out of ResolveActionCodes.
                    double oppstack; if (Double.TryParse(x.SklanskyBucks, out oppstack))  x.SetProfit((oppstack - Double.Parse(x.NetAmountWon)) / 100.0);

                    try
                    {
                        // Cuts three values from the hand text by fixed offsets: past " (" and two
                        // more characters for the pot size up to the next space, past "$" and two
                        // characters for the table name, past "(" and two characters for the seat.
                        // For example, "P (xx120 ab $yyT9 cd (zz3 end" gives pot "120", table
                        // "T9", seat "3". Once a space is missing, Substring throws, the inner
                        // catch stops parsing, and values set before that point stay.
                        var plab = x.GetHandText();
                        plab = plab.Substring(plab.IndexOf(" (") + 4);
                        try
                        {
                            x.SetPotSize(plab.Substring(0, plab.IndexOf(" ")));
                            plab = plab.Substring(plab.IndexOf("$") + 3);
                            x.SetTableName(plab.Substring(0, plab.IndexOf(" ")));
                            plab = plab.Substring(plab.IndexOf("(") + 3);
                            // Replaces any seat number ReadHand took from the SeatNumber column.
                            x.SetSeatNumber(plab.Substring(0, plab.IndexOf(" ")));
                        }
                        catch
                        {
                        }
                    }
                    catch (Exception ex)
                    { }
                }
                // Each hand's query runs on the same connection, which takes no new query while
                // this reader is open.
                reader.Close();
            }
            // Closes the last reader again and then the connection; the try absorbs any error
            // raised while closing.
            try
            {
                reader.Close();
                sql.CloseConnection();
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Like LoadHandsBetween, but also sums the NetAmountWon of every row read into totalWon,
        /// which is reset to 0 first. equitydates true drops the date clause; forOppVillian leaves
        /// the equity-date piece empty, otherwise forOpp picks one of two; equitybucket picks one
        /// of three equity pieces, and action picks one of six action pieces, with an unmatched
        /// action adding nothing.
        /// </summary>
        public static List<PokerHandRecord> LoadHandsWithTotal(string priorSqlStatement, string action, ref double totalWon, bool forOppVillian, bool forOpp, string equitybucket, bool equitydates, DateTime datefrom, DateTime dateto)
        {
            Database sql = new Database();
            string dateqry = "";
            string equitydatesstring = "";
            string equitySql = "";
            if (!equitydates) dateqry = StringTable.a4hP92QMpn(260422) + string.Format(StringTable.a4hP92QMpn(260512), datefrom) + StringTable.a4hP92QMpn(260562) + string.Format(StringTable.a4hP92QMpn(260656), dateto) + StringTable.a4hP92QMpn(260706);
            equitydatesstring = forOppVillian ? "" : forOpp ? StringTable.a4hP92QMpn(260858) : StringTable.a4hP92QMpn(260764);
            equitySql = StringTable.a4hP92QMpn(260952);
            if (equitybucket.Equals(StringTable.a4hP92QMpn(261000))) equitySql = StringTable.a4hP92QMpn(261022);
            else if (equitybucket.Equals(StringTable.a4hP92QMpn(261070))) equitySql = StringTable.a4hP92QMpn(261082);
            totalWon = 0;
            string actionSql = "";
            if (action == StringTable.a4hP92QMpn(261126))
                actionSql = StringTable.a4hP92QMpn(261400);
            else if (action == StringTable.a4hP92QMpn(261166))
                actionSql = StringTable.a4hP92QMpn(261712);
            else if (action == StringTable.a4hP92QMpn(261198))
                actionSql = StringTable.a4hP92QMpn(262016);
            else if (action == StringTable.a4hP92QMpn(261250))
                actionSql = StringTable.a4hP92QMpn(262230);
            else if (action == StringTable.a4hP92QMpn(261290))
                actionSql = StringTable.a4hP92QMpn(262502);
            else if (action == StringTable.a4hP92QMpn(261340))
                actionSql = StringTable.a4hP92QMpn(262772);

            string sqlStatement = StringTable.a4hP92QMpn(263042) + AppSettings.SchemaName + StringTable.a4hP92QMpn(264824) + equitySql + StringTable.a4hP92QMpn(264958) +
                                  (AppSettings.IsExtended && !AppSettings.IsCompact ? StringTable.a4hP92QMpn(265082) + PerformanceRecord.DefaultLimit : "") +
                                  StringTable.a4hP92QMpn(265118) + actionSql + StringTable.a4hP92QMpn(265126) + priorSqlStatement +
                                  StringTable.a4hP92QMpn(265190) + equitydatesstring + StringTable.a4hP92QMpn(265198) + dateqry + StringTable.a4hP92QMpn(265204);
            sqlStatement = sqlStatement.Replace(StringTable.a4hP92QMpn(265266), "");
            List<PokerHandRecord> allHands = new List<PokerHandRecord>();
            var reader = sql.ExecuteReader(sqlStatement);
            try
            {
                while (reader.Read())
                {
                    var handplayed = ReadHand(reader);
                    allHands.Add(handplayed);
                    // Sums the raw column text, not the divided profit: rows of "150" and "-75"
                    // give totalWon 75.
                    totalWon += double.Parse(reader["NetAmountWon"].ToString());
                }
            }
            catch (PostgresException ex)
            {
                // A PostgresException raised while reading is absorbed for only one SqlState; the
                // hands read before it, and their running total, are still returned and resolved.
                // Any other SqlState is rethrown to the caller.
                if (ex.SqlState != StringTable.a4hP92QMpn(265294)) throw ex;
            }
            reader.Close();
            sql.CloseConnection();
            ResolveActionCodes(allHands);
            return allHands;
        }

        /// <summary>
        /// Builds a filter text, betPm, from flags, with each of the first eight flags appending a
        /// fixed piece. Only when the accumulated text then equals one particular piece are sk,
        /// ikr, vrfi and vrr appended, each wrapping its own code list. priorSqlStatementA is not
        /// inserted; it is only compared to pick a game filter. Rows go through ReadHand, the flags
        /// below, and then ResolveActionCodes.
        /// </summary>
        internal static List<PokerHandRecord> LoadFilteredHands(bool forOpp, bool opensOnly, bool offension, bool rfi, bool limp, bool fc, bool fR, bool fF, bool sk, bool ikr, bool vrfi, bool vrr, string hero, bool oppourvill, string priorSqlStatementA)
        {

            List<PokerHandRecord> rtn = new List<PokerHandRecord>();
            string betPm = StringTable.a4hP92QMpn(265308);
            betPm += forOpp ? StringTable.a4hP92QMpn(265328) : "";
            betPm += opensOnly ? StringTable.a4hP92QMpn(265874) : "";
            betPm += offension ? StringTable.a4hP92QMpn(266022) : "";
            betPm += rfi ? StringTable.a4hP92QMpn(267418) : "";
            betPm += limp ? StringTable.a4hP92QMpn(269304) : "";
            betPm += fR ? StringTable.a4hP92QMpn(270926) : "";
            betPm += fc ? StringTable.a4hP92QMpn(271414) : "";
            betPm += fF ? StringTable.a4hP92QMpn(271966) : "";
            if (betPm.Equals(StringTable.a4hP92QMpn(273860)))
            {
                string skCodes = StringTable.a4hP92QMpn(273880);
                betPm += sk ? StringTable.a4hP92QMpn(275436) + skCodes + StringTable.a4hP92QMpn(277112) : "";
                string ikrCodes = StringTable.a4hP92QMpn(277118);
                betPm += ikr ? StringTable.a4hP92QMpn(278410) + ikrCodes + StringTable.a4hP92QMpn(279622) : "";
                string vrfiCodes = StringTable.a4hP92QMpn(279628);
                betPm += vrfi ? StringTable.a4hP92QMpn(281036) + vrfiCodes + StringTable.a4hP92QMpn(282454) : "";
                string vrrCodes = StringTable.a4hP92QMpn(282460);
                betPm += vrr ? StringTable.a4hP92QMpn(283714) + vrrCodes + StringTable.a4hP92QMpn(285036) : "";
            }
            // When the text ends with one particular piece, its last four characters are cut off
            // before it goes into the query.
            if (betPm.EndsWith(StringTable.a4hP92QMpn(285042)))
                betPm = betPm.Substring(0, betPm.Length - 4);

            string heroText = "";
            heroText = StringTable.a4hP92QMpn(285054);
            heroText += StringTable.a4hP92QMpn(285220);
            string fact = oppourvill ? StringTable.a4hP92QMpn(285450) : StringTable.a4hP92QMpn(285354);
            string gameFilter = "";
            if (priorSqlStatementA.Equals(StringTable.a4hP92QMpn(285544))) gameFilter = StringTable.a4hP92QMpn(285554);
            else if (priorSqlStatementA.Equals(StringTable.a4hP92QMpn(285638))) gameFilter = StringTable.a4hP92QMpn(285650);
            Database sql = new Database();
            string users = StringTable.a4hP92QMpn(285730) + heroText + StringTable.a4hP92QMpn(287726) + AppSettings.SchemaName + StringTable.a4hP92QMpn(288000) + gameFilter + StringTable.a4hP92QMpn(288134) +
                           (AppSettings.IsExtended && !AppSettings.IsCompact ? StringTable.a4hP92QMpn(288140) + PerformanceRecord.DefaultLimit : "") +
                           StringTable.a4hP92QMpn(288176) + betPm + StringTable.a4hP92QMpn(288194) + (hero ?? "").Replace("'", "''") + StringTable.a4hP92QMpn(288254) + fact + StringTable.a4hP92QMpn(288260);
            // With IsRunning false, one fixed piece is stripped from the query text.
            users = !AppSettings.IsRunning ? users.Replace(StringTable.a4hP92QMpn(288322), "") : users;
            var reader = sql.ExecuteReader(users);
            while (reader.Read())
            {
                PokerHandRecord hn = ReadHand(reader);
                // PositionType becomes "BB" or "BT" only for those two codes and is empty
                // otherwise; ResolveActionCodes can later replace it for the six codes it knows,
                // but isButton is computed here first and is not updated.
                hn.PositionType = hn.PositionType_ID.Equals("BB") ? "BB" : hn.PositionType_ID.Equals("BT") ? "BT" : "";
                // Each flag is true only when its column holds that one exact code; any other
                // value, including an empty column, gives false.
                hn.isFlopSeen = reader["FlopPlayerActionType_ID"].ToString().Equals("30");
                hn.isShowdown = reader["TurnPlayerActionType_ID"].ToString().Equals("51");

                hn.isRaised = reader["RiverPlayerActionType_ID"].ToString().Equals("32");
                hn.isButton = hn.PositionType.Equals("BT");
                hn.isSmallBlindPosted = reader["Preflopaction"].ToString().Equals("RFI");
                hn.stake = Convert.ToDouble(reader["EquityPct"].ToString());

                rtn.Add(hn);
            }
            reader.Close();
            sql.CloseConnection();
            ResolveActionCodes(rtn);
            return rtn;
        }
        /// <summary>
        /// Builds its filter text like LoadFilteredHands, but from its own flag set, adding sk, cb,
        /// vrfi and ir only when the accumulated text equals one particular piece. hero is only
        /// compared to choose a game filter, and hrr picks the final piece. Records are filled
        /// straight from the reader instead of through ReadHand, and ResolveActionCodes is not
        /// called, so their label fields stay null.
        /// </summary>
        internal static List<PokerHandRecord> LoadPositionHands(bool forOpp, bool opensOnly, bool offension, bool rfi, bool limp, bool fc, bool fR, bool fF, bool sk, bool ikr, bool cb, bool ks, bool vrfi, bool vrr, bool ir, bool haf, bool hrr, string hero, bool oppourvill)
        {

            List<PokerHandRecord> rtn = new List<PokerHandRecord>();
            string betPm = StringTable.a4hP92QMpn(288510);
            betPm += forOpp ? StringTable.a4hP92QMpn(288530) : "";
            betPm += opensOnly ? StringTable.a4hP92QMpn(289076) : "";
            betPm += offension ? StringTable.a4hP92QMpn(289224) : "";
            betPm += rfi ? StringTable.a4hP92QMpn(290620) : "";
            betPm += limp ? StringTable.a4hP92QMpn(292506) : "";
            betPm += fR ? StringTable.a4hP92QMpn(294126) : "";
            betPm += fc ? StringTable.a4hP92QMpn(294614) : "";
            betPm += fF ? StringTable.a4hP92QMpn(295166) : "";
            betPm += ikr ? StringTable.a4hP92QMpn(297060) : "";
            betPm += ks ? StringTable.a4hP92QMpn(298626) : "";
            betPm += vrr ? StringTable.a4hP92QMpn(299928) : "";
            betPm += haf ? StringTable.a4hP92QMpn(301346) : "";
            if (betPm.Equals(StringTable.a4hP92QMpn(302610)))
            {
                betPm += sk ? StringTable.a4hP92QMpn(302630) : "";
                betPm += cb ? StringTable.a4hP92QMpn(304306) : "";
                betPm += vrfi ? StringTable.a4hP92QMpn(305518) : "";
                betPm += ir ? StringTable.a4hP92QMpn(306936) : "";
            }
            if (betPm.EndsWith(StringTable.a4hP92QMpn(308258)))
                betPm = betPm.Substring(0, betPm.Length - 4);

            string heroText = "";
            heroText = StringTable.a4hP92QMpn(308270);
            heroText += StringTable.a4hP92QMpn(308436);
            heroText += StringTable.a4hP92QMpn(308568);
            string fact = hrr ? StringTable.a4hP92QMpn(308786) : StringTable.a4hP92QMpn(308690);
            string gameFilter = "";
            if (hero.Equals(StringTable.a4hP92QMpn(308880))) gameFilter = StringTable.a4hP92QMpn(308890);
            else if (hero.Equals(StringTable.a4hP92QMpn(308974))) gameFilter = StringTable.a4hP92QMpn(308986);
            Database sql = new Database();
            string users = StringTable.a4hP92QMpn(309066) + heroText + StringTable.a4hP92QMpn(310156) + AppSettings.SchemaName + StringTable.a4hP92QMpn(310178) + gameFilter + StringTable.a4hP92QMpn(310312) +
                           (AppSettings.IsExtended && !AppSettings.IsCompact ? StringTable.a4hP92QMpn(310318) + PerformanceRecord.DefaultLimit : "") +
                           StringTable.a4hP92QMpn(310354) + betPm + StringTable.a4hP92QMpn(310374) + fact;
            users = !AppSettings.IsRunning ? users.Replace(StringTable.a4hP92QMpn(310382), "") : users;
            var reader = sql.ExecuteReader(users);
            while (reader.Read())
            {
                // Only PositionType_ID, PositionType, the public flags, stake, netAmountWon,
                // playerCards and the tournament flag are filled on these records.
                PokerHandRecord hn = new PokerHandRecord();
                hn.SetPlayerCards(reader["PokerHand_ID"].ToString().Trim());
                // int.Parse throws unless BigBlind is whole-number text, so a decimal value ends
                // the load; the same holds for TotalPotCents.
                int bbtotal = int.Parse(reader["BigBlind"].ToString().Trim());

                hn.positionTypeId = reader["PositionType_ID"].ToString();
                hn.PositionType = hn.positionTypeId.Equals("BB") ? "BB" : hn.positionTypeId.Equals("BT") ? "BT" : "";
                hn.isFlopSeen = reader["FlopPlayerActionType_ID"].ToString().Equals("30");
                hn.isShowdown = reader["TurnPlayerActionType_ID"].ToString().Equals("51");

                hn.isRaised = reader["RiverPlayerActionType_ID"].ToString().Equals("32");
                hn.isButton = hn.PositionType.Equals("BT");
                hn.isSmallBlindPosted = reader["Preflopaction"].ToString().Equals("RFI");
                hn.stake = Convert.ToDouble(reader["EquityPct"].ToString());
                int total = int.Parse(reader["TotalPotCents"].ToString());
                // Subtracts half the pot for "BB", the whole pot for "BT" and nothing otherwise,
                // using Math.Round's default round-to-even: BigBlind 200 with TotalPotCents 150
                // gives 125 for BB, 50 for BT and 200 otherwise. A pot of 151 halves to 75.5 and
                // rounds to 76; a pot of 153 halves to 76.5 and also rounds to 76.
                bbtotal -= (int)Math.Round(hn.PositionType.Equals("BB") ? (.5 * total) : hn.PositionType.Equals("BT") ? total : 0);
                hn.netAmountWon = bbtotal.ToString();
                // The oppourvill argument is stored as the tournament flag of every record.
                hn.SetIsTournamentHand(oppourvill);
                rtn.Add(hn);
            }
            reader.Close();
            sql.CloseConnection();
            return rtn;
        }
        /// <summary>
        /// Loads one result row per record and counts rows with negative NetAmountWon into
        /// losingSessions, which is reset to 0 first. prvctgry "Opponent" builds a position clause,
        /// "Hero" uses one fixed piece, and any other value adds none; hero picks one of four
        /// filter pieces, the first of which embeds agt.
        /// </summary>
        internal static List<PokerHandRecord> LoadResultsWithLossCount(string prvctgry, string hero, int agt, ref int losingSessions)
        {

            string actionQry = "";
            if (prvctgry.Equals("Opponent"))
            {
                string positionPrefix = StringTable.a4hP92QMpn(310714);
                string position = "";
                // Only agt 0 and 1 set a position piece; other values leave it empty, so the
                // clause is just the prefix and suffix.
                switch (agt)
                {
                    case 0:
                    case 1:
                        position = StringTable.a4hP92QMpn(310746);
                        break;
                }
                actionQry = positionPrefix + position + StringTable.a4hP92QMpn(310756);

            }
            else if (prvctgry.Equals("Hero"))
                actionQry = StringTable.a4hP92QMpn(310826);

            string sqlText = StringTable.a4hP92QMpn(310906) + AppSettings.SchemaName + StringTable.a4hP92QMpn(311440);
            if (hero == StringTable.a4hP92QMpn(311502))
                sqlText = sqlText + StringTable.a4hP92QMpn(311584) + agt.ToString() + StringTable.a4hP92QMpn(311698);
            else if (hero == StringTable.a4hP92QMpn(311528))
                sqlText += StringTable.a4hP92QMpn(311854);
            else if (hero == StringTable.a4hP92QMpn(311550))
                sqlText += StringTable.a4hP92QMpn(312052);
            else if (hero == StringTable.a4hP92QMpn(311566))
                sqlText += StringTable.a4hP92QMpn(312182);
            sqlText = sqlText + StringTable.a4hP92QMpn(312380) + actionQry + StringTable.a4hP92QMpn(312394);
            if (!AppSettings.IsRunning)
                sqlText = sqlText.Replace(StringTable.a4hP92QMpn(312584), "");
            Database sql = new Database();
            var reader = sql.ExecuteReader(sqlText);
            List<PokerHandRecord> users = new List<PokerHandRecord>();
            losingSessions = 0;
            while (reader.Read())
            {
                // A row whose EquityPct or NetAmountWon does not parse is skipped whole: it is
                // neither added nor counted as losing, because stake is parsed before the sign
                // test and the sign test itself parses NetAmountWon.
                try
                {
                    var strl = new PokerHandRecord();
                    strl.NetAmountWon = reader["NetAmountWon"].ToString();
                    strl.seat = reader["StartTimestamp"].ToString().Trim();
                    strl.stake = Convert.ToDouble(reader["EquityPct"].ToString());
                    if (double.Parse(strl.NetAmountWon) < 0) losingSessions += 1;
                    users.Add(strl);
                }
                catch (Exception ex)
                {
                }
            }
            sql.CloseConnection();
            return users;
        }

        /// <summary>
        /// The starting-hand grid cell of the first two hole cards (1..52: suit = (card-1)/13, card%13 gives
        /// 1 = ace, 0 = king, 2..12 = two..queen): high rank, low rank, and for non-pairs the suffix of the
        /// grid's upper half when suited, of its lower half when not.
        /// </summary>
        public string GetHandKey()
        {
            // Only the first two hole cards count, and both must parse as integers. For example,
            // cards "1" and "13" give RankIndex 12 and 11 and share suit 0, so the name is
            // Ranks[12] + Ranks[11] plus the suited suffix; "13" and "1" give the same name,
            // because the higher index always comes first.
            int a = int.Parse(GetHoleCardOne()), b = int.Parse(GetHoleCardTwo());
            int ra = RankIndex(a), rb = RankIndex(b);
            string name = Statistics.PlayerButtonTag.Ranks[Math.Max(ra, rb)] + Statistics.PlayerButtonTag.Ranks[Math.Min(ra, rb)];
            if (ra != rb) name += (a - 1) / 13 == (b - 1) / 13 ? StringTable.Get(14954) : StringTable.Get(14948);
            return Statistics.PlayerButtonTag.GetKey(name);
        }

        /// <summary>
        /// Maps card % 13 onto 0..12 with the ace highest: card 27 gives 1 → 12, card 13 gives 0 →
        /// 11, card 15 gives 2 → 0, and card 25 gives 12 → 10.
        /// </summary>
        private static int RankIndex(int card)
        {
            int r = card % 13;
            return r == 1 ? 12 : r == 0 ? 11 : r - 2;
        }

        /// <summary>
        /// Rebuilds all 52 images on every call; it must run before BuildHandImage, which otherwise
        /// finds cardImages null and returns a blank image from its catch.
        /// </summary>
        public static void LoadCardImages()
        {
            cardImages = BuildCardImages();
        }

        public static Image[] BuildCardImages()
        {
            List<Image> cardimgs = new List<Image>();
            // The loop runs a = 1..52, so index a-1 holds card a.
            for (int a = 1; a < 53; a++) { cardimgs.Add(GetCardImage(a)); }
            return cardimgs.ToArray();
        }

        /// <summary>
        /// Cuts card a out of CardSheet as a 30×42 cell. deck = ceil(a/13) picks the row counted
        /// from the bottom, at y = (4 − deck) × 42; curdeck = a mod 13 picks the column: 1 → column
        /// 0, 0 → column 1, else column 14 − curdeck. Card 1 is at (0, 126), card 13 at (30, 126),
        /// card 2 at (360, 126), and card 52 at (30, 0).
        /// </summary>
        public static Image GetCardImage(int a)
        {
            int w = 16; int h = 22;
            // This 48×22 blank is returned only when Clone throws because the rectangle falls
            // outside the sheet; for example, a = 53 gives deck 5 and y = −42.
            Image rtn = new Bitmap(w * 3, h);
            int cw = 30; int ch = 42;
            try
            {
                int deck = (int)Math.Ceiling((decimal)a / (new decimal(13)));
                int curdeck = a - ((int)Math.Floor((decimal)a / (new decimal(13))) * 13);
                if (curdeck == 0)
                    return CardSheet.Clone(new Rectangle(cw, (4 - deck) * ch, cw, ch), CardSheet.PixelFormat);
                if (curdeck == 1)
                    return CardSheet.Clone(new Rectangle(0, (4 - deck) * ch, cw, ch), CardSheet.PixelFormat);

                return CardSheet.Clone(new Rectangle((14 - curdeck) * cw, (4 - deck) * ch, cw, ch), CardSheet.PixelFormat);
            }
            catch (Exception ex)
            {
                rtn = new Bitmap(w * 3, h);
            }
            return rtn;
        }

        /// <summary>
        /// Draws the given cards left to right into a 48×22 image, each scaled into a 16×22 slot,
        /// so three cards fill it and any further cards fall beyond its width. If any entry is null
        /// or "0", the result is a 1×1 bitmap; a parse failure, a number outside 1..52 or unloaded
        /// images replace the whole result with a blank 48×22 image.
        /// </summary>
        public static Image BuildHandImage(string[] cards)
        {
            int w = 16; int h = 22;
            Image rtn = new Bitmap(w * 3, h);

            foreach (var hh in cards)
            {
                // Checked before any drawing, so one undealt card blanks the whole hand image:
                // {"12", "0", "5"} returns 1×1.
                if (hh == null || hh.Equals("0")) return new Bitmap(1, 1);
            }
            Graphics g = System.Drawing.Graphics.FromImage(rtn);
            int xpos = 0;
            try
            {
                for (int a = 0; a < cards.Length; a++)
                {
                    // Cards {"1", "13", "2"} are drawn at x = 0, 16 and 32.
                    int ac = int.Parse(cards[a]);
                    var tmp = (Bitmap)cardImages[ac - 1];
                    g.DrawImage(tmp, new Rectangle(xpos, 0, w, h));
                    xpos += w;
                }
            }
            catch (Exception ex)
            {
                rtn = new Bitmap(w * 3, h);
            }
            return rtn;
        }
    }
}

/*
 * Holds one player's record of a poker hand, plus static helpers that load such records from a
 * PostgreSQL database through PostgresGateway and Npgsql readers. Each loader builds its SQL text
 * by joining strings fetched from StringLookup with filter fragments chosen by its flags. It then
 * reads rows, either through ReadHand or field by field, and closes the reader and the connection.
 * Several loaders then call ComputeDerivedFields, which fills action and position names, profit,
 * and seat, stack and chip values cut from the HandProperty text. CalculateAverageWinPercent and
 * SortHands work on the winPercent, handCount and NetAmountWon values that LoadHandSummaries
 * fills. Card pictures are cut from one shared sprite sheet, and LoadCardImages must run before
 * RenderHandImage, which indexes the static cardImages array.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DataAccess2;
using Filters;
using CalleDor._;

namespace PokerHandHistory
{
    /// <summary>
    /// One player's view of one hand, as read from the database. Most values stay strings exactly
    /// as the reader's ToString produced them, and numeric parsing happens later in
    /// ComputeDerivedFields and the loaders. Data lives partly in auto-properties and partly in
    /// private fields behind Get/Set method pairs, and both kinds are filled the same way.
    /// </summary>
    class PokerHand
    {
        public string PokerHand_ID { get; set; }
        /// <summary>
        /// Set only by LoadHandsByIds, from the CardsHoleOfPlayer column of each row, after
        /// ReadHand has built the object.
        /// </summary>
        internal string lookupKey;
        public string GetTableName() { return tableName; }
        public void SetTableName(string e) { tableName = e; }
        public string GetHeroName() { return heroName; }
        public void SetHeroName(string e) { heroName = e; }
        /// <summary>
        /// ReadHand sets this by comparing the text before the first comma of HandProperty with
        /// HeroName, ignoring case, so it stays false when either value is missing or the text has
        /// no comma.
        /// </summary>
        public bool GetIsHeroHand() { return isHeroHand; }
        public void SetIsHeroHand(bool e) { isHeroHand = e; }
        public string GetPlayerName() { return playerName; }
        public void SetPlayerName(string e) { playerName = e; }
        public string StreetWentAllin { get; set; }
        public string HandTimeStamp { get; set; }
        public string GameTypeDescription { get; set; }
        public string PokerGame { get; set; }
        public string GetHoleCard1() { return holeCard1; }
        public void SetHoleCard1(string e) { holeCard1 = e; }
        public string GetHoleCard2() { return holeCard2; }
        public void SetHoleCard2(string e) { holeCard2 = e; }
        public string GetHoleCard3() { return holeCard3; }
        public void SetHoleCard3(string e) { holeCard3 = e; }
        public string GetHoleCard4() { return holeCard4; }
        public void SetHoleCard4(string e) { holeCard4 = e; }
        public string FlopCard1int { get; set; }
        public string GetFlopCard2() { return flopCard2; }
        public void SetFlopCard2(string e) { flopCard2 = e; }
        public string GetFlopCard3() { return flopCard3; }
        public void SetFlopCard3(string e) { flopCard3 = e; }
        public string TurnCardint { get; set; }
        public string RiverCardint { get; set; }
        /// <summary>
        /// ReadHand fills this from the PostflopactionId column, the same column it copies into
        /// showdownResult.
        /// </summary>
        public string PreFlopPlayerActionType_ID { get; set; }
        public string GetFlopActionCode() { return flopActionCode; }
        public void SetFlopActionCode(string e) { flopActionCode = e; }
        public string GetTurnActionCode() { return turnActionCode; }
        public void SetTurnActionCode(string e) { turnActionCode = e; }
        public string GetRiverActionCode() { return riverActionCode; }
        public void SetRiverActionCode(string e) { riverActionCode = e; }
        public string Action { get; set; }
        public string PreFlopPlayerActionType { get; set; }
        public string FlopplayerActionType { get; set; }
        public string TurnplayerActionType { get; set; }
        public string RiverplayerActionType { get; set; }
        /// <summary>
        /// Backs GetProfit and SetProfit. It is set only in ComputeDerivedFields, as (SklanskyBucks
        /// - NetAmountWon) / 100, and only when SklanskyBucks parses as a number, so otherwise it
        /// stays 0.
        /// </summary>
        public double GetProfit() { return profit; }
        public void SetProfit(double e) { profit = e; }
        /// <summary>
        /// Parsed as a double by LoadHandsFiltered, ComputeDerivedFields and SortHands, so those
        /// callers need a numeric string here. LoadSeatResults and LoadHandSummaries store their
        /// own computed or summary amounts in it.
        /// </summary>
        public string NetAmountWon { get; set; }
        public string BigBlind { get; set; }
        public string PositionType_ID { get; set; }
        public string GetPreflopActionCode() { return preflopActionCode; }
        public void SetPreflopActionCode(string e) { preflopActionCode = e; }
        public string PositionType { get; set; }
        public string Preflopaction { get; set; }
        public string GetShowdownResult() { return showdownResult; }
        public void SetShowdownResult(string e) { showdownResult = e; }
        public string GetActionCode() { return actionCode; }
        public void SetActionCode(string e) { actionCode = e; }
        public string SklanskyBucks { get; set; }
        public string EquityPct { get; set; }
        public string GetHandHistoryText() { return handHistoryText; }
        public void SetHandHistoryText(string e) { handHistoryText = e; }
        public string GetStackSize() { return stackSize; }
        public void SetStackSize(string e) { stackSize = e; }
        public string GetChipCount() { return chipCount; }
        public void SetChipCount(string e) { chipCount = e; }
        public string GetSeatName() { return seatName; }
        public void SetSeatName(string e) { seatName = e; }
        public string GetPlayerLabel() { return playerLabel; }
        public void SetPlayerLabel(string e) { playerLabel = e; }
        public bool GetIsLive() { return isLive; }
        public void SetIsLive(bool e) { isLive = e; }
        private string tableName;
        private string heroName;
        private bool isHeroHand;
        private string playerName;
        private string holeCard1;
        private string holeCard2;
        private string holeCard3;
        private string holeCard4;
        private string flopCard2;
        private string flopCard3;
        private string flopActionCode;
        private string turnActionCode;
        private string riverActionCode;
        private double profit;
        private string preflopActionCode;
        private string showdownResult;
        private string actionCode;
        private string handHistoryText;
        private string stackSize;
        private string chipCount;
        private string seatName;
        private string playerLabel;
        private bool isLive;
        /// <summary>
        /// Filled from TotalAmount only by LoadHandSummaries when isAll is true. It is the weight
        /// in CalculateAverageWinPercent and the divisor in SortHands, where a zero makes the
        /// percentage 0.
        /// </summary>
        public int handCount;
        /// <summary>
        /// LoadHandSummaries reads this from the Risk column. LoadSeatResults stores the adjusted
        /// amount divided by the big blind, so the meaning depends on which loader filled the
        /// object.
        /// </summary>
        public double winPercent;
        /// <summary>
        /// Filled from TotalAmount by LoadHandSummaries only when isAll is false, the same column
        /// that handCount uses in the other mode.
        /// </summary>
        public double betAmount;
        /// <summary>
        /// The trimmed HandProperty text of a summary row from LoadHandSummaries.
        /// </summary>
        public string seatLabel;
        /// <summary>
        /// Copies the resultNumber that LoadHandSummaries received, so every row of one call holds
        /// the same value.
        /// </summary>
        public int tableSize;
        public float cardScale;
        /// <summary>
        /// Filled by LoadCardImages with 52 images. RenderHandImage reads entry card - 1, so card
        /// number 1 is at index 0 and 52 at index 51.
        /// </summary>
        private static Image[] cardImages;
        /// <summary>
        /// Sprite sheet that CreateCardImage cuts 30 by 42 pixel tiles from. Cards 1 to 13 come
        /// from the lowest of four rows, because the row offset is (4 - row) * 42.
        /// </summary>
        public static Bitmap cardSheet = CalleDor._5.Properties.Resources.Cards31;

        /// <summary>
        /// Every SQL fragment, marker and display label in this class comes through this call, so
        /// each numeric id must match an entry in StringLookup.StringTable.
        /// </summary>
        private static string Lookup(int id)
        {
            return StringLookup.StringTable.FYqtlkQS2E(id);
        }

        /// <summary>
        /// Doubles each single quote so that a value can sit inside a single-quoted SQL literal, so
        /// ab'c becomes ab''c. A null input returns null, and string concatenation then treats it
        /// as empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Weighted average over the list: pf * handCount cancels back to winPercent * 100, so the
        /// result is the sum of winPercent * 100 divided by the sum of handCount. For example,
        /// {winPercent 3, handCount 10} and {1, 30} give (300 + 100) / 40 = 10. An empty list gives
        /// 0 / 0, which is NaN in double arithmetic, and a single row with handCount 0 also makes
        /// the result NaN.
        /// </summary>
        internal static double CalculateAverageWinPercent(List<PokerHand> allHands)
        {
            double wonAmount = 0;
            double wonPercentage = 0;
            foreach (PokerHand p in allHands)
            {
                double pf = (double)(p.winPercent * 100) / (double)p.handCount;
                wonAmount += pf * p.handCount;
                wonPercentage += p.handCount;
            }
            return wonAmount / wonPercentage;
        }
        /// <summary>
        /// Loads the player rows for the given hand ids in one query, then fills display fields. An
        /// empty id list reaches Substring(0, -1) and throws, and the catch block passes that and
        /// any database error on to the caller.
        /// </summary>
        internal static List<PokerHand> LoadHandsByIds(List<string> ids)
        {
            Logger.Log("GetHandsById start");
            List<PokerHand> playLoadArray = new List<PokerHand>();
            try
            {
                string idsSel = "";
                foreach (string s in ids)
                {
                    // Each id gets a trailing comma, so ["12", "15"] becomes "12,15," before the
                    // last comma is cut off on the next line.
                    idsSel += EscapeSql(s) + ",";
                }
                idsSel = idsSel.Substring(0, idsSel.Length - 1);//чтобы убрать последню запятую - записываем в строчку все id разделив их запятыми
                // Joins PokerHandPlayer to ApolloData on PokerHandPlayer_ID and aliases Position
                // as PositionType_ID, which is the column name that ReadHand reads. The lookup
                // strings and the player filter from LicenseManager close the IN list and complete
                // the WHERE clause.
                string query = "SELECT *, \"ApolloData\".\"Position\" as \"PositionType_ID\"  FROM \"PokerHandPlayer\", \"ApolloData\"  WHERE \"PokerHandPlayer\".\"PokerHandPlayer_ID\" = \"ApolloData\".\"PokerHandPlayer_ID\" and \"PokerHandPlayer\".\"PokerHand_ID\" IN (" + idsSel + Lookup(273894) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(273922);
                // The stack-versus-ante condition is removed from the text only when the licence
                // manager reports no Postgres use. Replace matches only this exact spacing and
                // quoting.
                if (!LicenseState.LicenseManager.UsesPostgres())
                    query = query.Replace(" and \"PokerHandPlayer\".\"StackSize\" > \"PokerHandPlayer\".\"Ante\" ", "");
                PostgresGateway v = new PostgresGateway();
                Logger.Log("Executing query: ");
                Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
                Logger.Log("Query executed.");
                while (result.Read())
                {
                    // ReadHand maps the row, and lookupKey is added here because only this query's
                    // rows are read for CardsHoleOfPlayer.
                    PokerHand data = ReadHand(result);
                    data.lookupKey = result["CardsHoleOfPlayer"].ToString();
                    playLoadArray.Add(data);
                }
                result.Close();
                v.CloseConnection();
                // Runs after the reader is closed, because it works only on the built objects and
                // not on the database.
                ComputeDerivedFields(playLoadArray);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return playLoadArray;
        }
        /// <summary>
        /// Instance method: the player name, table name and PokerHand_ID of this object become
        /// query parameters. The result is a new object built from the first row, or a blank
        /// PokerHand when no row matches. ComputeDerivedFields is not run, so the display-name
        /// fields of the result stay null.
        /// </summary>
        public PokerHand LoadLatestHand()
        {
            PostgresGateway v = new PostgresGateway();
            string query = Lookup(274092) + EscapeSql(GetPlayerName()) + Lookup(275990) + EscapeSql(GetPlayerName()) + Lookup(276032) + GetTableName() + Lookup(276078) + EscapeSql(PokerHand_ID) + Lookup(276124);
            // Unlike LoadHandsByIds, this removes the stack-versus-ante condition whatever the
            // database setting is.
            query = query.Replace(" and \"PokerHandPlayer\".\"StackSize\" > \"PokerHandPlayer\".\"Ante\" ", "");
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            PokerHand data = new PokerHand();
            if (result.Read())
                data = ReadHand(result);
            result.Close();
            v.CloseConnection();
            return data;
        }
        /// <summary>
        /// Maps one reader row to a new PokerHand. Columns read inside try blocks may be absent,
        /// and then the field stays null. Every other column must exist, or the reader's exception
        /// reaches the caller. Several targets take columns with other names, such as the table
        /// name from HeroThatsRaise, the hole cards from PlayerName1 to PlayerName4 and the turn
        /// card from turncard.
        /// </summary>
        public static PokerHand ReadHand(Npgsql.NpgsqlDataReader result)
        {
            PokerHand data = new PokerHand();
            data.PokerHand_ID = result["PokerHand_ID"].ToString();
            try
            {
                data.SetTableName(result["HeroThatsRaise"].ToString());
            }
            catch { }
            try
            {
                data.SetHeroName(result["HeroName"].ToString());
            }
            catch { }
            try
            {
                data.SetPlayerName(result["QEsmEWU34REY"].ToString());
            }
            catch { }
            try
            {
                data.SetHeroName(result["HeroName"].ToString());
            }
            catch { }
            data.PreFlopPlayerActionType_ID = result["PostflopactionId"].ToString();
            data.StreetWentAllin = result["StreetWentAllin"].ToString();
            data.HandTimeStamp = result["HandTimeStamp"].ToString();
            data.GameTypeDescription = result["GameTypeDescription"].ToString();
            data.PokerGame = result["PokerGame"].ToString();
            data.SetHoleCard1(result["PlayerName1"].ToString());
            data.SetHoleCard2(result["PlayerName2"].ToString());
            data.SetHoleCard3(result["PlayerName3"].ToString());
            data.SetHoleCard4(result["PlayerName4"].ToString());
            data.FlopCard1int = result["FlopCard1int"].ToString();
            data.SetFlopCard2(result["FlopCard2int"].ToString());
            data.SetFlopCard3(result["FlopCard3int"].ToString());
            data.TurnCardint = result["turncard"].ToString();
            data.RiverCardint = result["rivercard"].ToString();
            data.SetFlopActionCode(result["FlopplayerActionType_ID"].ToString());
            data.SetTurnActionCode(result["TurnplayerActionType_ID"].ToString());
            data.SetRiverActionCode(result["RiverplayerActionType_ID"].ToString());
            data.NetAmountWon = result["NetAmountWon"].ToString();
            data.BigBlind = result["BigBlind"].ToString();
            data.PositionType_ID = result["PositionType_ID"].ToString();
            data.SetPreflopActionCode(result["PreflopactionId"].ToString());
            data.SetShowdownResult(result["PostflopactionId"].ToString());
            data.SetActionCode(result["ActionTypeId"].ToString());
            data.SklanskyBucks = result["SklanskyBucks"].ToString();
            data.EquityPct = result["EquityPct"].ToString();
            data.SetHandHistoryText(result["HandProperty"].ToString());
            try
            {
                // Takes the text before the first comma of HandProperty and compares it with
                // HeroName in lower case, so "Abc,..." with hero "abc" gives true. No comma makes
                // Substring throw, as does a null hero name, and the catch then leaves the flag
                // false.
                data.SetIsHeroHand(data.GetHandHistoryText().Substring(0, data.GetHandHistoryText().IndexOf(",")).ToLower().Equals(data.GetHeroName().ToLower()));
            }
            catch { }
            return data;
        }
        /// <summary>
        /// Loads one player's hands between two dates. n is the player name and is escaped. rem and
        /// showWinnings choose the winnings filter, and registered users without the full version
        /// get one extra fragment.
        /// </summary>
        public static List<PokerHand> LoadHandsForPeriod(string n, bool rem, bool showWinnings, DateTime start, DateTime end)
        {
            PostgresGateway v = new PostgresGateway();
            // Both dates are formatted with format strings from the table, so the date text in the
            // SQL depends on those entries.
            string t = Lookup(277264) + String.Format(Lookup(277354), start) + Lookup(277404) + String.Format(Lookup(277498), end) + Lookup(277548);
            // When rem is false, the 277706 fragment is used whatever showWinnings is. When rem is
            // true, showWinnings chooses between the other two.
            string winningsFilter = rem ? (showWinnings ? Lookup(277896) : Lookup(277802)) : Lookup(277706);
            // The player query from LicenseManager appears twice, and the second copy is
            // lower-cased and passed through one replacement before the escaped player name
            // follows.
            string query = Lookup(280346) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(282218)
                + LicenseState.LicenseManager.GetPlayerQuery().ToLower().Replace(Lookup(282232), Lookup(282242)) + Lookup(282254) + EscapeSql(n) + Lookup(282300)
                + (LicenseState.LicenseManager.Registered && !LicenseState.LicenseManager.IsFullVersion() ? Lookup(282544) : "")
                + Lookup(282584) + winningsFilter + Lookup(282592) + t + Lookup(282598);
            query = query.Replace(" and \"PokerHandPlayer\".\"StackSize\" > \"PokerHandPlayer\".\"Ante\" ", "");
            List<PokerHand> playLoadArray = new List<PokerHand>();
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            while (result.Read())
            {
                // All rows go through ReadHand, and the derived fields are filled once the reader
                // and connection are closed.
                playLoadArray.Add(ReadHand(result));
            }
            result.Close();
            v.CloseConnection();
            ComputeDerivedFields(playLoadArray);
            return playLoadArray;
        }
        /// <summary>
        /// Fills the fields that are not read from the database, in a fixed order per hand. Action
        /// names come first, then street fallbacks, position names, the preflop override, the
        /// Action name, profit, and finally seat, stack and chip values cut from HandProperty.
        /// Later steps may overwrite values set by earlier ones.
        /// </summary>
        internal static void ComputeDerivedFields(List<PokerHand> allHands)
        {
            double sklanskyBucks;
            string history;
            foreach (PokerHand hand in allHands)
            {
                // GetActionName returns "" for a missing or unknown code, which the following
                // checks treat the same as null.
                hand.FlopplayerActionType = GetActionName(hand.GetFlopActionCode());
                hand.Preflopaction = GetActionName(hand.GetPreflopActionCode());
                hand.PreFlopPlayerActionType = GetActionName(hand.PreFlopPlayerActionType_ID);
                hand.RiverplayerActionType = GetActionName(hand.GetRiverActionCode());
                hand.TurnplayerActionType = GetActionName(hand.GetTurnActionCode());
                // When a street has no action name but its card value differs from the marker
                // string fetched here, the street gets a fixed fallback label. Trim needs the card
                // field to be non-null, which holds for objects from ReadHand because it stores
                // ToString results.
                if ((hand.FlopplayerActionType == null || hand.FlopplayerActionType.Trim().Equals("")) && !hand.FlopCard1int.Trim().Equals(Lookup(282674)))
                    hand.FlopplayerActionType = Lookup(282680);
                if ((hand.RiverplayerActionType == null || hand.RiverplayerActionType.Trim().Equals("")) && !hand.RiverCardint.Trim().Equals(Lookup(282692)))
                    hand.RiverplayerActionType = Lookup(282698);
                if ((hand.TurnplayerActionType == null || hand.TurnplayerActionType.Trim().Equals("")) && !hand.TurnCardint.Trim().Equals(Lookup(282710)))
                    hand.TurnplayerActionType = Lookup(282716);

                // Six position ids map to labels. An unmatched id leaves PositionType as it was,
                // which is null or the SB/BB label that LoadPlayerHands set before calling this
                // method.
                string positionId = hand.PositionType_ID;
                if (positionId != null)
                {
                    if (positionId == Lookup(282728)) hand.PositionType = Lookup(282764);
                    else if (positionId == Lookup(282734)) hand.PositionType = Lookup(282772);
                    else if (positionId == Lookup(282740)) hand.PositionType = Lookup(282782);
                    else if (positionId == Lookup(282746)) hand.PositionType = Lookup(282790);
                    else if (positionId == Lookup(282752)) hand.PositionType = Lookup(282798);
                    else if (positionId == Lookup(282758)) hand.PositionType = Lookup(282808);
                }

                // For the six ids listed here, this replaces the Preflopaction name that
                // GetActionName gave a few lines above. Any other id keeps that earlier name.
                string preflopId = hand.GetPreflopActionCode();
                if (preflopId != null)
                {
                    if (preflopId == Lookup(282816)) hand.Preflopaction = Lookup(282852);
                    else if (preflopId == Lookup(282822)) hand.Preflopaction = Lookup(282872);
                    else if (preflopId == Lookup(282828)) hand.Preflopaction = Lookup(282892);
                    else if (preflopId == Lookup(282834)) hand.Preflopaction = Lookup(282918);
                    else if (preflopId == Lookup(282840)) hand.Preflopaction = Lookup(282938);
                    else if (preflopId == Lookup(282846)) hand.Preflopaction = Lookup(282978);
                }

                // Only two action codes get a name, and every other code leaves Action null.
                string actionId = hand.GetActionCode();
                if (actionId != null)
                {
                    if (actionId == Lookup(283004)) hand.Action = Lookup(283030);
                    else if (actionId == Lookup(283016)) hand.Action = Lookup(283040);
                }

                // Profit is worked out in hundredths. For example, SklanskyBucks "1500" and
                // NetAmountWon "1000" give (1500 - 1000) / 100 = 5. This double.Parse sits outside
                // the try blocks, so a non-numeric NetAmountWon with a numeric SklanskyBucks stops
                // the whole loop.
                if (double.TryParse(hand.SklanskyBucks, out sklanskyBucks))
                    hand.SetProfit((sklanskyBucks - double.Parse(hand.NetAmountWon)) / 100);
                // The outer catch covers a null HandProperty, and the inner one stops at the first
                // missing marker. Values already cut stay set: if the seat is found but the stack
                // marker is not, SeatName is set and StackSize and ChipCount stay null.
                try
                {
                    history = hand.GetHandHistoryText();
                    // The +4 here and the +3 offsets below are the number of characters skipped
                    // after each found marker before the next value begins.
                    history = history.Substring(history.IndexOf(Lookup(283052)) + 4);
                    try
                    {
                        hand.SetSeatName(history.Substring(0, history.IndexOf(Lookup(283064))));
                        history = history.Substring(history.IndexOf(Lookup(283074)) + 3);
                        hand.SetStackSize(history.Substring(0, history.IndexOf(Lookup(283084))));
                        history = history.Substring(history.IndexOf(Lookup(283094)) + 3);
                        hand.SetChipCount(history.Substring(0, history.IndexOf(Lookup(283104))));
                    }
                    catch { }
                }
                catch (Exception) { }
            }
        }
        /// <summary>
        /// Turns a numeric action code into its label. Text that is null, empty or not an integer
        /// returns "", and so does any integer without a case here. The cases cover every value
        /// from 0 through 88.
        /// </summary>
        private static string GetActionName(string code)
        {
            int id = 0;
            if (!int.TryParse(code, out id))
                return "";
            switch (id)
            {
                case 3: return Lookup(283114);
                case 4: return Lookup(283126);
                case 5: return Lookup(283138);
                case 7: return Lookup(283150);
                case 8: return Lookup(283162);
                case 9: return Lookup(283174);
                case 13: return Lookup(283186);
                case 14: return Lookup(283198);
                case 15: return Lookup(283210);
                case 17: return Lookup(283222);
                case 18: return Lookup(283234);
                case 19: return Lookup(283246);
                case 25: return Lookup(283258);
                case 26: return Lookup(283270);
                case 27: return Lookup(283282);
                case 29: return Lookup(283294);
                case 30: return Lookup(283306);
                case 31: return Lookup(283318);
                case 35: return Lookup(283330);
                case 36: return Lookup(283342);
                case 37: return Lookup(283354);
                case 39: return Lookup(283366);
                case 40: return Lookup(283378);
                case 41: return Lookup(283390);
                case 47: return Lookup(283402);
                case 48: return Lookup(283414);
                case 49: return Lookup(283426);
                case 51: return Lookup(283438);
                case 52: return Lookup(283450);
                case 53: return Lookup(283462);
                case 57: return Lookup(283474);
                case 58: return Lookup(283486);
                case 59: return Lookup(283498);
                case 61: return Lookup(283510);
                case 62: return Lookup(283522);
                case 63: return Lookup(283534);
                case 69: return Lookup(283546);
                case 70: return Lookup(283558);
                case 71: return Lookup(283570);
                case 73: return Lookup(283582);
                case 74: return Lookup(283594);
                case 75: return Lookup(283606);
                case 79: return Lookup(283618);
                case 80: return Lookup(283630);
                case 81: return Lookup(283642);
                case 83: return Lookup(283654);
                case 84: return Lookup(283666);
                case 85: return Lookup(283678);
                case 12: return Lookup(283690);
                case 6: return Lookup(283700);
                case 50: return Lookup(283710);
                case 28: return Lookup(283720);
                case 54: return Lookup(283730);
                case 56: return Lookup(283740);
                case 16: return Lookup(283750);
                case 2: return Lookup(283760);
                case 32: return Lookup(283770);
                case 60: return Lookup(283780);
                case 34: return Lookup(283790);
                case 10: return Lookup(283800);
                case 64: return Lookup(283810);
                case 68: return Lookup(283820);
                case 20: return Lookup(283830);
                case 38: return Lookup(283840);
                case 72: return Lookup(283850);
                case 76: return Lookup(283860);
                case 78: return Lookup(283870);
                case 42: return Lookup(283880);
                case 82: return Lookup(283890);
                case 46: return Lookup(283900);
                case 24: return Lookup(283910);
                case 86: return Lookup(283920);
                case 21: return Lookup(283930);
                case 23: return Lookup(283938);
                case 65: return Lookup(283946);
                case 77: return Lookup(283954);
                case 67: return Lookup(283962);
                case 43: return Lookup(283970);
                case 33: return Lookup(283978);
                case 45: return Lookup(283986);
                case 11: return Lookup(283994);
                case 55: return Lookup(284002);
                case 1: return Lookup(284010);
                case 87: return Lookup(284018);
                case 0: return Lookup(284026);
                case 44: return Lookup(284032);
                case 66: return Lookup(284038);
                case 22: return Lookup(284044);
                case 88: return Lookup(284050);
                default: return "";
            }
        }
        /// <summary>
        /// Loads the filtered hands of player u and returns two running totals through ref. netam
        /// is reset to 0, while bbamount keeps the caller's value and has each row's BigBlindAmount
        /// added to it. isH set to true drops the date-range condition.
        /// </summary>
        public static List<PokerHand> LoadHandsFiltered(ReportFilter o, string u, string actionName, ref double netam, ref double bbamount, bool rem, bool filterByPosFlop,
            bool showWinnings, string heroAction, bool isH, DateTime startDate, DateTime endDate)
        {
            PostgresGateway v = new PostgresGateway();
            string hvQuery = "";
            if (!isH)
            {
                hvQuery = Lookup(284056) + String.Format(Lookup(284146), startDate) + Lookup(284196) + String.Format(Lookup(284290), endDate) + Lookup(284340);
            }

            string withQuery = "";
            // && binds tighter than ||, so the hero branch is taken when o exists and IsHero is
            // set, or when o is null and filterByPosFlop is true. showWinnings then chooses
            // between two fragments.
            if (!rem)
                withQuery = (o != null && o.IsHero || o == null && filterByPosFlop) ? (showWinnings ? Lookup(284586) : Lookup(284492)) : Lookup(284398);
            else
                withQuery = "";

            // The default fragment stays when heroAction matches none of the four names.
            // FirstIsRaise and FirstIsRaisePos both test whether the first character of
            // FirstActionInFlop is '3'.
            string pactionQuery = Lookup(284680);
            if (heroAction.Equals("PreFlop"))
                pactionQuery = " and " + "\"Apollodata\".\"PreFlopPlayerActionType_ID\" IN (" + "SELECT \"PokerHandActionType_ID\" FROM \"PokerHandActionType\" WHERE \"Street\" = 'Preflop') ";
            else if (heroAction.Equals("AllPostFlop"))
                pactionQuery = " and " + "\"Apollodata\".\"PostFlopPlayerActionType_ID\" IN (" + "SELECT \"PokerHandActionType_ID\" FROM \"PokerHandActionType\" WHERE \"Street\" <> 'Preflop') ";
            else if (heroAction.Equals("FirstIsRaise"))
                pactionQuery = " and " + "SUBSTRING(\"FirstActionInFlop\", 1, 1)='3' ";
            else if (heroAction.Equals("FirstIsRaisePos"))
                pactionQuery = " and " + "SUBSTRING(\"FirstActionInFlop\", 1, 1)='3'";
            // The position id from the filter is appended unquoted, as a number comparison on
            // PositionType_ID.
            pactionQuery += o == null ? "" : " and \"Apollodata\".\"PositionType_ID\"=" + o.PositionId + " ";
            netam = 0;
            string actionQuery = "";
            // An actionName that matches none of the five table strings, or the first one, adds no
            // action condition.
            if (actionName != null)
            {
                if (actionName == Lookup(285232)) actionQuery = "";
                else if (actionName == Lookup(285238)) actionQuery = Lookup(285282);
                else if (actionName == Lookup(285250)) actionQuery = Lookup(285350);
                else if (actionName == Lookup(285260)) actionQuery = Lookup(285416);
                else if (actionName == Lookup(285270)) actionQuery = Lookup(285552);
            }
            // Fragments are joined in a fixed order, with pactionQuery, the licence fragment,
            // actionQuery, the escaped player name, withQuery and the date range each at its own
            // place, so the lookup strings between them must fit that order.
            string query = Lookup(285594) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(287406) + pactionQuery + Lookup(287540)
                + (LicenseState.LicenseManager.Registered && !LicenseState.LicenseManager.IsFullVersion() ? Lookup(287664) : "")
                + Lookup(287704) + actionQuery + Lookup(287758) + EscapeSql(u) + Lookup(287822) + withQuery + Lookup(287830) + hvQuery + Lookup(287836);
            query = query.Replace(" and \"PokerHandPlayer\".\"StackSize\" > \"PokerHandPlayer\".\"Ante\" ", "");
            List<PokerHand> playLoadArray = new List<PokerHand>();
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            try
            {

                while (result.Read())
                {
                    // When PostgresGateway.IsReady is true, reading stops early and the rows
                    // collected so far are still returned and processed.
                    if (PostgresGateway.IsReady)
                        break;
                    PokerHand datum = ReadHand(result);
                    // Both totals use Double.Parse, so a non-numeric BigBlindAmount or
                    // NetAmountWon throws a FormatException, which the PostgresException handler
                    // below does not catch.
                    bbamount = bbamount + Double.Parse(result["BigBlindAmount"].ToString());
                    playLoadArray.Add(datum);
                    netam = netam + Double.Parse(datum.NetAmountWon);
                }
            }catch (Npgsql.PostgresException ex)
            {
                // For a cancelled query, the rows read before the cancel still go through
                // ComputeDerivedFields and are returned. Every other SQL state is rethrown.
                if (ex.SqlState != "57014") //query cancelation is expected
                    throw ex;
            }

            result.Close();
            v.CloseConnection();
            ComputeDerivedFields(playLoadArray);
            return playLoadArray;
        }
        /// <summary>
        /// Builds an OR list from flag-selected yes/no columns, adds conditions for hero raises,
        /// the HeroThatsRaise value and the preflop action group, then loads and fills the hands.
        /// ps2 is placed into the SQL text as given.
        /// </summary>
        public static List<PokerHand> LoadHandsByOptions(bool hfr, bool ri, bool cb, bool sc, bool ib, bool pb, bool fr, bool lr, bool fcr, bool ifc, bool pf, bool isf, bool isp, bool og, bool ps, bool onl, string ps2, bool isrem, string actionId)
        {
            List<PokerHand> playLoadArray = new List<PokerHand>();
            // The text starts as " 1=1", and each set flag appends " OR column = 'Y' ".
            string postFlopQuery = " 1=1";
            postFlopQuery += ri ? " OR \"FlopActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += cb ? " OR \"FlopActionHaveBet\" = 'Y' " : "";
            postFlopQuery += sc ? " OR \"FlopActionHaveCheck\" = 'Y' " : "";
            postFlopQuery += ib ? " OR \"TurnActionHaveBet\" = 'Y' " : "";
            postFlopQuery += pb ? " OR \"TurnActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += fr ? " OR \"TurnActionHaveRaisePosition\" = 'Y' " : "";
            postFlopQuery += lr ? " OR \"RiverActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += og ? " OR \"RiverActionHaveRaisePosition\" = 'Y' " : "";
            postFlopQuery += isf ? " OR \"PreflopactionHaveHJFold\" = 'Y' " : "";
            postFlopQuery += ifc ? " OR \"RiverActionHaveBet\" = 'Y' " : "";
            postFlopQuery += onl ? " OR \"PreflopactionHaveSBFold\" = 'Y' " : "";
            // The second group of flags counts only when no flag of the first group added
            // anything, so the first group wins when both are set.
            if (postFlopQuery.Equals(" 1=1"))
            {
                postFlopQuery += fcr ? " OR \"PreflopactionHaveRaise3Position\" = 'Y' " : "";
                postFlopQuery += pf ? " OR \"PreflopactionHaveFold\" = 'Y' " : "";
                postFlopQuery += isp ? " OR \"PreflopactionHaveCOFold\" = 'Y' " : "";
                postFlopQuery += ps ? " OR \"PreflopactionHaveBTNFold\" = 'Y' " : "";
            }
            // When a condition was added, the leading " 1=1" (four characters) becomes " 1=0", so
            // the OR list alone decides. For example, ri alone gives " 1=0 OR
            // "FlopActionHaveRepeatedBet" = 'Y' ". With no flag set, " 1=1" stays and matches
            // every row.
            if (!postFlopQuery.Equals(" 1=1"))
                postFlopQuery = " 1=0" + postFlopQuery.Substring(4);
            if (postFlopQuery.EndsWith(" or "))
                postFlopQuery = postFlopQuery.Substring(0, postFlopQuery.Length - 4);
            string queryAddon = "";
            // Any of cb, lr or sc limits the rows to those where HasHeroRaised is 'Y'.
            if (cb || lr || sc)
                queryAddon = " and \"PokerHandPlayer\".\"HasHeroRaised\"='Y'";
            // isrem chooses HeroThatsRaise = 'Y', and otherwise the rows must have 'N'.
            string myHand = isrem ? "and \"HeroThatsRaise\"='Y' " : "and \"HeroThatsRaise\"='N' ";
            string handName = "";
            // Raises matches preflop action ids 3, 7, 13 and 75, Calls matches 5 and 15, and
            // Checks matches 4. Two more names come from the table, and any other value adds no
            // condition.
            if (actionId.Equals("Raises"))
                handName = " and (\"Apollodata\".\"PreFlopPlayerActionType_ID\"=3 or \"Apollodata\".\"PreFlopPlayerActionType_ID\"= 7 or \"Apollodata\".\"PreFlopPlayerActionType_ID\"= 13 or \"Apollodata\".\"PreFlopPlayerActionType_ID\"= 75) ";
            else if (actionId.Equals("Calls"))
                handName = " and (\"Apollodata\".\"PreFlopPlayerActionType_ID\"=5 or \"Apollodata\".\"PreFlopPlayerActionType_ID\"=15) ";
            else if (actionId.Equals("Checks"))
                handName = " and \"Apollodata\".\"PreFlopPlayerActionType_ID\"=4 ";
            else if (actionId.Equals(Lookup(301844)))
                handName = Lookup(301856);
            else if (actionId.Equals(Lookup(301976)))
                handName = Lookup(301986);
            String query = Lookup(302106) + queryAddon + Lookup(303270) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(303670) + handName + Lookup(303804)
                + (LicenseState.LicenseManager.Registered && !LicenseState.LicenseManager.IsFullVersion() ? Lookup(303810) : "")
                + Lookup(303850) + postFlopQuery + Lookup(303868) + ps2 + Lookup(303928) + myHand + Lookup(303934);
            // As in LoadHandsByIds, the stack-versus-ante text is removed only when the licence
            // manager reports no Postgres use.
            if (!LicenseState.LicenseManager.UsesPostgres())
                query = query.Replace(" and \"PokerHandPlayer\".\"StackSize\" > \"PokerHandPlayer\".\"Ante\" ", "");
            PostgresGateway v = new PostgresGateway();
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            while (result.Read())
            {
                PokerHand data = ReadHand(result);
                playLoadArray.Add(data);
            }
            result.Close();
            v.CloseConnection();
            ComputeDerivedFields(playLoadArray);
            return playLoadArray;
        }
        /// <summary>
        /// Same OR-list scheme as LoadHandsByOptions, but with a trailing space in " 1=1 " and with
        /// lookup subqueries in the second group. It also adds hero, action, position and date
        /// filters. ps is placed into the text as given.
        /// </summary>
        public static List<PokerHand> LoadPlayerHands(bool hfr, bool ri, bool cb, bool sc, bool ib, bool pb, bool fr, bool lr, bool fcr, bool ifc, bool pf, bool isf, string ps
            ,bool isp, bool os, string actionId, DateTime startDate, DateTime endDate, ReportFilter position)
        {
            List<PokerHand> playLoadArray = new List<PokerHand>();
            string postFlopQuery = " 1=1 ";
            postFlopQuery += hfr ? " OR \"FlopActionHaveRaisePosition\" = 'Y' " : "";
            postFlopQuery += ri ? " OR \"FlopActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += cb ? " OR \"FlopActionHaveBet\" = 'Y' " : "";
            postFlopQuery += sc ? " OR \"FlopActionHaveCheck\" = 'Y' " : "";
            postFlopQuery += ib ? " OR \"TurnActionHaveBet\" = 'Y' " : "";
            postFlopQuery += pb ? " OR \"TurnActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += fr ? " OR \"TurnActionHaveRaisePosition\" = 'Y' " : "";
            postFlopQuery += lr ? " OR \"RiverActionHaveRepeatedBet\" = 'Y' " : "";
            // The second group is added only when postFlopQuery equals the table string compared
            // here. Each chosen subquery is wrapped between its own opening and closing lookup
            // fragments.
            if (postFlopQuery.Equals(Lookup(312938)))
            {
                string firstSubquery = Lookup(312958);
                string secondSubquery = Lookup(313430);
                string thirdSubquery = Lookup(314018);
                string fourthSubquery = Lookup(314404);
                postFlopQuery += fcr ? Lookup(314944) + thirdSubquery + Lookup(315582) : "";
                postFlopQuery += ifc ? Lookup(315598) + secondSubquery + Lookup(316308) : "";
                postFlopQuery += pf ? Lookup(316324) + firstSubquery + Lookup(316918) : "";
                postFlopQuery += isf ? Lookup(316936) + fourthSubquery + Lookup(317532) : "";
            }
            // The replacement checks the literal " 1=1 " and cuts five characters, matching the
            // trailing space used in this method.
            if (!postFlopQuery.Equals(" 1=1 "))
                postFlopQuery = " 1=0 " + postFlopQuery.Substring(5);
            if (postFlopQuery.EndsWith(" or "))
                postFlopQuery = postFlopQuery.Substring(0, postFlopQuery.Length - 4);
            string heroHandsfQuery = "";
            if (cb || lr || sc)
                heroHandsfQuery = Lookup(317560);
            // Same precedence as in LoadHandsFiltered: a position with IsHero set, or no position
            // with isp true, picks the hero fragments, and os chooses between them.
            string heroFilter = (position != null && position.IsHero || position == null && isp) ? (os ? Lookup(317916) : Lookup(317822)) : Lookup(317726);
            string positionQuery = "";
            if (actionId.Equals(Lookup(318010))) positionQuery = Lookup(318032);
            else if (actionId.Equals(Lookup(318164))) positionQuery = Lookup(318186);
            else if (actionId.Equals(Lookup(318306))) positionQuery = Lookup(318326);
            else if (actionId.Equals(Lookup(318446))) positionQuery = Lookup(318458);
            else if (actionId.Equals(Lookup(318578))) positionQuery = Lookup(318588);
            // When a position filter is given, its id is compared unquoted with PositionType_ID.
            positionQuery += position == null ? "" : " and \"Apollodata\".\"PositionType_ID\"=" + position.PositionId + " ";
            string hfhQuery = Lookup(318768) + String.Format(Lookup(318860), startDate) + Lookup(318910) + String.Format(Lookup(319004), endDate) + Lookup(319054);
            PostgresGateway v = new PostgresGateway();
            string query = Lookup(319112) + heroHandsfQuery + Lookup(320276) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(320676) + positionQuery + Lookup(320694)
                + (LicenseState.LicenseManager.Registered && !LicenseState.LicenseManager.IsFullVersion() ? Lookup(320700) : "")
                + Lookup(320740) + postFlopQuery + Lookup(320758) + ps + Lookup(320818) + heroFilter + hfhQuery + Lookup(320824);
            if (!LicenseState.LicenseManager.UsesPostgres())
                query = query.Replace(" and \"PokerHandPlayer\".\"StackSize\" > \"PokerHandPlayer\".\"Ante\" ", "");
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            while (result.Read())
            {
                PokerHand data = ReadHand(result);
                int amount = Int32.Parse(data.NetAmountWon);
                // PositionType_ID "2" becomes SB, "1" becomes BB, and anything else becomes "".
                // ComputeDerivedFields runs afterwards and replaces these labels for ids found in
                // its own position table.
                data.PositionType = data.PositionType_ID.Equals("2") ? "SB" : (data.PositionType_ID.Equals("1") ? "BB" : "");
                playLoadArray.Add(data);
            }
            result.Close();
            v.CloseConnection();
            ComputeDerivedFields(playLoadArray);
            return playLoadArray;
        }
        /// <summary>
        /// Returns one lightweight PokerHand per row without ReadHand or ComputeDerivedFields. Each
        /// row holds a label, a position, a stack reduced by the posted blind and that amount
        /// measured in big blinds, and isLive is copied into every row.
        /// </summary>
        public static List<PokerHand> LoadSeatResults(ReportFilter pos, bool hfr, bool ri, bool cb, bool sc, bool ib, bool pb, bool fr, bool lr,
            bool fcr, bool ifc, bool pf, bool isf, bool ps, bool isp, bool osc, bool isbb, bool osbb, bool ess, string rFlags, DateTime startDate, DateTime endDate, bool isLive)
        {
            List<PokerHand> playLoadArray = new List<PokerHand>();
            string postFlopQuery = " 1=1 ";
            postFlopQuery += hfr ? " OR \"FlopActionHaveRaisePosition\" = 'Y' " : "";
            postFlopQuery += ri ? " OR \"FlopActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += cb ? " OR \"FlopActionHaveBet\" = 'Y' " : "";
            postFlopQuery += sc ? " OR \"FlopActionHaveCheck\" = 'Y' " : "";
            postFlopQuery += ib ? " OR \"TurnActionHaveBet\" = 'Y' " : "";
            postFlopQuery += pb ? " OR \"TurnActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += fr ? " OR \"TurnActionHaveRaisePosition\" = 'Y' " : "";
            postFlopQuery += lr ? " OR \"RiverActionHaveRepeatedBet\" = 'Y' " : "";
            postFlopQuery += isp ? " OR \"PreflopactionHaveCOFold\" = 'Y' " : "";
            postFlopQuery += isf ? " OR \"PreflopactionHaveHJFold\" = 'Y' " : "";
            postFlopQuery += ifc ? " OR \"RiverActionHaveBet\" = 'Y' " : "";
            postFlopQuery += isbb ? " OR \"PreflopactionHaveBBCallBet\" = 'Y' " : "";
            // As in the other OR-list builders, the second group of flags counts only when none of
            // the first twelve flags added a condition.
            if (postFlopQuery.Equals(" 1=1 "))
            {
                postFlopQuery += fcr ? " OR \"RiverActionHaveCheck\" = 'Y' " : "";
                postFlopQuery += pf ? " OR \"PreflopactionHaveFold\" = 'Y' " : "";
                postFlopQuery += ps ? " OR \"PreflopactionHaveBTNFold\" = 'Y' " : "";
                postFlopQuery += osc ? " OR \"PreflopactionHaveSBFold\" = 'Y' " : "";
            }
            if (!postFlopQuery.Equals(" 1=1 "))
                postFlopQuery = " 1=0 " + postFlopQuery.Substring(5);
            if (postFlopQuery.EndsWith(" or "))
                postFlopQuery = postFlopQuery.Substring(0, postFlopQuery.Length - 4);
            // The base fragment always applies. cb, lr or sc add one extra fragment, otherwise any
            // of the other listed flags adds a different one, and with none set only the base
            // remains.
            string heroHandsfQuery = Lookup(334454);
            if (cb || lr || sc)
                heroHandsfQuery += Lookup(334560);
            else if (fr || hfr || fcr || pf || isf || ifc || ps || isp || osc || isbb)
                heroHandsfQuery += Lookup(334726);
            string heroFilter = (pos != null && pos.IsHero || pos == null && osbb) ? (ess ? Lookup(335048) : Lookup(334954)) : Lookup(334858);
            string pokHQuery = Lookup(335142) + String.Format(Lookup(335234), startDate) + Lookup(335284) + String.Format(Lookup(335378), endDate) + Lookup(335428);
            string positionQuery = "";
            if (rFlags.Equals(Lookup(335486))) positionQuery = Lookup(335508);
            else if (rFlags.Equals(Lookup(335658))) positionQuery = Lookup(335680);
            else if (rFlags.Equals(Lookup(335818))) positionQuery = Lookup(335838);
            else if (rFlags.Equals(Lookup(335976))) positionQuery = Lookup(335988);
            else if (rFlags.Equals(Lookup(336126))) positionQuery = Lookup(336136);
            // The position condition here is built from table fragments around the unquoted
            // PositionId.
            positionQuery += pos == null ? "" : Lookup(336274) + pos.PositionId + Lookup(336326);
            PostgresGateway v = new PostgresGateway();
            string query = Lookup(336334) + heroHandsfQuery + Lookup(336730) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(336752) + positionQuery + Lookup(336770)
                + (LicenseState.LicenseManager.Registered && !LicenseState.LicenseManager.IsFullVersion() ? Lookup(336776) : "")
                + Lookup(336816) + postFlopQuery + Lookup(336836) + heroFilter + pokHQuery;
            // The text removed for a non-Postgres setup comes from the table here, not from the
            // literal used by the other loaders.
            if (!LicenseState.LicenseManager.UsesPostgres())
                query = query.Replace(Lookup(336844), "");
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            while (result.Read())
            {
                PokerHand data = new PokerHand();
                data.SetPlayerLabel(result["HandProperty"].ToString().Trim());
                // StackSize and BigBlindAmount are parsed as integers, so a non-integer value
                // throws and ends the load.
                int amount = Int32.Parse(result["StackSize"].ToString());
                data.PositionType_ID = result["PositionType_ID"].ToString();
                data.PositionType = data.PositionType_ID.Equals("2") ? "SB" : (data.PositionType_ID.Equals("1") ? "BB" : "");
                int bb = Int32.Parse(result["BigBlindAmount"].ToString());
                // The small blind pays half a big blind, rounded with Math.Round's default to-even
                // rule, and the big blind pays one full blind. For example, StackSize 1000 with bb
                // 50 as SB gives 1000 - 25 = 975, and with bb 5 as SB it gives 1000 - Round(2.5) =
                // 998.
                amount -= (int)Math.Round(data.PositionType.Equals("SB") ? 0.5 * bb : (data.PositionType.Equals("BB") ? bb : 0));
                data.NetAmountWon = amount.ToString();
                // The amount measured in big blinds, so 975 / 50 = 19.5. A bb of 0 gives an
                // infinite or NaN value because the division is done in double.
                data.winPercent = (double)amount / (double)bb;
                data.SetIsLive(isLive);
                playLoadArray.Add(data);
            }
            result.Close();
            v.CloseConnection();
            return playLoadArray;
        }
        /// <summary>
        /// Must be called before RenderHandImage, which reads cardImages directly.
        /// </summary>
        public static void LoadCardImages()
        {
            cardImages = BuildCardImages();
        }
        /// <summary>
        /// Card numbers run 1 to 52, and each image is stored at index number - 1.
        /// </summary>
        public static Image[] BuildCardImages()
        {
            List<Image> im = new List<Image>();
            for (int i = 1; i < 53; i++)
            {
                im.Add(CreateCardImage(i));
            }
            return im.ToArray();
        }
        /// <summary>
        /// Loads summary rows: per player when isAll is true, or per hand otherwise. Optional
        /// filters cover bet percentage, position, date range and licence state, with an optional
        /// ordering and a row count limit. Rows whose values fail to convert are skipped without
        /// any error.
        /// </summary>
        internal static List<PokerHand> LoadHandSummaries(ReportFilter pos, string filter, bool ignoreDates, bool filterByPosition, bool showWinnings, DateTime startDate, DateTime endDate, string orderBy, int resultNumber, bool isAll, string postFilter)
        {
            string betPercentageQuery = "";
            // Each named range becomes an inclusive BetPercent condition, so "150-199" keeps
            // values from 150 through 199. One more range comes from the table, and an unknown
            // filter adds no condition.
            if (filter.Equals("100-149")) betPercentageQuery = " and BetPercent >= 100 and BetPercent <= 149 ";
            else if (filter.Equals("150-199")) betPercentageQuery = " and BetPercent >= 150 and BetPercent <= 199 ";
            else if (filter.Equals("200-249")) betPercentageQuery = " and BetPercent >= 200 and BetPercent <= 249 ";
            else if (filter.Equals("250-299")) betPercentageQuery = " and BetPercent >= 250 and BetPercent <= 299 ";
            else if (filter.Equals(Lookup(337428))) betPercentageQuery = Lookup(337438);
            betPercentageQuery += pos == null ? "" : " and \"ApolloData\".\"PositionType_ID\"=" + pos.PositionId + " ";
            string timeStamp = "";
            if (!ignoreDates)
            {
                timeStamp = timeStamp + Lookup(337578) + String.Format(Lookup(337668), startDate) + Lookup(337718) + String.Format(Lookup(337812), endDate) + Lookup(337862);
            }
            string query = Lookup(337920) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(338556);
            // A false isAll replaces the whole base query, which also changes which columns the
            // read loop below expects.
            if (!isAll)
                query = Lookup(338618) + LicenseState.LicenseManager.GetPlayerQuery() + Lookup(339220);
            if (orderBy != null)
            {
                // resultNumber is placed between the ordering fragments as a limit. An orderBy
                // that matches none of the four table strings adds no ordering and no limit.
                if (orderBy == Lookup(339282))
                    query = query + Lookup(339364) + resultNumber.ToString() + Lookup(339410);
                else if (orderBy == Lookup(339308))
                    query = query + Lookup(339554) + resultNumber.ToString() + Lookup(339664);
                else if (orderBy == Lookup(339330))
                    query = query + Lookup(339812) + resultNumber.ToString() + Lookup(339858);
                else if (orderBy == Lookup(339346))
                    query = query + Lookup(340330) + resultNumber.ToString() + Lookup(340440);
            }
            string resultFilter = Lookup(340588)
                + ((pos != null && pos.IsHero || pos == null && filterByPosition) ? (showWinnings ? Lookup(340788) : Lookup(340770)) : Lookup(340750))
                + Lookup(340806);
            query += LicenseState.LicenseManager.Registered && !LicenseState.LicenseManager.IsFullVersion() ? Lookup(340812) : "";
            // The two modes close the query differently: only the per-hand mode inserts
            // postFilter, as given, before the bet-percentage and date conditions.
            if (isAll)
                query = query + resultFilter + Lookup(340850) + betPercentageQuery + Lookup(340864) + timeStamp + Lookup(340870);
            else
                query = query + resultFilter + Lookup(341138) + postFilter + Lookup(341184) + betPercentageQuery + Lookup(341200) + timeStamp + Lookup(341206);
            if (!LicenseState.LicenseManager.UsesPostgres())
                query = query.Replace(Lookup(341318), "");
            PostgresGateway v = new PostgresGateway();
            Npgsql.NpgsqlDataReader result = v.ExecuteReader(query);
            List<PokerHand> playLoadArray = new List<PokerHand>();
            while (result.Read())
            {
                try
                {
                    PokerHand payload = new PokerHand();
                    payload.NetAmountWon = result["NetAmountWon"].ToString();
                    payload.seatLabel = result["HandProperty"].ToString().Trim();
                    payload.winPercent = System.Convert.ToDouble(result["Risk"].ToString());
                    payload.tableSize = resultNumber;
                    // isAll rows count hands in TotalAmount, while per-hand rows store it as
                    // betAmount along with the hand id and timestamp.
                    if (isAll)
                    {
                        payload.handCount = Int32.Parse(result["TotalAmount"].ToString());
                    }
                    if (!isAll)
                    {
                        payload.PokerHand_ID = result["PokerHand_ID"].ToString();
                        payload.HandTimeStamp = result["HandTimeStamp"].ToString();
                        payload.betAmount = System.Convert.ToDouble(result["TotalAmount"].ToString());
                    }
                    playLoadArray.Add(payload);
                }
                catch (Exception ex)
                {

                }
            }
            result.Close();
            v.CloseConnection();
            return playLoadArray;
        }
        /// <summary>
        /// Selection sort in place, ascending: it moves the smallest remaining key to each position
        /// and returns the same list. The key is the win percentage when
        /// Config.AppSettings.ShowWinPercent is set, and NetAmountWon otherwise. The strict &lt;
        /// keeps the first-found row among equal keys.
        /// </summary>
        internal static List<PokerHand> SortHands(List<PokerHand> allHands)
        {
            for (int i = 0; i < allHands.Count - 1; i++)
            {
                int pos = i;
                for (int j = i + 1; j < allHands.Count; j++)
                {
                    // Percentage per row is winPercent * 100 / handCount rounded to two places, so
                    // 3 and 8 give 37.5. A handCount of 0 counts as 0.
                    double percentage = allHands[j].handCount == 0 ? 0 : Math.Round((double)(allHands[j].winPercent * 100) / allHands[j].handCount, 2);
                    // NetAmountWon is parsed even in percentage mode, so every row needs a numeric
                    // amount or the sort throws.
                    double amount = Double.Parse(allHands[j].NetAmountWon);
                    double perH = allHands[pos].handCount == 0 ? 0 : Math.Round((double)(allHands[pos].winPercent * 100) / allHands[pos].handCount, 2);
                    double amountH = Double.Parse(allHands[pos].NetAmountWon);
                    if (Config.AppSettings.ShowWinPercent ? percentage < perH : amount < amountH)
                        pos = j;
                }
                if (pos != i)
                {
                    PokerHand tmp = allHands[pos];
                    allHands[pos] = allHands[i];
                    allHands[i] = tmp;
                }
            }
            return allHands;
        }


        /// <summary>
        /// Cuts one 30 by 42 tile from the sprite sheet for card numbers 1 to 52. row is
        /// ceiling(card / 13), from 1 to 4, and col is card mod 13, which is 0 for multiples of 13.
        /// If Clone fails, the method returns a blank 48 by 22 bitmap, which is a different size
        /// from a real tile.
        /// </summary>
        public static System.Drawing.Image CreateCardImage(int card)
        {
            int wi = 16;
            int hei = 22;
            System.Drawing.Image im = new System.Drawing.Bitmap(wi * (3), hei);
            int wd = 30;
            int ht = 42;
            try
            {
                // For example, card 14 gives row 2 and col 1, and card 13 gives row 1 and col 0.
                int row = (int)Math.Ceiling((decimal)(card) / 13);
                int col = card - (int)Math.Floor((decimal)(card) / 13) * 13;

                System.Drawing.Bitmap cardImg;
                // Columns map to x positions: col 1 takes x 0, col 0 takes x 30, and col 2 to 12
                // take (14 - col) * 30, so card 2 is at x 360 and card 12 at x 60. The y position
                // is (4 - row) * 42, which is 126 for the first 13 cards.
                if (col == 0)
                    cardImg = PokerHand.cardSheet.Clone(new System.Drawing.Rectangle(wd, (4 - row) * ht, wd, ht),
         PokerHand.cardSheet.PixelFormat);
                else if (col == 1)
                    cardImg = PokerHand.cardSheet.Clone(new System.Drawing.Rectangle(0, (4 - row) * ht, wd, ht),
         PokerHand.cardSheet.PixelFormat);
                else
                    cardImg = PokerHand.cardSheet.Clone(
                        new System.Drawing.Rectangle((13 + 1 - col) * wd, (4 - row) * ht, wd, ht),
         PokerHand.cardSheet.PixelFormat);
                return cardImg;
            }
            catch (Exception ex)
            {
                im = new System.Drawing.Bitmap(wi * (3), hei);
            }
            return im;
        }

        /// <summary>
        /// Draws the given card numbers side by side, each scaled to 16 by 22 at x = 16 * index,
        /// onto a 48 by 22 canvas with room for three. A null or empty entry returns a 1 by 1
        /// bitmap at once. Any failure, such as text that is not a number, a number outside 1 to 52
        /// or LoadCardImages not yet run, returns a new blank canvas and drops the cards already
        /// drawn.
        /// </summary>
        public static System.Drawing.Image RenderHandImage(string[] cards)
        {
            int wi = 16;
            int hei = 22;
            System.Drawing.Image im = new System.Drawing.Bitmap(wi * (3), hei);
            foreach (string card in cards)
            {
                if (card == null || card.Equals(""))
                    return new System.Drawing.Bitmap(1, 1);
            }
            System.Drawing.Graphics gimg = System.Drawing.Graphics.FromImage(im);
            int pos = 0;
            try
            {
                for (int i = 0; i < cards.Length; i++)
                {

                    int card = Int32.Parse(cards[i]);
                    // Card number n uses entry n - 1, so {"1", "14", "52"} draws entries 0, 13 and
                    // 51 at x 0, 16 and 32.
                    System.Drawing.Bitmap cardImg = (System.Drawing.Bitmap)cardImages[card - 1];
                    gimg.DrawImage(cardImg,
                            new System.Drawing.Rectangle(pos, 0, wi, hei));
                    pos += wi;
                }
            }
            catch (Exception ex)
            {
                im = new System.Drawing.Bitmap(wi * (3), hei);
            }
            return im;
        }
    }
}

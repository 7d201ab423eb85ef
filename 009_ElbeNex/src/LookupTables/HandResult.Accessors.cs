/*
 * Maps hand fields to display names through the Localization lookup, reads values cached under
 * those names, and wraps the hand's backing fields in getters and setters. GetFieldName feeds the
 * cache helpers. Each helper builds its Cache key from the field's name, a looked-up separator and
 * the caller's key. It then reads slot 0 of the stored object array as a single value, or slot 1
 * as an int array. ParseFieldName inverts GetFieldName by trying each known field in turn.
 * LoadPokerHand uses the player, game and hand ids set through the accessors to query one row and
 * build a HandResult from it.
 */
using System;
using System.Collections.Generic;
using Npgsql;
using Database;

namespace LookupTables
{
    internal partial class HandResult
    {
        internal static string GetFieldName(HandField field)
        {
            // Each known field maps to the Localization text at a fixed number. HandField.Unknown
            // and any other value fall to an empty string, which the cache helpers then use as the
            // key prefix.
            switch (field)
            {
                case HandField.HeroCards: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(38964);
                case HandField.Flop: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(38980);
                case HandField.Turn: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(38996);
                case HandField.River: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39010);
                case HandField.Position: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39024);
                case HandField.PreflopAction: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39038);
                case HandField.Opponent: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39050);
                case HandField.Player: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39064);
                case HandField.Range: return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39078);
                default: return "";
            }
        }

        internal static HandField ParseFieldName(string text)
        {
            // This order decides which field wins if two names lower-case to the same text, since
            // the first match returns. A text that matches no name gives HandField.Unknown, and a
            // null text throws on ToLower.
            HandField[] fields = new HandField[]
            {
                HandField.HeroCards, HandField.Flop, HandField.Turn, HandField.River, HandField.Position,
                HandField.PreflopAction, HandField.Opponent, HandField.Player, HandField.Range
            };
            foreach (HandField field in fields)
            {
                // ToLower on both sides makes the match case-insensitive under the current
                // culture.
                if (GetFieldName(field).ToLower().Equals(text.ToLower()))
                    return field;
            }
            return HandField.Unknown;
        }

        internal static string GetCachedValue(HandField field, string key)
        {
            string fieldName = GetFieldName(field);
            // Only slot 0 of the cached object array is read and turned into text. A missing key
            // yields null rather than an empty string.
            if (Cache.ContainsKey(fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39090) + key))
                return (Cache[fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39096) + key] as object[])[0].ToString();
            return null;
        }

        internal static List<string> GetCachedIntList(HandField field, string key)
        {
            string fieldName = GetFieldName(field);
            // Starting from an empty array means a missing key gives an empty list rather than
            // null. The cast throws if slot 1 holds anything other than an int array.
            int[] ids = new int[0];
            if (Cache.ContainsKey(fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39102) + key))
                ids = (int[])(Cache[fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39108) + key] as object[])[1];
            List<string> result = new List<string>();
            foreach (int id in ids)
                result.Add(id.ToString());
            return result;
        }

        internal static string GetCachedIntText(HandField field, string key)
        {
            string fieldName = GetFieldName(field);
            string text = "";
            int[] ids = new int[0];
            if (Cache.ContainsKey(fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39114) + key))
                ids = (int[])(Cache[fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39120) + key] as object[])[1];
            // Each id is written followed by the looked-up text for 39126. The check below then
            // drops one trailing character when the text ends with the lookup for 39132. With no
            // ids the result stays empty.
            foreach (int id in ids)
                text = string.Concat(text, id, Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39126));
            if (text.EndsWith(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39132)))
                text = text.Substring(0, text.Length - 1);
            return text;
        }

        internal static string GetCachedIntTextForKeys(HandField field, string[] keys)
        {
            string fieldName = GetFieldName(field);
            string text = "";
            List<int> ids = new List<int>();
            // Ids from every key found are appended in key order, duplicates kept, and keys with
            // no entry are skipped. They are then joined and trimmed the same way as in
            // GetCachedIntText.
            foreach (string key in keys)
            {
                if (Cache.ContainsKey(fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39138) + key))
                    ids.AddRange((int[])(Cache[fieldName + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39144) + key] as object[])[1]);
            }
            foreach (int id in ids)
                text = string.Concat(text, id, Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39150));
            if (text.EndsWith(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39156)))
                text = text.Substring(0, text.Length - 1);
            return text;
        }

        /// <summary>
        /// Each property or Get/Set pair from here on reads and writes one backing field, often
        /// under a name unlike the accessor's. For example, PokerHand_ID uses name and GetGameId
        /// uses description, so go by the field each one touches.
        /// </summary>
        public string PokerHand_ID { get { return name; } set { name = value; } }

        public string GetGameId() { return description; }
        public void SetGameId(string value) { description = value; }

        public string GetTableId() { return path; }
        public void SetTableId(string value) { path = value; }

        public bool GetIsShowdown() { return flag; }
        public void SetIsShowdown(bool value) { flag = value; }

        public string GetPlayerId() { return category; }
        public void SetPlayerId(string value) { category = value; }

        public string StreetWentAllin { get { return author; } set { author = value; } }
        public string HandTimeStamp { get { return handTimeStamp; } set { handTimeStamp = value; } }
        public string GameTypeDescription { get { return gameTypeDescription; } set { gameTypeDescription = value; } }
        public string PokerGame { get { return pokerGame; } set { pokerGame = value; } }

        public string GetChipStack() { return chipStack; }
        public void SetChipStack(string value) { chipStack = value; }

        public string GetSeatNumber() { return seatNumber; }
        public void SetSeatNumber(string value) { seatNumber = value; }

        public string GetRank() { return owner; }
        public void SetRank(string value) { owner = value; }

        public string GetSuit() { return source; }
        public void SetSuit(string value) { source = value; }

        public string FlopCard1int { get { return flopCard1; } set { flopCard1 = value; } }

        public string GetTableSize() { return label; }
        public void SetTableSize(string value) { label = value; }

        public string GetDealerSeat() { return dealerSeat; }
        public void SetDealerSeat(string value) { dealerSeat = value; }

        /// <summary>
        /// TurnCardint is stored in content, and PreFlopPlayerActionType_ID is stored in turnCard,
        /// not in riverCard or any field named for action types.
        /// </summary>
        public string TurnCardint { get { return content; } set { content = value; } }
        public string RiverCardint { get { return riverCard; } set { riverCard = value; } }
        public string PreFlopPlayerActionType_ID { get { return turnCard; } set { turnCard = value; } }

        public string GetStreet() { return street; }
        public void SetStreet(string value) { street = value; }

        public string GetPot() { return host; }
        public void SetPot(string value) { host = value; }

        public string GetBet() { return bet; }
        public void SetBet(string value) { bet = value; }

        public string Action { get { return action; } set { action = value; } }
        public string PreFlopPlayerActionType { get { return preFlopPlayerActionType; } set { preFlopPlayerActionType = value; } }
        public string FlopplayerActionType { get { return color; } set { color = value; } }
        public string TurnplayerActionType { get { return format; } set { format = value; } }
        public string RiverplayerActionType { get { return details; } set { details = value; } }

        /// <summary>
        /// Amount is the only double here. Apart from the two bool flags, every other value is kept
        /// as a string.
        /// </summary>
        public double GetAmount() { return amount; }
        public void SetAmount(double value) { amount = value; }

        /// <summary>
        /// NetAmountWon is a string held in RaceNumber. It is separate from the double amount
        /// above.
        /// </summary>
        public string NetAmountWon { get { return RaceNumber; } set { RaceNumber = value; } }
        public string BigBlind { get { return bigBlind; } set { bigBlind = value; } }
        public string PositionType_ID { get { return PositionCode; } set { PositionCode = value; } }

        public string GetAnte() { return ante; }
        public void SetAnte(string value) { ante = value; }

        public string PositionType { get { return identifier; } set { identifier = value; } }
        public string Preflopaction { get { return group; } set { group = value; } }

        public string GetBlinds() { return blinds; }
        public void SetBlinds(string value) { blinds = value; }

        public string GetKicker() { return comment; }
        public void SetKicker(string value) { comment = value; }

        public string SklanskyBucks { get { return prefix; } set { prefix = value; } }
        public string EquityPct { get { return equityPct; } set { equityPct = value; } }

        public string GetHoleCards() { return alias; }
        public void SetHoleCards(string value) { alias = value; }

        public string GetBoard() { return board; }
        public void SetBoard(string value) { board = value; }

        public string GetRange() { return heading; }
        public void SetRange(string value) { heading = value; }

        public string GetComment() { return comment2; }
        public void SetComment(string value) { comment2 = value; }

        public string GetTag() { return origin; }
        public void SetTag(string value) { origin = value; }

        public bool GetIsAllIn() { return isAllIn; }
        public void SetIsAllIn(bool value) { isAllIn = value; }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles every single quote, so a'b becomes a''b inside a quoted SQL literal. Null
            // passes through as null, and string.Concat then treats it as empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds and returns a new HandResult from the query result. The current instance only
        /// supplies the ids and is not updated.
        /// </summary>
        public HandResult LoadPokerHand()
        {
            DatabaseConnection connection = new DatabaseConnection();
            // Looked-up text fragments are interleaved with the player id (used twice), the game
            // id and PokerHand_ID, each escaped first. All three ids must be set before calling.
            string query = string.Concat(new string[]
            {
                Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(39162),
                EscapeSqlLiteral(GetPlayerId()),
                Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(41060),
                EscapeSqlLiteral(GetPlayerId()),
                Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(41102),
                EscapeSqlLiteral(GetGameId()),
                Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(41148),
                EscapeSqlLiteral(PokerHand_ID),
                Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(41194)
            });
            // Every occurrence of the lookup for 41364 is removed from the assembled query before
            // it runs.
            query = query.Replace(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(41364), "");
            NpgsqlDataReader reader = connection.ExecuteReader(query);
            // Only the first row is read, and FromReader turns it into the returned object.
            reader.Read();
            HandResult hand = FromReader(reader);
            // The reader is closed before the connection that produced it.
            reader.Close();
            connection.CloseConnection();
            return hand;
        }
    }
}

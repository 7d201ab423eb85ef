// Data access of every DorviNia screen (missing from the sources), written from its callers: the query builders
// return SQL over the tracker's hand database (schema in 003_DorviNia/sql/schema.sql) with a {%Filter%} slot the
// screens fill with " and ..." conditions; ExecuteQuery runs it against the database named by the Settings.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Npgsql;

namespace DorviNia
{
    public class BelteLinDataAccess
    {
        static readonly object Sync = new object();
        static BelteLinDataAccess _instance;
        readonly ConcurrentDictionary<string, DataSet> _cache = new ConcurrentDictionary<string, DataSet>();
        readonly ConcurrentDictionary<NpgsqlCommand, string> _active = new ConcurrentDictionary<NpgsqlCommand, string>();
        static Dictionary<string, int> _actionTypes;

        public static BelteLinDataAccess Instance()
        {
            lock (Sync) return _instance ?? (_instance = new BelteLinDataAccess());
        }

        #region Running queries

        public DataSet ExecuteQuery(string sql) { return ExecuteQuery(sql, null); }

        /// <summary>
        /// Runs the query (results are cached per SQL text until ClearCache) and returns a copy the caller may
        /// change; null when it fails or is cancelled (the error is logged). The tag groups queries for
        /// CancelActiveQueries.
        /// </summary>
        public DataSet ExecuteQuery(string sql, string tag)
        {
            DataSet cached;
            if (_cache.TryGetValue(sql, out cached)) return cached.Copy();
            try
            {
                using (var connection = new NpgsqlConnection(Common.Instance().ConnectionString))
                using (var command = new NpgsqlCommand(sql, connection) { CommandTimeout = 0 })
                {
                    connection.Open();
                    var ds = new DataSet();
                    _active[command] = tag ?? string.Empty;
                    try { new NpgsqlDataAdapter(command).Fill(ds); }
                    finally { string removed; _active.TryRemove(command, out removed); }
                    _cache[sql] = ds;
                    return ds.Copy();
                }
            }
            catch (Exception ex)
            {
                Common.Instance().Logger.Error(String.Format("Query failed: {0}\n{1}", ex.Message, sql));
                return null;
            }
        }

        public void CancelActiveQueries(string tag)
        {
            foreach (var entry in _active.Where(e => e.Value == tag).ToList())
            {
                try { entry.Key.Cancel(); }
                catch (Exception ex) { Common.Instance().Logger.Error("Cancel failed: " + ex.Message); }
            }
        }

        public void ClearCache()
        {
            _cache.Clear();
            _actionTypes = null;
        }

        /// <summary>Opens a connection with the given values (the database from the Settings); false, logged, on failure.</summary>
        public bool TestConnection(string server, string port, string user, string password)
        {
            try
            {
                var builder = new NpgsqlConnectionStringBuilder { Host = server, Port = int.Parse(port), Username = user, Password = password, Database = Properties.Settings.Default.Database, Timeout = 5 };
                using (var connection = new NpgsqlConnection(builder.ConnectionString))
                    connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                Common.Instance().Logger.Error("Cannot connect to the database: " + ex.Message);
                return false;
            }
        }

        void NonQuery(string sql)
        {
            try
            {
                using (var connection = new NpgsqlConnection(Common.Instance().ConnectionString))
                using (var command = new NpgsqlCommand(sql, connection) { CommandTimeout = 0 })
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Common.Instance().Logger.Error(String.Format("Statement failed: {0}\n{1}", ex.Message, sql));
            }
        }

        /// <summary>Thread-pool callbacks of DatabaseSettings.</summary>
        public void CreateIndexes(object state)
        {
            NonQuery("CREATE INDEX playerhandscashkeycolumns_ha_idx1 ON playerhandscashkeycolumns USING btree (playerhand_id)");
        }

        public void DropIndexes(object state)
        {
            NonQuery("DROP INDEX IF EXISTS playerhandscashkeycolumns_ha_idx1");
        }

        #endregion

        #region Look-ups for the selection controls

        /// <summary>Item 0 means "all"; the others carry the id in their Tag.</summary>
        void Fill(ItemsControl box, string sql, string anyText, Func<object, object, object> tag)
        {
            DataSet ds = ExecuteQuery(sql);
            box.Dispatcher.Invoke(new Action(() =>
            {
                box.Items.Clear();
                box.Items.Add(box is ListBox ? (object)new ListBoxItem { Content = anyText } : new ComboBoxItem { Content = anyText });
                if (ds != null)
                    foreach (DataRow row in ds.Tables[0].Rows)
                        box.Items.Add(box is ListBox ? (object)new ListBoxItem { Content = row[1], Tag = tag(row[0], row[1]) } : new ComboBoxItem { Content = row[1], Tag = tag(row[0], row[1]) });
                if (box is Selector) ((Selector)box).SelectedIndex = 0;
            }));
        }

        public void LoadGameTypes(ComboBox box)
        {
            Fill(box, "select gametype_id, description from gametypes where istourney = false and pokergame = 1 order by bigblind", "All stakes", (id, name) => id);
        }

        public void LoadSiteTypes(ComboBox box)
        {
            Fill(box, "select site_id, sitename from pokersites order by sitename", "All sites", (id, name) => id);
        }

        /// <summary>The Tag of each action is the condition on the given PHKC column.</summary>
        public void LoadActionTypes(ListBox box, string column)
        {
            Fill(box, "select playeractiontype_id, actionstring from playeractiontypes where playeractiontype_id > 0 order by actionstring", "Any", (id, name) => "PHKC." + column + " = " + id);
        }

        public IEnumerable<string> SuggestPlayers(string prefix)
        {
            var names = new List<string>();
            try
            {
                using (var connection = new NpgsqlConnection(Common.Instance().ConnectionString))
                using (var command = new NpgsqlCommand("select playername from players where playername ilike @prefix || '%' order by playername limit 20", connection))
                {
                    command.Parameters.AddWithValue("prefix", prefix.Replace("%", "\\%").Replace("_", "\\_"));
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                        while (reader.Read()) names.Add(reader.GetString(0));
                }
            }
            catch (Exception ex)
            {
                Common.Instance().Logger.Error("Player look-up failed: " + ex.Message);
            }
            return names;
        }

        static readonly string[] Positions = { "SB", "BB", "EP", "MP", "CO", "BTN" };

        public static string PositionTypeIDToString(int positionTypeId)
        {
            return positionTypeId >= 0 && positionTypeId < Positions.Length ? Positions[positionTypeId] : "?";
        }

        /// <summary>Id of a street action such as "X", "B", "XC" in playeractiontypes (0 if unknown).</summary>
        public static int ActionTypeIdForString(string action)
        {
            if (_actionTypes == null)
            {
                DataSet ds = Instance().ExecuteQuery("select playeractiontype_id, actionstring from playeractiontypes");
                _actionTypes = ds == null ? new Dictionary<string, int>() : ds.Tables[0].Rows.Cast<DataRow>().ToDictionary(r => (string)r[1], r => Convert.ToInt32(r[0]));
            }
            int id;
            return _actionTypes.TryGetValue(action.Trim(), out id) ? id : 0;
        }

        /// <summary>The tournament form of a query: hands from tourneyhands, player hands of a tournament.</summary>
        public static string ConvertHoldemToTourneyQuery(string query)
        {
            return query.Replace("pokerhands", "tourneyhands").Replace("tourneysummaries_id is null", "tourneysummaries_id is not null");
        }

        /// <summary>
        /// TourneySelection's conditions: the site (null for any) and a big-blind range, which applies when min &gt; 0
        /// and min &lt; max; gametypes.bigblind is stored times 100.
        /// </summary>
        public static List<string> BuildTourneyFilters(object siteId, string blindsMin, string blindsMax)
        {
            var filters = new List<string>();
            if (siteId != null)
                filters.Add(" pokerhands.site_id = " + siteId + " ");
            int min, max;
            if (int.TryParse(blindsMin, out min) && int.TryParse(blindsMax, out max) && min > 0 && min < max)
            {
                filters.Add(" gametypes.bigblind >= " + min * 100 + " ");
                filters.Add(" gametypes.bigblind <= " + max * 100 + " ");
            }
            return filters;
        }

        #endregion

        #region SQL pieces

        const string HandsFrom = @"
            from playerhandscashkeycolumns as PHKC
            join playerhandscashmisc as {0} on {0}.playerhand_id = PHKC.playerhand_id
            join players as P on P.player_id = PHKC.player_id
            join pokerhands on pokerhands.pokerhand_id = PHKC.pokerhand_id
            join gametypes on gametypes.gametype_id = pokerhands.gametype_id
            join playerhandsstreet as S on S.playerhand_id = PHKC.playerhand_id and S.street = {1}
            join playeractiontypes as A on A.playeractiontype_id = PHKC.{2}playeractiontype_id
            where PHKC.tourneysummaries_id is null {{%Filter%}} ";

        static string From(Street street, string misc = "PM")
        {
            return String.Format(HandsFrom, misc, (int)street, street.ToString().ToLowerInvariant());
        }

        /// <summary>
        /// Hand strength flag of each data point Tag: the charts give category N (strength N, 1 nothing .. 6 two pair
        /// or better) Tag 7 - N, so Tag 1 is two pair or better and Tag 6 nothing; 7/8 unknown hands won/lost.
        /// </summary>
        static string TagFlag(int tag)
        {
            return tag <= 6 ? "S.handstrength = " + (7 - tag) : "S.handstrength = 0 and PHKC.netamountwon " + (tag == 7 ? "> 0" : "<= 0");
        }

        static readonly string[] UnknownNames = { "unknownwonhand", "unknownfoldedhand" };

        /// <summary>Category N counts hand strength N (Tag 7 - N).</summary>
        static string CategoryColumns(bool totals)
        {
            var columns = Enumerable.Range(1, 6).Select(n => Flag(TagFlag(7 - n), "strengthcategory" + n, totals))
                .Concat(new[] { Flag(TagFlag(7), UnknownNames[0], totals), Flag(TagFlag(8), UnknownNames[1], totals) });
            return String.Join(", ", columns);
        }

        static string Flag(string condition, string name, bool total)
        {
            return total ? String.Format("sum(case when {0} then 1 else 0 end) as {1}total", condition, name) : String.Format("({0}) as {1}", condition, name);
        }

        /// <summary>Hands-list flags: column 1 + Tag holds the flag of that Tag.</summary>
        static string TagColumns()
        {
            return String.Join(", ", Enumerable.Range(1, 8).Select(t => String.Format("({0}) as tag{1}", TagFlag(t), t)));
        }

        static string Rank(string column) { return String.Format("(case when {0} % 13 = 0 then 13 else {0} % 13 end)::int as {1}", "pokerhands." + column, column); }

        static readonly string Cards = String.Join(", ", new[] { "flopcard1", "flopcard2", "flopcard3", "turncard", "rivercard" }.Select(Rank));

        static readonly string[] FlushDraws = { "NoFlushDraw", "TwoCardNutFlushDraw", "TwoCardHighFlushDraw", "TwoCardLowFlushDraw", "OneCardNutFlushDraw", "OneCardHighFlushDraw", "OneCardLowFlushDraw", "TwoCardBackdoorNutFlushDraw", "TwoCardBackdoorFlushDraw", "OneCardBackdoorNutFlushDraw" };
        static readonly string[] StraightDraws = { "NoStraightDraw", "TwoCardOpenEndedStraightDraw", "TwoCardGutshotStraightDraw", "OneCardOpenEndedStraightDraw", "OneCardGutshotStraightDraw", "TwoCardBackdoorStraightDraw" };

        /// <summary>The 16 draw flags (flushdrawvalue 0..9, straightdrawvalue 0..5), summed or per hand.</summary>
        static string DrawColumns(bool sum)
        {
            var flags = FlushDraws.Select((n, i) => new { n, c = "S.flushdrawvalue = " + i })
                .Concat(StraightDraws.Select((n, i) => new { n, c = "S.straightdrawvalue = " + i }));
            return String.Join(", ", flags.Select(f => String.Format(sum ? "sum((case when {0} then 1 else 0 end)) as \"{1}\"" : "(case when {0} then 1 else 0 end) as \"{1}\"", f.c, f.n)));
        }

        /// <summary>Bucket of an amount in steps of 10 big blinds, the last bucket (20) holding the rest.</summary>
        static string BBBucket(string amount) { return String.Format("least(floor({0}::float8 / gametypes.bigblind / 10), 20)::float8", amount); }

        /// <summary>Bucket of an amount in steps of width % of a pot, the last bucket holding the rest.</summary>
        static string PotBucket(string amount, string pot, int width, int last) { return String.Format("least(floor(100.0 * {0} / greatest({1}, 1) / {2}), {3})", amount, pot, width, last); }

        /// <summary>
        /// Size bucket of a street action: 10 % of the pot at the start of the street each (the last, 20, holding
        /// the rest); all-ins in steps of 10 big blinds.
        /// </summary>
        static string SizeBucket(Street street, PlayerAction action, string amount)
        {
            return action == PlayerAction.AllIn ? BBBucket(amount) : PotBucket(amount, "pokerhands." + street.ToString().ToLowerInvariant() + "potsize", 10, 20) + "::float8";
        }

        /// <summary>The player's action on the street, from the action letters (X check, B bet, C call, R raise, F fold).</summary>
        static string ActionCondition(PlayerAction action)
        {
            switch (action)
            {
                case PlayerAction.Bet: return "A.actionstring like 'B%'";
                case PlayerAction.Call: return "A.actionstring in ('C', 'XC')";
                case PlayerAction.Raise: return "(A.actionstring like 'R%' or A.actionstring like 'XR%')";
                case PlayerAction.CallRaise: return "A.actionstring like 'B%C'";
                case PlayerAction.Check: return "A.actionstring = 'X'";
                case PlayerAction.AllIn: return "S.allin";
                case PlayerAction.FoldToRaise: return "A.actionstring like 'B%F'";
                default: return "A.actionstring like '%F'";
            }
        }

        static string Num(double value) { return value.ToString(CultureInfo.InvariantCulture); }

        /// <summary>Grouped by made-hand value: the value, its hand count and the 16 draw counts (HandStrengthDetail).</summary>
        static string MadeHandDetail(string from, string condition, bool perHand)
        {
            if (perHand)
                return String.Format("select S.madehandvalue, {0}, pokerhands.pokerhand_id, {1} {2} and {3}", Cards, DrawColumns(false), from, condition);
            return String.Format("select S.madehandvalue, count(*) as madehandvaluecount, {0} {1} and {2} group by S.madehandvalue order by S.madehandvalue", DrawColumns(true), from, condition);
        }

        static string HandsList(string from, string condition)
        {
            return String.Format("select pokerhands.handhistory, pokerhands.pokerhand_id, {0}, {1} {2} and {3} order by pokerhands.handtimestamp", TagColumns(), Cards, from, condition);
        }

        #endregion

        #region Street actions and lines

        /// <summary>
        /// Hands where the player made the action on the street, by size bucket (SizeBucket): per bucket the
        /// hand strength totals; per hand (detailed board filter) the flags and board ranks; or the hands list.
        /// A bucket narrows to one bucket (one summary row).
        /// </summary>
        public static string BuildCallBetRaiseQuery(Street street, PlayerAction action, bool useDetailBoardTextureFilter, bool handsList, int? bucket = null)
        {
            string from = From(street), bucketExpr = SizeBucket(street, action, "S.amount");
            string condition = ActionCondition(action) + (bucket.HasValue ? " and " + bucketExpr + " = " + bucket.Value : "");
            if (handsList) return HandsList(from, condition);
            if (useDetailBoardTextureFilter)
                return String.Format("select {0} as sizebucket, {1}, {2} {3} and {4}", bucketExpr, CategoryColumns(false), Cards, from, condition);
            return String.Format("select {0} as sizebucket, {1} {2} and {3} group by 1 order by 1", bucketExpr, CategoryColumns(true), from, condition);
        }

        public static string BuildCallBetRaiseDetailQuery(Street street, PlayerAction action, bool useDetailBoardTextureFilter, int bucket)
        {
            return MadeHandDetail(From(street), ActionCondition(action) + " and " + SizeBucket(street, action, "S.amount") + " = " + bucket, useDetailBoardTextureFilter);
        }

        static readonly Dictionary<PlayerAction, string[]> Facing = new Dictionary<PlayerAction, string[]>
        {
            // faced, folded, called, raised, check-raised
            { PlayerAction.Bet, new[] { "A.actionstring in ('F', 'C', 'XF', 'XC') or A.actionstring like 'R%' or A.actionstring like 'XR%'", "A.actionstring in ('F', 'XF')", "A.actionstring in ('C', 'XC')", "A.actionstring like 'R%'", "A.actionstring like 'XR%'" } },
            { PlayerAction.Raise, new[] { "A.actionstring like 'B_%'", "A.actionstring like 'B%F'", "A.actionstring like 'B%C'", "A.actionstring like 'BR%'", "false" } },
        };

        /// <summary>How the player answered a bet (or a raise of his bet), by the size bucket (% of the street's pot) of the amount faced.</summary>
        public static string BuildActionFacingBetQuery(Street street, PlayerAction facing, bool useDetailBoardTextureFilter, bool handsList, int? bucket = null)
        {
            string[] f = Facing[facing == PlayerAction.Raise ? PlayerAction.Raise : PlayerAction.Bet];
            string from = From(street), bucketExpr = SizeBucket(street, facing, "S.facingamount");
            string condition = "(" + f[0] + ")" + (bucket.HasValue ? " and " + bucketExpr + " = " + bucket.Value : "");
            if (handsList) return HandsList(from, condition);
            string[] names = { "folded", "called", "raised", "checkraised" };
            string columns = String.Join(", ", names.Select((n, i) => String.Format(useDetailBoardTextureFilter ? "(case when {0} then 1 else 0 end) as {1}" : "sum(case when {0} then 1 else 0 end) as {1}", f[i + 1], n)));
            if (useDetailBoardTextureFilter)
                return String.Format("select {0} as sizebucket, {1}, {2} {3} and {4}", bucketExpr, columns, Cards, from, condition);
            return String.Format("select {0} as sizebucket, {1} {2} and {3} group by 1 order by 1", bucketExpr, columns, from, condition);
        }

        /// <summary>All-in hands by the size bucket of the amount put in on the street.</summary>
        public static string BuildAIHandStrengthQuery(Street street, bool useDetailBoardTextureFilter)
        {
            return BuildCallBetRaiseQuery(street, PlayerAction.AllIn, useDetailBoardTextureFilter, false);
        }

        /// <summary>The all-in hands list; the caller puts the bucket in {%Bucket%}.</summary>
        public static string BuildAIHandStrengthDetailQuery(Street street, bool useDetailBoardTextureFilter)
        {
            return HandsList(From(street), "S.allin and " + BBBucket("S.amount") + " = {%Bucket%}");
        }

        static string LineCondition(Street street, string action)
        {
            return action == null ? "true" : "PHKC." + street.ToString().ToLowerInvariant() + "playeractiontype_id = " + ActionTypeIdForString(action);
        }

        /// <summary>The actions of the earlier streets, the last one on the street before this one.</summary>
        static string PreviousActions(Street street, List<string> previousActions)
        {
            var conditions = (previousActions ?? new List<string>()).AsEnumerable().Reverse()
                .Select((a, i) => String.Format(" and PHKC.{0}playeractiontype_id = {1}", ((Street)((int)street - 1 - i)).ToString().ToLowerInvariant(), ActionTypeIdForString(a)));
            return String.Concat(conditions);
        }

        /// <summary>How often each action line (A.actionstring) was taken on the street; or the hands of one line.</summary>
        public static string BuildLineQuery(Street street, bool useDetailBoardTextureFilter, bool handsList, string action)
        {
            return BuildSecondaryLineQuery(street, useDetailBoardTextureFilter, null, handsList, action);
        }

        /// <summary>As BuildLineQuery, after the earlier streets' actions.</summary>
        public static string BuildSecondaryLineQuery(Street street, bool useDetailBoardTextureFilter, List<string> previousActions, bool handsList, string action)
        {
            string from = From(street) + PreviousActions(street, previousActions);
            if (handsList) return HandsList(from, LineCondition(street, action));
            return String.Format("select A.actionstring, count(*) as actiontotal {0} group by A.actionstring order by actiontotal desc", from);
        }

        public static string BuildPrimaryLineDetailQuery(Street street, bool useDetailBoardTextureFilter, string action)
        {
            return BuildSecondaryLineDetailQuery(street, useDetailBoardTextureFilter, null, action);
        }

        public static string BuildSecondaryLineDetailQuery(Street street, bool useDetailBoardTextureFilter, List<string> previousActions, string action)
        {
            return MadeHandDetail(From(street) + PreviousActions(street, previousActions), LineCondition(street, action), useDetailBoardTextureFilter);
        }

        /// <summary>One row: the hand count, then the strength category totals of the line's hands.</summary>
        public static string BuildPrimaryLineHandStrengthQuery(Street street, bool useDetailBoardTextureFilter, bool handsList, string action)
        {
            return BuildSecondaryLineHandStrengthQuery(street, useDetailBoardTextureFilter, null, handsList, action);
        }

        public static string BuildSecondaryLineHandStrengthQuery(Street street, bool useDetailBoardTextureFilter, List<string> previousActions, bool handsList, string action)
        {
            string from = From(street) + PreviousActions(street, previousActions);
            if (handsList) return HandsList(from, LineCondition(street, action));
            return String.Format("select count(*) as handcount, {0} {1} and {2}", CategoryColumns(true), from, LineCondition(street, action));
        }

        #endregion

        #region C-bets

        static string CBetFrom { get { return From(Street.Flop, "PH") + " and (PH.flopcbetmade or PH.flopfacedcbet)"; } }
        /// <summary>C-bet sizes in steps of 5 % of the flop pot, the last bucket (40) holding the rest.</summary>
        static readonly string FacingBucket = PotBucket("S.facingamount", "pokerhands.floppotsize", 5, 40) + "::int", MadeBucket = PotBucket("S.amount", "pokerhands.floppotsize", 5, 40) + "::int";
        static readonly string[] CBetActions = { "PH.flopfoldedtocbet", "PH.calledcbet", "PH.raisedcbet", "PH.flopcbetmade" };

        /// <summary>
        /// One row per flop where the player faced or made a c-bet: 0 bucket faced, 1-3 folded/called/raised, 4-8
        /// board ranks, 9 hand id, 10-17 the Tag flags (Tag 1 two pair or better .. 6 nothing, unknown won/lost), 18
        /// c-bet made, 19 its bucket. An action (0 fold, 1 call, 2 raise, 3 c-bet) and bucket narrow it to those hands.
        /// </summary>
        public static string BuildCBetActionsQuery(int? action, int? bucket)
        {
            return String.Format("select {0} as facingbucket, PH.flopfoldedtocbet, PH.calledcbet, PH.raisedcbet, {1}, pokerhands.pokerhand_id, {2}, PH.flopcbetmade, {3} as cbetbucket {4}{5}",
                FacingBucket, Cards, TagColumns(), MadeBucket, CBetFrom, action.HasValue ? " and " + CBetCondition(action.Value, bucket ?? 0) : "");
        }

        static string CBetCondition(int action, int bucket)
        {
            return (action >= 0 && action < 4 ? CBetActions[action] : "true") + " and " + (action == 3 ? MadeBucket : FacingBucket) + " = " + bucket;
        }

        /// <summary>The hands of a bucket for export: 0 hand text, 1-10 hand facts, 11-18 the Tag flags (column 10 + Tag); {%Action%} narrows the action.</summary>
        public static string BuildCBetActionsExportQuery(int bucket, int action)
        {
            return String.Format("select pokerhands.handhistory, pokerhands.pokerhand_id, {0}, pokerhands.handtimestamp, pokerhands.site_id, pokerhands.gametype_id, {1} as facingbucket, {2} {3} {{%Action%}} and {4} = {5}",
                Cards, FacingBucket, TagColumns(), CBetFrom, action == 3 ? MadeBucket : FacingBucket, bucket);
        }

        /// <summary>Per hand: made-hand value, board ranks, hand id, then the 16 draw flags (columns 7-22).</summary>
        public static string BuildCBetActionsDetailsQuery(Street street, int action, int bucket)
        {
            return MadeHandDetail(CBetFrom, CBetCondition(action, bucket), true);
        }

        #endregion

        #region Game statistics

        const string PokerHandsFrom = " from pokerhands join gametypes on gametypes.gametype_id = pokerhands.gametype_id where 1=1 {%Filter%} ";

        /// <summary>
        /// The tournament form reads tourneyhands under the alias pokerhands, the name the filter the screen puts in later
        /// uses, and the player hands of a tournament.
        /// </summary>
        static string ForGameType(string query, GameType gameType)
        {
            return gameType == GameType.HoldemTournament ? query.Replace(" from pokerhands ", " from tourneyhands as pokerhands ").Replace("tourneysummaries_id is null", "tourneysummaries_id is not null") : query;
        }

        /// <summary>Hands by final pot size in big blinds: potsize, potcount.</summary>
        public static string BuildPotSizeQuery(GameType gameType)
        {
            return ForGameType("select floor(pokerhands.potsize::float8 / gametypes.bigblind)::int as potsize, count(*) as potcount" + PokerHandsFrom + "group by 1 order by 1", gameType);
        }

        public static string BuildNumberOfPlayersSawFlopQuery(GameType gameType)
        {
            return ForGameType("select pokerhands.numberofplayerssawflop, count(*) as handcount" + PokerHandsFrom + "group by 1 order by 1", gameType);
        }

        /// <summary>One row: hands ended preflop, on the flop, turn, river, at showdown (furthest street any player saw).</summary>
        public static string BuildMaxStreetQuery(GameType gameType)
        {
            string counts = String.Join(", ", new[] { "preflop", "flop", "turn", "river", "showdown" }.Select((s, i) => String.Format("count(*) filter (where ms.maxstreet = {0}) as ended{1}", i, s)));
            return ForGameType("select " + counts + " from pokerhands join gametypes on gametypes.gametype_id = pokerhands.gametype_id" +
                " join (select pokerhand_id, max(maxstreetseen) as maxstreet from playerhandscashkeycolumns where tourneysummaries_id is null group by pokerhand_id) as ms on ms.pokerhand_id = pokerhands.pokerhand_id where 1=1 {%Filter%}", gameType);
        }

        static string ShowdownFrom(bool won) { return From(Street.River) + " and PHKC.maxstreetseen = 4 and PHKC.netamountwon " + (won ? "> 0" : "< 0"); }

        static string ShowdownBucket(bool won) { return String.Format("floor({0}PHKC.netamountwon::float8 / gametypes.bigblind)::int", won ? "" : "-"); }

        /// <summary>Showdowns won, by big blinds won (river hand strength totals); a bucket gives its one row.</summary>
        public static string BuildWinningHandsAtShowdownQuery(int? bucket) { return ShowdownQuery(true, bucket); }

        /// <summary>Showdowns lost: the bucket column is minus the big blinds lost; a bucket (as that column holds it) gives its row.</summary>
        public static string BuildLosingHandsAtShowdownQuery(int? bucket) { return ShowdownQuery(false, bucket); }

        static string ShowdownQuery(bool won, int? bucket)
        {
            string b = ShowdownBucket(won);
            string column = (won ? "" : "-") + b;
            return String.Format("select {0} as bucket, {1} {2}{3} group by 1 order by 1 {4}", column, CategoryColumns(true), ShowdownFrom(won),
                bucket.HasValue ? " and " + column + " = " + bucket.Value : "", won ? "" : "desc");
        }

        /// <summary>The hands of a bucket: 0 hand text, 1-4 hand facts, 5-12 the Tag flags (column 4 + Tag).</summary>
        public static string BuildWinningHandsAtShowdownExportQuery(int bucket) { return ShowdownExport(true, bucket); }

        public static string BuildLosingHandsAtShowdownExportQuery(int bucket) { return ShowdownExport(false, bucket); }

        static string ShowdownExport(bool won, int bucket)
        {
            return String.Format("select pokerhands.handhistory, pokerhands.pokerhand_id, pokerhands.handtimestamp, pokerhands.site_id, pokerhands.gametype_id, {0} {1} and {2} = {3} order by pokerhands.handtimestamp",
                TagColumns(), ShowdownFrom(won), ShowdownBucket(won), bucket);
        }

        public static string BuildWinningHandsAtShowdownDetailQuery(int bucket) { return MadeHandDetail(ShowdownFrom(true), ShowdownBucket(true) + " = " + bucket, false); }

        public static string BuildLosingHandsAtShowdownDetailQuery(int bucket) { return MadeHandDetail(ShowdownFrom(false), ShowdownBucket(false) + " = " + bucket, false); }

        #endregion

        #region Player statistics and profiles

        const string PlayersFrom = @"
            from compiledresults_month cp
            join compiledplayerresults_month cpr on cp.compiledplayerresults_id = cpr.compiledplayerresults_id
            join players on cp.player_id = players.player_id
            join gametypes on cp.gametype_id = gametypes.gametype_id
            where 1=1 {%Filter%} group by cp.player_id {%Filter2%}";

        /// <summary>
        /// Players by a statistic in buckets of the given width: bucket, players, winners, losers, breakeven, where a
        /// winner wins more than breakevenRange big blinds per 100 hands and a loser loses more.
        /// </summary>
        static string StatisticsQuery(string statistic, double bucketWidth, double breakevenRange)
        {
            return String.Format(@"select bucket, count(*) as players, sum(case when bb100 > {2} then 1 else 0 end) as winners,
                sum(case when bb100 < -{2} then 1 else 0 end) as losers, sum(case when bb100 between -{2} and {2} then 1 else 0 end) as breakeven
                from (select cp.player_id, least(floor(({0}) / {1}), 100) as bucket,
                    100.0 * sum(cpr.netamountwon::numeric / gametypes.bigblind) / greatest(sum(cp.totalhands), 1) as bb100 {3}) as stats
                group by bucket order by bucket", statistic, Num(bucketWidth), Num(breakevenRange), PlayersFrom);
        }

        static string Percent(string part, string whole) { return String.Format("100.0 * sum({0}) / greatest(sum({1}), 1)", part, whole); }

        public static string BuildVPIPStatisticsQuery(double breakevenRange) { return StatisticsQuery(Percent("cpr.vpiphands", "cp.totalhands"), 5, breakevenRange); }

        public static string BuildPFRStatisticsQuery(double breakevenRange) { return StatisticsQuery(Percent("cpr.pfrhands", "cp.totalhands"), 5, breakevenRange); }

        /// <summary>Aggression factor in half-unit buckets.</summary>
        public static string BuildAFStatisticsQuery(double breakevenRange) { return StatisticsQuery("sum(cpr.totalbets)::numeric / greatest(sum(cpr.totalcalls), 1)", 0.5, breakevenRange); }

        /// <summary>3-bet % in buckets of 2.</summary>
        public static string Build3BetStatisticsQuery(double breakevenRange) { return StatisticsQuery(Percent("cpr.threebetmade", "cpr.threebetopportunities"), 2, breakevenRange); }

        public static string BuildWTSDStatisticsQuery(double breakevenRange) { return StatisticsQuery(Percent("cpr.wenttoshowdown", "cpr.sawflop"), 5, breakevenRange); }

        /// <summary>Per player the statistics AutoRate rules test (percentages, AF) and the hand count.</summary>
        public static string BuildPlayerProfileAutoRateQuery()
        {
            return "select cp.player_id, " + Percent("cpr.vpiphands", "cp.totalhands") + " as vpip, " + Percent("cpr.pfrhands", "cp.totalhands") + " as pfr, " +
                Percent("cpr.threebetmade", "cpr.threebetopportunities") + " as threebet, " + Percent("cpr.stealattempts", "cpr.stealopportunities") + " as stealatt, " +
                "sum(cpr.totalbets)::numeric / greatest(sum(cpr.totalcalls), 1) as af, " + Percent("cpr.wenttoshowdown", "cpr.sawflop") + " as wtsd, " +
                Percent("cpr.wonshowdown", "cpr.wenttoshowdown") + " as watsd, " + Percent("cpr.wonwhensawflop", "cpr.sawflop") + " as wwsf, sum(cp.totalhands) as hands" +
                PlayersFrom.Replace("{%Filter2%}", "");
        }

        #endregion

        #region Preflop ranges and showdowns

        const string PreflopFrom = @"
            from playerhandscashkeycolumns as PHKC
            join playerhandscashmisc as PM on PM.playerhand_id = PHKC.playerhand_id
            join players as P on P.player_id = PHKC.player_id
            join pokerhands on pokerhands.pokerhand_id = PHKC.pokerhand_id
            join gametypes on gametypes.gametype_id = pokerhands.gametype_id
            where PHKC.tourneysummaries_id is null and PHKC.holecard1int > 0 and PM.betamountpreflop + PM.callamountpreflop > 0 {%Filter%} ";

        static string CardRank(string card) { return String.Format("(case when {0} % 13 = 0 then 13 else {0} % 13 end)", card); }

        /// <summary>Hands played voluntarily with known hole cards: position, how the flop was seen, rank and suit of each card (ace = 1).</summary>
        public static string BuildPreflopRangeQuery()
        {
            return "select PHKC.positiontype_id, PHKC.sawflopastype_id, " + CardRank("PHKC.holecard1int") + " as holecard1, (PHKC.holecard1int - 1) / 13 as holecard1suit, " +
                CardRank("PHKC.holecard2int") + " as holecard2, (PHKC.holecard2int - 1) / 13 as holecard2suit" + PreflopFrom;
        }

        /// <summary>The hands of one range cell: two ranks (ace = 1, either order), suited or not, position.</summary>
        public static string BuildPreflopRangeDetailQuery(int rank1, int rank2, bool suited, int position)
        {
            string r1 = CardRank("PHKC.holecard1int"), r2 = CardRank("PHKC.holecard2int");
            return String.Format("select pokerhands.handhistory {0} and PHKC.positiontype_id = {1} and (({2} = {3} and {4} = {5}) or ({2} = {5} and {4} = {3})) and ((PHKC.holecard1int - 1) / 13 {6} (PHKC.holecard2int - 1) / 13) order by pokerhands.handtimestamp",
                PreflopFrom, position, r1, rank1, r2, rank2, suited ? "=" : "<>");
        }

        const string ShowdownHandsFrom = @"
            from playerhandscashkeycolumns as PH
            join players as PHV on PHV.player_id = PH.player_id
            join pokerhands on pokerhands.pokerhand_id = PH.pokerhand_id
            join gametypes on gametypes.gametype_id = pokerhands.gametype_id
            join playerhandsstreet as S on S.playerhand_id = PH.playerhand_id and S.street = 3
            where PH.tourneysummaries_id is null and PH.maxstreetseen = 4 and S.madehandvalue = {0} {{%Filter%}} ";

        static readonly string ShowdownPotBucket = "floor(pokerhands.potsize::float8 / gametypes.bigblind / 10)";

        /// <summary>Showdowns with a river made-hand value by pot size (10 big blinds a bucket): potbucket, equity (% won), wins, losses.</summary>
        public static string BuildShowdownWinProbabilityQuery(int madehandvalue)
        {
            return String.Format("select {1} as potbucket, 100.0 * sum(case when PH.netamountwon > 0 then 1 else 0 end) / count(*) as equity, " +
                "sum(case when PH.netamountwon > 0 then 1 else 0 end)::numeric as wins, sum(case when PH.netamountwon > 0 then 0 else 1 end)::numeric as losses " +
                ShowdownHandsFrom + "group by 1 order by 1", madehandvalue, ShowdownPotBucket);
        }

        public static string BuildShowdownWinProbabilityHandHistoryQuery(int madehandvalue, double potbucket)
        {
            return String.Format("select pokerhands.handhistory " + ShowdownHandsFrom + "and {1} = {2} order by pokerhands.handtimestamp", madehandvalue, ShowdownPotBucket, Num(potbucket));
        }

        #endregion

        #region Empty data sets of the board-texture post-processing

        static DataSet Table(string[] names, Type first, Type rest)
        {
            var table = new DataTable();
            for (int i = 0; i < names.Length; i++) table.Columns.Add(names[i], i == 0 ? first : rest);
            var ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        /// <summary>Columns in the order ApplyBoardTextureFilter adds them.</summary>
        public static DataSet BuildEmptyCallBetRaiseDataSet(bool handsList)
        {
            return Table(new[] { "sizebucket", "strengthcategory6total", "strengthcategory5total", "strengthcategory4total", "strengthcategory3total", "strengthcategory2total", "strengthcategory1total", "unknownfoldedhandtotal", "unknownwonhandtotal" }, typeof(double), typeof(long));
        }

        public static DataSet BuildEmptyCallBetRaiseDetailDataSet()
        {
            return Table(new[] { "madehandvalue", "madehandvaluecount" }.Concat(FlushDraws).Concat(StraightDraws).ToArray(), typeof(int), typeof(long));
        }

        public static DataSet BuildEmptyActionFacingBetDataSet(bool handsList)
        {
            return Table(new[] { "sizebucket", "folded", "called", "raised", "checkraised" }, typeof(double), typeof(long));
        }

        #endregion
    }
}

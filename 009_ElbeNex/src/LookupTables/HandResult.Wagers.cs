/*
 * Loads hand results for a hero from PostgreSQL set-returning functions, plus the 52-card image
 * array. Each loader first picks a source table from its boolean flags, then builds WHERE-clause
 * fragments for game type, seat, data source and an inclusive date range. These are spliced as
 * dollar-quoted text arguments into one function call. Registration state decides the tier
 * argument and whether the 500-row cap stays. Each row is turned into a HandResult with its net
 * reduced by a position-based share of the rake, and the finished list goes through
 * NormalizeHands.
 */
using System;
using System.Collections.Generic;
using Npgsql;
using System.Windows.Forms;
using ZaltaVex.Licensing.v3;
using BreachReports;
using Database;
using Registration;

namespace LookupTables
{
    partial class HandResult
    {
        #region Public Static Methods

        /// <summary>
        /// Builds one query for the chosen site, game format, seat and date range and returns one
        /// HandResult per row. The site is chosen in precedence order (fullHistory, then wsop, else the
        /// ipoker tables), and allIn picks the "_allin" variant of each table.
        /// </summary>
        public static List<HandResult> LoadWagersForPeriod(bool fullHistory, bool wsop,
            bool excludeAllIn, bool omaha, bool plo5, string position,
            DateTime startDate, DateTime endDate,
            BreachRecord game, bool allIn)
        {
            List<HandResult> list = new List<HandResult>();

            string tablename = "";

            if (fullHistory)
            {
                if (!allIn)
                    tablename = "full_hand_history_events";
                else
                    tablename = "full_hand_history_events_allin";
            }
            else if (wsop)
            {
                if (!allIn)
                    tablename = "wsop_full_hand_history_events";
                else
                    tablename = "wsop_full_hand_history_events_allin";
            }
            else
            {
                if (!allIn)
                    tablename = "ipoker_full_hand_history_events";
                else
                    tablename = "ipoker_full_hand_history_events_allin";
            }

            if (tablename.EndsWith("_noter"))
                tablename = tablename.Substring(0, tablename.Length - 4);

            string betting = "";
            if (excludeAllIn)
                betting += " and gh.gh_allin_indicator < 1 and 5=6";
            string gameFilter;
            // The NLHE filter applies unless the game is verified, or no game is given and omaha is
            // set. Otherwise plo5 chooses between PLO5 and PLHE.
            if ((game == null || !game.IsVerified) && (game != null || !omaha))
                gameFilter = " and gh.game_type like '%NLHE%' and gh.game_format = 'NLHE'";
            else
                gameFilter =  plo5 ? " and gh.game_format = 'PLO5'" : " and gh.game_format = 'PLHE'";

            // An unrecognised position string leaves the filter empty, so every seat is returned;
            // a null position throws on Equals.
            string positionFilter = "";
            if (position.Equals("Button"))
                positionFilter = " and hp.hp_position_index = 0 "; //0 for button
            else if (position.Equals("Cut-Off"))
                positionFilter = " and hp.hp_position_index = 1 ";
            else if (position.Equals("Blinds"))
                positionFilter = " and ((hp.hp_position_index = 4 and cl.class_of_play_id <= 3)  or (hp.hp_position_index in (7,8,9) and cl.class_of_play_id = 4))";

            // The data-source restriction is added only when a game is given, with game.Source
            // concatenated as text into the clause.
            positionFilter += game == null ? "" : " and cl.datasetid = " + game.Source + " ";

            // The range is inclusive at both ends and compares only the date part of the start
            // timestamp, so the time of day never excludes a hand.
            string[] parts = new string[5];
            parts[0] = " and gh.gh_start_date_time_game::date >= '";
            parts[1] = string.Format("{0:yyyy-MM-dd}", startDate);
            parts[2] = "'::date and gh.gh_start_date_time_game::date <= '";
            parts[3] = string.Format("{0:yyyy-MM-dd}", endDate);
            parts[4] = "'::date";
            string period = string.Concat(parts);

            DatabaseConnection conn = new DatabaseConnection();

            // The call passes five arguments: the betting clause, the quoted license key, the seat
            // clause, the tier word, the table name, and the game filter joined to the period.
            // $q$...$q$ is PostgreSQL dollar quoting, so the clauses can hold single quotes
            // unescaped.
            parts = new string[14];
            parts[0] = "select hand_number, game_number, hero_position, original_position_index, class_of_play_id, net_won, calc_rake from f_hero_hand_results($q$";
            parts[1] = betting;
            parts[2] = "$q$, '";
            parts[3] = QuoteLiteral(RegistrationState.GetLicenseKey());
            parts[4] = "', $q$";
            parts[5] = positionFilter;
            parts[6] = "$q$, $q$";
            // "full" is sent only when the user is registered and not expired; otherwise the tier
            // argument is an empty string.
            parts[7] = !(!RegistrationState.Registered || RegistrationState.GetExpired()) ? "full" : "";
            parts[8] = "$q$, '";
            parts[9] = tablename;
            parts[10] = "', $q$";
            parts[11] = gameFilter;
            parts[12] = period;
            parts[13] = "$q$) limit 500";
            string cmd = string.Concat(parts);

            // The 500-row cap survives only in demo mode; outside it, Replace strips the suffix
            // from the command.
            if (!RegistrationState.GetDemoMode())
                cmd = cmd.Replace(" limit 500", "");

            NpgsqlDataReader r = conn.ExecuteReader(cmd);

            while (r.Read())
            {
                HandResult h = FromReader(r);
                // int.Parse throws FormatException if RaceNumber is not plain integer text, which
                // aborts the whole load.
                int m = int.Parse(h.RaceNumber);

                h.SetTag(r["game_number"].ToString());
                h.Kind = r["hand_number"].ToString().Trim();
                // Only BU and CO map to a label; blinds and other codes get an empty PositionType.
                h.PositionType = h.PositionCode.Equals("BU") ? "Button" :
                    h.PositionCode.Equals("CO") ? "Cut-Off" : "";

                int b = int.Parse(r["calc_rake"].ToString());

                // Math.Round uses banker's rounding. Take m=120, b=30: as BB, 0.5*30=15 and m
                // becomes 105; as SB, m becomes 90. With b=5 as BB, 2.5 rounds to 2.
                m -= (int)Math.Round(h.PositionCode.Equals("BB") ? 0.5 * b :
                    h.PositionCode.Equals("SB") ? b : 0);
                h.NetAmountWon = m.ToString();

                // The division is done in double, so a zero calc_rake gives Infinity or NaN rather
                // than an exception. Example: 105/30 = 3.5.
                h.HandAmount = (double)m / (double)b;

                // Every row in this call gets the same all-in flag, taken from the table variant
                // queried.
                h.SetIsAllIn(allIn);

                list.Add(h);
            }

            r.Close();
            conn.CloseConnection();

            // NormalizeHands runs once over the complete list, after the reader and connection are
            // closed.
            NormalizeHands(list);

            return list;
        }

        /// <summary>
        /// Works like LoadWagersForPeriod but over per-network tables, chosen in flag order
        /// (winning, ongame, everygame, wsop). If no flag is set, tablename stays empty and is
        /// still passed to the function.
        /// </summary>
        public static List<HandResult> LoadRecentWagers(bool winningNoter, bool winning,
            bool ongameNoter, bool ongame, bool everygame, bool wsop, bool omaha, bool hiLo,
            string position, DateTime startDate, DateTime endDate,
            BreachRecord game)
        {
            List<HandResult> list = new List<HandResult>();

            string tablename = "";

            if (winningNoter || winning)
            {
                // A noter flag only appends "_noter" to the same base name; the plain and noter
                // flags otherwise share a branch.
                tablename = "winning_poker_network_hmb_events" + (winningNoter ? "_noter" : "");
            }
            else if (ongameNoter || ongame)
            {
                tablename = "ongame_hands" + (ongameNoter ? "_noter" : "");
            }
            else if (everygame)
            {
                tablename = "everygame_hands";
            }
            else if (wsop)
            {
                tablename = "wsop_full_hand_history_events";
            }

            string betting = "";
            if (winningNoter || winning || ongameNoter || ongame)
                betting += " and ge.game_type <> 'SNG+' and ge.allin_indicator < 1 and 5=6";
            // The two betting clauses accumulate, so the ongame flags receive both conditions
            // while everygame and wsop receive only the second.
            if (ongameNoter || ongame || everygame || wsop)
                betting += " and ge.battle_royale_indicator < 1 and ge.cnt_TABL < 2 and f_timestamps_as_int(ge.real_etime)-f_timestamps_as_int(ge.real_stime) < 3600";

            string limit;
            // Example: game null and omaha false excludes all hi-lo games. Game null with omaha
            // true, or a verified game, lets hiLo choose between hi-lo only and plain Omaha/PLO
            // only.
            if ((game == null || !game.IsVerified) && (game != null || !omaha))
                limit = " and ge.game_type <> 'OMAHA HL' and ge.game_type <> 'PLO HL' and lu.game_name <> 'OMAHA HL' and lu.game_name <> 'PLO HL'";
            else
                limit = hiLo ? " and (ge.game_type = 'OMAHA HL' or ge.game_type = 'PLO HL' or lu.game_name = 'OMAHA HL' or lu.game_name = 'PLO HL') and ge.game_type <> 'OMAHA' and ge.game_type <> 'PLO'" :
                    " and (ge.game_type = 'OMAHA' or ge.game_type = 'PLO' or lu.game_name = 'OMAHA' or lu.game_name = 'PLO')";

            string dealerButton = "";
            // Seat position comes from dealer_seat minus player_nbr: 0 is the button and 1 the
            // cut-off. When dealer_seat is empty, player 1 or 2 stands in.
            if (position.Equals("Button"))
                dealerButton = " and (h.dealer_seat - h.player_nbr = 0 or (h.dealer_seat = '' and h.player_nbr = 1))";
            else if (position.Equals("Cut-Off"))
                dealerButton = " and (h.dealer_seat - h.player_nbr = 1 or (h.dealer_seat = '' and h.player_nbr = 2))";
            else if (position.Equals("Blinds"))
                dealerButton = " and h.bb_queue = 1";

            dealerButton += game == null ? "" : " and ge.source_id = " + game.Source + " ";

            string[] parts = new string[5];
            parts[0] = " and ge.real_stime::date >= '";
            parts[1] = string.Format("{0:yyyy-MM-dd}", startDate);
            parts[2] = "'::date and ge.real_stime::date <= '";
            parts[3] = string.Format("{0:yyyy-MM-dd}", endDate);
            parts[4] = "'::date";
            string period = string.Concat(parts);

            DatabaseConnection conn = new DatabaseConnection();

            parts = new string[14];
            parts[0] = "select hand_number, network_game_id, hero_position, originalgt, gametype, net_won, calc_rake from f_recent_hand_results($q$";
            parts[1] = betting;
            parts[2] = "$q$, '";
            parts[3] = QuoteLiteral(RegistrationState.GetLicenseKey());
            parts[4] = "', $q$";
            parts[5] = dealerButton;
            parts[6] = "$q$, $q$";
            parts[7] = !(!RegistrationState.Registered || RegistrationState.GetExpired()) ? "full" : "";
            parts[8] = "$q$, '";
            parts[9] = tablename;
            parts[10] = "', $q$";
            parts[11] = limit;
            parts[12] = period;
            parts[13] = "$q$) limit 500";
            string cmd = string.Concat(parts);

            if (!RegistrationState.GetDemoMode())
                cmd = cmd.Replace(" limit 500", "");

            NpgsqlDataReader r = conn.ExecuteReader(cmd);

            while (r.Read())
            {
                HandResult h = FromReader(r);
                int m = int.Parse(h.RaceNumber);

                // The tag comes from network_game_id here, instead of game_number.
                h.SetTag(r["network_game_id"].ToString());
                h.Kind = r["hand_number"].ToString().Trim();
                h.PositionType = h.PositionCode.Equals("BU") ? "Button" :
                        h.PositionCode.Equals("CO") ? "Cut-Off" : "";

                int b = int.Parse(r["calc_rake"].ToString());

                // Here the rake share is keyed on "Blinds" (half) and "CO" (full). With b=40, a CO
                // row loses 40 and a Blinds row loses 20.
                m -= (int)Math.Round(h.PositionCode.Equals("Blinds") ? 0.5 * b :
                    h.PositionCode.Equals("CO") ? b : 0);
                h.NetAmountWon = m.ToString();

                h.HandAmount = (double)m / (double)b;

                list.Add(h);
            }

            r.Close();
            conn.CloseConnection();

            NormalizeHands(list);

            return list;
        }

        public static void LoadCardImages()
        {
            // This replaces any earlier CardImages array with a freshly built one.
            CardImages = BuildCardImages();
        }

        public static System.Drawing.Image[] BuildCardImages()
        {

            List<System.Drawing.Image> list = new List<System.Drawing.Image>();

            // Indexes 1 to 52 fill the array, so array slot 0 holds card 1.
            for (int i = 1; i < 53; i++)
            {
                list.Add(GetCardImage(i));
            }

            return list.ToArray();
        }

        #endregion

        private static string QuoteLiteral(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, e.g. ab'c
            // becomes ab''c. A null value yields an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

    }
}

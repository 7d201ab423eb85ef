/*
 * Loads report rows from PostgreSQL through the gateway, turns each row into a PerformanceRecord
 * and derives percentage rates from its counters. Query text is built by joining
 * StringTable.a4hP92QMpn pieces with the schema name, an optional filter, DefaultLimit and the
 * limit. LoadRecords and LoadPaddedRecords then patch placeholders in that text with Replace and
 * pass it to ExecuteQuery, which maps rows through ReadRecord; ReadRecord ends with ComputeRates.
 * LoadGroupedSummaries reads raw per-row fields instead, groups them by name, tallies counters per
 * group and runs ComputeRates on each tally. LoadTolerantRecords reads a smaller column set,
 * computes its rates inline and drops rows that fail. DefaultLimit and ColumnHeaders are static
 * state shared by every caller: the static constructor sets DefaultLimit before any builder reads
 * it, and each LoadRecords or LoadPaddedRecords call overwrites ColumnHeaders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Npgsql;
using System.Data.Common;
using System.Runtime.CompilerServices;
using AppConfiguration;
using Localization;
using Logging;
using Database = DataAccess2.PostgresGateway;

namespace StatisticsReports
{
    /// <summary>
    /// A record holds either one row as read from a query or a tally built from many rows. Its
    /// fields are public and start at zero, false or null, so a counter that no path fills adds
    /// nothing to a sum and leaves its rate unset.
    /// </summary>
    internal class PerformanceRecord
    {
        /// <summary>
        /// Runs once, before the first use of the class, so every query builder sees DefaultLimit
        /// as 201 unless other code changes the internal field later.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static PerformanceRecord()
        {
            // BuildLimitClause, BuildSelectQuery, BuildCountQuery and BuildPaddedQuery write this
            // number into their query text as plain digits when their own condition allows it.
            PerformanceRecord.DefaultLimit = 201;
        }

        /// <summary>
        /// Leaves every field at its default. LoadPaddedRecords relies on this for placeholder
        /// rows, which carry only a Label and zero in every counter and rate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PerformanceRecord()
        {
        }

        /// <summary>
        /// Loads the report without a date window. Because sinceDate is DateTime.MinValue,
        /// LoadRecords takes its no-date-range branch, so the limit argument is replaced by -1 and
        /// the date clause is never built on this path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PerformanceRecord> LoadAllRecords(bool legacyFlag, bool restricted, bool alternateOrder, bool reserved, string sortKey, int limit, string filter)
        {
            // Today's midnight plus one day gives tomorrow's midnight; on this path LoadRecords
            // does not format this value into the query.
            DateTime untilDate = DateTime.Today.AddDays(1.0);
            // MinValue is the marker LoadRecords compares against to detect that no lower date
            // bound was requested.
            DateTime sinceDate = DateTime.MinValue;
            // The reserved argument is not passed on; legacyFlag and restricted go through
            // unchanged.
            return PerformanceRecord.LoadRecords(legacyFlag, restricted, alternateOrder, untilDate, sinceDate, sortKey, limit, filter);
        }

        /// <summary>
        /// Half of the grouping key in LoadGroupedSummaries, joined with Forename; ReadRecord fills
        /// it inside a guarded group, so it can stay null.
        /// </summary>
        public string Surname;

        /// <summary>
        /// Set only by ReadRecord, inside its own try block, so a missing column leaves it null.
        /// </summary>
        public string Reference;

        /// <summary>
        /// Not read from any column; ReadRecord clears it while filling the name fields.
        /// </summary>
        public string MiddleName;

        /// <summary>
        /// ComputeRates compares this value with a StringTable text to choose Status; also the
        /// second half of the grouping key.
        /// </summary>
        public string Forename;

        /// <summary>
        /// Denominator for SuccessRate. In a group tally it is the number of rows used, capped by
        /// maxPerGroup; in ReadRecord its value decides whether a failure is rethrown or ends the
        /// read with null.
        /// </summary>
        public int Total;

        /// <summary>
        /// Filled by int.Parse inside its own try block in ReadRecord; text that does not parse
        /// leaves zero.
        /// </summary>
        public int Sequence;

        /// <summary>
        /// On a raw row, the value read from the query. In a tally, the sum of each row's Rating
        /// divided by 100. A positive raw Rating is required for Breaks, Turnovers and
        /// PenaltyDuration to count.
        /// </summary>
        public float Rating;

        /// <summary>
        /// On a raw row, the divisor for that row's share of Successes; a tally keeps the largest
        /// Level seen in its group.
        /// </summary>
        public int Level;

        /// <summary>
        /// In a tally, the float sum of Rating / Level per row; it feeds SuccessRate together with
        /// Total.
        /// </summary>
        public float Successes;

        /// <summary>
        /// Tally of rows with IsWinner set; numerator of WinRate.
        /// </summary>
        public int Wins;

        /// <summary>
        /// Tally of rows whose Phase is not -1; shared denominator of WinRate and LossRate.
        /// </summary>
        public int Attempts;

        /// <summary>
        /// Tally of rows with IsRecorded set; numerator of LossRate.
        /// </summary>
        public int Misses;

        /// <summary>
        /// Tally of rows in Phase 3 or 4; denominator of ConversionRate.
        /// </summary>
        public int Opportunities;

        /// <summary>
        /// Subset of Opportunities whose Factor is exactly 3.0, so ConversionRate cannot pass 100
        /// for a tally.
        /// </summary>
        public int Conversions;

        /// <summary>
        /// Counted only by LoadGroupedSummaries (Category exactly 2.0); ReadRecord does not read
        /// it, so GoalRate from that path stays zero.
        /// </summary>
        public int Goals;

        /// <summary>
        /// Tally of rows whose Category is above -1.0; denominator of GoalRate and ShotRate.
        /// </summary>
        public int Shots;

        /// <summary>
        /// Tally of rows whose Category is exactly 3.0; numerator of ShotRate.
        /// </summary>
        public int Penalties;

        /// <summary>
        /// Read per row in LoadGroupedSummaries and kept on the raw record only.
        /// </summary>
        public int Grade;

        /// <summary>
        /// Raw double compared with exactly 3.0 in the Conversions and Converted tallies, so 2.9999
        /// does not count.
        /// </summary>
        public double Factor;

        /// <summary>
        /// Raw double: exactly 2.0 counts a goal, exactly 3.0 a penalty, anything above -1.0 a
        /// shot.
        /// </summary>
        public double Category;

        /// <summary>
        /// Raw double: exactly 4.0 counts a kick, and 1.0, 2.0 and 3.0 are lower bounds for
        /// carries, progressions and visits.
        /// </summary>
        public double Stage;

        /// <summary>
        /// Raw value summed into Deliveries in a tally.
        /// </summary>
        public int Runs;

        /// <summary>
        /// Raw value summed into TotalBalls in a tally.
        /// </summary>
        public int Balls;

        /// <summary>
        /// Raw value summed into Extras in a tally.
        /// </summary>
        public int Fouls;

        /// <summary>
        /// Each raw row with this set adds one to Rejected in its tally.
        /// </summary>
        public bool IsOpen;

        /// <summary>
        /// Each raw row with this set adds one to Submissions in its tally.
        /// </summary>
        public bool IsClosed;

        /// <summary>
        /// Each raw row with this set adds one to Passed in its tally.
        /// </summary>
        public bool IsLocked;

        /// <summary>
        /// Raw value summed into PenaltyDuration, only for Code 11 or 66 and positive Rating.
        /// </summary>
        public int Yards;

        /// <summary>
        /// Raw value: 11 and 66 select the penalty sums, 0 and 1 count as BaseCodes, and 0 to 21 or
        /// 45 to 88 count as UnlistedCodes.
        /// </summary>
        public int Code;

        /// <summary>
        /// Raw value: 0, 2, 3, 4 and 5 pick which Phase-0 tally a row joins; 0, 4 and 5 also feed
        /// Reads.
        /// </summary>
        public int Kind;

        /// <summary>
        /// Raw value: 23 to 43 inclusive count as Passes, 23 alone as Crossings, and 44 takes part
        /// in Rejections.
        /// </summary>
        public int Variant;

        /// <summary>
        /// Read inside its own try block, so an unparsable value leaves false; combined with
        /// IsActive for Flagged.
        /// </summary>
        public bool IsPrimary;

        /// <summary>
        /// Raw value: 1 to 21 counts toward TopRanks and 12 to 21 toward MidRanks.
        /// </summary>
        public int Rank;

        /// <summary>
        /// Raw value summed into Points; a positive value also adds one to Boundaries.
        /// </summary>
        public int Gains;

        /// <summary>
        /// Raw value summed into Overs; a positive value also adds one to Sixes.
        /// </summary>
        public int Losses;

        /// <summary>
        /// Raw value summed into Wickets; a positive value also adds one to Captures.
        /// </summary>
        public int Assists;

        /// <summary>
        /// Each raw row with this set adds one to Reviews.
        /// </summary>
        public bool IsFlagged;

        /// <summary>
        /// Each raw row with this set adds one to Approvals and, with Stage 1.0 and Variant 44, to
        /// Rejections.
        /// </summary>
        public bool IsExtra;

        /// <summary>
        /// Each raw row with this set adds one to Sessions.
        /// </summary>
        public bool IsHome;

        /// <summary>
        /// Each raw row with this set adds one to Completions.
        /// </summary>
        public bool IsNeutral;

        /// <summary>
        /// Each raw row with this set adds one to Entries and, with IsPrimary, to Flagged.
        /// </summary>
        public bool IsActive;

        /// <summary>
        /// Each raw row with this set adds one to Exits.
        /// </summary>
        public bool IsReserved;

        /// <summary>
        /// Each raw row with this set adds one to Wins.
        /// </summary>
        public bool IsWinner;

        /// <summary>
        /// Each raw row with this set adds one to Misses and to the recorded half of each Phase-0
        /// pair (Writes, Pins, Birdies, Recoveries, Halts, Restarts).
        /// </summary>
        public bool IsRecorded;

        /// <summary>
        /// Read inside its own try block, so a bad value leaves zero; summed into PenaltyTime for
        /// Code 11 or 66.
        /// </summary>
        public int Penalty;

        /// <summary>
        /// Each raw row with this set adds one to Trials.
        /// </summary>
        public bool IsCaptain;

        /// <summary>
        /// Each raw row with this set adds one to Inspections.
        /// </summary>
        public bool IsRetired;

        /// <summary>
        /// Each raw row with this set adds one to Accepted.
        /// </summary>
        public bool IsDisputed;

        /// <summary>
        /// LoadPaddedRecords expects this text to contain the record's 1-based position and writes
        /// it for placeholder rows.
        /// </summary>
        public string Label;

        /// <summary>
        /// Denominator of ExcessRate; read together with Excess inside a guarded block.
        /// </summary>
        public double Baseline;

        /// <summary>
        /// Numerator of ExcessRate; a value of 0.0 skips that rate.
        /// </summary>
        public double Excess;

        public double Threshold;

        public double Margin;

        public double Weight;

        public double Cost;

        /// <summary>
        /// Numerator of CompletionShare; read in a guarded pair with Abandoned.
        /// </summary>
        public int Completed;

        /// <summary>
        /// Added to Completed to form the CompletionShare denominator.
        /// </summary>
        public int Abandoned;

        /// <summary>
        /// 100 * Excess / Baseline, rounded to one decimal.
        /// </summary>
        public float ExcessRate;

        /// <summary>
        /// Raw value: -1 is left out of Attempts, 3 or 4 count as Opportunities, 4 alone as Tries,
        /// and 0 selects the Kind-based tallies.
        /// </summary>
        public int Phase;

        public double Budget;

        public int Tries;

        public int Converted;

        public int Kicks;

        public int Carries;

        public int Breaks;

        public int Turnovers;

        public int Points;

        public int Deliveries;

        public int Overs;

        public int TotalBalls;

        public int Wickets;

        public int Extras;

        public int Boundaries;

        public int Sixes;

        public int Progressions;

        public int Captures;

        public int Visits;

        public int Reviews;

        public int Approvals;

        public int Rejections;

        public int Sessions;

        public int Completions;

        public int Entries;

        public int Exits;

        public int Passes;

        public int Crossings;

        public int Reads;

        public int Writes;

        public int Holds;

        public int Pins;

        public int Bogeys;

        public int Birdies;

        public int Falls;

        public int Recoveries;

        public int Stops;

        public int Halts;

        public int Starts;

        public int Restarts;

        public int PenaltyTime;

        public int PenaltyDuration;

        public int Inspections;

        public int Trials;

        public int Passed;

        public int Submissions;

        public int Rejected;

        public int Accepted;

        /// <summary>
        /// Set by ComputeRates to one of two StringTable texts, chosen by Forename.
        /// </summary>
        public string Status;

        /// <summary>
        /// 100 * Successes / Total, rounded to two decimals rather than one.
        /// </summary>
        public float SuccessRate;

        public float WinRate;

        public float LossRate;

        /// <summary>
        /// LossRate as a percentage of WinRate, computed from the rounded rates rather than the raw
        /// counts.
        /// </summary>
        public float Ratio;

        public float ConversionRate;

        public float GoalRate;

        public float WeightedRate;

        public float TryRate;

        public float CarryRate;

        public float BreakRate;

        public float TurnoverRate;

        /// <summary>
        /// A plain ratio, not a percentage: (Points + Overs + Wickets) over (Deliveries +
        /// TotalBalls + Extras), two decimals.
        /// </summary>
        public float PointsPerOver;

        /// <summary>
        /// Percentage of three numerators summed over three denominators summed, so it is not an
        /// average of three separate rates.
        /// </summary>
        public float CombinedRate;

        public float BoundaryRate;

        public float SixRate;

        public float CaptureRate;

        public float ReviewRate;

        public float RejectionRate;

        public float CompletionRate;

        public float ExitRate;

        public float PassRate;

        public float WriteRate;

        public float HoldRate;

        public float BirdieRate;

        public float FallRate;

        public float HaltRate;

        public float RestartRate;

        /// <summary>
        /// Halts * Holds / (Stops * Pins), which is HaltRate divided by HoldRate before rounding;
        /// two decimals.
        /// </summary>
        public float EfficiencyRate;

        /// <summary>
        /// PenaltyDuration / PenaltyTime as a plain ratio with two decimals.
        /// </summary>
        public float PenaltyRatio;

        public float InspectionRate;

        public float SubmissionRate;

        /// <summary>
        /// 100 * (1 - Rejected / Trials); it falls below zero when Rejected exceeds Trials.
        /// </summary>
        public float NetAcceptance;

        /// <summary>
        /// 100 * (1 - Accepted / Submissions), the complement of the accepted share.
        /// </summary>
        public float AcceptanceRate;

        /// <summary>
        /// 100 * Penalties / Shots.
        /// </summary>
        public float ShotRate;

        public float CompletionShare;

        public float FlaggedRate;

        /// <summary>
        /// MidRanks as a percentage of TopRanks; a tally's MidRanks range lies inside its TopRanks
        /// range, so a tally stays at or below 100.
        /// </summary>
        public float MidRankRate;

        public float KickRate;

        /// <summary>
        /// BaseCodes as a percentage of UnlistedCodes; codes 0 and 1 also fall in the 0 to 21
        /// range.
        /// </summary>
        public float BaseCodeRate;

        public int Flagged;

        public int MidRanks;

        public int TopRanks;

        public int BaseCodes;

        public int UnlistedCodes;

        public float SecondaryRate;

        public float PrimaryRate;

        public int SecondaryCount;

        /// <summary>
        /// Shared denominator of PrimaryRate and SecondaryRate; read in a guarded block in
        /// ReadRecord.
        /// </summary>
        public int TotalCount;

        public int PrimaryCount;

        /// <summary>
        /// Rebuilt by LoadRecords and LoadPaddedRecords from five AppSettings values; being static,
        /// it holds whatever the most recent of those calls set.
        /// </summary>
        public static string[] ColumnHeaders;

        /// <summary>
        /// Loads one report page. A sinceDate of DateTime.MinValue means no date window; then the
        /// limit is dropped and a different placeholder is patched. The template from
        /// BuildSelectQuery is then edited by plain text replacement before ExecuteQuery runs it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PerformanceRecord> LoadRecords(bool legacyFlag, bool restricted, bool alternateOrder, DateTime untilDate, DateTime sinceDate, string sortKey, int limit, string filter)
        {
            // The fifth entry wraps AppSettings.DownloadFolder between two StringTable pieces; the
            // first four are copied straight from settings.
            PerformanceRecord.ColumnHeaders = new string[] { AppSettings.ExportFolder, AppSettings.BackupFolder, AppSettings.TempFolder, AppSettings.ArchiveFolder, StringTable.a4hP92QMpn(314012) + AppSettings.DownloadFolder + StringTable.a4hP92QMpn(314018) };
            // MinValue is the only value treated as no lower bound; any other sinceDate, even a
            // very early one, builds the date clause.
            bool noDateRange = sinceDate == DateTime.MinValue;
            if (noDateRange)
            {
                // -1 tells BuildSelectQuery to leave out the limit piece, so without a date window
                // all matching rows come back.
                limit = -1;
            }
            // The query is built before the Replace steps below, which expect their placeholder
            // texts inside this template; a placeholder missing from it makes that Replace a
            // no-op.
            string query = PerformanceRecord.BuildSelectQuery(AppSettings.SchemaName, limit, alternateOrder, filter, restricted);
            if (!noDateRange)
            {
                // untilDate is formatted first and sinceDate second, each through its own
                // string.Format pattern, with fixed pieces before, between and after them.
                string dateClause = StringTable.a4hP92QMpn(314024) + string.Format(StringTable.a4hP92QMpn(314114), untilDate) + StringTable.a4hP92QMpn(314164) + string.Format(StringTable.a4hP92QMpn(314258), sinceDate) + StringTable.a4hP92QMpn(314308);
                // Swaps the date placeholder for the built clause; Replace changes every
                // occurrence, so a placeholder used twice gets the clause twice.
                query = query.Replace(StringTable.a4hP92QMpn(314366), dateClause);
            }
            else
            {
                // Without a date window, a different placeholder text is swapped for a fixed piece
                // instead of being left in the query.
                query = query.Replace(StringTable.a4hP92QMpn(314388), StringTable.a4hP92QMpn(314410));
            }
            // sortKey is compared with Equals on the instance, so a null sortKey throws
            // NullReferenceException before the query runs; a key matching neither text leaves the
            // template's ordering text as is.
            if (sortKey.Equals(StringTable.a4hP92QMpn(314416)))
            {
                // One of two text swaps selected by sortKey; only the first matching branch
                // applies.
                query = query.Replace(StringTable.a4hP92QMpn(314438), StringTable.a4hP92QMpn(314476));
            }
            else if (sortKey.Equals(StringTable.a4hP92QMpn(314528)))
            {
                query = query.Replace(StringTable.a4hP92QMpn(314540), StringTable.a4hP92QMpn(314578));
            }
            // When AppSettings.IsRunning is false, a marker text is removed from the query
            // entirely.
            bool optionDisabled = !AppSettings.IsRunning;
            if (optionDisabled)
            {
                query = query.Replace(StringTable.a4hP92QMpn(314616), "");
            }
            // The finished query text is handed to ErrorLogger.sQLPSm0tcl only when
            // AppSettings.LoggingEnabled is set.
            if (AppSettings.LoggingEnabled)
            {
                ErrorLogger.sQLPSm0tcl(query);
            }
            // Runs the query and maps rows; reading stops early if ReadRecord returns null.
            List<PerformanceRecord> result = PerformanceRecord.ExecuteQuery(query);
            return result;
        }

        /// <summary>
        /// Runs the caller's query, maps every row into a raw record, then groups rows by name in a
        /// Hashtable. For each group only the first maxPerGroup rows, in read order, are tallied
        /// into a new summary, which then goes through ComputeRates. Hashtable enumeration order is
        /// unspecified, so the summaries come back in no defined order. A maxPerGroup of zero or
        /// less gives summaries with Total 0 and null names, because the tally loop never runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PerformanceRecord> LoadGroupedSummaries(string query, int maxPerGroup)
        {
            // Raw rows are kept here so the reader and connection can be closed before grouping
            // starts.
            List<PerformanceRecord> records = new List<PerformanceRecord>();
            // A new gateway instance per call; its connection is closed after the read loop.
            Database database = new Database();
            NpgsqlDataReader reader = database.ExecuteReader(query);
            while (reader.Read())
            {
                PerformanceRecord record = new PerformanceRecord();
                // Convert.ToInt32 on the column text throws FormatException for text that is not
                // an integer, and apart from IsPrimary and Penalty no read here is guarded, so one
                // bad row ends the whole method.
                string text = reader[StringTable.a4hP92QMpn(314630)].ToString();
                record.Level = Convert.ToInt32(text);
                record.Grade = Convert.ToInt32(reader[StringTable.a4hP92QMpn(314650)].ToString());
                text = reader[StringTable.a4hP92QMpn(314684)].ToString();
                // Parsed as double, then narrowed to float.
                record.Rating = (float)Convert.ToDouble(text);
                record.Forename = reader[StringTable.a4hP92QMpn(314712)].ToString();
                record.Surname = reader[StringTable.a4hP92QMpn(314724)].ToString();
                try
                {
                    // A bool column becomes "True" or "False" through ToString, which
                    // Convert.ToBoolean parses case-insensitively; any other text throws and,
                    // because of this try block, leaves IsPrimary false.
                    record.IsPrimary = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(314766)].ToString());
                }
                catch (Exception)
                {
                }
                record.Rank = Convert.ToInt32(reader[StringTable.a4hP92QMpn(314790)].ToString());
                record.Phase = Convert.ToInt32(reader[StringTable.a4hP92QMpn(314840)].ToString());
                record.Factor = Convert.ToDouble(reader[StringTable.a4hP92QMpn(314876)].ToString());
                record.Category = Convert.ToDouble(reader[StringTable.a4hP92QMpn(314930)].ToString());
                record.Stage = Convert.ToDouble(reader[StringTable.a4hP92QMpn(314980)].ToString());
                record.Runs = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315010)].ToString());
                record.Balls = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315042)].ToString());
                record.Fouls = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315074)].ToString());
                record.IsCaptain = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315108)].ToString());
                record.IsRetired = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315144)].ToString());
                record.IsLocked = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315178)].ToString());
                record.IsDisputed = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315212)].ToString());
                record.Yards = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315246)].ToString());
                record.Code = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315280)].ToString());
                record.Kind = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315332)].ToString());
                record.Variant = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315366)].ToString());
                record.Gains = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315416)].ToString());
                record.Losses = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315446)].ToString());
                record.Assists = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315476)].ToString());
                record.IsFlagged = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315508)].ToString());
                record.IsExtra = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315544)].ToString());
                record.IsHome = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315572)].ToString());
                record.IsNeutral = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315608)].ToString());
                record.IsActive = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315636)].ToString());
                record.IsReserved = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315668)].ToString());
                record.IsWinner = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315704)].ToString());
                record.IsRecorded = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315722)].ToString());
                try
                {
                    // Penalty has its own guard; a missing or unparsable value leaves zero and the
                    // row is still added.
                    record.Penalty = Convert.ToInt32(reader[StringTable.a4hP92QMpn(315738)].ToString());
                }
                catch (Exception)
                {
                }
                record.IsClosed = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315762)].ToString());
                record.IsDisputed = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315798)].ToString());
                record.IsOpen = Convert.ToBoolean(reader[StringTable.a4hP92QMpn(315832)].ToString());
                // The record joins the list only after every unguarded read above has succeeded.
                records.Add(record);
            }
            // Closed before the connection so the gateway is not shut down under an open reader.
            reader.Close();
            database.CloseConnection();
            // Keys are the built name texts and values are lists of raw records for that name.
            Hashtable groups = new Hashtable();
            foreach (object obj in records)
            {
                // Rows are grouped in read order, so each list keeps the order the query returned.
                PerformanceRecord item = (PerformanceRecord)obj;
                // The Hashtable indexer returns null for a key it lacks. The key is built three
                // times, at lookup, append and insert, from Surname, a StringTable.a4hP92QMpn
                // piece and Forename; rows share a group only when those built texts are equal,
                // and two people with the same names share one group.
                bool known = groups[item.Surname + StringTable.a4hP92QMpn(315866) + item.Forename] != null;
                if (known)
                {
                    (groups[item.Surname + StringTable.a4hP92QMpn(315872) + item.Forename] as List<PerformanceRecord>).Add(item);
                }
                else
                {
                    // The first row seen for a name starts that name's list.
                    List<PerformanceRecord> newGroup = new List<PerformanceRecord>();
                    newGroup.Add(item);
                    groups.Add(item.Surname + StringTable.a4hP92QMpn(315878) + item.Forename, newGroup);
                }
            }
            // One summary per group, produced in the Hashtable's enumeration order.
            List<PerformanceRecord> summaries = new List<PerformanceRecord>();
            foreach (object obj2 in groups)
            {
                DictionaryEntry dictionaryEntry = (DictionaryEntry)obj2;
                // A fresh record, so every tally starts from zero.
                PerformanceRecord summary = new PerformanceRecord();
                List<PerformanceRecord> group = dictionaryEntry.Value as List<PerformanceRecord>;
                // For example, 7 rows with maxPerGroup 5 give Total 5, and only the first five
                // rows are tallied below.
                summary.Total = Math.Min(group.Count, maxPerGroup);
                // Same cap as Total, so the SuccessRate denominator matches the rows actually
                // summed.
                for (int i = 0; i < Math.Min(group.Count, maxPerGroup); i++)
                {
                    PerformanceRecord record = group[i];
                    // Keeps the highest Level of the used rows, starting from zero.
                    summary.Level = Math.Max(summary.Level, record.Level);
                    // Every row in a group has the same names, so rewriting them each time changes
                    // nothing after the first row.
                    summary.Surname = record.Surname;
                    summary.Forename = record.Forename;
                    // Rows rated 250 and 150 give 2.5 + 1.5 = 4.0.
                    summary.Rating += record.Rating / 100f;
                    // Each row adds Rating / Level, done in double. A Level of zero yields
                    // infinity or NaN rather than an exception. Rows 50/2 and 30/3 give 25 + 10 =
                    // 35, and with Total 2 ComputeRates later sets SuccessRate to 100 * 35 / 2 =
                    // 1750.
                    summary.Successes += (float)(record.Rating / 1.0 / (double)record.Level);
                    summary.Wins += (record.IsWinner ? 1 : 0);
                    // Every Phase other than -1 counts as an attempt, including 0 through 4.
                    summary.Attempts += ((record.Phase != -1) ? 1 : 0);
                    summary.Misses += (record.IsRecorded ? 1 : 0);
                    // Phase 3 and 4 rows form the base that Conversions is measured against.
                    summary.Opportunities += ((record.Phase == 3 || record.Phase == 4) ? 1 : 0);
                    // Exact double equality on Factor; only Phase 3 or 4 rows can count, so
                    // Conversions never exceeds Opportunities.
                    summary.Conversions += ((record.Factor == 3.0 && (record.Phase == 3 || record.Phase == 4)) ? 1 : 0);
                    // Category tests use exact double values, so these three counts depend on the
                    // column holding whole numbers.
                    summary.Goals += ((record.Category == 2.0) ? 1 : 0);
                    summary.Shots += ((record.Category > -1.0) ? 1 : 0);
                    summary.Penalties += ((record.Category == 3.0) ? 1 : 0);
                    // Converted is a subset of Tries (Phase 4), which keeps TryRate at or below
                    // 100.
                    summary.Converted += ((record.Factor == 3.0 && record.Phase == 4) ? 1 : 0);
                    summary.Tries += ((record.Phase == 4) ? 1 : 0);
                    // Stage 4.0 rows also meet the Stage >= 1.0 test, so Kicks is a subset of
                    // Carries.
                    summary.Kicks += ((record.Stage == 4.0) ? 1 : 0);
                    summary.Carries += ((record.Stage >= 1.0) ? 1 : 0);
                    // Breaks and Turnovers repeat the Kicks and Carries tests with a positive
                    // Rating added.
                    summary.Breaks += ((record.Rating > 0f && record.Stage == 4.0) ? 1 : 0);
                    summary.Turnovers += ((record.Rating > 0f && record.Stage >= 1.0) ? 1 : 0);
                    // These six sums move raw columns into differently named tally fields: Gains
                    // to Points, Runs to Deliveries, Losses to Overs, Balls to TotalBalls, Assists
                    // to Wickets, Fouls to Extras.
                    summary.Points += record.Gains;
                    summary.Deliveries += record.Runs;
                    summary.Overs += record.Losses;
                    summary.TotalBalls += record.Balls;
                    summary.Wickets += record.Assists;
                    summary.Extras += record.Fouls;
                    // Each of these counts rows with a positive value, not the size of the value.
                    summary.Boundaries += ((record.Gains > 0) ? 1 : 0);
                    summary.Sixes += ((record.Losses > 0) ? 1 : 0);
                    // Stage thresholds nest: Visits (3.0 or more) sits within Progressions (2.0 or
                    // more), which sits within Carries (1.0 or more).
                    summary.Progressions += ((record.Stage >= 2.0) ? 1 : 0);
                    summary.Captures += ((record.Assists > 0) ? 1 : 0);
                    summary.Visits += ((record.Stage >= 3.0) ? 1 : 0);
                    // Plain flag counts, one per raw row whose flag is set.
                    summary.Reviews += (record.IsFlagged ? 1 : 0);
                    summary.Approvals += (record.IsExtra ? 1 : 0);
                    // Needs three conditions together, so Rejections is a subset of Approvals and
                    // RejectionRate stays at or below 100.
                    summary.Rejections += (((record.IsExtra && record.Stage == 1.0) && record.Variant == 44) ? 1 : 0);
                    summary.Sessions += (record.IsHome ? 1 : 0);
                    summary.Completions += (record.IsNeutral ? 1 : 0);
                    summary.Entries += (record.IsActive ? 1 : 0);
                    summary.Exits += (record.IsReserved ? 1 : 0);
                    // Inclusive range 23 to 43; Crossings (Variant 23) is inside it, so PassRate
                    // stays at or below 100.
                    summary.Passes += ((record.Variant >= 23 && record.Variant <= 43) ? 1 : 0);
                    summary.Crossings += ((record.Variant == 23) ? 1 : 0);
                    // Reads takes Kind 0, 4 and 5, so a row counted here also counts as a Start,
                    // Fall or Stop. Each pair below is a Phase-0 count followed by its IsRecorded
                    // subset, feeding one rate in ComputeRates.
                    summary.Reads += (((record.Kind == 4 || record.Kind == 5 || record.Kind == 0) && record.Phase == 0) ? 1 : 0);
                    summary.Writes += (((record.Kind == 4 || record.Kind == 5 || record.Kind == 0) && record.Phase == 0 && record.IsRecorded) ? 1 : 0);
                    summary.Holds += ((record.Kind == 2 && record.Phase == 0) ? 1 : 0);
                    summary.Pins += ((record.Kind == 2 && record.Phase == 0 && record.IsRecorded) ? 1 : 0);
                    summary.Bogeys += ((record.Kind == 3 && record.Phase == 0) ? 1 : 0);
                    summary.Birdies += ((record.Kind == 3 && record.Phase == 0 && record.IsRecorded) ? 1 : 0);
                    summary.Falls += ((record.Kind == 4 && record.Phase == 0) ? 1 : 0);
                    summary.Recoveries += ((record.Kind == 4 && record.Phase == 0 && record.IsRecorded) ? 1 : 0);
                    summary.Stops += ((record.Kind == 5 && record.Phase == 0) ? 1 : 0);
                    summary.Halts += ((record.Kind == 5 && record.Phase == 0 && record.IsRecorded) ? 1 : 0);
                    summary.Starts += ((record.Kind == 0 && record.Phase == 0) ? 1 : 0);
                    summary.Restarts += ((record.Kind == 0 && record.Phase == 0 && record.IsRecorded) ? 1 : 0);
                    // Only Code 11 or 66 rows add their Penalty; other rows add zero.
                    summary.PenaltyTime += ((record.Code == 11 || record.Code == 66) ? record.Penalty : 0);
                    // Same codes, but the row also needs a positive Rating before its Yards are
                    // added.
                    summary.PenaltyDuration += (((record.Code == 11 || record.Code == 66) && record.Rating > 0f) ? record.Yards : 0);
                    // Each flag below adds one to a differently named counter: IsRetired to
                    // Inspections, IsCaptain to Trials, IsLocked to Passed, IsClosed to
                    // Submissions, IsOpen to Rejected, IsDisputed to Accepted.
                    if (record.IsRetired)
                    {
                        summary.Inspections++;
                    }
                    if (record.IsCaptain)
                    {
                        summary.Trials++;
                    }
                    if (record.IsLocked)
                    {
                        summary.Passed++;
                    }
                    if (record.IsClosed)
                    {
                        summary.Submissions++;
                    }
                    if (record.IsOpen)
                    {
                        summary.Rejected++;
                    }
                    if (record.IsDisputed)
                    {
                        summary.Accepted++;
                    }
                    // Needs both flags, so Flagged is a subset of Entries and FlaggedRate stays at
                    // or below 100.
                    summary.Flagged += ((record.IsActive && record.IsPrimary) ? 1 : 0);
                    // Inclusive range 1 to 21; ranks 12 to 21 are counted again in MidRanks.
                    summary.TopRanks += ((record.Rank >= 1 && record.Rank <= 21) ? 1 : 0);
                    summary.MidRanks += ((record.Rank >= 12 && record.Rank <= 21) ? 1 : 0);
                    // Two inclusive code ranges are joined with OR; codes 0 and 1 fall in the
                    // first, so BaseCodes is a subset.
                    summary.UnlistedCodes += (((record.Code >= 0 && record.Code <= 21) || (record.Code >= 45 && record.Code <= 88)) ? 1 : 0);
                    summary.BaseCodes += ((record.Code == 0 || record.Code == 1) ? 1 : 0);
                }
                // Rates are derived only after every counter in the group is final.
                PerformanceRecord.ComputeRates(summary);
                summaries.Add(summary);
            }
            // Empty when the query returns no rows.
            return summaries;
        }

        /// <summary>
        /// Maps the reader's current row to a record and derives its rates. Optional columns sit in
        /// try blocks that swallow failures; the rest are unguarded. An unguarded failure goes to
        /// the outer handlers: a PostgresException returns the partly filled record unless its
        /// SqlState matches one StringTable value, and any other exception is rethrown if Total is
        /// already nonzero, otherwise the method returns null. ExecuteQuery treats null as the end
        /// of reading.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PerformanceRecord ReadRecord(NpgsqlDataReader reader)
        {
            // Created before the try so the catch blocks can still return it partly filled.
            PerformanceRecord record = new PerformanceRecord();
            PerformanceRecord result;
            try
            {
                // Reference, Label, Level and Sequence each have their own guard, so any of them
                // can be missing or unparsable without affecting the rest of the row.
                try
                {
                    record.Reference = reader[StringTable.a4hP92QMpn(315884)].ToString();
                }
                catch (Exception)
                {
                }
                try
                {
                    record.Label = reader[StringTable.a4hP92QMpn(315906)].ToString();
                }
                catch (Exception)
                {
                }
                try
                {
                    record.Level = int.Parse(reader[StringTable.a4hP92QMpn(315940)].ToString());
                }
                catch (Exception)
                {
                }
                try
                {
                    record.Sequence = int.Parse(reader[StringTable.a4hP92QMpn(315960)].ToString());
                }
                catch (Exception)
                {
                }
                // Total is the first unguarded read. If it fails, Total is still zero, so a
                // non-Postgres exception makes the method return null. If a later unguarded read
                // fails after Total became, say, 12, that exception is rethrown to the caller.
                string text = reader[StringTable.a4hP92QMpn(315988)].ToString();
                record.Total = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316012)].ToString();
                record.Rating = (float)Convert.ToDouble(text);
                text = reader[StringTable.a4hP92QMpn(316040)].ToString();
                record.Successes = (float)Convert.ToDouble(text);
                text = reader[StringTable.a4hP92QMpn(316060)].ToString();
                record.Wins = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316082)].ToString();
                record.Attempts = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316122)].ToString();
                record.Misses = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316142)].ToString();
                record.Penalties = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316172)].ToString();
                record.Opportunities = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316202)].ToString();
                record.Conversions = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316228)].ToString();
                record.Shots = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316260)].ToString();
                record.Kicks = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316286)].ToString();
                record.Carries = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316304)].ToString();
                record.Breaks = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316330)].ToString();
                record.Turnovers = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316370)].ToString();
                record.Points = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316390)].ToString();
                record.Deliveries = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316412)].ToString();
                record.Overs = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316432)].ToString();
                record.TotalBalls = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316454)].ToString();
                record.Wickets = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316476)].ToString();
                record.Extras = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316500)].ToString();
                record.Boundaries = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316522)].ToString();
                record.Sixes = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316544)].ToString();
                record.Progressions = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316562)].ToString();
                record.Captures = Convert.ToInt32(text);
                // Completed and Abandoned share one guard: if Completed parses and Abandoned
                // fails, Completed keeps its value and Abandoned stays zero.
                try
                {
                    text = reader[StringTable.a4hP92QMpn(316586)].ToString();
                    record.Completed = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(316606)].ToString();
                    record.Abandoned = Convert.ToInt32(text);
                }
                catch (Exception)
                {
                }
                text = reader[StringTable.a4hP92QMpn(316630)].ToString();
                record.Visits = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316650)].ToString();
                record.Reviews = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316686)].ToString();
                record.Approvals = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316714)].ToString();
                record.Sessions = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316750)].ToString();
                record.Completions = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316778)].ToString();
                record.PenaltyTime = Convert.ToInt32(text);
                text = reader[StringTable.a4hP92QMpn(316826)].ToString();
                record.PenaltyDuration = Convert.ToInt32(text);
                // Fills in order, so a failure partway keeps the fields already set and leaves the
                // rest at zero.
                try
                {
                    text = reader[StringTable.a4hP92QMpn(316880)].ToString();
                    record.PrimaryCount = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(316912)].ToString();
                    record.TotalCount = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(316944)].ToString();
                    record.SecondaryCount = Convert.ToInt32(text);
                    record.Excess = double.Parse(reader[StringTable.a4hP92QMpn(316974)].ToString());
                    record.Baseline = double.Parse(reader[StringTable.a4hP92QMpn(317000)].ToString());
                }
                catch (Exception)
                {
                }
                // The names and the remaining counters share one guard; a failure at any read
                // leaves that field and all later ones in this block at their defaults.
                try
                {
                    record.Surname = reader[StringTable.a4hP92QMpn(317030)].ToString();
                    // MiddleName is not read from a column; it is reset here whenever this block
                    // runs.
                    record.MiddleName = "";
                    record.Forename = reader[StringTable.a4hP92QMpn(317072)].ToString();
                    text = reader[StringTable.a4hP92QMpn(317084)].ToString();
                    record.Inspections = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317118)].ToString();
                    record.Trials = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317154)].ToString();
                    record.Passed = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317188)].ToString();
                    record.Submissions = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317224)].ToString();
                    record.Rejected = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317258)].ToString();
                    record.Accepted = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317292)].ToString();
                    record.Reads = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317348)].ToString();
                    record.Writes = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317400)].ToString();
                    record.Holds = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317456)].ToString();
                    record.Pins = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317508)].ToString();
                    record.Bogeys = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317566)].ToString();
                    record.Birdies = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317620)].ToString();
                    record.Falls = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317678)].ToString();
                    record.Recoveries = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317732)].ToString();
                    record.Stops = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317790)].ToString();
                    record.Halts = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317844)].ToString();
                    record.Starts = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317910)].ToString();
                    record.Restarts = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(317972)].ToString();
                    record.Flagged = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(318004)].ToString();
                    record.MidRanks = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(318036)].ToString();
                    record.BaseCodes = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(318068)].ToString();
                    record.TopRanks = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(318100)].ToString();
                    record.UnlistedCodes = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(318132)].ToString();
                    record.Entries = Convert.ToInt32(text);
                    text = reader[StringTable.a4hP92QMpn(318164)].ToString();
                    record.Exits = Convert.ToInt32(text);
                }
                catch (Exception)
                {
                }
                // Runs only when every unguarded read succeeded; partial records returned from the
                // catch blocks have no derived rates.
                PerformanceRecord.ComputeRates(record);
                result = record;
            }
            catch (PostgresException npgsqlError)
            {
                // Only a PostgresException whose SqlState equals this StringTable value escapes;
                // any other database error returns the partly filled record.
                if (npgsqlError.SqlState == StringTable.a4hP92QMpn(318200))
                {
                    throw npgsqlError;
                }
                result = record;
            }
            catch (Exception error)
            {
                // A nonzero Total means the row's first required read had already succeeded, so
                // the failure is passed up rather than ending the read quietly.
                if (record.Total != 0)
                {
                    throw error;
                }
                // Null makes ExecuteQuery stop reading and return the rows gathered so far.
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Sets Status, then derives each rate only when its denominator is nonzero, so a rate with
        /// a zero denominator keeps its earlier value (zero on a fresh record). Percentages are
        /// rounded to one decimal; SuccessRate, PointsPerOver, EfficiencyRate and PenaltyRatio to
        /// two. Math.Round here rounds a midpoint to the even digit. Ratio, WeightedRate and
        /// EfficiencyRate use values set earlier in the method, so the order of steps matters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ComputeRates(PerformanceRecord e)
        {
            // Only an exact, case-sensitive match on Forename gives the first Status; a null
            // Forename takes the else branch.
            if (e.Forename == StringTable.a4hP92QMpn(318214))
            {
                e.Status = StringTable.a4hP92QMpn(318228);
            }
            else
            {
                e.Status = StringTable.a4hP92QMpn(318246);
            }
            if (e.Total != 0)
            {
                // With Successes 35 and Total 2: 100 * 35 / 2 = 1750.00.
                e.SuccessRate = (float)Math.Round(100.0 * (double)e.Successes / (double)e.Total, 2);
            }
            if (e.Attempts != 0)
            {
                // Wins 3 of 8 attempts gives 37.5, and Misses 2 gives LossRate 25.0.
                e.WinRate = (float)Math.Round(100.0 * (double)e.Wins / (double)e.Attempts, 1);
                e.LossRate = (float)Math.Round(100.0 * (double)e.Misses / (double)e.Attempts, 1);
                // Guards the division below; WinRate is zero whenever Wins is zero.
                if (e.WinRate != 0f)
                {
                    // Uses the rounded rates: 100 * 25.0 / 37.5 = 66.666..., stored as 66.7.
                    e.Ratio = (float)Math.Round(100.0 * (double)e.LossRate / (double)e.WinRate, 1);
                }
            }
            if (e.Opportunities != 0)
            {
                e.ConversionRate = (float)Math.Round(100.0 * (double)e.Conversions / (double)e.Opportunities, 1);
            }
            if (e.Shots != 0)
            {
                e.GoalRate = (float)Math.Round(100.0 * (double)e.Goals / (double)e.Shots, 1);
            }
            if (e.Tries != 0)
            {
                e.TryRate = (float)Math.Round(100.0 * (double)e.Converted / (double)e.Tries, 1);
            }
            if (e.Carries != 0)
            {
                // Kicks, Turnovers and Boundaries share Carries as their denominator, so all three
                // are set or left together.
                e.CarryRate = (float)Math.Round(100.0 * (double)e.Kicks / (double)e.Carries, 1);
                e.TurnoverRate = (float)Math.Round(100.0 * (double)e.Turnovers / (double)e.Carries, 1);
                e.BoundaryRate = (float)Math.Round(100.0 * (double)e.Boundaries / (double)e.Carries, 1);
            }
            if (e.Kicks != 0)
            {
                e.BreakRate = (float)Math.Round(100.0 * (double)e.Breaks / (double)e.Kicks, 1);
            }
            if (e.Deliveries + e.TotalBalls + e.Extras != 0)
            {
                // Points 10, Overs 4 and Wickets 6 make 20; Deliveries 30, TotalBalls 8 and Extras
                // 2 make 40; 20 / 40 = 0.50.
                e.PointsPerOver = (float)Math.Round((double)(e.Points + e.Overs + e.Wickets) / (double)(e.Deliveries + e.TotalBalls + e.Extras), 2);
            }
            if (e.Carries + e.Progressions + e.Visits != 0)
            {
                // The summed numerators over the summed denominators, for example (2 + 1 + 1) /
                // (10 + 5 + 5) = 20.0.
                e.CombinedRate = (float)Math.Round(100.0 * (double)(e.Boundaries + e.Sixes + e.Captures) / (double)(e.Carries + e.Progressions + e.Visits), 1);
            }
            if (e.Progressions != 0)
            {
                // Same form as the other percentages with the factors written in a different
                // order.
                e.SixRate = (float)Math.Round((double)e.Sixes * 100.0 / (double)e.Progressions, 1);
            }
            if (e.Visits != 0)
            {
                e.CaptureRate = (float)Math.Round(100.0 * (double)e.Captures / (double)e.Visits, 1);
            }
            if (e.Reviews != 0)
            {
                e.ReviewRate = (float)Math.Round(100.0 * (double)e.Approvals / (double)e.Reviews, 1);
            }
            if (e.Approvals != 0)
            {
                e.RejectionRate = (float)Math.Round(100.0 * (double)e.Rejections / (double)e.Approvals, 1);
            }
            if (e.Sessions != 0)
            {
                e.CompletionRate = (float)Math.Round(100.0 * (double)e.Completions / (double)e.Sessions, 1);
            }
            if (e.Entries != 0)
            {
                e.ExitRate = (float)Math.Round(100.0 * (double)e.Exits / (double)e.Entries, 1);
            }
            if (e.Passes != 0)
            {
                e.PassRate = (float)Math.Round(100.0 * (double)e.Crossings / (double)e.Passes, 1);
            }
            if (e.Reads != 0)
            {
                e.WriteRate = (float)Math.Round(100.0 * (double)e.Writes / (double)e.Reads, 1);
            }
            if (e.Holds != 0)
            {
                e.HoldRate = (float)Math.Round(100.0 * (double)e.Pins / (double)e.Holds, 1);
            }
            if (e.Bogeys != 0)
            {
                e.BirdieRate = (float)Math.Round(100.0 * (double)e.Birdies / (double)e.Bogeys, 1);
            }
            if (e.Falls != 0)
            {
                e.FallRate = (float)Math.Round(100.0 * (double)e.Recoveries / (double)e.Falls, 1);
            }
            if (e.Stops != 0)
            {
                e.HaltRate = (float)Math.Round(100.0 * (double)e.Halts / (double)e.Stops, 1);
            }
            if (e.Starts != 0)
            {
                e.RestartRate = (float)Math.Round(100.0 * (double)e.Restarts / (double)e.Starts, 1);
            }
            if (e.Stops != 0 && e.Pins != 0)
            {
                // Needs both Stops and Pins nonzero. Halts 2, Holds 6, Stops 4 and Pins 3 give 12
                // / 12 = 1.00, that is HaltRate 50 over HoldRate 50.
                e.EfficiencyRate = (float)Math.Round((double)e.Halts * (double)e.Holds / ((double)e.Stops * (double)e.Pins), 2);
            }
            if (e.PenaltyTime != 0)
            {
                // PenaltyDuration 45 over PenaltyTime 30 gives 1.50.
                e.PenaltyRatio = (float)Math.Round((double)e.PenaltyDuration / (double)e.PenaltyTime, 2);
            }
            if (e.Trials != 0)
            {
                e.InspectionRate = (float)Math.Round(100.0 * (double)e.Inspections / (double)e.Trials, 1);
                // Rejected 1 of 4 Trials: 0.25, then 1 - 0.25 = 0.75, then 75.0.
                double num = (double)e.Rejected / (double)e.Trials;
                num = 1.0 - num;
                num *= 100.0;
                e.NetAcceptance = (float)Math.Round(num, 1);
            }
            if (e.Submissions != 0)
            {
                e.SubmissionRate = (float)Math.Round(100.0 * (double)e.Passed / (double)e.Submissions, 1);
                // Accepted 1 of 5 Submissions gives 100 * (1 - 0.2) = 80.0.
                e.AcceptanceRate = (float)Math.Round(100.0 * (1.0 - (double)e.Accepted / (double)e.Submissions), 1);
            }
            if (e.Shots != 0)
            {
                e.ShotRate = (float)Math.Round(100.0 * (double)e.Penalties / (double)e.Shots, 1);
                // Uses LossRate from above and the ShotRate just set: 25.0 * 40.0 / 100 = 10.0.
                e.WeightedRate = (float)Math.Round((double)e.LossRate * (double)e.ShotRate / 100.0, 1);
            }
            if (e.Entries != 0)
            {
                e.FlaggedRate = (float)Math.Round(100.0 * (double)e.Flagged / (double)e.Entries, 1);
            }
            if (e.TopRanks != 0)
            {
                // MidRanks 3 of 12 TopRanks gives 25.0.
                e.MidRankRate = (float)Math.Round(100.0 * (double)e.MidRanks / (double)e.TopRanks, 1);
            }
            if (e.Progressions != 0)
            {
                e.KickRate = (float)Math.Round(100.0 * (double)e.Kicks / (double)e.Progressions, 1);
            }
            if (e.UnlistedCodes != 0)
            {
                e.BaseCodeRate = (float)Math.Round(100.0 * (double)e.BaseCodes / (double)e.UnlistedCodes, 1);
            }
            if (e.TotalCount != 0)
            {
                e.PrimaryRate = (float)Math.Round(100.0 * (double)e.PrimaryCount / (double)e.TotalCount, 1);
                e.SecondaryRate = (float)Math.Round(100.0 * (double)e.SecondaryCount / (double)e.TotalCount, 1);
            }
            if (e.Excess != 0.0)
            {
                // The guard tests Excess, not Baseline; the division is done in double, so it
                // raises no exception for any Baseline.
                e.ExcessRate = (float)Math.Round(100.0 * e.Excess / e.Baseline, 1);
            }
            if (e.Completed + e.Abandoned != 0)
            {
                // Completed 3 and Abandoned 1 give 100 * 3 / 4 = 75.0.
                e.CompletionShare = (float)Math.Round(100.0 * (double)e.Completed / (double)(e.Completed + e.Abandoned), 1);
            }
        }

        /// <summary>
        /// Runs a query and maps rows through ReadRecord until the reader ends or ReadRecord
        /// returns null. A null stops the loop and returns the rows gathered so far. An exception
        /// rethrown by ReadRecord leaves this method before Close runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PerformanceRecord> ExecuteQuery(string query)
        {
            // A new gateway instance per call, closed after the read loop.
            Database database = new Database();
            NpgsqlDataReader npgsqlDataReader = database.ExecuteReader(query);
            List<PerformanceRecord> list = new List<PerformanceRecord>();
            while (npgsqlDataReader.Read())
            {
                PerformanceRecord record = PerformanceRecord.ReadRecord(npgsqlDataReader);
                if (record == null)
                {
                    // Ends reading at the first null, even if later rows would map.
                    break;
                }
                list.Add(record);
            }
            // Reader first, then connection, as in the other loaders.
            npgsqlDataReader.Close();
            database.CloseConnection();
            return list;
        }

        /// <summary>
        /// Joins two StringTable pieces around the schema name, adds a third piece followed by
        /// DefaultLimit when skipDefaultLimit is false, and ends with a closing piece. With the
        /// default value the number appears as 201.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildLimitClause(string schema, int limit, bool skipDefaultLimit)
        {
            return StringTable.a4hP92QMpn(318268) + schema + StringTable.a4hP92QMpn(321354) + ((!skipDefaultLimit) ? (StringTable.a4hP92QMpn(321580) + PerformanceRecord.DefaultLimit) : "") + StringTable.a4hP92QMpn(321614);
        }

        /// <summary>
        /// Builds the main report query from fixed pieces. The filter goes between two pieces only
        /// when it is not null. DefaultLimit is added only when AppSettings.IsExtended is true and
        /// AppSettings.IsCompact is false. alternateOrder picks one of two ordering pieces. The
        /// limit is added unless it is -1, so limit 50 adds a piece followed by 50. The restricted
        /// argument is not used in this text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildSelectQuery(string schema, int limit, bool alternateOrder, string filter, bool restricted)
        {
            return StringTable.a4hP92QMpn(321688) + schema + StringTable.a4hP92QMpn(334064) + ((filter != null) ? (StringTable.a4hP92QMpn(334284) + filter + StringTable.a4hP92QMpn(334330)) : "") + StringTable.a4hP92QMpn(334336) + (!(!AppSettings.IsExtended || AppSettings.IsCompact) ? (StringTable.a4hP92QMpn(334342) + PerformanceRecord.DefaultLimit) : "") + StringTable.a4hP92QMpn(334378) + (alternateOrder ? StringTable.a4hP92QMpn(334514) : StringTable.a4hP92QMpn(334486)) + StringTable.a4hP92QMpn(334540) + ((limit == -1) ? "" : (StringTable.a4hP92QMpn(334630) + limit)) + StringTable.a4hP92QMpn(334646);
        }

        /// <summary>
        /// Same shape as BuildLimitClause with different pieces: schema in the middle, DefaultLimit
        /// only when skipDefaultLimit is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildCountQuery(string schema, bool skipDefaultLimit)
        {
            return StringTable.a4hP92QMpn(334680) + schema + StringTable.a4hP92QMpn(346826) + ((!skipDefaultLimit) ? (StringTable.a4hP92QMpn(347046) + PerformanceRecord.DefaultLimit) : "") + StringTable.a4hP92QMpn(347082);
        }

        /// <summary>
        /// Like LoadRecords, but the caller decides whether there is a date window and
        /// BuildPaddedQuery builds the template. A result with one to five rows is padded to six so
        /// that row positions 1 to 6 are present, with a placeholder for each missing position. An
        /// empty result is returned empty, and a result of six or more rows is left as it came
        /// back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PerformanceRecord> LoadPaddedRecords(bool legacyFlag, bool noDateRange, bool reserved, bool alternateOrder, DateTime untilDate, DateTime sinceDate, string sortKey, int limit, string filter)
        {
            // Rebuilt on every call, as in LoadRecords, with its own pair of wrapping pieces.
            PerformanceRecord.ColumnHeaders = new string[] { AppSettings.ExportFolder, AppSettings.BackupFolder, AppSettings.TempFolder, AppSettings.ArchiveFolder, StringTable.a4hP92QMpn(347304) + AppSettings.DownloadFolder + StringTable.a4hP92QMpn(347310) };
            if (noDateRange)
            {
                // -1 tells BuildPaddedQuery to leave out the limit piece.
                limit = -1;
            }
            // skipDefaultLimit is the negation of the condition BuildSelectQuery tests, so both
            // builders add DefaultLimit under the same settings.
            string query = PerformanceRecord.BuildPaddedQuery(AppSettings.SchemaName, limit, !AppSettings.IsExtended || AppSettings.IsCompact, alternateOrder, filter);
            if (!noDateRange)
            {
                string dateClause = StringTable.a4hP92QMpn(347316) + string.Format(StringTable.a4hP92QMpn(347406), untilDate) + StringTable.a4hP92QMpn(347456) + string.Format(StringTable.a4hP92QMpn(347550), sinceDate) + StringTable.a4hP92QMpn(347600);
                query = query.Replace(StringTable.a4hP92QMpn(347658), dateClause);
            }
            else
            {
                // Unlike LoadRecords, the no-window branch removes the placeholder instead of
                // putting a fixed piece in its place.
                query = query.Replace(StringTable.a4hP92QMpn(347680), "");
            }
            // A null sortKey throws here, as in LoadRecords; a key matching neither text leaves
            // the ordering unchanged.
            if (sortKey.Equals(StringTable.a4hP92QMpn(347702)))
            {
                query = query.Replace(StringTable.a4hP92QMpn(347724), StringTable.a4hP92QMpn(347754));
            }
            else if (sortKey.Equals(StringTable.a4hP92QMpn(347842)))
            {
                query = query.Replace(StringTable.a4hP92QMpn(347854), StringTable.a4hP92QMpn(347884));
            }
            // Same marker removal as LoadRecords when AppSettings.IsRunning is false.
            if (!AppSettings.IsRunning)
            {
                query = query.Replace(StringTable.a4hP92QMpn(347962), "");
            }
            List<PerformanceRecord> list = PerformanceRecord.ExecuteQuery(query);
            // Each pass either inserts or appends exactly one placeholder, so the count rises by
            // one per pass and the loop ends at six.
            while (list.Count < 6 && list.Count > 0)
            {
                bool inserted = false;
                int i = 0;
                while (i < list.Count)
                {
                    // Contains is a substring test on the 1-based position, so a label holding
                    // "12" matches positions 1 and 2. A record whose Label is null makes this call
                    // throw NullReferenceException.
                    if (list[i].Label.Contains((i + 1).ToString()))
                    {
                        i++;
                    }
                    else
                    {
                        // A label at index i that lacks i + 1 means that position is missing, so a
                        // placeholder is inserted in front and the scan starts again.
                        PerformanceRecord placeholder = new PerformanceRecord();
                        // The position number followed by a StringTable suffix, so a later scan
                        // finds it at its own index.
                        placeholder.Label = (i + 1).ToString() + StringTable.a4hP92QMpn(347976);
                        list.Insert(i, placeholder);
                        inserted = true;
                        break;
                    }
                }
                // Every label matched its position, so the next position is added at the end.
                // Labels matching positions 1 and 3 become 1, placeholder 2, 3, then placeholders
                // 4, 5 and 6.
                if (!inserted && list.Count < 6)
                {
                    PerformanceRecord trailing = new PerformanceRecord();
                    trailing.Label = (list.Count + 1).ToString() + StringTable.a4hP92QMpn(347982);
                    list.Add(trailing);
                }
            }
            // Padded records carry only a Label; all counters and rates are zero.
            return list;
        }

        /// <summary>
        /// Reads rows like ReadRecord but from a smaller column set, and computes its rates inline
        /// instead of calling ComputeRates. A failure anywhere in one row drops that row and
        /// reading moves on, unlike ExecuteQuery, which stops. Goals, Forename and the name-based
        /// counters are not read here, so rates built from them keep their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<PerformanceRecord> LoadTolerantRecords(string query)
        {
            Database database = new Database();
            // A new gateway instance per call, closed after the loop.
            NpgsqlDataReader npgsqlDataReader = database.ExecuteReader(query);
            List<PerformanceRecord> list = new List<PerformanceRecord>();
            while (npgsqlDataReader.Read())
            {
                try
                {
                    // A fresh record per row, so a row dropped midway leaves nothing behind in the
                    // list.
                    PerformanceRecord record = new PerformanceRecord();
                    try
                    {
                        // Label is optional; a missing column leaves it null.
                        record.Label = npgsqlDataReader[StringTable.a4hP92QMpn(347988)].ToString();
                    }
                    catch
                    {
                    }
                    // From here on, an unguarded read that fails sends control to the outer catch
                    // and the row is skipped.
                    string text = npgsqlDataReader[StringTable.a4hP92QMpn(348022)].ToString();
                    record.Total = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348046)].ToString();
                    record.Rating = (float)Convert.ToDouble(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348074)].ToString();
                    record.Successes = (float)Convert.ToDouble(text);
                    try
                    {
                        // Excess and Baseline share one guard; if Excess parses and Baseline
                        // fails, Excess keeps its value.
                        record.Excess = double.Parse(npgsqlDataReader[StringTable.a4hP92QMpn(348094)].ToString());
                        record.Baseline = double.Parse(npgsqlDataReader[StringTable.a4hP92QMpn(348120)].ToString());
                    }
                    catch
                    {
                    }
                    // Same formula and guard as in ComputeRates, computed as soon as its inputs
                    // are read.
                    if (record.Excess != 0.0)
                    {
                        record.ExcessRate = (float)Math.Round(100.0 * record.Excess / record.Baseline, 1);
                    }
                    // Total and Successes are read above, so SuccessRate can be set before the
                    // other counters are read.
                    if (record.Total != 0)
                    {
                        record.SuccessRate = (float)Math.Round(100.0 * (double)record.Successes / (double)record.Total, 2);
                    }
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348150)].ToString();
                    record.Wins = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348172)].ToString();
                    record.Attempts = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348212)].ToString();
                    record.Misses = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348232)].ToString();
                    record.Penalties = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348262)].ToString();
                    record.Opportunities = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348292)].ToString();
                    record.Conversions = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348318)].ToString();
                    record.Shots = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348350)].ToString();
                    record.Tries = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348378)].ToString();
                    record.Converted = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348402)].ToString();
                    record.Kicks = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348428)].ToString();
                    record.Carries = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348446)].ToString();
                    record.Breaks = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348472)].ToString();
                    record.Turnovers = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348512)].ToString();
                    record.Points = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348532)].ToString();
                    record.Deliveries = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348554)].ToString();
                    record.Overs = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348574)].ToString();
                    record.TotalBalls = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348596)].ToString();
                    record.Wickets = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348618)].ToString();
                    record.Extras = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348642)].ToString();
                    record.Boundaries = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348664)].ToString();
                    record.Sixes = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348686)].ToString();
                    record.Progressions = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348704)].ToString();
                    record.Captures = Convert.ToInt32(text);
                    // The optional pair shares a guard, as in ReadRecord.
                    try
                    {
                        text = npgsqlDataReader[StringTable.a4hP92QMpn(348728)].ToString();
                        record.Completed = Convert.ToInt32(text);
                        text = npgsqlDataReader[StringTable.a4hP92QMpn(348748)].ToString();
                        record.Abandoned = Convert.ToInt32(text);
                    }
                    catch (Exception)
                    {
                    }
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348772)].ToString();
                    record.Visits = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348792)].ToString();
                    record.Reviews = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348828)].ToString();
                    record.Approvals = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348856)].ToString();
                    record.Sessions = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348892)].ToString();
                    record.Completions = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348920)].ToString();
                    // Reviews, Sessions and Completions are read a second time from other columns;
                    // these later reads replace the values set just above.
                    record.Reviews = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348956)].ToString();
                    record.Sessions = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(348992)].ToString();
                    record.Completions = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(349020)].ToString();
                    record.PenaltyTime = Convert.ToInt32(text);
                    text = npgsqlDataReader[StringTable.a4hP92QMpn(349068)].ToString();
                    record.PenaltyDuration = Convert.ToInt32(text);
                    // Forename is not read in this method, so it is still null here and the
                    // comparison takes the else branch.
                    if (record.Forename == StringTable.a4hP92QMpn(349122))
                    {
                        record.Status = StringTable.a4hP92QMpn(349136);
                    }
                    else
                    {
                        record.Status = StringTable.a4hP92QMpn(349154);
                    }
                    // From here the rate formulas match ComputeRates, each guarded by a nonzero
                    // denominator.
                    if (record.Attempts != 0)
                    {
                        record.WinRate = (float)Math.Round(100.0 * (double)record.Wins / (double)record.Attempts, 1);
                        record.LossRate = (float)Math.Round(100.0 * (double)record.Misses / (double)record.Attempts, 1);
                        if (record.WinRate != 0f)
                        {
                            record.Ratio = (float)Math.Round(100.0 * (double)record.LossRate / (double)record.WinRate, 1);
                        }
                    }
                    if (record.Opportunities != 0)
                    {
                        record.ConversionRate = (float)Math.Round(100.0 * (double)record.Conversions / (double)record.Opportunities, 1);
                    }
                    if (record.Shots != 0)
                    {
                        record.GoalRate = (float)Math.Round(100.0 * (double)record.Goals / (double)record.Shots, 1);
                    }
                    if (record.Tries != 0)
                    {
                        record.TryRate = (float)Math.Round(100.0 * (double)record.Converted / (double)record.Tries, 1);
                    }
                    if (record.Carries != 0)
                    {
                        record.CarryRate = (float)Math.Round(100.0 * (double)record.Kicks / (double)record.Carries, 1);
                        record.TurnoverRate = (float)Math.Round(100.0 * (double)record.Turnovers / (double)record.Carries, 1);
                        record.BoundaryRate = (float)Math.Round(100.0 * (double)record.Boundaries / (double)record.Carries, 1);
                    }
                    if (record.Kicks != 0)
                    {
                        record.BreakRate = (float)Math.Round(100.0 * (double)record.Breaks / (double)record.Kicks, 1);
                    }
                    if (record.Deliveries + record.TotalBalls + record.Extras != 0)
                    {
                        record.PointsPerOver = (float)Math.Round((double)(record.Points + record.Overs + record.Wickets) / (double)(record.Deliveries + record.TotalBalls + record.Extras), 2);
                    }
                    if (record.Carries + record.Progressions + record.Visits != 0)
                    {
                        record.CombinedRate = (float)Math.Round(100.0 * (double)(record.Boundaries + record.Sixes + record.Captures) / (double)(record.Carries + record.Progressions + record.Visits), 1);
                    }
                    if (record.Progressions != 0)
                    {
                        record.SixRate = (float)Math.Round((double)record.Sixes * 100.0 / (double)record.Progressions, 1);
                    }
                    if (record.Visits != 0)
                    {
                        record.CaptureRate = (float)Math.Round(100.0 * (double)record.Captures / (double)record.Visits, 1);
                    }
                    if (record.Reviews != 0)
                    {
                        record.ReviewRate = (float)Math.Round(100.0 * (double)record.Approvals / (double)record.Reviews, 1);
                    }
                    if (record.Approvals != 0)
                    {
                        record.RejectionRate = (float)Math.Round(100.0 * (double)record.Rejections / (double)record.Approvals, 1);
                    }
                    if (record.Sessions != 0)
                    {
                        record.CompletionRate = (float)Math.Round(100.0 * (double)record.Completions / (double)record.Sessions, 1);
                    }
                    if (record.Entries != 0)
                    {
                        record.ExitRate = (float)Math.Round(100.0 * (double)record.Exits / (double)record.Entries, 1);
                    }
                    if (record.Passes != 0)
                    {
                        record.PassRate = (float)Math.Round(100.0 * (double)record.Crossings / (double)record.Passes, 1);
                    }
                    if (record.Reads != 0)
                    {
                        record.WriteRate = (float)Math.Round(100.0 * (double)record.Writes / (double)record.Reads, 1);
                    }
                    if (record.Holds != 0)
                    {
                        record.HoldRate = (float)Math.Round(100.0 * (double)record.Pins / (double)record.Holds, 1);
                    }
                    if (record.Bogeys != 0)
                    {
                        record.BirdieRate = (float)Math.Round(100.0 * (double)record.Birdies / (double)record.Bogeys, 1);
                    }
                    if (record.Falls != 0)
                    {
                        record.FallRate = (float)Math.Round(100.0 * (double)record.Recoveries / (double)record.Falls, 1);
                    }
                    if (record.Stops != 0)
                    {
                        record.HaltRate = (float)Math.Round(100.0 * (double)record.Halts / (double)record.Stops, 1);
                    }
                    if (record.Starts != 0)
                    {
                        record.RestartRate = (float)Math.Round(100.0 * (double)record.Restarts / (double)record.Starts, 1);
                    }
                    // Guarded by HoldRate rather than by Stops and Pins, using the counts read
                    // above.
                    if (record.HoldRate != 0f)
                    {
                        record.EfficiencyRate = (float)Math.Round((double)record.Halts * (double)record.Holds / ((double)record.Stops * (double)record.Pins), 2);
                    }
                    if (record.PenaltyTime != 0)
                    {
                        record.PenaltyRatio = (float)Math.Round((double)record.PenaltyDuration / (double)record.PenaltyTime, 2);
                    }
                    if (record.Trials != 0)
                    {
                        record.InspectionRate = (float)Math.Round(100.0 * (double)record.Inspections / (double)record.Trials, 1);
                        double num = (double)record.Rejected / (double)record.Trials;
                        num = 1.0 - num;
                        num *= 100.0;
                        record.NetAcceptance = (float)Math.Round(num, 1);
                    }
                    if (record.Submissions != 0)
                    {
                        record.SubmissionRate = (float)Math.Round(100.0 * (double)record.Passed / (double)record.Submissions, 1);
                        record.AcceptanceRate = (float)Math.Round(100.0 * (1.0 - (double)record.Accepted / (double)record.Submissions), 1);
                    }
                    if (record.Shots != 0)
                    {
                        record.ShotRate = (float)Math.Round(100.0 * (double)record.Penalties / (double)record.Shots, 1);
                        record.WeightedRate = (float)Math.Round((double)record.LossRate * (double)record.ShotRate / 100.0, 1);
                    }
                    // Completed and Abandoned stay zero when their guarded read failed, which
                    // skips this rate.
                    if (record.Completed + record.Abandoned != 0)
                    {
                        record.CompletionShare = (float)Math.Round(100.0 * (double)record.Completed / (double)(record.Completed + record.Abandoned), 1);
                    }
                    // Added only after every unguarded read and calculation in the row succeeded.
                    list.Add(record);
                }
                catch (Exception)
                {
                }
            }
            // Reached once the reader has no more rows; failures inside rows do not skip it.
            npgsqlDataReader.Close();
            database.CloseConnection();
            return list;
        }

        /// <summary>
        /// Same shape as BuildSelectQuery with its own pieces, except that the caller's
        /// skipDefaultLimit decides whether DefaultLimit is added. The filter, ordering choice and
        /// limit of -1 behave as in BuildSelectQuery.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildPaddedQuery(string schema, int limit, bool skipDefaultLimit, bool alternateOrder, string filter)
        {
            return StringTable.a4hP92QMpn(349176) + schema + StringTable.a4hP92QMpn(356488) + ((filter != null) ? (StringTable.a4hP92QMpn(356624) + filter + StringTable.a4hP92QMpn(356662)) : "") + StringTable.a4hP92QMpn(356678) + ((!skipDefaultLimit) ? (StringTable.a4hP92QMpn(356748) + PerformanceRecord.DefaultLimit) : "") + StringTable.a4hP92QMpn(356782) + (alternateOrder ? StringTable.a4hP92QMpn(356884) : StringTable.a4hP92QMpn(356856)) + StringTable.a4hP92QMpn(356910) + ((limit == -1) ? "" : (StringTable.a4hP92QMpn(356940) + limit)) + StringTable.a4hP92QMpn(356956);
        }

        /// <summary>
        /// Returns fifty query texts with ReportQuery01 at index 0 and ReportQuery50 at index 49.
        /// Each one calls BuildBaseQuery anew, so every text uses AppSettings.SchemaName as it
        /// stands when this method runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] GetQueryTemplates()
        {
            return new string[]
            {
                PerformanceRecord.ReportQuery01(),
                PerformanceRecord.ReportQuery02(),
                PerformanceRecord.ReportQuery03(),
                PerformanceRecord.ReportQuery04(),
                PerformanceRecord.ReportQuery05(),
                PerformanceRecord.ReportQuery06(),
                PerformanceRecord.ReportQuery07(),
                PerformanceRecord.ReportQuery08(),
                PerformanceRecord.ReportQuery09(),
                PerformanceRecord.ReportQuery10(),
                PerformanceRecord.ReportQuery11(),
                PerformanceRecord.ReportQuery12(),
                PerformanceRecord.ReportQuery13(),
                PerformanceRecord.ReportQuery14(),
                PerformanceRecord.ReportQuery15(),
                PerformanceRecord.ReportQuery16(),
                PerformanceRecord.ReportQuery17(),
                PerformanceRecord.ReportQuery18(),
                PerformanceRecord.ReportQuery19(),
                PerformanceRecord.ReportQuery20(),
                PerformanceRecord.ReportQuery21(),
                PerformanceRecord.ReportQuery22(),
                PerformanceRecord.ReportQuery23(),
                PerformanceRecord.ReportQuery24(),
                PerformanceRecord.ReportQuery25(),
                PerformanceRecord.ReportQuery26(),
                PerformanceRecord.ReportQuery27(),
                PerformanceRecord.ReportQuery28(),
                PerformanceRecord.ReportQuery29(),
                PerformanceRecord.ReportQuery30(),
                PerformanceRecord.ReportQuery31(),
                PerformanceRecord.ReportQuery32(),
                PerformanceRecord.ReportQuery33(),
                PerformanceRecord.ReportQuery34(),
                PerformanceRecord.ReportQuery35(),
                PerformanceRecord.ReportQuery36(),
                PerformanceRecord.ReportQuery37(),
                PerformanceRecord.ReportQuery38(),
                PerformanceRecord.ReportQuery39(),
                PerformanceRecord.ReportQuery40(),
                PerformanceRecord.ReportQuery41(),
                PerformanceRecord.ReportQuery42(),
                PerformanceRecord.ReportQuery43(),
                PerformanceRecord.ReportQuery44(),
                PerformanceRecord.ReportQuery45(),
                PerformanceRecord.ReportQuery46(),
                PerformanceRecord.ReportQuery47(),
                PerformanceRecord.ReportQuery48(),
                PerformanceRecord.ReportQuery49(),
                PerformanceRecord.ReportQuery50()
            };
        }

        /// <summary>
        /// Shared prefix of every ReportQuery method: a StringTable piece, the current schema name,
        /// then another piece.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildBaseQuery()
        {
            return StringTable.a4hP92QMpn(357792) + AppSettings.SchemaName + StringTable.a4hP92QMpn(368916);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery01()
        {
            // Index 0 of the array returned by GetQueryTemplates.
            return BuildBaseQuery() + StringTable.a4hP92QMpn(369028);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery02()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(369368);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery03()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(370036);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery04()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(370890);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery05()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(371682);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery06()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(372470);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery07()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(373602);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery08()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(373778);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery09()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(374020);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery10()
        {
            // Index 9 of the array returned by GetQueryTemplates.
            return BuildBaseQuery() + StringTable.a4hP92QMpn(374264);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery11()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(374594);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery12()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(374890);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery13()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(375188);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery14()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(375520);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery15()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(375760);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery16()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(376128);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery17()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(376638);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery18()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(377220);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery19()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(377364);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery20()
        {
            // Index 19 of the array returned by GetQueryTemplates.
            return BuildBaseQuery() + StringTable.a4hP92QMpn(378690);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery21()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(379176);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery22()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(379598);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery23()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(379918);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery24()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(380292);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery25()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(380914);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery26()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(381300);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery27()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(381608);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery28()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(381802);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery29()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(382234);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery30()
        {
            // Index 29 of the array returned by GetQueryTemplates.
            return BuildBaseQuery() + StringTable.a4hP92QMpn(382588);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery31()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(382912);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery32()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(383278);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery33()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(383728);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery34()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(384106);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery35()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(384330);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery36()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(384616);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery37()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(384860);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery38()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(385316);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery39()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(385656);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery40()
        {
            // Index 39 of the array returned by GetQueryTemplates.
            return BuildBaseQuery() + StringTable.a4hP92QMpn(385842);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery41()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(388116);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery42()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(390344);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery43()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(392480);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery44()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(392556);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery45()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(392794);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery46()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(393198);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery47()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(393646);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery48()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(393722);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery49()
        {
            return BuildBaseQuery() + StringTable.a4hP92QMpn(393796);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ReportQuery50()
        {
            // Last entry, index 49, of the array returned by GetQueryTemplates.
            return BuildBaseQuery() + StringTable.a4hP92QMpn(395294);
        }

        /// <summary>
        /// Set to 201 by the static constructor and read by the query builders as text; since it is
        /// internal, other code in the assembly can change it, which affects queries built
        /// afterwards.
        /// </summary>
        internal static int DefaultLimit;
    }
}

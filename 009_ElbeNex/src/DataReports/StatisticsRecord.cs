/*
 * Loads statistics rows from a PostgreSQL database through Npgsql and turns raw column counts into
 * rounded percentage and ratio fields on StatisticsRecord. Each Load method builds SQL text with
 * BuildCommandText or BuildQueryText, patches placeholder snippets for date range, timeframe and
 * ordering by string replacement, then runs it through QueryRecords or ReadRecordsFromSql. Both
 * open a DatabaseConnection and map each row. QueryRecords maps rows with ReadRecord, which leaves
 * all rate math to CalculateRates, while ReadRecordsFromSql maps and computes inline. The static
 * Headers array is overwritten on every load call, and BuildNamedValues pairs a record's rates
 * with a name list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Npgsql;
using Database;
using Registration;
using SecureConfig;

namespace DataReports
{
    /// <summary>
    /// One row of aggregated statistics. Raw counts come straight from named query columns. The
    /// float rate fields are derived from them and stay zero whenever their denominator is zero,
    /// because every calculation is guarded by a nonzero check. Fields are public and mutable, and
    /// records are built field by field rather than through a constructor.
    /// </summary>
    class StatisticsRecord
    {
        /// <summary>
        /// Identity fields: ReadRecord fills Key from the site column, Name from screen_name and
        /// Gender from the game column, and sets Notes to an empty string.
        /// </summary>
        public string Key;
        public string Name;
        public string Notes;
        public string Gender;
        public float Score;

        /// <summary>
        /// Raw counts and amounts copied from query columns: TotalCount from hands, AverageValue
        /// from winratio, MinimumValue from wins and PositiveAmount from rake. The column each
        /// field reads is fixed by the mapping code, not by the field's name, so check the readers
        /// before reusing a field.
        /// </summary>
        public int TotalCount;
        public float AverageValue;
        public int MinimumValue;
        public float PositiveAmount;
        public int GroupOneCount;
        public int GroupTwoTotal;
        public int GroupTwoCount;
        public int GroupThreeTotal;
        public int GroupThreeCount;
        public int GroupFourCount;
        public int GroupFourTotal;
        public int GroupFourPositive;
        public int ExtraCount;

        /// <summary>
        /// In ReadRecordsFromSql, Title receives table_size, Code receives heroname,
        /// ComparisonValue and ComparisonBase come from winnings and totalhands, and Duration comes
        /// from kk. The counts from ChildCount onward are the numerators and denominators that the
        /// rate calculations divide.
        /// </summary>
        public DateTime ReportDate;
        public string Code;
        public double ValueSum;
        public double ValueTotal;
        public double ValueAverage;
        public int ExcludedCount;
        public int SkippedCount;
        public int SpareCount;
        public bool IsActive;
        public bool IsPending;
        public bool IsArchived;
        public int Rank;
        public int Sequence;
        public int Level;
        public int Priority;
        public string Title;
        public double ComparisonBase;
        public double ComparisonValue;
        public int Duration;
        public float ComparisonPercent;
        public int ChildCount;
        public int ChildPositive;
        public int AdultCount;
        public int RaiseTotal;
        public int AdultPositive;
        public int AdultNegative;
        public int Group1Positive;
        public int Group1Total;
        public int Group1Extra;
        public int Group2Total;
        public int Group2Positive;
        public int Group3Total;
        public int Subgroup1Total;
        public int Subgroup1Positive;
        public int Subgroup1Count;
        public int Subgroup2Total;
        public int Subgroup2Positive;
        public int Subgroup3Total;
        public int ClassTotal;
        public int ClassCount;
        public int ClassSecondCount;
        public int ClassThirdTotal;
        public int ClassThirdPositive;
        public int BaseTotal;
        public int BasePositive;
        public int ExtraTotal;
        public int ExtraPositive;
        public int LateTotal;
        public int LatePositive;
        public int RiskTotal;
        public int RiskCount;
        public int SevereTotal;
        public int SeverePositive;
        public int ExposedTotal;
        public int ExposedPositive;
        public int ControlTotal;
        public int ControlPositive;
        public int ReferenceTotal;
        public int ReferencePositive;
        public int FollowUpTotal;
        public int FollowUpPositive;
        public int ResponseCount;
        public int ResponseTotal;
        public int RecoveryCount;
        public int RecoveryTotal;
        public int ReturnCount;
        public int ReturnTotal;

        /// <summary>
        /// GameType is HOLDEM only when Gender is exactly the text hold'em, and OMAHA otherwise,
        /// including when Gender is null. ShareOfTotal and the rates below are outputs of
        /// CalculateRates or of the inline math in ReadRecordsFromSql.
        /// </summary>
        public string GameType;
        public float ShareOfTotal;
        public float FirstRate;
        public float SecondRate;
        public float ThirdRate;
        public float RateA;
        public float RateB;
        public float RateC;
        public float RateD;
        public float RateE;
        public float RateF;
        public float RateG;
        public float RateH;
        public float RateI;
        public float RateJ;
        public float RateK;
        public float RateL;
        public float RateM;
        public float RateN;
        public float RateO;
        public float RateP;
        public float RateQ;
        public float RateR;
        public float RateS;
        public float RateT;
        public float RateU;
        public float RateV;
        public float RateW;
        public float RateX;
        public float RateY;
        public float RateZ;
        public float RateAa;
        public float RateAb;
        public float RateAc;
        public float RateAd;
        public float RateAe;
        public float RateAf;
        public float RateAg;

        /// <summary>
        /// ReadRecord reads these from csbtn_w, csbtn and hva inside their own try block. A
        /// conversion failure there leaves any of the three not yet assigned at zero, and the row
        /// continues.
        /// </summary>
        public int ResultPositive;
        public int ResultSecondTotal;
        public int ResultTotal;
        /// <summary>
        /// Static, so one array is shared by all records. Each LoadRecordsInRange or
        /// LoadRecordsBetween call replaces it with a fresh five-element array built from
        /// RegistrationState values, with the last element wrapped as a this.dateRange assignment
        /// text.
        /// </summary>
        public static String[] Headers;


        /// <summary>
        /// Delegates to LoadRecordsInRange with start set to tomorrow and end set to
        /// DateTime.MinValue. That method treats an end of MinValue as the all-time case, so the
        /// start date has no effect here. minimumBlinds is forced to -1, which drops the blinds
        /// filter, and the date placeholder becomes null bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatisticsRecord> LoadRecordsUntilTomorrow(bool optionA, bool optionB, bool omahaGames, bool mixedGames, bool extraOption, string timeframe, int minimumBlinds, string positionFilter)
        {
            DateTime start = DateTime.Today.AddDays(1);
            DateTime end = DateTime.MinValue;

            return LoadRecordsInRange(optionA, optionB, omahaGames, mixedGames, start, end, timeframe, minimumBlinds, positionFilter);
        }


        /// <summary>
        /// Pairs each name from EncryptedConfig.ReadNameList with the rate at the same index,
        /// giving one two-element object array per name. The pairing is purely positional, so the
        /// order of each values array must match the order of the names returned for the same
        /// compact flag. Reordering either side silently relabels the numbers. The number of pairs
        /// follows names.Length.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal List<object[]> BuildNamedValues(bool compact)
        {
            // The compact flag selects which name list is read; the second argument is always
            // false here.
            string[] names = EncryptedConfig.ReadNameList(compact, false);
            float[] values;
            if (!compact)
            {
                // Full layout of 32 values. The order is not alphabetical: RateAf takes the slot
                // after RateM, and RateN, RateY, RateAe and RateAg are not included.
                values = new float[] { FirstRate, SecondRate, ThirdRate, RateA, RateB, RateC, RateD, RateE, RateF, RateG, RateH, RateI, RateJ, RateK, RateL, RateM, RateAf, RateO, RateP, RateQ, RateR, RateS, RateT, RateU, RateV, RateW, RateX, RateZ, RateAa, RateAb, RateAc, RateAd };
                List<object[]> result = new List<object[]>();
                for (int i = 0; i < names.Length; i++)
                {
                    // Each pair boxes the float, so consumers get element 1 as an object and must
                    // unbox it as float.
                    result.Add(new object[] { names[i], values[i] });
                }
                return result;
            }
            // Compact layout of 16 values. It mixes rates with ComparisonPercent, which only
            // ReadRecordsFromSql computes. For example, index 2 is RateM and index 6 is
            // ComparisonPercent.
            values = new float[] { FirstRate, SecondRate, RateM, RateO, RateA, RateC, ComparisonPercent, RateE, RateF, RateG, RateH, RateI, RateJ, RateK, RateL, RateZ };
            List<object[]> compactResult = new List<object[]>();
            for (int i = 0; i < names.Length; i++)
            {
                compactResult.Add(new object[] { names[i], values[i] });
            }
            return compactResult;
        }


        /// <summary>
        /// Builds the per-row statistics query, specializes it by replacing placeholder snippets,
        /// runs it through QueryRecords and returns the mapped records. An end of DateTime.MinValue
        /// selects the all-time case. Each Replace does nothing when its placeholder text is
        /// absent, so the final query depends on those snippets appearing word for word in the text
        /// from BuildCommandText. timeframe must be non-null because Equals is called on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatisticsRecord> LoadRecordsInRange(bool optionA, bool optionB, bool omahaGames, bool mixedGames, DateTime start, DateTime end, string timeframe, int minimumBlinds, string positionFilter)
        {
            // Overwrites the shared Headers array before any query work, so it is refreshed even
            // if the query later throws.
            Headers = new String[] { RegistrationState.ProductName, RegistrationState.ProductVersion, RegistrationState.TrialMessage, RegistrationState.PurchaseUrl, "this.dateRange = " + RegistrationState.ActivationUrl + ";" };
            // In the all-time case minimumBlinds becomes -1, which BuildCommandText reads as no
            // blinds filter; the caller's value is discarded.
            bool allTime = end == DateTime.MinValue;
            if (allTime) minimumBlinds = -1;
            // The third argument is false only when optionA is true and optionB is false; every
            // other combination passes true.
            string query = BuildCommandText(RegistrationState.GetLicenseKey(), minimumBlinds, optionB || !optionA, omahaGames, mixedGames, positionFilter);
            if (!allTime)
            {
                // The custom format yyyy, M, d writes year, month and day with literal comma
                // separators and no leading zeros on month or day. This fills the argument list of
                // the new Date call inside the replacement text.
                string dateRange = "this.dateRange = {" + "start: new Date(" + start.ToString("yyyy, M, d") + "), " + "end: new Date(" + end.ToString("yyyy, M, d") + ")}; ";
                query = query.Replace("this.dateRange = null", dateRange);
            }
            else query = query.Replace("this.dateRange = null", "this.dateRange = {start: null, end: null}");
            // Only the exact lowercase values year, month and day select a timeframe. The
            // comparison is ordinal and case-sensitive, so any other non-null value leaves the
            // null placeholder in place.
            if (timeframe.Equals("year")) query = query.Replace("var timeframeType = null;", "var timeframeType = pt.Year;");
            else if (timeframe.Equals("month")) query = query.Replace("var timeframeType = null;", "var timeframeType = pt.Month;");
            else if (timeframe.Equals("day")) query = query.Replace("var timeframeType = null;", "var timeframeType = pt.Day;");
            // Outside demo mode the descending h_id ordering text is removed, so rows come back in
            // whatever order the database returns them.
            if (!RegistrationState.GetDemoMode()) query = query.Replace("ORDER BY h_id DESC", "");
            // When activated, the full query text is written to the log before it runs.
            if (RegistrationState.Activated) ElbeNex.Logger.Log(query);
            List<StatisticsRecord> records = QueryRecords(query);
            // For mixed games, RateX is overwritten with RateY on every record after
            // CalculateRates has run. RateX then carries the Severe-based ratio instead of the
            // Risk-based one, and becomes zero wherever RateY's guard failed.
            if (mixedGames)
            {
                foreach (StatisticsRecord record in records)
                {
                    record.RateX = record.RateY;
                }
            }
            return records;
        }

        /// <summary>
        /// Maps the current reader row into a new record and then calls CalculateRates. Screen name
        /// and the three result columns are read in inner try blocks, so their failure does not
        /// abort the row. Every later column is converted unguarded, and text that does not parse
        /// throws into the outer handlers. It returns the full record on success and a partly
        /// filled record without rates for most Npgsql errors. It returns null for other errors
        /// before TotalCount is set, and otherwise rethrows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StatisticsRecord ReadRecord(Npgsql.NpgsqlDataReader reader)
        {
            StatisticsRecord record = new StatisticsRecord();
            // Holds the last caught exception. The inner handlers store into it, but only the
            // general outer handler ever rethrows it.
            Exception error;

            string value;
            try
            {
                try
                {
                    record.Name = reader["screen_name"].ToString();
                }
                catch (Exception nameError)
                {
                    error = nameError;
                }

                // All three conversions share one try. A failure on the second leaves ResultTotal
                // set and the other two at zero, and mapping still continues with the next column.
                try
                {
                    record.ResultTotal = Convert.ToInt32(reader["csbtn_w"].ToString());
                    record.ResultPositive = Convert.ToInt32(reader["csbtn"].ToString());
                    record.ResultSecondTotal = Convert.ToInt32(reader["hva"].ToString());
                }
                catch (Exception resultError)
                {
                    error = resultError;
                }
                // From here on reads are not individually guarded. An unknown column name or a
                // failed conversion jumps to the catch clauses below with the record partly
                // filled.
                record.Key = reader["site"].ToString();

                record.Notes = "";
                record.Gender = reader["game"].ToString();

                value = reader["hands"].ToString();
                // TotalCount is assigned early; the general catch below uses a nonzero value as
                // the sign that this column was read.
                record.TotalCount = System.Convert.ToInt32(value);

                value = reader["winratio"].ToString();
                record.AverageValue = (float)System.Convert.ToDouble(value);

                value = reader["wins"].ToString();
                record.MinimumValue = System.Convert.ToInt32(value);

                value = reader["rake"].ToString();
                record.PositiveAmount = (float)System.Convert.ToDouble(value);

                value = reader["vpiphands"].ToString();
                record.GroupOneCount = System.Convert.ToInt32(value);

                value = reader["raiseinpfr"].ToString();
                record.GroupTwoTotal = System.Convert.ToInt32(value);

                value = reader["pfr"].ToString();
                record.GroupTwoCount = System.Convert.ToInt32(value);

                // Column reads do not follow the field declaration order; flopcontbet fills
                // GroupFourPositive before the GroupThree fields. The sequence does not affect
                // results because rates are computed only after all reads.
                value = reader["flopcontbet"].ToString();
                record.GroupFourPositive = System.Convert.ToInt32(value);

                value = reader["fbh"].ToString();
                record.GroupThreeTotal = System.Convert.ToInt32(value);

                value = reader["sbh"].ToString();
                record.GroupThreeCount = System.Convert.ToInt32(value);

                value = reader["fblings"].ToString();
                record.GroupFourCount = System.Convert.ToInt32(value);

                value = reader["fblate"].ToString();
                record.GroupFourTotal = System.Convert.ToInt32(value);

                value = reader["limp"].ToString();
                record.ChildCount = System.Convert.ToInt32(value);

                value = reader["totlimp"].ToString();
                record.ChildPositive = System.Convert.ToInt32(value);

                value = reader["handscoldcallers"].ToString();
                record.AdultCount = System.Convert.ToInt32(value);

                value = reader["totalraises"].ToString();
                record.RaiseTotal = System.Convert.ToInt32(value);

                value = reader["f3bStealHands"].ToString();
                record.AdultPositive = System.Convert.ToInt32(value);

                value = reader["fourbet"].ToString();
                record.AdultNegative = System.Convert.ToInt32(value);

                value = reader["totalcalls"].ToString();
                record.Group1Positive = System.Convert.ToInt32(value);

                value = reader["wcbh"].ToString();
                record.Group1Total = System.Convert.ToInt32(value);

                value = reader["tracbh"].ToString();
                record.Group1Extra = System.Convert.ToInt32(value);

                value = reader["wbbh"].ToString();
                record.Group2Total = System.Convert.ToInt32(value);

                value = reader["tracbb"].ToString();
                record.Group2Positive = System.Convert.ToInt32(value);

                value = reader["wsbh"].ToString();
                record.Group3Total = System.Convert.ToInt32(value);

                value = reader["foldvs3bet"].ToString();
                record.Subgroup1Positive = System.Convert.ToInt32(value);

                value = reader["wcessteal"].ToString();
                record.Subgroup1Count = System.Convert.ToInt32(value);

                value = reader["potunopp"].ToString();
                record.Subgroup2Total = System.Convert.ToInt32(value);

                value = reader["wbb"].ToString();
                record.Subgroup2Positive = System.Convert.ToInt32(value);

                value = reader["folded3b"].ToString();
                record.Subgroup3Total = System.Convert.ToInt32(value);

                value = reader["wbbdef"].ToString();
                record.ClassTotal = System.Convert.ToInt32(value);

                value = reader["face3bet"].ToString();
                record.ClassCount = System.Convert.ToInt32(value);

                value = reader["calledsteal"].ToString();
                record.ClassSecondCount = System.Convert.ToInt32(value);

                value = reader["called3bet"].ToString();
                record.ClassThirdTotal = System.Convert.ToInt32(value);

                value = reader["flopcbet"].ToString();
                record.ClassThirdPositive = System.Convert.ToInt32(value);

                value = reader["foldedtoappsteal"].ToString();
                record.BaseTotal = System.Convert.ToInt32(value);

                value = reader["foldtoTurn"].ToString();
                record.BasePositive = System.Convert.ToInt32(value);

                value = reader["foldtoR"].ToString();
                record.ExtraTotal = System.Convert.ToInt32(value);

                value = reader["foldedtoR"].ToString();
                record.ExtraPositive = System.Convert.ToInt32(value);

                value = reader["foldmwb3"].ToString();
                record.LateTotal = System.Convert.ToInt32(value);

                value = reader["foldmwb3b"].ToString();
                record.LatePositive = System.Convert.ToInt32(value);

                value = reader["foldesteal3b"].ToString();
                record.RiskTotal = System.Convert.ToInt32(value);

                value = reader["foldessteal3b"].ToString();
                record.RiskCount = System.Convert.ToInt32(value);

                value = reader["foldessteal2s"].ToString();
                record.SevereTotal = System.Convert.ToInt32(value);

                value = reader["foldessteal3b2s"].ToString();
                record.SeverePositive = System.Convert.ToInt32(value);

                value = reader["wessteal"].ToString();
                record.ExposedTotal = System.Convert.ToInt32(value);

                value = reader["wessteal3b"].ToString();
                record.ExposedPositive = System.Convert.ToInt32(value);

                value = reader["callessteal"].ToString();
                record.ControlTotal = System.Convert.ToInt32(value);

                value = reader["callessteal3b"].ToString();
                record.ControlPositive = System.Convert.ToInt32(value);

                value = reader["wcall3b"].ToString();
                record.ReferenceTotal = System.Convert.ToInt32(value);

                value = reader["wwcall3b"].ToString();
                record.ReferencePositive = System.Convert.ToInt32(value);

                value = reader["bb"].ToString();
                record.FollowUpTotal = System.Convert.ToInt32(value);

                value = reader["bbwsd"].ToString();
                record.FollowUpPositive = System.Convert.ToInt32(value);

                value = reader["fts"].ToString();
                record.ResponseCount = System.Convert.ToInt32(value);

                value = reader["rsts"].ToString();
                record.ResponseTotal = System.Convert.ToInt32(value);

                value = reader["wsts"].ToString();
                record.RecoveryCount = System.Convert.ToInt32(value);

                value = reader["wntsd"].ToString();
                record.RecoveryTotal = System.Convert.ToInt32(value);

                value = reader["fbets"].ToString();
                record.ReturnCount = System.Convert.ToInt32(value);

                value = reader["csd"].ToString();
                record.ReturnTotal = System.Convert.ToInt32(value);



                // Rates are computed only after every column has been read, because several rates
                // combine fields read at different points; for example, RateC uses SecondRate and
                // RateAe.
                CalculateRates(record);
                return record;
            }
            catch (NpgsqlException npgsqlError)
            {
                // An NpgsqlException is rethrown only when it is a PostgresException whose
                // SqlState is 20505. Any other Npgsql error returns the partly filled record with
                // no rates computed, so QueryRecords keeps it and moves on to the next row.
                if ((npgsqlError as PostgresException)?.SqlState == "20505")
                {
                    throw npgsqlError;
                }
                return record;
            }
            catch (Exception readError)
            {
                // For other errors, a record whose TotalCount is already nonzero is rethrown. When
                // TotalCount is still zero the method returns null, which makes QueryRecords stop
                // reading. A row whose hands column is 0 and that later fails also lands in the
                // null branch.
                error = readError;
                if (record.TotalCount != 0) throw error;
                return null;
            }
        }


        /// <summary>
        /// Fills GameType and the derived rate fields from the raw counts already on the record.
        /// Each rate is written only when its denominator is nonzero, so a skipped rate keeps its
        /// previous value, which is zero for a fresh record. Most rates are percentages rounded to
        /// one decimal; ShareOfTotal, RateH, RateX, RateY and RateZ are rounded to two. Order
        /// matters: ThirdRate needs FirstRate and SecondRate, and RateC needs SecondRate and
        /// RateAe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CalculateRates(StatisticsRecord record)
        {
            // Exact, case-sensitive match on the game column text; any other value, including
            // null, gives OMAHA.
            if (record.Gender == "hold'em")
            {
                record.GameType = "HOLDEM";
            }
            else
            {
                record.GameType = "OMAHA";
            }
            if (record.TotalCount != 0)
            {
                // Example: PositiveAmount 12.5 and TotalCount 1000 give 100 × 12.5 / 1000 = 1.25.
                record.ShareOfTotal = (float)Math.Round((100d * (double)record.PositiveAmount) / (double)record.TotalCount, 2);
            }
            if (record.GroupTwoTotal != 0)
            {
                // Example: GroupOneCount 25, GroupTwoCount 20 and GroupTwoTotal 100 give FirstRate
                // 25.0 and SecondRate 20.0.
                record.FirstRate = (float)Math.Round((100d * (double)record.GroupOneCount) / (double)record.GroupTwoTotal, 1);
                record.SecondRate = (float)Math.Round((100d * (double)record.GroupTwoCount) / (double)record.GroupTwoTotal, 1);
                // ThirdRate divides the already rounded rates, so with the example above it is 100
                // × 20.0 / 25.0 = 80.0. The check keeps a zero FirstRate from giving infinity or
                // NaN in double arithmetic.
                if (!((double)record.FirstRate == 0d))
                {
                    record.ThirdRate = (float)Math.Round((100d * (double)record.SecondRate) / (double)record.FirstRate, 1);
                }
            }
            if (record.BaseTotal != 0)
            {
                // RateAf pairs ResultTotal from ReadRecord's guarded result block with BaseTotal
                // from the main block. If the result block failed early, it is 0.0 whenever
                // BaseTotal is nonzero.
                record.RateAf = (float)Math.Round((100d * (double)record.ResultTotal) / (double)record.BaseTotal, 1);
            }
            if (record.ResultSecondTotal != 0)
            {
                // Uses only the result fields; if their try block failed before hva,
                // ResultSecondTotal stays zero and RateAg is skipped.
                record.RateAg = (float)Math.Round((100d * (double)record.ResultPositive) / (double)record.ResultSecondTotal, 1);
            }
            if (record.GroupThreeTotal != 0)
            {
                record.RateA = (float)Math.Round((100d * (double)record.GroupThreeCount) / (double)record.GroupThreeTotal, 1);
            }
            if (record.GroupFourTotal != 0)
            {
                record.RateB = (float)Math.Round((100d * (double)record.GroupFourCount) / (double)record.GroupFourTotal, 1);
            }
            if (record.ChildCount != 0)
            {
                record.RateD = (float)Math.Round((100d * (double)record.ChildPositive) / (double)record.ChildCount, 1);
            }
            if (record.RaiseTotal != 0)
            {
                // Three rates share the RaiseTotal denominator, so all three are skipped together
                // when it is zero.
                record.RateE = (float)Math.Round((100d * (double)record.AdultCount) / (double)record.RaiseTotal, 1);
                record.RateG = (float)Math.Round((100d * (double)record.AdultNegative) / (double)record.RaiseTotal, 1);
                record.RateJ = (float)Math.Round((100d * (double)record.Subgroup1Positive) / (double)record.RaiseTotal, 1);
            }
            if (record.AdultCount != 0)
            {
                record.RateF = (float)Math.Round((100d * (double)record.AdultPositive) / (double)record.AdultCount, 1);
            }
            if (record.Group1Total + record.Group2Total + record.Group3Total != 0)
            {
                // RateH is a plain ratio rounded to two decimals, not a percentage: three
                // numerators over the sum of three totals. Example: (10 + 5 + 5) / (20 + 10 + 10)
                // gives 0.5.
                record.RateH = (float)Math.Round((double)(record.Group1Positive + record.Group1Extra + record.Group2Positive) / (double)(record.Group1Total + record.Group2Total + record.Group3Total), 2);
            }
            if (record.RaiseTotal + record.Subgroup2Total + record.Subgroup3Total != 0)
            {
                // Combined percentage: the sum of three counts over the sum of RaiseTotal and two
                // subgroup totals. Example: 100 × (4 + 3 + 3) / (40 + 30 + 30) gives 10.0.
                record.RateI = (float)Math.Round((100d * (double)(record.Subgroup1Positive + record.Subgroup1Count + record.Subgroup2Positive)) / (double)(record.RaiseTotal + record.Subgroup2Total + record.Subgroup3Total), 1);
            }
            if (record.Subgroup2Total != 0)
            {
                record.RateK = (float)Math.Round((double)record.Subgroup1Count * 100d / (double)record.Subgroup2Total, 1);
            }
            if (record.Subgroup3Total != 0)
            {
                record.RateL = (float)Math.Round((100d * (double)record.Subgroup2Positive) / (double)record.Subgroup3Total, 1);
            }
            if (record.ClassTotal != 0)
            {
                record.RateM = (float)Math.Round((100d * (double)record.ClassCount) / (double)record.ClassTotal, 1);
            }
            if (record.ClassCount != 0)
            {
                // RateN divides by ClassCount, which is RateM's numerator, so it is a percentage
                // of that subset.
                record.RateN = (float)Math.Round((100d * (double)record.ClassSecondCount) / (double)record.ClassCount, 1);
            }
            if (record.ClassThirdTotal != 0)
            {
                record.RateO = (float)Math.Round((100d * (double)record.ClassThirdPositive) / (double)record.ClassThirdTotal, 1);
            }
            if (record.BaseTotal != 0)
            {
                record.RateP = (float)Math.Round((100d * (double)record.BasePositive) / (double)record.BaseTotal, 1);
            }
            if (record.ExtraTotal != 0)
            {
                record.RateQ = (float)Math.Round((100d * (double)record.ExtraPositive) / (double)record.ExtraTotal, 1);
            }
            if (record.LateTotal != 0)
            {
                record.RateR = (float)Math.Round((100d * (double)record.LatePositive) / (double)record.LateTotal, 1);
            }
            if (record.RiskTotal != 0)
            {
                record.RateS = (float)Math.Round((100d * (double)record.RiskCount) / (double)record.RiskTotal, 1);
            }
            if (record.SevereTotal != 0)
            {
                record.RateT = (float)Math.Round((100d * (double)record.SeverePositive) / (double)record.SevereTotal, 1);
            }
            if (record.ExposedTotal != 0)
            {
                record.RateU = (float)Math.Round((100d * (double)record.ExposedPositive) / (double)record.ExposedTotal, 1);
            }
            if (record.ControlTotal != 0)
            {
                record.RateV = (float)Math.Round((100d * (double)record.ControlPositive) / (double)record.ControlTotal, 1);
            }
            if (record.ReferenceTotal != 0)
            {
                record.RateW = (float)Math.Round((100d * (double)record.ReferencePositive) / (double)record.ReferenceTotal, 1);
            }
            if (record.ControlTotal != 0 && record.RiskCount != 0)
            {
                // RateX is the ratio of two rates, ControlPositive/ControlTotal over
                // RiskCount/RiskTotal, written as one fraction; the two guards cover both factors
                // of its denominator. Example: 10 of 40 against 20 of 100 gives (10 × 100) / (40 ×
                // 20) = 1.25.
                record.RateX = (float)Math.Round(((double)record.ControlPositive * (double)record.RiskTotal) / ((double)record.ControlTotal * (double)record.RiskCount), 2);
            }
            if (record.ControlTotal != 0 && record.SeverePositive != 0)
            {
                // RateY is the same ratio with the Severe counts in place of the Risk counts;
                // LoadRecordsInRange copies it into RateX for mixed games.
                record.RateY = (float)Math.Round(((double)record.ControlPositive * (double)record.SevereTotal) / ((double)record.ControlTotal * (double)record.SeverePositive), 2);
            }
            if (record.FollowUpTotal != 0)
            {
                // Ratio rounded to two decimals and not scaled by 100; 30 over 120 gives 0.25.
                record.RateZ = (float)Math.Round((double)record.FollowUpPositive / (double)record.FollowUpTotal, 2);
            }
            if (record.ResponseTotal != 0)
            {
                record.RateAa = (float)Math.Round((100d * (double)record.ResponseCount) / (double)record.ResponseTotal, 1);
                // RateAc is the complement percentage 100 × (1 − ReturnCount / ResponseTotal);
                // ReturnCount 30 and ResponseTotal 120 give 75.0. It becomes negative when
                // ReturnCount exceeds ResponseTotal.
                double ratio = (double)record.ReturnCount / (double)record.ResponseTotal;
                ratio = 1d - ratio;
                ratio *= 100d;
                record.RateAc = (float)Math.Round(ratio, 1);
            }
            if (record.RecoveryTotal != 0)
            {
                record.RateAb = (float)Math.Round((100d * (double)record.RecoveryCount) / (double)record.RecoveryTotal, 1);
                // Same complement form with ReturnTotal over RecoveryTotal; 40 over 160 gives
                // 75.0.
                record.RateAd = (float)Math.Round((100d * (1d - (double)record.ReturnTotal / (double)record.RecoveryTotal)), 1);
            }
            if (record.GroupFourTotal != 0)
            {
                // RateAe must be set before RateC, which scales the rounded SecondRate by it;
                // SecondRate 20.0 and RateAe 60.0 give 12.0.
                record.RateAe = (float)Math.Round(100d * (double)record.GroupFourPositive / (double)record.GroupFourTotal, 1);
                record.RateC = (float)Math.Round((double)record.SecondRate * (double)record.RateAe / 100d, 1);
            }
        }

        /// <summary>
        /// Runs the SQL on a new DatabaseConnection and maps rows with ReadRecord until the reader
        /// is exhausted or ReadRecord returns null. Rows read before a null result are kept and
        /// returned; an exception rethrown by ReadRecord propagates to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatisticsRecord> QueryRecords(string sql)
        {
            DatabaseConnection connection = new DatabaseConnection();
            NpgsqlDataReader reader = connection.ExecuteReader(sql);
            List<StatisticsRecord> records = new List<StatisticsRecord>();
            while (reader.Read())
            {
                StatisticsRecord record = ReadRecord(reader);

                // A null marks a row that failed before TotalCount was set. Reading stops there
                // rather than skipping the row, so no later rows are returned.
                if (record == null)
                    break;

                records.Add(record);
            }
            reader.Close();
            connection.CloseConnection();
            return records;
        }

        /// <summary>
        /// Assembles the base SELECT with a fixed chain of LEFT JOINs from HandsPlayers, plus
        /// filters on seat count, game type, player status and blinds. Text from columns and
        /// positionFilter is concatenated word for word with no escaping or quoting. positionFilter
        /// is spliced directly after the FilterPosition join condition with no separator, and a
        /// null value omits that join entirely. Starting the WHERE clause with 1 = 1 lets every
        /// later filter begin with AND.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildCommandText(string columns, int minimumBlinds, bool combinedFilter, bool omahaGames, bool mixedGames, string positionFilter)
        {
            // An extra idfa.pwd LIKE predicate is added only when Registered is true and
            // GetExpired() returns false. The game list is holdem by default, omahahi when
            // omahaGames alone is set, and holdem plus omaha when both omahaGames and mixedGames
            // are set; mixedGames alone changes nothing.
            string sql = "SELECT " + columns + "\r\nfrom HandsPlayers hp \r\nLEFT JOIN Hands h ON h_id = hp.fk_hands_id \r\nLEFT JOIN Players player ON player.player_id = hp.fk_players_id\r\nLEFT JOIN FilterGames fg ON fg.id = hp.fk_FilterGames_id\r\nLEFT JOIN FilterAction fa ON fa.id = hp.fk_FilterActions_id\r\nLEFT JOIN FilterLimits fl ON fl.id = hp.fk_FilterLimits_id\r\nLEFT JOIN FilterSite fs ON fs.id = hp.fk_FilterSite_id\r\n" + (positionFilter != null ? "LEFT JOIN FilterPosition AS fp ON fp.fk_HandsPlayers_id = hp.hp_id" + positionFilter + "\r\n" : "") + "WHERE 1 = 1"
                + (!(!RegistrationState.Registered || RegistrationState.GetExpired()) ? " AND idfa.pwd LIKE '%%' " : "")
                + "\nAND h_seats > 2\nAND fg.game IN ("
                + (omahaGames
                    ? mixedGames ? "'holdem', 'omaha'" : "'omahahi'"
                    : "'holdem'")
                + ")";

            // A minimumBlinds of -1 drops the blinds filter. Any other value keeps only rows with
            // hp.blinds strictly above it, so 0 still excludes a blinds value of 0. Together with
            // the earlier h_seats > 2, seats are limited to 3 through 6.
            sql = sql + "\nAND player.playerstatus = 0" + (minimumBlinds == -1 ? "" : "\nAND hp.blinds > " + minimumBlinds) + "\nAND h_seats <= 6";

            return sql;
        }

        /// <summary>
        /// Table-size counterpart of LoadRecordsInRange. It builds its text with BuildQueryText,
        /// which has no six-seat cap, reads rows through ReadRecordsFromSql, then pads the result
        /// to six entries titled 1max to 6max. The all-time case comes from the allTime flag rather
        /// than from end, and it deletes the date placeholder instead of replacing it with null
        /// bounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatisticsRecord> LoadRecordsBetween(bool optionA, bool allTime, bool optionC, bool omahaGames, bool mixedGames, DateTime start, DateTime end, string timeframe, int minimumBlinds, string positionFilter)
        {
            // Same refresh of the shared Headers array as in LoadRecordsInRange.
            Headers = new String[] { RegistrationState.ProductName, RegistrationState.ProductVersion, RegistrationState.TrialMessage, RegistrationState.PurchaseUrl, "this.dateRange = " + RegistrationState.ActivationUrl + ";" };
            if (allTime) minimumBlinds = -1;
            string query = BuildQueryText(RegistrationState.GetLicenseKey(), omahaGames, mixedGames, minimumBlinds, positionFilter);
            if (!allTime)
            {
                // Same date format as LoadRecordsInRange. When allTime is set, the placeholder is
                // deleted outright instead, leaving whatever text surrounds it.
                string dateRange = "this.dateRange = {" + "start: new Date(" + start.ToString("yyyy, M, d") + "), " + "end: new Date(" + end.ToString("yyyy, M, d") + ")}; ";
                query = query.Replace("this.dateRange = null", dateRange);
            }
            else query = query.Replace("this.dateRange = null", "");
            if (timeframe.Equals("year")) query = query.Replace("var timeframeType = null;", "var timeframeType = pt.Year;");
            else if (timeframe.Equals("month")) query = query.Replace("var timeframeType = null;", "var timeframeType = pt.Month;");
            else if (timeframe.Equals("day")) query = query.Replace("var timeframeType = null;", "var timeframeType = pt.Day;");
            if (!RegistrationState.GetDemoMode()) query = query.Replace("ORDER BY h_id DESC", "");
            List<StatisticsRecord> records = ReadRecordsFromSql(query);
            // Padding loop that runs only for one to five records, so an empty result stays empty.
            // Each pass inserts one filler, either at the first index i whose Title lacks the
            // digit i + 1 or, if every title matches, at the end. Example: 2max, 6max becomes
            // 1max, 2max, 6max, then 1max, 2max, 3max, 6max, and so on through 1max to 6max.
            while (records.Count < 6 && records.Count > 0)
            {
                bool inserted = false;
                for (int i = 0; i < records.Count; i++)
                {
                    // Contains is a substring test, so a title such as 12max matches both index 0
                    // and index 1.
                    if (!records[i].Title.Contains((i + 1).ToString()))
                    {
                        StatisticsRecord filler = new StatisticsRecord();
                        filler.Title = (i + 1).ToString() + "max";
                        filler.TotalCount = 0;
                        records.Insert(i, filler);
                        inserted = true;
                        break;
                    }
                }
                // Fillers appended here, like inserted ones, carry zero counts and zero rates
                // because no calculation runs on them.
                if (!inserted && records.Count < 6)
                {
                    StatisticsRecord filler = new StatisticsRecord();
                    filler.Title = (records.Count + 1).ToString() + "max";
                    records.Add(filler);
                }
            }
            // With exactly six entries and both omahaGames and mixedGames set, the third entry is
            // replaced by an empty record titled 4max. Whatever row or filler was at index 2 is
            // discarded.
            if (records.Count == 6 && omahaGames != false && mixedGames)
            {
                records[2] = new StatisticsRecord();
                records[2].Title = "4max";
            }
            return records;
        }


        /// <summary>
        /// Maps each row into a record for the table-size report, computing rates inline rather
        /// than through CalculateRates. A row that throws anywhere inside the outer try is dropped
        /// silently and reading continues, so, unlike in QueryRecords, one failed row never stops
        /// the loop. Only the columns read here are set, and rates whose denominators are never
        /// read stay zero because their guards fail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<StatisticsRecord> ReadRecordsFromSql(string sql)
        {
            DatabaseConnection connection = new DatabaseConnection();
            Npgsql.NpgsqlDataReader reader = connection.ExecuteReader(sql);
            List<StatisticsRecord> records = new List<StatisticsRecord>();
            while (reader.Read())
            {
                try
                {
                    StatisticsRecord record = new StatisticsRecord();
                    try
                    {
                        // table_size is optional; a failure here is swallowed and Title stays
                        // null.
                        record.Title = reader["table_size"].ToString();
                    }
                    catch
                    {
                    }
                    string value = reader["hands"].ToString();
                    record.TotalCount = System.Convert.ToInt32(value);
                    value = reader["winratio"].ToString();
                    record.AverageValue = (float)System.Convert.ToDouble(value);
                    value = reader["rake"].ToString();
                    record.PositiveAmount = (float)System.Convert.ToDouble(value);
                    // winnings and totalhands are optional and parsed with double.Parse under the
                    // current culture. If winnings parses but totalhands fails, ComparisonValue is
                    // set and ComparisonBase stays zero.
                    try
                    {
                        record.ComparisonValue = double.Parse(reader["winnings"].ToString());
                        record.ComparisonBase = double.Parse(reader["totalhands"].ToString());
                    }
                    catch
                    {
                    }
                    // heroname and kk are optional together; a failure on kk still keeps Code.
                    try
                    {
                        record.Code = reader["heroname"].ToString();
                        record.Duration = int.Parse(reader["kk"].ToString());
                    }
                    catch
                    {
                    }
                    // Example: ComparisonValue 45 and ComparisonBase 300 give 100 × 45 / 300 =
                    // 15.0.
                    if (record.ComparisonValue != 0d)
                    {
                        record.ComparisonPercent = (float)Math.Round((100d * record.ComparisonValue) / record.ComparisonBase, 1);
                    }
                    if (record.TotalCount != 0)
                    {
                        record.ShareOfTotal = (float)Math.Round((100d * (double)record.PositiveAmount) / (double)record.TotalCount, 2);
                    }

                    // Unlike the optional columns above, these conversions are unguarded, so a
                    // failure here drops the whole row through the outer catch.
                    value = reader["vpiphands"].ToString();
                    record.GroupOneCount = System.Convert.ToInt32(value);

                    value = reader["raiseinpfr"].ToString();
                    record.GroupTwoTotal = System.Convert.ToInt32(value);

                    value = reader["pfr"].ToString();
                    record.GroupTwoCount = System.Convert.ToInt32(value);

                    value = reader["flopcontbet"].ToString();
                    record.GroupFourPositive = System.Convert.ToInt32(value);

                    value = reader["fbh"].ToString();
                    record.GroupThreeTotal = System.Convert.ToInt32(value);

                    value = reader["sbh"].ToString();
                    record.GroupThreeCount = System.Convert.ToInt32(value);

                    value = reader["fblate"].ToString();
                    record.GroupFourTotal = System.Convert.ToInt32(value);

                    value = reader["limp"].ToString();
                    record.ChildCount = System.Convert.ToInt32(value);

                    value = reader["totlimp"].ToString();
                    record.ChildPositive = System.Convert.ToInt32(value);



                    value = reader["handscoldcallers"].ToString();
                    record.AdultCount = System.Convert.ToInt32(value);

                    value = reader["totalraises"].ToString();
                    record.RaiseTotal = System.Convert.ToInt32(value);

                    value = reader["f3bStealHands"].ToString();
                    record.AdultPositive = System.Convert.ToInt32(value);

                    value = reader["fourbet"].ToString();
                    record.AdultNegative = System.Convert.ToInt32(value);

                    value = reader["totalcalls"].ToString();
                    record.Group1Positive = System.Convert.ToInt32(value);

                    value = reader["wcbh"].ToString();
                    record.Group1Total = System.Convert.ToInt32(value);

                    value = reader["tracbh"].ToString();
                    record.Group1Extra = System.Convert.ToInt32(value);

                    value = reader["wbbh"].ToString();
                    record.Group2Total = System.Convert.ToInt32(value);

                    value = reader["tracbb"].ToString();
                    record.Group2Positive = System.Convert.ToInt32(value);

                    value = reader["wsbh"].ToString();
                    record.Group3Total = System.Convert.ToInt32(value);

                    value = reader["foldvs3bet"].ToString();
                    record.Subgroup1Positive = System.Convert.ToInt32(value);

                    value = reader["wcessteal"].ToString();
                    record.Subgroup1Count = System.Convert.ToInt32(value);

                    value = reader["potunopp"].ToString();
                    record.Subgroup2Total = System.Convert.ToInt32(value);

                    value = reader["wbb"].ToString();
                    record.Subgroup2Positive = System.Convert.ToInt32(value);

                    value = reader["folded3b"].ToString();
                    record.Subgroup3Total = System.Convert.ToInt32(value);

                    value = reader["wbbdef"].ToString();
                    record.ClassTotal = System.Convert.ToInt32(value);

                    value = reader["face3bet"].ToString();
                    record.ClassCount = System.Convert.ToInt32(value);

                    value = reader["called3bet"].ToString();
                    record.ClassThirdTotal = System.Convert.ToInt32(value);

                    value = reader["flopcbet"].ToString();
                    record.ClassThirdPositive = System.Convert.ToInt32(value);

                    value = reader["bb"].ToString();
                    record.FollowUpTotal = System.Convert.ToInt32(value);

                    value = reader["bbwsd"].ToString();
                    record.FollowUpPositive = System.Convert.ToInt32(value);

                    if (record.Gender == "hold'em")
                    {
                        record.GameType = "HOLDEM";
                    }
                    else
                    {
                        record.GameType = "OMAHA";
                    }
                    // The rate block below repeats the formulas of CalculateRates, without RateAf,
                    // RateAg and RateY and with ShareOfTotal already set above. A change to one
                    // copy is not picked up by the other.
                    if (record.GroupTwoTotal != 0)
                    {
                        record.FirstRate = (float)Math.Round((100d * (double)record.GroupOneCount) / (double)record.GroupTwoTotal, 1);
                        record.SecondRate = (float)Math.Round((100d * (double)record.GroupTwoCount) / (double)record.GroupTwoTotal, 1);
                        if (!((double)record.FirstRate == 0d))
                        {
                            record.ThirdRate = (float)Math.Round((100d * (double)record.SecondRate) / (double)record.FirstRate, 1);
                        }
                    }

                    if (record.GroupThreeTotal != 0)
                    {
                        record.RateA = (float)Math.Round((100d * (double)record.GroupThreeCount) / (double)record.GroupThreeTotal, 1);
                    }
                    if (record.GroupFourTotal != 0)
                    {
                        record.RateB = (float)Math.Round((100d * (double)record.GroupFourCount) / (double)record.GroupFourTotal, 1);
                    }
                    if (record.ChildCount != 0)
                    {
                        record.RateD = (float)Math.Round((100d * (double)record.ChildPositive) / (double)record.ChildCount, 1);
                    }
                    if (record.RaiseTotal != 0)
                    {
                        record.RateE = (float)Math.Round((100d * (double)record.AdultCount) / (double)record.RaiseTotal, 1);
                        record.RateG = (float)Math.Round((100d * (double)record.AdultNegative) / (double)record.RaiseTotal, 1);
                        record.RateJ = (float)Math.Round((100d * (double)record.Subgroup1Positive) / (double)record.RaiseTotal, 1);
                    }
                    if (record.AdultCount != 0)
                    {
                        record.RateF = (float)Math.Round((100d * (double)record.AdultPositive) / (double)record.AdultCount, 1);
                    }
                    if (record.Group1Total + record.Group2Total + record.Group3Total != 0)
                    {
                        record.RateH = (float)Math.Round((double)(record.Group1Positive + record.Group1Extra + record.Group2Positive) / (double)(record.Group1Total + record.Group2Total + record.Group3Total), 2);
                    }
                    if (record.RaiseTotal + record.Subgroup2Total + record.Subgroup3Total != 0)
                    {
                        record.RateI = (float)Math.Round((100d * (double)(record.Subgroup1Positive + record.Subgroup1Count + record.Subgroup2Positive)) / (double)(record.RaiseTotal + record.Subgroup2Total + record.Subgroup3Total), 1);
                    }
                    if (record.Subgroup2Total != 0)
                    {
                        record.RateK = (float)Math.Round((double)record.Subgroup1Count * 100d / (double)record.Subgroup2Total, 1);
                    }
                    if (record.Subgroup3Total != 0)
                    {
                        record.RateL = (float)Math.Round((100d * (double)record.Subgroup2Positive) / (double)record.Subgroup3Total, 1);
                    }
                    if (record.ClassTotal != 0)
                    {
                        record.RateM = (float)Math.Round((100d * (double)record.ClassCount) / (double)record.ClassTotal, 1);
                    }
                    if (record.ClassCount != 0)
                    {
                        record.RateN = (float)Math.Round((100d * (double)record.ClassSecondCount) / (double)record.ClassCount, 1);
                    }
                    if (record.ClassThirdTotal != 0)
                    {
                        record.RateO = (float)Math.Round((100d * (double)record.ClassThirdPositive) / (double)record.ClassThirdTotal, 1);
                    }



                    if (record.BaseTotal != 0)
                    {
                        record.RateP = (float)Math.Round((100d * (double)record.BasePositive) / (double)record.BaseTotal, 1);
                    }
                    if (record.ExtraTotal != 0)
                    {
                        record.RateQ = (float)Math.Round((100d * (double)record.ExtraPositive) / (double)record.ExtraTotal, 1);
                    }
                    if (record.LateTotal != 0)
                    {
                        record.RateR = (float)Math.Round((100d * (double)record.LatePositive) / (double)record.LateTotal, 1);
                    }
                    if (record.RiskTotal != 0)
                    {
                        record.RateS = (float)Math.Round((100d * (double)record.RiskCount) / (double)record.RiskTotal, 1);
                    }
                    if (record.SevereTotal != 0)
                    {
                        record.RateT = (float)Math.Round((100d * (double)record.SeverePositive) / (double)record.SevereTotal, 1);
                    }
                    if (record.ExposedTotal != 0)
                    {
                        record.RateU = (float)Math.Round((100d * (double)record.ExposedPositive) / (double)record.ExposedTotal, 1);
                    }
                    if (record.ControlTotal != 0)
                    {
                        record.RateV = (float)Math.Round((100d * (double)record.ControlPositive) / (double)record.ControlTotal, 1);
                    }
                    if (record.ReferenceTotal != 0)
                    {
                        record.RateW = (float)Math.Round((100d * (double)record.ReferencePositive) / (double)record.ReferenceTotal, 1);
                    }
                    if (record.ControlTotal != 0 && record.RiskCount != 0)
                    {
                        record.RateX = (float)Math.Round(((double)record.ControlPositive * (double)record.RiskTotal) / ((double)record.ControlTotal * (double)record.RiskCount), 2);
                    }
                    if (record.FollowUpTotal != 0)
                    {
                        record.RateZ = (float)Math.Round((double)record.FollowUpPositive / (double)record.FollowUpTotal, 2);
                    }
                    if (record.ResponseTotal != 0)
                    {
                        record.RateAa = (float)Math.Round((100d * (double)record.ResponseCount) / (double)record.ResponseTotal, 1);
                        double ratio = (double)record.ReturnCount / (double)record.ResponseTotal;
                        ratio = 1d - ratio;
                        ratio *= 100d;
                        record.RateAc = (float)Math.Round(ratio, 1);
                    }
                    if (record.RecoveryTotal != 0)
                    {
                        record.RateAb = (float)Math.Round((100d * (double)record.RecoveryCount) / (double)record.RecoveryTotal, 1);
                        record.RateAd = (float)Math.Round((100d * (1d - (double)record.ReturnTotal / (double)record.RecoveryTotal)), 1);
                    }
                    if (record.GroupFourTotal != 0)
                    {
                        record.RateAe = (float)Math.Round(100d * (double)record.GroupFourPositive / (double)record.GroupFourTotal, 1);
                        record.RateC = (float)Math.Round((double)record.SecondRate * (double)record.RateAe / 100d, 1);
                    }

                    // Only rows that got through every unguarded conversion are added.
                    records.Add(record);
                }
                catch (Exception)
                {
                }
            }
            reader.Close();
            connection.CloseConnection();
            return records;
        }

        /// <summary>
        /// Produces the same text as BuildCommandText except that there is no upper seat limit, so
        /// every table with more than two seats is included. The other rules are the same:
        /// positionFilter is spliced in without escaping, the registration predicate is added only
        /// when registered and not expired, and the game list follows the same flag logic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BuildQueryText(string columns, bool omahaGames, bool mixedGames, int minimumBlinds, string positionFilter)
        {
            string sql = "SELECT " + columns + "\r\nfrom HandsPlayers hp \r\nLEFT JOIN Hands h ON h_id = hp.fk_hands_id \r\nLEFT JOIN Players player ON player.player_id = hp.fk_players_id\r\nLEFT JOIN FilterGames fg ON fg.id = hp.fk_FilterGames_id\r\nLEFT JOIN FilterAction fa ON fa.id = hp.fk_FilterActions_id\r\nLEFT JOIN FilterLimits fl ON fl.id = hp.fk_FilterLimits_id\r\nLEFT JOIN FilterSite fs ON fs.id = hp.fk_FilterSite_id\r\n" + (positionFilter != null ? "LEFT JOIN FilterPosition AS fp ON fp.fk_HandsPlayers_id = hp.hp_id" + positionFilter + "\r\n" : "") + "WHERE 1 = 1"
                + (!(!RegistrationState.Registered || RegistrationState.GetExpired()) ? " AND idfa.pwd LIKE '%%' " : "")
                + "\nAND h_seats > 2\nAND fg.game IN ("
                + (omahaGames
                    ? mixedGames ? "'holdem', 'omaha'" : "'omahahi'"
                    : "'holdem'")
                + ")";

            // A minimumBlinds of -1 skips the blinds filter; any other value requires hp.blinds to
            // be strictly greater. No h_seats <= 6 clause follows, unlike BuildCommandText.
            sql = sql + "\nAND player.playerstatus = 0" + (minimumBlinds == -1 ? "" : "\nAND hp.blinds > " + minimumBlinds);

            return sql;
        }
    }
}

/*
 * Maps numeric code strings to labels and builds, runs and collects two kinds of record queries
 * for HandResult. Every literal piece of text comes from
 * Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH by integer index, so the query shapes are set by
 * those indices and the order of concatenation. LoadSalesRecords and SearchSalesRecords share one
 * pattern: they choose clauses from their flags, splice in RegistrationState.GetLicenseKey() and a
 * piece that depends on the registration state, and remove one piece when demo mode is off. Each
 * then runs the text through a new DatabaseConnection, turns every row into a HandResult with
 * FromReader, closes the reader and connection, and passes the list to NormalizeHands before
 * returning it.
 */
using System;
using System.Collections.Generic;

using Registration;
using Database;
using BreachReports;


using Npgsql;
using System.Runtime.CompilerServices;

namespace LookupTables {
	internal partial class HandResult {

		/// <summary>
		/// Parses code as an int; null or non-numeric input returns an empty string. Each integer
		/// from 0 through 88 has its own branch returning a distinct indexed text, and any other
		/// value, such as -1 or 89, falls to the final empty string. The branches are not in
		/// numeric order, so a new code can go anywhere in the chain. Example: "3" parses to 3 and
		/// returns the text at index 48180. TryParse accepts surrounding whitespace, so " 3 " gives
		/// the same result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static string GetCodeLabel(string code) {
			int value; if (!int.TryParse(code, out value))
				return("");
			else if (value == 3)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48180); else if (value == 4)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48192); else if (value == 5)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48204); else if (value == 7)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48216); else if (value == 8)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48228); else if (value == 9)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48240); else if (value == 13)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48252); else if (value == 14)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48264); else if (value == 15)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48276); else if (value == 17)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48288); else if (value == 18)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48300); else if (value == 19)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48312); else if (value == 25)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48324); else if (value == 26)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48336); else if (value == 27)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48348); else if (value == 29)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48360); else if (value == 30)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48372); else if (value == 31)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48384); else if (value == 35)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48396); else if (value == 36)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48408); else if (value == 37)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48420); else if (value == 39)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48432); else if (value == 40)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48444); else if (value == 41)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48456); else if (value == 47)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48468); else if (value == 48)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48480); else if (value == 49)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48492); else if (value == 51)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48504); else if (value == 52)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48516); else if (value == 53)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48528); else if (value == 57)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48540); else if (value == 58)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48552); else if (value == 59)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48564); else if (value == 61)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48576); else if (value == 62)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48588); else if (value == 63)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48600); else if (value == 69)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48612); else if (value == 70)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48624); else if (value == 71)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48636); else if (value == 73)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48648); else if (value == 74)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48660); else if (value == 75)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48672); else if (value == 79)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48684); else if (value == 80)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48696); else if (value == 81)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48708); else if (value == 83)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48720); else if (value == 84)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48732); else if (value == 85)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48744); else if (value == 12)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48756); else if (value == 6)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48766); else if (value == 50)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48776); else if (value == 28)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48786); else if (value == 54)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48796); else if (value == 56)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48806); else if (value == 16)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48816); else if (value == 2)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48826); else if (value == 32)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48836); else if (value == 60)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48846); else if (value == 34)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48856); else if (value == 10)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48866); else if (value == 64)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48876); else if (value == 68)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48886); else if (value == 20)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48896); else if (value == 38)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48906); else if (value == 72)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48916); else if (value == 76)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48926); else if (value == 78)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48936); else if (value == 42)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48946); else if (value == 82)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48956); else if (value == 46)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48966); else if (value == 24)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48976); else if (value == 86)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48986); else if (value == 21)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(48996); else if (value == 23)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49004); else if (value == 65)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49012); else if (value == 77)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49020); else if (value == 67)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49028); else if (value == 43)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49036); else if (value == 33)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49044); else if (value == 45)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49052); else if (value == 11)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49060); else if (value == 55)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49068); else if (value == 1)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49076); else if (value == 87)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49084); else if (value == 0)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49092); else if (value == 44)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49098); else if (value == 66)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49104); else if (value == 22)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49110); else if (value == 88)
				return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49116); else
				return("");
		}

		/// <summary>
		/// Returns rows matching the filter, period, verification, grouping and date options, and
		/// reports sums through the ref parameters. totalNetWon is zeroed here, but totalAmount is
		/// only added to, so it builds on whatever value the caller passes in. The filter string is
		/// spliced into the query text unchanged. groupMode must not be null, because Equals is
		/// called on it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<HandResult>		LoadSalesRecords(BreachRecord
		record,
			string filter, string period
			,
			ref double totalNetWon, ref double totalAmount,
			bool skipVerifiedFilter, bool includeWithoutRecord, bool useAlternateClause
			, string groupMode,
			bool allDates
			, DateTime startDate, DateTime endDate) {
			// The connection is opened before any clause is built and is closed only after the
			// read loop.
			DatabaseConnection connection = new		DatabaseConnection(			); string
				dateClause = ""; string
				verifiedClause = "";
			// When allDates is true, dateClause stays empty, so no date bounds enter the query and
			// startDate and endDate are ignored.
			string range; if (!allDates) {
				// startDate and endDate are each formatted through an indexed format string and
				// wrapped between three fixed texts.
				range = Localization.UmnBl9NowZL9VDBifPl.
					AkAcWh3SMH(49122)+ String.Format(
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49212),
						startDate)+
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49262)+
					String.Format(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49356),
						endDate)+
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49406);
				dateClause = range;
			}
			// The condition reads as (record not null and record.IsVerified) or (record null and
			// includeWithoutRecord), because && binds tighter than || and ?: is evaluated last.
			string verifiedText;
			// If that condition holds, useAlternateClause picks between the texts at 49652 and
			// 49558. Otherwise the text at 49464 is used. Example: a null record with
			// includeWithoutRecord false and skipVerifiedFilter false gets 49464.
			if (!skipVerifiedFilter)
				verifiedText = record != null &&
						record.IsVerified || (
						record == null &&
						includeWithoutRecord
						)? (
						useAlternateClause ?
						Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49652) :
						Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49558)
						): Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49464);
			else verifiedText = "";
			// skipVerifiedFilter true leaves this clause empty whatever the record is.
			verifiedClause = verifiedText;
			string groupClause
				= "";
			// groupMode is compared with three texts in turn. The first match wins, and no match
			// leaves groupClause empty.
			if (groupMode.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49746)))
				groupClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49768); else if (groupMode.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49856)))
				groupClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49878); else if (groupMode.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49962)))
				groupClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(49974);

			// A non-null record adds its Source between two fixed texts after any grouping piece.
			// A null record adds nothing.
			groupClause += record == null ? "" : Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50058) + record.
				Source
				+ Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50104);
			// Reset before the loop so the returned net total covers only this call's rows.
			totalNetWon = 0;
			string periodClause;
			// An unrecognized period leaves periodClause empty, which is the same result as the
			// first branch.
			if (period == Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50112))
				periodClause = "";
			else if (period == Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50118))
				periodClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50162);
			else if (period == Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50130))
				periodClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50230);
			else if (period == Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50140))
				periodClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50296);
			else if (period == Localization.UmnBl9NowZL9VDBifPl.
					AkAcWh3SMH(50150))
				periodClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50432);
			else
				periodClause = "";
			// The pieces are joined in a fixed order: license key, grouping, a piece added only
			// when Registered is true and GetExpired() is false, period, caller filter, verified
			// clause and date clause. Changing that order changes the query.
			string query = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(50474) + RegistrationState.
					GetLicenseKey() +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
						52286) + groupClause +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
						52420) + (Registration.RegistrationState.Registered == true
						&& Registration.RegistrationState.GetExpired() == false ?
							Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52544) : "") +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
								52584) + periodClause +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52638) +
					filter +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
								52702) +
						verifiedClause +
						Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52710) +
					dateClause +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
						52716);
			// Outside demo mode, every occurrence of the text at 52778 is removed from the
			// finished query.
			if (Registration.RegistrationState.GetDemoMode() == false)
				query = query.Replace(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52778), ""
							);
			List<HandResult> results =
					new List<HandResult>();
			// All rows come from this single reader and are consumed in order.
			NpgsqlDataReader reader = connection.ExecuteReader(query);
			try {
				while (reader.Read()) {
						// A stop request ends the loop early. The rows read so far are still
						// closed over, normalized and returned.
						if (DatabaseConnection.StopRequested) {
							break;
						}
						// The row is converted before its amount is added, so a conversion failure
						// leaves totalAmount unchanged for that row.
						HandResult hand = FromReader(reader);
						// The column named by the text at 52792 is read as a string and parsed
						// with the current culture. A value that does not parse throws
						// FormatException, which the catch below does not handle.
						totalAmount = totalAmount + double.Parse(reader[Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52792)].
							ToString());
						results.Add(hand);
						// NetAmountWon is parsed from the converted hand, so each row's net amount
						// must hold a parsable number.
						totalNetWon = totalNetWon + double.Parse(hand.
								NetAmountWon);
				 	}
			} catch(NpgsqlException ex) {
				// A PostgresException whose SqlState equals the text at 52806 is swallowed, and
				// the rows gathered so far are kept. Any other NpgsqlException, including one that
				// is not a PostgresException (the `as` then yields null), is rethrown.
				if ((ex as PostgresException)?.SqlState != Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52806)
					) throw ex;
			}
			// Reached after a normal loop end, a stop request or a swallowed exception.
			reader.Close();
			connection.CloseConnection();
			// Runs on the finished list, including a partial one, so totals and returned rows come
			// from the same set.
			NormalizeHands(results);
			return results;
		}

		/// <summary>
		/// Builds a condition list from the boolean flags, adds the escaped searchText, and returns
		/// every matching row. Unlike LoadSalesRecords, it has no stop check, no exception handling
		/// and no totals, so database errors propagate to the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static List<HandResult>		SearchSalesRecords(bool unusedFlag, bool condition1,
			bool condition2,
			bool condition3,
			bool condition4,
			bool condition5, bool condition6, bool condition7, bool fallback1, bool condition10
		, bool fallback2
		, bool condition9
		, bool fallback3
		, bool condition8
		, bool	fallback4
		, bool condition11
		, string searchText,
			bool alternateOrder,
			string groupMode) {
			List<HandResult> results =
					new List<HandResult>();
			// The condition text starts from the piece at 52820, and each true flag appends its
			// own piece in the fixed order below.
			string conditions = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52820);
			conditions = conditions + (condition1 ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52840) : "");
			conditions = conditions + (condition2 ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(52988) : "");
			conditions = conditions + (condition3 ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(53074) : "");
			// condition4 through condition7 follow the same pattern, each adding one fragment only
			// when its flag is true.
			conditions = conditions + (condition4 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(54960) : "");
			conditions = conditions + (condition5 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(56866) : "");
			conditions = conditions + (condition6 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(58842) : "");
			conditions = conditions + (condition7 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(59372) : "");
			// condition8 is appended before condition9 through condition11, whatever order the
			// parameters appear in.
			conditions = conditions + (condition8 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(61266) : "");
			conditions = conditions + (condition9 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(61750) : "");
			conditions = conditions + (condition10 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(62432) : "");
			conditions = conditions + (condition11 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(62748) : "");
			// The fallback pieces are considered only when the accumulated text equals the text at
			// 63300 exactly. If any earlier piece has changed it, fallback1 through fallback4 are
			// ignored.
			if (conditions.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(63300))) {
				conditions = conditions + (fallback1 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(63320) : "");
				conditions = conditions + (fallback2 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(63946) : "");
				conditions = conditions + (fallback3 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(64740) : "");
				conditions = conditions + (fallback4 == true ? Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(65336) : "");
			}
			// If the text ends with the piece at 65932, its last four characters are cut off. This
			// assumes that piece ends the string in exactly four characters.
			if (conditions.EndsWith(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(65932))) conditions = conditions.Substring(0, conditions.Length -
						4);
			// The extra join text is included only when condition2, condition3 or condition7 is
			// set, because only their pieces need it.
			string joinClause = "";
			if (condition2
				 || condition7|| condition3) joinClause =
				Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(65944);
				// alternateOrder selects the text at 66206, and false selects 66110.
				string orderClause = alternateOrder ?
							Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66206) :
							Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66110);
			// Same three-way choice as in LoadSalesRecords but with different indices. An
			// unmatched or empty groupMode leaves the clause empty, and a null groupMode throws.
			string groupClause = "";
			if (groupMode.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66300)))
				groupClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66310); else if (groupMode.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66434)))
				groupClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66456); else if (groupMode.Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66576)))
				groupClause = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66588);
			// The connection is opened only after all clauses are ready.
			DatabaseConnection connection = new		DatabaseConnection(			);
				// Order: base text, join clause, license key, grouping, the registration-dependent
				// piece, conditions, searchText passed through EscapeSqlLiteral, and the ordering
				// clause.
				string query = Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(66708) + joinClause + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
					67872) + RegistrationState.
										GetLicenseKey() +
											Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(68272) + groupClause +
											Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(68406) +
											(Registration.RegistrationState.Registered == true
						&& Registration.RegistrationState.GetExpired() == false ?
							Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(68412) : "") +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
						68452)
					+ conditions +
					Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(
						68470)+ EscapeSqlLiteral(searchText) + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(68530) +
					orderClause + Localization.UmnBl9NowZL9VDBifPl.
					AkAcWh3SMH(68536);
				// As in LoadSalesRecords, non-demo mode strips one indexed text from the whole
				// query.
				if (Registration.RegistrationState.GetDemoMode() == false)
				query = query.Replace(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(68602), ""
							);
			// Every row is converted and added. Unlike LoadSalesRecords, nothing here stops the
			// loop early.
			NpgsqlDataReader reader = connection.ExecuteReader(query);
			while (reader.Read()) {
				HandResult hand = FromReader(reader);
				results.Add(hand);
			}
			// The reader is closed before the connection, the same order LoadSalesRecords uses.
			reader.Close();
			connection.CloseConnection();
			// NormalizeHands runs on the full result list before it is returned.
			NormalizeHands(results);
			return results;
		}
	}
}

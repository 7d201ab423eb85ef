/*
 * Turns a set of summary results into a list of alert messages and shows them, together with a
 * result caption and status value, on the panel. BuildAlerts first stores most of its numeric
 * inputs in instance fields, then fills the caption and status labels, then runs exactly one
 * branch, picked by the first checked radio button in a fixed order. Most branches compare sums of
 * GetNetResult or GetHandCount lookups against zero or against each other. Each alert that fires
 * is a string fetched from StringLookup.StringTable and is translated only when it is joined into
 * the summary label. Any exception is reported, and an empty list is returned instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace HandHistoryStats
{
	internal partial class AlertPanel: System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Returns the alert strings in the order they were added, untranslated. handCount is
		/// tested against fixed limits. netWon sets the status colour and drives the sign checks.
		/// bigBlinds is shown only when UseBigBlinds is on. secondaryResult is used by the two
		/// hand-radio branches, and resultA and resultB by the four filter branches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] private List<string> BuildAlerts(int handCount, double netWon, double bigBlinds, double secondaryResult, double resultA, double resultB)
		{
			// The whole method body sits in this try. If a step throws partway, the labels may
			// already be updated, yet the caller still gets an empty list from the catch path.
			try
			{
				// The inputs are stored before any UI work, so the fields hold the new values even
				// if a later step throws; netWon is not among the stored values.
				lastHandCount = handCount;
				lastBigBlinds = bigBlinds;
				lastSecondaryResult = secondaryResult;
				lastResultA = resultA;
				lastResultB = resultB;
				// With UseBigBlinds on, the caption is one translated piece plus a suffix;
				// otherwise it is two translated pieces, each followed by its own suffix.
				resultCaptionLabel.Text = (Config.AppSettings.UseBigBlinds ? (Formatting.ConfigReader.Translate(StringLookup.StringTable.Get(401962)) + StringLookup.StringTable.Get(401974)) : (Formatting.ConfigReader.Translate(StringLookup.StringTable.Get(401926)) + StringLookup.StringTable.Get(401938) + Formatting.ConfigReader.Translate(StringLookup.StringTable.Get(401944)) + StringLookup.StringTable.Get(401956)));
				// This runs after the caption text is set, so the status label sits 5 pixels right
				// of the caption's current right edge and keeps its own vertical position.
				statusLabel.Location = new System.Drawing.Point(resultCaptionLabel.Right + 5, statusLabel.Top);
				// In big-blind mode, bigBlinds is rounded to one decimal with the default
				// ToString, so 7.26 shows as 7.3; otherwise netWon is rounded to two decimals and
				// formatted with a table-supplied format string, so 12.346 becomes 12.35 before
				// formatting.
				statusLabel.Text = (Config.AppSettings.UseBigBlinds ? Math.Round(bigBlinds, 1).ToString() : Math.Round(netWon, 2).ToString(StringLookup.StringTable.Get(401994)));
				// The colour always follows the sign of netWon, even when big blinds are
				// displayed; a netWon of exactly zero shows in DarkRed.
				statusLabel.ForeColor = (netWon > 0 ? System.Drawing.Color.DarkGreen : System.Drawing.Color.DarkRed);
				resultCaptionLabel.Show();
				statusLabel.Show();
				// The branches below append alert strings to this list; if no branch fires, the
				// list stays empty.
				List<string> list = new List<string>();
				// Only the first checked radio button in this else-if chain is evaluated, so
				// reordering the branches changes which alerts appear when more than one button
				// reports Checked.
				if (allPlayersRadio.Checked)
				{
					// The parenthesised grouping does not change the sum of these 15 net results;
					// the alert is added only when the total is strictly negative, so a total of 0
					// adds nothing.
					if (GetNetResult(StringLookup.StringTable.Get(402008)) + GetNetResult(StringLookup.StringTable.Get(402018)) + GetNetResult(StringLookup.StringTable.Get(402028)) + GetNetResult(StringLookup.StringTable.Get(402038)) + GetNetResult(StringLookup.StringTable.Get(402048)) + GetNetResult(StringLookup.StringTable.Get(402058)) + GetNetResult(StringLookup.StringTable.Get(402068)) + GetNetResult(StringLookup.StringTable.Get(402078)) + (GetNetResult(StringLookup.StringTable.Get(402088)) + GetNetResult(StringLookup.StringTable.Get(402098)) + GetNetResult(StringLookup.StringTable.Get(402108)) + GetNetResult(StringLookup.StringTable.Get(402118)) + GetNetResult(StringLookup.StringTable.Get(402128)) + GetNetResult(StringLookup.StringTable.Get(402138)) + GetNetResult(StringLookup.StringTable.Get(402148))) < 0)
					{
						list.Add(StringLookup.StringTable.Get(402158));
					}
					// Two conditions must both hold. First, 8 results minus another 8 plus 7 more
					// must be above zero: for example 5 minus 8 plus 1 gives -2, so no alert.
					// Second, a further 8 + 8 + 7 results must total below zero. Because &&
					// short-circuits, the second group is never looked up when the first fails.
					if (GetNetResult(StringLookup.StringTable.Get(402170)) + GetNetResult(StringLookup.StringTable.Get(402180)) + GetNetResult(StringLookup.StringTable.Get(402190)) + GetNetResult(StringLookup.StringTable.Get(402200)) + GetNetResult(StringLookup.StringTable.Get(402210)) + GetNetResult(StringLookup.StringTable.Get(402220)) + GetNetResult(StringLookup.StringTable.Get(402230)) + GetNetResult(StringLookup.StringTable.Get(402240)) - (GetNetResult(StringLookup.StringTable.Get(402250)) + GetNetResult(StringLookup.StringTable.Get(402260)) + GetNetResult(StringLookup.StringTable.Get(402270)) + GetNetResult(StringLookup.StringTable.Get(402280)) + GetNetResult(StringLookup.StringTable.Get(402290)) + GetNetResult(StringLookup.StringTable.Get(402300)) + GetNetResult(StringLookup.StringTable.Get(402310)) + GetNetResult(StringLookup.StringTable.Get(402320))) + (GetNetResult(StringLookup.StringTable.Get(402330)) + GetNetResult(StringLookup.StringTable.Get(402340)) + GetNetResult(StringLookup.StringTable.Get(402350)) + GetNetResult(StringLookup.StringTable.Get(402360)) + GetNetResult(StringLookup.StringTable.Get(402370)) + GetNetResult(StringLookup.StringTable.Get(402380)) + GetNetResult(StringLookup.StringTable.Get(402390))) > 0 && GetNetResult(StringLookup.StringTable.Get(402400)) + GetNetResult(StringLookup.StringTable.Get(402410)) + GetNetResult(StringLookup.StringTable.Get(402420)) + GetNetResult(StringLookup.StringTable.Get(402430)) + GetNetResult(StringLookup.StringTable.Get(402440)) + GetNetResult(StringLookup.StringTable.Get(402450)) + GetNetResult(StringLookup.StringTable.Get(402460)) + GetNetResult(StringLookup.StringTable.Get(402470)) + (GetNetResult(StringLookup.StringTable.Get(402480)) + GetNetResult(StringLookup.StringTable.Get(402490)) + GetNetResult(StringLookup.StringTable.Get(402500)) + GetNetResult(StringLookup.StringTable.Get(402510)) + GetNetResult(StringLookup.StringTable.Get(402520)) + GetNetResult(StringLookup.StringTable.Get(402530)) + GetNetResult(StringLookup.StringTable.Get(402540)) + GetNetResult(StringLookup.StringTable.Get(402550))) + (GetNetResult(StringLookup.StringTable.Get(402560)) + GetNetResult(StringLookup.StringTable.Get(402570)) + GetNetResult(StringLookup.StringTable.Get(402580)) + GetNetResult(StringLookup.StringTable.Get(402590)) + GetNetResult(StringLookup.StringTable.Get(402600)) + GetNetResult(StringLookup.StringTable.Get(402610)) + GetNetResult(StringLookup.StringTable.Get(402620))) < 0)
					{
						list.Add(StringLookup.StringTable.Get(402630));
					}
					// The alert fires when the sum of these 16 net results, grouped 8 and 8, is
					// negative.
					if (GetNetResult(StringLookup.StringTable.Get(402642)) + GetNetResult(StringLookup.StringTable.Get(402652)) + GetNetResult(StringLookup.StringTable.Get(402662)) + GetNetResult(StringLookup.StringTable.Get(402672)) + GetNetResult(StringLookup.StringTable.Get(402682)) + GetNetResult(StringLookup.StringTable.Get(402692)) + GetNetResult(StringLookup.StringTable.Get(402702)) + GetNetResult(StringLookup.StringTable.Get(402712)) + (GetNetResult(StringLookup.StringTable.Get(402722)) + GetNetResult(StringLookup.StringTable.Get(402732)) + GetNetResult(StringLookup.StringTable.Get(402742)) + GetNetResult(StringLookup.StringTable.Get(402752)) + GetNetResult(StringLookup.StringTable.Get(402762)) + GetNetResult(StringLookup.StringTable.Get(402772)) + GetNetResult(StringLookup.StringTable.Get(402782)) + GetNetResult(StringLookup.StringTable.Get(402792))) < 0)
					{
						list.Add(StringLookup.StringTable.Get(402802));
					}
					// Only two results are combined here; their sum must be below zero.
					if (GetNetResult(StringLookup.StringTable.Get(402814)) + GetNetResult(StringLookup.StringTable.Get(402824)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(402834));
					}
					// The alert fires when the sum of these nine net results is negative.
					if (GetNetResult(StringLookup.StringTable.Get(402846)) + GetNetResult(StringLookup.StringTable.Get(402856)) + GetNetResult(StringLookup.StringTable.Get(402866)) + GetNetResult(StringLookup.StringTable.Get(402876)) + GetNetResult(StringLookup.StringTable.Get(402886)) + GetNetResult(StringLookup.StringTable.Get(402896)) + GetNetResult(StringLookup.StringTable.Get(402906)) + GetNetResult(StringLookup.StringTable.Get(402916)) + GetNetResult(StringLookup.StringTable.Get(402926)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(402936));
					}
					// The hand-count check is independent of the net-result checks: 1499 hands
					// adds the alert and 1500 does not.
					if (handCount < 1500)
					{
						list.Add(StringLookup.StringTable.Get(402948));
					}
				}
				else if (registeredAllRadio.Checked)
				{
					// In this branch each of the four checks stands alone, so anywhere from zero
					// to four alerts can be added; this one sums six results.
					if (GetNetResult(StringLookup.StringTable.Get(402960)) + GetNetResult(StringLookup.StringTable.Get(402968)) + GetNetResult(StringLookup.StringTable.Get(402976)) + GetNetResult(StringLookup.StringTable.Get(402984)) + GetNetResult(StringLookup.StringTable.Get(402992)) + GetNetResult(StringLookup.StringTable.Get(403000)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403008));
					}
					// The alert fires when this separate group of six net results sums below zero.
					if (GetNetResult(StringLookup.StringTable.Get(403020)) + GetNetResult(StringLookup.StringTable.Get(403030)) + GetNetResult(StringLookup.StringTable.Get(403040)) + GetNetResult(StringLookup.StringTable.Get(403050)) + GetNetResult(StringLookup.StringTable.Get(403060)) + GetNetResult(StringLookup.StringTable.Get(403070)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403080));
					}
					// The alert fires when these eight net results sum below zero.
					if (GetNetResult(StringLookup.StringTable.Get(403092)) + GetNetResult(StringLookup.StringTable.Get(403102)) + GetNetResult(StringLookup.StringTable.Get(403112)) + GetNetResult(StringLookup.StringTable.Get(403122)) + GetNetResult(StringLookup.StringTable.Get(403132)) + GetNetResult(StringLookup.StringTable.Get(403142)) + GetNetResult(StringLookup.StringTable.Get(403152)) + GetNetResult(StringLookup.StringTable.Get(403162)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403172));
					}
					// The alert fires when these eight net results sum below zero; this is the
					// last check in this branch.
					if (GetNetResult(StringLookup.StringTable.Get(403184)) + GetNetResult(StringLookup.StringTable.Get(403194)) + GetNetResult(StringLookup.StringTable.Get(403204)) + GetNetResult(StringLookup.StringTable.Get(403214)) + GetNetResult(StringLookup.StringTable.Get(403224)) + GetNetResult(StringLookup.StringTable.Get(403234)) + GetNetResult(StringLookup.StringTable.Get(403244)) + GetNetResult(StringLookup.StringTable.Get(403254)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403264));
					}
				}
				else if (detailRadio.Checked)
				{
					// The detail branch runs five independent checks; this first one sums 18
					// results and fires on a negative total.
					if (GetNetResult(StringLookup.StringTable.Get(403276)) + GetNetResult(StringLookup.StringTable.Get(403286)) + GetNetResult(StringLookup.StringTable.Get(403296)) + GetNetResult(StringLookup.StringTable.Get(403306)) + GetNetResult(StringLookup.StringTable.Get(403316)) + GetNetResult(StringLookup.StringTable.Get(403326)) + GetNetResult(StringLookup.StringTable.Get(403336)) + GetNetResult(StringLookup.StringTable.Get(403346)) + GetNetResult(StringLookup.StringTable.Get(403356)) + GetNetResult(StringLookup.StringTable.Get(403366)) + GetNetResult(StringLookup.StringTable.Get(403376)) + GetNetResult(StringLookup.StringTable.Get(403386)) + GetNetResult(StringLookup.StringTable.Get(403396)) + GetNetResult(StringLookup.StringTable.Get(403406)) + GetNetResult(StringLookup.StringTable.Get(403416)) + GetNetResult(StringLookup.StringTable.Get(403426)) + GetNetResult(StringLookup.StringTable.Get(403436)) + GetNetResult(StringLookup.StringTable.Get(403446)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403456));
					}
					// The alert fires when this group of six net results sums below zero.
					if (GetNetResult(StringLookup.StringTable.Get(403468)) + GetNetResult(StringLookup.StringTable.Get(403476)) + GetNetResult(StringLookup.StringTable.Get(403484)) + GetNetResult(StringLookup.StringTable.Get(403492)) + GetNetResult(StringLookup.StringTable.Get(403500)) + GetNetResult(StringLookup.StringTable.Get(403508)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403516));
					}
					// The alert fires when another group of six net results sums below zero.
					if (GetNetResult(StringLookup.StringTable.Get(403528)) + GetNetResult(StringLookup.StringTable.Get(403538)) + GetNetResult(StringLookup.StringTable.Get(403548)) + GetNetResult(StringLookup.StringTable.Get(403558)) + GetNetResult(StringLookup.StringTable.Get(403568)) + GetNetResult(StringLookup.StringTable.Get(403578)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403588));
					}
					// The alert fires when these eight net results sum below zero.
					if (GetNetResult(StringLookup.StringTable.Get(403600)) + GetNetResult(StringLookup.StringTable.Get(403610)) + GetNetResult(StringLookup.StringTable.Get(403620)) + GetNetResult(StringLookup.StringTable.Get(403630)) + GetNetResult(StringLookup.StringTable.Get(403640)) + GetNetResult(StringLookup.StringTable.Get(403650)) + GetNetResult(StringLookup.StringTable.Get(403660)) + GetNetResult(StringLookup.StringTable.Get(403670)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403680));
					}
					// The alert fires when these eight net results sum below zero; this closes the
					// detail branch.
					if (GetNetResult(StringLookup.StringTable.Get(403692)) + GetNetResult(StringLookup.StringTable.Get(403702)) + GetNetResult(StringLookup.StringTable.Get(403712)) + GetNetResult(StringLookup.StringTable.Get(403722)) + GetNetResult(StringLookup.StringTable.Get(403732)) + GetNetResult(StringLookup.StringTable.Get(403742)) + GetNetResult(StringLookup.StringTable.Get(403752)) + GetNetResult(StringLookup.StringTable.Get(403762)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403772));
					}
				}
				else if (fullRingRadio.Checked)
				{
					// The full-ring branch runs three independent checks; this one sums 15 results
					// and fires on a negative total.
					if (GetNetResult(StringLookup.StringTable.Get(403784)) + GetNetResult(StringLookup.StringTable.Get(403794)) + GetNetResult(StringLookup.StringTable.Get(403804)) + GetNetResult(StringLookup.StringTable.Get(403814)) + GetNetResult(StringLookup.StringTable.Get(403824)) + GetNetResult(StringLookup.StringTable.Get(403834)) + GetNetResult(StringLookup.StringTable.Get(403844)) + GetNetResult(StringLookup.StringTable.Get(403854)) + GetNetResult(StringLookup.StringTable.Get(403864)) + GetNetResult(StringLookup.StringTable.Get(403874)) + GetNetResult(StringLookup.StringTable.Get(403884)) + GetNetResult(StringLookup.StringTable.Get(403894)) + GetNetResult(StringLookup.StringTable.Get(403904)) + GetNetResult(StringLookup.StringTable.Get(403914)) + GetNetResult(StringLookup.StringTable.Get(403924)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(403934));
					}
					// This check sums 23 net results and fires when the total is below zero.
					if (GetNetResult(StringLookup.StringTable.Get(403946)) + GetNetResult(StringLookup.StringTable.Get(403956)) + GetNetResult(StringLookup.StringTable.Get(403966)) + GetNetResult(StringLookup.StringTable.Get(403976)) + GetNetResult(StringLookup.StringTable.Get(403986)) + GetNetResult(StringLookup.StringTable.Get(403996)) + GetNetResult(StringLookup.StringTable.Get(404006)) + GetNetResult(StringLookup.StringTable.Get(404016)) + GetNetResult(StringLookup.StringTable.Get(404026)) + GetNetResult(StringLookup.StringTable.Get(404036)) + GetNetResult(StringLookup.StringTable.Get(404046)) + GetNetResult(StringLookup.StringTable.Get(404056)) + GetNetResult(StringLookup.StringTable.Get(404066)) + GetNetResult(StringLookup.StringTable.Get(404076)) + GetNetResult(StringLookup.StringTable.Get(404086)) + GetNetResult(StringLookup.StringTable.Get(404096)) + GetNetResult(StringLookup.StringTable.Get(404106)) + GetNetResult(StringLookup.StringTable.Get(404116)) + GetNetResult(StringLookup.StringTable.Get(404126)) + GetNetResult(StringLookup.StringTable.Get(404136)) + GetNetResult(StringLookup.StringTable.Get(404146)) + GetNetResult(StringLookup.StringTable.Get(404156)) + GetNetResult(StringLookup.StringTable.Get(404166)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(404176));
					}
					// This check sums 16 net results and fires when the total is below zero.
					if (GetNetResult(StringLookup.StringTable.Get(404188)) + GetNetResult(StringLookup.StringTable.Get(404198)) + GetNetResult(StringLookup.StringTable.Get(404208)) + GetNetResult(StringLookup.StringTable.Get(404218)) + GetNetResult(StringLookup.StringTable.Get(404228)) + GetNetResult(StringLookup.StringTable.Get(404238)) + GetNetResult(StringLookup.StringTable.Get(404248)) + GetNetResult(StringLookup.StringTable.Get(404258)) + GetNetResult(StringLookup.StringTable.Get(404268)) + GetNetResult(StringLookup.StringTable.Get(404278)) + GetNetResult(StringLookup.StringTable.Get(404288)) + GetNetResult(StringLookup.StringTable.Get(404298)) + GetNetResult(StringLookup.StringTable.Get(404308)) + GetNetResult(StringLookup.StringTable.Get(404318)) + GetNetResult(StringLookup.StringTable.Get(404328)) + GetNetResult(StringLookup.StringTable.Get(404338)) < 0)
					{
						list.Add(StringLookup.StringTable.Get(404348));
					}
				}
				else if (shortHandedRadio.Checked)
				{
					// In this branch at most one of the three result alerts fires: positive,
					// negative with the hand-count condition, or plain negative. A netWon of
					// exactly zero adds none of them.
					if (netWon > 0)
					{
						list.Add(StringLookup.StringTable.Get(404360));
					}
					else if (netWon < 0 && GetHandCount(StringLookup.StringTable.Get(404372)) + GetHandCount(StringLookup.StringTable.Get(404382)) + GetHandCount(StringLookup.StringTable.Get(404392)) + GetHandCount(StringLookup.StringTable.Get(404402)) + GetHandCount(StringLookup.StringTable.Get(404412)) + GetHandCount(StringLookup.StringTable.Get(404422)) + GetHandCount(StringLookup.StringTable.Get(404432)) + GetHandCount(StringLookup.StringTable.Get(404442)) + GetHandCount(StringLookup.StringTable.Get(404452)) + GetHandCount(StringLookup.StringTable.Get(404462)) + GetHandCount(StringLookup.StringTable.Get(404472)) + GetHandCount(StringLookup.StringTable.Get(404482)) + GetHandCount(StringLookup.StringTable.Get(404492)) + GetHandCount(StringLookup.StringTable.Get(404502)) + GetHandCount(StringLookup.StringTable.Get(404512)) + GetHandCount(StringLookup.StringTable.Get(404522)) + GetHandCount(StringLookup.StringTable.Get(404532)) + GetHandCount(StringLookup.StringTable.Get(404542)) + GetHandCount(StringLookup.StringTable.Get(404552)) + GetHandCount(StringLookup.StringTable.Get(404562)) + GetHandCount(StringLookup.StringTable.Get(404572)) + GetHandCount(StringLookup.StringTable.Get(404582)) + GetHandCount(StringLookup.StringTable.Get(404592)) + GetHandCount(StringLookup.StringTable.Get(404602)) + GetHandCount(StringLookup.StringTable.Get(404612)) + GetHandCount(StringLookup.StringTable.Get(404622)) + GetHandCount(StringLookup.StringTable.Get(404632)) < GetHandCount(StringLookup.StringTable.Get(404642)) + GetHandCount(StringLookup.StringTable.Get(404652)) + GetHandCount(StringLookup.StringTable.Get(404662)) + GetHandCount(StringLookup.StringTable.Get(404672)) + GetHandCount(StringLookup.StringTable.Get(404682)) + GetHandCount(StringLookup.StringTable.Get(404692)) + GetHandCount(StringLookup.StringTable.Get(404702)) + GetHandCount(StringLookup.StringTable.Get(404712)) + GetHandCount(StringLookup.StringTable.Get(404722)) + GetHandCount(StringLookup.StringTable.Get(404732)) + GetHandCount(StringLookup.StringTable.Get(404742)) + GetHandCount(StringLookup.StringTable.Get(404752)) + GetHandCount(StringLookup.StringTable.Get(404762)))
					{
						// Reached only when netWon is negative and 27 summed hand counts are fewer
						// than 13 other summed hand counts. A negative result that fails the count
						// comparison drops through to the plain negative alert.
						list.Add(StringLookup.StringTable.Get(404772));
					}
					else if (netWon < 0)
					{
						list.Add(StringLookup.StringTable.Get(404784));
					}
					// This check runs whatever the result alerts did, so a small sample, for
					// example 49 hands, adds its own alert as well.
					if (handCount < 50)
					{
						list.Add(StringLookup.StringTable.Get(404796));
					}
				}
				else if (anyHandRadio.Checked)
				{
					// The four sign combinations of netWon and secondaryResult are exclusive, so
					// at most one alert is added. If either value is exactly zero, for example
					// netWon 0 and secondaryResult 3, none is added.
					if (netWon < 0 && secondaryResult < 0)
					{
						list.Add(StringLookup.StringTable.Get(404808));
					}
					else if (netWon > 0 && secondaryResult < 0)
					{
						list.Add(StringLookup.StringTable.Get(404820));
					}
					else if (netWon > 0 && secondaryResult > 0)
					{
						list.Add(StringLookup.StringTable.Get(404832));
					}
					else if (netWon < 0 && secondaryResult > 0)
					{
						list.Add(StringLookup.StringTable.Get(404844));
					}
				}
				else if (otherHandRadio.Checked)
				{
					// This has the same four-way sign test as the previous branch, but each
					// combination adds a different message.
					if (netWon < 0 && secondaryResult < 0)
					{
						list.Add(StringLookup.StringTable.Get(404856));
					}
					else if (netWon > 0 && secondaryResult < 0)
					{
						list.Add(StringLookup.StringTable.Get(404868));
					}
					else if (netWon > 0 && secondaryResult > 0)
					{
						list.Add(StringLookup.StringTable.Get(404880));
					}
					else if (netWon < 0 && secondaryResult > 0)
					{
						list.Add(StringLookup.StringTable.Get(404892));
					}
				}
				else if (sixMaxRadio.Checked)
				{
					// The alert fires when netWon is negative and below the sum of 19 net results.
					// With netWon -10 and a sum of -4 it fires; with a sum of -12 the check falls
					// through to the plain negative alert.
					if (netWon < 0 && netWon < GetNetResult(StringLookup.StringTable.Get(404904)) + GetNetResult(StringLookup.StringTable.Get(404914)) + GetNetResult(StringLookup.StringTable.Get(404924)) + GetNetResult(StringLookup.StringTable.Get(404934)) + GetNetResult(StringLookup.StringTable.Get(404944)) + GetNetResult(StringLookup.StringTable.Get(404954)) + GetNetResult(StringLookup.StringTable.Get(404964)) + GetNetResult(StringLookup.StringTable.Get(404974)) + GetNetResult(StringLookup.StringTable.Get(404984)) + (GetNetResult(StringLookup.StringTable.Get(404994)) + GetNetResult(StringLookup.StringTable.Get(405004)) + GetNetResult(StringLookup.StringTable.Get(405014)) + GetNetResult(StringLookup.StringTable.Get(405024)) + GetNetResult(StringLookup.StringTable.Get(405034)) + GetNetResult(StringLookup.StringTable.Get(405044)) + GetNetResult(StringLookup.StringTable.Get(405054)) + GetNetResult(StringLookup.StringTable.Get(405064)) + GetNetResult(StringLookup.StringTable.Get(405074)) + GetNetResult(StringLookup.StringTable.Get(405084))))
					{
						list.Add(StringLookup.StringTable.Get(405094));
					}
					else if (netWon > 0)
					{
						list.Add(StringLookup.StringTable.Get(405106));
					}
					else if (netWon < 0)
					{
						list.Add(StringLookup.StringTable.Get(405118));
					}
				}
				else if (filterRadioA.Checked)
				{
					// The first two checks are exclusive and need resultA above resultB. The
					// both-negative check runs on its own, so resultA -2 and resultB -5 add two
					// alerts.
					if (resultA > 0 && resultA > resultB)
					{
						list.Add(StringLookup.StringTable.Get(405130));
					}
					else if (resultA < 0 && resultA > resultB)
					{
						list.Add(StringLookup.StringTable.Get(405142));
					}
					if (resultA < 0 && resultB < 0)
					{
						list.Add(StringLookup.StringTable.Get(405154));
					}
				}
				else if (filterRadioB.Checked)
				{
					// These three checks are independent: one negative value adds one alert, two
					// negatives add two, and both positive adds only the third. A zero value adds
					// nothing from its own checks.
					if (resultA < 0)
					{
						list.Add(StringLookup.StringTable.Get(405166));
					}
					if (resultB < 0)
					{
						list.Add(StringLookup.StringTable.Get(405178));
					}
					if (resultA > 0 && resultB > 0)
					{
						list.Add(StringLookup.StringTable.Get(405190));
					}
				}
				else if (filterRadioC.Checked)
				{
					// The same three conditions as the previous branch, but the both-positive
					// alert is checked and added first, which changes the message order.
					if (resultA > 0 && resultB > 0)
					{
						list.Add(StringLookup.StringTable.Get(405202));
					}
					if (resultA < 0)
					{
						list.Add(StringLookup.StringTable.Get(405214));
					}
					if (resultB < 0)
					{
						list.Add(StringLookup.StringTable.Get(405226));
					}
				}
				else if (filterRadioD.Checked)
				{
					// These conditions and this order match the previous branch, but each one adds
					// a different message.
					if (resultA > 0 && resultB > 0)
					{
						list.Add(StringLookup.StringTable.Get(405238));
					}
					if (resultA < 0)
					{
						list.Add(StringLookup.StringTable.Get(405250));
					}
					if (resultB < 0)
					{
						list.Add(StringLookup.StringTable.Get(405262));
					}
				}
				// The summary always starts with two line breaks before any alert text.
				string text = Environment.NewLine + Environment.NewLine;
				// When the registered state is on and the all-players branch is selected, three
				// more breaks are added, giving five before the first alert.
				if (LicenseState.LicenseManager.Registered && allPlayersRadio.Checked)
				{
					text = text + Environment.NewLine + Environment.NewLine + Environment.NewLine;
				}
				// Each alert is translated only here and is followed by two line breaks, so the
				// entries are separated by blank lines.
				foreach (string alert in list)
				{
					text = text + Formatting.ConfigReader.Translate(alert) + Environment.NewLine + Environment.NewLine;
				}
				summaryLabel.Text = text;
				// The scroll position goes back to the top so that a new summary is not shown
				// scrolled partway down from the previous one, and the panel is then repainted.
				alertScrollPanel.VerticalScroll.Value = 0;
				alertScrollPanel.Refresh();
				// The list is returned with its untranslated strings; the translated form exists
				// only in the summary label.
				return list;
			}
			catch (Exception ex)
			{
				// The exception goes to the error reporter with a fixed table string, and nothing
				// is rethrown.
				Diagnostics2.ErrorReporter.Report(ex, StringLookup.StringTable.Get(405274));
			}
			// Reached only from the catch path, so callers always get a list back, never null.
			return new List<string>();
		}
	}
}

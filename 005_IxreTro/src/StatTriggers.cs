/*
 * Loads stat-trigger rules from an XML file and turns a player's aggregated hand counts into an
 * HTML summary of the stats whose rate falls in a configured range. InitializeFromFile must run
 * first, because it fills the stats list that GetTriggerData walks. GetTriggerData reads preflop
 * and continuation-bet counts from the first row of one table and per-street action counts from
 * another. It picks a denominator and numerator for each configured stat by its name and hands
 * them to AnalyzeStat. AnalyzeStat blends small samples toward the stat's average, finds the first
 * matching range and formats a line, and the lines are grouped under category headings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;

namespace IxreTro
{
    public class StatTriggers
    {
        /// <summary>
        /// Path last passed to InitializeFromFile; it is kept even when loading then fails.
        /// </summary>
        private string filename;
        /// <summary>
        /// Taken from the GameType attribute of the first Rules element.
        /// </summary>
        private string gameType;
        /// <summary>
        /// True when the Cash attribute is Y in either case; any other value gives false.
        /// </summary>
        private bool isCashGame;
        /// <summary>
        /// Parsed with int.Parse, so a non-numeric MinPlayers or MaxPlayers attribute throws and
        /// ends loading.
        /// </summary>
        private int minPlayers;
        private int maxPlayers;

        /// <summary>
        /// Reads the rules file and appends one StatTriggerStat per Stat element. The empty catch
        /// ends loading at any failure, such as a missing file, a missing Rules element or
        /// attribute, or a bad number. Fields and stats set before that point stay as they are.
        /// </summary>
        public void InitializeFromFile(string Filename)
        {
            try
            {
                filename = Filename;
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(filename);
                // //Rules selects the first Rules element at any depth; if there is none, the
                // Attributes access throws and no stats are loaded.
                gameType = xmldoc.SelectSingleNode("//Rules").Attributes["GameType"].Value.ToString();
                isCashGame = (xmldoc.SelectSingleNode("//Rules").Attributes["Cash"].Value.ToString().ToUpper() == "Y");
                minPlayers = int.Parse(xmldoc.SelectSingleNode("//Rules").Attributes["MinPlayers"].Value.ToString());
                maxPlayers = int.Parse(xmldoc.SelectSingleNode("//Rules").Attributes["MaxPlayers"].Value.ToString());
                // Stat elements are gathered from the whole document in document order, not only
                // from under Rules; that order later sets the order of lines within each category.
                XmlNodeList xmlnodes = xmldoc.SelectNodes("//Stat");
                foreach (XmlNode xmlOneNode in xmlnodes)
                {

                    // LoadWithXMLNode must supply the Name, Category, Samplesize, Average and
                    // SRList values that evaluation reads.
                    StatTriggerStat sts = new StatTriggerStat();
                    sts.LoadWithXMLNode(xmlOneNode);
                    // The list is never cleared, so loading a second file adds to the first file's
                    // stats, and a repeated stat name yields repeated lines.
                    stats.Add(sts);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Shared between loading and evaluation; while it is empty, GetTriggerData returns an
        /// empty string.
        /// </summary>
        private List<StatTriggerStat> stats = new List<StatTriggerStat>();

        /// <summary>
        /// Builds the HTML for one player. GeneralData needs a first row with every named count
        /// column, and PostFlopData has one row per street code, with the code in its second
        /// column. Any exception inside returns an empty string, because output is appended only
        /// after all stats are evaluated. Causes include a missing column, an empty or non-numeric
        /// cell, or an empty GeneralData.
        /// </summary>
        public string GetTriggerData(DataTable GeneralData, DataTable PostFlopData)
        {
            StringBuilder result = new StringBuilder();
            try
            {
                // Only row 0 is read; any further rows are ignored.
                int totalHands = int.Parse(GeneralData.Rows[0]["TotalHands"].ToString());
                int VPIPHands = int.Parse(GeneralData.Rows[0]["VPIPHands"].ToString());
                int PFRHands = int.Parse(GeneralData.Rows[0]["PFRHands"].ToString());
                int couldThreeBet = int.Parse(GeneralData.Rows[0]["CouldThreeBet"].ToString());
                int didThreeBet = int.Parse(GeneralData.Rows[0]["DidThreeBet"].ToString());
                int couldSqueeze = int.Parse(GeneralData.Rows[0]["CouldSqueeze"].ToString());
                int didSqueeze = int.Parse(GeneralData.Rows[0]["DidSqueeze"].ToString());
                int facedThreeBetPreflop = int.Parse(GeneralData.Rows[0]["FacedThreeBetPreflop"].ToString());
                int CalledThreeBetPreflop = int.Parse(GeneralData.Rows[0]["CalledThreeBetPreflop"].ToString());
                int RaisedThreeBetPreflop = int.Parse(GeneralData.Rows[0]["RaisedThreeBetPreflop"].ToString());
                int FoldedToThreeBetPreflop = int.Parse(GeneralData.Rows[0]["FoldedToThreeBetPreflop"].ToString());
                int FacedFourBetPreflop = int.Parse(GeneralData.Rows[0]["FacedFourBetPreflop"].ToString());
                int CalledFourBetPreflop = int.Parse(GeneralData.Rows[0]["CalledFourBetPreflop"].ToString());
                int RaisedFourBetPreflop = int.Parse(GeneralData.Rows[0]["RaisedFourBetPreflop"].ToString());
                int FoldedToFourBetPreflop = int.Parse(GeneralData.Rows[0]["FoldedToFourBetPreflop"].ToString());
                int flopContinuationBetPossible = int.Parse(GeneralData.Rows[0]["FlopContinuationBetPossible"].ToString());
                int flopContinuationBetMade = int.Parse(GeneralData.Rows[0]["FlopContinuationBetMade"].ToString());
                int turnContinuationBetPossible = int.Parse(GeneralData.Rows[0]["TurnContinuationBetPossible"].ToString());
                int turnContinuationBetMade = int.Parse(GeneralData.Rows[0]["TurnContinuationBetMade"].ToString());
                int riverContinuationBetPossible = int.Parse(GeneralData.Rows[0]["RiverContinuationBetPossible"].ToString());
                int riverContinuationBetMade = int.Parse(GeneralData.Rows[0]["RiverContinuationBetMade"].ToString());
                int facingFlopContinuationBet = int.Parse(GeneralData.Rows[0]["FacingFlopContinuationBet"].ToString());
                int calledFlopContinuationBet = int.Parse(GeneralData.Rows[0]["CalledFlopContinuationBet"].ToString());
                int raisedFlopContinuationBet = int.Parse(GeneralData.Rows[0]["RaisedFlopContinuationBet"].ToString());
                int foldedToFlopContinuationBet = int.Parse(GeneralData.Rows[0]["FoldedToFlopContinuationBet"].ToString());
                int facingTurnContinuationBet = int.Parse(GeneralData.Rows[0]["FacingTurnContinuationBet"].ToString());
                int calledTurnContinuationBet = int.Parse(GeneralData.Rows[0]["CalledTurnContinuationBet"].ToString());
                int raisedTurnContinuationBet = int.Parse(GeneralData.Rows[0]["RaisedTurnContinuationBet"].ToString());
                int foldedToTurnContinuationBet = int.Parse(GeneralData.Rows[0]["FoldedToTurnContinuationBet"].ToString());
                int facingRiverContinuationBet = int.Parse(GeneralData.Rows[0]["FacingRiverContinuationBet"].ToString());
                int calledRiverContinuationBet = int.Parse(GeneralData.Rows[0]["CalledRiverContinuationBet"].ToString());
                int raisedRiverContinuationBet = int.Parse(GeneralData.Rows[0]["RaisedRiverContinuationBet"].ToString());
                int foldedToRiverContinuationBet = int.Parse(GeneralData.Rows[0]["FoldedToRiverContinuationBet"].ToString());

                // Maps a street description to that street's counts; the keys must match the text
                // before the first dot in postflop stat names.
                Dictionary<string, StatTriggerPostFlopAction> post = new Dictionary<string, StatTriggerPostFlopAction>();
                foreach (DataRow dr in PostFlopData.Rows)
                {
                    // The street code comes from column index 1, while every other value is read
                    // by column name.
                    int i = int.Parse(dr[1].ToString());
                    // Keeps codes below 10, 24 through 29 and 34 through 40, and skips 10–23,
                    // 30–33 and anything above 40; for example, 25 is kept and 31 skipped.
                    if (!((i >= 10 && i < 24) || (i > 29 && i < 34) || i > 40))
                    {
                        StatTriggerPostFlopAction d = new StatTriggerPostFlopAction();
                        d.CheckFold = int.Parse(dr["CheckFold"].ToString());
                        d.CheckRaise = int.Parse(dr["CheckRaise"].ToString());
                        d.CheckCall = int.Parse(dr["CheckCall"].ToString());
                        d.vsBetFold = int.Parse(dr["Fold"].ToString());
                        d.vsBetRaise = int.Parse(dr["Raise"].ToString());
                        d.vsBetCall = int.Parse(dr["Call"].ToString());
                        d.BetFold = int.Parse(dr["BetFold"].ToString());
                        d.BetRaise = int.Parse(dr["BetRaise"].ToString());
                        d.BetCall = int.Parse(dr["BetCall"].ToString());
                        d.RaiseFold = int.Parse(dr["RaiseFold"].ToString());
                        d.RaiseRaise = int.Parse(dr["RaiseRaise"].ToString());
                        d.RaiseCall = int.Parse(dr["RaiseCall"].ToString());
                        d.Bets = int.Parse(dr["Bet"].ToString());
                        d.Checks = int.Parse(dr["Checks"].ToString());
                        d.BetUnopened = int.Parse(dr["BetUnopenedInPosition"].ToString());
                        d.CouldBetUnopened = int.Parse(dr["UnopenedInPosition"].ToString());
                        d.TotalBetsRaises = int.Parse(dr["TotalBets"].ToString());
                        d.TotalCalls = int.Parse(dr["TotalCalls"].ToString());
                        d.BetOrRaise = int.Parse(dr["BetOrRaise"].ToString());
                        d.Count = int.Parse(dr["Count"].ToString());
                        // Each total sums the fold, call and raise responses that followed that
                        // first action.
                        d.TotalChecks = d.CheckFold + d.CheckCall + d.CheckRaise;
                        d.TotalvsBets = d.vsBetFold + d.vsBetCall + d.vsBetRaise;
                        d.TotalBets = d.BetFold + d.BetCall + d.BetRaise;
                        d.TotalRaises = d.RaiseFold + d.RaiseCall + d.RaiseRaise;
                        // Add throws if two kept codes map to the same description, which ends the
                        // whole method with an empty result.
                        post.Add(CommonFunctions.GetStreetDescription(i), d);
                    }
                }

                // Category name mapped to its concatenated HTML lines; a category appears only if
                // at least one of its stats produced output.
                Dictionary<string, string> statTriggersList = new Dictionary<string, string>();

                // Each stat name selects an (opportunities, occurrences) pair. Names matching no
                // branch, such as a .CheckCall or .RaiseCall suffix, leave result2 empty and are
                // skipped. So do postflop names whose street is absent from post.
                foreach (StatTriggerStat stat in stats)
                {
                    string result2 = "";
                    // Exact preflop names are tested first, then the postflop suffixes, then the
                    // continuation-bet names. Each suffix includes its dot, so Flop.BetFold
                    // matches only .BetFold and not .Fold, and Flop.RaiseRaise does not match
                    // .Raise.
                    if (stat.Name == "VPIP")
                        result2 = AnalyzeStat(totalHands, VPIPHands, stat);
                    else if (stat.Name == "PFR")
                        result2 = AnalyzeStat(totalHands, PFRHands, stat);
                    else if (stat.Name == "3Bet")
                        result2 = AnalyzeStat(couldThreeBet, didThreeBet, stat);
                    else if (stat.Name == "Squeeze")
                        result2 = AnalyzeStat(couldSqueeze, didSqueeze, stat);
                    else if (stat.Name == "FoldTo3Bet")
                        result2 = AnalyzeStat(facedThreeBetPreflop, FoldedToThreeBetPreflop, stat);
                    else if (stat.Name == "Call3Bet")
                        result2 = AnalyzeStat(facedThreeBetPreflop, CalledThreeBetPreflop, stat);
                    else if (stat.Name == "Raise3Bet")
                        result2 = AnalyzeStat(facedThreeBetPreflop, RaisedThreeBetPreflop, stat);
                    else if (stat.Name == "FoldTo4Bet")
                        result2 = AnalyzeStat(FacedFourBetPreflop, FoldedToFourBetPreflop, stat);
                    else if (stat.Name == "Call4Bet")
                        result2 = AnalyzeStat(FacedFourBetPreflop, CalledFourBetPreflop, stat);
                    else if (stat.Name == "Raise4Bet")
                        result2 = AnalyzeStat(FacedFourBetPreflop, RaisedFourBetPreflop, stat);
                    else if (stat.Name.EndsWith(".Bet"))
                    {
                        // The street is everything before the first dot; for example, Turn.Bet
                        // gives Turn.
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            // Bet frequency is bets over bets plus checks: with 6 bets and 14
                            // checks, Denom is 20 and Numer is 6.
                            result2 = AnalyzeStat(post[street].Bets + post[street].Checks, post[street].Bets, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".BetInPosition"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            // Uses the unopened-in-position counts rather than all bets.
                            result2 = AnalyzeStat(post[street].CouldBetUnopened, post[street].BetUnopened, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".BetFold"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            // The denominator is every time the player bet and then faced a
                            // response, whatever that response was; the numerator is the chosen
                            // response.
                            result2 = AnalyzeStat(post[street].BetCall + post[street].BetRaise + post[street].BetFold, post[street].BetFold, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".BetRaise"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            result2 = AnalyzeStat(post[street].BetCall + post[street].BetRaise + post[street].BetFold, post[street].BetRaise, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".BetCall"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            result2 = AnalyzeStat(post[street].BetCall + post[street].BetRaise + post[street].BetFold, post[street].BetCall, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".CheckFold"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            // Check lines follow the same pattern, using all check-then-respond
                            // counts as the denominator.
                            result2 = AnalyzeStat(post[street].CheckCall + post[street].CheckRaise + post[street].CheckFold, post[street].CheckFold, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".CheckRaise"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            result2 = AnalyzeStat(post[street].CheckCall + post[street].CheckRaise + post[street].CheckFold, post[street].CheckRaise, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".Fold"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            // The plain .Fold, .Raise and .Call suffixes use the responses made
                            // when facing a bet.
                            result2 = AnalyzeStat(post[street].vsBetCall + post[street].vsBetRaise + post[street].vsBetFold, post[street].vsBetFold, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".Raise"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            result2 = AnalyzeStat(post[street].vsBetCall + post[street].vsBetRaise + post[street].vsBetFold, post[street].vsBetRaise, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".Call"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            result2 = AnalyzeStat(post[street].vsBetCall + post[street].vsBetRaise + post[street].vsBetFold, post[street].vsBetCall, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".RaiseFold"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            // Raise lines use the raise-then-respond counts as the denominator.
                            result2 = AnalyzeStat(post[street].RaiseCall + post[street].RaiseRaise + post[street].RaiseFold, post[street].RaiseFold, stat);
                        }
                    }
                    else if (stat.Name.EndsWith(".RaiseRaise"))
                    {
                        string street = stat.Name.Substring(0, stat.Name.IndexOf("."));
                        if (post.ContainsKey(street))
                        {
                            result2 = AnalyzeStat(post[street].RaiseCall + post[street].RaiseRaise + post[street].RaiseFold, post[street].RaiseRaise, stat);
                        }
                    }
                    else if (stat.Name == "FlopCBet")
                        result2 = AnalyzeStat(flopContinuationBetPossible, flopContinuationBetMade, stat);
                    else if (stat.Name == "TurnCBet")
                        result2 = AnalyzeStat(turnContinuationBetPossible, turnContinuationBetMade, stat);
                    else if (stat.Name == "RiverCBet")
                        result2 = AnalyzeStat(riverContinuationBetPossible, riverContinuationBetMade, stat);
                    else if (stat.Name == "FoldFlopCBet")
                        result2 = AnalyzeStat(facingFlopContinuationBet, foldedToFlopContinuationBet, stat);
                    else if (stat.Name == "FoldTurnCBet")
                        result2 = AnalyzeStat(facingTurnContinuationBet, foldedToTurnContinuationBet, stat);
                    else if (stat.Name == "FoldRiverCBet")
                        result2 = AnalyzeStat(facingRiverContinuationBet, foldedToRiverContinuationBet, stat);

                    // An empty string means either fewer than two opportunities or no matching
                    // range.
                    if (result2 != "")
                    {
                        if (!statTriggersList.ContainsKey(stat.Category))
                            statTriggersList.Add(stat.Category, "");
                        // Each line gets a spacer span in front, and lines accumulate in the order
                        // their stats were loaded.
                        statTriggersList[stat.Category] += "<span width=\"50\" ></span>" + result2;
                    }
                }

                foreach (KeyValuePair<string, string> kp in statTriggersList)
                {
                    // Writes the category heading in bold navy, followed by its lines, in the
                    // dictionary's enumeration order.
                    result.Append("<b><font color=\"Navy\" >" + kp.Key + "</font></b><br/>" + kp.Value);
                }



            }
            catch
            {

            }
            // Returns an empty string when any step above throws.
            return result.ToString();
        }

        /// <summary>
        /// Denom is the number of opportunities and Numer how often the action happened; call sites
        /// pass Denom first.
        /// </summary>
        private static string AnalyzeStat(int Denom, int Numer, StatTriggerStat STS)
        {
            // Fewer than two opportunities gives no output, which also keeps the divisions below
            // away from zero.
            if (Denom < 2)
                return "";
            double adjustedNumerator = 0;
            int adjustedDenominator = 0;
            // Small samples are padded up to Samplesize with imagined hands at the stat's average
            // rate. For example, Numer 3, Denom 10, Samplesize 50 and Average 20 give 3 + 40 × 0.2
            // = 11 over 50, or 22%.
            if (Denom < STS.Samplesize)
            {
                adjustedNumerator = Numer + ((STS.Samplesize - Denom) * STS.Average / 100.0);
                adjustedDenominator = STS.Samplesize;
            }
            else
            {
                // At or above Samplesize, the raw counts are used unchanged.
                adjustedNumerator = Numer;
                adjustedDenominator = Denom;
            }
            // The blended percentage is used only to choose the range; the displayed percentage is
            // the raw one, 30.0% in the example above.
            double tempFactor = adjustedNumerator * 100 / adjustedDenominator;

            // Ranges are checked in list order with both bounds inclusive, and the first match
            // wins, so where ranges overlap the earlier one is used.
            foreach (StatRange sr in STS.SRList)
            {
                // Produces the bold description, then "3 / 10 for 30.0%" in the range's color,
                // then the average to one decimal.
                if (tempFactor >= sr.MinValue && tempFactor <= sr.MaxValue)
                    return "<b>" + sr.Description + ": </b><font color=\"" + sr.RangeColor + "\">" + Numer.ToString() + " / " + Denom.ToString() + " for " + (Numer * 100.0 / Denom).ToString("0.0") + "%</font> (avg " + STS.Average.ToString("0.0") + "%)<br/>";
            }

            // A value falling in no range, including a gap between ranges, produces no line.
            return "";
        }


    }
}

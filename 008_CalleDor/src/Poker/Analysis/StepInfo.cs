/*
 * Reads and writes the step 5 section of the report XML held by ReportStore: per-street action
 * figures, advice lists, per-street detail records and a list of hands. StepInfo holds one amount
 * and one rate for each of bet, raise, call, fold and check, and also hosts the static loaders and
 * the saver. Each loader picks its root element from the isSit flag, or through
 * ReportStore.FindFilterElement when a filter is given, and then looks up child elements by names
 * taken from StringTable. The loaders swallow exceptions and return an empty list, a partial list
 * or null. SaveResults retries once after ReportStore.Reload before it logs the error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using StringTable = StringLookup.StringTable;
using PokerHand = PokerHandHistory.PokerHand;
using ConfigReader = Formatting.ConfigReader;

namespace Poker.Analysis
{
    /// <summary>
    /// Per-street action summary. LoadStep5Info fills the five amount and rate pairs from one
    /// street element by reading its children by position. SaveResults writes them back in the
    /// fixed order bet, raise, call, fold, check, which is the order those positions rely on.
    /// </summary>
    internal class StepInfo
    {
        internal int Index;
        /// <summary>
        /// LoadStep5Info rounds the amounts and rates to two decimals when it loads them, but
        /// SaveResults writes whatever values the caller set, unrounded.
        /// </summary>
        internal double BetAmount;
        internal double BetRate;
        internal int Round;
        internal double RaiseAmount;
        internal double RaiseRate;
        internal int Street;
        internal double CallAmount;
        internal double CallRate;
        internal int Seat;
        internal double FoldAmount;
        internal double FoldRate;
        internal int Rank;
        internal double CheckAmount;
        internal double CheckRate;
        internal int Priority;
        /// <summary>
        /// SaveResults writes this value as a code attribute on the street element.
        /// </summary>
        internal int Number;
        internal string Label;
        private static string step5;

        /// <summary>
        /// Only Index is set here; every other field keeps its default until a loader or caller
        /// assigns it.
        /// </summary>
        internal StepInfo(int index)
        {
            Index = index;
        }

        internal StepInfo() { }

        #region Step 5

        #region Step 5: Hands

        /// <summary>
        /// Reads hands only from the record that FindLatestRecord picks, not from the isSit or
        /// filter root. The text of each child is split on commas: the first piece stays a string
        /// in NetAmountWon, and the second is parsed with the invariant culture into cardScale, so
        /// "12.5,0.75" gives "12.5" and 0.75. A missing record, a child without a comma or an
        /// unreadable number throws, and the catch then drops every hand read so far and returns an
        /// empty list.
        /// </summary>
        internal static List<PokerHand> LoadHands()
        {
            try
            {
                List<PokerHand> hands = new List<PokerHand>();

                XmlDocument doc = ReportStore.LoadDocument();
                XmlElement latestRecord = FindLatestRecord();
                XmlElement handsElt = (XmlElement)latestRecord.GetElementsByTagName(StringTable.Get(449432))[0];

                PokerHand con;
                foreach (XmlNode handNode in handsElt.ChildNodes)
                {
                    con = new PokerHand();
                    con.NetAmountWon = handNode.InnerText.Split(',')[0];
                    con.cardScale = float.Parse(handNode.InnerText.Split(',')[1], CultureInfo.InvariantCulture);

                    hands.Add(con);
                }

                return hands;
            }
            catch (Exception)
            {
                return new List<PokerHand>();
            }
        }

        #endregion

        #region Step 5: Advices

        /// <summary>
        /// Collects the text of every child of every advice-list element anywhere under the chosen
        /// root, so the lists of all streets end up in one flat list in document order. Each text
        /// goes through ConfigReader.Normalize before it is added, while the duplicate test
        /// compares the text as it was read. Any failure, such as a missing root, returns an empty
        /// list rather than the entries found so far.
        /// </summary>
        internal static List<string> LoadAdvices(bool isSit, ReportFilter filter)
        {
            try
            {
                XmlDocument doc = ReportStore.LoadDocument();
                XmlElement rootElt = null;
                if (filter == null)
                {
                    rootElt = (XmlElement)doc.GetElementsByTagName(isSit ? StringTable.Get(449458) : StringTable.Get(449450))[0];
                }
                else
                {
                    rootElt = ReportStore.FindFilterElement(doc, filter);
                }
                XmlElement resultElt = (XmlElement)rootElt.GetElementsByTagName(StringTable.Get(449472))[0];

                List<string> advices = new List<string>();

                XmlNodeList adviceLists = rootElt.GetElementsByTagName(StringTable.Get(449486));
                foreach (XmlElement adviceList in adviceLists)
                {
                    foreach (XmlNode adviceNode in adviceList.ChildNodes)
                    {
                        if (!advices.Contains(adviceNode.InnerText)) advices.Add(ConfigReader.Normalize(adviceNode.InnerText));
                    }
                }

                return advices;
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }

        #endregion

        #region Step 5: Latest Record

        /// <summary>
        /// Scans every record element in the whole document, regardless of isSit or filter, and
        /// keeps the one whose timestamp attribute parses to the latest time. The comparison is
        /// strict, so on equal times the earlier record in document order wins. Returns null when
        /// there are no records or none of them parses, and the callers then hit a null reference
        /// inside their own catch.
        /// </summary>
        internal static XmlElement FindLatestRecord()
        {
            XmlDocument doc = ReportStore.LoadDocument();
            XmlNodeList records = doc.GetElementsByTagName(StringTable.Get(449504));
            XmlElement latest = null;
            DateTime latestTime = DateTime.MinValue;
            DateTime recordTime;

            foreach (XmlElement record in records)
            {
                try
                {
                    // DateTime.Parse uses the current culture. A missing attribute or an
                    // unreadable date throws here, and the empty catch skips only that record.
                    recordTime = DateTime.Parse(record.Attributes[StringTable.Get(449518)].Value.ToString());

                    if (latest == null || recordTime > latestTime)
                    {
                        latest = record;
                        latestTime = recordTime;
                    }
                }
                catch { }
            }

            return latest;
        }

        #endregion

        #region Step 5: Info

        // gets the step5Info object
        internal static StepInfo LoadStep5Info(int streetNum, bool isSit, ReportFilter filter,
            ref bool limitAnte, ref DateTime d1, ref DateTime d2, ref string gameTypeString, ref bool tourney, bool mostRecent)
        {
            // Reads one street either from the stored result element under the chosen root or,
            // when mostRecent is set, from the latest record in the whole document. It also copies
            // that element's limit flag, tourney flag, two dates and game type into the ref
            // arguments. Those ref arguments are written before the street is parsed, so a later
            // failure returns null but leaves them already changed.
            try
            {
                StepInfo step5Info = new StepInfo();
                XmlDocument doc = ReportStore.LoadDocument();
                // get the xmlElements
                XmlElement rootElt = null;
                if (filter == null)
                {
                    rootElt = (XmlElement)doc.GetElementsByTagName(isSit ? StringTable.Get(449538) : StringTable.Get(449530))[0];
                }
                else
                {
                    rootElt = ReportStore.FindFilterElement(doc, filter);
                }
                XmlElement xmlRes = mostRecent ? FindLatestRecord() : (XmlElement)rootElt.GetElementsByTagName(StringTable.Get(449552))[0];

                limitAnte = bool.Parse(xmlRes.Attributes[StringTable.Get(449566)].Value);
                tourney = bool.Parse(xmlRes.Attributes[StringTable.Get(449584)].Value);
                // Both dates are parsed with the current culture.
                d1 = DateTime.Parse(xmlRes.Attributes[StringTable.Get(449612)].Value);
                d2 = DateTime.Parse(xmlRes.Attributes[StringTable.Get(449628)].Value);
                gameTypeString = xmlRes.Attributes[StringTable.Get(449640)].Value;

                // The street element's name is a base tag with the street number appended. A
                // number with no matching element gives a null element, and the next line then
                // throws into the catch.
                XmlElement streetElt = (XmlElement)xmlRes.GetElementsByTagName(StringTable.Get(449660)
                    + streetNum.ToString())[0];

                // Children are read by position: 0 is bet, 1 raise, 2 call, 3 fold, 4 check. Each
                // value is rounded to two places, so 3.14159 becomes 3.14.
                step5Info.BetAmount = Math.Round(double.Parse(streetElt.ChildNodes[0].InnerText), 2);
                step5Info.RaiseAmount = Math.Round(double.Parse(streetElt.ChildNodes[1].InnerText), 2);
                step5Info.CallAmount = Math.Round(double.Parse(streetElt.ChildNodes[2].InnerText), 2);
                step5Info.FoldAmount = Math.Round(double.Parse(streetElt.ChildNodes[3].InnerText), 2);
                step5Info.CheckAmount = Math.Round(double.Parse(streetElt.ChildNodes[4].InnerText), 2);

                // Each rate is the first attribute of its child, except on the bet element, where
                // SaveResults writes the earlier rate first and the current one last.
                step5Info.BetRate = Math.Round(double.Parse(streetElt.ChildNodes[0].Attributes[streetElt.ChildNodes[0].Attributes.Count - 1].Value), 2);
                step5Info.RaiseRate = Math.Round(double.Parse(streetElt.ChildNodes[1].Attributes[0].Value), 2);
                step5Info.CallRate = Math.Round(double.Parse(streetElt.ChildNodes[2].Attributes[0].Value), 2);
                step5Info.FoldRate = Math.Round(double.Parse(streetElt.ChildNodes[3].Attributes[0].Value), 2);
                step5Info.CheckRate = Math.Round(double.Parse(streetElt.ChildNodes[4].Attributes[0].Value), 2);

                return step5Info;
            }
            catch (Exception)
            {
                // Null tells callers the street could not be read; SaveResults turns this into a
                // NaN saved bet rate.
                return null;
            }
        }
        #endregion

        #region Step 5: Justifications

        /// <summary>
        /// Builds one LeakRecord for each street from 1 to 4 out of a details element under the
        /// chosen root. Each record gets its code, its street name, the average call amount and
        /// rate, its advice texts without duplicates, and Step fixed at 5. The list is declared
        /// outside the try, so a failure on street 3 returns the records for streets 1 and 2
        /// instead of nothing.
        /// </summary>
        internal static List<LeakRecord> LoadStageDetails(bool isSit, ReportFilter filter)
        {
            List<LeakRecord> justifications = new List<LeakRecord>();
            try
            {
                XmlDocument doc = ReportStore.LoadDocument();
                XmlElement rootElt = null;
                if (filter == null)
                {
                    rootElt = (XmlElement)doc.GetElementsByTagName(isSit ? StringTable.Get(449682) : StringTable.Get(449674))[0];
                }
                else
                {
                    rootElt = ReportStore.FindFilterElement(doc, filter);
                }

                XmlElement detailsElt = (XmlElement)rootElt.GetElementsByTagName(StringTable.Get(449696))[0];
                for (int streetNum = 1; streetNum <= 4; streetNum++)
                {
                    XmlElement streetElt = (XmlElement)detailsElt.GetElementsByTagName(
                        StringTable.Get(449710)
                        + streetNum.ToString())[0];

                    LeakRecord just = new LeakRecord();
                    just.Code = int.Parse(streetElt.Attributes[StringTable.Get(449724)].Value);
                    just.SetStreet(Logger2.GetStreetName(streetNum));

                    XmlElement averageCalls = (XmlElement)streetElt.GetElementsByTagName(StringTable.Get(449748))[0];
                    // A missing attribute makes double.Parse throw, which ends the loop at this
                    // street.
                    just.AverageCallAmount = double.Parse(averageCalls.GetAttribute(StringTable.Get(449764)));
                    just.AverageCallRate = double.Parse(averageCalls.GetAttribute(StringTable.Get(449778)));

                    // Matches advice elements at any depth under the street element, not only its
                    // direct children.
                    foreach (XmlElement youElt in streetElt.GetElementsByTagName(StringTable.Get(449798)))
                    {
                        if (!just.Advices.Contains(youElt.InnerText)) just.Advices.Add(youElt.InnerText);
                    }

                    just.Step = 5;

                    justifications.Add(just);
                }
            }
            catch (Exception) { }

            return justifications;
        }

        #endregion

        #region Step 5: Save Selections
        /// <summary>
        /// Rewrites the stored result element and saves the document. It writes the header
        /// attributes, then for each of the four streets the five action figures, a code and the
        /// advice texts, then the hand list. step5Infos and allAdvices are indexed by street minus
        /// one and need at least four entries each. The whole write runs at most twice: after a
        /// first failure ReportStore.Reload is called and the write is redone from a new load, and
        /// after a second failure the exception is logged and the method returns.
        /// </summary>
        internal static void SaveResults(List<StepInfo> step5Infos, List<PokerHand> allHands,
            List<List<string>> allAdvices, bool isSit, ReportFilter filter, bool tourney, DateTime d1, DateTime d2, string gameTypeString, bool limitAnte)
        {
            for (int attempts = 1; attempts <= 2; attempts++)
            {
                try
                {
                    if (filter != null) ReportStore.SelectFilter(filter);
                    XmlDocument doc = ReportStore.LoadDocument();
                    XmlElement rootElt = null;
                    if (filter == null)
                    {
                        rootElt = (XmlElement)doc.GetElementsByTagName(isSit ? StringTable.Get(449822) : StringTable.Get(449814))[0];
                    }
                    else
                    {
                        rootElt = ReportStore.FindFilterElement(doc, filter);
                    }
                    XmlElement resultElt = (XmlElement)rootElt.GetElementsByTagName(StringTable.Get(449836))[0];

                    // The header values are written with plain ToString, so the save time and both
                    // dates use the current culture's format.
                    resultElt.Attributes[StringTable.Get(449850)].Value = DateTime.Now.ToString();
                    resultElt.Attributes[StringTable.Get(449862)].Value = tourney.ToString();

                    resultElt.Attributes[StringTable.Get(449880)].Value = limitAnte.ToString();

                    resultElt.Attributes[StringTable.Get(449908)].Value = d1.ToString();
                    resultElt.Attributes[StringTable.Get(449924)].Value = d2.ToString();
                    resultElt.Attributes[StringTable.Get(449936)].Value = gameTypeString.ToString();
                    for (int streetNum = 1; streetNum <= 4; streetNum++)
                    {
                        XmlElement step5Elt = (XmlElement)resultElt.GetElementsByTagName(StringTable.Get(449956)
                            + streetNum.ToString())[0];
                        // Clearing the inner XML drops the street's old children but keeps its
                        // attributes. A null entry leaves the street empty and skips its code and
                        // figures.
                        step5Elt.InnerXml = "";
                        StepInfo step5Info = step5Infos[streetNum - 1];
                        if (step5Info == null) continue;

                        XmlAttribute justificationCode = doc.CreateAttribute(StringTable.Get(449970));
                        justificationCode.Value = step5Info.Number.ToString();
                        step5Elt.Attributes.Append(justificationCode);

                        XmlElement betElt = doc.CreateElement(StringTable.Get(449994));
                        betElt.InnerText = step5Info.BetAmount.ToString();
                        step5Elt.AppendChild(betElt);

                        // The saved rate attribute is appended before the current rate, so the
                        // current rate ends up last, which is the position LoadStep5Info reads the
                        // bet rate from.
                        XmlAttribute savedBetRate = doc.CreateAttribute(StringTable.Get(450010));
                        betElt.Attributes.Append(savedBetRate);

                        bool ldbFound = false;
                        string ldbPath = null;
                        DateTime time = System.DateTime.Now;
                        // Reads back the stored bet rate for this street. The ref arguments are
                        // throwaway locals: one bool is passed for both flags and one DateTime for
                        // both dates. NaN is stored when the read fails.
                        StepInfo ldb = LoadStep5Info(
                            streetNum, isSit, filter, ref ldbFound, ref time, ref time, ref ldbPath, ref ldbFound, false);

                        if (ldb != null) savedBetRate.Value = ldb.BetRate.ToString();
                        else savedBetRate.Value = double.NaN.ToString();

                        XmlAttribute betRate = doc.CreateAttribute(StringTable.Get(450030));
                        betRate.Value = step5Info.BetRate.ToString();
                        betElt.Attributes.Append(betRate);

                        XmlElement raiseElt = doc.CreateElement(StringTable.Get(450044));
                        raiseElt.InnerText = step5Info.RaiseAmount.ToString();
                        step5Elt.AppendChild(raiseElt);

                        XmlAttribute raiseRate = doc.CreateAttribute(StringTable.Get(450064));
                        raiseRate.Value = step5Info.RaiseRate.ToString();
                        raiseElt.Attributes.Append(raiseRate);

                        XmlElement callElt = doc.CreateElement(StringTable.Get(450078));
                        callElt.InnerText = step5Info.CallAmount.ToString();
                        step5Elt.AppendChild(callElt);

                        XmlAttribute callRate = doc.CreateAttribute(StringTable.Get(450100));
                        callRate.Value = step5Info.CallRate.ToString();
                        callElt.Attributes.Append(callRate);

                        XmlElement foldElt = doc.CreateElement(StringTable.Get(450114));
                        foldElt.InnerText = step5Info.FoldAmount.ToString();
                        step5Elt.AppendChild(foldElt);

                        XmlAttribute foldRate = doc.CreateAttribute(StringTable.Get(450134));
                        foldRate.Value = step5Info.FoldRate.ToString();
                        foldElt.Attributes.Append(foldRate);

                        XmlElement checkElt = doc.CreateElement(StringTable.Get(450148));
                        checkElt.InnerText = step5Info.CheckAmount.ToString();
                        step5Elt.AppendChild(checkElt);

                        XmlAttribute checkRate = doc.CreateAttribute(StringTable.Get(450170));
                        checkRate.Value = step5Info.CheckRate.ToString();
                        checkElt.Attributes.Append(checkRate);

                        // Appending an element that is already in the tree moves it, so each
                        // street ends up as the last child of the result element, in street order.
                        resultElt.AppendChild(step5Elt);

                        XmlElement youns = ReportStore.GetOrCreateElement(doc, step5Elt, StringTable.Get(450184), true);
                        // Every advice gets the same fixed type attribute value. The texts are
                        // written in list order, without removing duplicates.
                        foreach (string justification in allAdvices[streetNum - 1])
                        {
                            XmlElement youIndiv = doc.CreateElement(StringTable.Get(450202));
                            XmlAttribute youType = doc.CreateAttribute(StringTable.Get(450218));
                            youType.Value = StringTable.Get(450234);
                            youIndiv.Attributes.Append(youType);
                            youIndiv.InnerText = justification.ToString();
                            youns.AppendChild(youIndiv);
                        }
                    }
                    // Each hand's text joins NetAmountWon and cardScale with a separator taken
                    // from StringTable. cardScale is formatted with the invariant culture, the
                    // same culture LoadHands parses with.
                    XmlElement allHandsHolder = ReportStore.GetOrCreateElement(doc, resultElt, StringTable.Get(450240), true);
                    foreach (PokerHand con in allHands)
                    {
                        XmlElement handElt = doc.CreateElement(StringTable.Get(450258));
                        handElt.InnerText = con.NetAmountWon.ToString() + StringTable.Get(450270) + con.cardScale.ToString(CultureInfo.InvariantCulture);
                        allHandsHolder.AppendChild(handElt);
                    }
                    ReportStore.SaveDocument(doc);
                }
                catch (Exception e)
                {
                    // On the first failure the store is reloaded and the loop retries the whole
                    // write. The break below is reached only after a successful save.
                    if (attempts == 2) CalleDor.Container.Logger.LogError(e.ToString());
                    else ReportStore.Reload();
                    continue;
                }
                break;
            }
        }
        #endregion

        /// <summary>
        /// Plain static accessor over the shared step5 field.
        /// </summary>
        public static string Step5 { get => step5; set => step5 = value; }
        #endregion
    }
}

/*
 * Reads, writes and ranks per-cycle seat records kept in the XML configuration. Each seat is an
 * element whose first attribute is its numeric Id and whose second attribute holds four
 * comma-separated numbers in the order Delta, LowerBound, UpperBound, Extra. SaveSeat writes that
 * layout and FindSeat parses it back. Both pick the section the same way: a tag chosen by msFile
 * when no BreachRecord is given, otherwise the entry from ConfigXml.FindEntry. BuildCandidates
 * reads candidate lists from a separate encrypted file, looks up each listed Id through FindSeat,
 * filters and sums the Deltas, and returns the surviving texts sorted by that sum.
 */
using BreachReports;
using Configuration;
using DataReports;
using Localization;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
namespace Advisor.Seats
{
    internal class Seat
    {
        /// <summary>
        /// Parameters map crosswise onto fields: winRatio goes to Delta, lostRatio to Extra,
        /// win_period to LowerBound and lost_period to UpperBound. Callers must pass arguments in
        /// this order, not in the stored order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Seat(int cycleId, double winRatio, double lostRatio, double win_period, double lost_period, List<StatisticsRecord> allHands)
        {
            this.Id = cycleId;
            this.Delta = winRatio;
            this.LowerBound = win_period;
            this.UpperBound = lost_period;
            this.Extra = lostRatio;

            this.hands = allHands;
        }

        internal int Id;

        /// <summary>
        /// BuildCandidates accepts only negative values here. A candidate listing any seat whose
        /// Delta is zero or above is rejected.
        /// </summary>
        internal double Delta;

        internal double Extra;

        internal double LowerBound;

        internal double UpperBound;

        private List<StatisticsRecord> hands;

        /// <summary>
        /// Returns the seat with the given Id, or null when no element matches. Any exception also
        /// yields null, such as a missing section, an element with fewer than two attributes, or
        /// fewer than four numbers. Callers therefore cannot tell a missing seat from a broken
        /// file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Seat FindSeat(int cycleid, bool msFile, BreachRecord currentActionType)
        {
            try
            {
                XmlDocument document = ConfigXml.LoadDocument();
                XmlElement xmlElement;
                if (currentActionType == null)
                {
                    xmlElement = (XmlElement)document.GetElementsByTagName(msFile ? StringTable.Get(675772) : StringTable.Get(675764))[0];
                }
                else
                {
                    xmlElement = ConfigXml.FindEntry(document, currentActionType);
                }
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675786))[0];
                foreach (object obj in xmlElement2.ChildNodes)
                {
                    XmlNode xmlNode = (XmlNode)obj;
                    string[] array = xmlNode.Attributes[1].Value.ToString().Split(new char[]
                    {
                        ','
                    });
                    // Values are parsed with the invariant culture and rounded to two decimals on
                    // read, so a saved Delta of -0.4567 comes back as -0.46.
                    double num = Math.Round(double.Parse(array[0], CultureInfo.InvariantCulture), 2);
                    double num2 = Math.Round(double.Parse(array[1], CultureInfo.InvariantCulture), 2);
                    double num3 = Math.Round(double.Parse(array[2], CultureInfo.InvariantCulture), 2);
                    double num4 = Math.Round(double.Parse(array[3], CultureInfo.InvariantCulture), 2);
                    // For a stored value "-0.5,1,2,3" this call yields Delta -0.5, LowerBound 1,
                    // UpperBound 2 and Extra 3.
                    Seat seat = new Seat(int.Parse(xmlNode.Attributes[0].Value), num, num4, num2, num3, new List<StatisticsRecord>());
                    // Elements are parsed in document order until one matches. A malformed earlier
                    // element throws and ends the search with null, and with duplicate Ids the
                    // first one wins.
                    if (seat.Id == cycleid)
                    {
                        return seat;
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the text of each candidate whose listed seats all exist, all have negative Delta
        /// and all meet the threshold attributes. Results are ordered by the sum of those Deltas,
        /// lowest first. Any exception returns an empty list, dropping candidates already
        /// collected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> BuildCandidates(bool msFile, BreachRecord currentActionType)
        {
            try
            {
                List<object[]> list = new List<object[]>();
                // Candidates come from an encrypted file under the application directory, not from
                // the document ConfigXml.LoadDocument returns. The decrypted text is parsed as
                // XML.
                string text = Registration.RegistrationState.AppDirectory + StringTable.Get(675800);
                text = SecureConfig.EncryptedConfig.DecryptFile(text, SecureConfig.EncryptedConfig.EncryptionKey);
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(text);
                XmlElement xmlElement = ConfigXml.FindMatchingElement(xmlDocument);
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675826))[0];
                foreach (object obj in xmlElement2.ChildNodes)
                {
                    // The first attribute lists seat Ids separated by commas. An Id that is not an
                    // integer throws and empties the whole result.
                    string[] array = ((XmlElement)obj).Attributes[0].Value.Split(new char[]
                    {
                        ','
                    });
                    bool flag = true;
                    double num = 0.0;
                    bool flag2 = true;
                    string text2 = "";
                    foreach (string value in array)
                    {
                        text2 = text2 + StringTable.Get(675854) + value + StringTable.Get(675872);
                        // Each Id makes its own FindSeat call, which loads the configuration
                        // document again.
                        Seat seat = Seat.FindSeat(int.Parse(value), msFile, currentActionType);
                        if (seat == null || seat.Delta >= 0.0)
                        {
                            flag = false;
                            break;
                        }
                        foreach (object obj2 in ((XmlElement)obj).Attributes)
                        {
                            XmlAttribute xmlAttribute = (XmlAttribute)obj2;
                            if (xmlAttribute.Name.Equals(StringTable.Get(675880)) || xmlAttribute.Name.Equals(StringTable.Get(675890)))
                            {
                                // The first character sets the direction and the rest is the
                                // threshold. With the prefix the seat value must not exceed the
                                // threshold; without it the value must not fall below it. For
                                // threshold 1.5, a value of 2 fails with the prefix and 1 fails
                                // without it.
                                bool flag3 = xmlAttribute.Value.StartsWith(StringTable.Get(675902));
                                double num2 = double.Parse(xmlAttribute.Value.Substring(1));
                                double num3 = xmlAttribute.Name.Equals(StringTable.Get(675908)) ? seat.LowerBound : seat.UpperBound;
                                if ((flag3 && num3 > num2) || (!flag3 && num3 < num2))
                                {
                                    flag2 = false;
                                    break;
                                }
                            }
                        }
                        if (!flag2)
                        {
                            break;
                        }
                        // Reached only after the seat passed both checks. For two seats with
                        // Deltas -0.5 and -0.2, num ends at -0.7.
                        num += seat.Delta;
                    }
                    if (flag && flag2)
                    {
                        // If the text ends with that marker, its last two characters are removed.
                        // The text is then closed and followed by the candidate's named attribute,
                        // and a missing attribute throws.
                        if (text2.EndsWith(StringTable.Get(675918)))
                        {
                            text2 = text2.Substring(0, text2.Length - 2);
                        }
                        text2 += StringTable.Get(675926);
                        string text3 = ((XmlElement)obj).Attributes[StringTable.Get(675934)].Value;
                        list.Add(new object[]
                        {
                            num,
                            text2 + text3
                        });
                    }
                }
                // Selection sort on the summed Delta, ascending: a sum of -0.7 sorts before -0.3.
                // Because elements are swapped, equal sums may not keep file order.
                for (int i = 0; i < list.Count - 1; i++)
                {
                    int j = i;
                    for (int k = i + 1; k < list.Count; k++)
                    {
                        if ((double)list[k][0] < (double)list[j][0])
                        {
                            j = k;
                        }
                    }
                    if (j != i)
                    {
                        object[] array2 = list[j];
                        list[j] = list[i];
                        list[i] = array2;
                    }
                }
                List<string> list2 = new List<string>();
                foreach (object[] array3 in list)
                {
                    list2.Add(array3[1].ToString());
                }
                return list2;
            }
            catch (Exception)
            {
            }
            return new List<string>();
        }

        /// <summary>
        /// Updates the seat whose first attribute equals the Id, or appends a new seat element. It
        /// makes two attempts, recreating the default document after a first failure from a file
        /// that no longer parses; any other failure is rethrown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveSeat(Seat cInfo, bool msFile, BreachRecord currentActionType)
        {
            for (int i = 1; i <= 2; i++)
            {
                try
                {
                    // AddEntry runs before loading on every attempt, so the retry repeats it
                    // against the recreated document.
                    if (currentActionType != null)
                    {
                        ConfigXml.AddEntry(currentActionType);
                    }
                    XmlDocument document = ConfigXml.LoadDocument();
                    XmlElement xmlElement;
                    if (currentActionType == null)
                    {
                        xmlElement = (XmlElement)document.GetElementsByTagName(msFile ? StringTable.Get(675958) : StringTable.Get(675950))[0];
                    }
                    else
                    {
                        xmlElement = ConfigXml.FindEntry(document, currentActionType);
                    }
                    XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675972))[0];
                    XmlElement xmlElement3 = null;
                    // Ids are compared as text, so a stored "07" does not match Id 7. Only the
                    // first match is updated.
                    foreach (object obj in xmlElement2.ChildNodes)
                    {
                        XmlNode xmlNode = (XmlNode)obj;
                        if (xmlNode.Attributes[0].Value.Equals(cInfo.Id.ToString()))
                        {
                            xmlElement3 = (XmlElement)xmlNode;
                            break;
                        }
                    }
                    if (xmlElement3 == null)
                    {
                        xmlElement3 = document.CreateElement(StringTable.Get(675986));
                        XmlAttribute xmlAttribute = document.CreateAttribute(StringTable.Get(676002));
                        xmlAttribute.Value = cInfo.Id.ToString();
                        xmlElement3.Attributes.Append(xmlAttribute);
                        XmlAttribute xmlAttribute2 = document.CreateAttribute(StringTable.Get(676010));
                        // Values are written unrounded with the invariant culture, in the order
                        // FindSeat expects. FindSeat splits on ',', so the joining strings must
                        // give that separator for the seat to read back.
                        xmlAttribute2.Value = string.Concat(new string[]
                        {
                            cInfo.Delta.ToString(CultureInfo.InvariantCulture),
                            StringTable.Get(676032),
                            cInfo.LowerBound.ToString(CultureInfo.InvariantCulture),
                            StringTable.Get(676038),
                            cInfo.UpperBound.ToString(CultureInfo.InvariantCulture),
                            StringTable.Get(676044),
                            cInfo.Extra.ToString(CultureInfo.InvariantCulture)
                        });
                        xmlElement3.Attributes.Append(xmlAttribute2);
                        xmlElement2.AppendChild(xmlElement3);
                    }
                    else
                    {
                        XmlAttribute xmlAttribute3 = xmlElement3.Attributes[1];
                        xmlAttribute3.Value = string.Concat(new string[]
                        {
                            cInfo.Delta.ToString(CultureInfo.InvariantCulture),
                            StringTable.Get(676050),
                            cInfo.LowerBound.ToString(CultureInfo.InvariantCulture),
                            StringTable.Get(676056),
                            cInfo.UpperBound.ToString(CultureInfo.InvariantCulture),
                            StringTable.Get(676062),
                            cInfo.Extra.ToString(CultureInfo.InvariantCulture)
                        });
                    }
                    ConfigXml.SaveDocument(document);
                    break;
                }
                catch (Exception ex)
                {
                    if (i == 2 || !(ex is XmlException))
                    {
                        throw ex;
                    }
                    // The loop then repeats the whole write on the fresh document; the in-memory
                    // document from the failed attempt is discarded.
                    ConfigXml.CreateDefaultDocument();
                }
            }
        }
    }
}

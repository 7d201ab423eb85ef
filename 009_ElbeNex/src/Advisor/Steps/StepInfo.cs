/*
 * Reads and writes step data and a single value in the XML configuration. The section is chosen by
 * a tag selected with msFlag when no BreachRecord is given, otherwise through ConfigXml.FindEntry.
 * WriteSteps replaces one step element's content with group elements holding HandSummary name,
 * value and percent entries, followed by advice elements. LoadStep reads one group back into a
 * StepInfo, and ReadSortedNames returns a step's matching texts ordered by a numeric attribute.
 * The readers swallow every exception and return null or empty results, while the writers make two
 * attempts and rethrow otherwise.
 */
using BreachReports;
using Configuration;
using HandSummaryModel;
using ElbeNex;
using Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
namespace Advisor.Steps
{
    internal class StepInfo
    {
        /// <summary>
        /// WriteSteps uses only the first item's StepName. It becomes the section's first attribute
        /// and, after a text replacement, the tag of the element whose content is replaced.
        /// </summary>
        internal string StepName;

        /// <summary>
        /// Set to an empty list by the constructor, so even a StepInfo returned after a failed load
        /// has a usable list.
        /// </summary>
        internal List<HandSummary> Entries;

        internal string GroupName;

        /// <summary>
        /// Returns the first attribute of the first matching descendant in the section. Any
        /// exception returns null, such as a missing section or an element without attributes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReadValue(bool msFlag, BreachRecord currentActionType)
        {
            try
            {
                XmlDocument document = ConfigXml.LoadDocument();
                XmlElement xmlElement;
                if (currentActionType == null)
                {
                    xmlElement = (XmlElement)document.GetElementsByTagName(msFlag ? StringTable.Get(675222) : StringTable.Get(675214))[0];
                }
                else
                {
                    xmlElement = ConfigXml.FindEntry(document, currentActionType);
                }
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675236))[0];
                return xmlElement2.Attributes[0].Value;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Writes the value in two attempts. If the first attempt fails because the file no longer
        /// parses, the default document is recreated and the write is tried once more. Any other
        /// failure, and a failure on the second attempt, is rethrown to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteValue(bool msFlag, string allinDefaultValue, BreachRecord currentActionType)
        {
            for (int i = 1; i <= 2; i++)
            {
                try
                {
                    if (currentActionType != null)
                    {
                        ConfigXml.AddEntry(currentActionType);
                    }
                    XmlDocument document = ConfigXml.LoadDocument();
                    XmlElement xmlElement;
                    if (currentActionType == null)
                    {
                        xmlElement = (XmlElement)document.GetElementsByTagName(msFlag ? StringTable.Get(675258) : StringTable.Get(675250))[0];
                    }
                    else
                    {
                        xmlElement = ConfigXml.FindEntry(document, currentActionType);
                    }
                    XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675272))[0];
                    // Only the first attribute is overwritten, chosen by position, which is the
                    // same position ReadValue reads.
                    xmlElement2.Attributes[0].Value = allinDefaultValue;
                    ConfigXml.SaveDocument(document);
                    break;
                }
                catch (Exception ex)
                {
                    if (i == 2 || !(ex is XmlException))
                    {
                        throw ex;
                    }
                    ConfigXml.CreateDefaultDocument();
                }
            }
        }

        /// <summary>
        /// Applies the same text replacement to actionStr that WriteSteps applies to StepName. An
        /// actionStr equal to a written StepName therefore finds the element WriteSteps filled, and
        /// infoStr selects a group by its GroupName.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StepInfo LoadStep(string actionStr, string infoStr, bool msFlag, BreachRecord currentActionType)
        {
            try
            {
                StepInfo Actioninfo = new StepInfo();
                XmlDocument document = ConfigXml.LoadDocument();
                XmlElement xmlElement;
                if (currentActionType == null)
                {
                    xmlElement = (XmlElement)document.GetElementsByTagName(msFlag ? StringTable.Get(675294) : StringTable.Get(675286))[0];
                }
                else
                {
                    xmlElement = ConfigXml.FindEntry(document, currentActionType);
                }
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675308))[0];
                XmlElement xmlElement3 = (XmlElement)xmlElement2.GetElementsByTagName(actionStr.Replace(StringTable.Get(675322), StringTable.Get(675328)))[0];
                XmlElement xmlElement4 = (XmlElement)xmlElement3.GetElementsByTagName(infoStr)[0];
                // Children are read in order, and reading stops at the first child whose
                // lowercased name equals the stop tag. Children after it are ignored.
                foreach (object obj in xmlElement4.ChildNodes)
                {
                    XmlNode xmlNode = (XmlNode)obj;
                    if (xmlNode.Name.ToLower().Equals(StringTable.Get(675334)))
                    {
                        break;
                    }
                    HandSummary summary = new HandSummary();
                    // Each child needs a name node first and a value node second. Value is rounded
                    // to two decimals (12.3456 gives 12.35), and Percent, read only when the value
                    // node has an attribute, is rounded to one (33.333 gives 33.3).
                    summary.Name = xmlNode.ChildNodes[0].InnerText;
                    summary.Value = Math.Round(double.Parse(xmlNode.ChildNodes[1].InnerText), 2);
                    if (xmlNode.ChildNodes[1].Attributes.Count > 0)
                    {
                        summary.Percent = Math.Round(double.Parse(xmlNode.ChildNodes[1].Attributes[0].Value), 1);
                    }
                    Actioninfo.Entries.Add(summary);
                }
                return Actioninfo;
            }
            catch (Exception)
            {
            }
            // Entries read before a failure were added to a different instance, so the fresh
            // StepInfo returned here is empty.
            return new StepInfo();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> ReadSortedNames(string actionStr, bool msFlag, BreachRecord currentActionType)
        {
            try
            {
                List<object[]> list = new List<object[]>();
                XmlDocument document = ConfigXml.LoadDocument();
                XmlElement xmlElement;
                if (currentActionType == null)
                {
                    xmlElement = (XmlElement)document.GetElementsByTagName(msFlag ? StringTable.Get(675358) : StringTable.Get(675350))[0];
                }
                else
                {
                    xmlElement = ConfigXml.FindEntry(document, currentActionType);
                }
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675372))[0];
                XmlElement xmlElement3 = (XmlElement)xmlElement2.GetElementsByTagName(actionStr.Replace(StringTable.Get(675386), StringTable.Get(675392)))[0];
                // GetElementsByTagName searches all descendants, not only direct children, so
                // matching elements at any depth are included.
                foreach (object obj in xmlElement3.GetElementsByTagName(StringTable.Get(675398)))
                {
                    XmlNode xmlNode = (XmlNode)obj;
                    // A missing or non-numeric first attribute throws, and the method then returns
                    // an empty list.
                    list.Add(new object[]
                    {
                        double.Parse(xmlNode.Attributes[0].Value),
                        xmlNode.InnerText
                    });
                }
                // Selection sort ascending: attributes 2.5, 1 and 3 return the texts in the order
                // 1, 2.5, 3. Equal keys may not keep document order.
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
                        object[] array = list[j];
                        list[j] = list[i];
                        list[i] = array;
                    }
                }
                List<string> list2 = new List<string>();
                foreach (object[] array2 in list)
                {
                    list2.Add(array2[1].ToString());
                }
                return list2;
            }
            catch (Exception)
            {
            }
            return new List<string>();
        }

        /// <summary>
        /// Every StepInfo lands under the element named from the first item's StepName, so
        /// step4Infos must not be empty. An empty list throws ArgumentOutOfRangeException, which is
        /// not an XmlException and is rethrown without a retry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSteps(List<StepInfo> step4Infos, List<object[]> allAdvices, bool msFlag, BreachRecord currentActionType)
        {
            Logger.LogAdvanced(StringTable.Get(675414));
            for (int i = 1; i <= 2; i++)
            {
                try
                {
                    if (currentActionType != null)
                    {
                        ConfigXml.AddEntry(currentActionType);
                    }
                    XmlDocument document = ConfigXml.LoadDocument();
                    XmlElement xmlElement;
                    if (currentActionType == null)
                    {
                        xmlElement = (XmlElement)document.GetElementsByTagName(msFlag ? StringTable.Get(675484) : StringTable.Get(675476))[0];
                    }
                    else
                    {
                        xmlElement = ConfigXml.FindEntry(document, currentActionType);
                    }
                    Logger.LogAdvanced(StringTable.Get(675498) + xmlElement.OuterXml.ToString());
                    XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(StringTable.Get(675524))[0];
                    xmlElement2.Attributes[0].Value = step4Infos[0].StepName;
                    XmlElement xmlElement3 = (XmlElement)xmlElement2.GetElementsByTagName(step4Infos[0].StepName.Replace(StringTable.Get(675538), StringTable.Get(675544)))[0];
                    // Clearing InnerText removes every existing child, so earlier groups and
                    // advice are replaced rather than added to.
                    xmlElement3.InnerText = "";
                    Logger.Log(StringTable.Get(675550) + step4Infos.Count);
                    foreach (StepInfo stepInfo in step4Infos)
                    {
                        Logger.Log(StringTable.Get(675574) + stepInfo.GroupName + StringTable.Get(675610));
                        XmlElement xmlElement4 = document.CreateElement(stepInfo.GroupName);
                        using (List<HandSummary>.Enumerator enumerator3 = stepInfo.Entries.GetEnumerator())
                        {
                            while (enumerator3.MoveNext())
                            {
                                HandSummary summary = enumerator3.Current;
                                // Each entry is written as a name child followed by a value child,
                                // the order LoadStep reads by index.
                                XmlElement xmlElement5 = document.CreateElement(StringTable.Get(675616));
                                XmlElement xmlElement6 = document.CreateElement(StringTable.Get(675628));
                                xmlElement6.InnerText = summary.Name;
                                xmlElement5.AppendChild(xmlElement6);
                                XmlElement xmlElement7 = document.CreateElement(StringTable.Get(675642));
                                xmlElement7.InnerText = summary.Value.ToString();
                                xmlElement5.AppendChild(xmlElement7);
                                XmlAttribute xmlAttribute = document.CreateAttribute(StringTable.Get(675658));
                                // Percent is Count as a share of Total: Count 3 and Total 12 give
                                // 25.
                                xmlAttribute.Value = (summary.Count * 100.0 / summary.Total).ToString();
                                xmlElement7.Attributes.Append(xmlAttribute);
                                Logger.LogAdvanced(StringTable.Get(675672) + xmlElement5.InnerXml);
                                xmlElement4.AppendChild(xmlElement5);
                            }
                        }
                        xmlElement3.AppendChild(xmlElement4);
                    }
                    // Advice elements follow the groups in the same step element. Item [0] of each
                    // array becomes the attribute and item [1] the text.
                    foreach (object[] array in allAdvices)
                    {
                        XmlElement xmlElement8 = document.CreateElement(StringTable.Get(675688));
                        XmlAttribute xmlAttribute2 = document.CreateAttribute(StringTable.Get(675704));
                        xmlAttribute2.Value = array[0].ToString();
                        xmlElement8.Attributes.Append(xmlAttribute2);
                        xmlElement8.InnerText = array[1].ToString();
                        xmlElement3.AppendChild(xmlElement8);
                    }
                    Logger.LogAdvanced(StringTable.Get(675720));
                    ConfigXml.SaveDocument(document);
                    break;
                }
                catch (Exception ex)
                {
                    Logger.LogAdvanced(ex.ToString());
                    if (i == 2 || !(ex is XmlException))
                    {
                        throw ex;
                    }
                    ConfigXml.CreateDefaultDocument();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StepInfo()
        {
            Entries = new List<HandSummary>();
        }
    }
}

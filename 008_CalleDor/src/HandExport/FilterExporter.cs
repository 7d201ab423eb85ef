/*
 * Saves and restores filter results in the XML report document supplied by ReportStore.
 * ExportFilters finds or creates a root element for the hero flag or the given position, stamps it
 * with the current date and time, clears its children and writes the settings followed by four
 * indexed groups of filter entries before saving. LoadFilters reads that same layout back into
 * four lists, from the chosen root or from the most recently stamped element that
 * FindLatestElement picks. BuildLeaks turns stored filters with negative deviation into LeakRecord
 * objects, which ExportFilters searches through FindLeak to fill each filter's PreviousDeviation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using AFy9ypRxdhDHY81lq77;
using PokerHandHistory;

namespace HandExport
{
	internal class FilterExporter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ExportFilters(List<List<FilterData>> filtersData, bool forHero, bool forOpponent, ReportFilter pos, bool filterOnlyWhenButtonIsPartOfData, DateTime fromDate, DateTime toDate, string otherTrackerTag, bool includeNotCheckedStats)
		{
			// Any exception during the export is caught and discarded, and the method simply
			// returns.
			try
			{
				XmlDocument xmlDocument = ReportStore.LoadDocument();
				// Passing true for createIfNotExists makes FindRootElement create the root under
				// the hero or position element when it is absent.
				XmlElement xmlElement = FindRootElement(xmlDocument, forHero, pos, true);
				XmlAttribute xmlAttribute;
				// The stamp attribute is appended when missing and reused otherwise; either way it
				// receives the short date and short time joined by a looked-up separator.
				if (xmlElement.Attributes[StringLookup.StringTable.Get(450276)] == null)
				{
					xmlAttribute = xmlDocument.CreateAttribute(StringLookup.StringTable.Get(450288));
					xmlElement.Attributes.Append(xmlAttribute);
				}
				else
				{
					xmlAttribute = xmlElement.Attributes[StringLookup.StringTable.Get(450300)];
				}
				xmlAttribute.Value = DateTime.Now.ToShortDateString() + StringLookup.StringTable.Get(450312) + DateTime.Now.ToShortTimeString();
				// Clearing InnerXml removes all earlier child elements, so each export replaces
				// the stored content; attributes on the root itself, including the stamp, stay.
				xmlElement.InnerXml = "";
				// Each setting becomes a child element with a name attribute and a value attribute
				// holding the value's ToString text; a bool, for example, is written as "True" or
				// "False".
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450318), StringLookup.StringTable.Get(450336), forHero);
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450352), StringLookup.StringTable.Get(450370), forOpponent);
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450386), StringLookup.StringTable.Get(450404), filterOnlyWhenButtonIsPartOfData);
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450422), StringLookup.StringTable.Get(450440), fromDate);
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450456), StringLookup.StringTable.Get(450474), toDate);
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450486), StringLookup.StringTable.Get(450504), otherTrackerTag);
				AppendValueElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450524), StringLookup.StringTable.Get(450542), includeNotCheckedStats);
				XmlElement parent = ReportStore.AppendElement(xmlDocument, xmlElement, StringLookup.StringTable.Get(450570));
				// Uses the same hero flag and position as the export, so stat keys are matched
				// against filters stored under this same root.
				List<LeakRecord> list = BuildLeaks(forHero, pos);
				// Exactly four groups, indexes 0 to 3, are written. filtersData needs at least
				// four lists; otherwise the indexer throws, the catch swallows it, and the save is
				// skipped.
				for (int i = 0; i <= 3; i++)
				{
					// Each group element stores its index as its value, which LoadFilters later
					// matches through FindChildByValue.
					XmlElement parent2 = AppendValueElement(xmlDocument, parent, StringLookup.StringTable.Get(450602), StringLookup.StringTable.Get(450618), i);
					foreach (FilterData filter in filtersData[i])
					{
						XmlElement parent3 = ReportStore.AppendElement(xmlDocument, parent2, StringLookup.StringTable.Get(450632));
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450648), StringLookup.StringTable.Get(450666), filter.Name);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450686), StringLookup.StringTable.Get(450704), filter.Value);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450726), StringLookup.StringTable.Get(450744), filter.Hands.Count);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450768), StringLookup.StringTable.Get(450786), filter.Deviation);
						// When a stored leak has the same stat key, its deviation overwrites
						// PreviousDeviation on the caller's filter object before it is written;
						// otherwise the filter's own value is kept.
						if (list != null)
						{
							LeakRecord leak = FindLeak(list, filter.StatKey);
							if (leak != null)
							{
								filter.PreviousDeviation = leak.Deviation;
							}
						}
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450800), StringLookup.StringTable.Get(450818), filter.PreviousDeviation);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450838), StringLookup.StringTable.Get(450856), filter.SampleSize);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450882), StringLookup.StringTable.Get(450900), filter.StatKey);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450914), StringLookup.StringTable.Get(450932), filter.LowerBound);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450958), StringLookup.StringTable.Get(450976), filter.UpperBound);
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(450998), StringLookup.StringTable.Get(451016), filter.Description);
						// Each hand id is followed by a looked-up separator. If the text then ends
						// with the looked-up suffix, one character is cut off. With no hands, the
						// text stays empty.
						string text = "";
						foreach (PokerHand hand in filter.Hands)
						{
							text = text + hand.PokerHand_ID + StringLookup.StringTable.Get(451036);
						}
						if (text.EndsWith(StringLookup.StringTable.Get(451042)))
						{
							text = text.Substring(0, text.Length - 1);
						}
						AppendValueElement(xmlDocument, parent3, StringLookup.StringTable.Get(451048), StringLookup.StringTable.Get(451066), text);
					}
				}
				ReportStore.SaveDocument(xmlDocument);
			}
			catch (Exception)
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static LeakRecord FindLeak(List<LeakRecord> allLeaks, string pct)
		{
			foreach (LeakRecord leak in allLeaks)
			{
				if (leak.GetStatKey().Equals(pct))
				{
					return leak;
				}
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static List<LeakRecord> BuildLeaks(bool forHero, ReportFilter pos)
		{
			// The list is created outside the try, so a failure partway through returns the leaks
			// collected so far, possibly none.
			List<LeakRecord> list = new List<LeakRecord>();
			try
			{
				List<List<FilterData>> list2 = LoadFilters(forHero, pos, false);
				foreach (List<FilterData> list3 in list2)
				{
					foreach (FilterData filter in list3)
					{
						// Only negative deviations become leaks; zero and positive values are
						// skipped.
						if (filter.Deviation < 0.0)
						{
							LeakRecord item = new LeakRecord();
							item.SetStatKey(filter.StatKey);
							item.StatNames.Add(filter.Name);
							// An empty description is stored as null.
							item.Description = (filter.Description.Equals("") ? null : filter.Description);
							item.Comment = null;
							item.Deviation = filter.Deviation;
							item.PreviousDeviation = filter.PreviousDeviation;
							item.HandCount = filter.HandIds.Count;
							item.SourceType = 8;
							list.Add(item);
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static List<List<FilterData>> LoadFilters(bool forHero, ReportFilter pos, bool forAnyPosition)
		{
			// Four empty lists are added first, so indexes 0 to 3 exist even when a stored group
			// has no entries.
			List<List<FilterData>> list = new List<List<FilterData>>();
			list.Add(new List<FilterData>());
			list.Add(new List<FilterData>());
			list.Add(new List<FilterData>());
			list.Add(new List<FilterData>());
			try
			{
				XmlDocument xmlDocument = ReportStore.LoadDocument();
				// With forAnyPosition, forHero and pos are ignored; FindLatestElement loads the
				// document again through its own ReportStore.LoadDocument call.
				XmlElement xmlElement = forAnyPosition ? FindLatestElement() : FindRootElement(xmlDocument, forHero, pos, false);
				XmlElement xmlElement2 = ReportStore.GetChildElement(xmlElement, StringLookup.StringTable.Get(451092));
				for (int i = 0; i <= 3; i++)
				{
					// Each group is located by the index value that ExportFilters wrote on it.
					XmlElement xmlElement3 = ReportStore.FindChildByValue(xmlElement2, StringLookup.StringTable.Get(451124), StringLookup.StringTable.Get(451140), i);
					foreach (XmlElement xmlElement4 in xmlElement3.ChildNodes)
					{
						// double.Parse and int.Parse use the current culture. A parse failure or a
						// missing element throws into the catch below.
						FilterData item = new FilterData
						{
							Name = ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451154), StringLookup.StringTable.Get(451172)),
							Value = double.Parse(ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451192), StringLookup.StringTable.Get(451210))),
							Deviation = double.Parse(ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451232), StringLookup.StringTable.Get(451250))),
							PreviousDeviation = double.Parse(ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451264), StringLookup.StringTable.Get(451282))),
							SampleSize = int.Parse(ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451302), StringLookup.StringTable.Get(451320))),
							StatKey = ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451346), StringLookup.StringTable.Get(451364)),
							LowerBound = double.Parse(ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451378), StringLookup.StringTable.Get(451396))),
							UpperBound = double.Parse(ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451422), StringLookup.StringTable.Get(451440))),
							Description = ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451462), StringLookup.StringTable.Get(451480)),
							HandIds = new List<string>()
						};
						string text = ReportStore.ReadValue(xmlElement4, StringLookup.StringTable.Get(451500), StringLookup.StringTable.Get(451518));
						// Splitting on comma turns "12,34" into two ids. Empty text still yields
						// one id, the empty string.
						foreach (string item2 in text.Split(new char[]
						{
							','
						}))
						{
							item.HandIds.Add(item2);
						}
						list[i].Add(item);
					}
				}
			}
			catch (Exception)
			{
				// Any failure discards every partly filled list and returns null instead.
				return null;
			}
			return list;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static XmlElement AppendValueElement(XmlDocument doc, XmlElement parent, string name, string attributeName, object rawValue)
		{
			// The element is attached before its attributes are set. It is returned so callers can
			// nest further elements under it.
			XmlElement xmlElement = doc.CreateElement(name);
			parent.AppendChild(xmlElement);
			XmlAttribute xmlAttribute = doc.CreateAttribute(StringLookup.StringTable.Get(451544));
			xmlElement.Attributes.Append(xmlAttribute);
			xmlAttribute.Value = attributeName;
			XmlAttribute xmlAttribute2 = doc.CreateAttribute(StringLookup.StringTable.Get(451556));
			xmlElement.Attributes.Append(xmlAttribute2);
			// A null value is stored as an empty string.
			xmlAttribute2.Value = ((rawValue == null) ? "" : rawValue.ToString());
			return xmlElement;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static XmlElement FindRootElement(XmlDocument doc, bool forHero, ReportFilter pos, bool createIfNotExists)
		{
			try
			{
				XmlElement xmlElement;
				// Without a position, forHero chooses between two looked-up tag names and the
				// first match in the document is used; otherwise ReportStore supplies the element
				// for the position.
				if (pos == null)
				{
					xmlElement = (XmlElement)doc.GetElementsByTagName(forHero ? StringLookup.StringTable.Get(451578) : StringLookup.StringTable.Get(451570))[0];
				}
				else
				{
					xmlElement = ReportStore.GetFilterElement(doc, pos);
				}
				// When creation is not requested, the first descendant with the looked-up tag is
				// taken; if there is none, the XmlNodeList indexer yields null.
				if (createIfNotExists)
				{
					return ReportStore.GetOrCreateElement(doc, xmlElement, StringLookup.StringTable.Get(451592), false);
				}
				return (XmlElement)xmlElement.GetElementsByTagName(StringLookup.StringTable.Get(451606))[0];
			}
			catch (Exception)
			{
			}
			// Reached when a lookup or cast throws, for example on a missing element.
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static XmlElement FindLatestElement()
		{
			XmlDocument xmlDocument = ReportStore.LoadDocument();
			XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(StringLookup.StringTable.Get(451620));
			XmlElement xmlElement = null;
			// The null check lets the first parseable element win even if its stamp equals
			// MinValue.
			DateTime t = DateTime.MinValue;
			foreach (object obj in elementsByTagName)
			{
				XmlElement xmlElement2 = (XmlElement)obj;
				// Elements whose stamp attribute is missing or cannot be parsed are skipped.
				// Because of the strict comparison, a tie keeps the earlier element.
				try
				{
					DateTime t2 = DateTime.Parse(xmlElement2.Attributes[StringLookup.StringTable.Get(451634)].Value.ToString());
					if (xmlElement == null || t2 > t)
					{
						xmlElement = xmlElement2;
						t = t2;
					}
				}
				catch
				{
				}
			}
			// Null when no element had a parseable stamp.
			return xmlElement;
		}
	}
}

/*
 * Reads and writes one session's step figures, hand results and advice texts in the configuration
 * XML document that ConfigXml loads and saves. Each reader loads the document again, picks a
 * section either by the primary flag or by a breach entry, and walks tagged children. A reader
 * that fails returns an empty list or null instead of throwing. FindLatestSession chooses among
 * session elements by their date attribute; ReadHandResults always reads from it, and
 * ReadStepSummary does so when asked. SaveSession writes the same layout back: five amount
 * elements per numbered step group with the rate as first attribute, advice elements and hand
 * elements, then saves the whole document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using BreachReports;
using Configuration;
using LookupTables;
using Utilities;

namespace HandHistory {

	/// <summary>
	/// ReadStepSummary fills only the five amounts and rates, so the index fields, Number and Label
	/// keep whatever the constructor left in them.
	/// </summary>
	internal class HandSummary {

		internal int Number;
		internal double Step1Amount;
		internal double Step1Rate;
		internal int Step1Index;
		internal double Step2Amount;
		internal double Step2Rate;
		internal int Step2Index;
		internal double Step3Amount;
		internal double Step3Rate;
		internal int Step3Index;
		internal double Step4Amount;
		internal double Step4Rate;
		internal int Step4Index;
		internal double Step5Amount;
		internal double Step5Rate;
		internal int Step5Index;
		internal string Label;

		internal HandSummary(int number) {
			Number = number;
		}

		internal HandSummary() {
		}

		/// <summary>
		/// Without a breach, the primary flag picks one of two tag names and the first element with
		/// that name anywhere in the document is used; a missing tag gives null, which then fails
		/// in the callers' own lookups and lands in their catch blocks. With a breach,
		/// ConfigXml.FindEntry chooses the section and the flag is ignored.
		/// </summary>
		private static XmlElement GetSection(XmlDocument doc, bool primary, string primaryName, string otherName, BreachRecord breach) {
			if (breach == null) {
				return (XmlElement)doc.GetElementsByTagName(primary ? primaryName : otherName)[0];
			}
			return ConfigXml.FindEntry(doc, breach);
		}

		/// <summary>
		/// Each child of the latest session's hands element holds text split at commas: the first
		/// part is kept as text in NetAmountWon, and the second is parsed with the invariant
		/// culture into Top, e.g. "12.5,3" gives "12.5" and 3. No session, a child without a comma
		/// or a bad number makes the whole result empty, not partial.
		/// </summary>
		internal static List<HandResult> ReadHandResults() {
			try {
				List<HandResult> results = new List<HandResult>();
				XmlElement session = FindLatestSession();
				XmlElement hands = (XmlElement)session.GetElementsByTagName(Localization.Strings.Get(676306))[0];
				foreach (XmlNode hand in hands.ChildNodes) {
					HandResult result = new HandResult();
					result.NetAmountWon = hand.InnerText.Split(new char[] { ',' })[0];
					result.Top = float.Parse(hand.InnerText.Split(new char[] { ',' })[1], CultureInfo.InvariantCulture);
					results.Add(result);
				}
				return results;
			} catch (Exception) {
				return new List<HandResult>();
			}
		}

		/// <summary>
		/// Returns the texts of the children of the section's text element in document order,
		/// keeping only the first copy of a repeated text, e.g. A, B, A gives A, B; any failure
		/// returns an empty list.
		/// </summary>
		internal static List<string> ReadDistinctTexts(bool primary, BreachRecord breach) {
			try {
				XmlDocument doc = ConfigXml.LoadDocument();
				XmlElement section = GetSection(doc, primary, Localization.Strings.Get(676332), Localization.Strings.Get(676324), breach);
				XmlElement texts = (XmlElement)section.GetElementsByTagName(Localization.Strings.Get(676360))[0];
				List<string> result = new List<string>();
				foreach (XmlNode node in texts.ChildNodes) {
					if (!result.Contains(node.InnerText)) result.Add(node.InnerText);
				}
				return result;
			} catch (Exception) {
				return new List<string>();
			}
		}

		/// <summary>
		/// Scans every session element in the document and keeps the one with the greatest parsed
		/// date attribute. Because the test is strictly greater, the first of two equal dates wins,
		/// and the null check lets a first session dated DateTime.MinValue still be taken. Sessions
		/// whose attribute is missing or does not parse are skipped by the empty catch, and null
		/// comes back when none qualifies.
		/// </summary>
		internal static XmlElement FindLatestSession() {
			XmlDocument doc = ConfigXml.LoadDocument();
			XmlNodeList sessions = doc.GetElementsByTagName(Localization.Strings.Get(676378));
			XmlElement latest = null;
			DateTime latestDate = DateTime.MinValue;
			foreach (XmlElement session in sessions) {
				try {
					DateTime date = DateTextHelpers.ParseDate(session.Attributes[Localization.Strings.Get(676392)].Value.ToString());
					if (latest == null || date > latestDate) {
						latest = session;
						latestDate = date;
					}
				} catch {
				}
			}
			return latest;
		}

		/// <summary>
		/// Takes either the latest session or the first session element of the section, copies its
		/// attributes into the ref outputs and reads the step group named by a fixed tag plus the
		/// step number. The outputs are assigned one by one, so on a failure null is returned, but
		/// any ref values set before the failure keep their new values.
		/// </summary>
		internal static HandSummary ReadStepSummary(int step, bool primary, BreachRecord breach, ref bool enabled, ref DateTime from, ref DateTime to, ref string note, ref bool completed, bool useLatest) {
			try {
				HandSummary summary = new HandSummary();
				XmlDocument doc = ConfigXml.LoadDocument();
				XmlElement section = GetSection(doc, primary, Localization.Strings.Get(676412), Localization.Strings.Get(676404), breach);
				XmlElement session = useLatest ? FindLatestSession() : (XmlElement)section.GetElementsByTagName(Localization.Strings.Get(676426))[0];

				enabled = bool.Parse(session.Attributes[Localization.Strings.Get(676440)].Value);
				completed = bool.Parse(session.Attributes[Localization.Strings.Get(676458)].Value);
				from = DateTextHelpers.ParseDate(session.Attributes[Localization.Strings.Get(676486)].Value);
				to = DateTextHelpers.ParseDate(session.Attributes[Localization.Strings.Get(676502)].Value);
				note = session.Attributes[Localization.Strings.Get(676514)].Value;

				// The group must hold at least five child nodes in order; child k gives the amount
				// of step k from its text and the rate from its first attribute.
				XmlElement steps = (XmlElement)session.GetElementsByTagName(Localization.Strings.Get(676534) + step.ToString())[0];
				// Values are parsed with the current culture and rounded to two decimals with
				// Math.Round's default to-even rule, e.g. 12.3456 becomes 12.35 and 0.125 becomes
				// 0.12.
				summary.Step1Amount = Math.Round(double.Parse(steps.ChildNodes[0].InnerText), 2);
				summary.Step2Amount = Math.Round(double.Parse(steps.ChildNodes[1].InnerText), 2);
				summary.Step3Amount = Math.Round(double.Parse(steps.ChildNodes[2].InnerText), 2);
				summary.Step4Amount = Math.Round(double.Parse(steps.ChildNodes[3].InnerText), 2);
				summary.Step5Amount = Math.Round(double.Parse(steps.ChildNodes[4].InnerText), 2);
				summary.Step1Rate = Math.Round(double.Parse(steps.ChildNodes[0].Attributes[0].Value), 2);
				summary.Step2Rate = Math.Round(double.Parse(steps.ChildNodes[1].Attributes[0].Value), 2);
				summary.Step3Rate = Math.Round(double.Parse(steps.ChildNodes[2].Attributes[0].Value), 2);
				summary.Step4Rate = Math.Round(double.Parse(steps.ChildNodes[3].Attributes[0].Value), 2);
				summary.Step5Rate = Math.Round(double.Parse(steps.ChildNodes[4].Attributes[0].Value), 2);
				return summary;
			} catch (Exception) {
				return null;
			}
		}

		/// <summary>
		/// Adds one child whose text is the amount and whose only attribute is the rate, both
		/// formatted with the current culture; ReadStepSummary reads them back by position as text
		/// and first attribute.
		/// </summary>
		private static void AppendStep(XmlDocument doc, XmlElement parent, string elementName, double amount, string attributeName, double rate) {
			XmlElement stepElement = doc.CreateElement(elementName);
			stepElement.InnerText = amount.ToString();
			parent.AppendChild(stepElement);
			XmlAttribute rateAttribute = doc.CreateAttribute(attributeName);
			rateAttribute.Value = rate.ToString();
			stepElement.Attributes.Append(rateAttribute);
		}

		/// <summary>
		/// Writes into the section's first session element, which need not be the one
		/// FindLatestSession picks, and stamps it with the current time. step5Infos is matched by
		/// position to step groups numbered from 1, so entry 0 fills group 1; each of these groups
		/// must already exist, or the lookup gives null and the write throws.
		/// </summary>
		internal static void SaveSession(List<HandSummary> step5Infos, List<HandResult> allHands, List<string> allAdvices, bool primary, BreachRecord breach, bool enabled, DateTime from, DateTime to, string note, bool completed) {
			for (int attempt = 1; attempt <= 2; attempt++) {
				try {
					if (breach != null) ConfigXml.AddEntry(breach);
					XmlDocument doc = ConfigXml.LoadDocument();
					XmlElement section = GetSection(doc, primary, Localization.Strings.Get(676556), Localization.Strings.Get(676548), breach);
					XmlElement session = (XmlElement)section.GetElementsByTagName(Localization.Strings.Get(676570))[0];

					session.Attributes[Localization.Strings.Get(676584)].Value = DateTextHelpers.CurrentTimestamp();
					session.Attributes[Localization.Strings.Get(676596)].Value = enabled.ToString();
					session.Attributes[Localization.Strings.Get(676614)].Value = completed.ToString();
					// Dates are written in the current culture's default format and are read back
					// through DateTextHelpers.ParseDate.
					session.Attributes[Localization.Strings.Get(676642)].Value = from.ToString();
					session.Attributes[Localization.Strings.Get(676658)].Value = to.ToString();
					session.Attributes[Localization.Strings.Get(676670)].Value = note.ToString();

					for (int i = 1; i <= step5Infos.Count; i++) {
						XmlElement stepGroup = (XmlElement)session.GetElementsByTagName(Localization.Strings.Get(676690) + i.ToString())[0];
						// Clearing the text removes the group's old children, so a null entry
						// leaves its group empty.
						stepGroup.InnerText = "";
						HandSummary info = step5Infos[i - 1];
						if (info != null) {
							AppendStep(doc, stepGroup, Localization.Strings.Get(676704), info.Step1Amount, Localization.Strings.Get(676720), info.Step1Rate);
							AppendStep(doc, stepGroup, Localization.Strings.Get(676734), info.Step2Amount, Localization.Strings.Get(676754), info.Step2Rate);
							AppendStep(doc, stepGroup, Localization.Strings.Get(676768), info.Step3Amount, Localization.Strings.Get(676790), info.Step3Rate);
							AppendStep(doc, stepGroup, Localization.Strings.Get(676804), info.Step4Amount, Localization.Strings.Get(676824), info.Step4Rate);
							AppendStep(doc, stepGroup, Localization.Strings.Get(676838), info.Step5Amount, Localization.Strings.Get(676860), info.Step5Rate);
							// The group already sits in the session, so AppendChild moves it to
							// become the session's last child.
							session.AppendChild(stepGroup);
						}
					}

					XmlElement advices = ConfigXml.GetOrCreateChild(doc, session, Localization.Strings.Get(676874));
					// The advice list is replaced as a whole, and every new advice element carries
					// the same fixed attribute value.
					advices.InnerText = "";
					foreach (string advice in allAdvices) {
						XmlElement adviceElement = doc.CreateElement(Localization.Strings.Get(676892));
						XmlAttribute adviceAttribute = doc.CreateAttribute(Localization.Strings.Get(676908));
						adviceAttribute.Value = Localization.Strings.Get(676924);
						adviceElement.Attributes.Append(adviceAttribute);
						adviceElement.InnerText = advice.ToString();
						advices.AppendChild(adviceElement);
					}

					XmlElement hands = ConfigXml.GetOrCreateChild(doc, session, Localization.Strings.Get(676930));
					hands.InnerXml = "";
					foreach (HandResult hand in allHands) {
						XmlElement handElement = doc.CreateElement(Localization.Strings.Get(676948));
						// Top is formatted with the invariant culture to match the invariant parse
						// in ReadHandResults.
						handElement.InnerText = hand.NetAmountWon.ToString() + Localization.Strings.Get(676960) + hand.Top.ToString(CultureInfo.InvariantCulture);
						hands.AppendChild(handElement);
					}

					// Changes to the loaded document reach storage only here, after every part has
					// been written.
					ConfigXml.SaveDocument(doc);
				} catch (Exception ex) {
					// Only a file that no longer parses is rebuilt, discarding it, before the single
					// retry; any other failure is rethrown and leaves the stored file as it is.
					if (attempt == 2 || !(ex is XmlException)) throw;
					ConfigXml.CreateDefaultDocument();
					continue;
				}
				// Reached only after a successful save and ends the loop; the continue after a
				// rebuild skips it so that the second attempt runs.
				break;
			}
		}
	}
}

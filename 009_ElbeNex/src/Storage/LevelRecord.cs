/*
 * Stores level records, each with an id, an amount and a ratio, in the configuration XML, and each
 * record element also holds advice children that carry a numeric key. FindRecord and
 * LoadSortedTexts read from a section chosen by the primary flag or by a breach entry, and turn
 * any failure into null or an empty list. SaveRecord updates the record with a matching id or
 * appends a new one, replaces its advices and saves the document.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BreachReports;
using Configuration;

namespace Storage {

	internal class LevelRecord {

		internal int Id;
		internal double Amount;
		internal double Ratio;

		internal LevelRecord(int id, double amount, double ratio) {
			Id = id;
			Amount = amount;
			Ratio = ratio;
		}

		/// <summary>
		/// A breach entry overrides the primary flag; otherwise the first element with the chosen
		/// tag is used, or null if there is none.
		/// </summary>
		private static XmlElement GetSection(XmlDocument doc, bool primary, string primaryName, string otherName, BreachRecord breach) {
			if (breach == null) {
				return (XmlElement)doc.GetElementsByTagName(primary ? primaryName : otherName)[0];
			}
			return ConfigXml.FindEntry(doc, breach);
		}

		/// <summary>
		/// Attributes are read by position as id, amount and ratio, the order SaveRecord creates
		/// them in; the amount is rounded to two decimals and the ratio to one. The first record
		/// with the id wins, and a parse failure in any record before it ends the search with null,
		/// as no match does.
		/// </summary>
		internal static LevelRecord FindRecord(int id, bool primary, BreachRecord breach) {
			try {
				XmlDocument doc = ConfigXml.LoadDocument();
				XmlElement section = GetSection(doc, primary, Localization.Strings.Get(676076), Localization.Strings.Get(676068), breach);
				XmlElement records = (XmlElement)section.GetElementsByTagName(Localization.Strings.Get(676090))[0];
				foreach (XmlNode node in records.GetElementsByTagName(Localization.Strings.Get(676104))) {
					LevelRecord record = new LevelRecord(
						int.Parse(node.Attributes[0].Value),
						Math.Round(double.Parse(node.Attributes[1].Value), 2),
						Math.Round(double.Parse(node.Attributes[2].Value), 1)
					);
					if (record.Id == id) return record;
				}
			} catch (Exception) {
			}
			return null;
		}

		internal static List<string> LoadSortedTexts(bool primary, BreachRecord breach) {
			try {
				List<object[]> entries = new List<object[]>();
				XmlDocument doc = ConfigXml.LoadDocument();
				XmlElement section = GetSection(doc, primary, Localization.Strings.Get(676128), Localization.Strings.Get(676120), breach);
				XmlElement records = (XmlElement)section.GetElementsByTagName(Localization.Strings.Get(676142))[0];
				foreach (XmlNode record in records.GetElementsByTagName(Localization.Strings.Get(676156))) {
					foreach (XmlNode child in record.ChildNodes) {
						// Every child of every record becomes a pair of its first attribute parsed
						// as a number and its text, so advices from all records end up merged into
						// one list.
						entries.Add(new object[] { double.Parse(child.Attributes[0].Value), child.InnerText });
					}
				}

				// selection sort by the numeric key
				for (int i = 0; i < entries.Count - 1; i++) {
					// Each pass swaps the smallest remaining key into place, e.g. keys 3, 1, 2
					// become 1, 3, 2 and then 1, 2, 3; because of the swaps, texts with equal keys
					// need not keep their stored order.
					int smallest = i;
					for (int j = i + 1; j < entries.Count; j++) {
						if ((double)entries[j][0] < (double)entries[smallest][0]) smallest = j;
					}
					if (smallest != i) {
						object[] swap = entries[smallest];
						entries[smallest] = entries[i];
						entries[i] = swap;
					}
				}

				List<string> texts = new List<string>();
				foreach (object[] entry in entries) {
					texts.Add(entry[1].ToString());
				}
				return texts;
			} catch (Exception) {
				return new List<string>();
			}
		}

		/// <summary>
		/// Each advice is an array with the numeric key at index 0 and the text at index 1, the
		/// pair that LoadSortedTexts reads back.
		/// </summary>
		internal static void SaveRecord(LevelRecord record, List<object[]> allAdvices, bool primary, BreachRecord breach) {
			// A first failure from a file that no longer parses rebuilds a default document and
			// retries once; any other failure, and a second one, is rethrown.
			for (int attempt = 1; attempt <= 2; attempt++) {
				try {
					if (breach != null) ConfigXml.AddEntry(breach);
					XmlDocument doc = ConfigXml.LoadDocument();
					XmlElement section = GetSection(doc, primary, Localization.Strings.Get(676180), Localization.Strings.Get(676172), breach);
					XmlElement records = (XmlElement)section.GetElementsByTagName(Localization.Strings.Get(676194))[0];

					XmlElement recordElement = null;
					foreach (XmlNode node in records.ChildNodes) {
						// Ids are compared as text, so a stored "07" does not match id 7.
						if (node.Attributes[0].Value.Equals(record.Id.ToString())) {
							recordElement = (XmlElement)node;
							break;
						}
					}

					if (recordElement == null) {
						// A new record gets its id, amount and ratio attributes in that order,
						// because FindRecord and the update branch below address them by position.
						recordElement = doc.CreateElement(Localization.Strings.Get(676208));
						XmlAttribute idAttribute = doc.CreateAttribute(Localization.Strings.Get(676224));
						idAttribute.Value = record.Id.ToString();
						recordElement.Attributes.Append(idAttribute);
						XmlAttribute amountAttribute = doc.CreateAttribute(Localization.Strings.Get(676232));
						amountAttribute.Value = record.Amount.ToString();
						recordElement.Attributes.Append(amountAttribute);
						XmlAttribute ratioAttribute = doc.CreateAttribute(Localization.Strings.Get(676254));
						ratioAttribute.Value = record.Ratio.ToString();
						recordElement.Attributes.Append(ratioAttribute);
						records.AppendChild(recordElement);
					} else {
						// Values are stored unrounded; FindRecord rounds them only when reading.
						recordElement.Attributes[1].Value = record.Amount.ToString();
						recordElement.Attributes[2].Value = record.Ratio.ToString();
					}

					// Old advices are cleared before the full list is appended again.
					while (recordElement.HasChildNodes) recordElement.RemoveChild(recordElement.FirstChild);
					foreach (object[] advice in allAdvices) {
						XmlElement adviceElement = doc.CreateElement(Localization.Strings.Get(676274));
						XmlAttribute keyAttribute = doc.CreateAttribute(Localization.Strings.Get(676290));
						keyAttribute.Value = advice[0].ToString();
						adviceElement.Attributes.Append(keyAttribute);
						adviceElement.InnerText = advice[1].ToString();
						recordElement.AppendChild(adviceElement);
					}

					ConfigXml.SaveDocument(doc);
				} catch (Exception ex) {
					if (attempt == 2 || !(ex is XmlException)) throw;
					ConfigXml.CreateDefaultDocument();
					continue;
				}
				break;
			}
		}
	}
}

using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.Windows;
using ElbeNex;

namespace Stats
{
	internal class ProfileRecord
	{
		internal List<Options.TableOptions> StatInfos = new List<Options.TableOptions>();
		internal double Power;
		internal double Level;
		internal float Ratio;
		internal int Wins;
		internal int Losses;
		internal int Games;
		internal List<string> Tags = new List<string>();
		internal string Title;
		internal bool Enabled;
		internal static void Preload()
		{
			Configuration.ConfigXml.LoadDocument();
		}

		internal static void ReadSelection(ref int value, ref string name, bool useAlternate, BreachReports.BreachRecord record)
		{
			XmlDocument document = new XmlDocument();
			try
			{
				document = Configuration.ConfigXml.LoadDocument();
				XmlElement root;
				if (record == null)
					root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(663734) : Localization.StringTable.Get(663742))[0];
				else
					root = Configuration.ConfigXml.FindEntry(document, record);
				XmlElement selection = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(663756))[0];
				value = int.Parse(selection.Attributes[Localization.StringTable.Get(663802)].Value);
				name = selection.Attributes[Localization.StringTable.Get(663822)].Value;
			}
			catch (Exception)
			{
				// If anything fails, value falls back to 30 and name keeps whatever the caller
				// passed in.
				value = Convert.ToInt32(30.0);
			}
		}

		/// <summary>
		/// Overwrites the attribute on every matching element in the document. Any failure is
		/// swallowed and nothing is saved.
		/// </summary>
		internal static void SetAllValues(int value)
		{
			XmlDocument document = new XmlDocument();
			try
			{
				document = Configuration.ConfigXml.LoadDocument();
				foreach (XmlElement element in document.GetElementsByTagName(Localization.StringTable.Get(663844)))
				{
					element.Attributes[Localization.StringTable.Get(663890)].Value = value.ToString();
				}
				Configuration.ConfigXml.SaveDocument(document);
			}
			catch (Exception)
			{
			}
		}

		internal static void WriteTargetAttribute(string value, bool useAlternate, BreachReports.BreachRecord record)
		{
			XmlDocument document = new XmlDocument();
			try
			{
				document = Configuration.ConfigXml.LoadDocument();
				XmlElement root;
				if (record == null)
					root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(663910) : Localization.StringTable.Get(663918))[0];
				else
					root = Configuration.ConfigXml.FindEntry(document, record);
				XmlElement target = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(663932))[0];
				target.Attributes[Localization.StringTable.Get(663978)].Value = value;
				Configuration.ConfigXml.SaveDocument(document);
			}
			catch (Exception)
			{
			}
		}

		internal static List<Options.TableOptions> LoadStatInfos(bool useAlternate, BreachReports.BreachRecord record)
		{
			List<Options.TableOptions> statInfos = new List<Options.TableOptions>();
			XmlDocument document = new XmlDocument();
			try
			{
				document = Configuration.ConfigXml.LoadDocument();
				XmlElement root;
				if (record == null)
					root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(664000) : Localization.StringTable.Get(664008))[0];
				else
					root = Configuration.ConfigXml.FindEntry(document, record);
				XmlElement statsElement = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(664022))[0];
				Options.TableOptions statInfo;
				foreach (XmlElement statNode in statsElement.ChildNodes)
				{
					statInfo = new Options.TableOptions();
					statInfo.Title = statNode.Attributes[Localization.StringTable.Get(664068)].Value;
					statInfo.Limit = float.Parse(statNode.Attributes[Localization.StringTable.Get(664080)].Value);
					statInfo.DefaultLimit = float.Parse(statNode.Attributes[Localization.StringTable.Get(664094)].Value);
					// Only stats whose limit differs from the default are returned. Stats still at
					// their default are left out.
					if (!(statInfo.Limit == statInfo.DefaultLimit))
						statInfos.Add(statInfo);
				}
			}
			catch (Exception)
			{
				return new List<Options.TableOptions>();
			}
			return statInfos;
		}

		internal static void SaveStatInfos(List<Options.TableOptions> allStatInfos, bool useAlternate, int count, BreachReports.BreachRecord record)
		{
			// The retry is the same as in WriteProfile: one reset to defaults when the file no
			// longer parses, then any second failure propagates.
			for (int attempt = 1; attempt <= 2; ++attempt)
			{
				try
				{
					if (record != null)
						Configuration.ConfigXml.AddEntry(record);
					XmlDocument document = Configuration.ConfigXml.LoadDocument();
					XmlElement root;
					if (record == null)
						root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(664114) : Localization.StringTable.Get(664122))[0];
					else
						root = Configuration.ConfigXml.FindEntry(document, record);
					XmlElement statsElement = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(664136))[0];
					// The stamp is the current timestamp, then a separator, then count.
					statsElement.Attributes[Localization.StringTable.Get(664182)].Value = Utilities.DateTextHelpers.CurrentTimestamp() + Localization.StringTable.Get(664204) + count.ToString();
					statsElement.InnerText = "";
					XmlElement statElement;
					XmlAttribute titleAttribute;
					XmlAttribute defaultAttribute;
					XmlAttribute limitAttribute;
					foreach (Options.TableOptions statInfo in allStatInfos)
					{
						statElement = document.CreateElement(Localization.StringTable.Get(664210));
						titleAttribute = document.CreateAttribute(Localization.StringTable.Get(664230));
						titleAttribute.Value = statInfo.Title.ToString();
						statElement.Attributes.Append(titleAttribute);
						defaultAttribute = document.CreateAttribute(Localization.StringTable.Get(664242));
						defaultAttribute.Value = statInfo.DefaultLimit.ToString();
						statElement.Attributes.Append(defaultAttribute);
						limitAttribute = document.CreateAttribute(Localization.StringTable.Get(664262));
						limitAttribute.Value = statInfo.Limit.ToString();
						statElement.Attributes.Append(limitAttribute);
						statsElement.AppendChild(statElement);
					}
					Configuration.ConfigXml.SaveDocument(document);
				}
				catch (Exception ex)
				{
					if (attempt == 2 || !(ex is XmlException))
						throw ex;
					Configuration.ConfigXml.CreateDefaultDocument();
					continue;
				}
				break;
			}
		}

		internal static void UpdateEntryValue(string title, bool secondSection, bool alternateSection, bool useAlternate, bool value, BreachReports.BreachRecord record)
		{
			try
			{
				XmlDocument document = Configuration.ConfigXml.LoadDocument();
				XmlElement root;
				if (record == null)
					root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(664276) : Localization.StringTable.Get(664284))[0];
				else
					root = Configuration.ConfigXml.FindEntry(document, record);
				XmlElement section = !secondSection ? (XmlElement)root.GetElementsByTagName(!alternateSection ? Localization.StringTable.Get(664298) : Localization.StringTable.Get(664330))[0] : (XmlElement)root.GetElementsByTagName(!alternateSection ? Localization.StringTable.Get(664364) : Localization.StringTable.Get(664396))[0];
				XmlNodeList entries = section.GetElementsByTagName(Localization.StringTable.Get(664430));
				foreach (XmlNode entry in entries)
				{
					if (entry.ChildNodes[0].InnerText.Equals(title))
					{
						// Child 6 is the position WriteProfile uses for the description, and only
						// the first entry with a matching title is changed. The document is saved
						// even when no title matched.
						entry.ChildNodes[6].InnerText = value.ToString();
						break;
					}
				}
				Configuration.ConfigXml.SaveDocument(document);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Picks the profile whose Title parses to the latest date, out of the two fixed roots and
		/// then every named entry. Within each source the first section kind is tried before the
		/// alternate one. recordName stays null unless a named entry wins.
		/// </summary>
		internal static ProfileRecord FindBestProfile(bool secondSection, ref bool isPrimary, ref bool enabled, ref string recordName)
		{
			ProfileRecord primary = LoadProfile(false, secondSection, true, null, true);
			if (primary == null)
				primary = LoadProfile(true, secondSection, true, null, true);
			ProfileRecord secondary = LoadProfile(false, secondSection, false, null, true);
			if (secondary == null)
				secondary = LoadProfile(true, secondSection, false, null, true);
			ProfileRecord best = null;
			if (primary == null)
				best = secondary;
			else if (secondary == null)
				best = primary;
			else
				best = Utilities.DateTextHelpers.ParseDate(primary.Title) > Utilities.DateTextHelpers.ParseDate(secondary.Title) ? primary : secondary;
			recordName = null;
			List<string> names = Configuration.ConfigXml.ListNames();
			BreachReports.BreachRecord record;
			ProfileRecord candidate;
			foreach (string name in names)
			{
				record = new BreachReports.BreachRecord(name);
				if (best == null)
				{
					best = LoadProfile(false, secondSection, false, record, true);
					if (best == null)
						best = LoadProfile(true, secondSection, false, record, true);
					if (best != null)
					{
						recordName = name;
					}
				}
				else
				{
					candidate = LoadProfile(false, secondSection, false, record, true);
					if (candidate == null)
						candidate = LoadProfile(true, secondSection, false, record, true);
					if (candidate != null && Utilities.DateTextHelpers.ParseDate(candidate.Title) > Utilities.DateTextHelpers.ParseDate(best.Title))
					{
						best = candidate;
						recordName = name;
					}
				}
			}
			// A fixed-root winner counts as primary only when it is the primary one. A named
			// winner counts as primary when its name lacks the marker.
			isPrimary = best == primary || recordName != null && !recordName.Contains(Localization.StringTable.Get(664442));
			enabled = best != null && best.Enabled;
			return best;
		}

		/// <summary>
		/// Returns null when any required field is missing or fails to parse. A missing or invalid
		/// enabled attribute just leaves Enabled false.
		/// </summary>
		internal static ProfileRecord LoadProfile(bool alternateSection, bool secondSection, bool useAlternate, BreachReports.BreachRecord record, bool includeAll)
		{
			ProfileRecord profile = new ProfileRecord();
			XmlDocument document = new XmlDocument();
			XmlElement root;
			XmlElement section;
			try
			{
				document = Configuration.ConfigXml.LoadDocument();
				if (record == null)
					root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(664454) : Localization.StringTable.Get(664462))[0];
				else
					root = Configuration.ConfigXml.FindEntry(document, record);
				section = !secondSection ? (XmlElement)root.GetElementsByTagName(!alternateSection ? Localization.StringTable.Get(664476) : Localization.StringTable.Get(664508))[0] : (XmlElement)root.GetElementsByTagName(!alternateSection ? Localization.StringTable.Get(664542) : Localization.StringTable.Get(664574))[0];
				try
				{
					profile.Enabled = bool.Parse(section.Attributes[Localization.StringTable.Get(664608)].Value);
				}
				catch (Exception)
				{
				}
				profile.Title = section.GetElementsByTagName(Localization.StringTable.Get(664624))[0].InnerText;
				profile.Power = Math.Round(double.Parse(section.GetElementsByTagName(Localization.StringTable.Get(664636))[0].InnerText), 2);
				profile.Level = Math.Round(double.Parse(section.GetElementsByTagName(Localization.StringTable.Get(664660))[0].InnerText), 2);
				profile.Wins = int.Parse(section.GetElementsByTagName(Localization.StringTable.Get(664678))[0].InnerText);
				profile.Losses = int.Parse(section.GetElementsByTagName(Localization.StringTable.Get(664696))[0].InnerText);
				profile.Games = int.Parse(section.GetElementsByTagName(Localization.StringTable.Get(664732))[0].InnerText);
				profile.Ratio = float.Parse(section.GetElementsByTagName(Localization.StringTable.Get(664756))[0].InnerText);
				XmlElement statsElement = (XmlElement)section.GetElementsByTagName(Localization.StringTable.Get(664784))[0];
				Options.TableOptions statInfo;
				XmlElement shownElement;
				foreach (XmlNode statNode in statsElement.ChildNodes)
				{
					statInfo = new Options.TableOptions();
					// Stat fields are read by child position 0 through 8. This order must match
					// the order WriteProfile appends them in.
					statInfo.Title = statNode.ChildNodes[0].InnerText;
					statInfo.IsVisible = bool.Parse(statNode.ChildNodes[1].InnerText);
					statInfo.IsLocked = bool.Parse(statNode.ChildNodes[2].InnerText);
					statInfo.Limit = double.Parse(statNode.ChildNodes[3].InnerText);
					statInfo.Threshold = double.Parse(statNode.ChildNodes[4].InnerText);
					statInfo.FilePath = statNode.ChildNodes[5].InnerText.Replace(Localization.StringTable.Get(664798), Localization.StringTable.Get(664804));
					statInfo.Description = statNode.ChildNodes[6].InnerText;
					statInfo.IsEnabled = bool.Parse(statNode.ChildNodes[7].InnerText);
					statInfo.IsArchived = bool.Parse(statNode.ChildNodes[8].InnerText);
					try
					{
						shownElement = Configuration.ConfigXml.FindChild(document, (XmlElement)statNode, Localization.StringTable.Get(664814));
						// Stats explicitly marked not shown are skipped unless includeAll is set.
						// A missing marker, or one that fails to parse, keeps the stat.
						if (shownElement != null && !bool.Parse(shownElement.InnerText) && !includeAll)
						{
							continue;
						}
					}
					catch (Exception)
					{
					}
					profile.StatInfos.Add(statInfo);
				}
			}
			catch (Exception)
			{
				return null;
			}
			return profile;
		}

		/// <summary>
		/// Ranks the entries of the encrypted file that the profile fully satisfies, ranking by
		/// column index into the header list. Any parse or lookup failure yields an empty list
		/// rather than a partial one.
		/// </summary>
		internal static List<string> GetRankedEntries(ProfileRecord profile)
		{
			string xml;
			XmlDocument document;
			XmlElement root;
			XmlElement header;
			string columns;
			string[] columnNames;
			XmlElement entriesElement;
			List<object[]> matches;
			bool skipNext;
			string[] parts;
			bool allFound;
			double total;
			string columnName;
			bool found;
			bool isSuffixed;
			bool withinLevel;
			bool isUpperBound;
			double bound;
			int i;
			int minIndex;
			int j;
			object[] swap;
			List<string> names;
			List<string> result;
			try
			{
				xml = SecureConfig.EncryptedConfig.DecryptFile(Registration.RegistrationState.AppDirectory + Localization.StringTable.Get(664838), SecureConfig.EncryptedConfig.EncryptionKey);
				document = new XmlDocument();
				document.LoadXml(xml);
				root = Configuration.ConfigXml.FindMatchingElement(document);
				header = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(664864))[0];
				columns = header.GetAttribute(Localization.StringTable.Get(664882));
				// The column list starts at the first case-insensitive match of this marker and
				// then past the next separator character. If either marker is missing, Substring
				// throws and an empty list is returned.
				columns = columns.Substring(columns.ToLower().IndexOf(Localization.StringTable.Get(664896)));
				columns = columns.Substring(columns.IndexOf(Localization.StringTable.Get(664912)) + 1);
				string columnList = columns;
				char[] separators = new char[1];
				separators[0] = ',';
				columnNames = columnList.Split(separators);
				entriesElement = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(664918))[0];
				matches = new List<object[]>();
				skipNext = false;
				foreach (XmlElement entry in entriesElement.ChildNodes)
				{
					if (skipNext)
					{
						skipNext = false;
					}
					else
					{
						string partList = entry.Attributes[0].Value;
						char[] partSeparators = new char[1];
						partSeparators[0] = ',';
						parts = partList.Split(partSeparators);
						// An entry whose third attribute has this name makes the loop skip the
						// entry right after it, even if this entry fails to match. The attribute
						// must sit at index 2; in any other position it is ignored.
						skipNext = entry.Attributes.Count > 2 && entry.Attributes[2].Name.Equals(Localization.StringTable.Get(664946));
						allFound = true;
						total = 0.0;
						foreach (string part in parts)
						{
							// Each part is a one-based column index followed by a single suffix
							// character, so "3x" selects columnNames[2]. A part whose index is out
							// of range throws, and the whole ranking returns an empty list.
							columnName = columnNames[int.Parse(part.Substring(0, part.Length - 1).ToString()) - 1];
							found = false;
							foreach (Options.TableOptions statInfo in profile.StatInfos)
							{
								if (statInfo.Title.ToLower().Equals(columnName.ToLower()))
								{
									isSuffixed = part.EndsWith(Localization.StringTable.Get(664966));
									// The match test for both suffix cases: a suffixed part needs
									// an archived stat, an unsuffixed part needs a non-archived
									// one, and the stat must be visible or locked. Any other
									// combination leaves found false.
									if (!(!(statInfo.IsVisible || statInfo.IsLocked) || (!statInfo.IsArchived || !isSuffixed) && (statInfo.IsArchived ? true : isSuffixed)))
									{
										// An unregistered copy can only match columns listed in
										// the catalog, so entries that need any other stat are
										// dropped.
										if (Registration.RegistrationState.Registered || Imaging2.Catalog.Contains(columnName))
										{
											found = true;
											// The total is the sum of the matched stats' limits.
											// If a profile matches parts with limits 12.5 and 30,
											// the entry is ranked at 42.5.
											total += statInfo.Limit;
											break;
										}
									}
								}
							}
							if (!found)
							{
								allFound = false;
								break;
							}
						}
						if (!allFound)
						{
							continue;
						}
						withinLevel = true;
						foreach (XmlAttribute attribute in entry.Attributes)
						{
							if (attribute.Name.Equals(Localization.StringTable.Get(664972)))
							{
								isUpperBound = attribute.Value.StartsWith(Localization.StringTable.Get(664986));
								bound = double.Parse(attribute.Value.Substring(1));
								// A bound beginning with the upper-bound marker excludes players
								// whose Level is above it, and any other bound excludes players
								// below it. The first character is always dropped before parsing,
								// so "<12" gives a bound of 12. Several bound attributes must all
								// hold.
								if (isUpperBound && profile.Level > bound || !isUpperBound && profile.Level < bound)
								{
									withinLevel = false;
									break;
								}
							}
						}
						if (!(!allFound || !withinLevel))
						{
							List<object[]> target = matches;
							object[] match = new object[2];
							match[0] = total;
							match[1] = entry.GetAttribute(Localization.StringTable.Get(664992));
							target.Add(match);
						}
					}
				}
				// Selection sort by ascending total, so the entries with the smallest summed stat
				// limits come first. It is not stable, so entries with equal totals may change
				// order. With fewer than two matches it does nothing.
				for (i = 0; i < matches.Count - 1; i++)
				{
					minIndex = i;
					for (j = i + 1; j < matches.Count; j++)
					{
						if ((double)matches[j][0] < (double)matches[minIndex][0])
							minIndex = j;
					}
					if (!(minIndex == i))
					{
						swap = matches[minIndex];
						matches[minIndex] = matches[i];
						matches[i] = swap;
					}
				}
				names = new List<string>();
				foreach (object[] match in matches)
				{
					names.Add(match[1].ToString());
				}
				result = names;
			}
			catch (Exception)
			{
				result = new List<string>();
			}
			return result;
		}

		/// <summary>
		/// Ranks entries like GetRankedEntries, but each part names its column directly and free
		/// stats are checked through the stats panel. There is no header column list.
		/// </summary>
		internal static List<string> GetNormalizedRankedEntries(ProfileRecord profile)
		{
			string xml;
			XmlDocument document;
			XmlElement root;
			XmlElement entriesElement;
			List<object[]> matches;
			bool skipNext;
			string[] parts;
			bool allFound;
			double total;
			bool found;
			bool isSuffixed;
			string columnName;
			bool isFree;
			bool withinLevel;
			bool isUpperBound;
			double bound;
			int i;
			int minIndex;
			int j;
			object[] swap;
			List<string> names;
			List<string> result;
			try
			{
				xml = SecureConfig.EncryptedConfig.DecryptFile(Registration.RegistrationState.AppDirectory + Localization.StringTable.Get(665008), SecureConfig.EncryptedConfig.EncryptionKey);
				document = new XmlDocument();
				document.LoadXml(xml);
				root = Configuration.ConfigXml.FindMatchingElement(document);
				entriesElement = (XmlElement)root.GetElementsByTagName(Localization.StringTable.Get(665040))[0];
				matches = new List<object[]>();
				skipNext = false;
				foreach (XmlElement entry in entriesElement.ChildNodes)
				{
					if (skipNext)
					{
						skipNext = false;
					}
					else
					{
						string partList = entry.Attributes[0].Value;
						char[] partSeparators = new char[1];
						partSeparators[0] = ',';
						parts = partList.Split(partSeparators);
						skipNext = entry.Attributes.Count > 2 && entry.Attributes[2].Name.Equals(Localization.StringTable.Get(665068));
						allFound = true;
						total = 0.0;
						foreach (string part in parts)
						{
							found = false;
							foreach (Options.TableOptions statInfo in profile.StatInfos)
							{
								isSuffixed = part.ToUpper().EndsWith(Localization.StringTable.Get(665088));
								columnName = part.Remove(part.Length - 1);
								// The stat title is lowercased and rewritten through the same
								// replacement chain before it is compared, so the titles line up
								// with the column names written in the entries file. The last
								// character of the part is always cut off as the suffix.
								if (statInfo.Title.ToLower().Replace(Localization.StringTable.Get(665094), Localization.StringTable.Get(665100)).Replace(Localization.StringTable.Get(665106), Localization.StringTable.Get(665132)).Replace(Localization.StringTable.Get(665140), Localization.StringTable.Get(665162)).Replace(Localization.StringTable.Get(665170), Localization.StringTable.Get(665184)).Replace(Localization.StringTable.Get(665192), Localization.StringTable.Get(665208)).Replace(Localization.StringTable.Get(665216), Localization.StringTable.Get(665232)).Replace(Localization.StringTable.Get(665240), Localization.StringTable.Get(665256)).Equals(columnName.ToLower().Trim()))
								{
									// Same suffix and archive pairing as the column-index ranking:
									// suffixed parts match only archived stats, unsuffixed parts
									// only non-archived ones, and hidden, unlocked stats never
									// match.
									if (!((!statInfo.IsVisible && !statInfo.IsLocked || (!statInfo.IsArchived || !isSuffixed)) && (statInfo.IsArchived ? true : isSuffixed)))
									{
										isFree = StatsViewer.StatsPanel.IsFreeStat(columnName);
										if (Registration.RegistrationState.Registered || isFree)
										{
											found = true;
											total += statInfo.Limit;
											break;
										}
									}
								}
							}
							if (!found)
							{
								allFound = false;
								break;
							}
						}
						if (!allFound)
						{
							continue;
						}
						withinLevel = true;
						foreach (XmlAttribute attribute in entry.Attributes)
						{
							if (attribute.Name.Equals(Localization.StringTable.Get(665266)))
							{
								isUpperBound = attribute.Value.StartsWith(Localization.StringTable.Get(665280));
								bound = double.Parse(attribute.Value.Substring(1));
								if (isUpperBound && profile.Level > bound || !isUpperBound && profile.Level < bound)
								{
									withinLevel = false;
									break;
								}
							}
						}
						if (!(!allFound || !withinLevel))
						{
							List<object[]> target = matches;
							object[] match = new object[2];
							match[0] = total;
							match[1] = entry.GetAttribute(Localization.StringTable.Get(665286));
							target.Add(match);
						}
					}
				}
				for (i = 0; i < matches.Count - 1; i++)
				{
					minIndex = i;
					for (j = i + 1; j < matches.Count; j++)
					{
						if ((double)matches[j][0] < (double)matches[minIndex][0])
							minIndex = j;
					}
					if (!(minIndex == i))
					{
						swap = matches[minIndex];
						matches[minIndex] = matches[i];
						matches[i] = swap;
					}
				}
				names = new List<string>();
				foreach (object[] match in matches)
				{
					names.Add(match[1].ToString());
				}
				result = names;
			}
			catch (Exception)
			{
				result = new List<string>();
			}
			return result;
		}

		internal static void WriteProfile(ProfileRecord profile, bool secondSection, bool useAlternate, bool enabled, BreachReports.BreachRecord record)
		{
			Logger.LogAdvanced(Localization.StringTable.Get(665302) + (secondSection ? Localization.StringTable.Get(665336) : Localization.StringTable.Get(665330)) + Localization.StringTable.Get(665342));
			// When the first failure is a store that no longer parses, it is reset to the default
			// document and the write is tried once more, so a corrupt store is overwritten rather
			// than kept. Any other failure, and a second one, is rethrown.
			for (int attempt = 1; attempt <= 2; ++attempt)
			{
				try
				{
					if (record != null)
						Configuration.ConfigXml.AddEntry(record);
					XmlDocument document = Configuration.ConfigXml.LoadDocument();
					bool isNew = false;
					// The alternate section is chosen only when it already loads. Otherwise the
					// write goes to the other section, which is treated as the new one.
					ProfileRecord existing = LoadProfile(true, secondSection, useAlternate, record, false);
					if (existing == null)
						isNew = true;
					XmlElement root;
					if (record == null)
						root = (XmlElement)document.GetElementsByTagName(!useAlternate ? Localization.StringTable.Get(665378) : Localization.StringTable.Get(665386))[0];
					else
						root = Configuration.ConfigXml.FindEntry(document, record);
					Logger.LogAdvanced(Localization.StringTable.Get(665400) + root.OuterXml);
					XmlElement section = !secondSection ? (XmlElement)root.GetElementsByTagName(!isNew ? Localization.StringTable.Get(665426) : Localization.StringTable.Get(665458))[0] : (XmlElement)root.GetElementsByTagName(!isNew ? Localization.StringTable.Get(665492) : Localization.StringTable.Get(665524))[0];
					XmlAttribute enabledAttribute;
					if (section.Attributes[Localization.StringTable.Get(665558)] == null)
					{
						enabledAttribute = document.CreateAttribute(Localization.StringTable.Get(665574));
						enabledAttribute.Value = enabled.ToString();
						section.Attributes.Append(enabledAttribute);
					}
					else
						section.Attributes[Localization.StringTable.Get(665590)].Value = enabled.ToString();
					section.GetElementsByTagName(Localization.StringTable.Get(665606))[0].InnerText = profile.Title;
					section.GetElementsByTagName(Localization.StringTable.Get(665618))[0].InnerText = profile.Power.ToString();
					section.GetElementsByTagName(Localization.StringTable.Get(665642))[0].InnerText = profile.Level.ToString();
					section.GetElementsByTagName(Localization.StringTable.Get(665660))[0].InnerText = profile.Wins.ToString();
					section.GetElementsByTagName(Localization.StringTable.Get(665678))[0].InnerText = profile.Losses.ToString();
					section.GetElementsByTagName(Localization.StringTable.Get(665714))[0].InnerText = profile.Games.ToString();
					section.GetElementsByTagName(Localization.StringTable.Get(665738))[0].InnerText = profile.Ratio.ToString();
					XmlElement statsElement;
					XmlElement statElement;
					XmlElement titleElement;
					XmlElement visibleElement;
					XmlElement lockedElement;
					XmlElement limitElement;
					XmlElement thresholdElement;
					XmlElement pathElement;
					XmlElement descriptionElement;
					XmlElement enabledElement;
					XmlElement archivedElement;
					string[] logParts = new string[14];
					logParts[0] = Localization.StringTable.Get(665766);
					logParts[1] = profile.Title;
					logParts[2] = Localization.StringTable.Get(665782);
					logParts[3] = profile.Power.ToString();
					logParts[4] = Localization.StringTable.Get(665812);
					logParts[5] = profile.Level.ToString();
					logParts[6] = Localization.StringTable.Get(665836);
					logParts[7] = profile.Wins.ToString();
					logParts[8] = Localization.StringTable.Get(665860);
					logParts[9] = profile.Losses.ToString();
					logParts[10] = Localization.StringTable.Get(665902);
					logParts[11] = profile.Games.ToString();
					logParts[12] = Localization.StringTable.Get(665932);
					logParts[13] = profile.Ratio.ToString();
					Logger.LogAdvanced(string.Concat(logParts));
					statsElement = (XmlElement)section.GetElementsByTagName(Localization.StringTable.Get(665966))[0];
					// Clearing the inner text removes every old stat before the current list is
					// appended, so stats left out of profile.StatInfos are dropped from the store.
					statsElement.InnerText = "";
					foreach (Options.TableOptions statInfo in profile.StatInfos)
					{
						statElement = document.CreateElement(Localization.StringTable.Get(665980));
						titleElement = document.CreateElement(Localization.StringTable.Get(665992));
						titleElement.InnerText = statInfo.Title;
						statElement.AppendChild(titleElement);
						visibleElement = document.CreateElement(Localization.StringTable.Get(666004));
						visibleElement.InnerText = statInfo.IsVisible.ToString();
						statElement.AppendChild(visibleElement);
						lockedElement = document.CreateElement(Localization.StringTable.Get(666020));
						lockedElement.InnerText = statInfo.IsLocked.ToString();
						statElement.AppendChild(lockedElement);
						limitElement = document.CreateElement(Localization.StringTable.Get(666054));
						limitElement.InnerText = statInfo.Limit.ToString();
						statElement.AppendChild(limitElement);
						thresholdElement = document.CreateElement(Localization.StringTable.Get(666068));
						thresholdElement.InnerText = statInfo.Threshold.ToString();
						statElement.AppendChild(thresholdElement);
						pathElement = document.CreateElement(Localization.StringTable.Get(666082));
						pathElement.InnerText = statInfo.FilePath;
						statElement.AppendChild(pathElement);
						descriptionElement = document.CreateElement(Localization.StringTable.Get(666106));
						descriptionElement.InnerText = statInfo.Description;
						statElement.AppendChild(descriptionElement);
						enabledElement = document.CreateElement(Localization.StringTable.Get(666132));
						enabledElement.InnerText = statInfo.IsEnabled.ToString();
						statElement.AppendChild(enabledElement);
						archivedElement = document.CreateElement(Localization.StringTable.Get(666150));
						archivedElement.InnerText = statInfo.IsArchived.ToString();
						statElement.AppendChild(archivedElement);
						statsElement.AppendChild(statElement);
						Logger.LogAdvanced(statElement.OuterXml);
					}
					Logger.LogAdvanced(Localization.StringTable.Get(666166));
					Configuration.ConfigXml.SaveDocument(document);
				}
				catch (Exception ex)
				{
					Logger.LogAdvanced(ex.ToString());
					if (attempt == 2 || !(ex is XmlException))
						throw ex;
					Configuration.ConfigXml.CreateDefaultDocument();
					continue;
				}
				break;
			}
		}
	}
}

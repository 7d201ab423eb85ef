/*
 * Reads and writes DES-encrypted text files and loads the configuration tables stored in them.
 * LoadEntries decrypts one XML file and gets its ordered key list from ReadNameList, which
 * decrypts a second file. It then builds a ConfigEntry per key by looking up attribute values with
 * GetXmlAttribute and parsing them. Every file access goes through the shared EncryptionKey, so a
 * file written by EncryptToFile can be read back only while that key is unchanged.
 */
using ConfigModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace SecureConfig
{
	internal class EncryptedConfig
	{
		/// <summary>
		/// Shared key for both DecryptFile calls in this class and for EncryptToFile. Changing it
		/// makes previously written files unreadable.
		/// </summary>
		public static string EncryptionKey = "0000";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string DecryptFile(string path, string key)
		{
			FileStream fileStream = null;
			string result;
			try
			{
				fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
				DESCryptoServiceProvider descryptoServiceProvider = new DESCryptoServiceProvider();
				// The key string's ASCII bytes serve as both the DES key and the IV, so encryption
				// and decryption must use the identical string.
				descryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
				descryptoServiceProvider.IV = Encoding.ASCII.GetBytes(key);
				ICryptoTransform transform = descryptoServiceProvider.CreateDecryptor();
				CryptoStream stream = new CryptoStream(fileStream, transform, CryptoStreamMode.Read);
				// StreamReader decodes the plaintext with its default UTF-8 detection, which
				// matches the UTF-8 bytes EncryptToFile writes.
				StreamReader streamReader = new StreamReader(stream);
				string text = streamReader.ReadToEnd();
				streamReader.Close();
				if (fileStream != null)
				{
					fileStream.Close();
				}
				result = text;
			}
			catch (Exception)
			{
				result = null;
			}
			finally
			{
				if (fileStream != null)
				{
					// Closing a FileStream a second time has no effect, so this repeat of the
					// close above is harmless on the success path.
					fileStream.Close();
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void EncryptToFile(string path, string content)
		{
			FileStream fileStream = null;
			string key = EncryptionKey;
			try
			{
				fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
				DESCryptoServiceProvider descryptoServiceProvider = new DESCryptoServiceProvider();
				descryptoServiceProvider.Key = Encoding.ASCII.GetBytes(key);
				descryptoServiceProvider.IV = Encoding.ASCII.GetBytes(key);
				ICryptoTransform cryptoTransform = descryptoServiceProvider.CreateEncryptor();
				CryptoStream cryptoStream = new CryptoStream(fileStream, cryptoTransform, CryptoStreamMode.Write);
				UTF8Encoding utf8Encoding = new UTF8Encoding();
				byte[] bytes = utf8Encoding.GetBytes(content);
				foreach (byte value in bytes)
				{
					cryptoStream.WriteByte(value);
				}
				cryptoStream.Flush();
				// FlushFinalBlock pads and writes the last cipher block. Without it the file would
				// lack its final block and could not be decrypted.
				cryptoStream.FlushFinalBlock();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Flush();
					fileStream.Close();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ExtractBetween(string text, string start, string end, bool firstOrLast)
		{
			try
			{
				int startIndex;
				int endIndex;
				if (firstOrLast)
				{
					// A start marker that is absent gives "" rather than throwing.
					if (!text.Contains(start))
					{
						return "";
					}
					startIndex = text.LastIndexOf(start) + start.Length;
					if (end == "")
					{
						endIndex = text.Length;
					}
					else
					{
						endIndex = text.IndexOf(end, startIndex);
					}
					// If end does not occur after start, IndexOf returns -1 and the negative
					// length makes Substring throw. The catch below turns that into "", as it does
					// for a null text.
					return text.Substring(startIndex, endIndex - startIndex).Trim();
				}
				if (!text.Contains(start))
				{
					return "";
				}
				startIndex = text.IndexOf(start) + start.Length;
				if (end == "")
				{
					endIndex = text.Length;
				}
				else
				{
					endIndex = text.IndexOf(end, startIndex);
				}
				return text.Substring(startIndex, endIndex - startIndex).Trim();
			}
			catch
			{
				return "";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Hashtable LoadEntries(bool ploid)
		{
			// Results are keyed by field id. Hashtable keeps no insertion order, so callers
			// needing the file's order must sort by ConfigEntry.Order.
			Hashtable hashtable = new Hashtable();
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, no external DTDs or entities are fetched while the decrypted XML
			// is parsed.
			xmlDocument.XmlResolver = null;
			string xml = DecryptFile(Registration.RegistrationState.AppDirectory + "SIZING-v100-" + (ploid ? "PLOID" : "CALL") + ".pax", EncryptionKey);
			// This runs outside any try block, so a missing or undecryptable file (null xml) or
			// bad XML throws out of LoadEntries instead of returning an empty table.
			xmlDocument.LoadXml(xml);
			List<string> list = new List<string>(ReadNameList(ploid, false));
			int order = 0;
			// In this mode each name becomes six keys, one per suffix, in name-then-suffix order.
			// For example, names ["A","B"] give "A_PFT", "A_FP", …, "B_NNFC", which is 12 keys.
			if (ploid)
			{
				List<string> expanded = new List<string>();
				string[] suffixes = new string[]
				{
					"PFT",
					"FP",
					"PFC",
					"MPFC",
					"NFC",
					"NNFC"
				};
				foreach (string name in list)
				{
					foreach (string suffix in suffixes)
					{
						expanded.Add(name + "_" + suffix);
					}
				}
				list = expanded;
			}
			// Keys are consumed from the front, so entries get their Order in list order.
			while (list.Count > 0)
			{
				try
				{
					string fieldId = list[0];
					list.RemoveAt(0);
					ConfigEntry entry = new ConfigEntry();
					entry.Title = GetXmlAttribute(xmlDocument, fieldId, "vsPlyrRationalization");
					entry.Category = GetXmlAttribute(xmlDocument, fieldId, "hcPlayerClassificationRationalization");
					// These plain double.Parse calls throw on an empty or missing attribute. The
					// outer catch then drops the whole entry, so these attributes are effectively
					// required.
					entry.BaseLeft = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "vsPlyrVPIPMin"), CultureInfo.InvariantCulture);
					entry.BaseTop = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "vsPlyrVPIPMax"), CultureInfo.InvariantCulture);
					entry.BaseRight = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "hcPlyrVPIPMin"), CultureInfo.InvariantCulture);
					entry.BaseBottom = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "hcPlyrVPIPMax"), CultureInfo.InvariantCulture);
					string value = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrVPIPMoe");
					// An empty override attribute keeps the matching base value. A non-empty one
					// must parse, or the entry is dropped.
					entry.Left = (value.Equals("") ? entry.BaseLeft : double.Parse(value, CultureInfo.InvariantCulture));
					string value2 = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrVPIPMoeVS");
					entry.Top = (value2.Equals("") ? entry.BaseTop : double.Parse(value2, CultureInfo.InvariantCulture));
					string value3 = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrPFRMin");
					entry.Right = (value3.Equals("") ? entry.BaseRight : double.Parse(value3, CultureInfo.InvariantCulture));
					string value4 = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrPFRMax");
					entry.Bottom = (value4.Equals("") ? entry.BaseBottom : double.Parse(value4, CultureInfo.InvariantCulture));
					entry.Scale = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "vsPlyrPFRMin"), CultureInfo.InvariantCulture);
					entry.Offset = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "vsPlyrPFRMax"), CultureInfo.InvariantCulture);
					entry.Ratio = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "vsPlyrAFMin"), CultureInfo.InvariantCulture);
					entry.Speed = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "vsPlyrAFMax"), CultureInfo.InvariantCulture);
					entry.Depth = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "hcPlyrAFMin"), CultureInfo.InvariantCulture);
					entry.Radius = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "hcPlyrAFMax"), CultureInfo.InvariantCulture);
					entry.Gain = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "hcPlyrP3BetMin"), CultureInfo.InvariantCulture);
					entry.Bias = double.Parse(GetXmlAttribute(xmlDocument, fieldId, "hcPlyrP3BetMax"), CultureInfo.InvariantCulture);
					entry.Label = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrPos");
					entry.Note = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrPosDesc");
					// The literal sequence "--, -" is replaced by "-1" before storing. Prefix and
					// Suffix get no such replacement.
					entry.Description = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrUOXSitRateNL0").Replace("--, -", "-1");
					entry.Prefix = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrUOXSitRateNL50");
					entry.Suffix = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrAFMinNL0");
					entry.Comment = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrAFMinNL50").Replace("--, -", "-1");
					string value5 = GetXmlAttribute(xmlDocument, fieldId, "vsPlyrFishStyles");
					char[] separator = new char[]
					{
						','
					};
					// Items that are not integers are skipped silently, and duplicates are kept
					// once in first-seen order.
					string[] styleParts = value5.Split(separator);
					for (int j = 0; j < styleParts.Length; j++)
					{
						string part = styleParts[j];
						int code = 0;
						if (int.TryParse(part, out code))
						{
							if (!entry.PrimaryCodes.Contains(code))
							{
								entry.PrimaryCodes.Add(code);
							}
						}
					}
					string value6 = GetXmlAttribute(xmlDocument, fieldId, "vsPlyrFishProfileID");
					char[] separator2 = new char[]
					{
						','
					};
					string[] profileParts = value6.Split(separator2);
					for (int j = 0; j < profileParts.Length; j++)
					{
						string part = profileParts[j];
						int code = 0;
						if (int.TryParse(part, out code))
						{
							if (!entry.SecondaryCodes.Contains(code))
							{
								entry.SecondaryCodes.Add(code);
							}
						}
					}
					// This inner try guards only the six list attributes. A failure stops parsing
					// at that point, keeps whatever was appended so far and still adds the entry.
					try
					{
						string rawPrimary = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrFoldToAFsMP");
						// Expected format: comma-separated doubles, then '~', then comma-separated
						// "low_high" pairs. For example, "0.5,0.6~10_20,20_30" gives values [0.5,
						// 0.6] and ranges [[10,20],[20,30]]. With no '~', IndexOf returns -1,
						// Substring throws and the remaining list attributes are skipped.
						if (rawPrimary != null && rawPrimary != "")
						{
							string marray = rawPrimary.Substring(0, rawPrimary.IndexOf('~')).Trim();
							char[] separator3 = new char[]
							{
								','
							};
							string[] items = marray.Split(separator3);
							string item;
							for (int j = 0; j < items.Length; j++)
							{
								item = items[j];
								entry.PrimaryValues.Add(double.Parse(item, CultureInfo.InvariantCulture));
							}
							string marray2 = rawPrimary.Substring(rawPrimary.IndexOf('~') + 1).Trim();
							char[] separator4 = new char[]
							{
								','
							};
							items = marray2.Split(separator4);
							for (int j = 0; j < items.Length; j++)
							{
								item = items[j];
								// A pair without '_' makes index [1] throw, which ends list
								// parsing for this entry at this point.
								entry.PrimaryRanges.Add(new double[]
								{
									double.Parse(item.Split(new char[]
									{
										'_'
									})[0], CultureInfo.InvariantCulture),
									double.Parse(item.Split(new char[]
									{
										'_'
									})[1], CultureInfo.InvariantCulture)
								});
							}
						}
						string rawAltPrimary = GetXmlAttribute(xmlDocument, fieldId, "hcPlayerFoldToAFs");
						if (rawAltPrimary != null && rawAltPrimary != "")
						{
							string marray = rawAltPrimary.Substring(0, rawAltPrimary.IndexOf('~')).Trim();
							char[] separator5 = new char[]
							{
								','
							};
							string[] items = marray.Split(separator5);
							string item;
							for (int j = 0; j < items.Length; j++)
							{
								item = items[j];
								entry.AltPrimaryValues.Add(double.Parse(item, CultureInfo.InvariantCulture));
							}
							string marray2 = rawAltPrimary.Substring(rawAltPrimary.IndexOf('~') + 1).Trim();
							char[] separator4 = new char[]
							{
								','
							};
							items = marray2.Split(separator4);
							for (int j = 0; j < items.Length; j++)
							{
								item = items[j];
								entry.AltPrimaryRanges.Add(new double[]
								{
									double.Parse(item.Split(new char[]
									{
										'_'
									})[0], CultureInfo.InvariantCulture),
									double.Parse(item.Split(new char[]
									{
										'_'
									})[1], CultureInfo.InvariantCulture)
								});
							}
						}
						// The MP-suffixed attributes fill the non-Alt lists and the unsuffixed
						// ones fill the Alt lists, each in the same format as above.
						string rawSecondary = GetXmlAttribute(xmlDocument, fieldId, "hcPlyrFoldToFlopBetsMP");
						if (rawSecondary != null && rawSecondary != "")
						{
							string marray = rawSecondary.Substring(0, rawSecondary.IndexOf('~')).Trim();
							char[] separator6 = new char[]
							{
								','
							};
							string[] items = marray.Split(separator6);
							for (int j = 0; j < items.Length; j++)
							{
								string mvalue = items[j];
								entry.SecondaryValues.Add(double.Parse(mvalue, CultureInfo.InvariantCulture));
							}
							string marray2 = rawSecondary.Substring(rawSecondary.IndexOf('~') + 1).Trim();
							char[] separator4 = new char[]
							{
								','
							};
							items = marray2.Split(separator4);
							for (int j = 0; j < items.Length; j++)
							{
								string pair = items[j];
								entry.SecondaryRanges.Add(new double[]
								{
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[0], CultureInfo.InvariantCulture),
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[1], CultureInfo.InvariantCulture)
								});
							}
						}
						string rawAltSecondary = GetXmlAttribute(xmlDocument, fieldId, "hcPlayerFoldToFlopBets");
						if (rawAltSecondary != null && rawAltSecondary != "")
						{
							string marray = rawAltSecondary.Substring(0, rawAltSecondary.IndexOf('~')).Trim();
							char[] separator7 = new char[]
							{
								','
							};
							string[] items = marray.Split(separator7);
							for (int j = 0; j < items.Length; j++)
							{
								string mvalue = items[j];
								entry.AltSecondaryValues.Add(double.Parse(mvalue, CultureInfo.InvariantCulture));
							}
							string marray2 = rawAltSecondary.Substring(rawAltSecondary.IndexOf('~') + 1).Trim();
							char[] separator4 = new char[]
							{
								','
							};
							items = marray2.Split(separator4);
							for (int j = 0; j < items.Length; j++)
							{
								string pair = items[j];
								entry.AltSecondaryRanges.Add(new double[]
								{
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[0], CultureInfo.InvariantCulture),
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[1], CultureInfo.InvariantCulture)
								});
							}
						}
						string rawTertiary = GetXmlAttribute(xmlDocument, fieldId, "hcPlayerFoldTo3BetsMP");
						if (rawTertiary != null && rawTertiary != "")
						{
							string marray = rawTertiary.Substring(0, rawTertiary.IndexOf('~')).Trim();
							char[] separator8 = new char[]
							{
								','
							};
							string[] items = marray.Split(separator8);
							for (int j = 0; j < items.Length; j++)
							{
								string mvalue = items[j];
								entry.TertiaryValues.Add(double.Parse(mvalue, CultureInfo.InvariantCulture));
							}
							string marray2 = rawTertiary.Substring(rawTertiary.IndexOf('~') + 1).Trim();
							char[] separator4 = new char[]
							{
								','
							};
							items = marray2.Split(separator4);
							for (int j = 0; j < items.Length; j++)
							{
								string pair = items[j];
								entry.TertiaryRanges.Add(new double[]
								{
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[0], CultureInfo.InvariantCulture),
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[1], CultureInfo.InvariantCulture)
								});
							}
						}
						string rawAltTertiary = GetXmlAttribute(xmlDocument, fieldId, "hcPlayerFoldTo3Bets");
						if (rawAltTertiary != null && rawAltTertiary != "")
						{
							string marray = rawAltTertiary.Substring(0, rawAltTertiary.IndexOf('~')).Trim();
							char[] separator9 = new char[]
							{
								','
							};
							string[] items = marray.Split(separator9);
							for (int j = 0; j < items.Length; j++)
							{
								string mvalue = items[j];
								entry.AltTertiaryValues.Add(double.Parse(mvalue, CultureInfo.InvariantCulture));
							}
							string marray2 = rawAltTertiary.Substring(rawAltTertiary.IndexOf('~') + 1).Trim();
							char[] separator4 = new char[]
							{
								','
							};
							items = marray2.Split(separator4);
							for (int j = 0; j < items.Length; j++)
							{
								string pair = items[j];
								entry.AltTertiaryRanges.Add(new double[]
								{
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[0], CultureInfo.InvariantCulture),
									double.Parse(pair.Split(new char[]
									{
										'_'
									})[1], CultureInfo.InvariantCulture)
								});
							}
						}
					}
					catch (Exception)
					{
					}
					entry.SourceKey = fieldId;
					// Order is incremented before Add, so if Add throws the number is used up and
					// later entries keep their higher values.
					entry.Order = order++;
					// Hashtable.Add throws on a key already present. The outer catch then discards
					// this later duplicate and keeps the first entry.
					hashtable.Add(fieldId, entry);
				}
				catch (Exception)
				{
				}
			}
			return hashtable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string[] ReadNameList(bool ploid, bool full)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			string xml = DecryptFile(Registration.RegistrationState.AppDirectory + "SIZING-v100-" + (ploid ? "PLOIDFPS" : "CALLFPS") + ".pax", EncryptionKey);
			// As in LoadEntries, a null or unparsable decrypt result throws here and is not
			// caught.
			xmlDocument.LoadXml(xml);
			string text = GetXmlAttribute(xmlDocument, "FishPosArrangement", "Order");
			string[] array = text.Split(new char[]
			{
				','
			});
			if (full)
			{
				return array;
			}
			// GetRange throws when the list has fewer than three items. An empty Order value
			// splits to one empty item, so it also throws here when full is false.
			return new List<string>(array).GetRange(3, array.Length - 3).ToArray();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetXmlAttribute(XmlDocument document, string id, string profileId)
		{
			// Both values are placed inside single-quoted XPath literals, so neither may contain
			// an apostrophe, or the query is malformed and SelectSingleNode throws.
			string xpath = string.Format("//field[@Id='{0}' and @ProfID='{1}']", id, profileId);
			// Only the first matching field element in document order is used. Later duplicates
			// with the same Id and ProfID are ignored.
			XmlNode xmlNode = document.DocumentElement.SelectSingleNode(xpath);
			string result;
			// A missing element and a missing Value attribute both give "", so callers cannot tell
			// them apart from an empty value.
			if (xmlNode == null)
			{
				result = "";
			}
			else
			{
				XmlAttribute xmlAttribute = xmlNode.Attributes["Value"];
				if (xmlAttribute == null)
				{
					result = "";
				}
				else
				{
					result = xmlAttribute.Value;
				}
			}
			return result;
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using log4net;
using SitNGoWizard.Poker;

namespace SitNGoWizard
{
	/// <summary>
	/// Parser driven entirely by the XML passed to its constructor; the per-instance lists below
	/// hold the line parsers, and m_lineParsers is reordered as games are parsed, so one instance
	/// carries state between calls.
	/// </summary>
	class TextParser : IParser
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(TextParser));

		#region Lexical parser machinery

		/// <summary>
		/// Holds a pattern and its key names. The base ParseLine(Game, ...) claims no line, so
		/// instances made from LineParser and FileNameParser elements only produce Hashtables
		/// through ParseLine(line, pattern).
		/// </summary>
		public class LineParser
		{
        /// <summary>
        /// Looks the regex up by pattern text alone; the options count only when a pattern is first
        /// compiled, and any later request for the same text gets that first instance whatever
        /// options it passes.
        /// </summary>
        private static System.Text.RegularExpressions.Regex GetRegex(string pattern, System.Text.RegularExpressions.RegexOptions regexOptions)
        {
            System.Text.RegularExpressions.Regex regex = null;
            if (s_regexCache.ContainsKey(pattern))
            {
                regex = (Regex)s_regexCache[pattern];
            }
            else
            {
                regex = new System.Text.RegularExpressions.Regex(pattern, regexOptions);
                s_regexCache[pattern] = regex;
            }
            return regex;
        }

        /// <summary>
        /// One static table for every LineParser of every site, so two sites using the same pattern
        /// text share one Regex object.
        /// </summary>
        private static System.Collections.Hashtable s_regexCache = new Hashtable();

        /// <summary>
        /// Empties the shared cache; each pattern is compiled again on its next use.
        /// </summary>
        public static void ClearRegexCache()
        {
            s_regexCache.Clear();
        }
        /// <summary>
        /// Null when the keys attribute is empty, otherwise the comma-split names in attribute
        /// order, which must line up with the pattern's capture groups.
        /// </summary>
        private string[] m_keys;
			private string m_pattern;
		    private Options m_options;

			public string[] Keys
			{
				get
				{
					return m_keys;
				}
			}

			public string Pattern
			{
				get
				{
					return m_pattern;
				}
				set
				{
					m_pattern = value;
				}
			}

			/// <summary>
			/// Keys are split on commas without trimming, so "playerid,amount" gives two keys while
			/// "playerid, amount" gives a second key with a leading space.
			/// </summary>
			public LineParser(string keys, string pattern, Options options)
			{
			    m_options = options;

				if (string.Empty != keys)
				{
					m_keys = keys.Split(',');
				}
				else
				{
					m_keys = null;
				}

				m_pattern = pattern;
			}

			/// <summary>
			/// Strips thousands separators before parsing: if the text has any comma, every comma
			/// is removed, otherwise every dot is removed. "1,500" and "1.500" both give 1500, and
			/// "12.50" gives 1250. Text that is still not an integer makes int.Parse throw.
			/// </summary>
			protected static int ParseInt(string line)
			{
				if (line.Contains(","))
				{
					return int.Parse(line.Replace(",", ""));
				}

				if (line.Contains("."))
				{
					return int.Parse(line.Replace(".", ""));
				}

				return int.Parse(line);
			}

		    /// <summary>
		    /// Some lines have modifiers at the end of a line and the line wraps.
		    /// Only look at the beginning or first N chars as this method returns 
			/// too many false positives.
		    /// </summary>
		    /// <param name="line">Line with text.</param>
		    /// <param name="pattern">Regular expression pattern.</param>
		    /// <returns>True if at least N chars match at start.</returns>
		    public bool LineStartsWith(string line, string pattern)
			{
				// Compares characters literally, not as regex syntax, skipping only a leading '^'.
				// With pattern "^Seat (\d+)" and line "Seat 3", "Seat " matches 5 characters, then
				// '(' differs from '3', so the count is 5 and the result is false, because at
				// least six are needed.
				int matchedCharCount = 0;
				for (int pos = ('^' == pattern[0]) ? 1 : 0, i = 0; 
					i < line.Length && pos < pattern.Length; 
					i++)
				{
					 if (line[i] != pattern[pos])
					{
						break;
					}
					
					pos++;
					matchedCharCount++;
				}
				
				return matchedCharCount > 5;
			}

			public Hashtable ParseLine(string line, string pattern)
			{
			    // Skips the regex for an anchored pattern whose second and third characters are
			    // letters when both differ from the line's first two characters. Pattern "^Seat"
			    // against "Total" returns null at once; against "Sxyz" only one character differs,
			    // so the regex still runs.
			    if (2 <= line.Length && 
			        '^' == pattern[0] &&
			        Char.IsLetter(pattern[1]) && line[0] != pattern[1] &&
			          Char.IsLetter(pattern[2]) && line[1] != pattern[2])
			    {
			        return null;
			    }

                // The case option is read from Options on every call, but through GetRegex it only
                // matters the first time a pattern is compiled.
                RegexOptions regexOptions = RegexOptions.Compiled |
                    (((bool)m_options["caseInsensitiveParser"]) ? RegexOptions.IgnoreCase : RegexOptions.None);
			    // The regex comes from the Pattern property; the pattern argument is used only by
			    // the quick check above.
			    Regex regex = GetRegex(Pattern, regexOptions);
				Match match = regex.Match(line);
			    
				if (match.Success)
				{
					// Example: keys "siteid=X,tournamentid,buyin" on a pattern with two groups
					// give siteid "X", tournamentid from group 1 and buyin from group 2. A key
					// with two or more '=' signs does not split into exactly two parts, so it is
					// treated as a group key.
					Hashtable ht = new Hashtable();
		
					int i = 1;
					// Keys come from the XML attribute as a comma list. A "name=value" key stores
					// a constant and consumes no capture group. Other keys take capture groups in
					// order. A group with no capture leaves the key unset, and the group index
					// still advances.
					foreach (string key in Keys)
					{
						string[] keyValue = key.Split('=');
						if (2 == keyValue.Length)
						{
							// The group index i advances for every key that takes a capture group,
							// even when its group is empty.
							ht[keyValue[0]] = keyValue[1];
					    }
						else if (0 < match.Groups[i++].Captures.Count)
						{
						    // Captured text is trimmed before storing, so surrounding spaces
						    // inside a group never reach the Game.
						    ht[key] = match.Groups[i - 1].Captures[0].Value.Trim();
						}
					}

					// The table can be empty when no group captured and no constant key exists;
					// every caller here treats an empty table the same as no match.
					return ht;
				}

				return null;
			}

			public virtual bool ParseLine(Game game, string line, string nextLine)
			{
				return false;
			}

			/// <summary>
			/// Decides only whether the line matches. It has a lighter quick check on the first
			/// character only and extracts no keys; the end-game test uses it.
			/// </summary>
			public bool Matches(string line)
			{
				if (2 <= line.Length &&
					'^' == Pattern[0] &&
					Char.IsLetter(Pattern[1]) && line[0] != Pattern[1])
				{
					return false;
				}

				RegexOptions regexOptions = RegexOptions.Compiled |
					(((bool)m_options["caseInsensitiveParser"]) ? RegexOptions.IgnoreCase : RegexOptions.None);
				Regex regex = GetRegex(Pattern, regexOptions);
				Match match = regex.Match(line);

				return match.Success;
			}

			public override string ToString()
			{
				return this.GetType().ToString() + ": (" + Pattern + ")";
			}
		}

		/// <summary>
		/// Copies every captured key onto the Game through SetAttributes and reports success only
		/// when at least one key was found.
		/// </summary>
		protected class GameLineParser : LineParser
		{
			public GameLineParser(string keys, string pattern, Options options)
				: base(keys, pattern, options)
			{
			}

			public override bool ParseLine(Game game, string line, string nextLine)
			{
				Hashtable ht = ParseLine(line, Pattern);
				if (null == ht || 0 == ht.Count)
				{
					// Handles a line that wraps: when the first six or more literal characters
					// agree, the line and the next line are joined with no separator and parsed
					// again.
					if (this.LineStartsWith(line, Pattern))
					{
						ht = ParseLine(line + nextLine, Pattern);
					}
				}

				if (null != ht && 0 < ht.Count)
				{
					game.SetAttributes(ht);
					return true;
				}

				return false;
			}
		}

		/// <summary>
		/// The constructor puts these parsers in both the description list and the general line
		/// list, so they run in ParseDescriptions and also on lines inside a game.
		/// </summary>
		protected class DescriptionLineParser : GameLineParser
		{
			public DescriptionLineParser(string keys, string pattern, Options options)
				: base(keys, pattern, options)
			{
			}

			public override bool ParseLine(Game game, string line, string nextLine)
			{
				// Sets the game attributes first and ignores whether that worked; the description
				// below comes from a fresh TournamentInfo, so only fields found on this line, or
				// on it joined with the next, reach the game.
				base.ParseLine(game, line, nextLine);

				Tournament.TournamentInfo tournamentInfo = new Tournament.TournamentInfo();

                if (ParseDescription(ref tournamentInfo, line, nextLine))
                {
					game.TournamentInfo.CopyFrom(tournamentInfo);
					// Parsers that keep only games with a description (UltimateBet, converted hands) read it here.
					game.Description = tournamentInfo.GetDescription(game.SiteID);
					return true;
				}

				return false;
			}

			/// <summary>
			/// Fills only fields that are still unset, meaning an empty string or a negative
			/// number, so when ParseDescriptions carries one TournamentInfo across lines, the first
			/// line that supplies a field wins. A match with no keys returns false.
			/// </summary>
			public virtual bool ParseDescription(ref Tournament.TournamentInfo tournamentInfo, string line, string nextLine)
			{
				Hashtable ht = ParseLine(line, Pattern);
				if (null == ht || 0 == ht.Count)
				{
					if (LineStartsWith(line, Pattern))
					{
						ht = ParseLine(line + nextLine, Pattern);
					}
					if (null == ht || 0 == ht.Count)
					{
						return false;
					}
				}

                // A tournamentinfo key takes priority: the pipe-separated string fills the fields
                // and every other key on this line is ignored.
                if (ht.ContainsKey("tournamentinfo"))
                {
                    return ParseTournamentInfo(ref tournamentInfo, ht["tournamentinfo"].ToString());
                }

                if (string.Empty == tournamentInfo.SiteID && ht.ContainsKey("siteid"))
                {
                    tournamentInfo.SiteID = ht["siteid"].ToString();
                }

                if (string.Empty == tournamentInfo.ID && ht.ContainsKey(KEY_TournamentID))
                {
                    tournamentInfo.ID = (string)ht[KEY_TournamentID];
                }

                // The cakepokerid key is consulted only when no tournamentid has set the ID; the
                // game ID it yields is discarded.
                if (string.Empty == tournamentInfo.ID && ht.ContainsKey(KEY_CakePokerID))
                {
                    string gameID = string.Empty;
                    TextParser.ParseCakeID((string)ht[KEY_CakePokerID], out tournamentInfo.ID, out gameID);
                }

			    if (string.Empty == tournamentInfo.TournamentStructureID && ht.ContainsKey(KEY_TournamentStructureID))
			    {
			        tournamentInfo.TournamentStructureID = (string)ht[KEY_TournamentStructureID];
			    }

				if (string.Empty == tournamentInfo.BuyIn && ht.ContainsKey(KEY_BuyIn))
				{
				    tournamentInfo.BuyIn = (string)ht[KEY_BuyIn];
				}

				if (string.Empty == tournamentInfo.Rake && ht.ContainsKey(KEY_Rake))
				{
				    tournamentInfo.Rake = (string)ht[KEY_Rake];
				}

				if (0 > tournamentInfo.Year && ht.ContainsKey(KEY_Year))
				{
					tournamentInfo.Year = TextParser.LineParser.ParseInt((string)ht[KEY_Year]);
				}

				if (0 > tournamentInfo.Month && ht.ContainsKey(KEY_Month))
				{
					// The month goes through Util.MonthStringToInt rather than ParseInt, so the
					// captured text may be a month name.
					tournamentInfo.Month = Util.MonthStringToInt((string)ht[KEY_Month]);
				}

				if (0 > tournamentInfo.Day && ht.ContainsKey(KEY_Day))
				{
					tournamentInfo.Day = TextParser.LineParser.ParseInt((string)ht[KEY_Day]);
				}

				if (0 > tournamentInfo.Hour && ht.ContainsKey(KEY_Hour))
				{
					tournamentInfo.Hour = TextParser.LineParser.ParseInt((string)ht[KEY_Hour]);
				}

				if (0 > tournamentInfo.Minute && ht.ContainsKey(KEY_Minute))
				{
					tournamentInfo.Minute = TextParser.LineParser.ParseInt((string)ht[KEY_Minute]);
				}

				if (0 > tournamentInfo.Second && ht.ContainsKey(KEY_Second))
				{
					tournamentInfo.Second = TextParser.LineParser.ParseInt((string)ht[KEY_Second]);
				}

				if (string.Empty == tournamentInfo.TimeZone && ht.ContainsKey(KEY_TimeZone))
				{
					tournamentInfo.TimeZone = (string)ht[KEY_TimeZone];
				}

                // A datetime key is handled last, and ParseDateTime overwrites the time fields
                // whether or not they were already set above.
                if (ht.ContainsKey("datetime"))
                {
                    ParseDateTime(tournamentInfo, (string)ht["datetime"]);
                }

				return true;
			}

            private bool ParseTournamentInfo(ref Tournament.TournamentInfo tournamentInfo, string infoString)
            {
                // Needs at least seven '|' fields or indexing throws IndexOutOfRangeException.
                // SiteID and ID both take field 0, BuyIn field 1, Rake field 2 and the structure
                // ID field 6, and fields 3 to 5 are not read.
                string[] strings = infoString.Split('|');

                tournamentInfo.SiteID = strings[0];
                tournamentInfo.ID = strings[0];
                tournamentInfo.BuyIn = strings[1];
                tournamentInfo.Rake = strings[2];
                tournamentInfo.TournamentStructureID = strings[6];

                return true;
            }
		}

		public class PlayerLineParser : LineParser
		{
			public PlayerLineParser(string keys, string pattern, Options options)
				: base(keys, pattern, options)
			{
			}

			public override bool ParseLine(Game game, string line, string nextLine)
			{
				Hashtable ht = ParseLine(line, Pattern);

				// Player lines are accepted only until the game has a Hero; after that this parser
				// returns false, and ParseLine offers the line to the parsers after it.
				if (null != game.Hero)
				{
					return false;
				}

				if (null != ht && 0 < ht.Count)
				{
					// Success depends on AddPlayer returning a player, not on the regex match
					// alone.
					return (null != game.AddPlayer(ht));
				}

				return false;
			}
		}

		public class ActionLineParser : LineParser
		{
			/// <summary>
			/// Fixed at construction from the XML action attribute; every line this parser matches
			/// records this one action type.
			/// </summary>
			private Action.ActionType m_actionType;

			public Action.ActionType ActionType
			{
				get
				{
					return m_actionType;
				}
			}

			public ActionLineParser(string actionType, string keys, string pattern, Options options)
				: base(keys, pattern, options)
			{
				m_actionType = Action.TypeFromString(actionType);
			}

			public override bool ParseLine(Game game, string line, string nextLine)
			{
				Hashtable ht = ParseLine(line, Pattern);

				if (null != ht && 0 < ht.Count)
				{
					// The player is found by playerid, with colons turned into underscores, or
					// failing that by seat number; a seat with no player leaves the ID empty and
					// the line is refused.
					string playerID = string.Empty;
					if (ht.Contains("playerid"))
					{
						playerID = ((string)ht["playerid"]).Replace(':', '_');
					}
					else if (ht.Contains("seat"))
					{
						Player player = game.FindPlayerBySeat(int.Parse(ht["seat"].ToString()));
						if (null != player)
						{
							playerID = player.ID;
						}
					}

					if (string.Empty != playerID && game.ContainsPlayer(playerID))
					{
						// An amount key takes precedence over ante, and the amount goes through
						// ParseInt, so "1,200" is recorded as 1200.
						if (ht.Contains("amount"))
						{
							game.SetAction(playerID, m_actionType, LineParser.ParseInt((string)ht["amount"]));
						}
						else if (ht.Contains("ante"))
						{
							int ante = 0;
							// Sets this player's ante and raises the game ante to the largest
							// seen: antes of 10 then 15 leave game.Ante at 15. Players whose ante
							// is not yet initialized are zeroed. Unparsable ante text changes
							// nothing, but the line still counts as parsed.
							if (int.TryParse(ht["ante"].ToString(), out ante))
							{
								foreach (Player player in game.Players)
								{
									if (player.ID == playerID)
									{
										player.Ante = ante;
										if (ante > game.Ante)
										{
											game.Ante = ante;
										}
									}
									else if (!player.AnteInitialized)
									{
										player.Ante = 0;
									}
								}
							}
						}
						else
						{
							game.SetAction(playerID, m_actionType);
						}

						return true;
					}
				}

				return false;
			}
		}

		private class HoleCardsParser : LineParser
		{
			public HoleCardsParser(string keys, string pattern, Options options)
				: base(keys, pattern, options)
			{
			}

			public override bool ParseLine(Game game, string line, string nextLine)
			{
				Hashtable ht = ParseLine(line, Pattern);

				if (null != ht && 0 < ht.Count)
				{
					// Both card keys are required. Unlike action lines, the playerid is looked up
					// as captured, with no colon replacement.
					if (ht.Contains("holecard0") && ht.Contains("holecard1"))
					{
						Player player = null;
						if (ht.Contains("playerid"))
						{
							player = game.FindPlayerByID((string)ht["playerid"]);
						}
						else if (ht.Contains("seat"))
						{
							player = game.FindPlayerBySeat(int.Parse(ht["seat"].ToString()));
						}

						if (null != player)
						{
							player.HoleCards[0] = (string)ht["holecard0"];
							player.HoleCards[1] = (string)ht["holecard1"];
							return true;
						}
					}
				}

				return false;
			}
		}
		#endregion

		#region Constructors and properties

		/// <summary>
		/// Set to true whenever the root has a stacksAfterPosting attribute, whatever its value.
		/// </summary>
		private bool m_stacksAfterPosting;
		/// <summary>
		/// Set from the first line of the text in ParseDescriptions and from each game's first line
		/// in ParseGames; TrimStart reads it for every later line.
		/// </summary>
		private bool m_removeLeadingGT;
		protected string  m_siteID;

		private Options m_options;
		private IPokerSiteManager m_pokerSiteManager;

		/// <summary>
		/// Defaults to 1.0, which leaves chip values as parsed in AdjustChipValues.
		/// </summary>
		protected double m_chipMultiplier;

		/// <summary>
		/// Description parsers are added here and to m_lineParsers as well.
		/// </summary>
		protected ArrayList m_descriptionParsers = new ArrayList();
		protected ArrayList m_startGameParsers = new ArrayList();
		protected ArrayList m_endGameParsers = new ArrayList();
		protected ArrayList m_holeCardsParsers = new ArrayList();
		protected ArrayList m_lineParsers = new ArrayList();
        /// <summary>
        /// Filled from LineParser and FileNameParser elements; the parsing methods shown here read
        /// neither list.
        /// </summary>
        protected ArrayList m_lineParsersV2 = new ArrayList();
        protected ArrayList m_fileNameParsersV2 = new ArrayList();

        // DEBUG
        protected static long _parseDescriptionTicks = 0;
        public static long ParseDescriptionTicks
        {
            get
            {
                return _parseDescriptionTicks;
            }
        }
        public static void ResetDescriptionTicks()
        {
            _parseDescriptionTicks = 0;
        }

        protected static long s_parseGameTicks = 0;
        public static long ParseGameTicks
        {
            get
            {
                return s_parseGameTicks;
            }
        }
        public static void ResetGameTicks()
        {
            s_parseGameTicks = 0;
        }
        public static void ClearRegexCache()
        {
            TextParser.LineParser.ClearRegexCache();
        }

        public override string SiteID
		{
			get
			{
				return m_siteID;
			}
		}

		public override Options Options
		{
			get
			{
				return m_options;
			}
		}

		public IPokerSiteManager PokerSiteManager
		{
			get
			{
				return m_pokerSiteManager;
			}
		}

		/// <summary>
		/// Reads the root's site, chipMultiplier and stacksAfterPosting attributes, then turns each
		/// child element into a parser by element name. Any exception while loading is logged and
		/// rethrown, so a bad definition produces no parser.
		/// </summary>
		public TextParser(string xmlText, IPokerSiteManager pokerSiteManager, Options options)
		{
			m_pokerSiteManager = pokerSiteManager;
			m_options = options;

			try
			{
				XmlDocument doc = new XmlDocument();
				StringReader reader = new StringReader(xmlText);
				doc.Load(reader);
				reader.Close();

				XmlElement handle = doc.DocumentElement;

				m_siteID = handle.GetAttribute(Attr.site.ToString());

				m_chipMultiplier = 1.0;
				if (handle.HasAttribute(Attr.chipMultiplier.ToString()))
				{
					// The multiplier is parsed with the invariant culture, so "0.5" means one half
					// whatever the machine's locale.
					m_chipMultiplier = double.Parse(handle.GetAttribute(Attr.chipMultiplier.ToString()), System.Globalization.CultureInfo.InvariantCulture);
				}

				if (handle.HasAttribute(Attr.stacksAfterPosting.ToString()))
				{
					m_stacksAfterPosting = true;
				}

				for (IEnumerator iter = handle.GetEnumerator(); iter.MoveNext();)
				{
					// Only XmlElement children are used, so comments and text nodes between
					// elements are skipped.
					if (typeof(XmlElement) == iter.Current.GetType())
					{
						XmlElement element = (XmlElement)iter.Current;

						if (Elem.DescriptionParser.ToString() == element.Name)
						{
							DescriptionLineParser descriptionLineParser = new DescriptionLineParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options);

							m_descriptionParsers.Add(descriptionLineParser);
							m_lineParsers.Add(descriptionLineParser);
						}
						else if (Elem.StartGameParser.ToString() == element.Name)
						{
							m_startGameParsers.Add(new GameLineParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options));
						}
						else if (Elem.EndGameParser.ToString() == element.Name)
						{
							m_endGameParsers.Add(new GameLineParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options));
						}
						else if (Elem.GameParser.ToString() == element.Name)
						{
							LineParser lineParser = new GameLineParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options);

							m_lineParsers.Add(lineParser);
						}
						else if (Elem.PlayerParser.ToString() == element.Name)
						{
							LineParser lineParser = new PlayerLineParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options);

							m_lineParsers.Add(lineParser);
						}
						else if (Elem.ActionParser.ToString() == element.Name)
						{
							LineParser lineParser = new ActionLineParser(
								element.GetAttribute(Attr.action.ToString()),
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options);

							m_lineParsers.Add(lineParser);
						}
						else if (Elem.HoleCardsParser.ToString() == element.Name)
						{
							LineParser lineParser = new HoleCardsParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options);

							m_holeCardsParsers.Add(lineParser);
						}
						else if (Elem.LineParser.ToString() == element.Name)
						{
							LineParser lineParser = new LineParser(
								element.GetAttribute(Attr.keys.ToString()),
								element.GetAttribute(Attr.pattern.ToString()),
								this.Options);
							m_lineParsersV2.Add(lineParser);
						}
                        else if (Elem.FileNameParser.ToString() == element.Name)
                        {
                            LineParser lineParser = new LineParser(
                                element.GetAttribute(Attr.keys.ToString()),
                                element.GetAttribute(Attr.pattern.ToString()),
                                this.Options);
                            m_fileNameParsersV2.Add(lineParser);
                        }
						else if (Elem.Structures.ToString() == element.Name)
						{
							// Structures registers an optional default structure ID and one
							// TournamentStructure per child element with the site manager, rather
							// than creating a parser.
							if (element.HasAttribute(Attr.defaultValue.ToString()))
							{
								PokerSiteManager.SetDefaultTournamentStructureID(
									this.SiteID,
									element.GetAttribute(Attr.defaultValue.ToString()));
							}

							for (IEnumerator iter2 = element.GetEnumerator(); iter2.MoveNext(); )
							{
								XmlElement element2 = (XmlElement)iter2.Current;

								TournamentStructure structure = new TournamentStructure(this.SiteID, element2);
								PokerSiteManager.AddTournamentStructure(structure);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
				log.Warn(ex.StackTrace);

				throw ex;
			}

			// Because description parsers also sit in m_lineParsers, one description parser alone
			// satisfies the line-parser check further down.
			if (0 == m_descriptionParsers.Count)
			{
				throw new Exception(String.Format("No description parser found in parser"));
			}

			if (0 == m_startGameParsers.Count)
			{
				throw new Exception(String.Format("No start game parser found in parser"));
			}

			if (0 == m_endGameParsers.Count)
			{
				throw new Exception(String.Format("No end game parser found in parser"));
			}

			if (string.Empty == m_siteID)
			{
				throw new Exception(String.Format("No site found in parser"));
			}

			if (0 == m_lineParsers.Count)
			{
				throw new Exception(String.Format("No line parsers found in parser"));
			}

			// Must run after every parser exists; until then patterns still hold raw [name]
			// macros.
			ExpandMacros();
		}

		#endregion
		#region IParser

		public override string FileExtension
		{
			get
			{
				return "txt";
			}
		}

		/// <summary>
		/// Hashtable lookups are case-sensitive, so key names in the XML must match these exactly,
		/// including the mixed case of tournamentStructureID.
		/// </summary>
		const string KEY_BuyIn = "buyin";
		const string KEY_Day = "day";
		const string KEY_Hour = "hour";
		const string KEY_Minute = "minute";
		const string KEY_Month = "month";
		const string KEY_Rake = "rake";
		const string KEY_Second = "second";
		const string KEY_TimeZone = "timezone";
		const string KEY_Year = "year";
        const string KEY_TournamentID = "tournamentid";
        const string KEY_TournamentStructureID = "tournamentStructureID";
        const string KEY_CakePokerID = "cakepokerid";

        /// <summary>
        /// Returns a table from tournament ID to description string, keeping the first description
        /// seen for each ID. If 100 non-empty lines pass with no description found, scanning stops.
        /// </summary>
        public override Hashtable ParseDescriptions(string text)
        {
            Hashtable descriptions = new Hashtable();

            StringReader sr = new StringReader(text);
            DateTime start = DateTime.Now;

            int lineCount = 0;
            Tournament.TournamentInfo tournamentInfo = new Tournament.TournamentInfo();
            // The first non-blank line is read and trimmed. Empty or blank text leaves line null.
            string line = sr.ReadLine();
            while (null != line && 0 == line.Trim().Length)
            {
                line = sr.ReadLine();
            }
            line = (null == line) ? null : line.Trim();

            // A first line starting with '<' switches TrimStart into the mode that strips a
            // leading '<' from this line and every later one.
            m_removeLeadingGT =
                (null == line) ? false :
                    line.TrimStart(' ').StartsWith("<");

            line = TrimStart(line);

            string nextLine = string.Empty;

            while (null != line)
            {
                try
                {
                    // The next line is read before this one is handled so parsers can join wrapped
                    // lines, and the finally block moves it into line. That is also why the
                    // continue below does not loop forever.
                    nextLine = TrimStart(sr.ReadLine());

					if (string.Empty == line)
					{
						continue;
					}

					lineCount++;

					// Expected to be not-necessary after the first test game is parsed.
					line = line.Replace('\uFFFD', '$').Replace('€', '$');

					foreach (DescriptionLineParser descriptionParser in m_descriptionParsers)
					{
                        // Quick reject: an anchored pattern whose first literal character is a
                        // letter cannot match a line starting with a different character. Empty
                        // lines have already been skipped, so line[0] exists.
                        if ('^' == descriptionParser.Pattern[0] &&
                            Char.IsLetter(descriptionParser.Pattern[1]) &&
                            line[0] != descriptionParser.Pattern[1])
                        {
                            continue;
                        }

                        if (descriptionParser.ParseDescription(ref tournamentInfo, line, nextLine))
						{
                            if (string.Empty != tournamentInfo.ID &&
								!descriptions.Contains(tournamentInfo.ID))
							{
								descriptions[tournamentInfo.ID] = 
                                    tournamentInfo.GetDescription(this.SiteID);
							}
                            // A fresh TournamentInfo is started once a description has its ID.
                            // Fields found on earlier lines are kept until then.
                            if (string.Empty != tournamentInfo.ID)
                            {
                                tournamentInfo = new Tournament.TournamentInfo();
                            }
                        }
					}

					// With no description among the first 100 non-empty lines, the text is taken
					// as not being this site's and the scan ends early.
					if (0 == descriptions.Count && 100 < lineCount)
					{
						break;
					}
                    _parseDescriptionTicks += DateTime.Now.Subtract(start).Ticks;
                }
                finally
                {
                    line = nextLine;
                }
				
			}

			sr.Close();

			return descriptions;
		}

		/// <summary>
		/// Works on a throwaway Game, so attributes set by start parsers are discarded. One match
		/// makes the result true, but the loop keeps reading until 100 non-empty lines or the end
		/// of the text.
		/// </summary>
		public override bool CanParse(Options options, string text)
		{
			bool parsable = false;

			StringReader sr = new StringReader(text);

			int lineCount = 0;
			Game game = new Game(PokerSiteManager, options);
			string line = TrimStart(sr.ReadLine());
			string nextLine = string.Empty;
			while (100 > lineCount && null != line)
			{
				try
				{
					nextLine = TrimStart(sr.ReadLine());

					if (string.Empty == line)
					{
						continue;
					}

					lineCount++;

					// Expected to be not-necessary after the first test game is parsed.
					line = line.Replace('\uFFFD', '$').Replace('€', '$');

					foreach (GameLineParser startGameParser in m_startGameParsers)
					{
						if (startGameParser.ParseLine(game, line, nextLine))
						{
							parsable = true;
							break;
						}
					}
				}
				finally
				{
					line = nextLine;
				}
			}

			sr.Close();

			return parsable;
		}

		public override ArrayList ParseGames(string tournamentID, Options options, string text)
		{
			DateTime start = DateTime.Now;

			ArrayList games = new ArrayList();

			StringReader sr = new StringReader(text);

			string line = string.Empty;
            string nextLine = string.Empty;
			Game prevGame = null;
		    // Each pass builds one Game. Lines are read with one line of lookahead, and the
		    // read-ahead line left over from the previous game becomes this game's first line.
		    while (-1 != sr.Peek())
		    {
				int lineCount = 0;
				bool endGameFound = false;
				Game game = new Game(PokerSiteManager, options);
                game.SiteID = m_siteID;
		        // Only when no line is pending is a fresh one read, skipping empty lines; the
		        // leading-'<' mode is then set again from this game's first line.
		        if (string.Empty == nextLine)
		        {
					// While loop not excessive for distribution problem HH.
		            line = sr.ReadLine();
					while (string.Empty == line)
					{
						line = sr.ReadLine();
					}

					if (null == line)
					{
						break;
					}

					line = line.Trim();
		            m_removeLeadingGT = line.TrimStart(' ').StartsWith("<");
		            line = TrimStart(line);
		        }
		        else
		        {
		            line = nextLine;
		        }

		        nextLine = string.Empty;
                bool error = false;
                while (false == endGameFound && null != line)
				{
					try
					{
						try
						{
							nextLine = TrimStart(sr.ReadLine());

							if (string.Empty == line)
							{
								continue;
							}

							lineCount++;

							// Expected to be not-necessary after the first test game is parsed.
							line = line.Replace('\uFFFD', '$').Replace('€', '$');

							// Until a start line names the game, every line is tried as a start
							// line, and any other line is offered to the previous game's hole-card
							// parsers, which is how cards shown after a game's end line reach it.
							if (string.Empty == game.Name)
							{
								line = line.Replace('\uFFFD', '$').Replace('€', '$');
								if (ParseStartGame(game, line, nextLine))
								{
									lineCount = 0;
								}
								else
								{
									// A non-start line is counted twice, here and above, so before
									// the first game the 100 limit is reached after about 50 such
									// lines.
									lineCount++;
									if (null != prevGame)
									{
										ParseHoleCards(prevGame, line, nextLine);
									}
								}

							    // The early exit applies only while no game has been accepted;
							    // once one is accepted, a long run of unmatched lines is read to
							    // the end.
							    if (0 == games.Count && string.Empty == game.Name)
							    {
									if (100 < lineCount)
									{
										sr.Close();
										return games;
									}
							    }
								continue;
							}

							// Inside a game, hole-card lines are checked first, then the end-game
							// test, and only then the general line parsers.
							if (false == ParseHoleCards(game, line, nextLine))
							{
								if (ParseEndGame(line))
								{
									// The break still runs the finally block, so the read-ahead
									// line is kept pending for the next game.
									break;
								}

                                if (false == ParseLine(game, line, nextLine))
								{
                                    log.DebugFormat("Line not parsed: '{0}'", line);
								}
							}
						}
						catch (Exception ex)
						{
							log.Warn(ex.Message);
							log.Warn(ex.StackTrace);

                            // An exception marks the game as failed but parsing carries on to its
                            // end line, so the next game still starts at the right place.
                            error = true;
						}
					}
					finally
					{
						line = nextLine;
					}
				}

				// A game is dropped when it has no name, no hero, an error or the Invalid flag;
				// dropped games never become prevGame.
				if (string.Empty == game.Name)
				{
					log.Debug("Game name not found");
					continue;
				}

				if (null == game.Hero)
				{
					log.DebugFormat("Hero not found in game {0}", game.Name);
					continue;
				}

                if (error || 0 < game.ErrorMessages.Count)
                {
                    log.Debug("Parse error found");
                    foreach (string message in game.ErrorMessages)
                    {
                        log.Debug(message);
                    }
                    continue;
                }

				if ((int)Game.Flag.Invalid == 
					((int)Game.Flag.Invalid & (int)game.Flags))
				{
					log.DebugFormat("Invalid game {0}", game.Name);
					continue;
				}

                // Chip scaling and restoring posted chips happen only for accepted games, just
                // before they are added.
                AdjustChipValues(game);

				log.DebugFormat("Adding game {0}", game.Name);
				games.Add( game );
                prevGame = game;
		    }

			sr.Close();

			s_parseGameTicks += DateTime.Now.Subtract(start).Ticks;

			return games;
		}

		private bool ParseStartGame(Game game, string thisLine, string nextLine)
		{
		    bool startGame = false;

			foreach (GameLineParser startGameParser in m_startGameParsers)
			{
				// The first start parser that matches wins, and the player list is cleared so
				// players from before the start line do not carry over.
				if (startGameParser.ParseLine(game, thisLine, nextLine))
				{
				    game.Players.Clear();
				    startGame = true;

					log.DebugFormat("Start game: {0}", thisLine);
					break;
				}
			}

			return startGame;
		}

		private bool ParseEndGame(string thisLine)
		{
			bool endGame = false;
			foreach (GameLineParser endGameParser in m_endGameParsers)
			{
				// Only a match is needed; an end line sets no attributes on the game.
				if (endGameParser.Matches(thisLine))
				{
					log.DebugFormat("End game: {0}", thisLine);
                    endGame = true;
					break;
				}
			}

		    return endGame;
		}

        private bool ParseLine(Game game, string thisLine, string nextLine)
		{
		    bool parsed = false;

			foreach (LineParser lineParser in m_lineParsers)
			{
				// The first parser to claim the line wins, so list order decides between
				// overlapping patterns.
				if (lineParser.ParseLine(game, thisLine, nextLine))
				{
					// Move the LineParsers that parse lines to near the beginning
					// so that method is fster next time around.
					int index = m_lineParsers.IndexOf(lineParser);
					if (0 < index)
					{
						m_lineParsers.Remove(lineParser);
						m_lineParsers.Insert(index - 1, lineParser);
					}

					parsed = true;
					break;
				}
            }

            return parsed;
		}

		private bool ParseHoleCards(Game game, string thisLine, string nextLine)
		{
		    bool parsed = false;

			foreach (LineParser holeCardsParser in m_holeCardsParsers)
			{
				if (holeCardsParser.ParseLine(game, thisLine, nextLine))
				{
					parsed = true;
					break;
				}
            }

            return parsed;
		}

		#endregion

		/// <summary>
		/// Null and empty input come back as they are.
		/// </summary>
		protected string TrimStart(string line)
		{
			if (string.IsNullOrEmpty(line))
			{
				return line; // Avoid ArgumentOutOfRangeException for string.Empty[loc]
			}

			int loc = 0;
            // Finds the first letter, digit, punctuation or symbol character; '<' counts as a
            // symbol, so the search stops on it.
            for (loc = 0; loc < line.Length; loc++)
            {
                if (Char.IsLetterOrDigit(line[loc]) ||
                    Char.IsPunctuation(line[loc]) ||
                    Char.IsSymbol(line[loc]))
                {
                    break;
                }
            }

            // This avoids ArgumentOutOfRangeException for line[loc], line beyond end.
            if (loc >= line.Length)
            {
                return string.Empty;
            }

            // Leading characters are removed only in '<' mode. With the mode on, "  <Seat 1" and "
            // Seat 1" both give "Seat 1"; with it off, "  Seat 1" is returned unchanged.
            if (m_removeLeadingGT)
            {
                loc = ('<' == line[loc]) ? loc + 1 : loc;
				if (0 < loc)
				{
				    return line.Substring(loc);
				}
			}

			return line;
		}

		private void AdjustChipValues(Game game)
		{
			// Each value is multiplied and cast back to int, which drops the fraction: with a
			// multiplier of 0.5, a 15-chip ante becomes 7 and a 30-chip big blind becomes 15.
			if (1.0 != m_chipMultiplier)
			{
				game.BigBlind = (int)(m_chipMultiplier * game.BigBlind);
				game.SmallBlind = (int)(m_chipMultiplier * game.SmallBlind);
				game.Ante = (int)(m_chipMultiplier * game.Ante);
				foreach (Player player in game.Players)
				{
					player.Stack = (int)(m_chipMultiplier * player.Stack);
					player.Ante = (int)(m_chipMultiplier * player.Ante);
					player.Action.Amount = (int)(m_chipMultiplier * player.Action.Amount);
				}
			}

		    // For sites that report stacks after blinds and antes are posted, each player's posted
		    // blind and ante are added back, using values already scaled above.
		    if (m_stacksAfterPosting)
		    {
		        // Add posts back in.
		        foreach (Player player in game.Players)
		        {
		            if (player.ID == game.SmallBlindPlayerID)
		            {
                        player.Stack += game.ActualSmallBlind;
		            }
                    if (player.ID == game.BigBlindPlayerID)
                    {
                        player.Stack += game.ActualBigBlind;
                    }

                    player.Stack += player.Ante;
		        }
		    }
		}

		public static void ParseCakeID(string value, out string tournamentID, out string gameID)
		{
            tournamentID = string.Empty;
            gameID = string.Empty;

		    // Characters 4 to 9 are read as hexadecimal and written in decimal, and the game ID is
		    // the first four characters, a dash, then everything from index 10. "ABCD00001Fxyz"
		    // gives tournament "31" and game "ABCD-xyz". Text shorter than ten characters or
		    // non-hex digits throw.
		    tournamentID = Convert.ToInt32(value.ToString().Substring(4, 6), 16).ToString();
            gameID = value.ToString().Substring(0, 4) + '-' + value.ToString().Substring(10);
		}

		#region Macros

		/// <summary>
		/// Macros specified as [macro_name] in the XML are expanced to the values in the following Hashtable.
		/// This has to generate valid Regular Expressions.
		/// </summary>
		static Dictionary<string, string> _patternMacros = new Dictionary<string, string>
		{
                { "date",               @"(\d{1,4})[\/\-](\d{1,4})[\/\-](\d{1,4})"},
                { "double_cap",         @"(\d{1,3},\d{3},\d{3}[,\.'\s]?\d*|\d{1,3},\d{3}[,\.'\s]?\d*|\d{1,9}[,\.'\s]?\d*)" },
                { "double_nocap",       @"(?:\d{1,3},\d{3},\d{3}[,\.'\s]?\d*|\d{1,3},\d{3}[,\.'\s]?\d*|\d{1,9}[,\.'\s]?\d*)" },
                { "int",                @"\d{1,3}[,\.'\s]\d{3}[,\.'\s]\d{3}|\d{1,3}[,\.'\s]\d{3}|\d{1,9}" },
                { "int2",               @"\d{1,2}" },
				{ "int4",               @"\d{1,4}" },
				{ "int8",               @"\d{1,8}" },
                { "time",               @"(\d{1,2})\:(\d{1,2})\:(\d{1,2})" },
				{ "word2",    		    @"\w{1,2}" },
                { "word4",    		    @"\w{1,4}" },
                { "word8",    		    @"\w{1,8}" },
                { "word16",    		    @"\w{1,16}" },
                { "word32",    		    @"\w{1,32}" },
				{ "amp",                @"\&amp;" },
				{ "currency",           "[\\$\u20AC\u00A3\uFFFD]*" },
		};

        /// <summary>
        /// Only the description, start, end and general line lists are expanded. Description
        /// parsers sit in two of these lists and go through twice; the second pass finds only regex
        /// character classes, which are not macro names and are skipped.
        /// </summary>
        private void ExpandMacros()
		{
			foreach (LineParser lineParser in m_descriptionParsers)
			{
				lineParser.Pattern = ExpandMacros(lineParser.Pattern);
			}

			foreach (LineParser lineParser in m_startGameParsers)
			{
				lineParser.Pattern = ExpandMacros(lineParser.Pattern);
			}

			foreach (LineParser lineParser in m_endGameParsers)
			{
				lineParser.Pattern = ExpandMacros(lineParser.Pattern);
			}

			foreach (LineParser lineParser in m_lineParsers)
			{
				lineParser.Pattern = ExpandMacros(lineParser.Pattern);
			}
		}

		/// <summary>
		/// Scans for '[' and the next ']'. A known name is replaced and the search resumes at the
		/// same position, so the inserted text is scanned too; an unknown name such as a character
		/// class "[,\.'\s]" is skipped one character on. "^Seat [int2]:" becomes "^Seat \d{1,2}:".
		/// A '[' with no later ']' ends the scan.
		/// </summary>
		private static string ExpandMacros(string pattern)
		{
			int start = 0;
			while (0 <= (start = pattern.IndexOf('[', start)))
			{
				int end = pattern.IndexOf(']', start + 1);
				if (start < end)
				{
					string macroName = pattern.Substring(start + 1, end - start - 1);
					string macroValue = string.Empty;
					if (_patternMacros.TryGetValue(macroName, out macroValue))
					{
						pattern = pattern.Substring(0, start) + macroValue + pattern.Substring(end + 1);
					}
					else
					{
						start++;
					}
				}
				else
				{
					break;
				}

			}

			return pattern;
		}

		#endregion

		private static char[] equalsSeparator = new char[] { '=' };

		#region Date and Time

		private static void ParseDateTime(Tournament.TournamentInfo tournamentInfo, string dateTimeString)
		{
			// First format is "hours:minutes:seconds zone - year/month/day": "20:15:30 ET -
			// 2008/03/14" gives 20, 15, 30, 2008, 3 and 14. Each field is written by TryParse,
			// which stores 0 on failure.
			Regex re = new Regex(@"(\d{1,2})\:(\d{1,2})\:(\d{1,2})\s*\w{1,3}\s*\-\s*(\d{1,4})\/(\d{1,2})\/(\d{1,2})", RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.Match m = re.Match(dateTimeString);
			if (m.Success && 7 == m.Groups.Count)
			{
                int.TryParse(m.Groups[1].Captures[0].Value.Trim(), out tournamentInfo.Hour);
                int.TryParse(m.Groups[2].Captures[0].Value.Trim(), out tournamentInfo.Minute);
                int.TryParse(m.Groups[3].Captures[0].Value.Trim(), out tournamentInfo.Second);
                int.TryParse(m.Groups[4].Captures[0].Value.Trim(), out tournamentInfo.Year);
                int.TryParse(m.Groups[5].Captures[0].Value.Trim(), out tournamentInfo.Month);
                int.TryParse(m.Groups[6].Captures[0].Value.Trim(), out tournamentInfo.Day);

				return;
			}

			// Second format is "hours:minutes zone - weekday, month day, year" with a weekday of
			// at most five characters. "8:05 PM - Fri, March 14, 2008" gives hour 8, minute 5,
			// second 0, month 3, day 14 and year 2008; the zone token is matched but not used.
			re = new Regex(@"(\d{1,2})\:(\d{1,2})\s*\w{1,3}\s*\-\s*\w{1,5}\,\s*(\w{1,20})\s(\d{1,2})\,\s*(\d{1,4})", RegexOptions.IgnoreCase);
			m = re.Match(dateTimeString);
			if (m.Success && 6 == m.Groups.Count)
			{
				int.TryParse(m.Groups[1].Captures[0].Value.Trim(), out tournamentInfo.Hour);
				int.TryParse(m.Groups[2].Captures[0].Value.Trim(), out tournamentInfo.Minute);
                tournamentInfo.Second = 0;
				
				if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("jan"))
				{
					tournamentInfo.Month = 1;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("feb"))
				{
					tournamentInfo.Month = 2;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("mar"))
				{
					tournamentInfo.Month = 3;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("apr"))
				{
					tournamentInfo.Month = 4;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("may"))
				{
					tournamentInfo.Month = 5;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("jun"))
				{
					tournamentInfo.Month = 6;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("jul"))
				{
					tournamentInfo.Month = 7;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("aug"))
				{
					tournamentInfo.Month = 8;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("sep"))
				{
					tournamentInfo.Month = 9;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("oct"))
				{
					tournamentInfo.Month = 10;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("nov"))
				{
					tournamentInfo.Month = 11;
				}
				else if (m.Groups[3].Captures[0].Value.Trim().ToLower().StartsWith("dec"))
				{
					tournamentInfo.Month = 12;
				}
                else
                {
                    tournamentInfo.Month = 1;
                }

				int.TryParse(m.Groups[4].Captures[0].Value.Trim(), out tournamentInfo.Day);
				int.TryParse(m.Groups[5].Captures[0].Value.Trim(), out tournamentInfo.Year);
			}
		}

		#endregion

		public override string ToString()
		{
			return string.Format("{0} parser", m_siteID);
		}
	}
}
